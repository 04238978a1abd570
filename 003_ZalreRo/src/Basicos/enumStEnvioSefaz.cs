/*
 * Defines a two-value status enum with explicit integer codes.
 */
namespace ZalreRo.Basicos
{
    public enum enumStEnvioSefaz
    {
        /// <summary>
        /// An unassigned field of this enum defaults to 0, which is enviadoSefaz, not this value.
        /// </summary>
        pendenteSefaz=-1,
        enviadoSefaz = 0
    }
}
