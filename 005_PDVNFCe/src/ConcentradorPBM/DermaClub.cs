/*
 * Talks to a PBM concentrator over HTTP with JSON: for listing discounts, finishing a sale or
 * cancelling one, DermaClub builds a request object, logs it, POSTs it to a path under
 * urlConcentrador, logs the raw reply and deserializes it into the matching reply class. An
 * instance carries the terminal, session and cpf put into requests, plus the nsuReq counter that
 * every call advances in its finally block. The cpf must be set through AtribuirCliente before
 * ListarDescontos. On failure a message is shown through clsFuncoes.Critica and null is returned,
 * so callers must check for null.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.WS;
using System;
using System.Collections.Generic;

namespace PDVNFCe.ConcentradorPBM
{
    public class DermaClub
    {
        public string cpf { get; set; }
        public int idProjeto { get; set; }
        /// <summary>
        /// Request sequence number; starts at 1 unless given. Each of the three calls increments it
        /// in finally, so the next request carries a new value whether the previous one succeeded,
        /// failed or threw.
        /// </summary>
        public long nsuReq { get; set; }
        /// <summary>
        /// Converted with ToString while building the list and finish requests, so it must be
        /// non-null by then.
        /// </summary>
        public string numeroSessao { get; set; }
        public string idTerminal { get; set; }
        /// <summary>
        /// Read from clsParametros when the object is created and public, so it can be changed
        /// before a call; a null value leaves only the relative path, e.g. null becomes
        /// "/pbm/listardescontos".
        /// </summary>
        public string urlConcentrador = clsParametros.CONCENTRADOR_DERMACLUB_IP;

        public DermaClub(int idProjeto, string idTerminal, string numeroSessao, long nsuReq = 1)
        {
            this.idProjeto = idProjeto;
            this.idTerminal = idTerminal;
            this.numeroSessao = numeroSessao;
            this.nsuReq = nsuReq;
        }

        /// <summary>
        /// Leaves numeroSessao and cpf null and idProjeto at 0; of the three calls only
        /// CancelarVenda, which sends neither session nor cpf, builds its request with this
        /// constructor alone, the others land in the connection-error message.
        /// </summary>
        public DermaClub(string idTerminal)
        {
            this.idTerminal = idTerminal;
            this.nsuReq = 1;
        }

        /// <summary>
        /// Asks the concentrator which coupon items get a discount. The parsed reply is returned
        /// even when statusResposta.codigo is "ERRO", so callers must inspect that status; null
        /// comes back after a Critica message when the call, the parsing or the status access
        /// throws, which includes a reply without statusResposta.
        /// </summary>
        public ListaDescontoRetorno ListarDescontos(List<ItemCupom> itensCupons)
        {
            var url = urlConcentrador ?? "";

            // Adds a slash only when missing: "abc" and "abc/" both end up as
            // "abc/pbm/listardescontos".
            if (!url.EndsWith("/"))
            {
                url += "/"; // add uma / caso não tenha
            }
            url += "pbm/listardescontos";

            try
            {
                // Define as informações de envio.
                WebServiceUtils myNotification = new WebServiceUtils(this.urlConcentrador, string.Empty);
                myNotification.Method = "POST";
                myNotification.ContentType = "application/json";
                myNotification.AcceptType = "application/json";
                myNotification.timeOut = -1;

                // One credential entry whose identificacao is the cpf from AtribuirCliente, null
                // if that was never called.
                List<Credencial> lstCredenciais = ObtemCredenciais(this.idProjeto);

                myNotification.jsonObject = new ListaDescontoRequisicao
                {
                    cnpj = clsFuncoes.LimpaNumeros(clsObjetos.Filial.cgc).ToLong(),
                    idTerminal = this.idTerminal,
                    nsuReq = this.nsuReq,
                    numeroSessao = this.numeroSessao.ToString(),
                    credenciais = lstCredenciais,
                    canalVenda = "01",
                    itensCupom = itensCupons,
                    cargaTabela = 0
                };

                clsFuncoes.LogSistema("REQUISIÇÃO LISTAR DESCONTOS DERMACLUB", false, false);
                clsFuncoes.LogSistema(JsonConvert.SerializeObject(myNotification.jsonObject, Formatting.Indented), false, false);

                var retorno = myNotification.CallRest(url);

                clsFuncoes.LogSistema("RESPOSTA LISTAR DESCONTOS DERMACLUB", false, false);
                clsFuncoes.LogSistema(JsonConvert.ToString(retorno), false, false);

                var resposta = JsonConvert.DeserializeObject<ListaDescontoRetorno>(retorno);

                // An "ERRO" status bumps nsuReq here and the finally block bumps it again, so
                // after such a reply the counter has moved by two; the reply is still returned.
                if (resposta.statusResposta.codigo == "ERRO")
                {
                    nsuReq++;
                }

                return resposta;
            }
            catch (Exception)
            {
                // Catches connection failures as well as unparsable or null replies; the exception
                // is discarded and execution falls through to return null.
                clsFuncoes.Critica("Houve um erro ao se conectar com o Concentrador de PBMS!");
            }
            finally
            {
                nsuReq++;
            }
            return null;
        }

        /// <summary>
        /// Reports the completed sale with its discounted items and coupon number. Unlike
        /// ListarDescontos it sends no credentials and checks no status field; the parsed reply is
        /// returned as it is.
        /// </summary>
        public FinalizarVendaRetorno FinalizarVenda(List<ItemDescontoFinalizarVenda> itensDescontosRetorno, long numCupom)
        {
            var url = urlConcentrador ?? "";

            if (!url.EndsWith("/"))
            {
                url += "/"; // add uma / caso não tenha
            }
            url += "pbm/finalizarvenda";

            try
            {
                // Define as informações de envio.
                WebServiceUtils myNotification = new WebServiceUtils(this.urlConcentrador, string.Empty);
                myNotification.Method = "POST";
                myNotification.ContentType = "application/json";
                myNotification.AcceptType = "application/json";
                myNotification.timeOut = -1;

                // codigoFinalizacao and formaPagamento are fixed values; dataHora is the
                // terminal's local clock in the format built below.
                myNotification.jsonObject = new FinalizarVendaRequisicao
                {
                    cnpj = clsFuncoes.LimpaNumeros(clsObjetos.Filial.cgc).ToLong(),
                    idTerminal = this.idTerminal,
                    nsuReq = this.nsuReq,
                    numeroSessao = this.numeroSessao.ToString(),
                    numCupom = numCupom.ToString(),
                    codigoFinalizacao = "00",
                    dataHora = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                    itensDescontos = itensDescontosRetorno,
                    formaPagamento = "00"
                };

                clsFuncoes.LogSistema("REQUISIÇÃO FINALIZAR VENDA DERMACLUB", false, false);
                clsFuncoes.LogSistema(JsonConvert.SerializeObject(myNotification.jsonObject, Formatting.Indented), false, false);

                var retorno = myNotification.CallRest(url);

                clsFuncoes.LogSistema("RESPOSTA FINALIZAR VENDA DERMACLUB", false, false);
                clsFuncoes.LogSistema(JsonConvert.ToString(retorno), false, false);

                try
                {
                    // A reply that is not a JSON object makes JObject.Parse throw before
                    // deserialization, so the inner catch shows and logs the raw body instead of
                    // the generic connection message; finally still increments nsuReq.
                    var respostaJson = JObject.Parse(retorno); // teste propósito
                    var resposta = JsonConvert.DeserializeObject<FinalizarVendaRetorno>(retorno);
                    return resposta;
                }
                catch (Exception)
                {
                    clsFuncoes.Critica("Erro: " + retorno);
                    clsFuncoes.LogSistema("Erro: " + retorno, false, false);
                }
            }
            catch (Exception)
            {
                clsFuncoes.Critica("Houve um erro ao se conectar com o Concentrador de PBMs!");
            }
            finally
            {
                nsuReq++;
            }
            return null;
        }

        /// <summary>
        /// Cancels a sale identified by the host's transaction NSU, listing the returned quantity
        /// per product. The request carries no session, cpf or credentials.
        /// </summary>
        public CancelarVendaResposta CancelarVenda(List<ProdutosCancelamento> produtos, long nsuTransacao, string numeroCupom)
        {
            var url = urlConcentrador ?? "";

            if (!url.EndsWith("/"))
            {
                url += "/"; // add uma / caso não tenha
            }
            url += "pbm/cancelarvenda";

            try
            {
                // Define as informações de envio.
                WebServiceUtils myNotification = new WebServiceUtils(this.urlConcentrador, string.Empty);
                myNotification.Method = "POST";
                myNotification.ContentType = "application/json";
                myNotification.AcceptType = "application/json";
                myNotification.timeOut = -1;

                List<Credencial> lstCredenciais = ObtemCredenciais(this.idProjeto);


                myNotification.jsonObject = new CancelarVendaRequisicao
                {
                    cnpj = clsFuncoes.LimpaNumeros(clsObjetos.Filial.cgc).ToLong(),
                    idTerminal = this.idTerminal,
                    nsuReq = this.nsuReq,
                    nsuTransacao = nsuTransacao,
                    produtos = produtos
                };

                clsFuncoes.LogSistema("REQUISIÇÃO CANCELAMENTO DERMACLUB", false, false);
                clsFuncoes.LogSistema(JsonConvert.SerializeObject(myNotification.jsonObject, Formatting.Indented), false, false);

                var retorno = myNotification.CallRest(url);

                clsFuncoes.LogSistema("RESPOSTA CANCELAMENTO DERMACLUB", false, false);
                clsFuncoes.LogSistema(JsonConvert.ToString(retorno), false, false);

                try
                {
                    // Same parse check as in FinalizarVenda, but here the raw body is only shown;
                    // it was already logged just above.
                    var respostaJson = JObject.Parse(retorno); // teste propósito
                    var resposta = JsonConvert.DeserializeObject<CancelarVendaResposta>(retorno);
                    return resposta;
                }
                catch (Exception)
                {
                    clsFuncoes.Critica("Erro: " + retorno);
                }
            }
            catch (Exception)
            {
                clsFuncoes.Critica("Houve um erro ao se conectar com o Concentrador de PBMs!");
            }
            finally
            {
                nsuReq++;
            }
            return null;
        }

        /// <summary>
        /// Sets the cpf that later ListarDescontos calls put in the credential; it can be changed
        /// between calls on the same instance.
        /// </summary>
        public void AtribuirCliente(string cpf)
        {
            this.cpf = cpf;
        }

        /// <summary>
        /// Returns a new one-entry list on each call, identifying the client by this.cpf with fixed
        /// project and capture values.
        /// </summary>
        private List<Credencial> ObtemCredenciais(int idProjeto)
        {
            List<Credencial> lstCredenciais = new List<Credencial>();

            lstCredenciais.Add(new Credencial
            {
                identificacao = this.cpf,
                idProjeto = 1033,
                tipoCaptura = 1
            });

            return lstCredenciais;
        }
    }

    /// <summary>
    /// Body POSTed to pbm/listardescontos. JsonConvert writes property names as they are, so
    /// renaming one changes the JSON key the request carries.
    /// </summary>
    public class ListaDescontoRequisicao
    {
        public long cnpj { get; set; }
        public string idTerminal { get; set; }
        public long nsuReq { get; set; }
        public string numeroSessao { get; set; }
        public List<Credencial> credenciais { get; set; }
        public string canalVenda { get; set; }

        public List<ItemCupom> itensCupom { get; set; }
        public int cargaTabela { get; set; }
    }

    /// <summary>
    /// Nullable fields stay null when the reply omits them; a missing statusResposta makes
    /// ListarDescontos throw and return null.
    /// </summary>
    public class ListaDescontoRetorno
    {
        public long? nsuHost { get; set; }
        public string codigoResposta { get; set; }
        public List<CredencialStatusRetorno> credenciaisStatus { get; set; }

        public statusResposta statusResposta { get; set; }
    }

    public class Credencial
    {
        public string identificacao { get; set; }
        public int idProjeto { get; set; }
        public int tipoCaptura { get; set; }
    }
    public class CredencialStatusRetorno
    {
        public int? idProjeto { get; set; }
        public int? idStatus { get; set; }
        public string nome { get; set; }
        public string sobrenome { get; set; }
        public string email { get; set; }
        public List<ItemDescontoRetorno> itensDesconto { get; set; }
    }

    public class ItemCupom
    {
        public int tipoProduto { get; set; }
        public long codigoProduto { get; set; }
        public double precoUnitario { get; set; }
        public double qtdeVendida { get; set; }
    }

    /// <summary>
    /// Same shape as ItemDescontoFinalizarVenda except that the unit discount is named
    /// descontoUnitario here (descUnitario there) and flagTipoDesconto, qtdeAprovada and idStatus
    /// are extra. Example: descontoUnitario 2.5 with qtdeAprovada 3 gives descTotal 7.5.
    /// </summary>
    public class ItemDescontoRetorno
    {
        public long? idCampanha { get; set; }
        public int? tipoProduto { get; set; }
        public long? codigoProduto { get; set; }
        public double? precoUnitario { get; set; }
        public int? flagTipoDesconto { get; set; } // Indica se o desconto faz parte de uma campanha de desconto (0 para normal; 1 para campanha)
        public double? descontoUnitario { get; set; } //  Desconto aplicado unitariamente (caso seja um item por linha, o desconto total será a quantidade multiplicado pelo desconto unitário)
        public double? descTotal { get; set; } // 	Desconto total aplicado a este produto (descUnitario * qtdeAprovada)
        public double? qtdeVendida { get; set; }
        public double? qtdeAprovada { get; set; }
        public int? idStatus { get; set; }
    }

    // FINALIZAR VENDA

    public class FinalizarVendaRequisicao
    {
        public long cnpj { get; set; }
        public string idTerminal { get; set; }
        public long nsuReq { get; set; }
        public string numeroSessao { get; set; }
        public string numCupom { get; set; }
        public string codigoFinalizacao { get; set; }
        public string dataHora { get; set; }
        public List<ItemDescontoFinalizarVenda> itensDescontos { get; set; }
        public string formaPagamento { get; set; }
    }

    /// <summary>
    /// Item list for the finish request; with default Newtonsoft settings unset nullable fields are
    /// written as null rather than 0.
    /// </summary>
    public class ItemDescontoFinalizarVenda
    {
        public long? idCampanha { get; set; }
        public int? tipoProduto { get; set; }
        public long? codigoProduto { get; set; }
        public double? precoUnitario { get; set; }
        public double? descUnitario { get; set; }
        public double? descTotal { get; set; } // Desconto total aplicado a este produto(descUnitario* qtdeAprovada)
        public double? qtdeVendida { get; set; }
    }

    public class FinalizarVendaRetorno
    {
        public string msgPromocional { get; set; }
        public string codigoResposta { get; set; }
        public long? nsuHost { get; set; }
    }

    // CANCELAR VENDA

    public class CancelarVendaRequisicao
    {
        public long cnpj { get; set; }
        public string idTerminal { get; set; }
        public long nsuReq { get; set; }
        public long nsuTransacao { get; set; }
        public List<ProdutosCancelamento> produtos { get; set; }
    }

    /// <summary>
    /// codigoProduto is a string here while ItemCupom uses a long, and qtdeDevolvida counts whole
    /// units only.
    /// </summary>
    public class ProdutosCancelamento
    {
        public string codigoProduto { get; set; }
        public int qtdeDevolvida { get; set; }
    }

    public class CancelarVendaResposta
    {
        public long? nsuHost { get; set; }
        public string codigoResposta { get; set; }
    }

    /// <summary>
    /// The lower-case class name matches the property name in ListaDescontoRetorno; ListarDescontos
    /// compares codigo with "ERRO".
    /// </summary>
    public class statusResposta
    {
        public string codigo { get; set; }
        public string mensagem { get; set; }
    }

    public class ProdutosDesconto
    {
        public string Autorizado { get; set; }
        public string Produto { get; set; }
        public int QuantidadeAprovada { get; set; }
        public double PrecoTabela { get; set; }
        public double DescontoPBM { get; set; }
        public double DescontoLoja { get; set; }
        public double PercntDescPBM { get; set; }
        public double PercntDescLoja { get; set; }
        public double ValorDesc { get; set; }
        public double ValorCliente { get; set; }
        public double CodProd { get; set; }
        public double IdCampanha { get; set; }
        public double CodInterno { get; set; }
    }
}
