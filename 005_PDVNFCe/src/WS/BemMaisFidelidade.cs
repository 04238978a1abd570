/*
 * Wraps the Bem Mais loyalty web service for the point of sale. The constructor builds one
 * WebServiceUtils aimed at the configured base URL plus "integra/" and keeps the access token and
 * the two local discount percentages. Each public method sets the HTTP method and accept type on
 * that shared client, appends an endpoint and a query or body carrying the CPF/CNPJ (and the
 * branch code where used), calls CallWebService and maps the JSON with Newtonsoft into the nested
 * classes. Every method catches any exception, logs it with LogSistema and returns its default
 * (false, 0 or null), so callers see failures only as those defaults.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PDVNFCe.WS
{
    public class BemMaisFidelidade
    {
        /// <summary>
        /// Single client shared by every method; its Method, AcceptType and other settings persist
        /// between calls, so each method sets what it needs before calling CallWebService.
        /// </summary>
        WebServiceUtils ws;
        /// <summary>
        /// Read once from clsParametros at construction; the server only names the reason for a
        /// discount and these two values supply the percentage actually returned.
        /// </summary>
        private decimal percDescPrimeiraCompra;
        private decimal percDescAniversario;
        
        public BemMaisFidelidade()
        {
            ws = new WebServiceUtils(Objetos.clsParametros.FIDELIDADE_BEMMAIS_URL_WEBSERVICE, "");
            
            // Ensures one separator before "integra/", so a base URL configured as ".../api" or
            // ".../api/" both become ".../api/integra/" and the endpoint names appended later form
            // a valid path.
            if (ws.Url.ToString().Last() != '/')
                ws.Url += "/";

            ws.Url += "integra/";

            ws.AuthToken = Objetos.clsParametros.FIDELIDADE_BEMMAIS_TOKEN_ACESSO;

            percDescPrimeiraCompra = Objetos.clsParametros.FIDELIDADE_BEMMAIS_PERC_DESC_PRIMEIRA_COMPRA;
            percDescAniversario = Objetos.clsParametros.FIDELIDADE_BEMMAIS_PERC_DESC_ANIVERSARIO;
        }

        /// <summary>
        /// Verifica se a pessoa com CPF ou CNPJ informado possui cadastro no sistema Bem Mais
        /// </summary>
        /// <param name="Cgc_Cpf">CPF ou CNPJ da pessoa</param>
        /// <returns>Retorna true caso ela possua cadastro</returns>
        public bool ClientePossuiCadastroBemMais(string Cgc_Cpf)
        {
            // Stays false on any exception, so an unreachable server reaches the caller the same
            // way as a person without registration.
            bool retorno = false;
            try
            {
                ws.Method = "GET";
                ws.AcceptType = "application/json";
                var url = new StringBuilder(ws.Url);
                url.Append("cliente?");
                // The document goes into the query exactly as passed; no masking or punctuation is
                // removed here.
                url.AppendFormat("Num_cgc={0}", Cgc_Cpf);

                var jsonRetorno = ws.CallWebService(url.ToString(), false);
                Cliente cliente = JsonConvert.DeserializeObject<Cliente>(jsonRetorno);
                // Only the presence of a deserialized object matters; none of the Cliente fields
                // are read, and a body that Newtonsoft turns into null, such as the JSON literal
                // null, gives false.
                retorno = cliente == null ? false : true;
            }
            catch (Exception ex)
            {
                Basicos.clsFuncoes.LogSistema("Erro ao executar o método ClientePossuiCadastroBemMais \n" + ex.Message, false, false);
            }
            
            return retorno;
        }

        /// <summary>
        /// Obtém o percentual de desconto conforme o motivo informado pelo servidor (primeira compra ou aniversário)
        /// </summary>
        /// <param name="Cgc_Cpf">CPF ou CNPJ da pessoa</param>
        /// <param name="TipoDesconto">Recebe "Desconto Primeira Compra" ou "Desconto Aniversário" conforme o motivo; nos demais casos não é alterado</param>
        /// <param name="ehPrimeiraCompra">True quando há desconto de primeira compra ou de aniversário, caso contrário False</param>
        /// <returns></returns>
        public decimal ObtemDescontoFinalDeVendaCliente(string Cgc_Cpf, ref string TipoDesconto, ref bool ehPrimeiraCompra)
        {
            // Stays 0 when the server gives no reason, an unrecognised reason, or the call fails.
            decimal maiorDesconto = 0;

            try
            {
                ws.Method = "GET";
                ws.AcceptType = "application/json";
                var url = new StringBuilder(ws.Url);
                url.Append("desconto?");
                url.AppendFormat("cpf={0}", Cgc_Cpf);
                // The query carries both the document and the current branch code from
                // clsObjetos.intCdFilial.
                url.AppendFormat("&filial={0}", Objetos.clsObjetos.intCdFilial);

                var jsonRetorno = ws.CallWebService(url.ToString(), false);
                Desconto desconto = JsonConvert.DeserializeObject<Desconto>(jsonRetorno);

                // Reset only after the call and deserialization succeed; if an exception is thrown
                // earlier, the caller's ehPrimeiraCompra and TipoDesconto are left as they came
                // in.
                ehPrimeiraCompra = false;
                if (desconto != null)
                {
                    if (desconto.motivoDesconto != null)
                    {
                        // ToUpper makes the match ignore case, so "primeira_compra" matches too;
                        // any other text leaves the return at 0 and TipoDesconto untouched.
                        // Example: motivoDesconto "aniversario" sets TipoDesconto to "Desconto
                        // Aniversário", ehPrimeiraCompra to true and returns percDescAniversario.
                        if (desconto.motivoDesconto.ToUpper() == "PRIMEIRA_COMPRA")
                        {
                            TipoDesconto = "Desconto Primeira Compra";
                            ehPrimeiraCompra = true;
                            maiorDesconto = percDescPrimeiraCompra;
                        }
                        else if (desconto.motivoDesconto.ToUpper() == "ANIVERSARIO")
                        {
                            TipoDesconto = "Desconto Aniversário";
                            ehPrimeiraCompra = true;
                            maiorDesconto = percDescAniversario;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Basicos.clsFuncoes.LogSistema("Erro ao executar o método ObtemDescontoFinalDeVendaCliente \n" + ex.Message, false, false);
            }

            return maiorDesconto;
        }

        /// <summary>
        /// Obtém a lista de filipetas de um cliente
        /// </summary>
        /// <param name="Cgc_Cpf">CPF ou CNPJ do cliente</param>
        /// <returns>A lista de filipetas retornada pelo webservice, ou null caso não haja filipeta ou ocorra erro</returns>
        public List<Filipeta> ObtemFilipetaClientePdf(string Cgc_Cpf)
        {
            // Null covers both a missing list and a failure; an empty array from the server is
            // returned as an empty list, not null.
            List<Filipeta> filipeta = null;

            try
            {
                ws.Method = "GET";
                ws.AcceptType = "application/json";
                var url = new StringBuilder(ws.Url);
                url.Append("filipeta?");
                url.AppendFormat("cpf={0}", Cgc_Cpf);
                url.AppendFormat("&filial={0}", Objetos.clsObjetos.intCdFilial);

                var jsonRetorno = ws.CallWebService(url.ToString(), false);
                RetornoFilipeta filipetaRetorno = JsonConvert.DeserializeObject<RetornoFilipeta>(jsonRetorno);

                if (filipetaRetorno != null)
                {
                    if(filipetaRetorno.filipeta != null)
                        filipeta = filipetaRetorno.filipeta;
                }
            }
            catch (Exception ex)
            {
                Basicos.clsFuncoes.LogSistema("Erro ao executar o método ObtemFilipetaClientePdf. \n" + ex.Message, false, false);
            }

            return filipeta;
        }

        /// <summary>
        /// Obtém a lista de ofertas de um cliente
        /// </summary>
        /// <param name="Cgc_Cpf">CPF ou CNPJ do cliente</param>
        /// <returns>A lista de ofertas retornada pelo webservice, ou null caso ocorra erro</returns>
        public List<Oferta> ObtemListaDescontosCliente(string Cgc_Cpf)
        {
            List<Oferta> listaOfertas = null;
            try
            {
                ws.Method = "GET";
                ws.AcceptType = "application/json";
                var url = new StringBuilder(ws.Url);
                url.Append("filipetaSrc?");
                url.AppendFormat("cpf={0}", Cgc_Cpf);
                url.AppendFormat("&filial={0}", Objetos.clsObjetos.intCdFilial);

                var jsonRetorno = ws.CallWebService(url.ToString(), false);
                Ofertas ofertas = JsonConvert.DeserializeObject<Ofertas>(jsonRetorno);
                // The raw response is logged only after deserialization succeeds, so a body that
                // fails to parse reaches the catch without being logged.
                Basicos.clsFuncoes.LogSistema("JSON response = \n" + jsonRetorno, false, false);
                // If the response deserializes to null, reading ofertas throws, the catch logs it
                // and null is returned; an object without an ofertas key returns null with no
                // error.
                listaOfertas = ofertas.ofertas;
            }
            catch (Exception ex)
            {
                Basicos.clsFuncoes.LogSistema("Erro ao executar o método ObtemDescontoFinalDeVendaCliente \n" + ex.Message, false, false);
            }

            return listaOfertas;
        }

        /// <summary>
        /// Marca no servidor de fidelidade que o cliente efetuou a primeira compra
        /// </summary>
        /// <param name="Cgc_Cpf">CPF ou CNPJ do cliente</param>
        /// <param name="dataDaCompra">Data no formato dd/MM/yyyy HH:mm</param>
        /// <returns></returns>
        public bool ConfirmarPrimeiraCompra(string Cgc_Cpf, string dataDaCompra)
        {
            bool retorno = false;
            try
            {
                ws.Method = "POST";
                ws.ContentType = "application/json";
                ws.AcceptType = "application/json";

                var url = new StringBuilder(ws.Url);
                url.Append("desconto");
                // Clears any Params left on the shared client from earlier use before the body for
                // this POST is assigned.
                ws.Params.Clear();
                // The object assigned as the request body; dataDaCompra is passed through
                // unchanged, so its format is up to the caller.
                ws.jsonObject = new DescontoRetorno() { cpf = Cgc_Cpf, dataCompra = dataDaCompra, filial = Objetos.clsObjetos.intCdFilial };

                string ret = ws.CallWebService(url.ToString(), false);
                Basicos.clsFuncoes.LogSistema(string.Format("ConfirmarPrimeiraCompra - Retorno do Servidor BEM MAIS: {0}", ret), false, false);
                // True means only that CallWebService returned without throwing; the content of
                // ret is logged but not inspected.
                retorno = true;
            }
            catch (Exception ex)
            {
                Basicos.clsFuncoes.LogSistema("Erro ao executar o método ConfirmarPrimeiraCompra.\n" + ex.Message, false, false);
                //Returns false
            }
            return retorno;
        }

        #region JSON retorno Classes

        private class DescontoRetorno
        {
            public string cpf { get; set; }
            public string dataCompra { get; set; }
            public int filial { get; set; }
        }

        /// <summary>
        /// Mapped only so the response can be tested for null in ClientePossuiCadastroBemMais; all
        /// fields are strings.
        /// </summary>
        private class Cliente
        {
            public string Flg_sexo { get; set; }
            public string Flg_regulamento { get; set; }
            public string Flg_sms { get; set; }
            public string Des_sigla { get; set; }
            public string Des_bairro { get; set; }
            public string Des_endereco { get; set; }
            public string Data_ultima_alteracao { get; set; }
            public string Flg_conc_mont_desc { get; set; }
            public string IDDoAlterador { get; set; }
            public string cpf { get; set; }
            public string Cod_empresa { get; set; }
            public string Flg_conc_desc { get; set; }
            public string Cod_cliente { get; set; }
            public string Flg_est_civil { get; set; }
            public string Num_cep { get; set; }
            public string Numero { get; set; }
            public string Dta_nascimento { get; set; }
            public string Data_cadastro { get; set; }
            public string Flg_email { get; set; }
            public string Ativo { get; set; }
            public string Compl_endereco { get; set; }
            public string Des_email { get; set; }
            public string Senha { get; set; }
            public string Des_cliente { get; set; }
            public string Des_cidade { get; set; }
            public string Dt_ult_desc { get; set; }
            public string Num_cgc { get; set; }
            public string Num_fone { get; set; }
            public string Num_celular { get; set; }
        }

        /// <summary>
        /// Of these fields only motivoDesconto is read, in ObtemDescontoFinalDeVendaCliente.
        /// </summary>
        private class Desconto
        {
            public string motivoDesconto { get; set; }
            public string dataNascimento { get; set; }
            public string cpf { get; set; }
            public string nome { get; set; }
        }

        public class Filipeta
        {
            public string id { get; set; }
            public string pdfBase64 { get; set; }
            public string naoImprimir { get; set; }

            /// <summary>
            /// Decodes pdfBase64 on every access and returns a new array each time;
            /// Convert.FromBase64String throws if pdfBase64 is null or not valid Base64.
            /// </summary>
            public byte[] PdfProdutos => Convert.FromBase64String(pdfBase64);
        }

        private class RetornoFilipeta
        {
            /// <summary>
            /// A public field rather than a property; Newtonsoft fills public fields as well, so
            /// the "filipeta" JSON array lands here.
            /// </summary>
            public List<Filipeta> filipeta;
            private string _cpf;
            public string cpf
            {
                get
                {
                    return _cpf;
                }
                set
                {
                    _cpf = value;
                }
            }

        }

        public class Ofertas
        {
            public List<Oferta> ofertas { get; set; }
        }

        /// <summary>
        /// Public because ObtemListaDescontosCliente hands List&lt;Oferta&gt; to callers;
        /// valorUnitario and txDesconto stay strings, so any arithmetic needs parsing by the
        /// caller.
        /// </summary>
        public class Oferta
        {
            public string nivelOferta { get; set; }
            public string valorUnitario { get; set; }
            public string txDesconto { get; set; }
            public string codItemOferta { get; set; }
            public string codCategoria { get; set; }
        }
 
        #endregion
    }
}
