/*
 * Handles the sales screen's operator actions: checking whether a CPF is registered, setting the
 * product discount percentage, cancelling an item or the whole sale, loading single or merged
 * quotes, linking a phone number to the sale, toggling operator sale mode and opening a sale. Most
 * methods first check form flags and parameters, and each check can stop the action with a
 * message. They then open a modal dialog with the form disabled and read its result from the
 * dialog's properties or from shared static state such as clsObjetos.dsOrcamento. A Venda
 * persistence object built on clsObjetos.CN tells whether a sale is open. Cancelling a sale resets
 * the DermaClub and CRM state held in form fields, in VendaProcessor and in Program statics.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Convenio;
using Newtonsoft.Json;
using PDVNFCe.Objetos;
using Npgsql;
using PDVNFCe.PersistenciaDB;
using System.Web.UI.WebControls;
using System.Runtime.Remoting.Contexts;
using System.Data.SqlClient;
using static PDVNFCe.Basicos.clsFuncoes;
using static PDVNFCe.Objetos.clsObjetos;
using System.Text.Json;
using System.Web.UI;

namespace PDVNFCe.Forms
{
    public partial class frmVendas : frmModelo
    {
        /// <summary>
        /// Returns what getReg reports for a query selecting 1 from rc_cli by cgc_cpf. A null cpf
        /// is queried as an empty string, and single quotes are doubled so the value stays inside
        /// the SQL literal: O'1 becomes O''1.
        /// </summary>
        bool VerificaCpfCadastrado(string cpf)
        {
            string SQL = @"SELECT 1
                               FROM rc_cli
                               WHERE cgc_cpf = '" + (cpf ?? string.Empty).Replace("'", "''") + "';";

            DataSet dsRetorno = new DataSet();

            return clsObjetos.CN.getReg(ref dsRetorno, new StringBuilder(SQL), 1);
        }

        /// <summary>
        /// The checks run in order and each one stops with its own message: discounts not allowed,
        /// points-exchange sale, no salesperson, a payment-based discount with no payment form, and
        /// a payment form that blocks counter discounts. Only then is frmDescProd shown with the
        /// salesperson and the current percentage.
        /// </summary>
        void DescontoProduto()
        {
            if (!PERMITE_DESCONTOS)
            {
                clsFuncoes.Advertencia("Desconto bloqueado.");
                return;
            }

            if (booVdTrocaPontos)
            {
                clsFuncoes.Critica("Não é permitido efetuar desconto em venda de troca de pontos.");
                return;
            }

            if (lngCdVend == 0)
            {
                // A salesperson code of 0 means none is chosen yet. InformarVendedor gets a chance
                // to set one, and the method goes on only when it returns true.
                if (!InformarVendedor(false, false, true))
                {
                    clsFuncoes.Informacao("Para registrar o desconto no produto é necessário informar o vendedor.");
                    return;
                }
            }

            if (USA_DESCONTO_PGTO)
            {
                // When discounts depend on the payment form, a code of 0 means no form is chosen,
                // so the method stops until one is.
                if (intCdFormaPgto == 0)
                {
                    clsFuncoes.Informacao("Informe a forma de pagamento.");
                    return;
                }
            }

            if (booBloqDescBalcao)
            {
                clsFuncoes.Advertencia("Forma de pagamento não permite desconto.");
                return;
            }

            // Abertura da tela de desconto
            this.Enabled = false;
            // The form stays disabled while the modal dialog runs and is enabled again as soon as
            // ShowDialog returns.
            frmDescProd objDesc = new frmDescProd(lngCdVend, dblPercDescPDV);
            objDesc.ShowDialog(this);
            this.Enabled = true;

            // A returned percentage of 0 or less leaves dblPercDescPDV and its label unchanged, so
            // closing the dialog without a value keeps the earlier discount. A value of 5 is
            // stored and shown with N2 formatting.
            if (objDesc.PercDesconto > 0)
            {
                dblPercDescPDV = objDesc.PercDesconto;
                //ATUALIZAR O LABEL % DESCONTO
                lblDescProd.Text = dblPercDescPDV.Formatar("N2");
            }

            objDesc = null;
        }

        /// <summary>
        /// Refuses in order: a points-exchange sale, televendas items integrated with CRM-Bônus, a
        /// televendas sale when the parameter blocks item deletion, and no open sale. Only after
        /// these checks does it open frmCancelProd with the selected product and the quote code.
        /// </summary>
        void CancelamentoProduto()
        {
            PersistenciaDB.Venda vd = new PersistenciaDB.Venda(clsObjetos.CN);
            int intCdProd = 0;

            if (booVdTrocaPontos)
            {
                clsFuncoes.Critica("Não é permitido cancelamento de item em cupom de troca de pontos.");
                return;
            }

            #region Validações CRM-BONUS

            if (HABILITA_CRM_BONUS)
            {
                if (VerificaSeOriundoTeleVendaEIntegracaoCrmBonus())
                {
                    clsFuncoes.Advertencia(@"Não é possível inserir/remover produtos oriundos do tele-vendas, integrados com CRM-BÔNUS!
Caso necessário, retorne ao Televendas Pedidos, altere o pedido e siga novamente com o processo, ou gere um novo pedido.");
                    return;
                }
            }
            #endregion Validações CRM-BONUS

            if (booVdTelevendas)
            {
                if (PDVNFCe.Objetos.clsParametros.BLOQUEAR_EXCLUSAO_PRODUTOS_PDV_PEDIDO_TELEVENDAS == true)
                {
                    clsFuncoes.Critica("Não é permitido cancelamento de item em cupom de origem Tele Vendas cancele a venda!");
                    return;
                }
            }

            if (!vd.VendaAberta(false))
            {
                clsFuncoes.Advertencia("Não existe nenhuma venda aberta.");
                return;
            }

            if (grvProdutos.SelectedRows.Count > 0)
            {
                // Only the first selected row is used, and its first cell is read as the product
                // code. With no selection the code stays 0 and the dialog gets 0.
                intCdProd = grvProdutos.SelectedRows[0].Cells[0].Value.ToInt32();
            }

            this.Enabled = false;
            frmCancelProd objCancelProd = new frmCancelProd(intCdProd, lngCdOrc);
            // The form's ApiPropz field is passed by reference before the dialog is shown.
            objCancelProd.SetApiPropz(ref ApiPropz);
            
            objCancelProd.ShowDialog(this);
            this.Enabled = true;
            // The grid is reloaded from the sale's items whether or not the dialog cancelled one.
            MostraProdutos();
            if (listaProdComDesconto != null)
            {
                // With a single discounted product, both lists are dropped only when that product
                // is no longer among the sale's items. Otherwise, a new submission is flagged only
                // if they were already sent.
                if (listaProdComDesconto.Count == 1 && !vd.ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial, PersistenciaDB.Venda.lngCdVd).Any(it => it.cd_prod == listaProdComDesconto[0].CodInterno.ToLong()))
                {
                    listaProdComDesconto = null;       
                    itensDescontoDermaClub = null;
                }
                else
                {
                    if(Program.ProdutosEnviadosDermaClub)
                    {
                        Program.ProdutosEnviadosDermaClubFinalizarVenda = true;
                    }
                }
            }
            objCancelProd = null;           
            
        }

        /// <summary>
        /// With an open sale, frmCancelVenda is shown. Only a confirmed cancellation resets the
        /// DermaClub data, the processor's product and family lists, the CRM phone flag, the
        /// sangria message flag and the quote error flag before Limpar. With no open sale,
        /// frmCancelNota is shown instead, and Limpar runs whatever that dialog did.
        /// </summary>
        void CancelamentoVenda()
        {
            PersistenciaDB.Venda vd = new PersistenciaDB.Venda(clsObjetos.CN);

            this.Enabled = false;
            if (vd.VendaAberta(false))
            {
                frmCancelVenda cv = new frmCancelVenda();
                cv.ShowDialog(this);
                if (cv.Confirmou)
                {
                    itensDescontoDermaClub = null;
                    dermaClub = null;
                    frmVendas.VendaProcessor.produtosVendidos.Clear();
                    frmVendas.VendaProcessor.familiasProduto.Clear();
                    CarregaFamiliaProdutos = false;
                    Program.ProdutosEnviadosDermaClub = false;
                    PersistenciaDB.Venda.clienteInformouTelCRM = 0;
                    informouMsgSangria = false;
                    Program.erroDermaClubOriundoOrcamento = false;
                    Limpar();
                    // Only the panel depends on exibirMsgObs. The observation box and its label
                    // are made visible on every confirmed cancellation.
                    if (exibirMsgObs)
                        pnlBaseMsg.Visible = true;
                    txtObs.Visible = true;
                    lblObs.Visible = true;
                }
                cv = null;
            }
            else
            {
                frmCancelNota frmCancNfCe = new frmCancelNota();
                frmCancNfCe.ShowDialog(this);
                frmCancNfCe = null;
                Limpar();
            }

            this.Enabled = true;
        }

        /// <summary>
        /// Refused when the waiting list is blocked or a sale is already open.
        /// clsObjetos.dsOrcamento is cleared before the list dialog, so only a quote picked in
        /// frmListaOrcamento makes it non-null afterward.
        /// </summary>
        void ListaOrcamento()
        {
            PersistenciaDB.Venda vd = new PersistenciaDB.Venda(clsObjetos.CN);
            txtCdProd.Text = string.Empty;
            bool ehListaEsperaPBMDelivery = false;
            if (BLOQ_LISTA_ESPERA)
            {
                clsFuncoes.Critica("Lista de espera não habilitada nos parametros da empresa.");
                return;
            }

            if (vd.VendaAberta(false))
            {
                clsFuncoes.Informacao("Não é possível capturar orçamento com venda em aberto.");
                return;
            }

            clsObjetos.dsOrcamento = null;

            this.Enabled = false;
            frmListaOrcamento lstOrc = new frmListaOrcamento();
            lstOrc.ShowDialog(this);
            // The delivery flag is read before the dialog reference is dropped and is later passed
            // to CarregaAutorizacaoPBM.
            ehListaEsperaPBMDelivery = lstOrc.ehPBMDelivery;
            lstOrc = null;
            this.Enabled = true;
            this.Refresh();
            this.Update();

            if (clsObjetos.dsOrcamento != null)
            {
                PersistenciaDB.Orcamento orc = new PersistenciaDB.Orcamento(clsObjetos.CN);
                // tipo_pbm from the first row of the first table chooses the loading path.
                int tipoConvenio = clsObjetos.dsOrcamento.Tables[0].Rows[0]["tipo_pbm"].ToInt32();
                // A quote that VerificaOrcamentoPBMTEF rejects, or whose type is FuncCard or
                // EPharma, is loaded as a plain quote. Any other PBM-TEF quote goes through
                // CarregaAutorizacaoPBM with the global TEF operation. GetHashCode on an int-based
                // enum returns its numeric value, so these are plain integer comparisons.
                if (!orc.VerificaOrcamentoPBMTEF(tipoConvenio) || tipoConvenio == enumTpConv.FuncCard.GetHashCode()
                    || tipoConvenio == enumTpConv.EPharma.GetHashCode())
                {
                    // The product code box is read-only while the quote loads and is unlocked
                    // afterward on both paths.
                    txtCdProd.ReadOnly = true;
                    CarregarOrcamento(tipoConvenio);
                    txtCdProd.ReadOnly = false;
                }
                else
                {
                    txtCdProd.ReadOnly = true;
                    CarregaAutorizacaoPBM(clsObjetos.objOperTEF, false, ehListaEsperaPBMDelivery, null);
                    txtCdProd.ReadOnly = false;
                }
            }

            // Runs after either loading path, and also when no quote was picked.
            ItensComSemReceitaCadastradaGrid();
        }

        /// <summary>
        /// Works like ListaOrcamento but uses frmMesclaOrcamentos and reads the chosen quote from
        /// clsObjetos.dsOrcamento afterward. Here only VerificaOrcamentoPBMTEF decides the path,
        /// and the delivery flag passed on is always false.
        /// </summary>
        void MesclarOrcamentos()
        {
            if (!PERMITE_MESCLAR_ORCAMENTOS)
            {
                clsFuncoes.Advertencia("Valores não definidos ou opção desabilitada no parametro de configuração por filial (Mesclagem de orcamento).");
                return;
            }

            frmMesclaOrcamentos lstOrc = new frmMesclaOrcamentos();
            lstOrc.ShowDialog(this);

            lstOrc = null;
            this.Enabled = true;
            this.Refresh();
            this.Update();

            if (clsObjetos.dsOrcamento != null)
            {
                PersistenciaDB.Orcamento orc = new PersistenciaDB.Orcamento(clsObjetos.CN);
                int tipoConvenio = clsObjetos.dsOrcamento.Tables[0].Rows[0]["tipo_pbm"].ToInt32();
                if (!orc.VerificaOrcamentoPBMTEF(tipoConvenio))
                {
                    txtCdProd.ReadOnly = true;
                    CarregarOrcamento(tipoConvenio);
                    txtCdProd.ReadOnly = false;
                }
                else
                {
                    txtCdProd.ReadOnly = true;
                    CarregaAutorizacaoPBM(clsObjetos.objOperTEF, false, false, null);
                    txtCdProd.ReadOnly = false;
                }
            }

        }

        /// <summary>
        /// Needs the current sale header from getVendaAtual. After frmTelVinculado is confirmed,
        /// the header is written back through AlteraVenda only when the typed number is not already
        /// found in nr_tel_cupom. Any exception is shown to the operator and logged.
        /// </summary>
        void TelefoneVinculado()
        {
            try
            {
                PDV_VD pdvCapaVenda = new PDV_VD();
                PersistenciaDB.Venda vd = new PersistenciaDB.Venda(clsObjetos.CN);

                if (!vd.getVendaAtual(ref pdvCapaVenda, false))
                {
                    clsFuncoes.Informacao("Para informar um telefone vinculado e necessario abertura da venda.");
                    return;
                }

                frmTelVinculado frmTelVinc = new frmTelVinculado(ref pdvCapaVenda);
                frmTelVinc.ShowDialog();
                if (frmTelVinc.Confirmou)
                {
                    // This is a substring test: with 1133334444 stored, typing 33334444 counts as
                    // already present and nothing is saved.
                    if (!pdvCapaVenda.nr_tel_cupom.Contains(frmTelVinc.telCliente))
                    {
                        // The stored number is replaced, not appended to.
                        pdvCapaVenda.nr_tel_cupom = frmTelVinc.telCliente;
                        vd.DadosVenda = pdvCapaVenda;
                        if (!vd.AlteraVenda(true))
                        {
                            clsFuncoes.Critica("Não foi possível alterar venda.Falha na base de dados.");
                            return;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                PDVNFCe.Basicos.clsFuncoes.Critica("Não foi possível alterar venda.Falha na base de dados.\n " + e.Message);
                PDVNFCe.Basicos.clsFuncoes.LogSistema("Não foi possível alterar venda.\n " + e.Message, false, false);
            }
        }

        /// <summary>
        /// Each call flips booVdOperador. The label shows a text while the mode is on and is empty
        /// while it is off.
        /// </summary>
        void VendaOperador()
        {
            if (!booVdOperador)
            {
                lblInfoVdOper.Text = "Venda de produto pelo operador";
                booVdOperador = true;
            }
            else
            {
                lblInfoVdOper.Text = string.Empty;
                booVdOperador = false;
            }
        }

        /// <summary>
        /// Stops when the sangria block is set and the alert parameter is 1, then runs
        /// ValidaSangria. It asks for a salesperson outside televendas when none is set, stops
        /// silently on a zero payment form when discounts depend on it, and refuses when a sale is
        /// already open. Only then is frmAbrirVenda shown.
        /// </summary>
        void AbreVenda(enumOpcaoDeVenda OpcaoSelecionada)    
        {
            PersistenciaDB.Venda vd = new PersistenciaDB.Venda(clsObjetos.CN);
            pnlBaseMsg.Visible = false;
            vendaFuncionalConvenioCorporativo = false;

            int intAcao = PDVNFCe.Objetos.clsParametros.MENSAGEM_ALERTA_VALOR_SANGRIA_X_DINHEIRO;
            // Only alert action 1 blocks the sale here; any other value goes on to ValidaSangria.
            if (Venda.BloqueiaPdvSangria == true && intAcao == 1)
            {
                clsFuncoes.Advertencia(
                    $"O saldo em caixa ultrapassou o valor máximo estipulado que é de: R${clsParametros.VALOR_MAX_EM_CAIXA.ToString().Formatar("N2").ToDouble()}, processo de venda bloqueado. Realize sangria do caixa.");
                return;
            }

            ValidaSangria();

            if (!booVdTelevendas)
            {
                if (lngCdVend == 0)
                {
                    // The return value is not checked, so the sale can go on without a
                    // salesperson.
                    InformarVendedor(true, false, true);
                }
            }

            if (USA_DESCONTO_PGTO)
            {
                long intFormaPgTo = Venda.CodFormaDePagEhCredConv;
                if (intFormaPgTo == 0)
                {
                    // Returns with no message and before the form is disabled.
                    return;
                }
            }

            if (vd.VendaAberta(false))
            {
                clsFuncoes.Advertencia("Não é possível informar o cliente após venda aberta.");
                return;
            }

            this.Enabled = false;
            // The assignment inside the argument stores in clsObjetos.EhVendaConvenioEmWebService
            // whether the option is convenioFidelize and passes that same value to the dialog.
            frmAbrirVenda objAbrirVenda = new frmAbrirVenda(clsObjetos.EhVendaConvenioEmWebService = OpcaoSelecionada == enumOpcaoDeVenda.convenioFidelize, IncentivaVendaDotz);
            objAbrirVenda.FormaPagamento = intCdFormaPgto;
            objAbrirVenda.ShowDialog(this);
            // A cancelled opening dialog discards the sale. The screen is enabled again on this
            // path and on the PBM failure path.
            if (!objAbrirVenda.Confirmou)
            {
                CancelaVenda();
                Limpar();
                this.Enabled = true;
                return;
            }
            
            lblInfoConv.Text = "Convenio:  " + objAbrirVenda.Convenio;
            lblInfoCli.Text = "Cliente:  " + objAbrirVenda.Cliente;

            // The loyalty card is added to the client label only when the dialog returns a
            // non-empty card.
            if (objAbrirVenda.CartaoFidelidade != "")
            {
                lblInfoCli.Text += " - Cartão Fidelidade: " + objAbrirVenda.CartaoFidelidade;
            }

            if (objAbrirVenda.VendaPbm > 0)
            {
                // A true result from CarregaAutorizacaoPBM discards the sale just opened and
                // clears the screen.
                if (CarregaAutorizacaoPBM(objAbrirVenda.retornoPbm, false, false, objAbrirVenda._convenioCorporativo))
                {
                    CancelaVenda();
                    Limpar();
                    this.Enabled = true;
                    return;
                }
            }

            this.Enabled = true;
        }
    }
}
