/*
 * Reprints the receipts of a covenant sale found by date, coupon number and register number. When
 * the operator leaves the register box, txtNrCaixa_Leave checks the date and calls MostrarDados,
 * which queries the sale, fills the value labels, stores the sale code and TP_CONV in fields and
 * queues each stored PBM receipt text. Confirma, run by F2 or the base form's button, reads those
 * two fields, so a successful lookup must come first. It may reprint the DANFE, then prints either
 * the covenant receipt or the queued PBM receipts, and clears the form.
 */
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.ECNFs;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace PDVNFCe.Forms
{
    public partial class frmReimpressaoConv : frmModelo
    {
        /// <summary>
        /// Sale key from the last successful lookup, or zero after a failed one; Confirma and
        /// EmiteDANFE pass it on.
        /// </summary>
        private long codigoVendaReimp = 0;
        /// <summary>
        /// TP_CONV of the found sale; zero or less makes Confirma print the covenant receipt, any
        /// other value prints the queued PBM receipts.
        /// </summary>
        private int tipoConvenio = 0;
        /// <summary>
        /// Holds the text of the stored receipt currently being processed by MostrarDados' loop.
        /// </summary>
        private string resultComprovantePBM = String.Empty;

        public frmReimpressaoConv()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the date with the cash movement date and blanks every other box, and re-enables
        /// confirm; it leaves codigoVendaReimp and tipoConvenio as they are, so callers clear those
        /// themselves.
        /// </summary>
        private void Limpar()
        {
            mskDtVenda.Text = MovimentoCaixa.sDtMovimento.FormatarData("dd/MM/yyyy");
            lblVlrDinh.Text = " ";
            lblVlrCartao.Text = " ";
            lblVlrConvenio.Text = " ";
            lblVlrCheque.Text = " ";
            lblVlrDuplicata.Text = " ";
            lblVlrTicket.Text = " ";
            lblVlrDesconto.Text = " ";
            lblOutrosValore.Text = String.Empty;
            lblVlrTotalRec.Text = " ";
            txtNrCupom.Text = " ";
            lblVlrVenda.Text = " ";
            lblNmConv.Text = " ";
            lblNmConveniado.Text = " ";
            txtNrCaixa.Text = " ";
            btnConfirma.Text = "&Confirmar(F2)";
            btnConfirma.Enabled = true;
            // Focus goes to the date with the caret at its start, so the operator types the date
            // first.
            mskDtVenda.Focus();
            mskDtVenda.SelectionStart = 0;
        }

        private void frmReimpressaoConv_Load(object sender, EventArgs e)
        {
            this.Limpar();
        }

        private void MostrarDados()
        {
            StringBuilder Sql = new StringBuilder();
            DataSet Ds = new DataSet();

            Sql.Clear();

            #region SELECT
            Sql.Append(" SELECT VD.CD_VD,VD.DT_VD,VD.NR_ECF,VD.VLR_DINH,VD.VLR_CHQS,VD.VLR_CARTAO,VD.CD_CONV, ");
            Sql.Append(" VD.VLR_TICKETS,VD.VLR_DUP,VD.VLR_CONV, ");
            Sql.Append(" VD.VLR_DESC,VD.VLR_LIQ_VD,VD.ST_VD,VD.CD_CLI_PBM, ");
            Sql.Append(" V.DS_CONV,V.RZ_CLI,V.ROT_CONV_EXT,V.TP_CONV,F.COMPROVANTE_ARM,VD.TIPO_PBM,VD.VLR_CONV_PBM ");
            Sql.Append(" FROM PDV_VD AS VD INNER JOIN V_PDV_VD_RC_CLI_CONV AS V ON ");
            Sql.Append("   VD.CD_EMP = V.CD_EMP  AND ");
            Sql.Append("   (VD.CD_CLI=V.CD_CLI OR VD.CD_CLI_PBM = V.CD_CLI) ");
            Sql.Append("   AND VD.CD_CONV = V.CD_CONV ");
            Sql.Append(" LEFT JOIN PDV_COMPROVANTES_ARMAZENADOS AS F ON ");
            Sql.Append("   VD.CD_VD = F.CD_VD AND ");
            Sql.Append("   VD.CD_EMP = F.CD_EMP ");
            Sql.Append(" WHERE VD.CD_EMP = " + clsObjetos.intCdEmp);
            Sql.Append(" AND VD.CD_FILIAL = " + clsObjetos.intCdFilial);

            // MFE emitters look up the typed number in nr_mfe; every other emitter looks it up in
            // cd_nf.
            if (clsObjetos.Emissor != enumTipoEmissor.MFE)
            {
                Sql.Append(" AND VD.cd_nf = " + this.txtNrCupom.Text.ToLong());
            }
            else
            {
                Sql.Append(" AND VD.nr_mfe = " + this.txtNrCupom.Text.ToLong());
            }
            Sql.Append(" AND VD.CD_CX = " + this.txtNrCaixa.Text.ToLong());
            Sql.Append(" AND VD.DT_VD = " + this.mskDtVenda.Text.PreparaData());
            Sql.Append(" AND VD.ST_VD = 0");
            // The labels are filled from the first row only, so this order picks the sale row with
            // the lowest RZ_CLI and queues the stored receipts in ID order.
            Sql.Append(" ORDER BY V.RZ_CLI, F.ID_COMPROVANTES");
            #endregion

            // A true result means rows were found; extra rows come from the LEFT JOIN, one per
            // stored receipt.
            if (clsObjetos.CN.getReg(ref Ds, Sql, 1))
            {
                // A zero CD_CONV means the sale was not made under a covenant, so it is rejected
                // below.
                if (Ds.Tables[0].Rows[0]["CD_CONV"].ToDouble() != 0)
                {
                    DataRow Dr = Ds.Tables[0].Rows[0];

                    mskDtVenda.Text = Dr["DT_VD"].FormatarData("dd/MM/yyyy").ToString();

                    lblVlrDinh.Text = Dr["VLR_DINH"].ToDouble().Formatar("N2").ToString();
                    lblVlrCartao.Text = Dr["VLR_CARTAO"].ToDouble().Formatar("N2").ToString();
                    lblVlrConvenio.Text = Dr["VLR_CONV"].ToDouble().Formatar("N2").ToString();
                    lblVlrCheque.Text = Dr["VLR_CHQS"].ToDouble().Formatar("N2").ToString();
                    lblVlrDuplicata.Text = Dr["VLR_DUP"].ToDouble().Formatar("N2").ToString();
                    lblVlrTicket.Text = Dr["VLR_TICKETS"].ToDouble().Formatar("N2").ToString();
                    lblVlrDesconto.Text = Dr["VLR_DESC"].ToDouble().Formatar("N2").ToString();
                    lblVlrTotalRec.Text = Dr["VLR_LIQ_VD"].ToDouble().Formatar("N2").ToString();
                    // The coupon box is overwritten with NR_ECF from the found sale.
                    txtNrCupom.Text = Dr["NR_ECF"].ToString();
                    // Sale value and total received both show VLR_LIQ_VD.
                    lblVlrVenda.Text = Dr["VLR_LIQ_VD"].ToDouble().Formatar("N2").ToString();
                    lblNmConv.Text = Dr["DS_CONV"].ToString();
                    lblNmConveniado.Text = Dr["RZ_CLI"].ToString();

                    codigoVendaReimp = Dr["CD_VD"].ToLong();
                    tipoConvenio = Dr["TP_CONV"].ToInt32();
                    btnConfirma.Enabled = true;
                    // Shown as the raw column text, without the N2 formatting used above.
                    lblOutrosValore.Text = Dr["VLR_CONV_PBM"].ToString();

                    // Every row with non-empty receipt text adds one entry to the "-pbm.txt" set
                    // that Confirma prints when tipoConvenio is above zero.
                    foreach (DataRow Linha in Ds.Tables[0].Rows)
                    {
                        resultComprovantePBM = String.Empty;

                        // Commas become line breaks and braces are dropped, so the stored text is
                        // printed as one field per line; an empty or null column yields an empty
                        // string and is skipped.
                        // The column is a text array, read here as its elements joined by commas.
                        resultComprovantePBM = (Linha["COMPROVANTE_ARM"] is string[] comprovantes ? string.Join(",", comprovantes) : Linha["COMPROVANTE_ARM"].ToString())
                            .Trim()
                            .Replace(",", "\n")
                            .Replace("{", "").Replace("}", "");

                        if (resultComprovantePBM.Length > 0)
                        {
                            clsComprovantes.AdicionaComprovante(resultComprovantePBM + "\n", "-pbm.txt",
                                false, false, false, true);
                        }
                    }
                }
                else
                {
                    clsFuncoes.Advertencia("Não permitido impressão de vendas que não seja efetuadas em convênio.!");
                    codigoVendaReimp = 0;
                    tipoConvenio = 0;
                    Limpar();
                    // Disabling must come after Limpar, which turns the button back on.
                    btnConfirma.Enabled = false;
                    txtNrCupom.Focus();
                }
            }
            else
            {
                clsFuncoes.Critica("Venda ou comprovate nao localizado nesta loja.");
                codigoVendaReimp = 0;
                tipoConvenio = 0;
                Limpar();
                btnConfirma.Enabled = false;
            }
        }

        /// <summary>
        /// Selecting all on entry lets a new number replace the old one when typed.
        /// </summary>
        private void txtNrCupom_Enter(object sender, EventArgs e)
        {
            txtNrCupom.SelectAll();
        }

        /// <summary>
        /// Leaving the register box is what triggers the lookup; an invalid date clears the whole
        /// form, and a valid one is normalized and searched only when both numbers read as
        /// positive, for example coupon 125 and register 2.
        /// </summary>
        private void txtNrCaixa_Leave(object sender, EventArgs e)
        {
            if (!this.mskDtVenda.Text.IsDate())
            {
                clsFuncoes.Advertencia("Data vencimento inválida.");
                Limpar();
            }
            else
            {
                mskDtVenda.Text = mskDtVenda.Text.FormatarData("dd/MM/yyyy");
                if (txtNrCupom.Text.ToInt32() > 0 && txtNrCaixa.Text.ToInt32() > 0)
                {
                    MostrarDados();
                }
            }

        }

        public override void Confirma()
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                Venda vd = new Venda(clsObjetos.CN);
                ClassesBD.PDV_VD v = new ClassesBD.PDV_VD();

                // With this parameter set, only the receipts are reprinted and the DANFE is
                // skipped.
                if (!PDVNFCe.Objetos.clsParametros.REIMPRIMIR_SOMENTE_COMPROVANTE_CONVENIO)
                    EmiteDANFE();

                if (tipoConvenio <= 0)
                {
                    Int32 qtdeVias = clsParametros.QTDE_VIAS_COMPR_CONV;
                    // A configured count of zero still prints one copy.
                    if (qtdeVias == 0)
                        qtdeVias = 1;

                    // The coupon number goes into nr_mfe whatever the emitter type.
                    v.nr_mfe = txtNrCupom.Text.ToInt32();
                    v.cd_cx = txtNrCaixa.Text.ToInt32();
                    v.cd_emp = clsObjetos.intCdEmp;
                    v.cd_filial = clsObjetos.intCdFilial;
                    v.cd_vd = this.codigoVendaReimp;

                    for (int i = 0; i < qtdeVias; i++)
                    {
                        vd.EmiteComprovanteConvenio(true, v);

                        // After the first copy, when extra copies are optional and more than one
                        // is set, the operator is asked; with three copies and the answer No, only
                        // one is printed.
                        if (clsParametros.CUPOM_VINCULADO_OPCIONAL && qtdeVias > 1 &&
                            i == 0)
                        {
                            if (clsFuncoes.Pergunta("Deseja imprimir as demais vias do comprovante de convênio?",
                                false) == System.Windows.Forms.DialogResult.No)
                            {
                                break;
                            }
                        }
                    }

                }
                else
                {
                    //Imprime comprovantes para o cliente
                    if (!clsComprovantes.ImprimeComprovantes(
                        "-pbm.txt",
                        false, null))
                    {
                        // A failed PBM print is only reported and logged; the form is still
                        // cleared below.
                        clsFuncoes.Critica("Falha ao emitir comprovantes da PBM...");
                        clsFuncoes.LogSistema("Não foi possível reemitir os comprovantes da PBM.", false, false);
                    }
                }

                // The form is cleared only after success; on an exception the data stays so the
                // operator can retry.
                this.Cursor = System.Windows.Forms.Cursors.Default;
                Limpar();
            }
            catch (Exception ex)
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                clsFuncoes.Critica(ex.Message, ex);
            }
        }

        /// <summary>
        /// Reprints the DANFE for the stored sale code and the typed register; a false result is
        /// only logged, and an exception is shown and restores the cursor, while on success
        /// Confirma restores it later.
        /// </summary>
        private void EmiteDANFE()
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                clsNFCe nfce = new clsNFCe(clsObjetos.CN);
                bool erroNfce = false;

                if (!nfce.EmiteDANFE(ref erroNfce,
                    this.codigoVendaReimp, true, this.txtNrCaixa.Text.ToInt32(), true,
                    enumTpEmis.TpEmisNormal))
                {
                    clsFuncoes.LogSistema("Não foi possível emitir o DANFE da NFCe.", false, false);
                }

                // The printer paper is checked after every DANFE attempt, whether it printed or
                // not.
                clsImpSoftwareBasico.VerificaPapelImpressora();

            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Ocorreu um erro ao reimprimir a nota. \n" + ex.Message);
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }


        /// <summary>
        /// F2 confirms and F3 clears the form; both mark the key as handled.
        /// </summary>
        private void frmReimpressaoConv_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F2:
                    e.Handled = true;
                    this.Confirma();
                    break;
                case Keys.F3:
                    e.Handled = true;
                    this.Limpar();
                    break;
            }
        }
    }
}
