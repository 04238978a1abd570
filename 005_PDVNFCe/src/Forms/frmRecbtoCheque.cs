using System;
using System.Data;
using System.ComponentModel.DataAnnotations;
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
    /// Recebimento em cheque: grava um cheque por confirmação (campos obrigatórios conforme a classe
    /// da tabela) na venda (PDV_VD_CHQS, por
    /// Venda.AdicionaCheque) ou no cupom não fiscal (PDV_CUPOM_NAO_FISCAL_CHQS, somando vlr_chqs).
    /// </summary>
    public partial class frmRecbtoCheque : frmModelo
    {
        private readonly enumTpCupom _eTpCupom;
        /// <summary>
        /// For a fiscal coupon this is the sale code (cd_vd); otherwise it is the non-fiscal coupon
        /// control number (cd_ctr).
        /// </summary>
        private readonly long _lngCdCtr;

        public frmRecbtoCheque(enumTpCupom eTpCupom, long lngCdCtr, double dblVlrRestante, double dblVlrTotal, bool booPedTeleVd)
        {
            InitializeComponent();
            ButtonConfirma = true;
            ButtonFecha = true;

            _eTpCupom = eTpCupom;
            _lngCdCtr = lngCdCtr;
            lblVlrTotal.Text = "Total: " + dblVlrTotal.Formatar() + "   Restante: " + dblVlrRestante.Formatar();
            txtValor.Text = dblVlrRestante.Formatar();
            // The due date defaults to today, shown as dd/MM/yyyy.
            txtVencimento.Text = clsFuncoes.GetData().ToDate().ToString("dd/MM/yyyy");
        }

        private void txtNumerico_KeyPress(object sender, KeyPressEventArgs e)
        {
            clsFuncoes.SoNumeros(e, sender == txtValor ? enumVirgulaPonto.ConvertePontoVirgula : enumVirgulaPonto.Nenhum);
        }

        public override void Confirma()
        {
            if (txtValor.Text.ToDouble() <= 0)
            {
                clsFuncoes.Advertencia("Valor do cheque inválido.");
                return;
            }
            if (!txtVencimento.Text.IsDate())
            {
                clsFuncoes.Advertencia("Data de vencimento inválida.");
                return;
            }
            // The CPF/CNPJ is checked on its digits only. If the check fails, this method shows no
            // message of its own.
            if (!txtCpf.Text.LimpaNumeros().ValidaCNPJCPF(true))
            {
                return;
            }

            bool booGravou;
            try
            {
                // Missing required fields, as declared on the table classes, arrive as
                // ValidationException and are shown as a warning. No other exception is caught
                // here.
                booGravou = _eTpCupom == enumTpCupom.CupomFiscal ? GravaChequeVenda() : GravaChequeCupomNaoFiscal();
            }
            catch (ValidationException ex)
            {
                clsFuncoes.Advertencia(ex.Message);
                return;
            }

            if (!booGravou)
            {
                clsFuncoes.Critica("Não foi possível gravar o cheque.");
                return;
            }
            Close();
        }

        /// <summary>
        /// Next order number is the highest existing nr_ord plus one. With orders 1 and 2 it
        /// returns 3. COALESCE makes it 1 when no rows match, and a failed query also returns 1.
        /// Criterion values go in as parameters.
        /// </summary>
        private long ProximaOrdem(string strTabela, string strCriterio, NpgsqlParameter[] parametros)
        {
            DataSet ds = new DataSet();
            StringBuilder sbSql = new StringBuilder("SELECT COALESCE(MAX(nr_ord), 0) + 1 AS nr_ord FROM " + strTabela + " WHERE " + strCriterio);
            return clsObjetos.CN.getReg(ref ds, sbSql, parametros, 1) ? ds.Tables[0].Rows[0]["nr_ord"].ToLong() : 1;
        }

        private bool GravaChequeVenda()
        {
            Venda venda = new Venda(clsObjetos.CN);
            PDV_VD_CHQS cheque = new PDV_VD_CHQS();

            cheque.cd_emp = clsObjetos.intCdEmp;
            cheque.cd_filial = clsObjetos.intCdFilial;
            cheque.cd_vd = _lngCdCtr;
            cheque.cd_bc_chq = txtBanco.Text.ToInt32();
            cheque.ag_chq = txtAgencia.Text.Trim();
            cheque.nr_cnt_chq = txtConta.Text.Trim();
            cheque.nr_chq = txtNrCheque.Text.Trim();
            cheque.sr_chq = txtSerie.Text.Trim();
            // The cheque year comes from the due date, not from the issue date.
            cheque.ano_chq = txtVencimento.Text.ToDate().Year.ToString();
            cheque.vl_chq = txtValor.Text.ToDouble();
            // Only the sale cheque has an issue date; it is set to today.
            cheque.dt_emi = clsFuncoes.GetData().ToDate();
            cheque.dt_vencto = txtVencimento.Text.ToDate();
            cheque.cpf_cgc_emi = txtCpf.Text.LimpaNumeros();
            cheque.nm_emi = txtNome.Text.Trim();
            cheque.fone_emi = txtFone.Text.Trim();
            cheque.aut_chq = txtAutorizacao.Text.Trim();
            cheque.comp_chq = txtComp.Text.Trim();
            cheque.cmc7_chq = txtCmc7.Text.Trim();
            cheque.mes_ano_cnt_chq = txtClienteDesde.Text.Trim();

            venda.DadosVendaCheque = cheque;
            return venda.AdicionaCheque();
        }

        private bool GravaChequeCupomNaoFiscal()
        {
            CupomNaoFiscal cnf = new CupomNaoFiscal(clsObjetos.CN);
            PDV_CUPOM_NAO_FISCAL dadosCnf = new PDV_CUPOM_NAO_FISCAL();
            PDV_CUPOM_NAO_FISCAL_CHQS cheque = new PDV_CUPOM_NAO_FISCAL_CHQS();

            // The current coupon is read first because its cheque total is updated below.
            if (!cnf.getCupomNaoFiscalAtual(ref dadosCnf))
            {
                return false;
            }

            cheque.cd_emp = clsObjetos.intCdEmp;
            cheque.cd_filial = clsObjetos.intCdFilial;
            cheque.cd_cx = clsObjetos.intNrCaixa;
            cheque.cd_ctr = _lngCdCtr;
            // Order numbers are counted separately for each company, branch, register and control
            // number. They are computed before the transaction starts.
            cheque.nr_ord = ProximaOrdem("pdv_cupom_nao_fiscal_chqs", "cd_emp = @cd_emp AND cd_filial = @cd_filial AND cd_cx = @cd_cx AND cd_ctr = @cd_ctr", new[]
            {
                new NpgsqlParameter("cd_emp", clsObjetos.intCdEmp),
                new NpgsqlParameter("cd_filial", clsObjetos.intCdFilial),
                new NpgsqlParameter("cd_cx", clsObjetos.intNrCaixa),
                new NpgsqlParameter("cd_ctr", _lngCdCtr)
            }).ToInt32();
            cheque.cd_bc_chq = txtBanco.Text.ToInt32();
            cheque.ag_chq = txtAgencia.Text.Trim();
            cheque.nr_cnt_chq = txtConta.Text.Trim();
            cheque.nr_chq = txtNrCheque.Text.Trim();
            cheque.sr_chq = txtSerie.Text.Trim();
            cheque.ano_chq = txtVencimento.Text.ToDate().Year.ToString();
            cheque.vlr_chq = txtValor.Text.ToDouble();
            cheque.dt_vencto = txtVencimento.Text.ToDate();
            cheque.cpf_cgc_emi = txtCpf.Text.LimpaNumeros();
            cheque.nm_emi = txtNome.Text.Trim();
            cheque.fone_emi = txtFone.Text.Trim();
            cheque.aut_chq = txtAutorizacao.Text.Trim();
            cheque.comp_chq = txtComp.Text.Trim();
            cheque.cmc7_chq = txtCmc7.Text.Trim();
            cheque.mes_ano_cnt_chq = txtClienteDesde.Text.Trim();

            // Adds to the existing total: 100,00 already recorded plus a 50,00 cheque gives
            // 150,00.
            dadosCnf.vlr_chqs += cheque.vlr_chq;
            cnf.DadosCupomNaoFiscal = dadosCnf;

            // The cheque insert and the updated coupon total are saved in one transaction. If
            // either fails, both are rolled back so the total always matches the cheques.
            if (!clsObjetos.CN.BeginTransacion())
            {
                return false;
            }
            daPersistClass persist = new daPersistClass(clsObjetos.CN);
            if (persist.Add(ref cheque, false, false, true) && cnf.AlteraCNF(false))
            {
                clsObjetos.CN.CommitTransacion();
                return true;
            }
            clsObjetos.CN.RollbackTransacion();
            return false;
        }
    }
}
