/*
 * Holds one record of a user code with IP address, machine, system, version and date-time text,
 * each kept in a private field behind a setter. Every setter runs Validator.ValidateProperty for
 * its own property before storing the value. None of these properties carries a validation
 * attribute, so any value of the right type is accepted.
 */
namespace PDVNFCe.ClassesBD
{
    using System.ComponentModel.DataAnnotations;

    public class PRC_SISTEMAS_CTR_VERSAO
    {
        /// <summary>
        /// Static, so the identifier name is shared by all instances, and a change made through
        /// FieldID affects every later reader.
        /// </summary>
        public static string _FieldID = "cd_usu";

        public static string FieldID
        {
            get
            {
                return _FieldID;
            }
            set
            {
                _FieldID = value;
            }
        }

        private long _cd_usu;
        private string _end_ip;
        private string _maquina;
        private string _sistema;
        private string _versao;
        private string _data_hora;

        public long cd_usu
        {
            get => _cd_usu;
            set
            {
                // Validation runs before the assignment, so a value that throws leaves the
                // previous field value in place.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(cd_usu) });
                _cd_usu = value;
            }
        }

        public string end_ip
        {
            get => _end_ip;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(end_ip) });
                _end_ip = value;
            }
        }

        public string maquina
        {
            get => _maquina;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(maquina) });
                _maquina = value;
            }
        }

        public string sistema
        {
            get => _sistema;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(sistema) });
                _sistema = value;
            }
        }

        public string versao
        {
            get => _versao;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(versao) });
                _versao = value;
            }
        }

        public string data_hora
        {
            get => _data_hora;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(data_hora) });
                _data_hora = value;
            }
        }
    }
}
