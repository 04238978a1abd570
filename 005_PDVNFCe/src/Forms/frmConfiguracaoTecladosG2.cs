/*
 * Configures a serial satisfaction keypad. On load, the port list is filled with the machine's
 * serial port names and the speed list with five baud values. The test button opens the chosen
 * port, sends "S" and polls for a reply containing "seat", then reports the outcome through
 * clsFuncoes. Confirma saves both selections under one config section and disposes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PDVNFCe.Basicos;

namespace PDVNFCe.Forms
{
    public class frmConfiguracaoTecladosG2: frmModelo
    {
        /// <summary>
        /// A fresh SerialPort is built on every test click; the field only carries it from the try
        /// body into the catch.
        /// </summary>
        private System.IO.Ports.SerialPort serialPort1;
        private ComboBox cboPortaTecladoG2;
        private ComboBox cboVelTecladoG2;
        private Button BtnTesteG2;
        string strSection = "";
        /// <summary>
        /// Accumulates the lower-cased keypad reply during a test and is cleared before each poll.
        /// </summary>
        string strInformacao = string.Empty;
        private System.ComponentModel.IContainer components = null;

        public frmConfiguracaoTecladosG2()
        {
            InitializeComponent();
        }

        private void frmConfiguracaoTecladosG2_Load(object sender, EventArgs e)
        {
            // Limpar clears both selections and appends the port names; the speeds are added after
            // it.
            Limpar();

            // Carrega Velocidades
            cboVelTecladoG2.Items.Add(Objetos.enumImpVelocidadePorta.vel9600.GetHashCode());
            cboVelTecladoG2.Items.Add(Objetos.enumImpVelocidadePorta.vel19200.GetHashCode());
            cboVelTecladoG2.Items.Add(Objetos.enumImpVelocidadePorta.vel38400.GetHashCode());
            cboVelTecladoG2.Items.Add(Objetos.enumImpVelocidadePorta.vel57600.GetHashCode());
            cboVelTecladoG2.Items.Add(Objetos.enumImpVelocidadePorta.vel115200.GetHashCode());

        }

        // inicializa...

        private void Limpar()
        {

            // Portas...
            cboPortaTecladoG2.SelectedIndex=-1;

            // Velocidade...
            cboVelTecladoG2.SelectedIndex=-1;

            // Pega COM's disponiveis...
            SetaCombos();
            
        }

        /// <summary>
        /// Adds one item per name that GetPortNames reports, without clearing earlier items; with
        /// no ports the list stays empty.
        /// </summary>
        private void SetaCombos()
        {

            // Portas...
            string[] strPorts = System.IO.Ports.SerialPort.GetPortNames();

            //Porta 1...
            foreach (string port in strPorts)
            {
                cboPortaTecladoG2.Items.Add(port);
            }

        }

        private void BtnTesteG2_Click(object sender, EventArgs e)
        {
            try
            {
                this.serialPort1 = new System.IO.Ports.SerialPort();

                // The port was just constructed, so it is never open here and this block always
                // runs.
                if (!serialPort1.IsOpen)
                {
                    try
                    {
                        serialPort1.PortName = cboPortaTecladoG2.Items[cboPortaTecladoG2.SelectedIndex].ToString();
                        serialPort1.Open();
                        // The single "S" is the request the keypad is expected to answer.
                        serialPort1.Write("S");
                    }
                    catch
                    {
                        // Whichever step fails, the port is left closed, and control ends in the
                        // outer catch with the failure message.
                        serialPort1.DiscardOutBuffer();
                        serialPort1.DiscardInBuffer();
                        serialPort1.Close();
                    }
                }

                // SE NÃO CONSEGUIU CONECTAR E LIDAR COM 'SEAT'...(porta errada).

                // The keypad answers a moment after the write: its reply is gathered for up to two
                // seconds, reading only waiting bytes (under Mono, ReadExisting blocks while none wait).
                strInformacao = string.Empty;
                // The loop stops as soon as "seat" appears, or after about two seconds, which is
                // roughly 20 passes of 100 ms.
                DateTime dtLimite = DateTime.Now.AddSeconds(2);
                while (strInformacao.IndexOf("seat", 0) < 0 && DateTime.Now < dtLimite)
                {
                    // Pieces are concatenated so a reply split across reads still matches.
                    strInformacao += serialPort1.BytesToRead > 0 ? serialPort1.ReadExisting().ToLower() : string.Empty;
                    System.Threading.Thread.Sleep(100);
                }

                // The reply is lower-cased, and passes only if the port is still open and the text
                // contains "seat".
                if (!serialPort1.IsOpen || strInformacao.IndexOf("seat",0)< 0)
                {
                    throw new Excecao("Porta 'COM' não encontrada para inicializar comunicação.");
                }

                clsFuncoes.Informacao("Teclado conectado com sucesso.");
                clsFuncoes.LogSistema("Conectado com sucesso.", false, false);

                // On success the port is closed again, so the test leaves nothing open.
                serialPort1.DiscardOutBuffer();
                serialPort1.DiscardInBuffer();
                serialPort1.Close();

            }
            catch (Exception erro)
            {
                // The null check covers a failure while constructing the port.
                if (serialPort1 != null && serialPort1.IsOpen)
                {
                    serialPort1.Close();
                }
                clsFuncoes.Critica("Não foi possivel a conectar ao teclado de Satisfação G2.\n" + erro);
                clsFuncoes.LogSistema("Não foi possivel conectar teclado de Satifação G2." + "Porta 'COM' não encontrada para inicializar comunicação.", false, false);
            }
        }

        public override void Confirma()
        {

            try
            {
                strSection = "TecladoSatisfacao";

                // informa porta e velocidade...
                clsFuncoes.SetConfig(strSection, "Velocidade", cboVelTecladoG2.Items[cboVelTecladoG2.SelectedIndex].ToString(), false);
                clsFuncoes.SetConfig(strSection, "Porta", cboPortaTecladoG2.Items[cboPortaTecladoG2.SelectedIndex].ToString(), false);

                this.Cursor = Cursors.Default;
                // The form is disposed only after both keys are saved.
                this.Dispose();

            }
            catch (Exception)
            {
                clsFuncoes.Critica("Não foi possivel armazenas dados de configuração do Teclado Satisfacao no arquivo PDV.xml.");
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the two drop-down lists side by side and the test button below them, and wires
        /// the Click and Load handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConfiguracaoTecladosG2));
            this.cboVelTecladoG2 = new ComboBox();
            this.cboPortaTecladoG2 = new ComboBox();
            this.BtnTesteG2 = new Button();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.BtnTesteG2);
            this.pnlPrincipal.Controls.Add(this.cboPortaTecladoG2);
            this.pnlPrincipal.Controls.Add(this.cboVelTecladoG2);
            this.pnlPrincipal.Location = new Point(6, 3);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.cboVelTecladoG2, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.cboPortaTecladoG2, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.BtnTesteG2, 0);
            // 
            // picPrincipal
            // 
            this.picPrincipal.BackColor = Color.Transparent;
            this.picPrincipal.Image = ((Image)(resources.GetObject("picPrincipal.Image")));
            this.picPrincipal.Size = new Size(800, 633);
            // 
            // cboVelTecladoG2
            // 
            this.cboVelTecladoG2.BackColor = Color.White;
            this.cboVelTecladoG2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboVelTecladoG2.FlatStyle = FlatStyle.Flat;
            this.cboVelTecladoG2.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.cboVelTecladoG2.ForeColor = Color.Navy;
            this.cboVelTecladoG2.FormattingEnabled = true;
            this.cboVelTecladoG2.Location = new Point(236, 204);
            this.cboVelTecladoG2.Name = "cboVelTecladoG2";
            this.cboVelTecladoG2.Size = new Size(165, 22);
            this.cboVelTecladoG2.TabIndex = 1;
            // 
            // cboPortaTecladoG2
            // 
            this.cboPortaTecladoG2.BackColor = Color.White;
            this.cboPortaTecladoG2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboPortaTecladoG2.FlatStyle = FlatStyle.Flat;
            this.cboPortaTecladoG2.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.cboPortaTecladoG2.ForeColor = Color.Navy;
            this.cboPortaTecladoG2.FormattingEnabled = true;
            this.cboPortaTecladoG2.Location = new Point(418, 204);
            this.cboPortaTecladoG2.Name = "cboPortaTecladoG2";
            this.cboPortaTecladoG2.Size = new Size(165, 22);
            this.cboPortaTecladoG2.TabIndex = 2;
            // 
            // BtnTesteG2
            // 
            this.BtnTesteG2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.BtnTesteG2.ForeColor = Color.Navy;
            this.BtnTesteG2.Location = new Point(432, 480);
            this.BtnTesteG2.Name = "BtnTesteG2";
            this.BtnTesteG2.Size = new Size(150, 33);
            this.BtnTesteG2.TabIndex = 3;
            this.BtnTesteG2.Text = "Testar Comunicacao";
            this.BtnTesteG2.UseVisualStyleBackColor = true;
            this.BtnTesteG2.Click += new EventHandler(this.BtnTesteG2_Click);
            // 
            // frmConfiguracaoTecladosG2
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ButtonConfirma = true;
            this.ClientSize = new Size(828, 622);
            this.Name = "frmConfiguracaoTecladosG2";
            this.Text = "frmConfiguracaoTecladosG2";
            this.Load += new EventHandler(this.frmConfiguracaoTecladosG2_Load);
            this.pnlPrincipal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
