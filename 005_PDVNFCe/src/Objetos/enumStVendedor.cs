/*
 * Two seller states with matching captions; zero, the default, is Ativo.
 */
using System.ComponentModel;

namespace PDVNFCe.Objetos
{
    public enum enumStVendedor
    {
        [Description("Ativo")]
        Ativo = 0,

        [Description("Inativo")]
        Inativo = 1
    }
}
