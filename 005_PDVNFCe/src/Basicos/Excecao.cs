/*
 * Exception whose constructor writes "Exceção: " and the message to the system log.
 */
using System;

namespace PDVNFCe.Basicos
{
    public class Excecao : Exception
    {
        public Excecao(string mensagem)
            : base(mensagem)
        {
            clsFuncoes.LogSistema("Exceção: " + mensagem, false, false);
        }
    }
}
