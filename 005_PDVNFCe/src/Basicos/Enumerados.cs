namespace PDVNFCe.Basicos
{
    public static class Enumerados
    {
        /// <summary>
        /// Valores do parâmetro BELTARO_PROMO_DEMONSTRA_PONTOS: onde os pontos do cartão fidelidade
        /// são mostrados ao cliente.
        /// </summary>
        public static class FidelidadeDesconto
        {
            public const int cupomNaoFiscal = 0;
            public const int pinPad = 1;
            public const int mensagemPdv = 2;
        }
    }
}
