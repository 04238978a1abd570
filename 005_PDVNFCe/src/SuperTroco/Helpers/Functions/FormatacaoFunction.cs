/*
 * Turns a numeric amount into a decimal. It chooses a text formatting step by the length of the
 * amount's string form, then parses the result with ExtensionMethods.ToDecimal.
 */
using PDVNFCe.SuperTroco.Helpers.Dto;
using PDVNFCe.Basicos;

namespace PDVNFCe.SuperTroco.Helpers.Functions
{
    public class FormatacaoFunction
    {
        public static decimal TextoContinuoParaDecimal(
            double valor)
        {
            // valor.ToString() follows the current culture. The value 5 takes this branch, 25
            // takes the next one, and 150 or 0.5 take the last.
            if (valor.ToString().Length == 1)
            {
                return ExtensionMethods.ToDecimal(valor.ToString().AdicionarInteiroAoTextoCom1Digito());
            }
            else if (valor.ToString().Length == 2)
            {
                return ExtensionMethods.ToDecimal(valor.ToString().AdicionarInteiroAoTexto());
            }
            return ExtensionMethods.ToDecimal(valor.ToString().ParaFormatoMoeda());
        }
    }
}
