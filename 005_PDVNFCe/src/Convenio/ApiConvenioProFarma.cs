/*
 * Looks up a customer by CPF in a remote convenio REST API and turns each active membership in the
 * reply into a row of the local customer search DataSet. ConvenioApi builds a GET query string
 * with the configured token and deserializes the JSON reply into RetornoConvenio.
 * ConsultaClienteApiConvenio keeps the valid memberships, prepares the DataSet when it holds no
 * rows, and appends one row for each of them. Errors are logged and rethrown as Excecao with a
 * generic message.
 */
using Newtonsoft.Json;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.WS;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace PDVNFCe.Convenio
{
    public class ApiConvenioProFarma
    {
        /// <summary>
        /// Json.NET fills these properties from the reply's fields by name.
        /// </summary>
        private class ClienteApi
        {
            public string nomeConvenio { get; set; }
            public string codigoConvenio { get; set; }
            public bool erro { get; set; }
            public int codigo { get; set; }
            public string mensagemErro { get; set; }
            public bool ativo { get; set; }
            public string nome { get; set; }
            public string respostaServico { get; set; }
        }
        private class RetornoConvenio
        {
            public bool erro { get; set; }
            public int codigo { get; set; }
            public string mensagemErro { get; set; }
            public List<ClienteApi> convenios { get; set; }
            public RetornoConvenio()
            {
                convenios = new List<ClienteApi>();
            }
        }
        WebServiceUtils ws;     

        string tokenApi;        
        /// <summary>
        /// Set only to 0 in the constructor and written into cd_cli of every added row, since these
        /// customers have no local code.
        /// </summary>
        long CodClientePadrao;
               
        public ApiConvenioProFarma()
        {
            ws = new WebServiceUtils(clsParametros.API_CONVENIO_URL, "");
            // Adds a trailing slash when needed, then "api/": a base ending in ".../v1" becomes
            // ".../v1/api/".
            if (!ws.Url.ToString().Last().Equals('/')) { ws.Url += "/"; }
            ws.Url += "api/";            
            tokenApi = clsParametros.API_CONVENIO_TOKEN_ACESSO;            
            CodClientePadrao = 0;            
        }

        private RetornoConvenio ConvenioApi(string cpfCliente)
        {
            StringBuilder queryString;
            RetornoConvenio retorno = null;
            string Msg = string.Empty;
            try
            {
                ws.Method = "GET";
                ws.AcceptType = "application/json";
                ws.ContentType = "application/json";
                ws.jsonObject = null;
                // The final address is the base plus "Consulta?Cliente=<cpf>&ChaveApi=<token>".
                // The values are appended as given.
                queryString = new StringBuilder(ws.Url);
                queryString.Append("Consulta?");
                queryString.AppendFormat("Cliente={0}", cpfCliente);
                queryString.AppendFormat("&ChaveApi={0}", tokenApi);
                string jsonConvenio = ws.CallRest(queryString.ToString());
                // The raw JSON reply is written to the system log before it is parsed.
                clsFuncoes.LogSistema("ConvenioApi - JSONresponse" + jsonConvenio, false, false);
                RetornoConvenio jsonretorno = JsonConvert.DeserializeObject<RetornoConvenio>(jsonConvenio);
                retorno = jsonretorno;
            }
            catch (Exception ex)
            {
                if (retorno != null)
                {
                    foreach (ClienteApi dadosCliente in retorno.convenios)
                    {
                        Msg = dadosCliente.mensagemErro;
                    }
                }
                clsFuncoes.LogSistema("ConvenioApi - Erro:\n" + Msg + "\n" + ex.Message, false, false);
                throw new Excecao(Msg + "\n");
            }
            return retorno;
        }
        private bool VerificaValidadeCliente(ClienteApi usu)
        {
            // A membership is valid only when erro is false, the name is not blank after trimming,
            // and ativo is true.
            if (!String.IsNullOrEmpty(usu.nome) && !usu.erro)
            {
                return usu.nome.Trim() != string.Empty && usu.ativo;
            }
            return false;
        }
        public bool ConsultaClienteApiConvenio(string cpfCliente, ref DataSet DsRet)
        {
            bool bRet = false;
            RetornoConvenio retorno = new RetornoConvenio();
            string Msg = string.Empty;

            try
            {
                retorno = ConvenioApi(cpfCliente);

                if (!retorno.erro.ToBool())
                {
                    List<ClienteApi> nomesCliente = retorno.convenios.FindAll(usu => VerificaValidadeCliente(usu));

                    // With no valid membership the result is false and DsRet is left unchanged.
                    if (nomesCliente.Count == 0)
                        return bRet;
                    else
                    {
                        // The DataSet is rebuilt when it has no tables or its first table has no
                        // rows. Otherwise the existing rows are kept and the new ones are
                        // appended.
                        if (DsRet.Tables.Count == 0)
                            DsRet = Cliente.PreparaDataSetConsultaCliente();
                        else
                        {
                            if (DsRet.Tables[0].Rows.Count == 0)
                                DsRet = Cliente.PreparaDataSetConsultaCliente();
                        }
                    }
                    foreach (ClienteApi res in nomesCliente)
                    {

                        DataRow dr = DsRet.Tables[0].NewRow();
                        dr["cd_cli"] = CodClientePadrao;
                        dr["cgc_cpf"] = cpfCliente;
                        dr["rz_cli"] = res.nome;
                        // Only active memberships pass the filter, so this is always 0 here.
                        dr["sts_cli"] = (res.ativo ? 0 : 1);
                        dr["end_cli"] = string.Empty;
                        dr["bairro"] = string.Empty;
                        dr["ds_cid"] = string.Empty;
                        dr["uf"] = string.Empty;
                        dr["nr_cartao"] = cpfCliente;
                        dr["cd_conv"] = res.codigoConvenio;
                        dr["ds_conv"] = res.nomeConvenio;
                        // GetHashCode on an enum returns its underlying integer value.
                        dr["tpVendaApi"] = enumTipoVendaConvenioApi.apiProfarma.GetHashCode();
                        dr["tpVendaApiDescricao"] = enumTipoVendaConvenioApi.apiProfarma.GetDescription();
                        DsRet.Tables[0].Rows.Add(dr);
                    }

                    bRet = true;

                }
                else
                {
                    // On an error flag, the last membership's message is thrown. The catch below
                    // then logs it and replaces it with the generic text.
                    foreach (ClienteApi res in retorno.convenios)
                    {

                        Msg = res.mensagemErro;
                    }
                    throw new Excecao($"{Msg}");
                }
            }
            catch (Exception ex)
            {
                // When ConvenioApi itself threw, retorno is still the empty object made above, so
                // Msg stays empty.
                foreach (ClienteApi res in retorno.convenios)
                {

                    Msg = res.mensagemErro;
                }
                clsFuncoes.LogSistema($"ConsultaClienteApiConvenio - Erro:\n{Msg}\n{ex.Message}", false, false);
                throw new Excecao($"Erro:\n{Msg}\nVerifique cadastro do cliente e parâmentros de configuração.!");
            }

            return bRet;

        }
    }
}
