/*
 * Handles the sales screen's keyboard shortcuts, along with the queries and prompts those
 * shortcuts and the screen rely on. frmVendas_KeyDown maps each key and modifier combination to an
 * operation. Most operations go through ExecutarComControleDeTeclasPressionadas, which sets
 * atalhoPressionado and booBloqueiaTeclas and disables the form while the action runs, then
 * restores both flags and the focus on txtCdProd through LiberarProcessamentoDeAtalho. A few keys,
 * such as Ctrl+S, Ctrl+T, Shift+D and Space, act directly without that wrapper. The query helpers
 * build SQL filtered by clsObjetos.intCdEmp and, where relevant, clsObjetos.intCdFilial and the
 * current sale code Venda.lngCdVd. They run it through clsObjetos.CN.getReg and fall back to null,
 * false, 0 or an empty list when getReg reports failure.
 */
using PDVNFCe.Basicos;
using PDVNFCe.Convenio;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.TEF;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using NITGEN.SDK.NBioBSP;
using System.Net.Http;
using Newtonsoft.Json;
namespace PDVNFCe.Forms
{
    public partial class frmVendas : frmModelo
    {
        /// <summary>
        /// Fills the item's manipulated-product protocol, defaulting to "0". The operator is asked
        /// only when clsParametros.EXIGE_PROTOCOLO_MANIP is on and the product type is
        /// tpProdManipulado. An empty answer or a cancelled dialog (SolicitarProtocolo then returns
        /// null) makes the method call itself again, so the prompt keeps reappearing until a
        /// non-empty protocol is typed.
        /// </summary>
        private void VerificaExigeProtocoloManipulado(PDVNFCe.ClassesBD.PDV_VD_IT item, enumTpProd tipoProduto)
        {
            item.nr_protocolo_manipulado = "0";
            if (clsParametros.EXIGE_PROTOCOLO_MANIP && tipoProduto == enumTpProd.tpProdManipulado)
            {
                string protocolo = SolicitarProtocolo("Informe o número do protocolo do produto manipulado", "Protocolo Produto Manipulado");
                if (string.IsNullOrEmpty(protocolo))
                {
                    VerificaExigeProtocoloManipulado(item, tipoProduto);
                }
                else
                {
                    item.nr_protocolo_manipulado = protocolo;
                }
            }
        }
        /// <summary>
        /// Builds a modal, borderless 400x250 popup with a message label, a text box and
        /// OK/Cancelar buttons. It returns the typed text with only trailing whitespace removed, so
        /// " 12 " comes back as " 12". Any other result returns null.
        /// </summary>
        private string SolicitarProtocolo(string mensagem, string titulo)
        {
            using (Form frmPopup = new Form())
            {
                frmPopup.Text = titulo;
                frmPopup.FormBorderStyle = FormBorderStyle.None;
                frmPopup.StartPosition = FormStartPosition.CenterScreen;
                frmPopup.Width = 400;
                frmPopup.Height = 250;
                frmPopup.BackColor = SystemColors.Control;
                frmPopup.ShowInTaskbar = false;

                Panel panel = new Panel { Dock = DockStyle.Fill, Padding = new Padding(10), BackColor = SystemColors.Control };
                Label lblMensagem = new Label { Text = mensagem, TextAlign = ContentAlignment.MiddleCenter, Dock = DockStyle.Top, Font = new Font("Arial", 12, FontStyle.Bold), Height = 80 };
                TextBox txtProtocolo = new TextBox { TextAlign = HorizontalAlignment.Center, Dock = DockStyle.Top, Margin = new Padding(10) };

                FlowLayoutPanel buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(10) };
                Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Width = 80 };
                Button btnCancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel, Width = 80 };

                // In a right-to-left FlowLayoutPanel the first button added sits at the right
                // edge, so OK appears to the right of Cancelar.
                buttonPanel.Controls.Add(btnOK);
                buttonPanel.Controls.Add(btnCancelar);
                // Docked controls are laid out from the last one added back to the first. Adding
                // the text box before the label therefore puts the label at the top with the text
                // box just beneath it. The same rule lets buttonPanel take the bottom strip before
                // panel fills the rest.
                panel.Controls.Add(txtProtocolo);
                panel.Controls.Add(lblMensagem);
                frmPopup.Controls.Add(panel);
                frmPopup.Controls.Add(buttonPanel);

                // The buttons carry DialogResult values, so Enter closes the dialog as OK and Esc
                // closes it as Cancel without any click handlers.
                frmPopup.AcceptButton = btnOK;
                frmPopup.CancelButton = btnCancelar;

