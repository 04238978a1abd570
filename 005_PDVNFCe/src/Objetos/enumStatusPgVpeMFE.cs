/*
 * Pendente at 0 or Confirmado at 1, both with matching Description captions.
 */
using System.ComponentModel;

namespace PDVNFCe.Objetos
{
    public enum enumStatusPgVpeMFE
    {
        [Description("Pendente")]
        Pendente = 0,

        [Description("Confirmado")]
        Confirmado = 1
    }
}
