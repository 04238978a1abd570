/*
 * Checks the license against a REST server and applies local rules when that check fails.
 * ConsultarDados calls CapturaRetornoLicenseServer, which POSTs to
 * {host}/licenca/validar/cnpj/{digits of the branch CNPJ}, and maps the reply into
 * DadosLicenseServer. RealizarDesbloqueioConfianca does the same against /licenca/desbloquear/. On
 * success it sets the shared clsObjetos.LicenseServer.Status to Liberado. ValidarErro reads that
 * shared status and, for error states, uses a record kept in SQLite to grant a 30-day grace period
 * before a total block. The nested types give the JSON reply shapes and the status codes.
 */
using Newtonsoft.Json;
using PDVNFCe.Basicos;
using PDVNFCe.Conexao;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.WS;
using System;

namespace PDVNFCe.Integracoes.LicenseServer
{
    public class LicenseServer
    {
        #region Validação API
        /// <summary>
        /// Never throws. Any failure, whether the helper returns false or something here throws,
        /// comes back as ErroSrvTelevendas with a fixed title and message, and the details go in
        /// ErroDetalhe.
        /// </summary>
        public DadosLicenseServer ConsultarDados()
        {
            try
            {
                string erro = "";
                var retornoDados = new DadosLicenseServer();

                RetornoLicenseServer retornoValidaLicenseServer = new RetornoLicenseServer();                
                // Sends a POST with no body. An empty URL parameter counts as success here with
                // Status Liberado, and then Mensagem and Titulo stay null.
                if (CapturaRetornoLicenseServer(null, "POST", ref retornoValidaLicenseServer, ref erro))
                {                    
                    // AdminUsuario is set only for the two total-block states. It is true when
                    // MovimentoCaixa.lngCdUsu equals 1; in every other case it stays false.
                    if (retornoValidaLicenseServer.Status == enumStatusLicenseServer.Bloqueio_Total ||
                        retornoValidaLicenseServer.Status == enumStatusLicenseServer.Bloqueio_Total_Contrato)
                    {
                        var Usuario = new Usuario(clsObjetos.CN);
                        retornoDados.AdminUsuario = (PersistenciaDB.MovimentoCaixa.lngCdUsu == 1);
                    }
                    retornoDados.Status = retornoValidaLicenseServer.Status;
                    retornoDados.Mensagem = retornoValidaLicenseServer.Mensagem;
                    retornoDados.Titulo = retornoValidaLicenseServer.Titulo;
                }
                else
                {
                    retornoDados.Status = enumStatusLicenseServer.ErroSrvTelevendas;
                    retornoDados.Mensagem = "Não foi possível validar a licença Beltaro Ixledor.\nVerifique se o servidor do televendas está atualizado e configurado.";
                    retornoDados.Titulo = "ERRO NA VALIDAÇÃO DA LICENÇA";
                }
                // On success, erro holds the raw reply text. After an exception inside the helper,
                // it holds that exception's message and stack trace.
                retornoDados.ErroDetalhe = erro;
                return retornoDados;
            }
            catch (Exception ex)
            {
                DadosLicenseServer retorno = new DadosLicenseServer();
                retorno.Status = enumStatusLicenseServer.ErroSrvTelevendas;
                retorno.Mensagem = "Não foi possível validar a licença Beltaro Ixledor.\nVerifique se o servidor do televendas está atualizado e configurado.";
                retorno.Titulo = "ERRO NA VALIDAÇÃO DA LICENÇA";
                retorno.ErroDetalhe = ex.Message + Environment.NewLine + ex.StackTrace;
                return retorno;
            }
        }

        /// <summary>
        /// Returns true and marks the shared status Liberado in two cases: when the reply's tipo is
        /// "LIBERACAO" in any letter case, or when its message says the customer has no block.
        /// Otherwise it informs the user and returns false. A reply with no tipo throws on ToUpper
        /// and ends in the catch with the generic support message.
        /// </summary>
        public bool RealizarDesbloqueioConfianca()
        {
            try
            { 
                RetornoDesbloqueioConfiancaLicenseServer retornoValidaLicenseServer = new RetornoDesbloqueioConfiancaLicenseServer();
                if (CapturaRetornoDesbloqueioConfiancaLicenseServer(null, "POST", ref retornoValidaLicenseServer))
                {
                    if (retornoValidaLicenseServer.Tipo.ToUpper() == "LIBERACAO")
                    {
                        clsObjetos.LicenseServer.Status = enumStatusLicenseServer.Liberado;
                        clsFuncoes.Informacao("Desbloqueio de Confiança realizado com sucesso.");
                        return true;
                    }
                    else if (retornoValidaLicenseServer.Mensagem != null)
                    {
                        // The text is compared after uppercasing, so the server's letter case does
                        // not matter.
                        if (retornoValidaLicenseServer.Mensagem.ToUpper().Contains("CLIENTE NÃO POSSUI BLOQUEIO"))
                        {
                            clsObjetos.LicenseServer.Status = enumStatusLicenseServer.Liberado;
                            clsFuncoes.Informacao("Desbloqueio de Confiança realizado com sucesso.");
                            return true;
                        }
                    }
                    // This is reached by every other reply. A null message just leaves the fixed
                    // prefix.
                    clsFuncoes.Informacao("Não foi possível realizar Desbloqueio de Confiança.\n" + retornoValidaLicenseServer.Mensagem);
                    return false;
                }
                else
                {
                    clsFuncoes.Informacao("Não foi possível realizar Desbloqueio de Confiança.\nEntre em contato com o suporte do Beltaro IXLEDOR.");
                    return false;
                }
            }            
            catch (Exception)
            {
                clsFuncoes.Informacao("Não foi possível realizar Desbloqueio de Confiança.\nEntre em contato com o suporte do Beltaro IXLEDOR.");
                return false;
            }
        }

