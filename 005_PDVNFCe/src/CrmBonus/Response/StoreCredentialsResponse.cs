/*
 * Maps a store credentials record whose JSON names are camelCase, unlike the snake_case request
 * types.
 */
using Newtonsoft.Json;

namespace PDVNFCe.CrmBonus.Response
{
    public class StoreCredentialsResponse
    {
        /// <summary>
        /// Id and ErpId are non-nullable ints, so a missing value reads as 0.
        /// </summary>
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("cnpj")]
        public string Cnpj { get; set; }

        /// <summary>
        /// Holds the authorization value as received; nothing in this type parses or checks it.
        /// </summary>
        [JsonProperty("authorization")]
        public string Authorization { get; set; }

        [JsonProperty("codigoEmpresa")]
        public string CodigoEmpresa { get; set; }

        [JsonProperty("telefone")]
        public string Telefone { get; set; }

        [JsonProperty("erpId")]
        public int ErpId { get; set; }

        [JsonProperty("erpNome")]
        public string ErpNome { get; set; }

        [JsonProperty("usuario")]
        public string Usuario { get; set; }

        [JsonProperty("senha")]
        public string Senha { get; set; }

    }

}
