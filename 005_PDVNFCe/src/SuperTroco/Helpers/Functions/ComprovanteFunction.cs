/*
 * Cuts a raw receipt string into Fragmento pieces at each '@' character. It first records every
 * '@' position, then takes the text before the first '@' and the text between each later pair.
 */
using System.Collections.Generic;
using PDVNFCe.SuperTroco.Helpers.Dto;
using PDVNFCe.SuperTroco.Helpers.Http;
using PDVNFCe.SuperTroco.Domain.Models;
namespace PDVNFCe.SuperTroco.Helpers.Functions
{
    public static class ComprovanteFunction
    {
        public static List<Fragmento> TrataComprovanteSuperTroco(string cupomBruto)
        {
            char[] letras = cupomBruto.ToCharArray();
            List<int> indices = new List<int>();
            List<Fragmento> fragmentos = new List<Fragmento>();
            string texto = string.Empty;

            for (int i = 0; i < letras.Length; i++)
            {
                char c = letras[i];
                if (c == '@')
                {
                    indices.Add(i);
                }
            }

            // Text after the last '@' forms no fragment, and a string without any '@' returns an
            // empty list. Two adjacent '@' characters give a fragment with empty text.
            for (int i = 0; i < indices.Count; i++)
            {
                if (i == 0)
                {
                    var indiceArroba = indices[0];
                    texto = cupomBruto.Substring(0, indiceArroba);
                    fragmentos.Add(new Fragmento
                    {
                        Texto = texto,
                        IndiceInicial = 0,
                        IndiceFinal = indices[0]
                    });
                }
                else
                {
                    int indiceAnterior = indices[i - 1];
                    int indiceAtual = indices[i];

                    // For "ab@cd@" the positions are 2 and 5. The first fragment is "ab" with
                    // IndiceInicial 0 and IndiceFinal 2. The second is "cd" with IndiceInicial 3
                    // and IndiceFinal 2, because in this branch IndiceFinal takes the fragment
                    // length rather than the '@' position.
                    texto = cupomBruto.Substring(indiceAnterior + 1, indiceAtual - indiceAnterior - 1);
                    fragmentos.Add(new Fragmento
                    {
                        Texto = texto,
                        IndiceInicial = indiceAnterior + 1,
                        IndiceFinal = indiceAtual - indiceAnterior - 1
                    });
                }
            }

            return fragmentos;
        }
    }
}
