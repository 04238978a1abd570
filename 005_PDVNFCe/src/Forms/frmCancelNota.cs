using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Cancela a última nota (NFC-e) emitida neste caixa, com autorização de cancelamento de venda.
    /// </summary>
    public partial class frmCancelNota : frmModelo
    {
        /// <summary>
        /// This stays null when no note is found or its record fails to load. Confirma then refuses
        /// to cancel.
        /// </summary>
        private PDV_VD vd;

        public frmCancelNota()
        {
            InitializeComponent();
        }

        private void frmCancelNota_Load(object sender, EventArgs e)
        {
            DataSet ds = new DataSet();
            StringBuilder strSql = new StringBuilder();

            // This is the highest sale of this caixa that is still normal and has a note number
            // (nr_ecf > 0).
            strSql.Append(" SELECT MAX(cd_vd) AS cd_vd FROM pdv_vd");
            strSql.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp.ToString());
            strSql.Append(" AND cd_filial = " + clsObjetos.intCdFilial.ToString());
            strSql.Append(" AND cd_cx = " + clsObjetos.intNrCaixa.ToString());
            strSql.Append(" AND st_vd = " + ((int)enumStVd.stNormal).ToString());
            strSql.Append(" AND nr_ecf > 0");

            // With no qualifying sale, MAX returns a single row holding NULL, not an empty result.
            if (!clsObjetos.CN.getReg(ref ds, strSql, 1) || ds.Tables[0].Rows[0]["cd_vd"] == DBNull.Value)
            {
                lblNrNota.Text = "Nenhuma nota emitida neste caixa.";
                return;
            }

            vd = new PDV_VD() { cd_emp = clsObjetos.intCdEmp, cd_filial = clsObjetos.intCdFilial, cd_vd = ds.Tables[0].Rows[0]["cd_vd"].ToLong() };
            // This loads the full sale record from the key built above.
            if (!clsObjetos.CN.getReg(ref vd))
            {
                vd = null;
                return;
            }
            lblNrNota.Text = vd.nr_ecf.ToString() + " / Série " + vd.cd_nf_serie;
            lblDtVenda.Text = vd.dt_vd.ToString("dd/MM/yyyy HH:mm");
            lblVlrVenda.Text = vd.vlr_liq_vd.Formatar("N2");
        }

        public override void Confirma()
        {
            if (vd == null)
            {
                clsFuncoes.Advertencia("Não há nota para cancelar.");
                return;
            }

            Usuario objUsu = new Usuario(clsObjetos.CN);
            if (!objUsu.AutorizacaoUsuarios(MovimentoCaixa.lngCdUsu, enumOutrosProcedimentos.CancelarVenda, true, false, false))
                return;

            // The authorizing user is recorded when someone else authorized. Otherwise the
            // operator is recorded.
            vd.cd_usu_cancel = objUsu.UsuarioAutorizacao > 0 ? objUsu.UsuarioAutorizacao : MovimentoCaixa.lngCdUsu;
            vd.st_canc_paf = 1;
            vd.st_vd = enumStVd.stCancelada;

            // The cancel status and user are set on vd first, because the sale reaches Venda only
            // through DadosVenda.
            Venda objVenda = new Venda(clsObjetos.CN);
            objVenda.DadosVenda = vd;
            if (!objVenda.CancelaVendaFinalizada(false))
            {
                clsFuncoes.Critica("Não foi possível cancelar a nota " + vd.nr_ecf.ToString() + ".");
                return;
            }

            clsFuncoes.Informacao("Nota cancelada.");
            Close();
        }
    }
}
