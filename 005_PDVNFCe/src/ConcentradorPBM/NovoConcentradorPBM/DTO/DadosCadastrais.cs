/*
 * Holds a PBM customer's registration details as plain settable properties with no logic of their
 * own. DadosCliente carries one instance in its dadosCadastrais member. Dates, phones, postcode
 * and state are plain strings, so no format is checked here.
 */
namespace PDVNFCe.ConcentradorPBM.NovoConcentradorPBM.DTO
{
    public class DadosCadastrais
    {
        public string nome { get; set; }
        public string nascimento { get; set; }
        public string sexo { get; set; }
        public string email { get; set; }
        public string telefone { get; set; }
        public string telefoneCelular { get; set; }
        public string cep { get; set; }
        public string endereco { get; set; }
        public string complemento { get; set; }
        public string numero { get; set; }
        public string bairro { get; set; }
        public string cidade { get; set; }
        public string uf { get; set; }
        public string rg { get; set; }
        /// <summary>
        /// The four permission flags and ehTitular are nullable, so a value that was never set
        /// stays null and is not the same as false.
        /// </summary>
        public bool? permiteContatoTelefone { get; set; }
        public string telefoneComercial { get; set; }
        public bool? permiteContatoEmail { get; set; }
        public bool? permiteContatoSms { get; set; }
        public bool? permiteContatoCorreio { get; set; }
        public bool? ehTitular { get; set; }
        public string cpf { get; set; }
        public string tpLogradouro { get; set; }
    }
}
