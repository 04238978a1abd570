using Nitgen.Dll;
using Xunit;

namespace PDVNFCe.Tests
{
    public class NitgenTests
    {
        [Fact]
        public void Cadastrar_SemLeitor_RetornaErroAoIniciarLeitor()
        {
            // No reader is attached in the test environment, so enrolling stops at the reader
            // start code.
            Assert.Equal(Biometria.IniciarLeitor, new Biometria().Cadastrar());
        }

        [Fact]
        public void CompararComLeitor_SemLeitor_RetornaErroAoIniciarLeitor()
        {
            Assert.Equal(Biometria.IniciarLeitor, new Biometria().Comparar("DIGITAL-GRAVADA"));
        }

        [Theory]
        [InlineData("DIGITAL-A", "DIGITAL-A", true)]
        [InlineData("DIGITAL-A", "DIGITAL-B", false)]
        [InlineData(null, "DIGITAL-A", false)]
        public void CompararDigitaisGravadas(string digital1, string digital2, bool esperado)
        {
            Assert.Equal(esperado, new Biometria().Comparar(digital1, digital2));
        }
    }
}
