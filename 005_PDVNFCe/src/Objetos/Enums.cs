namespace PDVNFCe.Objetos
{
    public static class Enums
    {
        /// <summary>
        /// Boolean stored as a number in the database (e.g. est_prod_cd_barra.gtin).
        /// </summary>
        public enum enumTpBool
        {
            Sim = 1
        }
    }

    /// <summary>
    /// Which database a lookup goes to.
    /// </summary>
    public enum eConn
    {
        Central = 1
    }
}
