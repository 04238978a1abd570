/*
 * Lists the current register's sales whose receipt printing is still pending, or one sale looked
 * up by its note number, and lets the operator reprint its receipts with F2 or cancel its pending
 * print with F3. CarregaNFCePendenteImp fills the grid from a SQL query. CellEnter records the
 * chosen row in intIndex, and both actions read it. EmiteDANFE and CancelaPendencia each pass
 * through Valida and a confirmation question first. On success they clear the number field and
 * reload the pending list.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.ECNFs;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;

namespace PDVNFCe.Forms
{
    public partial class frmDANFE : frmModelo
    {
        /// <summary>
        /// Index of the grid row last entered, or -1 when none. Limpar resets it and CellEnter sets
        /// it. CarregaNFCePendenteImp does not change it, and Valida refuses a negative value.
        /// </summary>
        int intIndex;

        #region Métodos

        /// <summary>
        /// Constructor
        /// </summary>
        public frmDANFE()
        {
            // The controls must exist before ControlParent is called on them.
            InitializeComponent();
            //sincroniza label de erros com as demais label da tela
            clsFuncoes.ControlParent(picPrincipal, lblInfo);

            // The two shortcut labels get the same pairing with picPrincipal as lblInfo.
            clsFuncoes.ControlParent(picPrincipal, lblAtalho1);
            clsFuncoes.ControlParent(picPrincipal, lblAtalho2);

            // Limpar runs here, so the grid already holds the pending list before the form is
            // shown.
            Limpar();
        }

        /// <summary>
        /// Clears the selection left by data binding and puts the cursor in the note number field.
        /// </summary>
        private void frmDANFE_Load(object sender, EventArgs e)
        {
            this.grvNFCe.ClearSelection();
            this.txtNrNota.Focus();
        }

        /// <summary>
        /// Resets the selection index and the message, then loads with the default number 0, which
        /// means the pending list.
        /// </summary>
        private void Limpar()
        {
            this.intIndex = -1;
            this.lblInfo.Text = string.Empty;

            this.CarregaNFCePendenteImp();
        }

        /// <summary>
        /// Carregar dados...
        /// </summary>
        private void CarregaNFCePendenteImp(Int64 lngNrNF = 0)
        {
            // A number above zero searches for that note whatever its print status; zero or less
            // lists only the pending sales.
            StringBuilder stbSQL = new StringBuilder();
            DataSet dstNFCe = new DataSet();

            // The data source is detached first because DataGridView refuses Rows.Clear while it
            // is data-bound.
            this.grvNFCe.DataSource = null;
            this.grvNFCe.Rows.Clear();
            this.grvNFCe.Refresh();
            // Only the designer columns are shown, and each one is matched to a query alias
            // through its DataPropertyName.
            this.grvNFCe.AutoGenerateColumns = false;

            // MFE issuers number their notes in nr_mfe. The chosen field is aliased as nr_ecf, so
            // the Nota column binds either way.
            string str_Campo_NF = "pdv_vd.nr_ecf";

            if (clsObjetos.Emissor == enumTipoEmissor.MFE)
                str_Campo_NF = "pdv_vd.nr_mfe";

            stbSQL.Append(" SELECT pdv_vd.cd_vd, pdv_vd.cd_cx, pdv_vd.cd_nf_serie, " + str_Campo_NF + " AS nr_ecf, pdv_vd.dt_vd, pdv_vd.vlr_liq_vd,");
            // A blank or null document or name on the sale falls back to the client record. With
            // the LEFT JOIN, a sale without a matching client yields null there.
            stbSQL.Append("     CASE WHEN coalesce(pdv_vd.cgc_cpf,'') = '' THEN rc_cli.cgc_cpf ELSE pdv_vd.cgc_cpf END AS cgc_cpf,");
            stbSQL.Append("     CASE WHEN coalesce(pdv_vd.nm_cli,'') = '' THEN rc_cli.nm_fant ELSE pdv_vd.nm_cli END AS nm_cli,");

            // Gives 'NFCE' when flag_nfce is 1 and 'RPS' otherwise; EmiteDANFE branches on the
            // text "RPS".
            stbSQL.Append("     CASE WHEN pdv_vd.flag_nfce = 1 then 'NFCE' else 'RPS' end as tipo");

            stbSQL.Append(" FROM pdv_vd");
            stbSQL.Append("     LEFT JOIN rc_cli");
            stbSQL.Append("         ON pdv_vd.cd_emp = rc_cli.cd_emp");
            stbSQL.Append("         AND pdv_vd.cd_cli = rc_cli.cd_cli");

            // Restricts the list to the logged company, branch and register, and to sales in
            // normal status; enum members are written into the SQL as numbers via GetHashCode.
            stbSQL.Append(" WHERE pdv_vd.cd_emp = " + clsObjetos.intCdEmp.ToString());
            stbSQL.Append("     AND pdv_vd.cd_filial = " + clsObjetos.intCdFilial.ToString());
            stbSQL.Append("     AND pdv_vd.cd_cx = " + clsObjetos.intNrCaixa.ToString());
            stbSQL.Append("     AND pdv_vd.st_vd = " + enumStVd.stNormal.GetHashCode().ToString());

            // For example, note 123 with an MFE issuer appends " AND pdv_vd.nr_mfe = 123" and
            // drops the pending filter, so an already printed note can be found for reprint.
            if (lngNrNF > 0)
            {
                stbSQL.AppendFormat(" AND {0} = {1}", str_Campo_NF, lngNrNF);
            }
            else
            {
                stbSQL.Append(" AND pdv_vd.st_imp = " + enumStImpDANFE.stPendente.GetHashCode().ToString());
            }

            // Newest sale first, with ties broken by the highest note number.
            stbSQL.AppendFormat(" ORDER BY pdv_vd.dt_vd DESC, {0} DESC", str_Campo_NF);

            // If the query fails, the grid stays empty because its data source was already
            // cleared.
            if (!clsObjetos.CN.getReg(ref dstNFCe, stbSQL, 1)) return;

            this.grvNFCe.DataSource = dstNFCe.Tables[0];
            this.grvNFCe.ClearSelection();
            this.grvNFCe.Refresh();
        }

        /// <summary>
        /// Selecting the text lets typed digits replace the "000000" placeholder.
        /// </summary>
        private void txtNrNota_Enter(object sender, EventArgs e)
        {
            this.txtNrNota.SelectAll();
        }

        private void txtNrNota_KeyPress(object sender, KeyPressEventArgs e)
        {
            clsFuncoes.SoNumeros(e, enumVirgulaPonto.Nenhum);
        }

        /// <summary>
        /// Text that is not numeric becomes "000000". Otherwise it is padded to six digits: "42"
        /// becomes "000042" and loads note 42, while 0 reloads the pending list.
        /// </summary>
        private void txtNrNota_Leave(object sender, EventArgs e)
        {
            if (!this.txtNrNota.Text.IsNumeric())
            {
                this.txtNrNota.Text = "000000";
            }

            this.txtNrNota.Text = this.txtNrNota.Text.ToLong().Formatar("000000");
            this.CarregaNFCePendenteImp(this.txtNrNota.Text.ToLong());
        }

        /// <summary>
        /// Only the row index is kept; events for the header row (RowIndex -1) are ignored.
        /// </summary>
        private void grvNFCe_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            clsFuncoes.LogSistema("Método grvNFCe_CellEnter ###", false, false);

            if (e.RowIndex < 0) return;

            this.intIndex = e.RowIndex;
        }

        /// <summary>
        /// F2 and F3 act on intIndex. F6 repeats the lookup with the number typed in the field, so
        /// an empty or zero field gives the pending list.
        /// </summary>
        private void grvNFCe_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
            {
                this.EmiteDANFE(this.intIndex);
            }
            else if (e.KeyCode == Keys.F3)
            {
                this.CancelaPendencia(this.intIndex);
            }
            else if (e.KeyCode == Keys.F6)
            {
                this.CarregaNFCePendenteImp(this.txtNrNota.Text.ToLong());
            }

            // Fechadas as perguntas da reimpressão, o foco volta à grade (no Mono não volta sozinho) e o Esc fecha a tela.
            this.grvNFCe.Focus();
        }

        private void EmiteDANFE(int intLin)
        {
            try
            {
                string strMsg;
                bool blnContaReceber = false;
                long cd_vd;
                Venda objVenda = new Venda(clsObjetos.CN);

                // Stops before any question if there is no active printer, no rows or no valid
                // selection.
                if (this.Valida() == false)
                {
                    return;
                }

                strMsg = "Deseja reimprimir a nota? \n";
                strMsg += "Nota: " + this.grvNFCe["Nota", intLin].Value.ToLong().Formatar("000000") + Environment.NewLine;
                strMsg += "Data: " + this.grvNFCe["Data", intLin].Value.FormatarData("dd/MM/yyyy") + Environment.NewLine;
                strMsg += "Valor: " + this.grvNFCe["Valor", intLin].Value.ToDouble().Formatar("N2") + Environment.NewLine;

                if (clsFuncoes.Pergunta(strMsg) == DialogResult.No)
                {
                    return;
                }
                clsNFCe vClassNFC = new clsNFCe(clsObjetos.CN);

                this.Cursor = Cursors.WaitCursor;
                Mfe vClassMfe = new Mfe(clsObjetos.CN);

                // The sale key comes from the hidden Venda column.
                cd_vd = this.grvNFCe["Venda", intLin].Value.ToLong();

                clsFuncoes.LogSistema("CDV_VD da venda selecionada na grid de impressão de danfe: " + cd_vd.ToString());

                if (clsObjetos.Emissor != enumTipoEmissor.MFE)
                {
                    PDV_VD vClass = new PDV_VD();
                    vClass.cd_vd = this.grvNFCe["Venda", intLin].Value.ToLong();

                    objVenda.getVendaAtual(ref vClass);
                    strMsg = "Deseja reimprimir o comprovante de entrega referente ao orçamento vinculado?";
                    // The delivery receipt question appears only when the sale has a linked order
                    // (nr_orc not 0), the parameter is on and VendaEntrega returns true;
                    // short-circuiting skips the question otherwise.
                    if (vClass.nr_orc != 0 && (clsParametros.IMP_REL_COMP_ENTG && objVenda.VendaEntrega(cd_vd) && (clsFuncoes.Pergunta(strMsg) == DialogResult.Yes)))
                    {
                        clsFuncoes.LogSistema("Emitindo comprovante de entrega...");
                        this.MostraMsg("Emitindo comprovante de entrega...");
                        // Prints two copies when EMITE_COMP_ENTG_DUAS_VIAS is set, else one.
                        for (int w = 0; w < (clsParametros.EMITE_COMP_ENTG_DUAS_VIAS ? 2 : 1); w++)
                        {
                            objVenda.EmiteComprovanteEntrega(vClass.nr_orc, this.grvNFCe["Valor", intLin].Value.ToDouble());
                        }
                    }

                    if (this.grvNFCe["Tipo", intLin].Value.ToString() == "RPS")
                    {
                        var vClassZeta = new ReciboProvisorioServicos();

                        strMsg = "Deseja reimprimir o comprovante RPS?";
                        if (clsFuncoes.Pergunta(strMsg) == DialogResult.Yes)
                        {
                            this.MostraMsg("Emitindo comprovante RPS");

                            // A configured count of zero or less still prints one copy; each
                            // failed copy shows a message and waits one second.
                            int qtd = clsParametros.QTDE_VIAS_COMPR_RPS;

                            if (qtd <= 0)
                                qtd = 1;

                            for (int i = 1; i <= qtd; i++)
                            {
                                if (!vClassZeta.GerarImpressaoRPS(this.grvNFCe["Venda", intLin].Value.ToLong(), bln_mostrar_imp: true))
                                {
                                    this.MostraMsg("Falha ao emitir comprovante RPS");
                                    clsFuncoes.Pausa(1, true);
                                }
                                else
                                {
                                    this.MostraMsg("Comprovante RPS emitido com sucesso");
                                }
                            }

                            clsFuncoes.Pausa(1, true);
                        }
                    }
                    else
                    {
                        this.MostraMsg("Emitindo DANFE NFCe");

                        // blnContaReceber starts false and is passed by reference only here, so
                        // the credit receipt block further down can run only when this call sets
                        // it.
                        if (!vClassNFC.EmiteDANFE(ref blnContaReceber, this.grvNFCe["Venda", intLin].Value.ToLong(), false, 0, true, enumTpEmis.TpEmisNormal))
                        {
                            this.MostraMsg("Falha ao emitir DANFE NFCe");
                        }
                        else
                        {
                            this.MostraMsg("Comprovante DANFE NFCe emitido com sucesso");
                            clsFuncoes.Pausa(1, true);
                        }
                    }
                }
                else
                {
                    // The MFE path skips the delivery receipt and RPS questions and goes straight
                    // to its own receipt.
                    this.MostraMsg("Emitindo DANFE MFe...");
                    Mfe vClassaux = new Mfe(clsObjetos.CN);

                    if (!vClassaux.EmiteDANFE(this.grvNFCe["Venda", intLin].Value.ToLong()))
                    {
                        this.MostraMsg("Falha ao emitir DANFE MFe");
                    }
                    else
                    {
                        this.MostraMsg("Comprovante DANFE MFe emitido com sucesso");
                        clsFuncoes.Pausa(1, true);
                    }
                }

                //sempre perguntar se deseja reemitir o comprovante de desconto por kit
                objVenda.EmiteComprovanteDescontoKit(true, this.grvNFCe["Venda", intLin].Value.ToLong());

                //sempre perguntar se deseja reemitir o comprovante tef caso a venda tenha sido feita no cartão
                objVenda.EmiteComprovanteTef(true, this.grvNFCe["Venda", intLin].Value.ToLong());

                // A count of 0 becomes one copy; the loop prints nothing when the count is
                // negative.
                if (blnContaReceber == true)
                {
                    int qtd = clsParametros.QTDE_VIAS_COMPR_CRED;

                    if (qtd == 0)
                        qtd = 1;

                    for(int i = 0; i < qtd; i++)
                    {
                        var cr = new Faturas();
                        cr.MontaComprovanteRecebimentoCrediario(blnContaReceber, this.grvNFCe["Venda", intLin].Value.ToLong(), this.grvNFCe["Data", intLin].Value.FormatarData("dd/MM/yyyy"));
                        cr = null;
                    }
                }

                // Checks the printer paper once, after all receipts have been sent.
                clsImpSoftwareBasico.VerificaPapelImpressora();

                this.MostraMsg(string.Empty);

                this.Cursor = Cursors.Default;

                // The number field is cleared, so the reload below uses 0 and shows the pending
                // list.
                this.txtNrNota.Text = string.Empty;

                this.CarregaNFCePendenteImp();
            }
            catch (Exception Ex)
            {
                // On any exception, the message and cursor are restored but the grid is not
                // reloaded, so the selection stays.
                clsFuncoes.Critica("Ocorreu um erro ao reimprimir a nota. \n" + Ex.Message);
                this.MostraMsg(string.Empty);
                this.Cursor = Cursors.Default;
            }
        }

        private void CancelaPendencia(int intLin)
        {
            try
            {
                PDV_VD vClass = new PDV_VD();
                Venda objVenda = new Venda(clsObjetos.CN);

                string strMsg;

                if (this.Valida() == false)
                {
                    return;
                }

                strMsg = "Deseja cancelar a pendência de impressão da nota? \n";
                strMsg += "Nota: " + this.grvNFCe["Nota", intLin].Value.ToLong().Formatar("000000") + Environment.NewLine;
                strMsg += "Data: " + this.grvNFCe["Data", intLin].Value.FormatarData("dd/MM/yyyy") + Environment.NewLine;
                strMsg += "Valor: " + this.grvNFCe["Valor", intLin].Value.ToDouble().Formatar("N2") + Environment.NewLine;

                if (clsFuncoes.Pergunta(strMsg) == DialogResult.No)
                {
                    return;
                }

                this.Cursor = Cursors.WaitCursor;

                this.MostraMsg("Cancelando a pendência de impressão da nota " + this.grvNFCe["Nota", intLin].Value.ToLong().Formatar("000000") + "...");

                // The record is keyed by company, branch and sale and then read back in full, so
                // AlteraVenda receives the whole row with only st_imp changed.
                vClass = new PDV_VD();

                vClass.cd_emp = clsObjetos.intCdEmp;
                vClass.cd_filial = clsObjetos.intCdFilial;
                vClass.cd_vd = this.grvNFCe["Venda", intLin].Value.ToLong();

                if (!clsObjetos.CN.getReg<PDV_VD>(ref vClass, 1))
                {
                    throw new Exception("Dados da venda não encontrado para a atualização do status da impressão.");
                }

                // A cancelled status no longer matches the pending filter, so the reload below
                // drops this sale from the list.
                vClass.st_imp = enumStImpDANFE.stCancelado;

                objVenda.DadosVenda = vClass;

                if (!objVenda.AlteraVenda())
                {
                    throw new Exception("Não foi possivel alterar o status de emissão do DANFE na venda");
                }

                this.MostraMsg("");

                this.Cursor = Cursors.Default;

                this.txtNrNota.Text = string.Empty;

                this.CarregaNFCePendenteImp();
            }
            catch (Exception Ex)
            {
                clsFuncoes.Critica("Ocorreu um erro ao cancelar a pendência de impressão. \n" + Ex.Message);
                this.MostraMsg("");
                this.Cursor = Cursors.Default;
            }
        }

        private bool Valida()
        {
            // The printer check comes first, so its own message appears even when the grid is
            // empty.
            if (!clsImpSoftwareBasico.VerificaImpressoraAtiva())
                return false;

            if (this.grvNFCe.Rows.Count <= 0)
            {
                clsFuncoes.Advertencia("Nenhuma nota encontrada.");
                return false;
            }

            // The numeric test also rejects a selected row whose Nota cell is empty.
            if (this.intIndex < 0 || !this.grvNFCe["Nota", this.intIndex].Value.IsNumeric())
            {
                clsFuncoes.Advertencia("Nenhuma nota foi selecionada.");
                this.grvNFCe.Focus();
                return false;
            }

            return true;
        }

        private void MostraMsg(string strMsg)
        {
            this.lblInfo.Text = strMsg;
            // DoEvents repaints the label while the printing calls keep the UI thread busy, then
            // the half-second pause keeps the text visible; empty messages are not logged.
            System.Windows.Forms.Application.DoEvents();
            clsFuncoes.Pausa(.5, true);

            if (strMsg.Length > 0)
                clsFuncoes.LogSistema(strMsg);
        }

        #endregion
    }
}
