/*
 * Shows a dialog listing the discounts applied to one sale item, where the operator chooses
 * between catalogue discount and points redemption, and records that choice against the current
 * sale. The constructor first folds every benefit without used points into a single promotions
 * entry, then fills the product fields and builds one grid row per remaining benefit. Clicks and
 * the Space key go through GerenciaCheckBox, which keeps the catalogue and points rows in step and
 * keeps the promotions row ticked, before the clicked row is toggled. Confirma turns the final
 * ticks into UsaCatalogo and UsaCartaoBeltaroPromo, clears catalogue use through clsItem and saves
 * the sale, while Fechar only marks the dialog as cancelled.
 */
using PDVNFCe.Basicos;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PDVNFCe.BeltaroPromo;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;

namespace PDVNFCe.Forms
{
    public partial class frmOpcaoDescontosPromo : frmModelo
    {

        #region declarações


        /// <summary>
        /// True after Fechar and false after Confirma, so after the form closes the caller can tell
        /// a confirmed choice from a cancelled one.
        /// </summary>
        public bool cancela { get; private set; }

        public bool UsaCatalogo { get; set; }
        public bool UsaCartaoBeltaroPromo { get; set; }
        public ItemDTO ItemComDados { get; set; }
        /// <summary>
        /// Holds the same list instance the caller passed in, so the removals and additions made by
        /// ConcatenaDescontos also change the caller's list.
        /// </summary>
        List<BeneficioDTO> BeneficiosAplicados { get; set; }
        #endregion
        public frmOpcaoDescontosPromo(ItemDTO itemComDados, List<BeneficioDTO> beneficiosAplicados)
        {
            InitializeComponent();
            this.ButtonConfirma = true;
            this.ButtonFecha = false;
            this.UtilizaLogoMarca = true;
            btnConfirma.BackColor = Color.FromArgb(91, 46, 144);
            btnConfirma.Size = new System.Drawing.Size(117, 45);
            btnConfirma.ForeColor = Color.FromArgb(255, 178, 0);
            btnConfirma.Text = "&Confirma (F2)";
            btnFechar.BackColor = Color.FromArgb(91, 46, 144);
            btnFechar.ForeColor = Color.FromArgb(255, 178, 0);

            BeneficiosAplicados = beneficiosAplicados;
            ItemComDados = itemComDados;
            dgvVouchers.Rows.Clear();
            Debugar();
            // ConcatenaDescontos must run before MontaGridView, because the grid is built from the
            // list only after the point-free benefits have been merged into one entry.
            ConcatenaDescontos();
            MontaDadosProduto();
            MontaGridView();
            dgvVouchers.Focus();
            


        }
        private void MontaDadosProduto()
        {
            TbCodigo.Text = ItemComDados.code;
            Tbdesc.Text = ItemComDados.descricao;
            TbQtd.Text = ItemComDados.qty;
            TbValor.Text = ItemComDados.xprice.ToDouble().ToString("N2");
        }
        /// <summary>
        /// Adds one row per benefit and takes the price and discount from the first item of each
        /// benefit; the type label written here drives all later checkbox logic.
        /// </summary>
        private void MontaGridView()
        {
            int i = 0;
            foreach (var beneficio in BeneficiosAplicados)
            {

                i = dgvVouchers.Rows.Add();
                string nomeTipo = SelecionaTipo(beneficio.benefitType);
                this.dgvVouchers["benefitType", i].Value = nomeTipo;
                this.dgvVouchers["Selecione", i].Value = nomeTipo == "Promoções" ? true : false;
                this.dgvVouchers["TLOGMessage", i].Value = beneficio.TLOGMessage;
                this.dgvVouchers["points", i].Value = beneficio.usedPoints == null ? ("0") : beneficio.usedPoints;
                double DifPrecoValor = beneficio.items[0].xprice.Replace(".", ",").ToDouble() - beneficio.items[0].value.Replace(".", ",").ToDouble();


                // When the discount reaches or exceeds the price, the total is floored at 0.01 per
                // unit of the sold item's quantity and the shown discount is reduced to match. For
                // xprice 10.00, value 12.00 and qty 2, DifPrecoValor is -2 and novoValor is 0.02,
                // so the row shows discount 9.98 and total 0.02.
                if (DifPrecoValor<=0)
                {
                    double novoValor =0.01 * ItemComDados.qty.ToDouble();

                    this.dgvVouchers["desconto", i].Value = (beneficio.items[0].xprice.Replace(".", ",").ToDouble() - novoValor).ToString("N2");
                    this.dgvVouchers["total", i].Value =(novoValor).ToString("N2");


                }
                else
                {
                     // Otherwise the benefit value is the discount and price minus value is the
                     // total; for example, 10.00 and 3.00 give discount 3.00 and total 7.00.
                     this.dgvVouchers["desconto", i].Value = beneficio.items[0].value.Replace(".",",").ToDouble().ToString("N2");
                     this.dgvVouchers["total", i].Value = DifPrecoValor.ToString("N2");

                }
           }
            // Ticks every row whose type fell through to the default label, so the merged
            // promotions row always starts selected.
            foreach (DataGridViewRow row in dgvVouchers.Rows)
            {
                if ((row.Cells["benefitType"].Value as string) == "Promoções Ativas")
                    row.Cells["Selecione"].Value = true;
            }
        }
        private void Debugar()
        {
        }
        /// <summary>
        /// Maps benefit type codes to the labels shown in the TIPO column, and any unknown code,
        /// including the "Promoções" entry built by ConcatenaDescontos, becomes "Promoções Ativas".
        /// GerenciaCheckBox, Confirma and both grid handlers compare against these exact labels, so
        /// a changed label must be changed there as well.
        /// </summary>
        private string SelecionaTipo(string beneficio)
        {
            switch (beneficio)
            {
                case "CatalogRedeemBenefit":
                    {
                        return "Catálogo de Descontos";
                    }
                case "PercentageDiscount":
                    {
                        return "Porcentual %";
                    }
                case "NewPrice":
                    {
                        return "Novo Preço";
                    }

                case "FixedDiscount":
                    {
                        return "Desconto Fixo";
                    }
                case "TenderDiscountBenefit":
                    {
                        return "Não Sei";
                    }
                case "RedeemPointsBenefit":
                    {
                        return "Troca de Pontos";
                    }
                case "CalculatedCouponApplicationBenefit":
                    {
                        return "Voucher";
                    }
                default:
                    {
                        return "Promoções Ativas";
                    }
            }
        }
        /// <summary>
        /// Applies the side effects of toggling one row before the caller flips it, with status
        /// holding the row's tick state from before the flip. Both handled cases keep every
        /// "Promoções Ativas" row ticked.
        /// </summary>
        private void GerenciaCheckBox(string benefitType, Boolean status)
        {
            switch (benefitType)
            {
                // Catalogue row: when status is false, meaning the row is about to become ticked,
                // the points row is ticked as well and UsaCartaoBeltaroPromo becomes true.
                case "Catálogo de Descontos":
                    {
                        foreach (DataGridViewRow row in dgvVouchers.Rows)
                        {
                            if ((row.Cells["benefitType"].Value as string) == "Promoções Ativas")
                                row.Cells["Selecione"].Value = true;
                            // Unticking the catalogue forces point redemption on and sets
                            // UsaCartaoBeltaroPromo.
                            if(!status)
                                if ((row.Cells["benefitType"].Value as string) == "Troca de Pontos")
                                {
                                    row.Cells["Selecione"].Value = true;
                                    UsaCartaoBeltaroPromo=!status;
                                }
                        }
                        break;
                    }
                case "Troca de Pontos":
                    {
                        foreach (DataGridViewRow row in dgvVouchers.Rows)
                        {
                            if ((row.Cells["benefitType"].Value as string) == "Catálogo de Descontos")
                            {
                                // The catalogue row takes the points row's new state, so unticking
                                // points unticks the catalogue and ticking points ticks it.
                                row.Cells["Selecione"].Value = !status;
                            }
                            if ((row.Cells["benefitType"].Value as string) == "Promoções Ativas")
                                row.Cells["Selecione"].Value = true;
                        }
                        break;
                    }
                default:
                    break;
            }

        }

