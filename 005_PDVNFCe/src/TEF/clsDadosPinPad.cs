/*
 * Bundles two WinForms labels, a cancel button, two strings and an enumTpDadosColetaPINPAD value
 * as public fields with no behavior.
 */
using System.Windows.Forms;
using PDVNFCe.Objetos;

namespace PDVNFCe.TEF
{
    public class clsDadosPinPad
    {
        public Label LabelMsgOperador;
        public Label LabelMsgCliente;

        public Button cmdCancel;

        public string sDadosDigitados;
        public string sValorPago;

        public enumTpDadosColetaPINPAD etpDadosColeta;
    }
}
