/*
 * Two server roles, 0 and 1, each with a Portuguese Description caption for display.
 */
using System.ComponentModel;

namespace PDVNFCe.Objetos
{
    public enum enumServidorWS
    {
        [Description("Servidor de Orçamento")]
        enumServidorWSOrc = 0,
        [Description("Servidor de Televendas")]
        enumServidorWSTelevendas = 1
    }
}
