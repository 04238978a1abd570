using System;
using PDVNFCe.Objetos;
using PDVNFCe.TEF;

namespace PDVNFCe.RecargaCel
{
    /// <summary>
    /// Interface para os métodos de recarga de celular
    /// </summary>
    public interface iRecargaCelular : IDisposable
    {
        #region Métodos
        /// <summary>
        /// Método para efetuar a recarga de celular
        /// </summary>
        bool EfetuaRecargaCelular(ref clsOperTEF objOperTEF);

        /// <summary>
        /// Método para confirmar ou desfazer a recarga de celular realizada na 
        /// adquirente de tef
        /// </summary>
        bool FinalizaRecargaCelular(ref clsOperTEF objOperTEF,
                                    enumCartaoStTEFFinaliza eStsFinalizacao);
        #endregion
    }
}
