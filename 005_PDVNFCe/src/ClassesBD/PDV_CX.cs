/*
 * Holds one terminal's configuration record as a plain object. Every property setter checks the
 * incoming value against the DataAnnotations attributes on that property before storing it. Each
 * setter builds a ValidationContext for the current instance that names its own property, and
 * Validator.ValidateProperty throws ValidationException on the first rule that fails, so a
 * rejected value never reaches the backing field. Only assignment through a property triggers
 * these checks. A freshly constructed instance keeps unchecked defaults until its properties are
 * set. The three [Key] members together form a composite key, and the static FieldID holds the
 * text "cd_cx", shared by the whole process rather than by each instance.
 */
using PDVNFCe.Objetos;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlClient;

namespace PDVNFCe.ClassesBD
{
    public class PDV_CX
    {
        /// <summary>
        /// Static, so one value is seen by every caller in the process. Setting it through
        /// PDV_CX.FieldID changes it everywhere. The backing _FieldID is public as well, so it can
        /// also be reassigned directly without passing through this property.
        /// </summary>
        public static string FieldID
        {
            get
            {
                return PDV_CX._FieldID;
            }
            set
            {
                PDV_CX._FieldID = value;
            }
        }

        /// <summary>
        /// Starts as the name of the cd_cx property. No validation applies to this field, so any
        /// string, including null or an empty string, can be stored in it.
        /// </summary>
        public static string _FieldID = "cd_cx";

        /// <summary>
        /// The backing fields are written only by the setters below, and only after validation
        /// passes. Until a setter runs they hold the CLR defaults: 0 for ints and enums, null for
        /// strings and DateTime.MinValue for the two DateTime fields. Those defaults are never
        /// validated.
        /// </summary>
        private int _cd_cx;
        private int _cd_emp;
        private int _cd_filial;
        private enumImpFabricante _mdl_imp_fc;
        private string _nm_term;
        private int _sts_pdv;
        private int _util_blnc;
        private int _util_gav;
        private enumImpVelocidadePorta _vel_com_blnc;
        private string _nr_serie_imp;
        private string _id_term_tef;
        private string _versao_software_basico;
        private DateTime _data_gravacao_software_basico;
        private DateTime _hora_gravacao_software_basico;
        private int _nr_propietario_ecf;
        private string _modelo_ecf;
        private string _tipo_ecf;
        private string _codigo_nacional_identificacao_ecf;
        private int _flag_desconto_iss;
        private string _letra_mf_adicional;
        private int _alt_sist;
        private string _ip_caixa;
        private int _flag_consolidado;
        private int _tp_conexao_online;
        private int _manter_conexao_online_ativa;
        private string _host_name;
        private string _caminho_pasta_input_mfe;
        private string _caminho_pasta_output_mfe;
        private string _cod_ativacao_mfe;
        private string _signacmfe;
        private int _emissor;
        private string _pos_qr_beltaro;
        private int _exibe_qrlinx_tela;
        private int _flag_nfse;
        private int _flag_nfce;
        private string _layout_xml_mfe_sat;
        private string _token_tls_fiserv;

