// Stands in for IxledorCFe.clsIxledorCFe of the IxledorCFe SAT/MFE library (not available):
// it drives the SAT device and the MFE Integrador Fiscal. Here no device is attached, so the
// status check fails, emission and cancellation answer with the "unknown error" codes of the
// SAT specification, and the Integrador calls fail as with no Integrador running.
using System;
using IxledorCFe.Classes;

namespace IxledorCFe
{
    public class clsIxledorCFe
    {
        private const string MensagemSemSAT = "Equipamento SAT/MFE não encontrado.";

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
            strMensagem = MensagemSemSAT;
            return false;
        }

        public retCFe EnviarCFe(string strArqXML, string strDirXmlLote, SatUF uf, string strVersao)
        {
            return new retCFe { Status = "06099", Mensagem = MensagemSemSAT };
        }

        public retCFe CancelamentoCFe(string strChave)
        {
            return new retCFe { Status = "07099", Mensagem = MensagemSemSAT };
        }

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
