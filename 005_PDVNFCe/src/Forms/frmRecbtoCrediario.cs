using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Npgsql;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Recebimento no crediário da loja: divide o valor em parcelas mensais (PDV_VD_CRED, a
    /// primeira em 30 dias, a última com a diferença dos centavos) e lança a transação de
    /// crediário pendente na venda (PDV_VD_TEF trn_pos CREDIARIO), que soma em vlr_cartao.
    /// </summary>
    public partial class frmRecbtoCrediario : frmModelo
    {
        /// <summary>
        /// Set only after both the installments and the crediário transaction were saved.
        /// </summary>
        public bool Confirmou { get; private set; }

        private readonly int _intQtMaxParc;
        private readonly double _dblValor;
        private readonly bool _booValidaSenhaCliente;

        public frmRecbtoCrediario(int intQtMaxParc, double dblValor, double dblVlrTotal, bool booValidaSenhaCliente = false, bool booTeleVendas = false)
        {
            InitializeComponent();
            ButtonConfirma = true;
            ButtonFecha = true;
            TipoLetra = enumTipoLetra.Ambos;

            // 0: cabe mais de uma parcela (frmFinalizaVenda.BuscaParcelas); o máximo vem do cadastro do cliente.
            if (intQtMaxParc == 0)
            {
                // Zero comes back when the sale or the client's crediário record is missing, and
                // then every quantity is refused.
                intQtMaxParc = QtMaxParcCliente(dblValor);
            }
            _intQtMaxParc = intQtMaxParc;
            _dblValor = dblValor;
            _booValidaSenhaCliente = booValidaSenhaCliente;
            lblValor.Text = "Valor no crediário: " + dblValor.Formatar() + "   Total: " + dblVlrTotal.Formatar();
            lblQtMax.Text = "Máximo de parcelas: " + intQtMaxParc;
            lblSenha.Visible = booValidaSenhaCliente;
            txtSenha.Visible = booValidaSenhaCliente;
            txtParcelas.Text = "1";
        }

        /// <summary>
        /// O máximo de parcelas do cliente da venda (V_RC_CLI_CREDIARIO.QTDE_MAX_PARC_VD), limitado às
        /// parcelas que o valor permite sem ficar abaixo de VLR_MIN_PARC.
        /// </summary>
        private static int QtMaxParcCliente(double dblValor)
        {
            PDV_VD dadosVenda = new PDV_VD();
            DataSet dsCred = new DataSet();
            if (!new Venda(clsObjetos.CN).getVendaAtual(ref dadosVenda, false) || !clsObjetos.CN.getReg(ref dsCred, new StringBuilder("SELECT qtde_max_parc_vd, vlr_min_parc FROM v_rc_cli_crediario WHERE cd_emp = @cd_emp AND cd_cli = @cd_cli"),
                new[] { new NpgsqlParameter("cd_emp", clsObjetos.intCdEmp), new NpgsqlParameter("cd_cli", dadosVenda.cd_cli) }, 1))
            {
                return 0;
            }
            DataRow rowCred = dsCred.Tables[0].Rows[0];
            // Rounding to 6 places before Floor keeps division noise from losing an installment:
            // 0.3 / 0.1 gives 2.9999999999999996, which would floor to 2. Example: 250.00 with a
            // minimum of 50.00 and a client maximum of 12 allows 5. A zero minimum divides to
            // infinity, so then only qtde_max_parc_vd limits.
            return (int)Math.Min(rowCred["qtde_max_parc_vd"].ToLong(), Math.Floor(Math.Round(dblValor / rowCred["vlr_min_parc"].ToDouble(), 6)));
        }

        private List<PDV_VD_CRED> MontaParcelas(int intQtParc)
        {
            List<PDV_VD_CRED> lstParcelas = new List<PDV_VD_CRED>();
            // Every installment but the last is the rounded quotient, and the last takes the
            // remainder. Example: 100.00 in 3 gives 33.33, 33.33 and 33.34.
            double dblVlrParc = Math.Round(_dblValor / intQtParc, 2);
            DateTime dtBase = clsFuncoes.GetData().ToDate();

            // The first installment is due one month after today. AddMonths clamps to the last day
            // of a shorter month, so due days can drift.
            for (int i = 1; i <= intQtParc; i++)
            {
                lstParcelas.Add(new PDV_VD_CRED()
                {
                    cd_emp = clsObjetos.intCdEmp,
                    cd_filial = clsObjetos.intCdFilial,
                    cd_vd = Venda.lngCdVd,
                    cd_parc = i,
                    dt_parc = dtBase.AddMonths(i),
                    vl_parc = i < intQtParc ? dblVlrParc : Math.Round(_dblValor - dblVlrParc * (intQtParc - 1), 2),
                    nr_fatura = Venda.lngCdVd + "/" + i,
                    sts_lanc_cred = (int)enumStatusCrediario.Pendente
                });
            }
            return lstParcelas;
        }

        private void MostraParcelas()
        {
            lstParcelas.Items.Clear();
            int intQtParc = txtParcelas.Text.ToInt32();
            // Out of range, the list stays empty instead of showing installments that Confirma
            // would refuse.
            if (intQtParc < 1 || intQtParc > _intQtMaxParc)
            {
                return;
            }
            foreach (PDV_VD_CRED parc in MontaParcelas(intQtParc))
            {
                lstParcelas.Items.Add(parc.cd_parc + "  " + parc.dt_parc.ToString("dd/MM/yyyy") + "  " + parc.vl_parc.Formatar());
            }
        }

        private void txtParcelas_TextChanged(object sender, EventArgs e)
        {
            MostraParcelas();
        }

        private void txtParcelas_KeyPress(object sender, KeyPressEventArgs e)
        {
            clsFuncoes.SoNumeros(e, enumVirgulaPonto.Nenhum);
        }

        public override void Confirma()
        {
            int intQtParc = txtParcelas.Text.ToInt32();
            Venda venda = new Venda(clsObjetos.CN);
            PDV_VD dadosVenda = new PDV_VD();

            if (intQtParc < 1 || intQtParc > _intQtMaxParc)
            {
                clsFuncoes.Advertencia("Quantidade de parcelas inválida. Máximo: " + _intQtMaxParc);
                return;
            }
            if (_booValidaSenhaCliente)
            {
                string strSenha = new Cliente(clsObjetos.CN).GetConsultaValidaSenhacliente();
                // An empty stored password skips the check. Otherwise the typed text goes through
                // Crypt and must equal the stored value.
                if (!string.IsNullOrEmpty(strSenha) && clsFuncoes.Crypt(txtSenha.Text) != strSenha)
                {
                    clsFuncoes.Advertencia("Senha do cliente não confere.");
                    return;
                }
            }
            if (!venda.getVendaAtual(ref dadosVenda, false))
            {
                clsFuncoes.Critica("Dados da venda atual não encontrados.");
                return;
            }
            venda.DadosVenda = dadosVenda;

            string strCpf = dadosVenda.cgc_cpf;
            DataSet dsCli = new DataSet();
            // The CPF/CNPJ comes from the sale first, then from the client record. Without either,
            // the crediário is refused.
            if (string.IsNullOrEmpty(strCpf) && clsObjetos.CN.getReg(ref dsCli, new StringBuilder("SELECT cgc_cpf FROM rc_cli WHERE cd_emp = @cd_emp AND cd_cli = @cd_cli"),
                new[] { new NpgsqlParameter("cd_emp", clsObjetos.intCdEmp), new NpgsqlParameter("cd_cli", dadosVenda.cd_cli) }, 1))
                strCpf = dsCli.Tables[0].Rows[0]["cgc_cpf"].ToString();
            if (string.IsNullOrEmpty(strCpf))
            {
                clsFuncoes.Advertencia("Cliente sem CPF/CNPJ cadastrado para o crediário.");
                return;
            }
            // The installments are committed in their own transaction before the crediário
            // transaction in PDV_VD_TEF. If AdicionaTransacaoTEF fails, they are already stored,
            // and only ExcluiPagamentosCrediarioAnterior runs afterwards.
            if (!GravaParcelas(MontaParcelas(intQtParc), strCpf))
            {
                clsFuncoes.Critica("Não foi possível gravar as parcelas do crediário.");
                return;
            }

            // The whole value goes in as one pending crediário transaction, keyed by the sale
            // number in nr_controle_transacao.
            venda.DadosVendaTEF = new PDV_VD_TEF()
            {
                cd_emp = clsObjetos.intCdEmp,
                cd_filial = clsObjetos.intCdFilial,
                cd_vd = Venda.lngCdVd,
                cd_cx = clsObjetos.intNrCaixa,
                nr_autorizacao = string.Empty,
                cod_modalidade = string.Empty,
                ds_bandeira = "CREDIARIO",
                vl_cartao = _dblValor,
                trn_pos = (int)enumCartaoTipo.CREDIARIO,
                qt_parc = intQtParc,
                nr_comprovante = string.Empty,
                nr_estabelecimento = string.Empty,
                tipo_transacao = (int)enumCartaoTpTransacaoTEF.TransacaoCrediario,
                st_transacao = (int)enumCartaoStatusTransacaoTEF.Pendente,
                sts_imp_comp = (int)enumCartaoStatusImpComprovante.Pendente,
                obs = string.Empty,
                nr_controle_transacao = Venda.lngCdVd.ToString(),
                dt_transacao = clsFuncoes.GetData().FormatarData("yyyyMMdd"),
                hr_transacao = clsFuncoes.GetHora().FormatarData("HHmmss")
            };

            if (!venda.AdicionaTransacaoTEF(true))
            {
                venda.ExcluiPagamentosCrediarioAnterior();
                clsFuncoes.Critica("Não foi possível gravar o recebimento em crediário.");
                return;
            }
            Confirmou = true;
            Close();
        }

        private bool GravaParcelas(List<PDV_VD_CRED> lstParcelas, string strCpf)
        {
            daPersistClass persist = new daPersistClass(clsObjetos.CN);

            // All installments go in one database transaction, so a failed insert leaves none of
            // them.
            if (!clsObjetos.CN.BeginTransacion())
            {
                return false;
            }
            foreach (PDV_VD_CRED parc in lstParcelas)
            {
                // A foreach variable can't be passed by ref, hence the local copy.
                PDV_VD_CRED parcela = parc;
                parcela.cgc_cpf = strCpf;
                if (!persist.Add(ref parcela, false, false, true))
                {
                    clsObjetos.CN.RollbackTransacion();
                    return false;
                }
            }
            clsObjetos.CN.CommitTransacion();
            return true;
        }
    }
}
