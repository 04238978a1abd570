using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Npgsql;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Registra uma doação em dinheiro para uma entidade (EST_ENTIDADE_DOACAO) num cupom não
    /// fiscal de doação e imprime o comprovante. tipoDoacao 0 = avulsa (sem venda vinculada),
    /// 1 e 2 = do troco da última venda, limitada ao valor do troco.
    /// </summary>
    public partial class frmDoacao : frmModelo
    {
        private long _lngCdCli;
        private double _dblVlrTroco;
        private int _intTipoDoacao;
        private long _lngCdUsu;

        public frmDoacao(long lngCdCli, double dblVlrTroco, int intTipoDoacao, long lngCdUsu)
        {
            InitializeComponent();
            ButtonConfirma = true;
            ButtonFecha = true;

            _lngCdCli = lngCdCli;
            _dblVlrTroco = dblVlrTroco;
            _intTipoDoacao = intTipoDoacao;
            // A user code of zero falls back to the cash movement's user, so callers may pass 0
            // when no user is chosen.
            _lngCdUsu = lngCdUsu == 0 ? MovimentoCaixa.lngCdUsu : lngCdUsu;

            // A zero client is replaced by the final-consumer client, so the cupom always carries
            // a client code.
            if (_lngCdCli == 0)
            {
                _lngCdCli = new Cliente(clsObjetos.CN).GetClienteConsFinal();
            }
            // The field starts at the full change, so confirming without editing donates all of
            // it.
            txtVlrDoacao.Text = dblVlrTroco.Formatar();
        }

        private void frmDoacao_Load(object sender, EventArgs e)
        {
            DataSet ds = new DataSet();
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("SELECT cd_entid, nm_entid FROM est_entidade_doacao");
            sbSql.Append(" WHERE cd_emp = @cd_emp");
            sbSql.Append(" ORDER BY nm_entid");

            if (!clsObjetos.CN.getReg(ref ds, sbSql, new[] { new NpgsqlParameter("cd_emp", clsObjetos.intCdEmp) }, 1))
            {
                clsFuncoes.Advertencia("Nenhuma entidade de doação cadastrada.");
                // The form closes while it is still loading when no entity exists for this
                // company.
                Close();
                return;
            }

            cboEntidade.DisplayMember = "nm_entid";
            cboEntidade.ValueMember = "cd_entid";
            cboEntidade.DataSource = ds.Tables[0];
            cboEntidade.Focus();
        }

        private void txtVlrDoacao_KeyPress(object sender, KeyPressEventArgs e)
        {
            clsFuncoes.SoNumeros(e, enumVirgulaPonto.ConvertePontoVirgula);
        }

        public override void Confirma()
        {
            double dblValor = txtVlrDoacao.Text.ToDouble();

            if (cboEntidade.SelectedValue == null)
            {
                clsFuncoes.Advertencia("Selecione a entidade da doação.");
                return;
            }
            if (dblValor <= 0)
            {
                clsFuncoes.Advertencia("Informe o valor da doação.");
                return;
            }
            // Only troco donations (type 1 or 2) are capped. Example: change 3,50 allows up to
            // 3,50, and 4,00 is refused.
            if (_intTipoDoacao != 0 && dblValor > _dblVlrTroco)
            {
                clsFuncoes.Advertencia("O valor da doação não pode ser maior que o troco.");
                return;
            }

            long lngCdEntid = cboEntidade.SelectedValue.ToLong();
            long lngCdVdVinculada = _intTipoDoacao == 0 ? 0 : Venda.lngCdVd;
            Doacao doacao = new Doacao();

            try
            {
                // The || short-circuits, so FinalizaCNF runs only after the cupom opened.
                if (!doacao.AbreCupomNaoFiscalDoacao(_lngCdCli, lngCdEntid, dblValor, dblValor, 0, lngCdVdVinculada)
                    || !doacao.FinalizaCNF(0, "", dblValor, true, enumTpCupomNaoFiscal.TpRecbtoDoacao))
                {
                    clsFuncoes.Critica("Não foi possível registrar a doação.");
                    return;
                }
                // This must run before ZerarControle because it reads cd_ctr from the cupom data.
                doacao.EmiteRelatorioDoacao(_lngCdUsu, lngCdEntid, doacao.DadosCupomNaoFiscal.cd_ctr, false);
                doacao.ZerarControle();
                Close();
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica(ex.Message, ex);
            }
        }
    }
}
