// Stands in for IxledorCFe.clsIxledorCFe of the IxledorCFe SAT/MFE library (not available):
// it drives the SAT device and the MFE Integrador Fiscal. The SAT device is played here: with its
// activation code it is in operation, it emits the CF-e of a sale from the NFC-e it is given (the
// sale data made by clsConverterNFCe, with the device's key, number, total and QR signature) and
// cancels the last CF-e of the device, answering with the codes of the SAT specification. It is the
// same MF-e device that stubs/Integrador drives: the device's last CF-e (key|total|CPF/CNPJ) is kept
// in one file of the temporary folder that both read and write, so either one cancels the CF-e the
// other emitted last. The Integrador calls (VFP-e payments) fail as with no Integrador running.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using IxledorCFe.Basicos;
using IxledorCFe.Classes;

namespace IxledorCFe
{
    public class clsIxledorCFe
    {
        private const string Serie = "900000002"; // número de série do equipamento SAT
        private static int nCFe;
        private static string ultimaChave, ultimoCPF;
        private static decimal ultimoTotal;
        private static readonly string Ultimo = Path.Combine(Path.GetTempPath(), "pdv-mfe-ultimo-cfe.txt"); // o mesmo do Integrador

        public string CodigoAtivacao { get; set; }
        public string CNPJSoftwareHouse { get; set; }
        public int CodigoCaixa { get; set; }
        public int FabricanteSAT { get; set; }
        public bool IndRatISSQN { get; set; }
        public string SignAC { get; set; }
        public int RegTribISSQNSAT { get; set; }
        public string FolderXml { get; set; }
        public string FolderInputMFe { get; set; }
        public string FolderOutputMFe { get; set; }

        public bool ConsultarStatusSAT(ref string strMensagem)
        {
            strMensagem = string.IsNullOrEmpty(CodigoAtivacao) ? "Código de ativação inválido." : "SAT em operação.";
            return !string.IsNullOrEmpty(CodigoAtivacao);
        }

        /// <summary>The CF-e of the sale in the NFC-e file strArqXML, emitted by the device (06000) or refused.</summary>
        public retCFe EnviarCFe(string strArqXML, string strDirXmlLote, SatUF uf, string strVersao)
        {
            if (string.IsNullOrEmpty(CodigoAtivacao))
                return new retCFe { Status = "06001", Mensagem = "Código de ativação inválido." };
            var conversor = new clsConverterNFCe();
            string destino = Path.ChangeExtension(strArqXML, null) + "-cfe.xml";
            conversor.ConverterNFCeXml(strArqXML, new Empresa { CNPJSoftwareHouse = CNPJSoftwareHouse, SignACSAT = SignAC, NumeroCaixa = CodigoCaixa.ToString("000"), IndRatISSQNSAT = IndRatISSQN }, destino);
            var cfe = new XmlDocument();
            cfe.LoadXml(conversor.ConverterSAT(strVersao));
            string cnpj = cfe.SelectSingleNode("/CFe/infCFe/emit/CNPJ")?.InnerText ?? "";
            var itens = cfe.SelectNodes("/CFe/infCFe/det/prod").Cast<XmlNode>().ToList();
            if (cnpj.Length != 14 || itens.Count == 0)
                return new retCFe { Status = "06010", Mensagem = "Erro de validação do conteúdo: CF-e sem emitente ou sem itens." };
            ultimoTotal = itens.Sum(i => Math.Round(Dec(i["qCom"]) * Dec(i["vUnCom"]), 2) - Dec(i["vDesc"]));
            ultimoCPF = (cfe.SelectSingleNode("/CFe/infCFe/dest/CNPJ") ?? cfe.SelectSingleNode("/CFe/infCFe/dest/CPF"))?.InnerText ?? "";
            DateTime agora = DateTime.Now;
            string chave = Chave((int)uf, cnpj, ++nCFe, agora);
            var inf = (XmlElement)cfe.SelectSingleNode("/CFe/infCFe");
            inf.SetAttribute("Id", "CFe" + chave);
            string[] campos = { "cUF", ((int)uf).ToString(), "cNF", chave.Substring(37, 6), "mod", "59", "nserieSAT", Serie, "nCFe", chave.Substring(31, 6),
                "dEmi", agora.ToString("yyyyMMdd"), "hEmi", agora.ToString("HHmmss"), "cDV", chave.Substring(43) };
            for (int i = campos.Length - 2; i >= 0; i -= 2)
                inf["ide"].PrependChild(cfe.CreateElement(campos[i])).InnerText = campos[i + 1];
            inf["total"].AppendChild(cfe.CreateElement("vCFe")).InnerText = ultimoTotal.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
            cfe.Save(destino);
            ultimaChave = "CFe" + chave;
            GravaUltimo();
            return Resposta("06000", "Emitido com sucesso + conteúdo notas.", ultimaChave, cfe.OuterXml, agora);
        }

