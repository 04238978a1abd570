/*
 * Windows Forms screen that writes a fixed statement to a chosen folder: the statement says this
 * PAF-NFCe runs no functions received from external requests. It writes the statement as plain
 * text, then Base64-encodes it into a small XML document and signs that file with the branch's
 * digital certificate. The Generate button runs validation, then the generation method, which
 * writes each file through the shared writer. The writer signs on request, using certificate data
 * read from the database. The two files share one timestamped name pattern and differ only by
 * extension.
 */
using ZalreRo;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace PDVNFCe.Forms
{
    public class frmMenuFiscal_PAF_Requisicoes_Externas : Form
    {
        private Label lblInformacoes;
        private Label label2;
        private Label lblInfo;
        private Label label1;
        private TextBox txtDiretorio;
        private Label label5;
        private Button btnSelecionarDiretorio;
        private Button btnGerarArquivo;
        private Label label3;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private PictureBox pictureBox3;
        private PictureBox pictureBox4;

        /// <summary>
        /// Filled by reference from PreencheDadosCertificado when the XML is signed; the bytes and
        /// PIN stay in the form and are overwritten on each later signing.
        /// </summary>
        private byte[] ArqCertificado = (byte[])null;
        private string senhaCertificado = string.Empty;
        /// <summary>
        /// InitializeComponent never assigns this, so the null check in Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public frmMenuFiscal_PAF_Requisicoes_Externas()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// KeyPreview is set in InitializeComponent, so Escape reaches this handler and closes the
        /// form even while a button or the text box has focus.
        /// </summary>
        private void frmMenuFiscal_PAF_Requisicoes_Externas_KeyDown(object sender, KeyEventArgs e)
        {
            Keys keys = e.KeyCode;
            if (keys != Keys.Escape)
                return;
            this.Close();
        }

        /// <summary>
        /// Uses ASCII, so any non-ASCII character becomes '?' before encoding; the statement passed
        /// in has no accents for that reason to matter. Example: "ab" gives bytes 0x61 0x62 and the
        /// result "YWI=".
        /// </summary>
        public static string Base64Encode(string plainText)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(plainText);
            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Returns true whenever no exception escapes, including when only the .txt was produced;
        /// false only after a write or signing error has been shown to the user.
        /// </summary>
        private bool GerarArquivoRequisicoesExternas()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                string strRetorno = "Este PAF-NFCe nao executa funcoes de recebimento oriundos de requisicoes externas.";
                // The text file is written before the XML is built, so an XML failure still leaves
                // the .txt in the folder and the method still returns true. A write or signing
                // failure throws out of GravaArquivoDiretorio and is reported below.
                this.GravaArquivoDiretorio(strRetorno, ".txt", false);
                // The XML carries the same statement as the .txt, Base64-encoded, for example "ab"
                // would travel as "YWI=".
                string str1 = Base64Encode(strRetorno);
                string str2 = this.GerarXML_Requisicoes_Externas(str1);

                // GerarXML_Requisicoes_Externas returns "" only from its catch block, so this
                // branch separates a build failure from a built document.
                if (str2 != "")
                {
                    // Only the XML is signed; a signing failure is logged inside
                    // GravaArquivoDiretorio and rethrown, so the success message does not appear.
                    this.GravaArquivoDiretorio(str2, ".xml", true);
                    this.Cursor = Cursors.Default;

                    clsFuncoes.Informacao("Arquivos gerados com sucesso.");
                }
                else
                {
                    this.Cursor = Cursors.Default;
                    clsFuncoes.Informacao("Arquivo txt gerado com sucesso. Erro na geração do arquivo XML assinado.");
                }

                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Erro ao gerar arquivo de Registros PAF NFCe. " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The bool from GerarArquivo is not used; all feedback reaches the user through message
        /// boxes.
        /// </summary>
        private void btnGerarArquivo_Click(object sender, EventArgs e)
        {
            this.GerarArquivo();
        }

        /// <summary>
        /// Validation must pass first so that GravaArquivoDiretorio never builds a path on an empty
        /// or vanished folder.
        /// </summary>
        private bool GerarArquivo()
        {
            if (this.ValidaGeracaoArquivo() == true)
                return this.GerarArquivoRequisicoesExternas();
            else
                return false;
        }

        /// <summary>
        /// txtDiretorio is read-only and filled only by the folder dialog, but the folder can still
        /// be deleted or moved after it is picked, so existence is checked at click time.
        /// </summary>
        private bool ValidaGeracaoArquivo()
        {
            if (this.txtDiretorio.Text.Trim() == "")
            {
                clsFuncoes.Informacao("Para geração do arquivo é necessário selecionar um diretório válido.");
                this.txtDiretorio.Focus();
                return false;
            }
            else
            {
                if (!Directory.Exists(this.txtDiretorio.Text.Trim()))
                {
                    clsFuncoes.Informacao("Diretório informado não existe.");
                    this.txtDiretorio.Focus();
                    return false;
                }
                else
                    return true;
            }
        }

        /// <summary>
        /// Signs the XML file at path through clsItecNFe and throws on any failure so that
        /// GravaArquivoDiretorio logs and rethrows it. The certificate lookup comes first: without
        /// it no folders are created and nothing is signed.
        /// </summary>
        private void Assinar_XML_Registros_PAF(string path)
        {
            clsItecNFe objZalreRo = new clsItecNFe();
            PDV_CX_NFCE DadosNFCe = new PDV_CX_NFCE();

            if (PreencheDadosCertificado(DadosNFCe, ref ArqCertificado, ref senhaCertificado) == false)
            {
                throw new Exception("Dados do certificado digital não encontrados.");
            }

            // NFCe and NFCe\xml are created under the current working directory, not under the
            // export folder, and are given to the signer as its working folders.
            string sPastaNFCe = Path.Combine(Environment.CurrentDirectory, "NFCe");
            string sPastaXML = Path.Combine(sPastaNFCe, "xml");

            if (!Directory.Exists(sPastaNFCe))
            {
                Directory.CreateDirectory(sPastaNFCe);
            }

            if (!Directory.Exists(sPastaXML))
            {
                Directory.CreateDirectory(sPastaXML);
            }

            objZalreRo.FolderNFe = sPastaNFCe;
            objZalreRo.FolderDestinoXml = sPastaXML;
            objZalreRo.IndSincrono = 1;
            objZalreRo.SerialCertificado = DadosNFCe.serial_cert;
            objZalreRo.ArquivoCertificado = ArqCertificado;
            objZalreRo.certpass = senhaCertificado;
            objZalreRo.IDToken = DadosNFCe.id_token;
            objZalreRo.CSCToken = DadosNFCe.csc_token;
            objZalreRo.SATCNPJSoftwareHouse = clsObjetos.CNPJSoftwareHouse;
            objZalreRo.SATCodigoAtivacao = DadosNFCe.ativacao_sat;
            objZalreRo.SATCodigoCaixa = clsObjetos.intNrCaixa;
            objZalreRo.SATFabricante = DadosNFCe.fabricante_sat;
            objZalreRo.SATIndRatISSQN = true;
            objZalreRo.SATSignAC = DadosNFCe.sign_sat;

            if (!objZalreRo.Assinar_Xml_Paf_Nfce(path))
                throw new Exception("Não foi possível assinar o arquivo XML.");

        }

        /// <summary>
        /// Reads the certificate row for the current branch (clsObjetos.intCdFilial) and copies it
        /// into DadosNFCe and the two ref parameters. It returns false when arq_certificado, serie,
        /// csc_token, id_token or pintoken is blank after trimming. intLog is passed unchanged to
        /// getReg.
        /// </summary>
        private bool PreencheDadosCertificado(ClassesBD.PDV_CX_NFCE DadosNFCe, ref byte[] ArqCertificado, ref string senhaCertificado, int intLog = 1)
        {
            try
            {
                StringBuilder strSql = new StringBuilder();
                DataSet ds = new DataSet();

                strSql.Clear();

                strSql.Append(" SELECT * ");
                strSql.Append(" FROM pdv_cx_nfce_certificado ");
                strSql.Append(" WHERE cd_filial = " + clsObjetos.intCdFilial.ToString());

                if (!clsObjetos.CN.getReg(ref ds, strSql, intLog))
                    return false;

                // If the query returns no rows, this index throws; the catch below logs the error
                // and returns false, and Assinar_XML_Registros_PAF then throws its "not found"
                // error.
                DataRow DadosCert = ds.Tables[0].Rows[0];

                if (String.IsNullOrEmpty(DadosCert["arq_certificado"].ToString().Trim()))
                    return false;

                if (String.IsNullOrEmpty(DadosCert["serie"].ToString().Trim()))
                    return false;

                string s;

                DadosNFCe.csc_token = s = DadosCert["csc_token"].ToString().Trim();

                if (string.IsNullOrEmpty(s))
                    return false;

                DadosNFCe.id_token = s = DadosCert["id_token"].ToString().Trim();

                if (string.IsNullOrEmpty(s))
                    return false;

                DadosNFCe.pin_cert = s = DadosCert["pintoken"].ToString().Trim();

                if (string.IsNullOrEmpty(s))
                    return false;

                DadosNFCe.cd_emp = clsObjetos.intCdEmp;
                DadosNFCe.cd_filial = clsObjetos.intCdFilial;
                DadosNFCe.cd_cx = clsObjetos.intNrCaixa;
                // The PIN is taken untrimmed here, although the emptiness check above trimmed it.
                senhaCertificado = DadosCert["pintoken"].ToString();
                DadosNFCe.serial_cert = DadosCert["serie"].ToString();

                if (String.IsNullOrEmpty(DadosCert["arq_certificado"].ToString().Trim()))
                    ArqCertificado = null;
                else
                    ArqCertificado = (byte[])DadosCert["arq_certificado"];

                DadosNFCe.id_token = DadosCert["id_token"].ToString();
                DadosNFCe.csc_token = DadosCert["csc_token"].ToString();
                DadosNFCe.ativacao_sat = DadosCert["ativacao_sat"].ToString();
                DadosNFCe.fabricante_sat = DadosCert["fabricante_sat"].ToInt32();
                DadosNFCe.sign_sat = DadosCert["sign_sat"].ToString();

                return true;
            }
            catch (Exception e)
            {
                clsFuncoes.LogSistema("Não foi possivel encontra dados do certificado digital no banco de dados.\n" + "Função PreencheDadosCertificado-Finaliza Venda." + "\n" + e.Message, false, false);
                return false;
            }
        }

        /// <summary>
        /// Builds a menuFiscal root in the SC namespace with one arquivo element. The element holds
        /// the Base64 text and the attributes nroArquivo "III", data, hora, arqBD and arqSist. It
        /// returns the document as a string, or "" after showing an error.
        /// </summary>
        private string GerarXML_Requisicoes_Externas(string conteudo_arquivo)
        {
            try
            {
                string sArqBD;
                string sArqSist;

                // Maps the database mode to the two labels: 0 local, 1 interno, 2 corporativo, 3
                // nuvem; any other value is labelled local, like 0.
                switch (clsParametros.PDV_LOCAL_BD)
                {
                    case 0:
                        sArqBD = "Banco de dados local";
                        sArqSist = "PAF-NFC-e Local";
                        break;
                    case 1:
                        sArqBD = "Banco de dados interno";
                        sArqSist = "PAF-NFC-e Interno";
                        break;
                    case 2:
                        sArqBD = "Banco de dados corporativo";
                        sArqSist = "PAF-NFC-e Corporativo";
                        break;
                    case 3:
                        sArqBD = "Banco de dados na nuvem";
                        sArqSist = "PAF-NFC-e Nuvem";
                        break;
                    default:
                        sArqBD = "Banco de dados local";
                        sArqSist = "PAF-NFC-e Local";
                        break;
                }

                XmlDocument xmlDoc = new XmlDocument();
                XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "");
                xmlDoc.InsertBefore(xmldecl, xmlDoc.DocumentElement);
                XmlNode menuFiscal = xmlDoc.CreateElement("menuFiscal");
                XmlAttribute attributeMenuFiscal = xmlDoc.CreateAttribute("xmlns");
                attributeMenuFiscal.Value = "http://www.sef.sc.gov.br/nfce";
                menuFiscal.Attributes.Append(attributeMenuFiscal);

                XmlNode arquivo = xmlDoc.CreateElement("arquivo");
                // The payload is written as a real CDATA section; the Base64 payload itself
                // contains no characters that need escaping.
                arquivo.AppendChild(xmlDoc.CreateCDataSection(conteudo_arquivo));

                XmlAttribute attribute = xmlDoc.CreateAttribute("nroArquivo");
                attribute.Value = "III";
                arquivo.Attributes.Append(attribute);

                attribute = xmlDoc.CreateAttribute("data");
                attribute.Value = System.DateTime.Now.Date.FormatarData("yyyyMMdd");
                arquivo.Attributes.Append(attribute);

                attribute = xmlDoc.CreateAttribute("hora");
                // Zero-padded HHmmss from the current time, for example 9:05:07 becomes "090507".
                attribute.Value = System.DateTime.Now.Hour.ToString("00") + System.DateTime.Now.Minute.ToString("00") + System.DateTime.Now.Second.ToString("00");
                arquivo.Attributes.Append(attribute);

                attribute = xmlDoc.CreateAttribute("arqBD");
                attribute.Value = sArqBD;
                arquivo.Attributes.Append(attribute);

                attribute = xmlDoc.CreateAttribute("arqSist");
                attribute.Value = sArqSist;
                arquivo.Attributes.Append(attribute);

                menuFiscal.AppendChild(arquivo);
                xmlDoc.AppendChild(menuFiscal);

                return xmlDoc.InnerXml;
            }
            catch (Exception ex)
            {
                clsFuncoes.Informacao("Erro na rotina GerarXML_Assinado_Registros_PAF. " + ex.Message);
                return "";
            }
        }

        /// <summary>
        /// Writes conteudo to a file named from the current second plus tipo, then signs it if
        /// assinar is set. The separator follows the platform reported by clsFuncoes.getSO.
        /// </summary>
        private void GravaArquivoDiretorio(string conteudo, string tipo, bool assinar = false)
        {
            try
            {
                string barraDir = clsFuncoes.getSO() == enumPlataformaSO.Windows ? "\\" : "/";

                // The timestamp uses "HH", a 24-hour clock, so runs at 01:00 and 13:00 on the same
                // day give different names.
                string nome = $"Requisicoes-Externas-Paf-Nfce-" + DateTime.Now.FormatarData("dd-MM-yyyy-HH-mm-ss") + tipo;
                string path = txtDiretorio.Text + barraDir + nome;

                // If a file with that exact name already exists, its contents are kept and not
                // replaced; with assinar set, that existing file is still signed.
                if (!File.Exists(path))
                {
                    using (StreamWriter sw = File.CreateText(path))
                    {
                        // WriteLine adds a trailing newline after the content.
                        sw.WriteLine(conteudo);
                    }
                }

                if (assinar)
                {
                    Assinar_XML_Registros_PAF(path);
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro na rotina GravaArquivoDiretorio:" + ex.Message, false, false);
                throw;
            }
        }

        private void btnSelecionarDiretorio_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                DialogResult result = fbd.ShowDialog();

                // Cancelling, or a blank path, leaves the previous folder in place.
                if (result == DialogResult.OK && !string.IsNullOrWhiteSpace(fbd.SelectedPath))
                {
                    this.txtDiretorio.Text = fbd.SelectedPath;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a borderless 1300x730 window centred on screen. The four 10-pixel purple
        /// picture boxes form its frame, and the two buttons and the Escape key are wired to the
        /// handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            lblInformacoes = new Label();
            label2 = new Label();
            lblInfo = new Label();
            label1 = new Label();
            txtDiretorio = new TextBox();
            label5 = new Label();
            btnSelecionarDiretorio = new Button();
            btnGerarArquivo = new Button();
            label3 = new Label();
            pictureBox1 = new PictureBox();
            pictureBox2 = new PictureBox();
            pictureBox3 = new PictureBox();
            pictureBox4 = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox4).BeginInit();
            SuspendLayout();
            // 
            // lblInformacoes
            // 
            lblInformacoes.BackColor = Color.Transparent;
            lblInformacoes.Font = new Font("Microsoft YaHei", 26F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblInformacoes.ForeColor = Color.FromArgb(91, 46, 144);
            lblInformacoes.Location = new Point(89, 21);
            lblInformacoes.Margin = new Padding(4, 0, 4, 0);
            lblInformacoes.Name = "lblInformacoes";
            lblInformacoes.Size = new Size(1137, 80);
            lblInformacoes.TabIndex = 94;
            lblInformacoes.Text = "Requisições Externas Registradas";
            lblInformacoes.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            label2.BackColor = Color.Transparent;
            label2.BorderStyle = BorderStyle.Fixed3D;
            label2.Font = new Font("Microsoft YaHei", 26F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label2.ForeColor = Color.FromArgb(91, 46, 144);
            label2.Location = new Point(221, 119);
            label2.Margin = new Padding(4, 0, 4, 0);
            label2.Name = "label2";
            label2.Size = new Size(862, 504);
            label2.TabIndex = 105;
            label2.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblInfo
            // 
            lblInfo.BackColor = Color.FromArgb(91, 46, 144);
            lblInfo.Font = new Font("Microsoft YaHei", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblInfo.ForeColor = Color.FromArgb(255, 178, 0);
            lblInfo.Location = new Point(242, 149);
            lblInfo.Margin = new Padding(4, 0, 4, 0);
            lblInfo.Name = "lblInfo";
            lblInfo.Size = new Size(818, 449);
            lblInfo.TabIndex = 106;
            lblInfo.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            label1.BackColor = Color.Transparent;
            label1.Font = new Font("Microsoft YaHei", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label1.ForeColor = Color.FromArgb(91, 46, 144);
            label1.Location = new Point(526, 631);
            label1.Margin = new Padding(4, 0, 4, 0);
            label1.Name = "label1";
            label1.Size = new Size(746, 48);
            label1.TabIndex = 104;
            label1.Text = "ESC - Voltar";
            label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // txtDiretorio
            // 
            txtDiretorio.Font = new Font("Microsoft Sans Serif", 10.75F, FontStyle.Bold);
            txtDiretorio.Location = new Point(259, 542);
            txtDiretorio.Margin = new Padding(4, 5, 4, 5);
            txtDiretorio.Name = "txtDiretorio";
            txtDiretorio.ReadOnly = true;
            txtDiretorio.Size = new Size(503, 32);
            txtDiretorio.TabIndex = 123;
            // 
            // label5
            // 
            label5.BackColor = Color.FromArgb(91, 46, 144);
            label5.Font = new Font("Microsoft YaHei", 8F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label5.ForeColor = Color.FromArgb(255, 178, 0);
            label5.Location = new Point(255, 511);
            label5.Margin = new Padding(4, 0, 4, 0);
            label5.Name = "label5";
            label5.Size = new Size(424, 26);
            label5.TabIndex = 122;
            label5.Text = "Diretório de exportação do arquivo";
            label5.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnSelecionarDiretorio
            // 
            btnSelecionarDiretorio.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnSelecionarDiretorio.ForeColor = Color.FromArgb(91, 46, 144);
            btnSelecionarDiretorio.Location = new Point(769, 542);
            btnSelecionarDiretorio.Name = "btnSelecionarDiretorio";
            btnSelecionarDiretorio.Size = new Size(49, 32);
            btnSelecionarDiretorio.TabIndex = 121;
            btnSelecionarDiretorio.Text = "...";
            btnSelecionarDiretorio.UseVisualStyleBackColor = true;
            btnSelecionarDiretorio.Click += btnSelecionarDiretorio_Click;
            // 
            // btnGerarArquivo
            // 
            btnGerarArquivo.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnGerarArquivo.ForeColor = Color.FromArgb(91, 46, 144);
            btnGerarArquivo.Location = new Point(836, 532);
            btnGerarArquivo.Name = "btnGerarArquivo";
            btnGerarArquivo.Size = new Size(215, 42);
            btnGerarArquivo.TabIndex = 120;
            btnGerarArquivo.Text = "Gerar Arquivo";
            btnGerarArquivo.UseVisualStyleBackColor = true;
            btnGerarArquivo.Click += btnGerarArquivo_Click;
            // 
            // label3
            // 
            label3.BackColor = Color.FromArgb(91, 46, 144);
            label3.Font = new Font("Microsoft YaHei", 14F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label3.ForeColor = Color.FromArgb(255, 178, 0);
            label3.Location = new Point(335, 230);
            label3.Margin = new Padding(4, 0, 4, 0);
            label3.Name = "label3";
            label3.Size = new Size(658, 225);
            label3.TabIndex = 124;
            label3.Text = "Este PAF-NFCe não executa funções de recebimento oriundos de requisições externas.";
            label3.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pictureBox1
            // 
            pictureBox1.BackColor = Color.FromArgb(91, 46, 144);
            pictureBox1.Location = new Point(0, 0);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(1300, 10);
            pictureBox1.TabIndex = 126;
            pictureBox1.TabStop = false;
            // 
            // pictureBox2
            // 
            pictureBox2.BackColor = Color.FromArgb(91, 46, 144);
            pictureBox2.Location = new Point(0, 720);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new Size(1300, 10);
            pictureBox2.TabIndex = 127;
            pictureBox2.TabStop = false;
            // 
            // pictureBox3
            // 
            pictureBox3.BackColor = Color.FromArgb(91, 46, 144);
            pictureBox3.Location = new Point(0, 0);
            pictureBox3.Name = "pictureBox3";
            pictureBox3.Size = new Size(10, 730);
            pictureBox3.TabIndex = 128;
            pictureBox3.TabStop = false;
            // 
            // pictureBox4
            // 
            pictureBox4.BackColor = Color.FromArgb(91, 46, 144);
            pictureBox4.Location = new Point(1290, 0);
            pictureBox4.Name = "pictureBox4";
            pictureBox4.Size = new Size(10, 730);
            pictureBox4.TabIndex = 129;
            pictureBox4.TabStop = false;
            // 
            // frmMenuFiscal_PAF_Requisicoes_Externas
            // 
            AutoScaleDimensions = new SizeF(9F, 20F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.InactiveCaption;
            BackgroundImageLayout = ImageLayout.Center;
            ClientSize = new Size(1300, 730);
            Controls.Add(pictureBox4);
            Controls.Add(pictureBox3);
            Controls.Add(pictureBox2);
            Controls.Add(pictureBox1);
            Controls.Add(label3);
            Controls.Add(txtDiretorio);
            Controls.Add(label5);
            Controls.Add(btnSelecionarDiretorio);
            Controls.Add(btnGerarArquivo);
            Controls.Add(lblInfo);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(lblInformacoes);
            ForeColor = Color.FromArgb(255, 178, 0);
            FormBorderStyle = FormBorderStyle.None;
            KeyPreview = true;
            Margin = new Padding(4, 5, 4, 5);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmMenuFiscal_PAF_Requisicoes_Externas";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "frmMenuFiscal_PAF";
            KeyDown += frmMenuFiscal_PAF_Requisicoes_Externas_KeyDown;
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox2).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox3).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox4).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
