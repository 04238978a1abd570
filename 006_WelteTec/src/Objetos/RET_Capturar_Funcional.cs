/*
 * Holds the Funcional-specific fields of a consult result, such as operation value, authorizer
 * NSU, date and time as text, cardholder name, card balance and product count. The RET_Capturar
 * constructor creates it empty, and its own constructor sets every number to 0 and every string to
 * empty, so fields that are never filled read as zero or blank rather than null.
 */
using System.Runtime.InteropServices;

namespace WelteTec.Objetos
{
    [ClassInterface(ClassInterfaceType.None)]
    public class RET_Capturar_Funcional : iRET_Capturar_Funcional
    {
        public double ValorOperacao { get; set; }
        public string NSUAutorizador { get; set; }
        public string DataTransacao { get; set; }
        public string HoraTransacao { get; set; }
        public string TextoOperador { get; set; }
        public string Autenticacao { get; set; }
        public double SaldoCartao { get; set; }
        public string NomePortador { get; set; }
        public string CRF { get; set; }
        public string UF { get; set; }
        public double ValorAVista { get; set; }
        public int QuantidadeProdutos { get; set; }
        public string DescricaoTransacao { get; set; }

        public RET_Capturar_Funcional()
        {
            ValorOperacao = 0;
            NSUAutorizador = string.Empty;
            DataTransacao = string.Empty;
            HoraTransacao = string.Empty;
            TextoOperador = string.Empty;
            Autenticacao = string.Empty;
            SaldoCartao = 0;
            NomePortador = string.Empty;
            CRF = string.Empty;
            UF = string.Empty;
            ValorAVista = 0;
            QuantidadeProdutos = 0;
            DescricaoTransacao = string.Empty;
        }
    }
}
