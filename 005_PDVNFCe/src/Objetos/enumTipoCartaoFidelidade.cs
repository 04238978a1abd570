/*
 * A single card type, value 1, labeled "1 - Fidelidade"; zero has no member.
 */
using System.ComponentModel;

namespace PDVNFCe.Objetos
{
    public enum enumTipoCartaoFidelidade
    {
        [Description("1 - Fidelidade")]
        Fidelidade = 1
    }
}