        /// <summary>
        /// Acts on the status already held in clsObjetos.LicenseServer, so that value must be set
        /// before the call.
        /// </summary>
        public void ValidarErro()
        {
            try
            {
                if (clsObjetos.LicenseServer.Status == enumStatusLicenseServer.Erro ||
                    clsObjetos.LicenseServer.Status == enumStatusLicenseServer.ErroSrvTelevendas)
                {
                    //Verifica se ja veio com bloequio do erro anterior
                    string dataSalva = ConexaoSqLite.GetLicenseServerErro();
                    // With a stored date D, the check compares today against D + 30 days. On D +
                    // 30 the sale is still allowed with an error; from D + 31 on, the license is
                    // blocked in full.
                    if (dataSalva.IsDate())
                    {
                        //30 dias de inativdade da validacao no servidor
                        if (DateTime.Now.Date > dataSalva.ToDate().AddDays(30))
                        {                            
                            clsObjetos.LicenseServer.Status = enumStatusLicenseServer.Bloqueio_Total;
                            clsObjetos.LicenseServer.Titulo = "LICENÇA BLOQUEADA";
                            clsObjetos.LicenseServer.Mensagem = "Sistema sem comunicação com serviço a 30 dias. Contate o suporte do Beltaro Ixledor.";
                        }
                        else
                        {
                            clsObjetos.LicenseServer.Status = enumStatusLicenseServer.LiberadoComErro;
                        }
                    }
                    else
                    {
                        // When no readable date is stored, AddLicenseServerErro is called and the
                        // status becomes LiberadoComErro. Later error runs compare against
                        // whatever GetLicenseServerErro then returns.
                        ConexaoSqLite.AddLicenseServerErro();
                        clsObjetos.LicenseServer.Status = enumStatusLicenseServer.LiberadoComErro;
                    }
                }
                else
                {
                    // Any non-error status clears the stored record, so the 30-day count restarts
                    // at the next failure.
                    ConexaoSqLite.DeleteLicenseServer();
                }
            }
            catch (Exception)
            {
                // A failure in this check itself never blocks; it falls back to LiberadoComErro.
                clsObjetos.LicenseServer.Status = enumStatusLicenseServer.LiberadoComErro;
            }
        }
        #endregion

        #region Base
        /// <summary>
        /// The URL comes from the company-level parameter URL_API_REST_NFSERVER.
        /// </summary>
        public string RetornaUrlLicenseServer()
        {
            return clsParametros.URL_API_REST_NFSERVER;
        }

        /// <summary>
        /// Unlike the validation call, a missing URL here is reported to the user and returns
        /// false. This call also waits 10000 on timeOut instead of 5000.
        /// </summary>
        public bool CapturaRetornoDesbloqueioConfiancaLicenseServer(object jsonEnvio, string metodoConsulta, ref RetornoDesbloqueioConfiancaLicenseServer respostaJson)
        {
            try
            {
                string UrlLicenseServer = RetornaUrlLicenseServer();
                if (string.IsNullOrEmpty(UrlLicenseServer))
                {
                    clsFuncoes.Informacao("Parâmetro a nível de empresa URL_API_REST_NFSERVER não está configurado.");
                    respostaJson = null;
                    return false;
                }

                string url = UrlLicenseServer?.Trim();
                string urlCompleta = string.Empty;

                if (!string.IsNullOrEmpty(url))
                {
                    // 3. Se não começar com http, adiciona o prefixo
                    if (!url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) &&
                        !url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                    {
                        url = $"http://{url}";
                    }

                    // 4. Remove barra final se houver para evitar duplicidade (ex: .com:5001//api)
                    url = url.TrimEnd('/');

                    // 5. Monta a URL final concatenando o path da API
                    // Assume que a configuração salva apenas o Host/Porta (ex: http://servidor:5001)
                    urlCompleta = $"{url}/licenca/desbloquear/cnpj/{clsFuncoes.LimpaNumeros(clsObjetos.Filial.cgc)}";
                } 

                // Clears the headers and sets JSON content and accept types on each new helper
                // before the call.
                WebServiceUtils webServiceUtils = new WebServiceUtils(urlCompleta, string.Empty);
                webServiceUtils.Headers.Clear();
                webServiceUtils.ContentType = "application/json; charset=utf-8";
                webServiceUtils.AcceptType = "application/json; charset=utf-8";
                webServiceUtils.Method = metodoConsulta;
                webServiceUtils.jsonObject = jsonEnvio;
                webServiceUtils.timeOut = 10000;
                string retorno = webServiceUtils.CallRest(urlCompleta);
                // Any non-empty reply is deserialized and counts as success, whatever it contains.
                // An empty reply gives null and false.
                if (!string.IsNullOrEmpty(retorno))
                {
                    respostaJson = JsonConvert.DeserializeObject<RetornoDesbloqueioConfiancaLicenseServer>(retorno);
                    return true;
                }
                respostaJson = null;
                return false;
            }
            catch (Exception)
            {
                respostaJson = null;
                return false;
            }
        }

