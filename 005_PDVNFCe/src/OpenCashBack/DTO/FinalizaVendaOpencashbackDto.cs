/*
 * Carries one cashback checkout between the static methods of OpenCashBackBase: customer document,
 * order external id, token and two-factor flags, balances, items and the current sale record.
 * Amounts in cents are ints; balances and limits are nullable doubles.
 */
using PDVNFCe.ClassesBD;
using System;
using System.Collections.Generic;

namespace PDVNFCe.OpenCashBack.DTO
{

    public class FinalizaVendaOpencashbackDto
	{
		public double? SaldoDisponivelTotal { get; set; }

		public double? SaldoDisponivelCompraAtual { get; set; }

		public int ValorSaldoUtilizadoClienteCents { get; set; }

		public bool UtilizaDuploFatorAutenticacao { get; set; }

        public bool ClienteTemCadastroNaOpencashback { get; set; }

		public bool TokenEnviado { get; set; }

		public bool TokenValido { get; set; }

		public string ExternalId { get; set; }

		public string AccessToken { get; set; }

        public string DocumentoCliente { get; set; }

		public double? ValorPorLimite { get; set; }
		public double? ValorLimite { get; set; }

		public List<ItemEdit> Items { get; set; }
        public PDV_VD DadosVendaAtual { get; set; }

		/// <summary>
		/// Holds only the item-level discounts in cents, saved before the sale-wide discount is
		/// added, so a later edit can rebuild the total discount.
		/// </summary>
		public int ValorDescontoAplicadoItensCents { get; set; }
        public String Vendedor { get; set; }
	}
}
