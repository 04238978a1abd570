/*
 * Holds a cd_vd key and a data_envio date, plus a static FieldID that starts as "cd_vd", the name
 * of the key property. Both instance setters validate through Validator.ValidateProperty before
 * storing, and neither can reject a value of its type.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Data.SqlClient;

namespace PDVNFCe.ClassesBD
{
    public class PDV_VD_RESHOP_CONSLD
    {
        #region Declares Variaveis

        private long _cd_vd;
        private System.DateTime _data_envio;

        #endregion Declares Variaveis

        #region Properties

        /// <summary>
        /// FieldID is static and public, so a change made through the field or through FieldID is
        /// seen by every instance.
        /// </summary>
        public static string _FieldID = "cd_vd";
        public static string FieldID
        {
            get { return _FieldID; }
            set { _FieldID = value; }
        }

        //Properties code will all go here.

        //Sections divided up by primary keys and data fields

        [Key()]
        [Required()]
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
        /// DataType.Date does not strip the time of day, so a full DateTime is stored as given.
        /// </summary>
        [DataType(DataType.Date)]
        public System.DateTime data_envio
        {
            get
            {
                return _data_envio;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "data_envio" });
                _data_envio = value;
            }
        }

        #endregion Properties
    }
}