        /// <summary>
        /// [Key] is metadata for mappers and is not a ValidationAttribute, so Validator ignores it;
        /// together with cd_emp and cd_filial it marks a three-part key. [Required] on a
        /// non-nullable int can never fail, because the boxed value is never null, so 0 and
        /// negative codes are accepted.
        /// </summary>
        [Key]
        [Required]
        public int cd_cx
        {
            get
            {
                return this._cd_cx;
            }
            set
            {
                // ValidateProperty finds the attributes of the member named by MemberName on this
                // instance and tests value against them, throwing ValidationException on the first
                // failure. The name must match a public property of this type, or an
                // ArgumentException is thrown instead. Renaming a property therefore means
                // renaming this string too, and the same holds for every setter in the class.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "cd_cx"
                });
                // Assignment comes after validation, so a value that throws leaves the previous
                // one in place. The object therefore never holds a value that failed its own
                // attributes.
                this._cd_cx = value;
            }
        }

        [Key]
        [Required]
        public int cd_emp
        {
            get
            {
                return this._cd_emp;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "cd_emp"
                });
                this._cd_emp = value;
            }
        }

        [Key]
        [Required]
        public int cd_filial
        {
            get
            {
                return this._cd_filial;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "cd_filial"
                });
                this._cd_filial = value;
            }
        }

        /// <summary>
        /// Required on an enum cannot fail, and there is no EnumDataType check. An int cast to
        /// enumImpFabricante that matches no named member is therefore stored as is, and this error
        /// message is never produced by this setter.
        /// </summary>
        [Required(ErrorMessage = "Campo modelo da impressora fiscal deve ser informado")]
        public enumImpFabricante mdl_imp_fc
        {
            get
            {
                return this._mdl_imp_fc;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "mdl_imp_fc"
                });
                this._mdl_imp_fc = value;
            }
        }

        /// <summary>
        /// With AllowEmptyStrings = false, Required rejects null, "" and whitespace-only text such
        /// as "   ". StringLength then caps the length at 20. For example, "CAIXA01" (7 characters)
        /// passes, while a 21-character name throws with the StringLength message.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "Campo nome do terminal deve ser informado")]
        [StringLength(20, ErrorMessage = "Campo nome do terminal nao pode conter mais que 20 caracteres")]
        public string nm_term
        {
            get
            {
                return this._nm_term;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "nm_term"
                });
                this._nm_term = value;
            }
        }

        /// <summary>
        /// As with every int marked Required in this class, only the message is defined; the check
        /// itself cannot fail for an int, so any status number is accepted.
        /// </summary>
        [Required(ErrorMessage = "Campo status do PDV deve ser informado")]
        public int sts_pdv
        {
            get
            {
                return this._sts_pdv;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "sts_pdv"
                });
                this._sts_pdv = value;
            }
        }

        /// <summary>
        /// Any int passes here, including values other than 0 and 1; the setter does not restrict
        /// the value to a yes/no range.
        /// </summary>
        [Required(ErrorMessage = "Campo utiliza balanca deve ser informado")]
        public int util_blnc
        {
            get
            {
                return this._util_blnc;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "util_blnc"
                });
                this._util_blnc = value;
            }
        }

        [Required(ErrorMessage = "Campo utiliza gaveta deve ser informado")]
        public int util_gav
        {
            get
            {
                return this._util_gav;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "util_gav"
                });
                this._util_gav = value;
            }
        }

        /// <summary>
        /// Same rule as mdl_imp_fc: any enumImpVelocidadePorta value, named or not, passes the
        /// Required check.
        /// </summary>
        [Required(ErrorMessage = "Campo velocidade de balança deve ser informado")]
        public enumImpVelocidadePorta vel_com_blnc
        {
            get
            {
                return this._vel_com_blnc;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "vel_com_blnc"
                });
                this._vel_com_blnc = value;
            }
        }

        /// <summary>
        /// StringLength treats null as valid, and there is no Required attribute, so the serial
        /// number is optional. Only the length is checked: 40 characters pass and 41 throw.
        /// </summary>
        [StringLength(40, ErrorMessage = "Numero de serie não pode conter mais que 40 caracteres.")]
        public string nr_serie_imp
        {
            get
            {
                return this._nr_serie_imp;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "nr_serie_imp"
                });
                this._nr_serie_imp = value;
            }
        }

        /// <summary>
        /// Has no validation attributes, so ValidateProperty runs but has nothing to check, and any
        /// string, null included, is stored. Every other unattributed property below behaves the
        /// same way.
        /// </summary>
        public string id_term_tef
        {
            get
            {
                return this._id_term_tef;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "id_term_tef"
                });
                this._id_term_tef = value;
            }
        }

        /// <summary>
        /// Null and empty pass; any text over 20 characters throws with this message.
        /// </summary>
        [StringLength(20, ErrorMessage = "Campo versao software basico nao pode conter mais que 20 caracteres")]
        public string versao_software_basico
        {
            get
            {
                return this._versao_software_basico;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "versao_software_basico"
                });
                this._versao_software_basico = value;
            }
        }

        /// <summary>
        /// DataType is only a display and formatting hint, and its validation always succeeds. Any
        /// DateTime is therefore stored unchanged, including one with a time part or
        /// DateTime.MinValue.
        /// </summary>
        [DataType(DataType.Date)]
        public DateTime data_gravacao_software_basico
        {
            get
            {
                return this._data_gravacao_software_basico;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "data_gravacao_software_basico"
                });
                this._data_gravacao_software_basico = value;
            }
        }

        /// <summary>
        /// This is a separate full DateTime with no link to data_gravacao_software_basico. Neither
        /// setter reads or adjusts the other, so the date part of this value may differ from that
        /// field.
        /// </summary>
        [DataType(DataType.DateTime)]
        public DateTime hora_gravacao_software_basico
        {
            get
            {
                return this._hora_gravacao_software_basico;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "hora_gravacao_software_basico"
                });
                this._hora_gravacao_software_basico = value;
            }
        }

        /// <summary>
        /// No attributes, so zero and negative numbers are stored as given.
        /// </summary>
        public int nr_propietario_ecf
        {
            get
            {
                return this._nr_propietario_ecf;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "nr_propietario_ecf"
                });
                this._nr_propietario_ecf = value;
            }
        }

        /// <summary>
        /// Caps the length at 50 characters; null passes because nothing here marks it Required.
        /// </summary>
        [StringLength(50, ErrorMessage = "Modelo do ECF não pode conter mais que 50 caracteres.")]
        public string modelo_ecf
        {
            get
            {
                return this._modelo_ecf;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "modelo_ecf"
                });
                this._modelo_ecf = value;
            }
        }

        /// <summary>
        /// Caps the length at 20 characters; null and empty pass.
        /// </summary>
        [StringLength(20, ErrorMessage = "Tipo do ECF não pode conter mais que 20 caracteres.")]
        public string tipo_ecf
        {
            get
            {
                return this._tipo_ecf;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "tipo_ecf"
                });
                this._tipo_ecf = value;
            }
        }

        /// <summary>
        /// Caps the length at 20 characters; a longer code throws and leaves the previous value
        /// stored.
        /// </summary>
        [StringLength(20, ErrorMessage = "Codigo Nacional Identificacao ECF não pode conter mais que 20 caracteres.")]
        public string codigo_nacional_identificacao_ecf
        {
            get
            {
                return this._codigo_nacional_identificacao_ecf;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "codigo_nacional_identificacao_ecf"
                });
                this._codigo_nacional_identificacao_ecf = value;
            }
        }

        /// <summary>
        /// Required on an int cannot fail, so any integer flag is accepted.
        /// </summary>
        [Required(ErrorMessage = "Campo flag de ISS deve ser informado")]
        public int flag_desconto_iss
        {
            get
            {
                return this._flag_desconto_iss;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "flag_desconto_iss"
                });
                this._flag_desconto_iss = value;
            }
        }

        /// <summary>
        /// Caps the length at 2: "A" and "AB" pass, "ABC" throws. Null and "" pass because there is
        /// no Required attribute.
        /// </summary>
        [StringLength(2, ErrorMessage = "Letra Memoria Fiscal Adicional não pode conter mais que 2 caracteres.")]
        public string letra_mf_adicional
        {
            get
            {
                return this._letra_mf_adicional;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "letra_mf_adicional"
                });
                this._letra_mf_adicional = value;
            }
        }

        /// <summary>
        /// Required on an int cannot fail, so any value is stored.
        /// </summary>
        [Required(ErrorMessage = "Campo alteracao de sistema deve ser informado")]
        public int alt_sist
        {
            get
            {
                return this._alt_sist;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "alt_sist"
                });
                this._alt_sist = value;
            }
        }

        /// <summary>
        /// Only the length is checked, up to 30 characters. The text is not parsed as an address,
        /// so any content within that length is stored.
        /// </summary>
        [StringLength(30, ErrorMessage = "Ip do caixa não pode conter mais que 30 caracteres.")]
        public string ip_caixa
        {
            get
            {
                return this._ip_caixa;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "ip_caixa"
                });
                this._ip_caixa = value;
            }
        }

        /// <summary>
        /// Like every Required int here, this always passes validation.
        /// </summary>
        [Required(ErrorMessage = "Campo flag consolidado deve ser informado")]
        public int flag_consolidado
        {
            get
            {
                return this._flag_consolidado;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "flag_consolidado"
                });
                this._flag_consolidado = value;
            }
        }

        /// <summary>
        /// No attributes; any integer is stored, and nothing in this class ties it to
        /// manter_conexao_online_ativa.
        /// </summary>
        public int tp_conexao_online
        {
            get
            {
                return this._tp_conexao_online;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "tp_conexao_online"
                });
                this._tp_conexao_online = value;
            }
        }

        public int manter_conexao_online_ativa
        {
            get
            {
                return this._manter_conexao_online_ativa;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "manter_conexao_online_ativa"
                });
                this._manter_conexao_online_ativa = value;
            }
        }

        /// <summary>
        /// Caps the length at 50 characters; null and empty pass.
        /// </summary>
        [StringLength(50, ErrorMessage = "Nome do computador não pode conter mais que 50 caracteres.")]
        public string host_name
        {
            get
            {
                return this._host_name;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "host_name"
                });
                this._host_name = value;
            }
        }

        /// <summary>
        /// The path is stored as plain text. The setter does not check that the folder exists, and
        /// it does not compare the path with caminho_pasta_output_mfe.
        /// </summary>
        public string caminho_pasta_input_mfe
        {
            get
            {
                return this._caminho_pasta_input_mfe;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "caminho_pasta_input_mfe"
                });
                this._caminho_pasta_input_mfe = value;
            }
        }

        public string caminho_pasta_output_mfe
        {
            get
            {
                return this._caminho_pasta_output_mfe;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "caminho_pasta_output_mfe"
                });
                this._caminho_pasta_output_mfe = value;
            }
        }

        /// <summary>
        /// No attributes, so any string, including null, is stored.
        /// </summary>
        public string cod_ativacao_mfe
        {
            get
            {
                return this._cod_ativacao_mfe;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "cod_ativacao_mfe"
                });
                this._cod_ativacao_mfe = value;
            }
        }

        public string signacmfe
        {
            get
            {
                return this._signacmfe;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "signacmfe"
                });
                this._signacmfe = value;
            }
        }

        /// <summary>
        /// No attributes; any integer is accepted.
        /// </summary>
        public int emissor
        {
            get
            {
                return this._emissor;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "emissor"
                });
                this._emissor = value;
            }
        }

        public string pos_qr_beltaro
        {
            get
            {
                return this._pos_qr_beltaro;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "pos_qr_beltaro"
                });
                this._pos_qr_beltaro = value;
            }
        }

        /// <summary>
        /// Required on an int cannot fail, so the message is never raised and any value is stored.
        /// </summary>
        [Required(ErrorMessage = "Campo exibe qrlinx deve ser informado")]
        public int exibe_qrlinx_tela
        {
            get
            {
                return this._exibe_qrlinx_tela;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "exibe_qrlinx_tela"
                });
                this._exibe_qrlinx_tela = value;
            }
        }

        /// <summary>
        /// flag_nfse and flag_nfce are independent ints with no attributes. Neither setter reads or
        /// changes the other, so both may hold the same value at once.
        /// </summary>
        public int flag_nfse
        {
            get
            {
                return this._flag_nfse;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "flag_nfse"
                });
                this._flag_nfse = value;
            }
        }

        public int flag_nfce
        {
            get
            {
                return this._flag_nfce;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "flag_nfce"
                });
                this._flag_nfce = value;
            }
        }

        /// <summary>
        /// No attributes, so the setter stores any text without checking its format.
        /// </summary>
        public string layout_xml_mfe_sat
        {
            get
            {
                return this._layout_xml_mfe_sat;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "layout_xml_mfe_sat"
                });
                this._layout_xml_mfe_sat = value;
            }
        }

        /// <summary>
        /// No attributes; null and empty strings are stored as given.
        /// </summary>
        public string token_tls_fiserv
        {
            get
            {
                return this._token_tls_fiserv;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "token_tls_fiserv"
                });
                this._token_tls_fiserv = value;
            }
        }
    }
}
