using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.PersistenciaDB
{
    public sealed class ValidaDataAnotattions
    {
        /// <summary>
        /// Runs every declared attribute with validateAllProperties true, not only Required. An
        /// object with no errors gives an empty list, never null.
        /// </summary>
        public static IEnumerable<ValidationResult> getValidationErros(object obj)
        {
            // Retorno da lista
            var results = new List<ValidationResult>();

            // Objeto de validação
            var context = new ValidationContext(obj, serviceProvider: null, items: null);

            // Valida e coloca a lista de erros
            System.ComponentModel.DataAnnotations.Validator.TryValidateObject(obj, context, results, true);

            // Retorna os erros
            return results;
        }

    }
}
