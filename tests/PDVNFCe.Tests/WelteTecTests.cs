using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelteTec;
using WelteTec.Objetos;
using WelteTec.ServicoPBM;
using Xunit;

namespace PDVNFCe.Tests
{
    /// <summary>
    /// Each test gets a fresh temporary folder with local and server subfolders; REQ and RESP must
    /// exist before the responder polls them.
    /// </summary>
    public class WelteTecTests : IDisposable
    {
        /// <summary>
        /// The Guid keeps runs from sharing or deleting each other's folders.
        /// </summary>
        private readonly string sTemp = Path.Combine(Path.GetTempPath(), "weltetec_" + Guid.NewGuid().ToString("N"));

        public WelteTecTests()
        {
            clsObjetos.sDirPBMLocal = Path.Combine(sTemp, "local");
            clsObjetos.sDirPBMServ = Path.Combine(sTemp, "serv");
            clsObjetos.sCNPJEmpresa = "12345678000199";
            clsObjetos.sNomeEmpresa = "FARMACIA TESTE";
            Directory.CreateDirectory(Path.Combine(clsObjetos.sDirPBMServ, "REQ"));
            Directory.CreateDirectory(Path.Combine(clsObjetos.sDirPBMServ, "RESP"));
        }

        public void Dispose() { Directory.Delete(sTemp, true); }

        // Plays the PBM client: takes the request from REQ and answers in RESP under the same name.
        private Task<string[]> Responder(params string[] aResposta)
        {
            // Started before the call under test, which waits for the answer file this task
            // writes.
            return Task.Run(() => {
                string sArq;
                while ((sArq = Directory.GetFiles(Path.Combine(clsObjetos.sDirPBMServ, "REQ")).FirstOrDefault()) == null) Thread.Sleep(100);
                // Gives the writer time to finish the file before it is read.
                Thread.Sleep(200);
                string[] aPedido = File.ReadAllLines(sArq);
                File.WriteAllLines(Path.Combine(clsObjetos.sDirPBMServ, "RESP", Path.GetFileName(sArq)), aResposta);
                // The request lines come back through Result, which blocks until the answer has
                // been written.
                return aPedido;
            });
        }

        [Fact]
        public void Orizon_Consultar_EnviaProjetoEAutorizacao_LeProdutos()
        {
            // Amounts arrive as cents in seven digits: 0001990 is 19,90 and 0001500 is 15,00; 002
            // is a quantity of 2.
            var pedido = Responder("009-000 = 00", "012-000 = NSU123", "030-000 = AUTORIZADO", "901-000 = 01",
                "902-000 = 7891234567890", "905-000 = 002", "910-000 = 0001990", "912-000 = 0001500");

            RET_Capturar ret = new clsOrizon().Consultar("AUT1", "", "PROJ9");

            Assert.Contains("000-000 = 0100", pedido.Result);
            Assert.Contains("040-000 = PROJ9", pedido.Result);
            Assert.Contains("012-000 = AUT1", pedido.Result);
            Assert.Equal("OK", ret.Status);
            Assert.Equal("NSU123", ret.NSU);
            Assert.Equal("AUTORIZADO", ret.Mensagem);
            RET_ProdutosPBM prod = Assert.Single(ret.ProdutosPBM);
            Assert.Equal("7891234567890", prod.EAN);
            Assert.Equal(2, prod.Quantidade);
            Assert.Equal(19.90, prod.ValorPMC, 2);
            Assert.Equal(15.00, prod.ValorCliente, 2);
        }

