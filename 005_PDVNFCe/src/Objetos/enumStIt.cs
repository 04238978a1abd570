namespace PDVNFCe.Objetos
{
    /// <summary>
    /// Item status (st_it) values left off printed item lists; 2 is enumStProdVd.stCancelado.
    /// </summary>
    public enum enumStIt
    {
        StCancelaSeqAnt = 2,
        StAcrescimo = 3
    }
}
