namespace ZalreRo.Objetos
{
    public enum enumPlataformaSO
    {
        /// <summary>
        /// Linux is 0, so an unset value reads as Linux.
        /// </summary>
        Linux,
        Windows
    }
}
