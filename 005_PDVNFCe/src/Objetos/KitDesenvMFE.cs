namespace PDVNFCe.Objetos
{
    /// <summary>
    /// MFE development kit in use; with Fabricante = nenhum the branch's own data is used.
    /// </summary>
    public class KitDesenvMFE
    {
        public enumFabricanteKitDesenvMFE Fabricante { get; set; } = enumFabricanteKitDesenvMFE.nenhum;
        public string CNPJEmissor { get; set; } = "";
        public string InscEstadualEmissor { get; set; } = "";
        public string CNPJSoftwareHouse { get; set; } = "";

        public enumFabricanteKitDesenvMFE obtemFabricanteKitDesenvMFE() { return Fabricante; }
        public string ObtemCNPJEmissor() { return CNPJEmissor; }
        public string ObtemInscEstadualEmissor() { return InscEstadualEmissor; }
        public string ObtemCNPJSoftwareHouse() { return CNPJSoftwareHouse; }
    }
}