        /// <summary>
        /// A missing URL counts as licensed: it sets Liberado on the object passed in and returns
        /// true. That write needs a non-null respostaJson, which ConsultarDados supplies by passing
        /// a new instance.
        /// </summary>
        public bool CapturaRetornoLicenseServer(object jsonEnvio, string metodoConsulta, ref RetornoLicenseServer respostaJson, ref string ErroDetalhe)
        {
            try
            {
                string UrlLicenseServer = RetornaUrlLicenseServer();
                if (string.IsNullOrEmpty(UrlLicenseServer))
                {
                    respostaJson.Status = enumStatusLicenseServer.Liberado;
                    return true;
                }

                string url = UrlLicenseServer?.Trim();
                string urlCompleta = string.Empty;

                if (!string.IsNullOrEmpty(url))
                {                  
                    // 3. Se não começar com http, adiciona o prefixo
                    if (!url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) &&
                        !url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                    {
                        url = $"http://{url}";
                    }

                    // 4. Remove barra final se houver para evitar duplicidade (ex: .com:5001//api)
                    url = url.TrimEnd('/');

                    // 5. Monta a URL final concatenando o path da API
                    // Assume que a configuração salva apenas o Host/Porta (ex: http://servidor:5001)
                    urlCompleta = $"{url}/licenca/validar/cnpj/{clsFuncoes.LimpaNumeros(clsObjetos.Filial.cgc)}";
                }

                WebServiceUtils webServiceUtils = new WebServiceUtils(urlCompleta, string.Empty);
                webServiceUtils.Headers.Clear();
                webServiceUtils.ContentType = "application/json; charset=utf-8";
                webServiceUtils.AcceptType = "application/json; charset=utf-8";
                webServiceUtils.Method = metodoConsulta;
                webServiceUtils.jsonObject = jsonEnvio;
                webServiceUtils.timeOut = 5000;
                string retorno = webServiceUtils.CallRest(urlCompleta);
                if (!string.IsNullOrEmpty(retorno))
                {                    
                    // The raw reply is copied into ErroDetalhe even on success, so callers see it
                    // as detail text.
                    ErroDetalhe = retorno;
                    respostaJson = JsonConvert.DeserializeObject<RetornoLicenseServer>(retorno);
                    return true;
                }
                respostaJson = null;
                return false;
            }
            catch (Exception ex)
            {
                // Appends to any detail text the caller passed in rather than replacing it.
                ErroDetalhe = ErroDetalhe + ex.Message + Environment.NewLine + ex.StackTrace;
                respostaJson = null;
                return false;
            }
        }
        #endregion

        #region Classes
        /// <summary>
        /// The shape of the validation reply. Newtonsoft maps the "status" key onto the enum, by
        /// number or by member name.
        /// </summary>
        public class RetornoLicenseServer
        {
            [JsonProperty("status")]
            public enumStatusLicenseServer Status { get; set; }
            [JsonProperty("mensagem")]
            public string Mensagem { get; set; }
            [JsonProperty("titulo")]
            public string Titulo { get; set; }
        }

        /// <summary>
        /// The shape of the unlock reply. This class reads only Tipo and Mensagem.
        /// </summary>
        public class RetornoDesbloqueioConfiancaLicenseServer
        {
            [JsonProperty("tipo")]
            public string Tipo { get; set; }
            [JsonProperty("codigo")]
            public string Codigo { get; set; }
            [JsonProperty("mensagem")]
            public string Mensagem { get; set; }
        }

        /// <summary>
        /// The result of ConsultarDados. AdminUsuario is filled only for the total-block states.
        /// </summary>
        public class DadosLicenseServer
        {
            public enumStatusLicenseServer Status { get; set; }
            public string Mensagem { get; set; }
            public string Titulo { get; set; }
            public bool AdminUsuario { get; set; }
            public string ErroDetalhe { get; set; }
            
        }

        /// <summary>
        /// The numbers matter because a numeric JSON status maps straight to them, so renumbering
        /// changes how replies are read. ErroSrvTelevendas and LiberadoComErro are also assigned
        /// locally by this class.
        /// </summary>
        public enum enumStatusLicenseServer
        {
            Liberado = 1,
            Liberado_Aviso = 2,
            Bloqueio_Parcial = 3,
            Bloqueio_Total = 4,
            Bloqueio_Total_Contrato = 5,
            Erro = 6,
            ErroSrvTelevendas = 7,
            LiberadoComErro = 8,
        }
        #endregion
    }
}
