namespace ZalreRo.Objetos
{
    public enum enumRespostaPinpad
    {
        /// <summary>
        /// Sim is 0, so an unset value reads as Sim, not Nao.
        /// </summary>
        Sim,
        Nao
    }
}
