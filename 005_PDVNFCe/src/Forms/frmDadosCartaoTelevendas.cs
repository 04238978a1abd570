/*
 * Loads the card data of a telesales order into the fields when the form opens, and writes the
 * edited values back to est_orc_pag_cartao on confirmation. MostraDados fills the order and
 * payment keys that btnConfirma_Click later puts in the WHERE clause, so the load must run before
 * a save. Enter moves focus field by field toward the confirm button, and Escape or F12 closes the
 * form without saving.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;

namespace PDVNFCe.Forms
{
    public partial class frmDadosCartaoTelevendas : Form
    {
        private bool _Confirmou = false;
        /// <summary>
        /// Keys of the row being edited. Both stay 0 when no row was loaded, and together they
        /// select the row that the update changes.
        /// </summary>
        private Int64 lngCdOrc = 0;
        private Int64 lngCdOrcPag = 0;

        public bool Confirmou
        {
            get
            {
                return _Confirmou;
            }
        }
        public frmDadosCartaoTelevendas()
        {
            InitializeComponent();
            Limpar();
        }

        private void Limpar()
        {
            txtNrCartao.Text = String.Empty;
            txtCodSeg.Text = String.Empty;
            // Blank text for the ##/## mask, with two spaces on each side of the slash.
            mskVal.Text = "  /  ";

            lngCdOrcPag = 0;
            lngCdOrc = 0;
        }

        private void frmDadosCartaoTelevendas_Load(object sender, EventArgs e)
        {
            MostraDados();
        }

        private void MostraDados()
        {
            DataSet dstPag = new DataSet();
            Venda myVenda = new Venda(clsObjetos.CN);
            // Only the first row of the first table is read. When the call returns false, Limpar
            // resets the fields and the keys instead.
            if (myVenda.getCartoesPedidoTelevendas(ref dstPag))
            {
                lngCdOrc = dstPag.Tables[0].Rows[0]["cd_orc"].ToLong();
                lngCdOrcPag = dstPag.Tables[0].Rows[0]["cd_orc_pag"].ToLong();
                // The card number is read through DeCrypt here and written back through Crypt in
                // btnConfirma_Click.
                txtNrCartao.Text = clsFuncoes.DeCrypt(dstPag.Tables[0].Rows[0]["nr_cartao"].ToString());
                txtCodSeg.Text = dstPag.Tables[0].Rows[0]["cd_seguranca"].ToString();
                mskVal.Text = dstPag.Tables[0].Rows[0]["validade"].ToString();
                dstPag = null;
            }
            else
                Limpar();
        }

        private void btnConfirma_Click(object sender, EventArgs e)
        {
            try
            {
                List<String> lsCampos = new List<string>();
                List<Object> lsVals = new List<object>();

                lsCampos.Add("nr_cartao");
                lsCampos.Add("cd_seguranca");
                lsCampos.Add("validade");

                // Values must stay in the same order as the field names in lsCampos, because the
                // two lists are matched by position.
                lsVals.Add(clsFuncoes.Crypt(clsFuncoes.LimpaNumeros(txtNrCartao.Text)));
                lsVals.Add(clsFuncoes.LimpaNumeros(txtCodSeg.Text));
                lsVals.Add(mskVal.Text);

                String lsWhere = " cd_emp = " + clsObjetos.intCdEmp.ToString();
                lsWhere += " AND cd_filial = " + clsObjetos.intCdFilial.ToString();
                lsWhere += " AND cd_orc = " + lngCdOrc.ToString();
                lsWhere += " AND cd_orc_pag = " + lngCdOrcPag.ToString();

                // On failure the form stays open so the user can retry. On success Dispose closes
                // it.
                if (!clsObjetos.CN.Update("est_orc_pag_cartao", lsCampos, lsVals, lsWhere, true))
                {
                    clsFuncoes.Critica("Não foi possivel alterar dados do cartao");
                    return;
                }
                Dispose();
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Não foi possivel alterar dados do cartao: " + ex.Message);
            }
        }

        private void frmDadosCartaoTelevendas_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form get these keys before the focused control does, and closing
            // here writes nothing.
            if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.F12)
            {
                this.Dispose();
            }
        }

        private void txtNrCartao_Enter(object sender, EventArgs e)
        {
            mskVal.Focus();
        }

        private void txtNrCartao_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter (13) moves focus to the validity field. The next two handlers go on to the
            // security code and then to the confirm button.
            if (e.KeyChar == 13)
            {
                mskVal.Focus();
            }
        }

        private void mskVal_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                txtCodSeg.Focus();
            }
        }

        private void txtCodSeg_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                btnCon.Focus();
            }
        }
    }
}
