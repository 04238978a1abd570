using System;
using System.Collections.Generic;
using System.Linq;
using PDVNFCe.Basicos;
using PDVNFCe.BeltaroPromo;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Soma, por item da venda (ligado pelo seq), os descontos dos benefícios do Beltaro Promo e das trocas de pontos
    /// que usaram pontos; ListaItensComDados leva só os itens beneficiados. Esc marca cancela.
    /// </summary>
    public partial class frmResumoDescontosPromo : frmModelo
    {
        public bool cancela { get; private set; } = true;
        public List<ItemDTO> ListaItensComDados { get; private set; }

        public frmResumoDescontosPromo(List<BeneficioDTO> beneficiosAplicados, List<BeneficioDTO> trocaDePontos, List<ItemDTO> produtos)
        {
            InitializeComponent();
            this.ButtonConfirma = true;
            this.ButtonFecha = true;
            this.UtilizaLogoMarca = true;

            // The list is copied so that adding point exchanges does not change the caller's list.
            var beneficios = new List<BeneficioDTO>(beneficiosAplicados ?? new List<BeneficioDTO>());
            if (trocaDePontos != null)
                beneficios.AddRange(trocaDePontos.Where(x => (x.usedPoints ?? "").Replace(".", ",").ToDouble() > 0));

            ListaItensComDados = new List<ItemDTO>();
            double totalDesconto = 0;
            foreach (var produto in produtos ?? new List<ItemDTO>())
            {
                double soma = 0;
                foreach (var beneficio in beneficios)
                {
                    // Several benefits may hit the same seq. Their values add up, but the name,
                    // message and nroBeneficio kept are those of the last match.
                    foreach (var item in beneficio.items.Where(x => x.seq == produto.seq))
                    {
                        soma += (item.value ?? "0").Replace(".", ",").ToDouble();
                        produto.nomeDaPromocao = item.nomeDaPromocao;
                        produto.displayMessageBeneficio = item.displayMessageBeneficio;
                        produto.nroBeneficio = beneficio.nroBenefit;
                    }
                }

                // Items are changed in place. Items without a discount get their sums reset to
                // null and are left out of ListaItensComDados and the grid.
                if (soma <= 0)
                {
                    produto.somaBeneficiosAplicados = null;
                    produto.valorComBeneficiosAplicados = null;
                    continue;
                }

                produto.somaBeneficiosAplicados = Math.Round(soma, 2).ToString();
                // Example: xprice 10,00 with benefits 2,00 and 0,50 gives a sum of 2,5 and a final
                // value of 7,5.
                produto.valorComBeneficiosAplicados = Math.Round(produto.xprice.ToDouble() - soma, 2).ToString();
                ListaItensComDados.Add(produto);
                // The total adds the unrounded sums, so it can differ by cents from adding the
                // rounded per-item values.
                totalDesconto += soma;

                dgvItens.Rows.Add(produto.code, produto.descricao, produto.qty, produto.xprice.ToDouble().ToString("N2"), soma.ToString("N2"),
                                  produto.valorComBeneficiosAplicados.ToDouble().ToString("N2"), produto.displayMessageBeneficio ?? produto.nomeDaPromocao);
            }
            lblTotalDesconto.Text = "Total de descontos: " + totalDesconto.ToString("N2");
        }

        public override void Confirma()
        {
            this.cancela = false;
            this.Close();
        }

        public override bool Fechar()
        {
            this.cancela = true;
            return true;
        }
    }
}
