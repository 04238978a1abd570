using System;
using System.Globalization;
using System.IO;
using System.Threading;
using PDVNFCe.Basicos;
using Xunit;

namespace PDVNFCe.Tests
{
    /// <summary>
    /// Tests in this collection change the process-wide current directory, so they must never run
    /// in parallel. IntegracoesTests joins the same collection.
    /// </summary>
    [CollectionDefinition("DiretorioCorrente", DisableParallelization = true)]
    public class DiretorioCorrente { }

    [Collection("DiretorioCorrente")]
    public class FuncoesTests : IDisposable
    {
        /// <summary>
        /// The field is static, so every test in the class uses the same folder. Each Dispose
        /// deletes it and the next constructor creates it again.
        /// </summary>
        private static readonly string _dirTemp = Path.Combine(Path.GetTempPath(), "pdv-funcoes-" + Guid.NewGuid().ToString("N"));
        private readonly string _dirOriginal = Environment.CurrentDirectory;
        private readonly CultureInfo _culturaOriginal = Thread.CurrentThread.CurrentCulture;

        public FuncoesTests()
        {
            Directory.CreateDirectory(_dirTemp);
            // Each test starts with no PDV.xml. File.Delete does not throw when the file is
            // absent.
            File.Delete(Path.Combine(_dirTemp, "PDV.xml"));
            // The configuration file is resolved against the current directory. That is why the
            // assertions read PDV.xml from _dirTemp.
            Environment.CurrentDirectory = _dirTemp;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = _dirOriginal;
            Thread.CurrentThread.CurrentCulture = _culturaOriginal;
            // A folder that is still locked is left behind rather than failing the test.
            try { Directory.Delete(_dirTemp, true); } catch (IOException) { }
        }

        [Fact]
        public void ConfigGravadaComCrypt2VoltaPorGetConfigEDeCrypt2()
        {
            clsFuncoes.SetConfig("ServerDB", "Host", clsFuncoes.Crypt2("127.0.0.1"));
            clsFuncoes.SetConfig("ServerDB", "Password", clsFuncoes.Crypt2("s3nh@ç"));

            Assert.Equal("s3nh@ç", clsFuncoes.DeCrypt2(clsFuncoes.GetConfig("ServerDB", "Password")));
            Assert.Equal("127.0.0.1", clsFuncoes.DeCrypt2(clsFuncoes.GetConfig("ServerDB", "Host")));
            // A key that was never set reads as "", not null.
            Assert.Equal("", clsFuncoes.GetConfig("ServerDB", "Port"));
            Assert.Equal("operador", clsFuncoes.DeCrypt(clsFuncoes.Crypt("operador")));
        }

        /// <summary>
        /// The file is overwritten with truncated XML after SetConfig. GetConfig must still return
        /// 7 from a copy held outside PDV.xml and write the value back into the file.
        /// </summary>
        [Fact]
        public void ConfigCorrompidaERestauradaDoBackupSqLite()
        {
            clsFuncoes.SetConfig("ParametrosCaixa", "Caixa", "7");
            File.WriteAllText(Path.Combine(_dirTemp, "PDV.xml"), "<PDV><ParametrosCaixa>");

            Assert.Equal("7", clsFuncoes.GetConfig("ParametrosCaixa", "Caixa"));
            Assert.Contains("<Caixa>7</Caixa>", File.ReadAllText(Path.Combine(_dirTemp, "PDV.xml")));
        }

        [Theory]
        [InlineData("1.234,56", 1234.56)]
        [InlineData("0,5", 0.5)]
        [InlineData("abc", 0.0)]
        [InlineData(null, 0.0)]
        public void ToDoubleLeTextoNaCulturaEZeraOInvalido(string texto, double esperado)
        {
            Assert.Equal(esperado, texto.ToDouble());
        }

        /// <summary>
        /// 12.6 gives 13, so numbers are rounded, not truncated. Text with any non-digit gives 0.
        /// </summary>
        [Theory]
        [InlineData("42", 42)]
        [InlineData("4x", 0)]
        [InlineData(12.6, 13)]
        public void ToInt32ConverteTextoENumero(object valor, int esperado)
        {
            Assert.Equal(esperado, valor.ToInt32());
        }

        /// <summary>
        /// Both dd/MM/yyyy and ISO input are accepted, as is a time on its own. Unparseable text
        /// gives "".
        /// </summary>
        [Theory]
        [InlineData("25/03/2024", "yyyy-MM-dd", "2024-03-25")]
        [InlineData("2024-03-25 14:07:09", "dd/MM/yyyy HH:mm", "25/03/2024 14:07")]
        [InlineData("14:07:09", "HH:mm", "14:07")]
        [InlineData("lixo", "dd/MM/yyyy", "")]
        public void ToDateEFormatarDataLeemDataBrasileiraEIso(string texto, string formato, string esperado)
        {
            Assert.Equal(esperado, texto.FormatarData(formato));
        }

        /// <summary>
        /// Numeric text ("12") is padded like a number, and date text is formatted as a date.
        /// </summary>
        [Theory]
        [InlineData(1234.5, "N2", "1.234,50")]
        [InlineData(7, "000", "007")]
        [InlineData("12", "000000", "000012")]
        [InlineData("2024-03-25 14:07:09", "yyyy-MM-dd", "2024-03-25")]
        public void FormatarNumeroOuDataSegundoOValor(object valor, string formato, string esperado)
        {
            Assert.Equal(esperado, valor.Formatar(formato));
        }

        /// <summary>
        /// A CPF of repeated digits is rejected. A wrong length is rejected too.
        /// </summary>
        [Theory]
        [InlineData("529.982.247-25", true)]
        [InlineData("529.982.247-24", false)]
        [InlineData("111.111.111-11", false)]
        [InlineData("11.222.333/0001-81", true)]
        [InlineData("11.222.333/0001-80", false)]
        [InlineData("1234", false)]
        public void ValidaCNPJCPFConfereDigitos(string documento, bool esperado)
        {
            Assert.Equal(esperado, clsFuncoes.ValidaCNPJCPF(documento));
        }

        [Theory]
        [InlineData("(11) 98765-4321", "11987654321")]
        [InlineData(null, "")]
        public void LimpaNumerosDeixaSoDigitos(string texto, string esperado)
        {
            // Only digits are kept, and null gives "".
            Assert.Equal(esperado, clsFuncoes.LimpaNumeros(texto));
        }
    }
}
