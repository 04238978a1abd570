/*
 * Holds the ePharma client balance and its validity text; both start at 0 and empty, so an
 * unfilled result has no nulls.
 */
using System.Runtime.InteropServices;

namespace WelteTec.Objetos
{
    [ClassInterface(ClassInterfaceType.None)]
    public class RET_Capturar_ePharma : iRET_Capturar_ePharma
    {
        public double SaldoCliente { get; set; }
        public string ValidadeSaldo { get; set; }

        public RET_Capturar_ePharma()
        {
            SaldoCliente= 0;
            ValidadeSaldo = string.Empty;
        }
    }
}
