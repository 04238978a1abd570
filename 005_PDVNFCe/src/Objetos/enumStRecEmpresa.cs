/*
 * Ativo at 0, the default, or Inativo at 1, each with a Description caption.
 */
using System.ComponentModel;

namespace PDVNFCe.Objetos
{
    public enum enumStRecEmpresa
    {
        [Description("Ativo")]
        Ativo = 0,

        [Description("Inativo")]
        Inativo = 1
    }
}
