using System.Security;
using System.Text;

namespace PDVNFCe
{
    /// <summary>
    /// Builds the command files of the SEFAZ-CE Integrador Fiscal (written to the MFE input
    /// folder): the MF-e sale, cancellation and session query, and the card payments of the
    /// payment validator (VFP-e). The Identificador is the number the answer comes back under.
    /// </summary>
    public class ControleXML
    {
        public string EnviarVenda(string identificador, string numeroSessao, string codigoAtivacao, string dadosVenda)
        {
            return Montar(identificador, "MF-e", "EnviarDadosVenda", "numeroSessao", numeroSessao, "codigoDeAtivacao", codigoAtivacao,
                "dadosVenda", dadosVenda, "nrDocumento", identificador);
        }

        public string EnviarVendaContingencia(string identificador, string numeroSessao, string codigoAtivacao, string dadosVendaBase64,
            string chave, string dataHoraEmissao, string valorTotal, bool producao)
        {
            return Montar(identificador, "MF-e", "EnviarDadosVendaContingencia", "numeroSessao", numeroSessao, "codigoDeAtivacao", codigoAtivacao,
                "dadosVenda", dadosVendaBase64, "chave", chave, "dataHoraEmissao", dataHoraEmissao, "valorTotal", valorTotal, "ambiente", producao ? "1" : "2");
        }

        /// <param name="dados">identificador, código de ativação, chave (dígitos), chave do CF-e, CNPJ da software house, signAC, número do caixa</param>
        public string CancelamentoUltimaVendaXml(string[] dados)
        {
            string cancelamento = "<CFeCanc><infCFe chCanc=\"CFe" + dados[2] + "\"><dEmi/><hEmi/><ide><CNPJ>" + dados[4] + "</CNPJ><signAC>" + dados[5]
                + "</signAC><numeroCaixa>" + dados[6] + "</numeroCaixa></ide><emit/><dest/><total/><infAdic/></infCFe></CFeCanc>";
            return Montar(dados[0], "MF-e", "CancelarUltimaVenda", "numeroSessao", dados[0], "codigoDeAtivacao", dados[1],
                "chave", dados[3], "dadosCancelamento", cancelamento);
        }

        public string CancelamentoUltimaVendaContingencia(string identificador, string numeroSessao, string codigoAtivacao, string dadosBase64,
            string chave, string dataHoraEmissao, string valorTotal, bool producao)
        {
            return Montar(identificador, "MF-e", "CancelarUltimaVendaContingencia", "numeroSessao", numeroSessao, "codigoDeAtivacao", codigoAtivacao,
                "dadosCancelamento", dadosBase64, "chave", chave, "dataHoraEmissao", dataHoraEmissao, "valorTotal", valorTotal, "ambiente", producao ? "1" : "2");
        }

        public string ConsultaUltimoDocumentoEmitidoNaSessao(string identificador, string codigoAtivacao, string numeroSessao, string numeroSessaoConsultada)
        {
            return Montar(identificador, "MF-e", "ConsultarNumeroSessao", "numeroSessao", numeroSessao, "codigoDeAtivacao", codigoAtivacao,
                "cNumeroDeSessao", numeroSessaoConsultada);
        }

        /// <param name="dados">nrEcf, chave do validador, chave de requisição, estabelecimento, serial do POS, CNPJ, base do ICMS, valor</param>
        public string SolicitaPagamento(object[] dados)
        {
            return Montar(dados[0].ToString(), "VFP-e", "EnviarPagamento", "chaveRequisicao", dados[2], "chaveAcessoValidador", dados[1],
                "Estabelecimento", dados[3], "SerialPOS", dados[4], "Cnpj", dados[5], "IcmsBase", dados[6], "ValorTotalVenda", dados[7]);
        }

        /// <param name="dados">nrEcf, chave do validador, id do pagamento, CNPJ</param>
        public string StatusPagamento(object[] dados)
        {
            return Montar(dados[0].ToString(), "VFP-e", "VerificarStatusValidador", "chaveAcessoValidador", dados[1], "idFila", dados[2],
                "cnpj", dados[3]);
        }

        /// <param name="dados">nrEcf, chave do validador, autorização, bin, dono do cartão, data de expiração, instituição
        /// financeira, parcelas, código do pagamento, valor, id do pagamento, bandeira, código do adquirente</param>
        public string EnviarStatusPagamento(object[] dados)
        {
            return Montar(dados[0].ToString(), "VFP-e", "EnviarStatusPagamento", "chaveAcessoValidador", dados[1], "CodigoAutorizacao", dados[2],
                "Bin", dados[3], "DonoCartao", dados[4], "DataExpiracao", dados[5], "InstituicaoFinanceira", dados[6], "Parcelas", dados[7],
                "CodigoPagamento", dados[8], "ValorPagamento", dados[9], "IdFila", dados[10], "Tipo", dados[11], "UltimosQuatroDigitos", dados[12]);
        }

        private static string Montar(string identificador, string componente, string metodo, params object[] parametros)
        {
            var xml = new StringBuilder();
            xml.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?><Integrador><Identificador><Valor>" + identificador + "</Valor></Identificador>");
            xml.Append("<Componente Nome=\"" + componente + "\"><Metodo Nome=\"" + metodo + "\"><Parametros>");
            for (int i = 0; i < parametros.Length; i += 2)
            {
                string valor = (parametros[i + 1] ?? "").ToString();
                xml.Append("<Parametro><Nome>" + parametros[i] + "</Nome><Valor>"
                    + (valor.StartsWith("<") ? "<![CDATA[" + valor + "]]>" : SecurityElement.Escape(valor)) + "</Valor></Parametro>");
            }
            xml.Append("</Parametros></Metodo></Componente></Integrador>");
            return xml.ToString();
        }
    }
}
