using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using PDVNFCe.Basicos;
using PDVNFCe.BeltaroPromo;
using PDVNFCe.ClassesBD;
using PDVNFCe.Convenio;
using PDVNFCe.CrmBonus.Response;
using PDVNFCe.Forms;
using Xunit;

namespace PDVNFCe.Tests
{
    public class PromoFidelidadeTests : IDisposable
    {
        private readonly CultureInfo _culturaOriginal = Thread.CurrentThread.CurrentCulture;

        public PromoFidelidadeTests()
        {
            // Prices such as "20,00" are parsed with the comma as decimal separator.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = _culturaOriginal;
        }

        private static BeneficioDTO Beneficio(string usedPoints, int seq, string valor)
        {
            var beneficio = new BeneficioDTO { usedPoints = usedPoints };
            beneficio.items.Add(new ItemDTO { seq = seq, value = valor });
            return beneficio;
        }

        [Fact]
        public void ResumoSomaOsDescontosPorItemEDeixaForaOsSemBeneficio()
        {
            var produtos = new List<ItemDTO>
            {
                new ItemDTO { seq = 1, codeSmall = "10", cd_it = "1", xprice = "20,00" },
                new ItemDTO { seq = 2, codeSmall = "11", cd_it = "2", xprice = "15,00" },
                new ItemDTO { seq = 3, codeSmall = "12", cd_it = "3", xprice = "9,00" }
            };
            // Benefit values use a dot ("2.50") while product prices use a comma.
            var beneficios = new List<BeneficioDTO> { Beneficio(null, 1, "2.50"), Beneficio(null, 1, "1.00") };
            // A trade with usedPoints "0" counts as no benefit, so item 3 stays out of the
            // summary.
            var trocas = new List<BeneficioDTO> { Beneficio("100", 2, "5.00"), Beneficio("0", 3, "4.00") };

            using (var resumo = new frmResumoDescontosPromo(beneficios, trocas, produtos))
            {
                Assert.Equal(new[] { "10", "11" }, resumo.ListaItensComDados.Select(x => x.codeSmall));
                // 2.50 + 1.00 = 3.50 in benefits, and 20.00 − 3.50 = 16.50.
                Assert.Equal(3.5m, resumo.ListaItensComDados[0].somaBeneficiosAplicados.ToDecimal());
                Assert.Equal(16.5m, resumo.ListaItensComDados[0].valorComBeneficiosAplicados.ToDecimal());
                Assert.Equal(5m, resumo.ListaItensComDados[1].somaBeneficiosAplicados.ToDecimal());
            }
        }

        /// <summary>
        /// A limit of 0 imposes no cap. The rows give (50, 30) → 30, (20, 30) → 20, and with limit
        /// 10 → 10.
        /// </summary>
        [Theory]
        [InlineData(50, 30, 0, 30)]
        [InlineData(20, 30, 0, 20)]
        [InlineData(50, 30, 10, 10)]
        public void ResgateReshopVaiAteOMenorEntreSaldoValorELimite(float saldo, double receber, float limite, double esperado)
        {
            var cliente = new ApiReShop.ConsultaCliente { PermiteResgate = true, SaldoMonetario = saldo, ValorLimiteDesconto = limite };
            using (var resgate = new frmResgateFidelidadeReshop(cliente, receber))
            {
                resgate.Confirma();
                Assert.Equal(esperado, resgate.vlrResgateFidelidade);
            }
        }

        [Fact]
        public void CampanhaCrmBonusEscolhidaVaiParaAVenda()
        {
            var venda = new PDV_VD();
            var campanhas = new List<CampaignData> { new CampaignData { Id = 7 }, new CampaignData { Id = 9 } };
            using (var tela = new frmCrmBonusCampanhas(campanhas, ref venda))
            {
                tela.Show();
                // With no choice made, the first campaign (7) is the one confirmed.
                tela.Confirma();
                Assert.Equal(7, venda.id_campanha_crm_bonus);
            }
        }
    }
}
