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
    /// Cresce Vendas: desconto por item na pré-venda do cliente (CPF) e envio da venda finalizada,
    /// que devolve o saldo e os pontos do cliente.
    /// </summary>
    public class ApiCresceVendas
    {
        private readonly clsDBConexao _conexao;

        public string cpfCliente { get; set; } = string.Empty;
        public bool utilizaDescCresceVendas { get; set; } = false;
        public string NomeCliente { get; private set; } = string.Empty;
        public double Balance { get; private set; }
        public double Pontos { get; private set; }
        public double TotalBalance { get; private set; }
        public double TotalPontos { get; private set; }

        public ApiCresceVendas(clsDBConexao CN)
        {
            _conexao = CN;
        }

        private WebServiceUtils NovaChamada(object corpo)
        {
            // TrimEnd stops a configured trailing slash from doubling when "/pre-venda" or
            // "/venda" is appended.
            return new WebServiceUtils(clsParametros.CRESCE_VENDAS_URL.TrimEnd('/'), clsParametros.CRESCE_VENDAS_TOKEN)
            {
                Method = "POST",
                AcceptType = "application/json",
                jsonObject = corpo
            };
        }

        /// <summary>
        /// Consulta o desconto do item para o cliente; true quando o serviço respondeu.
        /// </summary>
        public bool IniciaPreVendas(ref PDV_VD_IT produtoVenda, ref double descontoCalculado, ref PDV_VD dadosVenda)
        {
            try
            {
                WebServiceUtils ws = NovaChamada(new
                {
                    cpf = cpfCliente,
                    loja = dadosVenda.cd_filial,
                    venda = dadosVenda.cd_vd,
                    item = new
                    {
                        codigo = produtoVenda.cd_prod.ToString(),
                        ean = produtoVenda.cd_barras,
                        quantidade = produtoVenda.qt_it,
                        valorUnitario = produtoVenda.vlr_it
                    }
                });

                // On any exception the method returns false and descontoCalculado keeps the
                // caller's value.
                JObject retorno = JObject.Parse(ws.CallWebService(ws.Url + "/pre-venda", false));
                // A response without "desconto" still counts as answered, with a discount of 0.
                descontoCalculado = retorno.Value<double?>("desconto") ?? 0;
                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro Cresce Vendas IniciaPreVendas: " + ex.Message, false, false);
                return false;
            }
        }

        /// <summary>
        /// Envia a venda finalizada e guarda o saldo e os pontos devolvidos.
        /// </summary>
        public bool FinalizaVendas(long cdVenda)
        {
            try
            {
                // Items are read back from the database, so the discounts already saved for the
                // sale are what is sent.
                List<PDV_VD_IT> itens = new Venda(_conexao).ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial, cdVenda);

                WebServiceUtils ws = NovaChamada(new
                {
                    cpf = cpfCliente,
                    loja = clsObjetos.intCdFilial,
                    venda = cdVenda,
                    itens = itens.Select(it => new
                    {
                        codigo = it.cd_prod.ToString(),
                        ean = it.cd_barras,
                        quantidade = it.qt_it,
                        valorUnitario = it.vlr_it,
                        desconto = it.vlr_desc_it
                    }),
                    total = itens.Sum(it => it.vlr_liq_it)
                });

                JObject retorno = JObject.Parse(ws.CallWebService(ws.Url + "/venda", false));
                // Fields missing from the response become "" or 0. If the call fails, the
                // properties keep the values from the previous sale.
                NomeCliente = retorno.Value<string>("nomeCliente") ?? string.Empty;
                Balance = retorno.Value<double?>("saldo") ?? 0;
                Pontos = retorno.Value<double?>("pontos") ?? 0;
                TotalBalance = retorno.Value<double?>("saldoTotal") ?? 0;
                TotalPontos = retorno.Value<double?>("pontosTotal") ?? 0;
                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro Cresce Vendas FinalizaVendas: " + ex.Message, false, false);
                return false;
            }
        }
    }
}
