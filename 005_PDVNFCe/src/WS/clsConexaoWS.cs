/*
 * Starts the connection to one of two back-end servers chosen by enumServidorWS, storing the new
 * client in the static clsObjetos.WsOrc or clsObjetos.WsTele for the rest of the application.
 * Progress and results go to an optional Label set through lblMsg, or to LogSistema when no label
 * was given. A thrown exception clears the label and is reported through Critica. The class holds
 * no resources, so Dispose does nothing and wrapping it in a using block has no effect beyond
 * scoping.
 */
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using System;
using System.Windows.Forms;

namespace PDVNFCe.WS
{
    public class clsConexaoWS : IDisposable
    {
        private Label _lblMsg;

        /// <summary>
        /// Write-only; while it is null every message goes to the log instead of the screen.
        /// </summary>
        public Label lblMsg
        {
            set
            {
                this._lblMsg = value;
            }
        }

        

        /// <summary>
        /// Inicializa os servidores de orçamento e de televendas via WebService
        /// </summary>
        /// <param name="eServidorWS"></param>
        /// <returns></returns>
        public bool InicializaServidoresWS(enumServidorWS eServidorWS)
        {
            bool retorno = false;
            try
            {
                // The two ifs are independent; a value matching neither leaves both static clients
                // untouched and returns false.
                if (eServidorWS == enumServidorWS.enumServidorWSOrc)
                {
                    // Cleared first, so if the clsOrcSVR constructor throws, WsOrc stays null
                    // instead of keeping the previous client; if initialization fails or throws
                    // after construction, the new instance remains assigned.
                    clsObjetos.WsOrc = null;
                    if (this._lblMsg != null)
                    {
                        this._lblMsg.Text = "Iniciando comunicação com o servidor...Aguarde...";
                        this._lblMsg.Visible = true;
                        // Lets the form repaint the label before the connection attempt runs on
                        // the UI thread; the televendas branch shows its label without this call.
                        Application.DoEvents();
                    }
                    else
                    {
                        clsFuncoes.LogSistema("Iniciando comunicação com o servidor Ws Orçamento", false, false);
                    }
                    clsObjetos.WsOrc = new clsOrcSVR();
                    if (!clsObjetos.WsOrc.IniciaConexaoServidorOrcamento())
                    {
                        if (this._lblMsg != null)
                        {
                            this._lblMsg.Text = "Servidor orçamento Fora do Ar.";
                            clsFuncoes.LogSistema(this._lblMsg.Text, false, false);
                        }
                        else
                        {
                            clsFuncoes.LogSistema("Servidor orçamento Fora do Ar", false, false);
                        }
                    }
                    else
                    {
                        if (this._lblMsg != null)
                        {
                            this._lblMsg.Text = "Servidor orçamento conectado.";
                            clsFuncoes.LogSistema(this._lblMsg.Text, false, false);
                        }
                        else
                        {
                            clsFuncoes.LogSistema("Servidor orçamento conectado", false, false);
                        }
                        // True only when IniciaConexaoServidorOrcamento reports success; a refused
                        // connection keeps the result false.
                        retorno = true;
                    }
                }

                if (eServidorWS == enumServidorWS.enumServidorWSTelevendas)
                {
                    // Same pattern as WsOrc: null first, then a new clsTeleSRV whose
                    // InicializaWSTele result decides the return value.
                    clsObjetos.WsTele = null;
                    if (this._lblMsg != null)
                    {
                        this._lblMsg.Text = "Iniciando comunicação com o servidor de televendas...Aguarde...";
                        Basicos.clsFuncoes.LogSistema(this._lblMsg.Text, false, false);
                        this._lblMsg.Visible = true;
                    }
                    else
                    {
                        clsFuncoes.LogSistema("Iniciando comunicação com o servidor de televendas...Aguarde...", false, false);
                    }
                    clsObjetos.WsTele = new clsTeleSRV();
                    if (!clsObjetos.WsTele.InicializaWSTele())
                    {
                        if (this._lblMsg != null)
                        {
                            this._lblMsg.Text = "Servidor  de televendas Fora do Ar.";
                            clsFuncoes.LogSistema(this._lblMsg.Text, false, false);
                        }
                        else
                        {
                            clsFuncoes.LogSistema("Servidor  de televendas Fora do Ar.", false, false);
                        }
                    }
                    else
                    {
                        if (this._lblMsg != null)
                        {
                            this._lblMsg.Text = "Servidor de televendas conectado.";
                            clsFuncoes.LogSistema(this._lblMsg.Text, false, false);
                        }
                        else
                        {
                            clsFuncoes.LogSistema("Servidor de televendas conectado.", false, false);
                        }
                        retorno = true;
                    }
                }
            }
            catch (Exception erro)
            {
                if (this._lblMsg != null)
                {
                    this._lblMsg.Text = string.Empty;
                }
                // The return value stays false here, so callers see a thrown exception and a
                // refused connection alike as false; GetDescription supplies the server's name for
                // the message.
                clsFuncoes.Critica("Falha ao conectar no " + eServidorWS.GetDescription() + "\n Erro: " + erro.Message);
            }
            return retorno;
        }

        public void Dispose()
        {
        }
    }
}