        [Fact]
        public void Funcional_Finalizar_EnviaEmpresaEProdutos_LeAutorizador()
        {
            var pedido = Responder("009-000 = 00", "012-000 = 555", "013-000 = AUTH77", "022-000 = 0315",
                "023-000 = 101112", "029-000 = LINHA 1", "029-001 = LINHA 2");
            var env = new ENV_Finalizar { NumeroPDV = 1, NumeroCupom = 321, Autorizacao = "A9", NumeroCartao = "6001" };
            env.addProduto(new ENV_ProdutosPBM { EAN = "7890000000017", Quantidade = 1, ValorCupom = 19.9, ValorLiquido = 15 });

            RET_Finalizar ret = new clsFuncional().Finalizar(env);

            // Amounts go out the same way: 19.9 becomes 0001990 and 15 becomes 0001500; CNPJ and
            // name come from the constructor settings.
            foreach (string sCampo in new[] { "000-000 = 0200", "942-000 = 12345678000199", "943-000 = FARMACIA TESTE", "953-000 = 6001",
                "901-000 = 01", "902-000 = 7890000000017", "910-000 = 0001990", "911-000 = 0001500" })
                Assert.Contains(sCampo, pedido.Result);
            Assert.Equal("OK", ret.Status);
            Assert.Equal("555", ret.NSU);
            Assert.Equal("AUTH77", ret.NSUAutorizador);
            Assert.Equal("0315", ret.DataTransacao);
            Assert.Equal("101112", ret.HoraTransacao);
            // Each 029 receipt line is followed by '@'.
            Assert.Equal("LINHA 1@LINHA 2@", ret.Recibo);
        }

        [Fact]
        public void TrnCentre_CancelarVenda_EnviaNSUDaVenda_LeRetorno()
        {
            var pedido = Responder("001-000 = 42", "009-000 = 0", "013-000 = 987", "030-000 = VENDA CANCELADA");
            var env = new ENV_Cancelar { NSU = "987", NumeroPDV = 1, NumeroCupom = 55, ValorOperacao = 12.34, NumeroCartao = "6001" };

            RET_Cancelar ret = new clsTrnCentre().CancelarVenda(env);

            // 12.34 is sent as 0001234 and cupom 55 goes in field 002-000.
            foreach (string sCampo in new[] { "000-000 = 0400", "011-000 = 800300", "013-000 = 987", "941-000 = 001", "002-000 = 55", "003-000 = 0001234" })
                Assert.Contains(sCampo, pedido.Result);
            Assert.Equal("OK", ret.Status);
            Assert.Equal(42, ret.NumeroTransacao);
            Assert.Equal("987", ret.NSU);
            Assert.Equal("VENDA CANCELADA", ret.Mensagem);
        }

        [Fact]
        public void Orizon_Projetos_LeArquivoDaPastaDoServidor()
        {
            // The blank line is dropped; the other lines are kept whole.
            File.WriteAllLines(Path.Combine(clsObjetos.sDirPBMServ, "PROJETOS.txt"), new[] { "P1 PROJETO UM", "", "P2" });

            RET_Projetos ret = new clsOrizon().Projetos();

            Assert.Equal("OK", ret.Status);
            Assert.Equal(new[] { "P1 PROJETO UM", "P2" }, ret.Projetos);
        }

        /// <summary>
        /// Each case leaves out one setting; a blank folder counts as undefined, and
        /// FarmaciaPopular is rejected as a type even with CNPJ and name empty.
        /// </summary>
        [Theory]
        [InlineData(enumTipoPBM.Orizon, " ", "", "", "Pasta de comunicação com o concentrador da PBM não definida.")]
        [InlineData(enumTipoPBM.FuncCard, "pasta", "", "N", "CNPJ da empresa não informado.")]
        [InlineData(enumTipoPBM.TrnCenter, "pasta", "1", "", "Nome da empresa não informada.")]
        [InlineData(enumTipoPBM.FarmaciaPopular, "pasta", "", "", "Tipo de PBM informada não disponivel.")]
        public void WelteTec_ConfiguracaoInvalida_RetornaStatus999(enumTipoPBM eTipo, string sPasta, string sCNPJ, string sNome, string sMensagem)
        {
            var wt = new WelteTec.WelteTec { PastaComunicaoPBM = sPasta, CNPJEmpresa = sCNPJ, NomeEmpresa = sNome };

            RET_Projetos ret = wt.Projetos(eTipo);

            Assert.Equal("999", ret.Status);
            Assert.Equal(sMensagem, ret.Mensagem);
        }
    }
}