        /// <summary>
        /// Only sets cancela; unlike Confirma, it touches no sale data.
        /// </summary>
        public override bool Fechar()
        {
            this.cancela = true;
            return true;
        }


        /// <summary>
        /// Removes every benefit whose usedPoints is null or empty and, if their values add up to
        /// more than zero, appends one "Promoções" benefit carrying that sum. The loop runs over a
        /// copy so the original list can be changed inside it. Example: two such benefits worth
        /// 3.50 and 1.25 become one entry whose item value is 4.75, formatted with N2.
        /// </summary>
        private void ConcatenaDescontos()
        {
            BeneficioDTO beneficioDTO = new BeneficioDTO();
            beneficioDTO.benefitType = "Promoções";
            beneficioDTO.TLOGMessage = "Promoções Ativas";
            beneficioDTO.usedPoints = "Não Aplica";
            double TotalDescontos = 0;
            var listaBeneficios = new List<BeneficioDTO>(BeneficiosAplicados);
            //remove todo mundo e inseri de novo os beneficios sem desconto financeiro
            foreach (var item in listaBeneficios)
            {
                if (item.usedPoints == string.Empty || item.usedPoints == null)
                {
                    TotalDescontos += item.items[0].value.Replace(".", ",").ToDouble();
                    BeneficiosAplicados.Remove(item);
                }
            }
            if (TotalDescontos > 0)
            {
                // The merged entry gets ItemComDados as its item, and that item's value is
                // overwritten with the sum, which MontaGridView later shows as the discount.
                beneficioDTO.items.Add(ItemComDados);
                beneficioDTO.items[0].value = TotalDescontos.ToString("N2");
                BeneficiosAplicados.Add(beneficioDTO);
            }
        }
        private void frmCupomPromo_Load(object sender, EventArgs e)
        {
            this.Refresh();
            this.Update();
        }