                // Esc, Cancelar or any other way of closing yields null, which
                // VerificaExigeProtocoloManipulado treats like an empty entry.
                if (frmPopup.ShowDialog(this) == DialogResult.OK)
                {
                    return txtProtocolo.Text.TrimEnd();
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the agreements linked to a product, or null when getReg reports failure. The
        /// UNION combines two routes: a direct product-to-agreement link in EST_PROD_RC_CLI_CONV,
        /// and a link through a PBM project whose products and agreements are listed in
        /// est_pbm_projeto_est_prod and est_pbm_projeto_rc_cli_conv. Both halves keep only
        /// agreements with CONV_HABILITADO = 0 and return the same five columns, as UNION requires.
        /// UNION also collapses rows that both routes return identically.
        /// </summary>
        private static DataSet ValidarProdutoInseridoDermaClub(long lngCdProd)
        {
            StringBuilder sbSql = new StringBuilder();
            DataSet dsConvenio = new DataSet();

            // Each half of the UNION needs its own product and company filter, so four format
            // arguments are passed with the product and company codes repeated.
            sbSql.Append(string.Format(@" SELECT EST_PROD_RC_CLI_CONV.CD_CONV, EST_PROD.CD_PROD, DS_CONV, EST_PROD.DS_PROD, RC_CLI_CONV.instrucoes
                                FROM EST_PROD_RC_CLI_CONV
                                INNER JOIN RC_CLI_CONV ON RC_CLI_CONV.CD_EMP = EST_PROD_RC_CLI_CONV.CD_EMP AND RC_CLI_CONV.CD_CONV = EST_PROD_RC_CLI_CONV.CD_CONV
                                INNER JOIN EST_PROD ON EST_PROD.CD_EMP = EST_PROD_RC_CLI_CONV.CD_EMP AND EST_PROD.CD_PROD = EST_PROD_RC_CLI_CONV.CD_PROD
                                WHERE EST_PROD_RC_CLI_CONV.CD_PROD = {0}
                                AND EST_PROD_RC_CLI_CONV.CD_EMP = {1}
                                AND RC_CLI_CONV.CONV_HABILITADO = 0 
                              union
                              select rc.cd_conv, ep.cd_prod, rcc.ds_conv, ep.ds_prod, rcc.instrucoes
                                from est_pbm_projeto_est_prod eppep
                                inner join est_pbm_projeto_rc_cli_conv epprcc on eppep.cd_emp = epprcc.cd_emp and eppep.cd_projeto = epprcc.cd_projeto
                                inner join rc_cli_conv rcc on rcc.cd_emp = epprcc.cd_emp and rcc.cd_conv = epprcc.cd_conv
                                inner join rc_cli rc on rc.cd_cli = rcc.cd_cli and rc.cd_emp = rcc.cd_emp
                                inner join est_prod ep on ep.cd_emp = eppep.cd_emp and ep.cd_prod = eppep.cd_prod
                                where eppep.cd_prod = {2}
                                and eppep.cd_emp = {3}
                                and rcc.conv_habilitado = 0 ",
                                   lngCdProd,
                                   clsObjetos.intCdEmp,
                                   lngCdProd,
                                   clsObjetos.intCdEmp));

            if (!clsObjetos.CN.getReg(ref dsConvenio, sbSql, 1))
                return null;

            return dsConvenio;
        }

        /// <summary>
        /// Valida se o produto passado está cadastrado e valido para a tabela de ncm
        /// </summary>
        private bool ValidaNCMProduto(long lngCdProd, out string produto)
        {
            
            StringBuilder sbSql = new StringBuilder();
            DataSet dsRet = new DataSet();

            // As an out parameter, produto must be assigned before any return; it stays empty when
            // the query fails.
            produto = string.Empty;

            // Because of the inner join, a product whose ncm_prod has no row in
            // est_prod_ncm_cadastro yields no row at all.
            sbSql.Append(string.Format(@" SELECT 
                                    ep.cd_prod, ep.ds_prod, ep.ncm_prod, epnc.sts_ncm 
                              FROM 
                                    est_prod ep
                              INNER JOIN 
                                    est_prod_ncm_cadastro epnc on (epnc.nr_ncm  = ep.ncm_prod)  
                                WHERE ep.cd_emp = {0} AND 
                                    ep.cd_prod = {1}", clsObjetos.intCdEmp, lngCdProd));

            if (!clsObjetos.CN.getReg(ref dsRet, sbSql, 1))
                return false;

            // produto is filled before the status test, so callers get the "code-description"
            // text, for example "123-XAROPE", whether the result is true or false.
            produto = dsRet.Tables[0].Rows[0]["cd_prod"].ToString() + "-" + dsRet.Tables[0].Rows[0]["ds_prod"].ToString();

            // Only sts_ncm equal to 0 counts as valid; any other status returns false.
            if (dsRet.Tables[0].Rows[0]["sts_ncm"].ToInt32() == 0) return true;

            return false;
        }

        /// <summary>
        /// Retorna a quantidade do produto no lote informado.
        /// </summary>
        private double EstoquePreVencido(long lngCdProd, long lngCdLote)
        {

            StringBuilder sbSql = new StringBuilder();
            DataSet dsRet = new DataSet();


            //Valida se os dois campos estão com valores válidos.
            if (lngCdProd == 0)
            {
                return 0;
            }
            if (lngCdLote == 0)
            {
                return 0;
            }

            // Filters by company, branch, product and lot, so the balance read is that of the
            // current branch only.
            sbSql.Append(string.Format(@" SELECT QTDE_PROD FROM EST_PROD_CPL_LOTE
                              WHERE EST_PROD_CPL_LOTE.CD_EMP = {0}
                              AND EST_PROD_CPL_LOTE.CD_FILIAL = {1}
                              AND EST_PROD_CPL_LOTE.CD_PROD = {2}
                              AND EST_PROD_CPL_LOTE.CD_LOTE = {3}", clsObjetos.intCdEmp, clsObjetos.intCdFilial, lngCdProd, lngCdLote));

            // A failed query also returns 0, so 0 covers zero codes, a failed query and a lot with
            // zero quantity alike.
            if (!clsObjetos.CN.getReg(ref dsRet, sbSql, 1))
            {
                return 0;
            }
            else
            {
                // Only the first row's QTDE_PROD is read.
                return dsRet.Tables[0].Rows[0]["QTDE_PROD"].ToDouble();
            }
        }

        #region Métodos

        /// <summary>
        /// Método para consultar desconto temporário na tabela EST_PROD_DESCONTO_TEMP
        /// </summary>
        public List<EST_PROD_DESCONTO_TEMP> consultDescTemp()
        {
            // Starts as an empty list so a failed query gives an empty list rather than null.
            List<EST_PROD_DESCONTO_TEMP> lista = new List<EST_PROD_DESCONTO_TEMP>();

            StringBuilder sbSql = new StringBuilder();
            DataSet dsProdVd = new DataSet();

            sbSql.Append(string.Format(@"SELECT * FROM EST_PROD_DESCONTO_TEMP
                             WHERE EST_PROD_DESCONTO_TEMP.CD_EMP = {0}
                             AND EST_PROD_DESCONTO_TEMP.CD_FILIAL = {1}
                             AND EST_PROD_DESCONTO_TEMP.CD_CTR_VD = {2}", clsObjetos.intCdEmp, clsObjetos.intCdFilial, PDVNFCe.PersistenciaDB.Venda.lngCdVd));

            // DataSetToClassList turns the rows into EST_PROD_DESCONTO_TEMP objects. The WHERE
            // clause ties them to the current sale through Venda.lngCdVd.
            if (clsObjetos.CN.getReg(ref dsProdVd, sbSql, 1))
            {
                lista = clsObjetos.CN.DataSetToClassList<EST_PROD_DESCONTO_TEMP>(dsProdVd);
            }

            return lista;

        }

        /// <summary>
        /// Sums, over the current sale, each item's vlr_liq_it divided by its qtde_ponto_fidel. For
        /// example, an item of 30.00 with divisor 10 and one of 50.00 with divisor 5 give 3 + 10 =
        /// 13. Items with a divisor of zero or less are left out by the qtde_ponto_fidel &gt; 0
        /// filter, which also keeps the division off zero. coalesce turns a sale with no qualifying
        /// items into 0.
        /// </summary>
        private double BuscaQtdePontosVendaAtual()
        {
            StringBuilder sbSql = new StringBuilder();
            DataSet dsRet = new DataSet();

            sbSql.Append(" SELECT coalesce(sum(vlr_liq_it/qtde_ponto_fidel),0) as vl_lit_it");
            sbSql.Append(" FROM pdv_vd_it");
            sbSql.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp.ToString());
            sbSql.Append(" AND cd_filial = " + clsObjetos.intCdFilial.ToString());
            sbSql.Append(" AND cd_vd = " + PDVNFCe.PersistenciaDB.Venda.lngCdVd.ToString());
            // Only items in state stNormal count; items in any other state are left out of the
            // sum.
            sbSql.Append(" AND st_it = " + Convert.ToInt16(enumStProdVd.stNormal).ToString());
            sbSql.Append(" AND qtde_ponto_fidel > 0");

            // Returns 0 when getReg reports failure, otherwise the single aggregate value.
            return clsObjetos.CN.getReg(ref dsRet, sbSql, 1) ? dsRet.Tables[0].Rows[0]["vl_lit_it"].ToDouble() : 0;
        }

        /// <summary>
        /// Opens the TEF management functions. When
        /// VALIDA_PERMISSAO_ABERTURA_FUNCOES_ADMINISTRATIVAS_TEF is on, the cash user in
        /// MovimentoCaixa.lngCdUsu must pass AutorizacaoUsuarios for
        /// LiberarAberturaDeTelaFuncoesGerenciaisTef. A refusal returns without opening anything.
        /// </summary>
        private void FuncoesAdmTEF()
        {
            if (VALIDA_PERMISSAO_ABERTURA_FUNCOES_ADMINISTRATIVAS_TEF)
            {
                Usuario clsUsuario = new Usuario(clsObjetos.CN);
                if (clsUsuario.AutorizacaoUsuarios(MovimentoCaixa.lngCdUsu, enumOutrosProcedimentos.LiberarAberturaDeTelaFuncoesGerenciaisTef, true, false, true))
                {
                    clsUsuario = null;
                }
                else
                {
                    return;
                }                
            }           

            Cartoes cartao = new Cartoes(clsObjetos.CN);
            clsOperTEF tef = new clsOperTEF(null, enumCartaoTpEscolha.TpCartaoAEscolher);
            // Messages from FuncoesGerenciaisTEF are written to lblDsProd on this screen.
            cartao.lblMsg = lblDsProd;
            cartao.FuncoesGerenciaisTEF(this, cartao.lblMsg);
            cartao = null;
        }

        #endregion

        /// <summary>
        /// Dispatches the sales-screen shortcuts. booBloqueiaTeclas and atalhoPressionado together
        /// drop keys while another key or shortcut is being handled. The finally block copies
        /// Handled into SuppressKeyPress and, when no shortcut is still running, unlocks the form
        /// and returns focus to txtCdProd.
        /// </summary>
        private void frmVendas_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // A key that arrives while booBloqueiaTeclas is set is swallowed. The finally
                // block still runs on this return and clears the flag again when atalhoPressionado
                // is false.
                if (booBloqueiaTeclas)
                {
                    e.Handled = true;
                    return;
                }
                booBloqueiaTeclas = true;

                // While a wrapped shortcut is running, every key is swallowed here, before any
                // dispatch.
                if (atalhoPressionado)
                {
                    e.Handled = true;
                    return;
                }

                // Ctrl+F3 to Ctrl+F8 act here only when Shift is also held, calling CredencialPBM.
                // With Ctrl alone they break out to the plain switch below, which ignores
                // modifiers, so Ctrl+F4 for instance runs PesquisaProdutos just like F4.
                if (e.Control)
                {
                    switch (e.KeyCode)
                    {
                        case Keys.F3:
                        case Keys.F4:
                        case Keys.F5:
                        case Keys.F6:
                        case Keys.F7:
                        case Keys.F8:
                            if (e.Control && e.Shift)
                            {
                                ExecutarComControleDeTeclasPressionadas(new Action(() => CredencialPBM()));
                                return;
                            }
                            break;

                        // Ctrl+F9 and Ctrl+F10 receive the sale, passing the key event along. They
                        // return early, so they never reach the F9 discount or F10 item-cancel
                        // cases. The flags and focus are restored here as well as in finally.
                        case Keys.F9:
                        case Keys.F10:
                                ExecutarComControleDeTeclasPressionadas(new Action(() => ReceberVenda(e, PDVNFCe.PersistenciaDB.Venda.lngCdVd)));
                                booBloqueiaTeclas = false;
                                this.Enabled = true;
                                this.Focus();
                                return;
                    }
                }

                // Ctrl+X without Shift inserts a promo code. The key still reaches the main
                // switch, but case X acts only for Ctrl+Shift, so the two combinations never
                // overlap.
                if (e.Control)
                {
                    switch (e.KeyCode)
                    {
                        case Keys.X:
                            e.Handled = true;
                            if (!e.Shift)
                                ExecutarComControleDeTeclasPressionadas(new Action(() => InserirPromoCodeVendas()));
                            break;
                    }
                }

                switch (e.KeyCode)
                {
                    case Keys.F1:
                        e.Handled = true;
                        MostraAtalhos();
                        break;
                    case Keys.F2:
                        // VerificarLotes returning true means an item lacks lot data. The warning
                        // names that item through informaCdIt, and the sale is not received.
                        if (VerificarLotes())
                        {
                            clsFuncoes.Advertencia(string.Format("O Item {0}, está faltando informação de lote, valide esta informação antes de fechar a venda", informaCdIt.ToString().Formatar("N3")));
                        }
                        else
                        {
                            // After a change to DermaClub items, F2 repeats the DermaClub
                            // communication and returns without receiving the sale, so F2 must be
                            // pressed again. Program.cancelouItemDermaclub is cleared here only
                            // when confirmouDermaClub is false.
                            if (Program.cancelouItemDermaclub)
                            {
                                clsFuncoes.Advertencia("ATENÇÃO:\nFoi realizado alteração nos itens pertencentes ao projeto DermaClub.\nUma nova comunicação será realizada automaticamente.");

                                carregaPbmDermaClub(true);

                                if (!confirmouDermaClub)
                                {
                                    Program.cancelouItemDermaclub = false;
                                }
                                return;
                            }

                            // With lots complete and no DermaClub change pending, the sale is
                            // received through the wrapper with no key event.
                            e.Handled = true;
                            ExecutarComControleDeTeclasPressionadas(new Action(() => ReceberVenda(null, PDVNFCe.PersistenciaDB.Venda.lngCdVd)));
                        }

                        break;
                    case Keys.F3:
                        e.Handled = true;
                        bool abreSelCliente = true, abreSelPagamento = true;
                        ExecutarComControleDeTeclasPressionadas(new Action(() => InformarVendedor(abreSelPagamento, abreSelCliente, false)));
                        break;
                    case Keys.F4:
                        e.Handled = true;
                        ExecutarComControleDeTeclasPressionadas(new Action(() => PesquisaProdutos()));
                        break;
                    case Keys.F5:
                        e.Handled = true;
                        ExecutarComControleDeTeclasPressionadas(new Action(() => FuncoesAdmTEF()));

                        break;
                    case Keys.F6:
                        e.Handled = true;
                        ExecutarComControleDeTeclasPressionadas(new Action(() => PesquisaOrcamento()));
                        break;
                    case Keys.F7:
                        e.Handled = true;
                        if (e.Shift)
                        {
                            ExecutarComControleDeTeclasPressionadas(new Action(() => carregaPbmDermaClub(false)));
                        }
                        else
                        {
                            ExecutarComControleDeTeclasPressionadas(new Action(() => SelecioneOpcaoDeVenda()));
                        }
                        break;
                    case Keys.F8:
                        e.Handled = true;
                        if(e.Shift)
                        {
                            Program.chamadoPeloAtalho = true;
                            ExecutarComControleDeTeclasPressionadas(new Action(() => ApresentaTelaDescontosPropz()));
                        }
                        else
                        {
                            ExecutarComControleDeTeclasPressionadas(new Action(() => ConsultaPrecoProd()));
                        }
                        break;
                    case Keys.F9:
                        e.Handled = true;
                        ExecutarComControleDeTeclasPressionadas(new Action(() => DescontoProduto()));
                        break;
                    case Keys.F10:
                        e.Handled = true;
                        ExecutarComControleDeTeclasPressionadas(new Action(() => CancelamentoProduto()));
                        break;
                    case Keys.F11:
                        e.Handled = true;
                        ExecutarComControleDeTeclasPressionadas(new Action(() => CancelamentoVenda()));
                        break;
                    // F12 is consumed with no action, so it does not reach the focused control.
                    case Keys.F12:
                        e.Handled = true;
                        break;
                    // Within case C the key code is always C, so the last branch runs for C
                    // without Control, with or without Shift. That branch and Ctrl+C both clear
                    // PERGUNTA_CLIENTE and open a convenio sale, while Ctrl+Shift+C runs
                    // AplicacaoDescontoCargo.
                    case Keys.C:
                        e.Handled = true;
                        if (e.Control && e.Shift)
                        {
                            ExecutarComControleDeTeclasPressionadas(new Action(() => AplicacaoDescontoCargo()));
                        }
                        else if (e.Control)
                        {
                            PERGUNTA_CLIENTE = false;
                            ExecutarComControleDeTeclasPressionadas(new Action(() => AbreVenda(enumOpcaoDeVenda.convenio)));
                        }
                        else if (e.KeyCode == Keys.C || e.KeyCode == Keys.Back)
                        {
                            PERGUNTA_CLIENTE = false;
                            ExecutarComControleDeTeclasPressionadas(new Action(() => AbreVenda(enumOpcaoDeVenda.convenio)));
                        }
                        break;                    
                    // Ctrl+Shift, then Ctrl, then Shift are tested in that order, so the
                    // combined-modifier branch must stay first or Ctrl+D's test would catch it.
                    case Keys.D:
                        e.Handled = true;
                        if (e.Control && e.Shift)
                        {
                            ExecutarComControleDeTeclasPressionadas(new Action(() => AplicacaoDescontoVerba()));
                        }
                        else if (e.Control)
                        {
                            ExecutarComControleDeTeclasPressionadas(new Action(() => RegistraDoacao()));
                        }
                        else if (e.Shift)
                        {
                            // This Shift+D branch reads clsParametrosPromo.USA_BELTARO_PROMO,
                            // while Shift+P and Ctrl+N read this form's USA_BELTARO_PROMO field.
                            if (clsParametrosPromo.USA_BELTARO_PROMO)
                            {
                                var venda = new Venda(clsObjetos.CN);
                                // Beltaro vouchers cannot be added to a sale that is already an
                                // open PBM agreement sale. Televendas sales cannot be changed here
                                // either.
                                if (!venda.VendaConvenioPbmAberta())
                                {
                                    if (!booVdTelevendas)
                                    {
                                        CadastrarCupomPromo();
                                    }
                                    else
                                    {
                                        clsFuncoes.Advertencia("Venda de origem do Tele Vendas, não é possível adicionar/remover Vouchers.\nPor gentileza cancele e realize um novo pedido na origem!");
                                    }

                                }
                                else
                                {
                                    clsFuncoes.Critica("Não é possivel adicionar Voucher Beltaro Promo, pois esta é uma venda PBM.");
                                }
                            }
                        }
                        break;
                    // Ctrl+F runs VendaNortadex; F with any other modifiers runs VendaFidelidade.
                    case Keys.F:
                        e.Handled = true;
                        if (e.Control)
                        {
                            ExecutarComControleDeTeclasPressionadas(new Action(() => VendaNortadex()));
                        }
                        else
                        {
                            ExecutarComControleDeTeclasPressionadas(new Action(() => VendaFidelidade()));
                        }
                        break;
                    case Keys.G:
                        e.Handled = true;
                        if (e.Control)
                        {
                            ExecutarComControleDeTeclasPressionadas(new Action(() => GiftCard()));
                        }
                        else
                        {
                            ExecutarComControleDeTeclasPressionadas(new Action(() => AbreGaveta()));
                        }
                        break;
                    // When LIBERA_HUB_DESCONTOS is off, H stays unhandled and passes through as a
                    // normal character. When it is on, H is always consumed, but only Ctrl+Shift+H
                    // opens the hub.
                    case Keys.H:
                        if (LIBERA_HUB_DESCONTOS)
                        {
                            e.Handled = true;
                            if (e.Control && e.Shift)
                            {
                                ExecutarComControleDeTeclasPressionadas(new Action(() => HubDescontos()));
                            }
                        }
                        break;
                    case Keys.I:
                        e.Handled = true;
                        if (e.Control && e.Shift)
                        {
                            ExecutarComControleDeTeclasPressionadas(new Action(() => IdentificaClienteAtalho()));
                        }
                        else
                        {
                            ExecutarComControleDeTeclasPressionadas(new Action(() => ImpressaoPendente()));
                        }
                        break;
                    case Keys.L:
                        e.Handled = true;
                        ExecutarComControleDeTeclasPressionadas(new Action(() => ListaOrcamento()));
                        break;
                    case Keys.M:
                        e.Handled = true;
                        if (e.Shift) // Shift+M: o menu fiscal do frmModelo, como os outros atalhos (o foco volta à caixa do produto)
                            ExecutarComControleDeTeclasPressionadas(new Action(() => MenuFiscal()));
                        else
                            ExecutarComControleDeTeclasPressionadas(new Action(() => MesclarOrcamentos()));
                        break;
                    // Ctrl+T enters contingency mode directly, outside the wrapper, then clears
                    // lblDsProd and calls frmVendas_Activated again. When the external emitter is
                    // NewPainel, Ctrl+T is left unhandled.
                    case Keys.T:
                        if (e.Control)
                        {
                            if (clsObjetos.TipoDeEmissorExterno != TipoDeEmissorExterno.NewPainel)
                            {
                                e.Handled = true;
                                clsFuncoes.EntrarModoContigencia(ref lblDsProd, this);
                                lblDsProd.Text = string.Empty;
                                frmVendas_Activated(new object(), new EventArgs());
                                booBloqueiaTeclas = false;
                            }
                        }
                        else
                        {
                            // T without Control runs TelefoneVinculado through the wrapper.
                            e.Handled = true;
                            ExecutarComControleDeTeclasPressionadas(new Action(() => TelefoneVinculado()));
                        }
                        break;
                    case Keys.V:
                        e.Handled = true;
                        ExecutarComControleDeTeclasPressionadas(new Action(() => VendaOperador()));
                        break;
                    case Keys.R:
                        e.Handled = true;
                        if (e.Control)
                        {
                            ExecutarComControleDeTeclasPressionadas(new Action(() => RecebimentoFatura()));
                        }
                        else
                        {
                            ExecutarComControleDeTeclasPressionadas(new Action(() => RecargaCelular()));
                        }
                        break;
                    // Only Ctrl+O acts; plain O is consumed and ignored.
                    case Keys.O:
                        e.Handled = true;
                        if (e.Control)
                        {
                            ExecutarComControleDeTeclasPressionadas(new Action(() => AtivarGeracaoPontosDozt()));
                        }
                        break;
                    case Keys.S:
                        e.Handled = true;

                        // Ctrl+S calls DotzServices directly rather than through the wrapper, so
                        // it switches Enabled itself.
                        if (e.Control)
                        {
                            try
                            {
                                // Inativa a tela de venda para que não seja possível realizar operações na tela de venda durante a chamada
                                this.Enabled = false;

                                DotzServices dotzClass = new DotzServices(clsObjetos.CN);

                                dotzClass.ConsultarSaldoPontos();
                            }
                            finally
                            {
                                // Ativa a tela de venda para que seja possível realizar operações
                                this.Enabled = true;
                            }

                        }
                        else
                        {
                            ExecutarComControleDeTeclasPressionadas(new Action(() => RecebimentoServicos()));
                        }
                        break;
                    case Keys.P:
                        e.Handled = true;
                        // Ctrl+Alt+P must be tested before Ctrl+P, since the Ctrl-only test would
                        // also match it.
                        if (e.Control && e.Alt)
                        {
                            ExecutarComControleDeTeclasPressionadas(new Action(() => AutorizadorNewConcentradorPBM()));
                        }
                        else if (e.Control)
                        {
                            ExecutarComControleDeTeclasPressionadas(new Action(() => RecebimentoDiversos()));
                        }
                        else if(e.Shift)
                        {
                            // Shift+P does nothing when the form's USA_BELTARO_PROMO field is off.
                            if(USA_BELTARO_PROMO)
                            {
                                ExecutarComControleDeTeclasPressionadas(new Action(() => VendaValePresente()));
                            }
                        }
                        else
                        {
                            // Plain P, and Alt+P, open the payment form; afterwards the product
                            // code box is cleared and focused.
                            bool abreSelVendedor = true;
                            bool abreSelCli = true;

                            ExecutarComControleDeTeclasPressionadas(new Action(() => InformaFormaPagamento(abreSelVendedor, abreSelCli, true, false)));

                            txtCdProd.Text = String.Empty;
                            txtCdProd.Focus();
                        }

                        break;
                    case Keys.X:
                        e.Handled = true;
                        if (e.Control && e.Shift)
                        {
                            ExecutarComControleDeTeclasPressionadas(new Action(() => InformaCrm()));
                        }
                        break;
                    // N and the comma key share this case. Only Ctrl with USA_BELTARO_PROMO on
                    // acts; every other combination is swallowed.
                    case Keys.N:
                    case Keys.Oemcomma:
                        e.Handled = true;
                        if (e.Control)
                        {
                            if (USA_BELTARO_PROMO)
                            {
                                ExecutarComControleDeTeclasPressionadas(new Action(() => FidelizaBeltaroPromo()));
                            }
                        }
                        break;
                    // Space opens the product search. With no salesperson yet (lngCdVend == 0),
                    // the cash-limit check and the salesperson prompt run first.
                    case Keys.Space:
                        e.Handled = true;
                        if (lngCdVend == 0)
                        {
                            pnlBaseMsg.Visible = false;
                            var _valorMaxEmCaixa = clsParametros.MENSAGEM_ALERTA_VALOR_SANGRIA_X_DINHEIRO;

                            // When Venda.BloqueiaPdvSangria is set and
                            // MENSAGEM_ALERTA_VALOR_SANGRIA_X_DINHEIRO equals 1, selling is
                            // blocked and the search never opens. The VALOR_MAX_EM_CAIXA limit is
                            // formatted with N2 for the message.
                            if (Venda.BloqueiaPdvSangria && _valorMaxEmCaixa == 1)
                            {
                                clsFuncoes.Advertencia($"O saldo em caixa ultrapassou o valor máximo estipulado que é de: R${clsParametros.VALOR_MAX_EM_CAIXA.ToString().Formatar("N2").ToDouble().ToString()}, processo de venda bloqueado. Realize sangria do caixa.");
                                return;
                            }
                            
                            ValidaSangria();
                            // If no salesperson is given, break skips the search entirely.
                            if (!InformarVendedor(false, false, true))
                            {
                                clsFuncoes.Informacao("Para pesquisar o produto é necessário informar o vendedor.");
                                break;
                            }
                        }
                        // The product search is modal; txtCdProd is cleared before it opens.
                        var pesq = new frmPesquisas(enumPesq.ePesqProdutos);
                        txtCdProd.Text = String.Empty;
                        pesq.ShowDialog(this);

                        // A return code of 0 or less means nothing was chosen. Otherwise the code
                        // goes into txtCdProd and BuscaDadosProduto loads the product from it.
                        if ((pesq.lngCdRetorno) > 0)
                        {
                            txtCdProd.Text = pesq.lngCdRetorno.ToString();
                            pesq.Dispose();
                            BuscaDadosProduto();
                        }
                        pesq = null;
                        break;
                    // Up and Down move the item grid selection via NavegaGrid.
                    case Keys.Up:
                        e.Handled = true;
                        NavegaGrid(e);
                        break;
                    case Keys.Down:
                        e.Handled = true;
                        NavegaGrid(e);
                        break;
                    case Keys.W:
                        e.Handled = true;
                        ExecutarComControleDeTeclasPressionadas(new Action(() => InformarReceitaPBM_CRM()));
                        break;
                }
                // Runs after every case that breaks; cases that return skip it and rely on finally
                // for focus.
                SetaFocoTela();
                txtCdProd.Focus();
            }
            catch (Exception exc)
            {
                // Errors from directly run actions land here, since wrapped actions catch and
                // report their own.
                clsFuncoes.Critica(exc.Message);
                clsFuncoes.LogSistema("Erro na função frmVendas_KeyDown: " + exc.Message, false, false);

                // The screen is rebuilt from the database state: the item list if a sale is still
                // open, otherwise a cleared screen.
                Venda venda = new Venda(clsObjetos.CN);
                if (venda.VendaAberta(false))
                    MostraProdutos();
                else
                    Limpar();
            }
            finally
            {
                // SuppressKeyPress stops handled keys from also raising KeyPress, so a shortcut
                // letter is not typed into txtCdProd.
                e.SuppressKeyPress = e.Handled;
                // While a wrapped shortcut is still in progress, re-enabling is left to
                // LiberarProcessamentoDeAtalho.
                if (!atalhoPressionado)
                {
                    booBloqueiaTeclas = false;
                    this.Enabled = true;
                    txtCdProd.Focus();
                }
            }
        }

        /// <summary>
        /// Lets only one thread at a time process a shortcut in
        /// ExecutarComControleDeTeclasPressionadasInterno.
        /// </summary>
        private readonly object lockProcessamentoAtalho = new object();

        /// <summary>
        /// Returns at once with a log line if a shortcut is already running, otherwise hands over
        /// to the locked worker.
        /// </summary>
        private void ExecutarComControleDeTeclasPressionadas(Delegate acaoMethod)
        {
            if (atalhoPressionado)
            {
                clsFuncoes.LogSistema("ExecutarComControleDeTeclasPressionadas: Atalho já está sendo processado - ignorando", false, false);
                return;
            }

            ExecutarComControleDeTeclasPressionadasInterno(acaoMethod);
        }

        /// <summary>
        /// Runs a shortcut action under two guards. Monitor.TryEnter does not wait, so a concurrent
        /// call from another thread is dropped rather than queued. Monitor is re-entrant, so a
        /// nested call on the thread that already holds the lock would pass TryEnter;
        /// atalhoPressionado is therefore checked again inside the lock to stop it.
        /// </summary>
        private void ExecutarComControleDeTeclasPressionadasInterno(Delegate acaoMethod)
        {
            if (!Monitor.TryEnter(lockProcessamentoAtalho))
            {
                clsFuncoes.LogSistema("ExecutarComControleDeTeclasPressionadas: Tentativa de execução bloqueada - processamento já em andamento", false, false);
                return;
            }

            try
            {
                if (atalhoPressionado)
                {
                    clsFuncoes.LogSistema("ExecutarComControleDeTeclasPressionadas: Atalho já está sendo processado - ignorando", false, false);
                    return;
                }

                clsFuncoes.LogSistema("ExecutarComControleDeTeclasPressionadas: Iniciando processamento de atalho", false, false);

                // Set inside the lock before anything runs, so every later key and nested shortcut
                // is refused until the finally below clears it.
                atalhoPressionado = true;

                try
                {
                    // The form is disabled and keys are locked on the UI thread before the action
                    // starts.
                    InvokeIfRequired(() =>
                    {
                        this.Enabled = false;
                        booBloqueiaTeclas = true;
                    });

                    InvokeIfRequired(() =>
                    {
                        // DynamicInvoke is needed because the parameter is typed Delegate. Every
                        // caller here passes a parameterless Action, so no arguments are supplied.
                        acaoMethod.DynamicInvoke();
                    });

                    clsFuncoes.LogSistema("ExecutarComControleDeTeclasPressionadas: Ação executada com sucesso", false, false);
                }
                catch (Exception ex)
                {
                    // Any failure is logged and shown to the operator and is not rethrown to the
                    // key handler.
                    clsFuncoes.LogSistema($"ExecutarComControleDeTeclasPressionadas: Erro durante execução - {ex.Message}", false, false);
                    InvokeIfRequired(() =>
                    {
                        clsFuncoes.Critica($"Erro ao processar atalho: {ex.Message}");
                    });
                }
                finally
                {
                    // The release always runs, on success or failure, before the lock is freed in
                    // the outer finally.
                    InvokeIfRequired(() =>
                    {
                        LiberarProcessamentoDeAtalho();
                    });
                }
            }
            finally
            {
                Monitor.Exit(lockProcessamentoAtalho);
            }
        }

        /// <summary>
        /// Marshals to the UI thread: Invoke blocks the caller until the action finishes there, and
        /// on the UI thread the action simply runs inline.
        /// </summary>
        private void InvokeIfRequired(Action action)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Undoes the wrapper's state by clearing both key flags and re-enabling the form. Focus is
        /// set only while txtCdProd exists and is not disposed. A focus failure is logged rather
        /// than thrown, so it cannot interrupt the release.
        /// </summary>
        private void LiberarProcessamentoDeAtalho()
        {
            clsFuncoes.LogSistema("ExecutarComControleDeTeclasPressionadas: Liberando processamento de atalho", false, false);

            atalhoPressionado = false;
            booBloqueiaTeclas = false;
            this.Enabled = true;

            try
            {
                if (txtCdProd != null && !txtCdProd.IsDisposed)
                {
                    txtCdProd.Focus();
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema($"LiberarProcessamentoDeAtalho: Erro ao definir foco - {ex.Message}", false, false);
            }
        }

        /// <summary>
        /// Starts a Nortadex card step when nortadexAtivo is set. A sale is opened first if none is
        /// open; if that fails, the operator is told and nothing else happens.
        /// </summary>
        private void VendaNortadex()
        {
            if (nortadexAtivo)
            {
                Venda venda = new Venda(clsObjetos.CN);
                ClassesBD.PDV_VD dadosVenda = new PDV_VD();
                venda.DadosVenda = dadosVenda;
                if (!venda.VendaAberta(false))
                {
                    if (!venda.AbreVenda(this, false, false))
                    {
                        clsFuncoes.Critica("Não foi possível abrir venda Nortadex.");
                        return;
                    }
                }
                // getVendaAtual fills dadosVenda with the current sale, which the card dialog then
                // receives.
                if (venda.getVendaAtual(ref dadosVenda, false))
                {
                    frmNortadexClienteCartao frm = new frmNortadexClienteCartao(dadosVenda);
                    frm.ShowDialog(this);
                    // Only a confirmed dialog marks transacaoNortadexAberta, applies the sale
                    // discounts and refreshes the item list; otherwise nothing more is done here.
                    if (frm.Confirmou)
                    {
                        transacaoNortadexAberta = true;
                        venda.AplicaDescontosVenda(dadosVenda, this, false, false);
                        MostraProdutos();
                    }
                }
            }
        }
    }


}
