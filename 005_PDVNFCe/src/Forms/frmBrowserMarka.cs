using System;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using PDVNFCe.Basicos;
using PDVNFCe.ECNFs;
using PDVNFCe.Objetos;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Mostra a página de saldo Marka devolvida na confirmação da venda; F2 imprime o saldo.
    /// </summary>
    public partial class frmBrowserMarka : frmModelo
    {
        private readonly string _strUrl;

        public frmBrowserMarka(string strUrl)
        {
            InitializeComponent();
            ButtonConfirma = true;
            ButtonFecha = true;
            _strUrl = strUrl;
        }

        private void frmBrowserMarka_Load(object sender, EventArgs e)
        {
            try
            {
                using (WebClient wc = new WebClient())
                {
                    wc.Encoding = Encoding.UTF8;
                    string strHtml = wc.DownloadString(_strUrl);
                    // Closing tags become line breaks before all tags are removed, or the balance
                    // would print as one line.
                    strHtml = Regex.Replace(strHtml, @"<(br|/p|/tr|/div)[^>]*>", "\r\n", RegexOptions.IgnoreCase);
                    // Decoding comes after stripping, so encoded angle brackets in the text
                    // survive as characters.
                    txtSaldo.Text = WebUtility.HtmlDecode(Regex.Replace(strHtml, "<[^>]*>", "")).Trim();
                }
            }
            catch (Exception ex)
            {
                // Any download or parsing failure closes the form before anything can be printed.
                clsFuncoes.LogSistema("Falha ao consultar saldo Marka: " + ex.Message, false, false);
                clsFuncoes.Advertencia("Não foi possível consultar o saldo Marka.");
                Close();
            }
        }

        public override void Confirma()
        {
            // The footer prints only when the text printed; the form closes either way.
            if (clsObjetos.iECNF.ImprimeTexto(txtSaldo.Text + Environment.NewLine, enumImpTpFonte.TpFonteNormal,
                                 0, 0, 0, 0, enumImpTextAlign.Left, 0, false, false))
            {
                clsImpSoftwareBasico.ImprimeRodape();
            }
            Close();
        }
    }
}
