using System;
using System.Collections.Generic;
using System.Linq;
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
    /// Propz: descontos por item para o cliente identificado (CPF/CNPJ) e confirmação dos
    /// descontos usados na venda finalizada.
    /// </summary>
    public class ApiPropz
    {
        private readonly clsDBConexao _conexao;

        public string sCgcCpf { get; set; } = string.Empty;

        public bool estaLiberadoParaFilial
        {
            // Reads a global parameter, so every branch using the same parameters gets the same
            // answer.
            get { return clsParametros.PROPZ_HABILITADO; }
        }

        public ApiPropz(clsDBConexao CN)
        {
            _conexao = CN;
        }

        private WebServiceUtils NovaChamada(object corpo)
        {
            return new WebServiceUtils(clsParametros.PROPZ_URL.TrimEnd('/'), clsParametros.PROPZ_TOKEN)
            {
                Method = "POST",
                AcceptType = "application/json",
                jsonObject = corpo
            };
        }

        private static object ItemEnvio(PDV_VD_IT it)
        {
            return new
            {
                item = it.cd_it,
                codigo = it.cd_prod.ToString(),
                ean = it.cd_barras,
                quantidade = it.qt_it,
                valorUnitario = it.vlr_it,
                desconto = it.vlr_desc_it,
                descontoPropz = it.tipo_desconto == enumTipoDesconto.TipoDescontoApiPropz.GetHashCode()
            };
        }

        /// <summary>
        /// Aplica aos itens o desconto Propz quando maior que o desconto que o item já tem.
        /// </summary>
        public void BuscaDescontosItens(long cdVenda, PDV_VD DadosVenda, ref List<PDV_VD_IT> ItensVenda)
        {
            // Without the parameter enabled or a customer document, no request is made and the
            // items are left as they are.
            if (!estaLiberadoParaFilial || string.IsNullOrEmpty(sCgcCpf))
                return;

            try
            {
                WebServiceUtils ws = NovaChamada(new
                {
                    documento = sCgcCpf,
                    loja = DadosVenda.cd_filial,
                    venda = cdVenda,
                    itens = ItensVenda.Select(ItemEnvio)
                });

                // A response with no "itens" array applies nothing.
                JObject retorno = JObject.Parse(ws.CallWebService(ws.Url + "/descontos", false));
                Venda venda = new Venda(_conexao);

                foreach (JToken desconto in retorno["itens"] ?? new JArray())
                {
                    int cdIt = desconto.Value<int>("item");
                    double valor = desconto.Value<double?>("desconto") ?? 0;

                    for (int i = 0; i < ItensVenda.Count; i++)
                    {
                        PDV_VD_IT it = ItensVenda[i];
                        // Only the item with the same cd_it is updated, and only when the Propz
                        // value is larger than its current discount. Every item sharing that cd_it
                        // gets the discount.
                        if (it.cd_it != cdIt || valor <= it.vlr_desc_it)
                            continue;

                        // Percent of the gross item value, rounded to two places: a discount of 3
                        // on 2 × 10 gives 15.00.
                        double perc = Math.Round(valor / (it.qt_it * it.vlr_it) * 100, 2);
                        venda.AtualizaDescontoDoItem(ref it, it.qt_it, it.vl_desc_oferta, it.vlr_it, perc, valor,
                            enumTipoDesconto.TipoDescontoApiPropz.GetHashCode(), 0);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed. Items updated before the failure keep their new
                // discount.
                clsFuncoes.LogSistema("Erro Propz BuscaDescontosItens: " + ex.Message, false, false);
            }
        }

        /// <summary>
        /// Envia a venda finalizada, marcando os itens com desconto Propz; false quando o serviço recusa.
        /// </summary>
        public bool ConfirmaDescontosItensVenda(long cdVenda)
        {
            try
            {
                List<PDV_VD_IT> itens = new Venda(_conexao).ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial, cdVenda);

                WebServiceUtils ws = NovaChamada(new
                {
                    documento = sCgcCpf,
                    loja = clsObjetos.intCdFilial,
                    venda = cdVenda,
                    itens = itens.Select(ItemEnvio)
                });

                // The response body is not read, so only an exception makes this return false.
                ws.CallWebService(ws.Url + "/confirmacao", false);
                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro Propz ConfirmaDescontosItensVenda: " + ex.Message, false, false);
                return false;
            }
        }
    }
}
