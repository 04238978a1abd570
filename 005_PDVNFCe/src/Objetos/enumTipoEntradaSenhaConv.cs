/*
 * Password input sources teclado 0 (the default), pinpad 1 and leitorBiometrico 2.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTipoEntradaSenhaConv
    {        
        teclado=0,
        pinpad=1,
        leitorBiometrico=2
    }
}
