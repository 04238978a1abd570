/*
 * Sets up the printer driver at startup. It reads the manufacturer code, port speed and port name
 * from the "Impressora" config section, and the cash-register mode from "ParametrosCaixa". It then
 * builds the matching driver into the shared clsObjetos.iECNF and opens its port. If no driver is
 * built or the port does not open, it warns the user, shows the cash-register config dialog and
 * calls FecharSistema. Progress text goes to the optional LabelMsg label.
 */
using PDVNFCe.Basicos;
using PDVNFCe.ECNFs;
using PDVNFCe.Forms;
using PDVNFCe.Objetos;
using System;
using System.Windows.Forms;

namespace PDVNFCe.Impressoras
{
    public class clsImpressora
    {
        private Label _LabelMsg;

        public clsImpressora()
        {
        }

        public Label LabelMsg
        {
            get
            {
                return _LabelMsg;
            }
            set
            {
                _LabelMsg = value;
            }
        }

        /// <summary>
        /// The message shows only when a label is assigned. Application.DoEvents lets the label
        /// repaint while the UI thread is still busy with startup.
        /// </summary>
        private void MostraMsg(string strMsg)
        {
            if (_LabelMsg != null)
            {
                _LabelMsg.Text = strMsg;
                Application.DoEvents();
            }
        }

        public void InicializaImpressora()
        {
            MostraMsg("Inicializando impressora...");
            string strValue;
            string strFabricante = clsFuncoes.GetConfig("Impressora", "Fabricante", false);
            strValue = clsFuncoes.GetConfig("Impressora", "VelocidadePorta", false);
            string strPorta = clsFuncoes.GetConfig("Impressora", "PortaImpressora", false);
            try
            {
                // If reading or converting the mode throws, the mode falls back to NFCe.
                clsObjetos.eModoOpCaixa = (enumModoOpCaixa)clsFuncoes.GetConfig("ParametrosCaixa", "ModoOperacao", false).ToInt32();
            }
            catch (Exception)
            {
                clsObjetos.eModoOpCaixa = enumModoOpCaixa.NFCe;
            }
            
            // Each known manufacturer code picks one driver class. An unknown code leaves iECNF
            // unchanged, which may be null.
            if (strFabricante.ToInt32() == (int)enumImpFabricante.Bematech)
            {
                clsObjetos.iECNF = new clsImpBematech();
            }
            else if (strFabricante.ToInt32() == (int)enumImpFabricante.Epson)
            {
                clsObjetos.iECNF = new clsImpEpson();
            }
            else if (strFabricante.ToInt32() == (int)enumImpFabricante.Daruma)
            {
                clsObjetos.iECNF = new clsImpDaruma();
            }
            else if (strFabricante.ToInt32() == (int)enumImpFabricante.Elgin)
            {
                clsObjetos.iECNF = new clsImpElgin();
            }
            else if (strFabricante.ToInt32() == (int)enumImpFabricante.Sweda)
            {
                clsObjetos.iECNF = new clsImpSweda();
            }
            else if (strFabricante.ToInt32() == (int)enumImpFabricante.Spooler)
            {
                clsObjetos.iECNF = new clsImpSpooler();
            }

            // The speed setting goes through ToLong into the speed enum. A null driver and a
            // failed AbrePorta both take the error path.
            if (clsObjetos.iECNF == null || !clsObjetos.iECNF.AbrePorta(strPorta, (enumImpVelocidadePorta)strValue.ToLong(), true))
            {
                clsFuncoes.Critica("Não foi possivel iniciar a impressora.");
                var frmCaixaConfig = new frmCaixaConfig(true);
                frmCaixaConfig.ShowDialog();
                clsFuncoes.FecharSistema(false);
            }

            clsFuncoes.LogSistema("Impressora disponivel...", false, false);
            clsFuncoes.LogSistema("Porta COM: " + strPorta, false, false);
            clsFuncoes.LogSistema("Modelo impressora: " + clsObjetos.iECNF.Fabricante.ToString(), false, false);
        }

    }
}
