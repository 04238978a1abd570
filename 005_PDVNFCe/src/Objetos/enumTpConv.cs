/*
 * Agreement providers with uppercase Description captions. Interno is -1 and Nenhum is 0, so an
 * unset field reads NAO INFORMADO.
 */
using System.ComponentModel;

namespace PDVNFCe.Objetos
{
    public enum enumTpConv
    {
        [Description("CONVENIO INTERNO")]
        Interno = -1,
        [Description("NAO INFORMADO")]
        Nenhum = 0,
        [Description("PREV SAUDE - ORIZON")]
        PrevSaude = 1,
        [Description("VIDALINK")]
        VidaLink = 2,
        [Description("E-PHARMA")]
        EPharma = 3,
        [Description("TRN CENTRE")]
        TransCenter = 4,
        [Description("FARMACIA POPULAR")]
        FarmaciaPopular = 5,
        [Description("FUNCIONAL CARD")]
        FuncCard = 6,
        [Description("PHARMALINK")]
        PharmaLink = 7,
        [Description("FIDELIZE")]
        Fidelize = 8,
        /// <summary>
        /// Values jump from 8 to 15, so casting 9 to 14 yields an unnamed value.
        /// </summary>
        [Description("GLOBAL SAUDE")]
        GlobalSaude = 15,
        [Description("DERMACLUB")]
        DermaClub = 16,
        [Description("INTERPLAYERS")]
        Interplayers = 17
    }
}
