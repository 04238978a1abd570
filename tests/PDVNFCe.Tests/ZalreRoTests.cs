using System;
using Xunit;
using ZalreRo.Basicos;
using ZalreRo.ClassesNFe;
using ZalreRo.Objetos;

namespace PDVNFCe.Tests
{
    public class ZalreRoTests
    {
        /// <summary>
        /// Expected keys are 44 digits: cUF, the year and month of dhEmi, 14 CNPJ digits, model 65,
        /// padded series and number, tpEmis, cNF, then a check digit. The second case shows CNPJ
        /// punctuation is dropped.
        /// </summary>
        [Theory]
        [InlineData(35, "2026-12-13T10:00:00-03:00", "11222333000181", 1, 123, enumTipoEmissao.Normal, 12345678, "35261211222333000181650010000001231123456783")]
        [InlineData(23, "2025-01-31T23:59:59-03:00", "11.222.333/0001-81", 2, 987654321, enumTipoEmissao.Offline, 1, "23250111222333000181650029876543219000000019")]
        public void GerarChave_ComposicaoEDigitoVerificador(int cUF, string dhEmi, string cnpj, int serie, int nNF, enumTipoEmissao tpEmis, int cNF, string esperada)
        {
            NFe nfe = new NFe();
            nfe.ide.cUF = cUF;
            nfe.ide.dhEmi = dhEmi;
            nfe.emit.CNPJ = cnpj;
            nfe.ide.mod = enumMod.moNFCe;
            nfe.ide.serie = serie;
            nfe.ide.nNF = nNF;
            nfe.ide.tpEmis = tpEmis;
            nfe.ide.cNF = cNF;

            Assert.Equal(esperada, clsGerarXmlEnv.GerarChave(nfe));
        }

        /// <summary>
        /// Each case breaks one field only (a 43-digit key, an empty protocol, a justification
        /// shorter than "Cancelamento de venda"), and the message must name that field.
        /// </summary>
        [Theory]
        [InlineData("3526121122233300018165001000000123112345678", "135260000000001", "Cancelamento de venda", "Chave")]
        [InlineData("35261211222333000181650010000001231123456783", "", "Cancelamento de venda", "Protocolo")]
        [InlineData("35261211222333000181650010000001231123456783", "135260000000001", "Cancelamento", "justificativa")]
        public void ValidaEvento_RecusaEventoIncompleto(string chave, string nProt, string xJust, string trechoMensagem)
        {
            DadosenvEvento dados = new DadosenvEvento();
            dados.eventos.Add(new Evento { chNFe = chave, nProt = nProt, xJust = xJust });

            Exception ex = Assert.Throws<Exception>(() => new clsValidarXML().ValidaEvento(dados));
            Assert.Contains(trechoMensagem, ex.Message);
        }
    }
}
