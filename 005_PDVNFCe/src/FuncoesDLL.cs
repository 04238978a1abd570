using System;
using System.Runtime.InteropServices;

namespace PDVNFCe
{
    /// <summary>
    /// Functions of the MFE driver library (mfe.dll), called directly when MFE_VIA_DLL is set.
    /// Each returns the device's answer as an ANSI string.
    /// </summary>
    public static class FuncoesDLL
    {
        [DllImport("mfe.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ConsultarMFe(int numeroSessao);

        [DllImport("mfe.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ConsultarNumeroSessao(int numeroSessao, string codigoDeAtivacao, int cNumeroDeSessao);

        [DllImport("mfe.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ConsultarStatusOperacional(int numeroSessao, string codigoDeAtivacao);

        [DllImport("mfe.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ExtrairLogs(int numeroSessao, string codigoDeAtivacao);
    }
}
