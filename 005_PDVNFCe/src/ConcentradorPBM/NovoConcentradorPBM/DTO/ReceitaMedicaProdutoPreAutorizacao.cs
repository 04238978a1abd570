using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ConcentradorPBM.NovoConcentradorPBM.DTO
{
    /// <summary>
    /// Prescriber or dispenser council registration sent with a product pre-authorization request.
    /// All three fields are plain strings with no validation attributes, so null, empty or overlong
    /// values pass through unchanged to whatever reads this object.
    /// </summary>
    public class ReceitaMedicaProdutoPreAutorizacao
    {
        /// <summary>
        ///Campo utilizado para informar o número do registro do conselho, da equipe de saúde, do prescritor ou do dispensador especializado.
        /// </summary>
        public string NumeroRegistroConselho { get; set; }

        /// <summary>
        /// Campo utilizado para informar a UF do registro do conselho, da equipe de saúde, do prescritor ou do dispensador especializado.
        /// </summary>
        public string UF { get; set; }

        /// <summary>
        /// Campo utilizado para informar o tipo de conselho de registro da equipe de saúde do prescritor ou do dispensador especializado, de acordo com tabela anexa no início do documento.
        /// </summary>
        public string TipoConselho { get; set; }
    }
}
