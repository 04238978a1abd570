namespace PDVNFCe.Objetos
{
    /// <summary>
    /// Enumerador de Status de EnvioSefaz
    /// </summary>
    /// <param name="pendenteSefaz">pendente envio a Sefaz, status -1</param>
    /// <param name="enviadoSefaz">enviado a Sefaz, status 0</param>
    public enum enumStEnvioSefaz
    {
        pendenteSefaz = -1,
        /// <summary>
        /// Zero is the enum default, so an unassigned value reads as already sent.
        /// </summary>
        enviadoSefaz = 0
    }
}
