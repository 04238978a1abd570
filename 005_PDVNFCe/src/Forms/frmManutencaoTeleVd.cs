/*
 * Lists the pending tele-sales orders of the current company, branch and cash register in a grid,
 * and lets the operator confirm one with F2 or remove it from the pending list with F3. The
 * constructor calls Limpar, which resets the selection and fills the grid through
 * CarregaPedidoPendente. CellEnter keeps intIndex on the current row, and KeyDown passes that
 * index to the confirm or remove routine. Both routines check the row with Valida and ask the
 * operator. They then reload the sale by its hidden Venda key, give it a new tele-sales status,
 * save it through PersistenciaDB.Venda and reload the grid. Fechar lets the form close only after
 * a user authorization succeeds.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.WS;

namespace PDVNFCe.Forms
{
    public partial class frmManutencaoTeleVd : frmModelo
    {
        /// <summary>
        /// Row index of the current grid row, or -1 when no row has been entered; Valida refuses
        /// any negative value.
        /// </summary>
        private int intIndex;

        public frmManutencaoTeleVd()
        {
            InitializeComponent();

            clsFuncoes.ControlParent(picPrincipal, lblInfo);

            clsFuncoes.ControlParent(picPrincipal, lblAtalho1);
            clsFuncoes.ControlParent(picPrincipal, lblAtalho2);

            // The grid is filled here, before Load runs, so Load only has to move the focus.
            Limpar();
        }

        private void frmManutencaoTeleVd_Load(object sender, EventArgs e)
        {
            grvPedido.Focus();
        }

        private void Limpar()
        {
            // Reset before each reload so a row index from the previous data is not reused.
            intIndex = -1;

            lblInfo.Text = string.Empty;

            CarregaPedidoPendente();
        }

        private void CarregaPedidoPendente()
        {
            StringBuilder strSQL = new StringBuilder();
            DataSet dtsSistema = new DataSet();

            // DataSource is cleared before Rows.Clear because DataGridView throws when rows are
            // cleared on a data-bound grid.
            grvPedido.DataSource = null;
            grvPedido.Rows.Clear();
            grvPedido.Refresh();
            // With auto-generation off, only the designer columns appear, matched to the query's
            // columns by DataPropertyName (cd_vd, nr_ped_televd, nr_ecf, dt_vd, cgc_cpf, nm_fant,
            // vlr_vd).
            grvPedido.AutoGenerateColumns = false;

            strSQL.Append(" SELECT pdv_vd.cd_vd ,pdv_vd.nr_ped_televd, pdv_vd.nr_ecf, pdv_vd.dt_vd,");
            // rc_cli is LEFT JOINed and coalesced, so a sale with no matching client still
            // appears, with an empty CNPJ/CPF and name.
            strSQL.Append("     coalesce(rc_cli.cgc_cpf, '') as cgc_cpf, coalesce(rc_cli.nm_fant,'') as nm_fant, pdv_vd.vlr_vd");
            strSQL.Append(" FROM pdv_vd");
            strSQL.Append("     LEFT JOIN pdv_vd_orc");
            strSQL.Append("         ON pdv_vd.cd_emp = pdv_vd_orc.cd_emp");
            strSQL.Append("         AND pdv_vd.cd_filial = pdv_vd_orc.cd_filial");
            strSQL.Append("         AND pdv_vd.cd_vd = pdv_vd_orc.cd_vd");
            strSQL.Append("     LEFT JOIN rc_cli");
            strSQL.Append("         ON pdv_vd.cd_emp = rc_cli.cd_emp");
            strSQL.Append("         AND pdv_vd.cd_cli = rc_cli.cd_cli");
            strSQL.Append(" WHERE pdv_vd.cd_emp = " + clsObjetos.intCdEmp.ToString());
            strSQL.Append("     AND pdv_vd.cd_filial = " + clsObjetos.intCdFilial.ToString());
            strSQL.Append("     AND pdv_vd.cd_cx = " + clsObjetos.intNrCaixa.ToString());
            // GetHashCode on an enum returns its underlying integer, which is the value compared
            // with the status column.
            strSQL.Append("     AND pdv_vd.st_vd = " + enumStVd.stNormal.GetHashCode().ToString());
            strSQL.Append("     AND pdv_vd.sts_orc_pend_televd = " + enumStsTeleVd.Pendente.GetHashCode().ToString());
            strSQL.Append("     AND pdv_vd.nr_ped_televd > 0");
            // Oldest sale date first, then by order number within the same date.
            strSQL.Append(" ORDER BY pdv_vd.dt_vd, pdv_vd.nr_ped_televd");

            // If the read fails, the form disposes itself instead of showing an empty grid.
            if (clsObjetos.CN.getReg(ref dtsSistema, strSQL, 1) == false)
            {
                Dispose();
            }
            else
            {
                grvPedido.DataSource = dtsSistema.Tables[0];
                grvPedido.Refresh();
            }
        }

        private void grvPedido_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for the header row, so header clicks leave the selection as it is.
            if (e.RowIndex < 0)
                return;

            intIndex = e.RowIndex;
        }

        private void grvPedido_KeyDown(object sender, KeyEventArgs e)
        {
            // These keys are handled only while the grid has keyboard focus, because the handler
            // is attached to grvPedido.
            if (e.KeyCode == Keys.F2)
            {
                ConfirmaPedidoTeleVd(intIndex);
            }
            else if (e.KeyCode == Keys.F3)
            {
                CancelaPedidoTeleVd(intIndex);
            }
        }

        private void ConfirmaPedidoTeleVd(int intLin)
        {
            try
            {
                PersistenciaDB.Venda clsPersVenda = new PersistenciaDB.Venda(clsObjetos.CN);
                PersistenciaDB.Usuario clsPersUsuario = new PersistenciaDB.Usuario(clsObjetos.CN);
                PersistenciaDB.Orcamento clsPersOrcamento = new PersistenciaDB.Orcamento(clsObjetos.CN);

                PDV_VD clsPDV_VD;

                // Must run before any cell is read, since grvPedido["Pedido", -1] would throw.
                if (!Valida())
                    return;

                string strMsg = "Deseja confirmar o pedido do televendas? \n";
                // Numbers are padded to six digits, as in the grid, for example 42 becomes 000042.
                strMsg += "Pedido: " + grvPedido["Pedido", intLin].Value.ToLong().Formatar("000000") + Environment.NewLine;
                strMsg += "Cupom: " + grvPedido["Cupom", intLin].Value.ToLong().Formatar("000000") + Environment.NewLine;
                strMsg += "Data: " + grvPedido["Data", intLin].Value.FormatarData("dd/MM/yyyy") + Environment.NewLine;
                strMsg += "Valor: " + grvPedido["Valor", intLin].Value.ToDouble().Formatar("N2") + Environment.NewLine;

                if (clsFuncoes.Pergunta(strMsg, false) == DialogResult.No)
                    return;

                Cursor = Cursors.WaitCursor;
                MostraMsg("Confirmando o pedido no televendas " + grvPedido["Pedido", intLin].Value.ToLong().Formatar("000000") + "...");

                //inicializa o webservice
                clsConexaoWS clsCxWS = new clsConexaoWS();
                clsCxWS.lblMsg = lblInfo;

                // When the tele-sales web service cannot be reached, the exception goes to the
                // catch below, which shows the error and restores the cursor.
                if (!clsCxWS.InicializaServidoresWS(enumServidorWS.enumServidorWSTelevendas))
                {
                    throw new Exception("Servidor de televendas fora do ar.");
                }

                MostraMsg("Verificando a etapa do pedido de televendas...");
                // When the stage check fails, the method clears the message and returns without
                // changing the sale or showing an error of its own.
                if (!clsPersOrcamento.VerificaEtapaOrcamentoTelevendas(grvPedido["Pedido", intLin].Value.ToLong()))
                {
                    MostraMsg("");
                    Cursor = Cursors.Default;
                    return;
                }

                MostraMsg("Enviando confirmação do pedido de televendas...");

                clsPDV_VD = new PDV_VD();
                clsPDV_VD.cd_emp = clsObjetos.intCdEmp;
                clsPDV_VD.cd_filial = clsObjetos.intCdFilial;
                // The hidden Venda column supplies cd_vd, and the full record is read from the
                // database, so the grid values are not what gets saved.
                clsPDV_VD.cd_vd = grvPedido["Venda", intLin].Value.ToLong();
                if (!clsObjetos.CN.getReg(ref clsPDV_VD, 1))
                {
                    throw new Exception("Não foi possivel buscar os dados da venda.");
                }
                clsPDV_VD.sts_orc_pend_televd = enumStsTeleVd.Confirmado;
                clsPDV_VD.alt_sist = 1;

                // Confirmation passes no procedure record, whereas the removal path passes one
                // naming the authorizing user.
                clsPersVenda.DadosVendaProcd = null;
                clsPersVenda.DadosVenda = clsPDV_VD;
                if (!clsPersVenda.AlteraStsTeleVenda())
                {
                    throw new Exception("Não foi possível confirmar pedido televendas.");
                }

                MostraMsg("");
                Cursor = Cursors.Default;

                // Reached only after a successful save; the confirmed order no longer matches the
                // Pendente filter.
                CarregaPedidoPendente();
            }
            catch (Exception ex)
            {
                // Every failure above ends here; the grid is not reloaded, so the list stays as it
                // was.
                clsFuncoes.Critica("Ocorreu um erro ao confirmar o pedido televendas. \n" + ex.Message);
                MostraMsg("");
                Cursor = Cursors.Default;
            }
        }

        private void CancelaPedidoTeleVd(int intLin)
        {
            try
            {
                PersistenciaDB.Usuario clsPersUsuario = new PersistenciaDB.Usuario(clsObjetos.CN);
                PersistenciaDB.Venda clsPersVenda = new PersistenciaDB.Venda(clsObjetos.CN);

                PDV_VD_GLB_PROCD_OUTR_LIB clsVD_GLB_PROCD_OUTR_LIB;
                PDV_VD clsPDV_VD;

                if (!Valida())
                    return;

                string strMsg = "Deseja remover o pedido da lista de pendência do televendas? \n";
                strMsg += "Pedido: " + grvPedido["Pedido", intLin].Value.ToLong().Formatar("000000") + Environment.NewLine;
                strMsg += "Cupom: " + grvPedido["Cupom", intLin].Value.ToLong().Formatar("000000") + Environment.NewLine;
                strMsg += "Data: " + grvPedido["Data", intLin].Value.FormatarData("dd/MM/yyyy") + Environment.NewLine;
                strMsg += "Valor: " + grvPedido["Valor", intLin].Value.ToDouble().Formatar("N2") + Environment.NewLine;

                if (clsFuncoes.Pergunta(strMsg, false) == DialogResult.No)
                    return;

                // The form is disabled while the authorization dialog is open and is enabled again
                // on both outcomes.
                Enabled = false;
                if (!clsPersUsuario.AutorizacaoUsuarios(PersistenciaDB.MovimentoCaixa.lngCdUsu, enumOutrosProcedimentos.RemoverPedidoPendenteTelevendas, true, false, true))
                {
                    Enabled = true;
                    return;
                }
                Enabled = true;

                Cursor = Cursors.WaitCursor;
                MostraMsg("Cancelando a pendencia do pedido televendas numero " + grvPedido["Pedido", intLin].Value.ToLong().Formatar("000000") + "...");
                // Lets the message paint before the database work blocks the UI thread.
                Application.DoEvents();

                clsPDV_VD = new PDV_VD();
                clsPDV_VD.cd_emp = clsObjetos.intCdEmp;
                clsPDV_VD.cd_filial = clsObjetos.intCdFilial;
                clsPDV_VD.cd_vd = grvPedido["Venda", intLin].Value.ToLong();
                if (!clsObjetos.CN.getReg(ref clsPDV_VD, 1))
                {
                    throw new Exception("Não foi possivel buscar os dados da venda.");
                }
                clsPDV_VD.sts_orc_pend_televd = enumStsTeleVd.Cancelado;
                clsPDV_VD.alt_sist = 1;

                // Records which procedure was authorized, using the enum's integer value, and
                // which user authorized it.
                clsVD_GLB_PROCD_OUTR_LIB = new PDV_VD_GLB_PROCD_OUTR_LIB();
                clsVD_GLB_PROCD_OUTR_LIB.cd_emp = clsObjetos.intCdEmp;
                clsVD_GLB_PROCD_OUTR_LIB.cd_filial = clsObjetos.intCdFilial;
                clsVD_GLB_PROCD_OUTR_LIB.cd_vd = grvPedido["Venda", intLin].Value.ToLong();
                clsVD_GLB_PROCD_OUTR_LIB.cd_outr_procd = enumOutrosProcedimentos.RemoverPedidoPendenteTelevendas.GetHashCode();
                clsVD_GLB_PROCD_OUTR_LIB.cd_usu = clsPersUsuario.UsuarioAutorizacao;

                clsPersVenda.DadosVenda = clsPDV_VD;
                clsPersVenda.DadosVendaProcd = clsVD_GLB_PROCD_OUTR_LIB;
                if (!clsPersVenda.AlteraStsTeleVenda())
                {
                    throw new Exception("Não foi possível remover pedido da lista de pendências.");
                }

                MostraMsg("");
                Cursor = Cursors.Default;

                CarregaPedidoPendente();
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Ocorreu um erro ao cancelar o pedido televendas. \n" + ex.Message);
                MostraMsg("");
                Cursor = Cursors.Default;
            }
        }

        private bool Valida()
        {
            // Short-circuit evaluation means the cell is read only when intIndex is not negative;
            // a non-numeric Pedido value is also treated as no selection.
            if (intIndex < 0 || grvPedido["Pedido", intIndex].Value.IsNumeric() == false)
            {
                clsFuncoes.Advertencia("Nenhum pedido foi selecionado.");
                grvPedido.Focus();
                return false;
            }
            else return true;
        }

        /// <summary>
        /// Returning false keeps the form open when the CancelaConfirmacaoTelevendas authorization
        /// is refused.
        /// </summary>
        public override bool Fechar()
        {
            PersistenciaDB.Usuario clsPersUsuario = new PersistenciaDB.Usuario(clsObjetos.CN);

            Enabled = false;
            if (!clsPersUsuario.AutorizacaoUsuarios(PersistenciaDB.MovimentoCaixa.lngCdUsu, enumOutrosProcedimentos.CancelaConfirmacaoTelevendas, true, false, true))
            {
                Enabled = true;
                return false;
            }
            Enabled = true;

            return true;
        }

        private void MostraMsg(string strMsg)
        {
            lblInfo.Text = strMsg;
            // Refresh and Update repaint at once, because the caller goes on to blocking work on
            // the UI thread; an empty message clears the label without writing to the log.
            Refresh();
            Update();
            if (strMsg.Length > 0) clsFuncoes.LogSistema(strMsg, false, false);
        }
    }
}
