/*
 * Holds eight values for one record keyed on cd_pesq, cd_emp, cd_filial and cd_vd, each behind a
 * property whose setter runs Validator.ValidateProperty before storing the value. Every key
 * property is an int, so its Required attribute accepts every value. cd_cli, nt_pesq, dt_pesq and
 * hr_pesq carry no attributes at all. No setter here can reject a value of its declared type.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Data.SqlClient;

namespace PDVNFCe.ClassesBD
{
    public class PDV_VD_PESQ_SATISFACAO
    {
        #region Declares Variaveis

        private int _cd_pesq;  //Código da Pesquisa
        private int _cd_emp;        //Empresa
        private int _cd_filial;     //Filial
        /// <summary>
        /// cd_vd is declared int, so it ranges only up to int.MaxValue, 2147483647. Assigning a
        /// long needs an explicit cast, which wraps larger values in an unchecked context.
        /// </summary>
        private int _cd_vd;
        private int _cd_cli;        //Código do cliente da pesquisa
        /// <summary>
        /// nt_pesq has no range attribute, so any int, negative included, is stored.
        /// </summary>
        private int _nt_pesq;
        /// <summary>
        /// dt_pesq and hr_pesq are two separate DateTime values, and nothing here ties the time
        /// part of one to the other. Both read DateTime.MinValue until set.
        /// </summary>
        private DateTime _dt_pesq;
        private DateTime _hr_pesq;

        #endregion Declares Variaveis

        #region Properties

        /// <summary>
        /// The order of Key and Required has no effect on validation.
        /// </summary>
        [Key]
        [Required()]
        public int cd_pesq
        {
            get
            {
                return _cd_pesq;
            }
            set
            {
                // Validation precedes the assignment, so a thrown exception leaves _cd_pesq
                // unchanged.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_pesq" });
                _cd_pesq = value;
            }
        }

        [Key]
        [Required()]
        public int cd_emp
        {
            get
            {
                return _cd_emp;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_emp" });
                _cd_emp = value;
            }
        }

        [Key]
        [Required()]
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

        [Key]
        [Required()]
        public int cd_vd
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

        public int cd_cli
        {
            get
            {
                return _cd_cli;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_cli" });
                _cd_cli = value;
            }
        }

        public int nt_pesq
        {
            get
            {
                return _nt_pesq;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nt_pesq" });
                _nt_pesq = value;
            }
        }

        public DateTime dt_pesq
        {
            get
            {
                return _dt_pesq;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "dt_pesq" });
                _dt_pesq = value;
            }
        }

        public DateTime hr_pesq
        {
            get
            {
                return _hr_pesq;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "hr_pesq" });
                _hr_pesq = value;
            }
        }

        #endregion Properties
    }
}
