using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Data.SqlClient;

namespace PDVNFCe.ClassesBD
{
    /// <summary>
    /// A voucher or store-credit slip used in a sale. The key includes cd_ctr_vale_cp, so one sale
    /// can use several vouchers.
    /// </summary>
    public class PDV_VD_RC_CLI_FIDELI_VALE_COMPRA
    {
        #region Declares Variaveis

        private int _cd_emp;      //Cod.Empresa
        private int _cd_filial;   //Cod.Filial
        private long _cd_vd;       //Cod.Do Venda
        private long _cd_ctr_vale_cp;      //Numero do Vale-Compra/Voucher - Caso seja Vale-Compra(tb ele mesmo) ou para Voucher depende da Loja e será o "Numero de validação" ou "Id da transação" este valor deve estar contido no campo (Auxiliar1) do MEIOS PGTO da tabela FV-CLI.
        private double _vlr_vale_cp;       //Valor do Vale-Compra
        private string _nr_autorizacao;    //Referente MEIO-PAG com Autorização e validar o Nro da autorização (obrigatorio se (necessitaNsu=S) tabela FV-CLI campo (Auxiliar1)
        #endregion Declares Variaveis

        #region Properties

        //Properties code will all go here.

        //Sections divided up by primary keys and data fields

        [Required]
        [Key]
        public int cd_emp
        {
            get
            {
                return _cd_emp;
            }
            set
            {
                // ValidateProperty throws before the field is written. Required on value types
                // always passes, so 0 is kept.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_emp" });
                _cd_emp = value;
            }
        }

        [Required()]
        [Key]
        public int cd_filial
        {
            get
            {
                return _cd_filial;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_filial" });
                _cd_filial = value;
            }
        }

        [Required()]
        [Key]
        public long cd_vd
        {
            get
            {
                return _cd_vd;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_vd" });
                _cd_vd = value;
            }
        }

        /// <summary>
        /// Required cannot fail on a long, so a voucher number of 0 is stored without error.
        /// </summary>
        [Required()]
        [Key]
        public long cd_ctr_vale_cp
        {
            get
            {
                return _cd_ctr_vale_cp;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_ctr_vale_cp" });
                _cd_ctr_vale_cp = value;
            }
        }

        /// <summary>
        /// Currency is a display hint only. 0 and negative amounts pass.
        /// </summary>
        [Required()]
        [DataType(DataType.Currency)]
        public double vlr_vale_cp
        {
            get
            {
                return _vlr_vale_cp;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_vale_cp" });
                _vlr_vale_cp = value;
            }
        }

        /// <summary>
        /// Required rejects null, empty and whitespace. StringLength then rejects more than 50
        /// characters, so a 51-character value throws and the old value stays.
        /// </summary>
        [Required()]
        [StringLength(50, ErrorMessage = "Campo numero da autorização não pode conter mais que 50 caracteres.")]
        public string nr_autorizacao
        {
            get
            {
                return _nr_autorizacao;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nr_autorizacao" });
                _nr_autorizacao = value;
            }
        }

        #endregion Properties
    }
}
