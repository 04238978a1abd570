using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.WS;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Recebimento de faturas do crediário: busca os débitos em aberto do cliente (iFat), abre o
    /// cupom não fiscal de fatura com os débitos escolhidos, recebe em frmFinalizaRecebimentos,
    /// baixa na matriz (ou offline), finaliza o cupom e imprime o comprovante. Sem confirmação o
    /// cupom é cancelado.
    /// </summary>
    public partial class frmRecbtoFaturaNv : frmModelo
    {
        /// <summary>
        /// Items keep the order of the grid rows, so Confirma maps a selected row's Index straight
        /// to Items.
        /// </summary>
        private FAT_XML _faturas = new FAT_XML();

        public frmRecbtoFaturaNv()
        {
            InitializeComponent();
            ButtonConfirma = true;
            ButtonFecha = true;

            // Offline baixa takes precedence over the web service. If the server can't be reached,
            // iFat keeps whatever it held before, and Pesquisar only stops when it is null.
            if (clsParametros.FLAG_BAIXA_FATURA_OFFLINE)
            {
                clsObjetos.iFat = new Fatura.clsFaturasOffline(clsObjetos.CN);
            }
            else if (new clsConexaoWS().InicializaServidoresWS(enumServidorWS.enumServidorWSOrc))
            {
                clsObjetos.iFat = new Fatura.clsFaturasWS();
            }
            else
            {
                clsFuncoes.Critica("Servidor Fora do Ar.");
            }
        }

        private void txtCodCli_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                Pesquisar();
            }
        }

        private void txtCodCli_KeyPress(object sender, KeyPressEventArgs e)
        {
            clsFuncoes.SoNumeros(e, enumVirgulaPonto.Nenhum);
        }

        private void Pesquisar()
        {
            int intCdCli = txtCodCli.Text.ToInt32();
            DataSet dsCli = new DataSet();
            DataTable dt = new DataTable();

            grvFaturas.DataSource = null;
            lblNomeCli.Text = string.Empty;
            // Cleared before searching, so a failed or empty search leaves nothing for Confirma to
            // receive.
            _faturas = new FAT_XML();

            // Code 0, from an empty field, just leaves the screen cleared.
            if (clsObjetos.iFat == null || intCdCli == 0)
            {
                return;
            }
            if (!clsObjetos.iFat.getDadosClienteCrediario(ref dsCli, intCdCli))
            {
                clsFuncoes.Advertencia("Cliente não encontrado no crediário.");
                return;
            }
            lblNomeCli.Text = dsCli.Tables[0].Rows[0]["rz_cli"].ToString();

            if (!clsObjetos.iFat.getFaturas(ref _faturas, intCdCli) || _faturas.Items == null || _faturas.Items.Length == 0)
            {
                clsFuncoes.Informacao("Cliente sem débitos em aberto.");
                return;
            }

            dt.Columns.Add("Fatura");
            dt.Columns.Add("Parcela");
            dt.Columns.Add("Vencimento");
            dt.Columns.Add("Valor");
            foreach (FAT_XMLRC_DEB deb in _faturas.Items)
            {
                dt.Rows.Add(deb.NR_FATURA, deb.PARCELA, deb.DT_VENCTO.FormatarData("dd/MM/yyyy"), deb.VLR_TOTAL.Formatar());
            }
            grvFaturas.DataSource = dt;
            // Every debt starts selected, and the operator deselects what is not being paid.
            grvFaturas.SelectAll();
            grvFaturas.Focus();
        }

        public override void Confirma()
        {
            List<FAT_XMLRC_DEB> lstDebitos = new List<FAT_XMLRC_DEB>();
            double dblTotal = 0;

            foreach (DataGridViewRow row in grvFaturas.SelectedRows)
            {
                lstDebitos.Add(_faturas.Items[row.Index]);
                dblTotal += _faturas.Items[row.Index].VLR_TOTAL;
            }
            if (lstDebitos.Count == 0)
            {
                clsFuncoes.Advertencia("Selecione os débitos a receber.");
                return;
            }

            CupomNaoFiscal cnf = new CupomNaoFiscal(clsObjetos.CN);
            cnf.DadosCupomNaoFiscal = new PDV_CUPOM_NAO_FISCAL()
            {
                tp_cupom_nao_fiscal = enumTpCupomNaoFiscal.TpRecbtoFatura,
                cd_cli = txtCodCli.Text.ToLong(),
                // Protocolo da baixa na matriz: loja, caixa e momento; AbreCNF acrescenta o número do cupom.
                hash_protocolo = clsObjetos.intCdFilial.Formatar("0000") + clsObjetos.intNrCaixa.Formatar("000") + DateTime.Now.ToString("yyyyMMddHHmmss")
            };
            // The sum is rounded to cents, since adding doubles can leave tiny fractions.
            if (!cnf.AbreCNF(Math.Round(dblTotal, 2)))
            {
                clsFuncoes.Critica("Não foi possível abrir o cupom não fiscal da fatura.");
                return;
            }

            // The form is disabled while the payment dialog and the baixa run, so it can't be
            // confirmed again midway.
            this.Enabled = false;
            bool booRecebeu;
            try
            {
                // Short-circuit: receiving starts only after every debt is attached to the cupom.
                // An exception anywhere counts as a failure and is only logged.
                booRecebeu = GravaDebitos(cnf, lstDebitos) && RecebeEBaixa(cnf);
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("frmRecbtoFaturaNv: " + ex.Message, false, false);
                booRecebeu = false;
            }
            this.Enabled = true;

            if (!booRecebeu)
            {
                // Any failure cancels the cupom, including one after FinalizaCNF or a failed
                // baixa.
                if (!cnf.CancelaCNF(true))
                {
                    clsFuncoes.Informacao("Cancelamento do Cupom não fiscal não efetuado.Favor reter o cupom.");
                }
                return;
            }
            Close();
        }

        private bool GravaDebitos(CupomNaoFiscal cnf, List<FAT_XMLRC_DEB> lstDebitos)
        {
            foreach (FAT_XMLRC_DEB deb in lstDebitos)
            {
                bool booGravou;
                // TP_REG 0 is a fatura and stores the full breakdown of values. Any other type is
                // a crediário installment, where NR_FATURA is read as the installment number.
                if (deb.TP_REG.ToInt32() == 0)
                {
                    cnf.DadosCupomNaoFiscalFatura = new PDV_CUPOM_NAO_FISCAL_REC_FATURA()
                    {
                        cd_emp = clsObjetos.intCdEmp,
                        cd_filial = clsObjetos.intCdFilial,
                        cd_cx = clsObjetos.intNrCaixa,
                        cd_ctr = CupomNaoFiscal.lngCdCtr,
                        cd_rc_deb = deb.CD_RC_DEB.ToInt32(),
                        dt_vencto = deb.DT_VENCTO.ToDate(),
                        dt_lancto = deb.DT_LANCTO.ToDate(),
                        vlr_sld_dp = deb.VLR_LIQUIDO,
                        vlr_origin_fatura = deb.VLR_LIQUIDO,
                        vlrjuros = deb.VLR_ENCARGOS,
                        vlrdesconto = deb.VLR_DESC,
                        vlr_tot_recbto = deb.VLR_TOTAL,
                        vlrtotal = deb.VLR_TOTAL,
                        nrfatura = deb.NR_FATURA ?? string.Empty,
                        nrdoc = deb.NR_DOC ?? string.Empty,
                        filial_origem = deb.CD_FILIAL.ToInt32()
                    };
                    // Each call saves the record placed on cnf just above, so setting it must come
                    // before the call.
                    booGravou = cnf.AdicionaCupomNaoFiscalFatura(true);
                }
                else
                {
                    cnf.DadosCupomNaoFiscalParcela = new PDV_CUPOM_NAO_FISCAL_REC_PARC_CRED()
                    {
                        cd_emp = clsObjetos.intCdEmp,
                        cd_filial = clsObjetos.intCdFilial,
                        cd_cx = clsObjetos.intNrCaixa,
                        cd_ctr = CupomNaoFiscal.lngCdCtr,
                        cd_ctr_parc = deb.NR_FATURA.ToInt32(),
                        vlr_parc = deb.VLR_TOTAL
                    };
                    booGravou = cnf.AdicionaCupomNaoFiscalParcela(true);
                }
                if (!booGravou)
                {
                    return false;
                }
            }
            return true;
        }

        private bool RecebeEBaixa(CupomNaoFiscal cnf)
        {
            frmFinalizaRecebimentos frmRecbto = new frmFinalizaRecebimentos(enumTpCupomNaoFiscal.TpRecbtoFatura);
            frmRecbto.ShowDialog(this);
            // Leaving the payment dialog without confirming makes Confirma cancel the cupom.
            if (!frmRecbto.Confirmou)
            {
                return false;
            }

            OrcSRV.faturaPaga objFaturasPagas = new OrcSRV.faturaPaga();
            PDV_CUPOM_NAO_FISCAL dadosCnf = new PDV_CUPOM_NAO_FISCAL();

            // A baixa na matriz lê o cupom já finalizado (V_RECEBIMENTO_CREDIARIO, st_cupom normal).
            if (!cnf.FinalizaCNF(frmRecbto.ValorTrocoFatura, "", 0, true, enumTpCupomNaoFiscal.TpRecbtoFatura))
            {
                return false;
            }
            if (!clsObjetos.iFat.ConfirmaBaixaFatura(ref objFaturasPagas))
            {
                clsFuncoes.Critica("Não foi possível efetuar a baixa das faturas.");
                return false;
            }
            // The update depends on the kind of baixa. Only the online one stores what the matriz
            // returned in objFaturasPagas.
            bool booBaixou = clsObjetos.iFat.TpBaixaFatura == enumTipoBaixaFat.offline
                ? cnf.AlteraCupomNaoFiscalFaturaBaixaOffline()
                : cnf.AlteraCupomNaoFiscalFaturaBaixa(objFaturasPagas);
            if (!booBaixou)
            {
                return false;
            }

            // Reloaded so the receipt gets the final hash_protocolo. The print result is not
            // checked, since the baixa is already done.
            cnf.getCupomNaoFiscalAtual(ref dadosCnf, true);
            clsObjetos.iFat.EmiteComprovanteRecebimento(txtCodCli.Text.ToInt32(), dadosCnf.hash_protocolo ?? string.Empty, lblNomeCli.Text, 0, ref objFaturasPagas);
            return true;
        }
    }
}
