namespace PDVNFCe.Objetos
{
    /// <summary>
    /// Technical contact written in the NFC-e (infRespTec).
    /// </summary>
    public class ResponsavelTecnico
    {
        public string CNPJ { get; set; } = "";
        public string Contato { get; set; } = "";
        public string Email { get; set; } = "";
        public string Telefone { get; set; } = "";
        public string IdCSRT { get; set; } = "";
        public string HashCSRT { get; set; } = "";
    }
}
