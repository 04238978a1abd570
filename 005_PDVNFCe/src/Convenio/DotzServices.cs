using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using PDVNFCe.WS;
using PDVNFCe.ClassesBD;
using PDVNFCe.Conexao;
using PDVNFCe.Objetos;
using PDVNFCe.Basicos;
using PDVNFCe.PersistenciaDB;

namespace PDVNFCe.Convenio
{
    /// <summary>
    /// Dotz (DOTZ_URL / DOTZ_TOKEN): envia a venda finalizada do cliente identificado (CPF ou cartão em
    /// clsObjetos.strCartaoDotz) e consulta o saldo de pontos.
    /// </summary>
    public class DotzServices
    {
        private readonly clsDBConexao _conexao;

        public DotzServices(clsDBConexao CN)
        {
            _conexao = CN;
        }

        public bool IsDotzHabilitado
        {
            // Both conditions are required: Dotz must be the chosen loyalty integration and the
            // URL must not be blank.
            get { return clsParametros.TP_INTEGRACAO_FIDEL == enumTpIntegracaoFidel.Dotz && clsParametros.DOTZ_URL.Trim().Length > 0; }
        }

        private WebServiceUtils NovaChamada(string strMetodo, object corpo)
        {
            // TrimEnd stops a configured trailing slash from doubling when a path is appended.
            return new WebServiceUtils(clsParametros.DOTZ_URL.TrimEnd('/'), clsParametros.DOTZ_TOKEN)
            {
                Method = strMetodo,
                AcceptType = "application/json",
                jsonObject = corpo
            };
        }

        /// <summary>
        /// Pontua a venda; true quando o serviço aceitou. Sem cliente identificado nada é enviado.
        /// </summary>
        public bool PostCompra(PDV_VD vdFinaliz)
        {
            // This method checks for an identified customer but does not check IsDotzHabilitado.
            if (string.IsNullOrEmpty(clsObjetos.strCartaoDotz))
                return false;

            try
            {
                DotzVendaParams venda = new DotzVendaParams
                {
                    purchaseOrder = vdFinaliz.cd_vd,
                    deviceCode = vdFinaliz.cd_cx,
                    employeeIdentification = vdFinaliz.cd_usu.ToString(),
                    locator = vdFinaliz.cd_filial + "-" + vdFinaliz.cd_cx + "-" + vdFinaliz.cd_vd,
                    purchaseDate = vdFinaliz.dt_vd,
                    purchaseValue = vdFinaliz.vlr_liq_vd,
                    shopperIdentification = clsObjetos.strCartaoDotz,
                    storeCode = clsFuncoes.LimpaNumeros(clsObjetos.Filial.cgc),
                    calculatePoints = true,
                    items = new Venda(_conexao).ObtenhaListaDeItensDaVenda(vdFinaliz.cd_emp, vdFinaliz.cd_filial, vdFinaliz.cd_vd)
                        .Select(it => new DotzVendaItemsParams
                        {
                            sku = it.cd_prod.ToString(),
                            ean = it.cd_barras,
                            quantity = it.qt_it,
                            unitPrice = it.vlr_it,
                            itemPrice = it.vlr_liq_it,
                            discount = it.vlr_desc_it
                        }).ToList()
                };

                WebServiceUtils ws = NovaChamada("POST", venda);
                string strRetorno = ws.CallWebService(ws.Url + "/purchases", true);
                DotzVendaResult resultado = JsonConvert.DeserializeObject<DotzVendaResult>(strRetorno);

                // A body without transactionId is treated as a refusal, and the same body is read
                // again as an error. If that also yields nothing, the raw body is logged.
                if (resultado == null || string.IsNullOrEmpty(resultado.transactionId))
                {
                    DotzErroResult erro = JsonConvert.DeserializeObject<DotzErroResult>(strRetorno);
                    clsFuncoes.LogSistema("Dotz PostCompra recusada: " + (erro == null ? strRetorno : erro.code + " " + erro.message));
                    return false;
                }

                clsFuncoes.LogSistema("Dotz PostCompra venda " + vdFinaliz.cd_vd + ": " + resultado.totalPoints + " pontos, transação " + resultado.transactionId);
                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro Dotz PostCompra: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Mostra ao operador o saldo de pontos do cliente identificado.
        /// </summary>
        public void ConsultarSaldoPontos()
        {
            if (!IsDotzHabilitado)
                return;

            if (string.IsNullOrEmpty(clsObjetos.strCartaoDotz))
            {
                clsFuncoes.Advertencia("Informe o CPF ou o cartão Dotz do cliente.");
                return;
            }

            try
            {
                WebServiceUtils ws = NovaChamada("GET", null);
                // The card or CPF is escaped so it stays a single path segment. A missing "points"
                // field is shown as 0.
                JObject retorno = JObject.Parse(ws.CallWebService(ws.Url + "/members/" + Uri.EscapeDataString(clsObjetos.strCartaoDotz) + "/balance", false));
                clsFuncoes.Informacao("Saldo Dotz: " + (retorno.Value<long?>("points") ?? 0) + " pontos.");
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro Dotz ConsultarSaldoPontos: " + ex.Message);
                clsFuncoes.Advertencia("Não foi possível consultar o saldo Dotz.");
            }
        }
    }
}
