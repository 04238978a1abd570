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
    /// Recebimento com NCC (nota de crédito do cliente): a NCC é procurada no servidor da matriz,
    /// vinculada à venda pelo seu valor (que não pode passar do restante) e fica pendente na matriz
    /// até a venda terminar, como nas NCCs do OpenCashBack e do Beltaro Promo.
    /// </summary>
    public partial class frmRecbtoNCC : frmModelo
    {
        /// <summary>
        /// Upper limit for the NCC value. The NCC is applied whole and not split, so it must fit
        /// within what is still owed.
        /// </summary>
        private readonly double _dblVlrMaximo;

        public frmRecbtoNCC(double dblVlrRestante)
        {
            InitializeComponent();
            ButtonConfirma = true;
            ButtonFecha = true;
            _dblVlrMaximo = dblVlrRestante;
            lblRestante.Text = "Valor restante: " + dblVlrRestante.Formatar();
        }

        private void txtCodNCC_KeyPress(object sender, KeyPressEventArgs e)
        {
            clsFuncoes.SoNumeros(e, enumVirgulaPonto.Nenhum);
        }

        public override void Confirma()
        {
            long lngCdCtrNcc = txtCodNCC.Text.ToLong();
            DataSet ds = new DataSet();

            // A code of 0 counts as not entered. The field takes digits only, up to 12 of them.
            if (lngCdCtrNcc == 0)
            {
                clsFuncoes.Advertencia("Informe o código da NCC.");
                return;
            }
            if (clsObjetos.WsOrc == null)
            {
                clsFuncoes.Critica("Servidor fora do ar.");
                return;
            }

            StringBuilder sbSql = new StringBuilder("SELECT cd_ctr_ncc, vlr_ncc, sts_ncc, nm_fant FROM v_pdv_vd_dev_ncc WHERE cd_ctr_ncc = " + lngCdCtrNcc);
            // A failed query, a missing table and an empty result all produce the same "not found"
            // warning.
            if (!clsObjetos.WsOrc.getConsultaSql(ref ds, sbSql, -1) || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                clsFuncoes.Advertencia("NCC não encontrada.");
                return;
            }

            DataRow dr = ds.Tables[0].Rows[0];
            double dblVlrNcc = dr["vlr_ncc"].ToDouble();
            // Only the Utilizada status is refused here.
            if (dr["sts_ncc"].ToInt32() == (int)enumStNCC.Utilizada)
            {
                clsFuncoes.Advertencia("NCC já utilizada.");
                return;
            }
            // A value equal to the remainder is accepted. For example, an NCC of 50,00 against
            // 40,00 remaining is refused.
            if (dblVlrNcc > _dblVlrMaximo)
            {
                clsFuncoes.Advertencia("Valor da NCC (" + dblVlrNcc.Formatar() + ") maior que o valor restante.");
                return;
            }

            Venda venda = new Venda(clsObjetos.CN);
            PDV_VD dadosVenda = new PDV_VD();
            venda.getVendaAtual(ref dadosVenda, false);
            venda.DadosVenda = dadosVenda;
            venda.DadosVendaNCC = new PDV_VD_NCC
            {
                cd_emp = clsObjetos.intCdEmp,
                cd_filial = clsObjetos.intCdFilial,
                cd_vd = Venda.lngCdVd,
                cd_ctr_ncc = lngCdCtrNcc,
                vlr_ncc = dblVlrNcc
            };

            // The link is written first and the NCC is then marked Pendente on the head-office
            // server. If marking fails, the link is removed so the sale does not keep an NCC the
            // server does not hold as pending.
            if (!venda.AdicionaNCC())
            {
                clsFuncoes.Critica("Não foi possível adicionar vínculo da venda com a NCC.");
                return;
            }
            if (!venda.AtualizaStatusNCCValePresente(enumStNCC.Pendente, lngCdCtrNcc))
            {
                venda.ExcluiNCC(lngCdCtrNcc);
                clsFuncoes.Critica("Não foi possível atualizar a situação da NCC no servidor da matriz.");
                return;
            }
            // The form closes only after both steps succeed. Every other path leaves it open for
            // another code.
            Close();
        }
    }
}