        /// <summary>
        /// Reads the final ticks row by row in grid order. An unticked points row also clears
        /// UsaCatalogo, but this only sticks if that row comes after the catalogue row, because a
        /// later catalogue row sets UsaCatalogo again.
        /// </summary>
        public override void Confirma()
        {
            bool status = true;
            foreach (DataGridViewRow row in dgvVouchers.Rows)
            {
                status = row.Cells["Selecione"].Value.ToBool();
                if((row.Cells["benefitType"].Value as string) == "Catálogo de Descontos")
                {
                    this.UsaCatalogo = status;
                }
                else if((row.Cells["benefitType"].Value as string) == "Troca de Pontos")
                {
                    this.UsaCartaoBeltaroPromo = status;
                    if (!status)
                        this.UsaCatalogo = status;

                }

            }
            // Without points redemption, catalogue use is cleared for the whole current sale
            // through NenhumItemUsaCatalogo; with points but no catalogue, only this item is
            // updated through ItemUsaCatalogo with false. The sale is saved in both cases.
            if (!this.UsaCartaoBeltaroPromo)
            {
                Venda itemVenda = new Venda(clsObjetos.CN);
                PDV_VD vendaAtual = new PDV_VD();
                var daPersist = new daPersistClass(clsObjetos.CN);
                if (!itemVenda.getVendaAtual(ref vendaAtual, false))
                {
                    clsFuncoes.Informacao("Dados da venda atual não encontrados.");
                }
                clsItem cp = new clsItem();
                if (!cp.NenhumItemUsaCatalogo(vendaAtual.cd_vd))
                    clsFuncoes.Critica("Não foi possível cancelar o uso de catálogos! Erro de conexão com o banco de dados.");
                daPersist.Update<PDV_VD>(vendaAtual,true);
            }
            else if(!this.UsaCatalogo)
            {
                Venda itemVenda = new Venda(clsObjetos.CN);
                PDV_VD vendaAtual = new PDV_VD();
                var daPersist = new daPersistClass(clsObjetos.CN);
                if (!itemVenda.getVendaAtual(ref vendaAtual, false))
                {
                    clsFuncoes.Informacao("Dados da venda atual não encontrados.");
                }
                clsItem cp = new clsItem();
                if (!cp.ItemUsaCatalogo(this.ItemComDados.cd_it,this.UsaCatalogo, vendaAtual.cd_vd))
                    clsFuncoes.Critica("Não foi possível cancelar o uso de catálogos! Erro de conexão com o banco de dados.");
                daPersist.Update<PDV_VD>(vendaAtual, true);
            }
            // cancela is cleared before the form is disposed and closed, so the caller sees a
            // confirmed result.
            this.cancela = false;
            base.Dispose();
            this.Close();
        }



        private void frmDescontoFinalPromo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
            {
                
                btnConfirma.PerformClick();
            }
        }

        /// <summary>
        /// Header clicks give a negative row index and are ignored. Cells 0 and 5 are the TIPO and
        /// SELECIONE columns, by their order in the grid, and a null tick counts as unticked.
        /// GerenciaCheckBox sees the old state, then the row is flipped, except the promotions row,
        /// which stays as it is.
        /// </summary>
        private void dgvVouchers_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            int rowIndex = e.RowIndex;
            if (rowIndex < 0)
                return;
            string benefitType = this.dgvVouchers.Rows[rowIndex].Cells[0].Value.ToString();
            Boolean status = this.dgvVouchers.Rows[rowIndex].Cells[5].Value == null ? false : this.dgvVouchers.Rows[rowIndex].Cells[5].Value.ToBool();

            GerenciaCheckBox(benefitType, status);
            if (benefitType != "Promoções Ativas")
                this.dgvVouchers.Rows[rowIndex].Cells[5].Value = !status;
        }

        private void dgvVouchers_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                // With MultiSelect off and full-row selection, SelectedRows[0] is the single
                // highlighted row, so Space acts like a click on it.
                int rowSelecionada = this.dgvVouchers.SelectedRows[0].Index;
                string benefitType = this.dgvVouchers.Rows[rowSelecionada].Cells[0].Value.ToString();
                Boolean status = this.dgvVouchers.Rows[rowSelecionada].Cells[5].Value == null ? false : this.dgvVouchers.Rows[rowSelecionada].Cells[5].Value.ToBool();

                GerenciaCheckBox(benefitType, status);

                if (benefitType != "Promoções Ativas")
                    this.dgvVouchers.Rows[rowSelecionada].Cells[5].Value = !status;
            }
            // F2 inside the grid calls Confirma directly instead of going through the confirm
            // button.
            if (e.KeyCode == Keys.F2)
            {
                Confirma();
            }
        }
    }
}
