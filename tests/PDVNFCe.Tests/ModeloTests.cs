using System.Windows.Forms;
using PDVNFCe.Forms;
using Xunit;

namespace PDVNFCe.Tests
{
    public class ModeloTests
    {
        private class Tela : frmModelo
        {
            public int Confirmacoes;
            public bool PodeFechar = true;

            public Tela(bool booTrataF2)
            {
                ButtonConfirma = true;
                if (booTrataF2)
                    KeyDown += (s, e) => { if (e.KeyCode == Keys.F2) btnConfirma.PerformClick(); };
            }

            public override void Confirma() { Confirmacoes++; }
            public override bool Fechar() { return PodeFechar; }
            public void Tecla(Keys k) { OnKeyDown(new KeyEventArgs(k)); }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void F2ConfirmaUmaVezMesmoQuandoATelaTrataATecla(bool booTrataF2)
        {
            using (var tela = new Tela(booTrataF2))
            {
                tela.Show();
                tela.Tecla(Keys.F2);
                Assert.Equal(1, tela.Confirmacoes);
            }
        }

        [Theory]
        [InlineData(true, false, false, true)]
        [InlineData(false, false, false, false)]
        [InlineData(true, true, false, false)]
        [InlineData(true, false, true, false)]
        public void EscFechaSoQuandoFecharPermite(bool podeFechar, bool ignoraESC, bool bloqueia, bool fechou)
        {
            var tela = new Tela(false) { PodeFechar = podeFechar };
            tela.ignoraESC = ignoraESC;
            tela.booBloqueiaTeclas = bloqueia;
            tela.Show();
            tela.Tecla(Keys.Escape);
            Assert.Equal(fechou, tela.IsDisposed);
            tela.Dispose();
        }
    }
}
