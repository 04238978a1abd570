using System;

namespace ZalreRo
{
    /// <summary>
    /// The digital certificate could not be loaded (missing, wrong password or not in the store).
    /// </summary>
    public class ExcecaoCertificadoDigital : Exception
    {
        public ExcecaoCertificadoDigital(string message) : base(message)
        {
        }
    }
}
