/*
 * Holds one record keyed by four Key-marked values, with cd_nf, cd_serie, chv_nfce, the xml_nfce
 * and json_nfce texts, an int st_sinc and a DateTime dt_vd. It has no access modifier, so it is
 * internal to its assembly, and unlike the other record classes it has no static FieldID. Each
 * setter validates before assigning, but Required on an int or long never fails and the other
 * properties have no attributes, so every value is accepted.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    class PDV_VD_NFCE_SINCRONISMO
    {
        private int _cd_emp;
        private int _cd_filial;
        private int _cd_cx;
        private long _cd_vd;
        private long _cd_nf;
        private string _cd_serie;
        private string _chv_nfce;
        private string _xml_nfce;
        private string _json_nfce;
        private int _st_sinc;
        private DateTime _dt_vd;

        /// <summary>
        /// cd_emp, cd_filial, cd_cx and cd_vd carry Key; Validator ignores Key, so no uniqueness is
        /// checked, and each of them accepts 0.
        /// </summary>
        [Required]
        [Key]
        public int cd_emp
        {
            get { return _cd_emp; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_emp" });
                _cd_emp = value;
            }
        }
        [Required]
        [Key]
        public int cd_filial
        {
            get { return _cd_filial; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_filial" });
                _cd_filial = value;
            }
        }
        [Required]
        [Key]
        public int cd_cx
        {
            get { return _cd_cx; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_cx" });
                _cd_cx = value;
            }
        }
        [Required]
        [Key]
        public long cd_vd
        {
            get { return _cd_vd; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_vd" });
                _cd_vd = value;
            }
        }
        /// <summary>
        /// cd_nf is outside the key and holds 0 until set.
        /// </summary>
        public long cd_nf
        {
            get { return _cd_nf; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_nf" });
                _cd_nf = value;
            }
        }
        /// <summary>
        /// cd_serie and chv_nfce are unchecked strings, so null, "" and any length pass.
        /// </summary>
        public string cd_serie
        {
            get { return _cd_serie; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_serie" });
                _cd_serie = value;
            }
        }
        public string chv_nfce
        {
            get { return _chv_nfce; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "chv_nfce" });
                _chv_nfce = value;
            }
        }
        /// <summary>
        /// xml_nfce and json_nfce take text of any size, and nothing here checks that it is
        /// well-formed XML or JSON.
        /// </summary>
        public string xml_nfce
        {
            get { return _xml_nfce; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "xml_nfce" });
                _xml_nfce = value;
            }
        }
        public string json_nfce
        {
            get { return _json_nfce; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "json_nfce" });
                _json_nfce = value;
            }
        }
        /// <summary>
        /// Any int is accepted, negative ones included; before the first set it reads 0.
        /// </summary>
        public int st_sinc
        {
            get { return _st_sinc; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "st_sinc" });
                _st_sinc = value;
            }
        }
        /// <summary>
        /// As a value type dt_vd is never null; until set it holds DateTime.MinValue, and an
        /// assigned value keeps the Kind it was given.
        /// </summary>
        public DateTime dt_vd
        {
            get { return _dt_vd; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "dt_vd" });
                _dt_vd = value;
            }
        }
    }
}
