/*
 * Holds six public string properties for one invoice record, with no conversion or checks, so
 * dates and amounts stay as the text they were set with.
 */
namespace PDVNFCe.Fatura
{
    class ReimpFatura
    {

        #region Propriedades

        public string NFatura { get; set; }
        #endregion

        #region Propriedades
        public string Parcela { get; set; }
        #endregion

        #region Propriedades
        public string Vencimento { get; set; }
        #endregion

        #region Propriedades
        public string ValorFatura { get; set; }
        #endregion

        #region Propriedades
        public string DataPagamento { get; set; }
        #endregion

        #region Propriedades
        /// <summary>
        /// Nothing here keeps this total consistent with ValorFatura; callers must set both.
        /// </summary>
        public string ValorTotal { get; set; }
        #endregion

    }
}
