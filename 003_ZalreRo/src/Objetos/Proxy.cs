namespace ZalreRo.Objetos
{
    /// <summary>
    /// HTTP proxy for the calls to SEFAZ and to the external emitters.
    /// </summary>
    public class Proxy
    {
        public string Endereco { get; set; }
        public string Usuario { get; set; }
        public string Senha { get; set; }
    }
}
