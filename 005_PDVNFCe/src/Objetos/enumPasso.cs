namespace PDVNFCe.Objetos
{
    /// <summary>
    /// The 0/1 flag passed to the log and lookup helpers (geraLog and the like).
    /// </summary>
    public enum enumPasso
    {
        Zero = 0,
        Um = 1
    }
}
