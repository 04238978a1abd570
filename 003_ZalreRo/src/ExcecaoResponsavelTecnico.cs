using System;

namespace ZalreRo
{
    /// <summary>
    /// SEFAZ refused the note over the technical-responsible group (infRespTec).
    /// </summary>
    public class ExcecaoResponsavelTecnico : Exception
    {
        public ExcecaoResponsavelTecnico(string message) : base(message)
        {
        }
    }
}
