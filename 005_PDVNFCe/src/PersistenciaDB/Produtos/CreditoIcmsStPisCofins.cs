namespace PDVNFCe.PersistenciaDB.Produtos
{
    /// <summary>
    /// Plain data holder pairing ProtIcmsSt with the VlrDeduzir amount; it has no logic.
    /// </summary>
    public class CreditoIcmsStPisCofins
    {
        public long ProtIcmsSt { get; set; }
        public double VlrDeduzir { get; set; }
    }
}
