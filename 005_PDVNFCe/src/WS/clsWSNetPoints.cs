/*
 * Sends two fixed requests through a static service client when constructed. The first is a
 * campaign query with CNPJ 0 and an empty date; the second is a product redemption for one product
 * with zero code and quantity and empty text fields. Both responses go to local variables and are
 * not kept. Dispose only suppresses finalization.
 */
namespace PDVNFCe.WS
{
    using PDVNFCe.Basicos;
    using PDVNFCe.br.com.netpoints.webservices;
    using PDVNFCe.ClassesBD;
    using PDVNFCe.Objetos;
    using System;

    public class clsWSNetPoints : IDisposable
    {
        #region Construtores
        /// <summary>
        /// Static, so every instance shares the one client used by the constructor.
        /// </summary>
        public static ResgateProdutosMarisaServiceEndpointClient WsNetPoints;
        #endregion

        public clsWSNetPoints()
        {
            consultaCampanhaResgateRequest req = new consultaCampanhaResgateRequest();
            consultaCampanhaResgateResponse res = new consultaCampanhaResgateResponse();

            req.cnpj = 0;
            req.cnpjSpecified = true;
            req.dataSolicitacao = "";
            res = WsNetPoints.consultarCampanhaResgate(req);

            resgateProdutosRequest req2 = new resgateProdutosRequest();
            resgateProdutosResponse res2 = new resgateProdutosResponse();

            Produto[] produtos = new Produto[1];
            produtos[0].codigoProduto = 0;
            produtos[0].quantidade = 0;
            req2.atendente = "";
            req2.cnpj = 0;
            req2.cnpjSpecified = true;
            req2.cpf = 0;
            req2.cpfSpecified = true;
            req2.numeroPedido = "";
            req2.senha = "";
            req2.tipoTransacao = 0;
            req2.tipoTransacaoSpecified = true;
            req2.produtosResgate = produtos;
            res2 = WsNetPoints.resgatarProdutosNetpoints(req2);
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