        /// <summary>Cancels the last CF-e emitted by the device (07000); any other key is refused.</summary>
        public retCFe CancelamentoCFe(string strChave)
        {
            string chave = "CFe" + new string((strChave ?? "").Where(char.IsDigit).ToArray());
            LeUltimo();
            if (string.IsNullOrEmpty(CodigoAtivacao))
                return new retCFe { Status = "07001", Mensagem = "Código de ativação inválido." };
            if (chave != ultimaChave)
                return new retCFe { Status = "07007", Mensagem = "CF-e-SAT informado não é o último emitido pelo equipamento." };
            DateTime agora = DateTime.Now;
            string nova = Chave(int.Parse(chave.Substring(3, 2)), chave.Substring(9, 14), ++nCFe, agora);
            string canc = "<CFeCanc><infCFe Id=\"CFe" + nova + "\" chCanc=\"" + chave + "\"><ide><nserieSAT>" + Serie + "</nserieSAT><nCFe>" + nova.Substring(31, 6)
                + "</nCFe><dEmi>" + agora.ToString("yyyyMMdd") + "</dEmi><hEmi>" + agora.ToString("HHmmss") + "</hEmi></ide></infCFe></CFeCanc>";
            ultimaChave = null;
            GravaUltimo();
            return Resposta("07000", "Cupom cancelado com sucesso + conteúdo CF-e-SAT cancelado.", "CFe" + nova, canc, agora);
        }

        private retCFe Resposta(string status, string mensagem, string chave, string xml, DateTime agora)
        {
            string valor = ultimoTotal.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture), carimbo = agora.ToString("yyyyMMddHHmmss");
            string qr = Convert.ToBase64String(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(chave + carimbo + valor + ultimoCPF)));
            return new retCFe { Status = status, Mensagem = mensagem, ChaveCFe = chave, ArquivoCFe = xml, DataHoraEmis = carimbo, ValorTotalCFe = valor,
                CPFCNPJ = ultimoCPF, QrCode = qr, NumeroSessao = new Random().Next(100000, 999999).ToString() };
        }

        // cUF(2) AAMM(4) CNPJ(14) modelo 59(2) série do equipamento(9) nCFe(6) cNF(6) DV(1)
        private static string Chave(int cUF, string cnpj, int numero, DateTime agora)
        {
            string c = cUF.ToString("00") + agora.ToString("yyMM") + cnpj + "59" + Serie + numero.ToString("000000") + new Random().Next(100000, 999999);
            int soma = 0;
            for (int i = c.Length - 1, peso = 2; i >= 0; i--, peso = peso == 9 ? 2 : peso + 1)
                soma += (c[i] - '0') * peso;
            return c + (11 - soma % 11 >= 10 ? 0 : 11 - soma % 11);
        }

        // O último CF-e do equipamento, no arquivo que o Integrador também lê e grava (apagado quando cancelado).
        private static void GravaUltimo()
        {
            if (ultimaChave == null) File.Delete(Ultimo);
            else File.WriteAllText(Ultimo, ultimaChave + "|" + ultimoTotal.ToString(System.Globalization.CultureInfo.InvariantCulture) + "|" + ultimoCPF);
        }

        private static void LeUltimo()
        {
            string[] u = File.Exists(Ultimo) ? File.ReadAllText(Ultimo).Split('|') : new[] { null, "0", "" };
            ultimaChave = u[0];
            ultimoTotal = decimal.Parse(u[1], System.Globalization.CultureInfo.InvariantCulture);
            ultimoCPF = u[2];
        }

        private static decimal Dec(XmlNode n) { return n == null ? 0 : decimal.Parse(n.InnerText, System.Globalization.CultureInfo.InvariantCulture); }

        public string EnviarPagamento(string chvValidador, string chvRequisicao, string estabelecimento, string serialPOS, string cnpj, string icmsBase, string valorVenda)
        {
            throw new InvalidOperationException(SemIntegrador());
        }

        public string VerificarStatusValidador(string chvValidador, string idFila, string cnpj)
        {
            throw new InvalidOperationException(SemIntegrador());
        }

        public string RespostaFiscal(string chvValidador, string idFila, string chvAcesso, string cnpj, string nsu, string numeroAprovacao, string bandeira, string adquirente, string numeroDocumento, string impressaoFiscal)
        {
            throw new InvalidOperationException(SemIntegrador());
        }

        public string EnviarStatusPagamento(string chvValidador, string idFila, string codigoAutorizacao, string bin, string donoCartao, string dataExpiracao, string instFinanceira, string parcelas, string codigoPagamento, string valorPagamento, string tipo, string ultimosQuatroDigitos)
        {
            throw new InvalidOperationException(SemIntegrador());
        }

        private string SemIntegrador()
        {
            return "Integrador Fiscal não disponível (pastas " + FolderInputMFe + " / " + FolderOutputMFe + ").";
        }
    }
}
