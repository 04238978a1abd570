using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.ConcentradorPBM.NovoConcentradorPBM.DTO;
using PDVNFCe.Objetos;
using PDVNFCe.WS;

namespace PDVNFCe.ConcentradorPBM.NovoConcentradorPBM
{
    /// <summary>
    /// Cliente do concentrador de PBMs (versão 2): confirma ou cancela as pré-autorizações da venda
    /// guardadas em ListaPbmItem. Uma resposta com erro vira exceção com a mensagem do concentrador.
    /// </summary>
    public class NewConcentradorPBM
    {
        /// <summary>
        /// Read once when the object is built. A later change to CONCENTRADOR_PBM_IP is not seen by
        /// an existing instance.
        /// </summary>
        public string UrlConcentrador = "http://" + clsParametros.CONCENTRADOR_PBM_IP;

        public ConfirmarVendaRetorno ConfirmarVendaPBM(PDV_VD vd)
        {
            ConfirmarVenda requisicao = new ConfirmarVenda
            {
                DadosGerais = DadosGerais(),
                DadosFarmacia = DadosFarmacia(),
                DadosCliente = DadosCliente(vd),
                Autorizacao = PreAutorizacoes().Select(p => new Autorizacao { preAutorizacao = p.pre_autorizacao, numeroSessao = p.numero_sessao, tipoPbm = p.tipo_pbm.ToString() }).ToList()
            };
            // Envia throws on an error response, so the log line below is reached only after the
            // concentrator accepted the sale.
            ConfirmarVendaRetorno retorno = Envia<ConfirmarVendaRetorno>("/pbm/venda/confirmar", requisicao);
            clsFuncoes.LogSistema("Venda " + vd.cd_vd + " confirmada no concentrador PBM.", false, false);
            return retorno;
        }

        public PreAutorizacaoCancelarRetorno CancelarVendaPBM(PDV_VD vd)
        {
            CancelarPreAutorizacao requisicao = new CancelarPreAutorizacao
            {
                DadosFarmacia = DadosFarmacia(),
                DadosCliente = DadosCliente(vd),
                PreAutorizacao = PreAutorizacoes().Select(p => new PreAutorizacao { preAutorizacao = p.pre_autorizacao, numeroSessao = p.numero_sessao, tipoPbm = p.tipo_pbm.ToString() }).ToList()
            };
            return Envia<PreAutorizacaoCancelarRetorno>("/pbm/preautorizacao/cancelar", requisicao);
        }

        /// <summary>
        /// Several items can share one pre-authorization. Only the first item of each is kept, so
        /// each pre-authorization is sent once. A null list gives an empty list.
        /// </summary>
        private static List<PbmItem> PreAutorizacoes()
        {
            return (ListaPbmItem.PbmItem ?? new List<PbmItem>()).GroupBy(p => p.pre_autorizacao).Select(g => g.First()).ToList();
        }

        private static DadosGerais DadosGerais()
        {
            return new DadosGerais
            {
                canalSolicitacao = ECanalSolicitacao.PDV_ORCAMENTO.ToString(),
                dataHoraEnvio = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"),
                identificacaoTerminal = "PDV" + clsObjetos.intNrCaixa.ToString().PadLeft(5, '0'),
                softwareSolicitacao = "PDVNFCe " + clsObjetos.strVersaoPDV
            };
        }

        private static DadosFarmacia DadosFarmacia()
        {
            // A missing branch record sends an empty CNPJ instead of throwing.
            return new DadosFarmacia { cnpj = clsFuncoes.LimpaNumeros(clsObjetos.Filial?.cgc ?? ""), codigoLoja = clsObjetos.intCdFilial };
        }

        private static DadosCliente DadosCliente(PDV_VD vd)
        {
            // The CPF captured with the PBM items wins; the sale's cgc_cpf is used only when it is
            // empty.
            string cpf = string.IsNullOrEmpty(PbmItem.cpf_cliente) ? vd.cgc_cpf : PbmItem.cpf_cliente;
            return new DadosCliente { consultarPor = "CPF", cpfCartao = clsFuncoes.LimpaNumeros(cpf ?? ""), cartao = PbmItem.nr_cartao_cli };
        }

        private T Envia<T>(string endpoint, object requisicao) where T : class
        {
            WebServiceUtils ws = new WebServiceUtils(UrlConcentrador, string.Empty);
            ws.Method = "POST";
            ws.ContentType = "application/json";
            ws.AcceptType = "application/json";
            ws.jsonObject = requisicao;

            // The full URL is passed here, and the base given to the constructor is the same
            // address without the endpoint.
            T retorno = JsonConvert.DeserializeObject<T>(ws.CallRest(UrlConcentrador + endpoint));
            PbmResponse resposta = retorno as PbmResponse;
            // The erro flag is only checked when T derives from PbmResponse. For any other T, only
            // a null body counts as a failure.
            if (retorno == null || (resposta != null && resposta.erro))
                throw new Exception("Concentrador PBM: " + (retorno == null ? "sem resposta" : resposta.mensagem));
            return retorno;
        }
    }
}
