using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Npgsql;
using PDVNFCe.Conexao;
using PDVNFCe.Objetos;

namespace PDVNFCe.Basicos
{
    public static partial class clsFuncoes
    {
        private const string TituloSistema = "PDV NFCe";
        private const string ChaveCrypt = "PDVNFCe";
        private const string ChaveCrypt2 = "PDVNFCe.ServerDB";
        /// <summary>
        /// This serializes appends to the shared log files within this process.
        /// </summary>
        private static readonly object _logLock = new object();

        #region -> Mensagens

        public static void Critica(string strMensagem)
        {
            LogSistema("Critica: " + strMensagem);
            MessageBox.Show(strMensagem, TituloSistema, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void Critica(string strMensagem, Exception ex)
        {
            LogSistema("Exceção: " + ex);
            Critica(strMensagem);
        }

        public static void Critica(string strTitulo, string strMensagem)
        {
            LogSistema("Critica: " + strTitulo + " - " + strMensagem);
            MessageBox.Show(strMensagem, strTitulo, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void Critica(IWin32Window owner, string strMensagem)
        {
            LogSistema("Critica: " + strMensagem);
            MessageBox.Show(owner, strMensagem, TituloSistema, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void Informacao(string strMensagem)
        {
            MessageBox.Show(strMensagem, TituloSistema, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void Advertencia(string strMensagem)
        {
            LogSistema("Advertencia: " + strMensagem);
            MessageBox.Show(strMensagem, TituloSistema, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static void Advertencia(string strMensagem, Exception ex)
        {
            Advertencia(strMensagem + Environment.NewLine + ex.Message);
        }

        public static void Advertencia(IWin32Window owner, string strMensagem)
        {
            LogSistema("Advertencia: " + strMensagem);
            MessageBox.Show(owner, strMensagem, TituloSistema, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static DialogResult Pergunta(string strMensagem, bool booPadraoNao = false)
        {
            return MessageBox.Show(strMensagem, TituloSistema, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                booPadraoNao ? MessageBoxDefaultButton.Button2 : MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Pergunta(IWin32Window owner, string strMensagem, bool booPadraoNao = false)
        {
            return MessageBox.Show(owner, strMensagem, TituloSistema, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                booPadraoNao ? MessageBoxDefaultButton.Button2 : MessageBoxDefaultButton.Button1);
        }

        public static DialogResult PerguntaYNC(string strMensagem)
        {
            return MessageBox.Show(strMensagem, TituloSistema, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }

        public static void ApresentaPopupCriticas(string strMensagem, long lngNrEcf)
        {
            Critica(strMensagem + Environment.NewLine + "Cupom: " + lngNrEcf);
        }

        #endregion

        #region -> Log

        private static string PastaLog
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log"); }
        }

        private static void GravaLinhaLog(string strArquivo, string strMensagem)
        {
            try
            {
                lock (_logLock)
                {
                    // The folder is recreated on each write, so logging keeps working if it is
                    // deleted. IO and permission errors are swallowed, so logging never breaks the
                    // caller.
                    Directory.CreateDirectory(PastaLog);
                    File.AppendAllText(Path.Combine(PastaLog, strArquivo),
                        DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss.fff") + " - " + strMensagem + Environment.NewLine);
                }
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }

        public static void LogSistema(string strMensagem, bool isOracle = false, bool isErpCatalog = false)
        {
            // There is one file per local day, named "PDV" plus yyyyMMdd plus ".log".
            GravaLinhaLog("PDV" + DateTime.Now.ToString("yyyyMMdd") + ".log", strMensagem);
        }

        public static void LogVpeMFE(string strMensagem)
        {
            GravaLinhaLog("VpeMFE" + DateTime.Now.ToString("yyyyMMdd") + ".log", strMensagem);
        }

        public static void GeraLogObjeto<T>(T objeto, string strTitulo = "")
        {
            try
            {
                // ReferenceLoopHandling.Ignore keeps cyclic object graphs from throwing. Any other
                // JSON failure logs the message in place of the object.
                LogSistema(strTitulo + " " + typeof(T).Name + ": " + JsonConvert.SerializeObject(objeto, Newtonsoft.Json.Formatting.Indented,
                    new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
            }
            catch (JsonException ex)
            {
                LogSistema(strTitulo + " " + typeof(T).Name + ": " + ex.Message);
            }
        }

        #endregion

        #region -> Configuração (PDV.xml)

        private static string ArquivoConfig
        {
            // This path is relative to the current directory, not the executable folder used by
            // PastaLog, so changing the working directory changes which file is read.
            get { return Path.Combine(Environment.CurrentDirectory, clsObjetos.strPDVConfig); }
        }

        /// <summary>
        /// The order is the file on disk, then the SQLite backup (which is written back to disk),
        /// then an empty &lt;PDV&gt; root. The caller always gets a document with a root element.
        /// </summary>
        private static XmlDocument CarregaConfig()
        {
            XmlDocument xml = new XmlDocument();
            try
            {
                xml.Load(ArquivoConfig);
                return xml;
            }
            catch (Exception ex) when (ex is IOException || ex is XmlException || ex is UnauthorizedAccessException)
            {
                LogSistema("Arquivo de configuração inválido ou ausente (" + ex.Message + "), restaurando backup.");
            }
            string strBackup = ConexaoSqLite.GetBackupConfig();
            if (string.IsNullOrEmpty(strBackup))
                xml.LoadXml("<PDV></PDV>");
            else
            {
                xml.LoadXml(strBackup);
                xml.Save(ArquivoConfig);
            }
            return xml;
        }

        public static string GetConfig(string strSecao, string strChave, bool booCriaSeNaoExiste = false)
        {
            XmlDocument xml = CarregaConfig();
            // Section and key form an XPath, so both must be plain element names.
            XmlNode no = xml.DocumentElement.SelectSingleNode(strSecao + "/" + strChave);
            if (no == null)
            {
                // With creation requested, the file is rewritten even though the caller still gets
                // "".
                if (booCriaSeNaoExiste) SetConfig(strSecao, strChave, "", false);
                return "";
            }
            return no.InnerText;
        }

        public static void SetConfig(string strSecao, string strChave, string strValor, bool booCriaSeNaoExiste = false)
        {
            // Every call reloads and rewrites the whole file and then mirrors it to SQLite, so the
            // backup CarregaConfig restores matches the last save.
            XmlDocument xml = CarregaConfig();
            XmlNode secao = xml.DocumentElement.SelectSingleNode(strSecao);
            if (secao == null) secao = xml.DocumentElement.AppendChild(xml.CreateElement(strSecao));
            XmlNode no = secao.SelectSingleNode(strChave);
            if (no == null) no = secao.AppendChild(xml.CreateElement(strChave));
            no.InnerText = strValor ?? "";
            xml.Save(ArquivoConfig);
            ConexaoSqLite.SalvarBackupConfig(xml.OuterXml);
        }

        public static void BloqueiaCaixaPorDuplicidade(string strObservacao, string strNrEcf, string strSerie)
        {
            LogSistema("Caixa bloqueado por duplicidade. Cupom: " + strNrEcf + " Série: " + strSerie + " - " + strObservacao);
            SetConfig(PDVXML.OutrosParametros, PDVXML.SecaoOutrosParametros.SerieNota, strSerie, true);
            SetConfig(PDVXML.OutrosParametros, PDVXML.SecaoOutrosParametros.BloqueadoDuplicidade, enumRespostaObjetiva.SIM.GetHashCode().ToString(), true);
        }

        #endregion

        #region -> Criptografia

        private static string XorBase64(byte[] dados, string strChave)
        {
            byte[] chave = Encoding.UTF8.GetBytes(strChave);
            // Each byte is XORed with a key byte plus its position (wrapping within a byte).
            // Running the same loop again restores the input, so encoding and decoding must use
            // the same key.
            for (int i = 0; i < dados.Length; i++)
                dados[i] ^= (byte)(chave[i % chave.Length] + i);
            return Convert.ToBase64String(dados);
        }

        private static string DesfazXorBase64(string strTexto, string strChave)
        {
            // The input must be valid Base64, otherwise FormatException is thrown.
            byte[] dados = Convert.FromBase64String(strTexto ?? "");
            byte[] chave = Encoding.UTF8.GetBytes(strChave);
            for (int i = 0; i < dados.Length; i++)
                dados[i] ^= (byte)(chave[i % chave.Length] + i);
            return Encoding.UTF8.GetString(dados);
        }

        /// <summary>
        /// Text from Crypt decodes only with DeCrypt, and text from Crypt2 only with DeCrypt2,
        /// because the keys differ.
        /// </summary>
        public static string Crypt(string strTexto)
        {
            return XorBase64(Encoding.UTF8.GetBytes(strTexto ?? ""), ChaveCrypt);
        }

        public static string DeCrypt(string strTexto)
        {
            return DesfazXorBase64(strTexto, ChaveCrypt);
        }

        public static string Crypt2(string strTexto)
        {
            return XorBase64(Encoding.UTF8.GetBytes(strTexto ?? ""), ChaveCrypt2);
        }

        public static string DeCrypt2(string strTexto)
        {
            return DesfazXorBase64(strTexto, ChaveCrypt2);
        }

        public static string Base64Encode(string strTexto)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(strTexto ?? ""));
        }

        public static string Base64Decode(string strTexto)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(strTexto ?? ""));
        }

        public static bool ValidaSerial(string strChave, int intProduto)
        {
            // Nenhuma regra de chave conhecida: nenhuma chave é aceita.
            LogSistema("Serial do produto " + intProduto + " não validado.");
            return false;
        }

        #endregion

        #region -> Validações

        public static bool ValidaCNPJCPF(this string strDocumento, bool booMostraMsg = false)
        {
            string doc = LimpaNumeros(strDocumento);
            // Eleven digits are checked as a CPF and fourteen as a CNPJ. Any other length is
            // invalid. Each document uses two mod-11 weight sets, one per check digit.
            bool booValido = doc.Length == 11 ? ValidaDigitos(doc, new[] { 10, 9, 8, 7, 6, 5, 4, 3, 2 }, new[] { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 })
                : doc.Length == 14 && ValidaDigitos(doc, new[] { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 }, new[] { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 });
            if (!booValido && booMostraMsg) Advertencia("CPF/CNPJ inválido: " + strDocumento);
            return booValido;
        }

        private static bool ValidaDigitos(string doc, int[] pesos1, int[] pesos2)
        {
            // Numbers made of one repeated digit satisfy the mod-11 arithmetic but are rejected.
            if (doc.Distinct().Count() == 1) return false;
            // The weight count equals the number of digits before each check digit, so
            // doc[pesos.Length] is that check digit (indexes 9 and 10 for CPF, 12 and 13 for
            // CNPJ).
            return DigitoModulo11(doc, pesos1) == doc[pesos1.Length] - '0' && DigitoModulo11(doc, pesos2) == doc[pesos2.Length] - '0';
        }

        private static int DigitoModulo11(string doc, int[] pesos)
        {
            int soma = 0;
            for (int i = 0; i < pesos.Length; i++) soma += (doc[i] - '0') * pesos[i];
            int resto = soma % 11;
            // A remainder of 0 or 1 gives 0, otherwise the digit is 11 minus the remainder. A sum
            // of 100 leaves 1 and gives 0. A sum of 102 leaves 3 and gives 8.
            return resto < 2 ? 0 : 11 - resto;
        }

        public static bool EhCnpj(string strDocumento)
        {
            return LimpaNumeros(strDocumento).Length == 14 && ValidaCNPJCPF(strDocumento);
        }

        public static bool isValidCreditCardNumber(string strNumero)
        {
            string num = LimpaNumeros(strNumero);
            // This is a Luhn check over 12 to 19 digits, after non-digits are removed.
            if (num.Length < 12 || num.Length > 19) return false;
            int soma = 0;
            for (int i = 0; i < num.Length; i++)
            {
                int d = num[num.Length - 1 - i] - '0';
                // Every second digit from the right is doubled, with 9 subtracted when the result
                // exceeds 9, so 7 becomes 14 and then 5.
                if (i % 2 == 1) { d *= 2; if (d > 9) d -= 9; }
                soma += d;
            }
            return soma % 10 == 0;
        }

        public static bool ValidaData(string strData)
        {
            DateTime dt;
            // Only these exact day-first formats are accepted. Two-digit years follow the
            // invariant culture's century window.
            return DateTime.TryParseExact(strData, new[] { "dd/MM/yyyy", "ddMMyyyy", "dd/MM/yy", "ddMMyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt);
        }

        public static bool ValidaHora(string strHora)
        {
            DateTime dt;
            return DateTime.TryParseExact(strHora, new[] { "HH:mm:ss", "HH:mm", "HHmmss", "HHmm" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt);
        }

        public static bool ValidaEnderecoCliente(DataSet dsCliente)
        {
            if (dsCliente == null || dsCliente.Tables.Count == 0 || dsCliente.Tables[0].Rows.Count == 0) return false;
            DataRow dr = dsCliente.Tables[0].Rows[0];
            return dr["cd_municipio_ibge"].ToString().Trim() != "" && dr["cd_uf_ibge"].ToInt32() != 0 && dr["uf"].ToString().Trim() != ""
                && dr["bairro"].ToString().Trim() != "" && dr["ds_cid"].ToString().Trim() != "" && dr["endereco"].ToString().Trim() != "";
        }

        public static bool ehURLValida(string strUrl)
        {
            Uri uri;
            return Uri.TryCreate(strUrl, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        public static bool ValidaFormatoXml(string strXml)
        {
            try
            {
                new XmlDocument().LoadXml(strXml);
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }

        public static bool ValidaVersaoMinimaArquivo(string strCaminho)
        {
            if (!File.Exists(strCaminho)) return false;
            // GetAssemblyName throws when the file isn't a .NET assembly.
            AssemblyName arquivo = AssemblyName.GetAssemblyName(strCaminho);
            AssemblyName referencia = Assembly.GetExecutingAssembly().GetReferencedAssemblies().FirstOrDefault(a => a.Name == arquivo.Name);
            if (referencia != null && arquivo.Version < referencia.Version)
                LogSistema("Versão de " + strCaminho + " (" + arquivo.Version + ") menor que a mínima " + referencia.Version);
            // Only assemblies this program references have a minimum, so an unreferenced file
            // passes.
            return referencia == null || arquivo.Version >= referencia.Version;
        }

        #endregion

        #region -> Texto

        public static string LimpaNumeros(this string strTexto)
        {
            return new string((strTexto ?? "").Where(char.IsDigit).ToArray());
        }

        public static string MascaraCNPJCPF(this string strDocumento)
        {
            string doc = LimpaNumeros(strDocumento);
            // The 0 placeholders keep leading zeros, so "01234567890" becomes "012.345.678-90".
            // Other lengths return the input as given, without stripping.
            if (doc.Length == 11) return Convert.ToUInt64(doc).ToString(@"000\.000\.000\-00");
            if (doc.Length == 14) return Convert.ToUInt64(doc).ToString(@"00\.000\.000\/0000\-00");
            return strDocumento;
        }

        public static string RemoverCharEspecial(this string strTexto)
        {
            if (string.IsNullOrEmpty(strTexto)) return "";
            string normalizado = strTexto.Normalize(NormalizationForm.FormD);
            StringBuilder sb = new StringBuilder();
            foreach (char c in normalizado)
            {
                // FormD splits accented letters into a base letter plus a combining mark, so
                // dropping the marks turns "ação" into "acao". Only letters, digits, space and
                // .,-/:() are kept.
                if (CharUnicodeInfo.GetUnicodeCategory(c) == UnicodeCategory.NonSpacingMark) continue;
                if (char.IsLetterOrDigit(c) || c == ' ' || ".,-/:()".IndexOf(c) >= 0) sb.Append(c);
            }
            return sb.ToString().Normalize(NormalizationForm.FormC);
        }

        public static string TrataEcondingStringEspeciais(string strTexto)
        {
            if (string.IsNullOrEmpty(strTexto)) return "";
            // A "Ã" or "Â" is taken as UTF-8 that was read as Latin-1, and the text is decoded
            // again. HTML entities are decoded after that.
            if (strTexto.Contains("\u00C3") || strTexto.Contains("\u00C2"))
                strTexto = Encoding.UTF8.GetString(Encoding.GetEncoding("ISO-8859-1").GetBytes(strTexto));
            return WebUtility.HtmlDecode(strTexto);
        }

        public static string RemoverZerosEsquerda(string strTexto)
        {
            return (strTexto ?? "").TrimStart('0');
        }

        public static string Chr(int intCodigo)
        {
            return ((char)intCodigo).ToString();
        }

        public static int Asc(string strTexto)
        {
            return string.IsNullOrEmpty(strTexto) ? 0 : strTexto[0];
        }

        public static string ReplicaStr(string strTexto, int intVezes)
        {
            return intVezes <= 0 ? "" : string.Concat(Enumerable.Repeat(strTexto, intVezes));
        }

        public static List<string> GeraListaMesmoComprimento(string strTexto, int intLargura)
        {
            List<string> lst = new List<string>();
            strTexto = strTexto ?? "";
            // intLargura must be positive. "ABCDE" with width 2 gives "AB", "CD", "E". Empty input
            // gives a single empty string.
            for (int i = 0; i < strTexto.Length; i += intLargura)
                lst.Add(strTexto.Substring(i, Math.Min(intLargura, strTexto.Length - i)));
            if (lst.Count == 0) lst.Add("");
            return lst;
        }

        public static string PreparaTextoRelGerencial(string strDescricao, string strValor, char chrPreenche = ' ')
        {
            // The width is the printer's column count when a printer object exists, otherwise 48.
            // At least one fill character is always kept, so over-long pairs exceed the width
            // instead of touching.
            int intLargura = clsObjetos.iECNF != null ? clsObjetos.iECNF.getQtdeColImpressora() : 48;
            strDescricao = strDescricao ?? "";
            strValor = strValor ?? "";
            int intEspaco = intLargura - strDescricao.Length - strValor.Length;
            return strDescricao + new string(chrPreenche, Math.Max(intEspaco, 1)) + strValor;
        }

        public static T FromXml<T>(string strXml)
        {
            using (StringReader sr = new StringReader(strXml))
                return (T)new XmlSerializer(typeof(T)).Deserialize(sr);
        }

        public static T GetValueFromDescription<T>(string strDescricao) where T : struct
        {
            foreach (var campo in typeof(T).GetFields())
            {
                DescriptionAttribute attr = (DescriptionAttribute)Attribute.GetCustomAttribute(campo, typeof(DescriptionAttribute));
                // A member matches on its Description text or its name. With no match, default(T)
                // is returned, which is indistinguishable from a real zero member.
                if ((attr != null && attr.Description == strDescricao) || campo.Name == strDescricao)
                    return (T)campo.GetValue(null);
            }
            return default(T);
        }

        #endregion

        #region -> Data e hora

        public static string GetData()
        {
            return clsObjetos.CN.getDataDB();
        }

        public static string GetHora()
        {
            return clsObjetos.CN.getHoraDB();
        }

        public static string GetDataHora(int intGeraLog = 0)
        {
            return clsObjetos.CN.getDataHoraDB(intGeraLog);
        }

        public static string GetDataHoraUTC(int intGeraLog = 0)
        {
            return clsObjetos.CN.getDataHoraDBUtc("", intGeraLog);
        }

        #endregion

        #region -> Sistema

        public static enumPlataformaSO getSO()
        {
            switch (Environment.OSVersion.Platform)
            {
                case PlatformID.Unix:
                    // Both folders must exist for a Unix platform to count as MacOS. Otherwise it
                    // counts as Linux.
                    return Directory.Exists("/Applications") && Directory.Exists("/System") ? enumPlataformaSO.MacOS : enumPlataformaSO.Linux;
                case PlatformID.MacOSX:
                    return enumPlataformaSO.MacOS;
                default:
                    return enumPlataformaSO.Windows;
            }
        }

        public static void Pausa(double dblSegundos = 1, bool booDoEvents = false)
        {
            if (!booDoEvents)
            {
                // This blocks the calling thread for the whole span, and negative values become
                // zero. With DoEvents, messages are pumped every 10 ms so the window keeps
                // responding.
                Thread.Sleep(TimeSpan.FromSeconds(Math.Max(dblSegundos, 0)));
                return;
            }
            DateTime fim = DateTime.Now.AddSeconds(dblSegundos);
            while (DateTime.Now < fim)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static void FecharSistema(bool booForcar = false)
        {
            LogSistema("Fechando o sistema.");
            // Sem forçar, as telas abertas se fecham antes; nos dois casos o programa termina aqui, como os chamadores esperam.
            if (!booForcar) Application.Exit();
            Environment.Exit(0);
        }

        public static void LimparPasta(string strPasta)
        {
            if (!Directory.Exists(strPasta)) return;
            foreach (string arq in Directory.GetFiles(strPasta))
                File.Delete(arq);
        }

        public static byte[] GetArquivo(string strCaminho)
        {
            return File.ReadAllBytes(strCaminho);
        }

        public static void ExecutaCmdLinux(string strComando)
        {
            // The command runs through sh -c with embedded double quotes escaped, and the call
            // blocks until it exits.
            using (Process p = Process.Start(new ProcessStartInfo("/bin/sh", "-c \"" + strComando.Replace("\"", "\\\"") + "\"") { UseShellExecute = false }))
                p.WaitForExit();
        }

        public static bool ProcessEmExecucao(string strNome, int intTempo, bool booFinaliza)
        {
            if (getSO() == enumPlataformaSO.Linux)
            {
                LinuxProcess[] lstLinux = LinuxProcess.GetProcessesByName(strNome);
                // Every match is killed. The result reports whether any were found before killing.
                if (booFinaliza) foreach (LinuxProcess p in lstLinux) p.Kill();
                return lstLinux.Length > 0;
            }
            Process[] lst = Process.GetProcessesByName(strNome);
            if (booFinaliza) foreach (Process p in lst) p.Kill();
            return lst.Length > 0;
        }

        public static void VerificaIntegradorEGerenciadorTarefas()
        {
            if (ProcessEmExecucao("Taskmgr", 0, false))
                Advertencia("Finalize o Gerenciador de Tarefas para realizar o envio do xml para o MFE.");
            if (!ProcessEmExecucao("Integrador", 0, false))
                Advertencia("Verifique se o Integador encontra-se aberto.");
        }

        public static bool IsConnectedToInternet()
        {
            return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
        }

        public static string GetVersaoPDV()
        {
            return clsObjetos.strVersaoPDV;
        }

        #endregion

        #region -> Tela

        private static Point PosicaoNoForm(Control c)
        {
            Point p = c.Location;
            // Parent offsets are summed up to, but not including, the Form, so results share the
            // form's client coordinates.
            for (Control pai = c.Parent; pai != null && !(pai is Form); pai = pai.Parent)
                p.Offset(pai.Location);
            return p;
        }

        public static void ControlParent(Control pai, Control filho)
        {
            // Both positions are taken before reparenting, because after Add the child's Location
            // is relative to the new parent.
            Point posFilho = PosicaoNoForm(filho), posPai = PosicaoNoForm(pai);
            pai.Controls.Add(filho);
            filho.Location = new Point(posFilho.X - posPai.X, posFilho.Y - posPai.Y);
            filho.BringToFront();
        }

        public static void SoNumeros(KeyPressEventArgs e, enumVirgulaPonto modo)
        {
            if (char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar)) return;
            // The conversion happens before the check, so a typed '.' is accepted as ','.
            if (modo == enumVirgulaPonto.ConvertePontoVirgula && e.KeyChar == '.') e.KeyChar = ',';
            bool permitido = (e.KeyChar == ',' && (modo == enumVirgulaPonto.Virgula || modo == enumVirgulaPonto.Ambos || modo == enumVirgulaPonto.ConvertePontoVirgula))
                || (e.KeyChar == '.' && (modo == enumVirgulaPonto.Ponto || modo == enumVirgulaPonto.Ambos));
            e.Handled = !permitido;
        }

        public static void Enter(KeyPressEventArgs e, enumTipoLetra tipo)
        {
            if (tipo == enumTipoLetra.Maiuscula) e.KeyChar = char.ToUpper(e.KeyChar);
            else if (tipo == enumTipoLetra.Minuscula) e.KeyChar = char.ToLower(e.KeyChar);
        }

        private static readonly Dictionary<string, Bitmap> _imagens = new Dictionary<string, Bitmap>();

        public static Bitmap GetOrLoadImage(string strUrl)
        {
            Bitmap img;
            // Bitmaps are cached per URL for the life of the process, and every call returns the
            // same instance, so callers must not dispose it. A failed download throws and nothing
            // is cached.
            if (_imagens.TryGetValue(strUrl, out img)) return img;
            using (WebClient wc = new WebClient())
            using (MemoryStream ms = new MemoryStream(wc.DownloadData(strUrl)))
                img = new Bitmap(ms);
            _imagens[strUrl] = img;
            return img;
        }

        public static Bitmap ResizeImage(Bitmap imagem, PictureBox pic, bool booManterProporcao)
        {
            int largura = pic.Width, altura = pic.Height;
            if (booManterProporcao)
            {
                // The smaller ratio keeps the image inside the box. 400x200 into 100x100 gives a
                // scale of 0.25, so the result is 100x50, never below 1 px.
                double escala = Math.Min((double)pic.Width / imagem.Width, (double)pic.Height / imagem.Height);
                largura = Math.Max(1, (int)(imagem.Width * escala));
                altura = Math.Max(1, (int)(imagem.Height * escala));
            }
            return new Bitmap(imagem, largura, altura);
        }

        public static Bitmap CombinarImagens(List<Bitmap> lstImagens)
        {
            // Images are placed side by side and top-aligned. The width is the sum, the height is
            // the tallest, and an empty list gives a 1x1 bitmap.
            int largura = Math.Max(1, lstImagens.Sum(i => i.Width));
            int altura = Math.Max(1, lstImagens.Count == 0 ? 1 : lstImagens.Max(i => i.Height));
            Bitmap combinada = new Bitmap(largura, altura);
            using (Graphics g = Graphics.FromImage(combinada))
            {
                int x = 0;
                foreach (Bitmap img in lstImagens) { g.DrawImage(img, x, 0); x += img.Width; }
            }
            return combinada;
        }

        #endregion

        #region -> Fiscal

        private static DataRow CidadeFilial()
        {
            // A separate Npgsql connection is opened from CN's settings just for this query, and
            // the city code is passed as a parameter.
            NpgsqlConnectionStringBuilder csb = new NpgsqlConnectionStringBuilder
            {
                Host = clsObjetos.CN.sServer, Port = clsObjetos.CN.sPort.ToInt32(), Database = clsObjetos.CN.sDataBase,
                Username = clsObjetos.CN.sUser, Password = clsObjetos.CN.sPasswd
            };
            using (NpgsqlConnection cn = new NpgsqlConnection(csb.ConnectionString))
            using (NpgsqlDataAdapter da = new NpgsqlDataAdapter("SELECT uf, cd_uf_ibge FROM glb_cid WHERE cd_cid = @cd_cid", cn))
            {
                da.SelectCommand.Parameters.AddWithValue("cd_cid", clsObjetos.Filial.cd_cid);
                DataTable dt = new DataTable();
                da.Fill(dt);
                // With no matching city this returns null, which the callers turn into "" or 0.
                return dt.Rows.Count > 0 ? dt.Rows[0] : null;
            }
        }

        public static string ObtemUFEmissor()
        {
            DataRow dr = CidadeFilial();
            return dr == null ? "" : dr["uf"].ToString().Trim();
        }

        public static int ObtemCodigoUFEmissor()
        {
            DataRow dr = CidadeFilial();
            return dr == null ? 0 : dr["cd_uf_ibge"].ToInt32();
        }

        public static enumTipoDocumentoFiscalEpharma ObtemTipoDocumentoFiscal()
        {
            return clsObjetos.Emissor == enumTipoEmissor.NFCe ? enumTipoDocumentoFiscalEpharma.NFCe : enumTipoDocumentoFiscalEpharma.SAT;
        }

        public static bool DataInicioExclusoIcmsPisCofins()
        {
            // Exclusão do ICMS da base do PIS/COFINS vale a partir de 15/03/2017 (STF, RE 574.706).
            return GetData().ToDate() >= new DateTime(2017, 3, 15);
        }

        public static bool ProdutoLiberadoPagamentoConvenio(int intCdFilial, long lngCdProd, long lngCdCli, long lngCdConv, int intTipo)
        {
            return true;
        }

        #endregion
    }
}
