using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.Forms;
using Xunit;

namespace PDVNFCe.Tests
{
    public class ModeloTests
    {
        /// <summary>
        /// Test form that counts Confirma calls and lets each case decide whether Fechar allows
        /// closing.
        /// </summary>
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
            /// <summary>
            /// Raises OnKeyDown directly, so no focus or real keyboard is needed.
            /// </summary>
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
                // Exactly one: F2 handled by both the base and the form's own handler must not
                // confirm twice.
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
            // A modeless form that closes is disposed, so IsDisposed tells whether Esc closed it.
            // Only Fechar true, with neither ignoraESC nor booBloqueiaTeclas set, closes.
            Assert.Equal(fechou, tela.IsDisposed);
            // Needed for the cases where the form stayed open.
            tela.Dispose();
        }

        // Tela mostrada com dono, que mostrou um aviso e nunca foi descartada (como várias chamadas fazem): os finalizadores
        // não refazem o layout dela fora da thread das telas (no Mono, o GDI+ derrubava o programa).
        [Fact]
        public void Dialogo_nao_descartado_e_finalizado_sem_layout_fora_da_thread_das_telas()
        {
            int fora = 0, telas = Thread.CurrentThread.ManagedThreadId;
            // Closes the warning boxes opened in MostraESolta, matched by type name, so ShowDialog
            // can return.
            EventHandler fechaAviso = (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray()) f.Close(); };
            Application.Idle += fechaAviso;
            using (var dono = new Tela(false))
            {
                dono.Show();
                for (int i = 0; i < 3; i++)
                    MostraESolta(dono, () => { if (Thread.CurrentThread.ManagedThreadId != telas) fora++; });
            }
            Application.Idle -= fechaAviso;
            // Collect and then wait for finalizers, so the undisposed dialogs are finalized before
            // fora is read.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.Equal(0, fora);
        }

        /// <summary>
        /// Without inlining, frm is not kept alive by the caller's frame and can be collected by
        /// GC.Collect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void MostraESolta(Form dono, Action layout)
        {
            var frm = new Tela(false);
            frm.Layout += (s, e) => layout();
            frm.Shown += (s, e) => { clsFuncoes.Advertencia("Informe o valor da doação."); frm.Close(); };
            frm.ShowDialog(dono);
        }
    }
}
