/*
 * Holds the customer and bonus data gathered at the point of sale for the CRM bonus flow, as plain
 * settable properties without JSON names.
 */
using System.Collections.Generic;

namespace PDVNFCe.CrmBonus.Dtos
{
    public class DadosCrmBonusDto
    {
        public string Celular { get; set; }

        public string NomeCliente { get; set; }

        public string Email { get; set; }

        public string DtNascimento { get; set; }

        public string CPF { get; set; }

        public string UserIdCliente { get; set; }

        /// <summary>
        /// Nullable, so an unset gender stays distinct from any numeric code.
        /// </summary>
        public byte? SexoCli { get; set; }

        public string Pin { get; set; }

        public bool RequestPin { get; set; }

        public double ValorDesc { get; set; }

        /// <summary>
        /// Not initialised here, so it is null until a caller assigns a list.
        /// </summary>
        public List<string> BonusIds { get; set; }

		public Dictionary<string, string> CustomData { get; set; }

		public bool UtilizouPinMaster { get; set; }
    }
}
