using System.IO;
using System.Text;
using PDVNFCe.ECNFs;
using PDVNFCe.Objetos;
using Xunit;

namespace PDVNFCe.Tests
{
    public class ImpressoraTests
    {
        [Fact]
        public void ImpEscPos_EmArquivo_GravaTextoECorte()
        {
            string arquivo = Path.GetTempFileName();
            try
            {
                // With a file path as the port, the printer's ESC/POS bytes are written to that
                // file.
                iECNFs imp = new clsImpElgin();
                Assert.True(imp.AbrePorta(arquivo, enumImpVelocidadePorta.vel9600, false));
                Assert.True(imp.ImprimeTexto("Cupom não fiscal", intNegrito: 1, eTextAlign: enumImpTextAlign.Center));
                Assert.True(imp.AcionaCortePapel(enumImpTpCortePapel.TpCorteParcial));
                imp.FecharPorta();

                string gravado = Encoding.GetEncoding(850).GetString(File.ReadAllBytes(arquivo));
                // ESC @ resets the printer and ESC t selects a character table. Later: ESC a 1
                // centres, ESC E 1 turns on bold, GS ! 0 sets normal size, and GS V B ends with a
                // partial cut.
                Assert.StartsWith("\u001b@\u001bt\u0002", gravado);
                Assert.Contains("\u001ba\u0001", gravado);
                Assert.Contains("\u001bE\u0001\u001d!\0Cupom não fiscal\n", gravado);
                Assert.EndsWith("\u001dVB\u0003", gravado);
            }
            finally
            {
                File.Delete(arquivo);
            }
        }
    }
}
