namespace PDVNFCe.TEF
{
    /// <summary>
    /// Stand-in for the Auttar TEF client, whose library is not in this PDV: TEF not available.
    /// </summary>
    public class AuttarAPI : TEFNaoDisponivel
    {
        public override Objetos.enumGerenciadorTEF TipoTEF { get { return Objetos.enumGerenciadorTEF.Auttar; } }
    }
}
