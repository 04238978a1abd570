/*
 * COM contract for setting the service URL, confirming an authorization, managing a medicine list
 * and confirming receipt.
 */
using DralaRen.WSFarmaPop;
using System;
using System.Runtime.InteropServices;

namespace DralaRen
{
    /// <summary>
    /// Dual: callable early-bound or via IDispatch.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDralaRen
    {
        void SetaUrlFarmaciaPopular(String strUrl);
        RetornoConfirmacao ConfirmarAutorizacao(Solicitacao solicitacao, Usuario usuario);
        void clearmedicamento();
        void addmedicamento(Medicamento medicamento);
        RetornoRecebimento confirmarRecebimento(Usuario usuario, Recebimento recebimento);
    }
}
