/*
 * Redeems loyalty points for products through the generated NetPoints SOAP client.
 * ResgataProdutosNetPoints reads the current sale's items that have a partner product code and
 * fills one resgatarProdutosNetpoints request with the store's CNPJ, the exchanging customer's CPF
 * and the product list. It then creates the client through IniciaNetPoints and passes the request
 * to _WS_ConfirmaTrocaNetPoints, which returns the service's protocol number through a ref
 * parameter. Failures are reported as false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.Basicos;

using PDVNFCe.br.com.netpoints.webservices;

namespace PDVNFCe.WS
{
    public class clsNetPoints
    {
        /// <summary>
        /// Static, so all instances share one client. IniciaNetPoints replaces it on each call, and
        /// it must run before _WS_ConfirmaTrocaNetPoints uses the client.
        /// </summary>
        private static ResgateProdutosMarisaServiceEndpoint _WsNetPoints;
        private enumTpConexaoServer _etpConexaoServer;

        public clsNetPoints()
        {
        }

        /// <summary>
        /// Creates the client with the named endpoint configuration, pointed at
        /// clsParametros.URL_WS_NETPOINTS. Failures are only logged, not shown to the operator, and
        /// return false.
        /// </summary>
        public Boolean IniciaNetPoints()
        {
            bool retorno = false;
            string endpoint = string.Empty;

            try
            {
                endpoint = clsParametros.URL_WS_NETPOINTS;

                _WsNetPoints = new PDVNFCe.br.com.netpoints.webservices.ResgateProdutosMarisaServiceEndpointClient("ResgateProdutosMarisaServiceEndpointImplPort", endpoint);

                retorno = true;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Ocorreu um erro ao conectar no servidor NetPoints\nErro: " + ex.Message, false, false);
                return retorno;
            }
            return retorno;
        }

        /// <summary>
        /// tipoTransacao is copied into the request unchanged. sProtocolo is set only when the
        /// service accepts the exchange; on every other path it keeps the caller's value.
        /// </summary>
        public Boolean ResgataProdutosNetPoints(int tipoTransacao, ref string sProtocolo)
        {
            try
            {
                Boolean bRetorno;
                StringBuilder sSql = new StringBuilder();
                DataSet ds = new DataSet();
                List<PDVNFCe.br.com.netpoints.webservices.Produto> listProdutosTroca = new List<Produto>();
                PDVNFCe.br.com.netpoints.webservices.resgateProdutosRequest dResgatarProdutosResquest = new PDVNFCe.br.com.netpoints.webservices.resgateProdutosRequest();
                PDVNFCe.br.com.netpoints.webservices.resgatarProdutosNetpoints ResgatarProdutoNetPoints = new PDVNFCe.br.com.netpoints.webservices.resgatarProdutosNetpoints();


                ResgatarProdutoNetPoints.resgatarProdutosRequest = dResgatarProdutosResquest;
               
                sSql.Clear();
                // Inner joins limit the result to items of the current sale (same company, sale
                // code, movement date and till) whose product has a row in
                // RC_CLI_FIDELI_PONTOS_EST_PROD_PARA_TROCA. They also require a customer in
                // CD_CLI_TROCA_FIDEL. Quantities are summed per product.
                sSql.Append(" SELECT A.CD_PROD,SUM(A.QT_IT) AS QT_IT,MAX(A.CD_VEND) AS CD_VEND,C.CGC,D.CGC_CPF,E.CD_PROD_PARCEIRO");
                sSql.Append(" FROM PDV_VD_IT AS A");
                sSql.Append(" INNER JOIN PDV_VD AS B ON A.CD_FILIAL = B.CD_FILIAL AND A.CD_VD = B.CD_VD AND A.CD_EMP = B.CD_EMP ");
                sSql.Append(" INNER JOIN PRC_FILIAL AS C ON B.CD_FILIAL = C.CD_FILIAL INNER JOIN RC_CLI AS D ON  B.CD_CLI_TROCA_FIDEL = D.CD_CLI AND D.CD_EMP = B.CD_EMP ");
                sSql.Append(" INNER JOIN RC_CLI_FIDELI_PONTOS_EST_PROD_PARA_TROCA AS E ON A.CD_PROD= E.CD_PROD AND A.CD_EMP = E.CD_EMP ");

                sSql.Append(" WHERE B.CD_EMP = " + clsObjetos.intCdEmp.ToString());
                sSql.Append(" AND B.CD_VD = " + Venda.lngCdVd.ToString());
                sSql.Append(" AND B.DT_VD = " + MovimentoCaixa.sDtMovimento.PreparaData());
                sSql.Append(" AND B.CD_CX = " + clsObjetos.intNrCaixa.ToString());
                sSql.Append(" GROUP BY A.CD_PROD,C.CGC,D.CGC_CPF,E.CD_PROD_PARCEIRO ");

                if (!clsObjetos.CN.getReg(ref ds, sSql, 1))
                {
                    throw new Excecao("Dados nao localizados para realizar troca NetPoints.");
                }

                // Attendant, CNPJ and CPF come from the first row. When getReg reports failure,
                // Excecao is thrown above and the catch below shows it.
                DataRow row = ds.Tables[0].Rows[0];

                ResgatarProdutoNetPoints.resgatarProdutosRequest.atendente = row["Cd_Vend"].ToString();
                ResgatarProdutoNetPoints.resgatarProdutosRequest.cnpj = row["CGC"].ToLong();
                // The Specified flags must be true, or XML serialisation of the generated proxy
                // leaves out cnpj, cpf and tipoTransacao.
                ResgatarProdutoNetPoints.resgatarProdutosRequest.cnpjSpecified = true;
                ResgatarProdutoNetPoints.resgatarProdutosRequest.cpf = row["CGC_CPF"].ToLong();
                ResgatarProdutoNetPoints.resgatarProdutosRequest.cpfSpecified = true;
                // numeroPedido is clsObjetos.intNrCoo rather than Venda.lngCdVd.
                ResgatarProdutoNetPoints.resgatarProdutosRequest.numeroPedido = clsObjetos.intNrCoo.ToString();
                ResgatarProdutoNetPoints.resgatarProdutosRequest.senha = clsObjetos.SenhaNetPoints;
                ResgatarProdutoNetPoints.resgatarProdutosRequest.tipoTransacao = tipoTransacao;
                ResgatarProdutoNetPoints.resgatarProdutosRequest.tipoTransacaoSpecified = true;

                foreach (DataRow linha in ds.Tables[0].Rows)
                {
                    PDVNFCe.br.com.netpoints.webservices.Produto _Produto = new PDVNFCe.br.com.netpoints.webservices.Produto();
                    _Produto.codigoProduto = linha["CD_PROD_PARCEIRO"].ToInt32();
                    _Produto.quantidade = linha["QT_IT"].ToInt32();

                    listProdutosTroca.Add(_Produto);
                }

                ResgatarProdutoNetPoints.resgatarProdutosRequest.produtosResgate = listProdutosTroca.ToArray();


                // The client is created only after the request is complete, so a database failure
                // means no client is created.
                if (!IniciaNetPoints())
                {
                    return false;
                }

                if (!_WS_ConfirmaTrocaNetPoints(ref ResgatarProdutoNetPoints, ref sProtocolo))
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Não foi possive realizar troca de pontos NetPoints.\n" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Sends the request and treats a non-null erro in the reply as failure, turning it into
        /// "codigo-descricao" text. Its own catch shows the message and returns false, so
        /// exceptions from the call never reach the caller's handler.
        /// </summary>
        private Boolean _WS_ConfirmaTrocaNetPoints(ref PDVNFCe.br.com.netpoints.webservices.resgatarProdutosNetpoints ResgatarProdutoNetPoints, ref string sProtocolo)
        {
            try
            {
            
                PDVNFCe.br.com.netpoints.webservices.resgatarProdutosNetpointsResponse Response = new resgatarProdutosNetpointsResponse();

                Response = _WsNetPoints.resgatarProdutosNetpoints(ResgatarProdutoNetPoints);

                if (Response.@return.erro != null)
                {
                    throw new Excecao(Response.@return.erro.codigo.ToString() + "-" + Response.@return.erro.descricao);
                }

                // The protocol is copied out only after the error check passes.
                sProtocolo = Response.@return.protocolo;

                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Falha no resgate dos pontos netpoints.\nExcecao: " + ex.Message);
                return false;
            }
        }

    }
}
