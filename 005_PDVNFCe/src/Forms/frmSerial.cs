using System;
using Microsoft.Win32;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Registro do número de série: só uma chave aceita por clsFuncoes.ValidaSerial é gravada.
    /// </summary>
    public partial class frmSerial : frmModelo
    {
        public bool Confirmou { get; private set; }

        public frmSerial()
        {
            InitializeComponent();
            this.TipoLetra = enumTipoLetra.Ambos;
        }

        private void frmSerial_Load(object sender, EventArgs e)
        {
            txtSerial.Focus();
        }

        public override void Confirma()
        {
            string strChave = txtSerial.Text.Trim();

            // The length check runs first, so ValidaSerial never receives an empty key.
            if (strChave.Length == 0 || !clsFuncoes.ValidaSerial(strChave, 98))
            {
                clsFuncoes.Advertencia("Número de série inválido.");
                txtSerial.Focus();
                return;
            }

            // The registry is written only after validation. A rejected key leaves the stored
            // value untouched and the form open.
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\XpVd\register", "Key", strChave);
            Confirmou = true;
            Close();
        }
    }
}
