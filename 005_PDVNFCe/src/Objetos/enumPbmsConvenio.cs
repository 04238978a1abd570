/*
 * Agreement programs numbered 1 to 6, each with a Description display name; zero, the default
 * value, matches no member.
 */
using System.ComponentModel;

namespace PDVNFCe.Objetos
{
    public enum enumPbmsConvenio
    {
        [Description("PrevSaude")]
        prevSaude = 1,

        [Description("Vidalink")]
        vidalink = 2,

        [Description("Epharma")]
        epharma = 3,

        [Description("TrnCentre")]
        trnCentre = 4,

        [Description("Funcional Card")]
        funcionalCard = 5,

        [Description("Global Saude")]
        globalSaude = 6

    }
}
