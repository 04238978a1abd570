/*
 * Keeps one record per item with five key-marked values, a product code, two Decimal amounts and
 * several free strings. Each setter passes the new value to Validator.ValidateProperty under the
 * property's own name and assigns only if that call returns. Only the key-marked properties and
 * cd_prod carry attributes, all of them Required on an int or long, which cannot be null, so no
 * value this class receives is rejected.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    public class PDV_VD_IT_BELTARO_INTEGRACAO
    {
        private int _cd_emp;
        private int _cd_filial;
        private long _cd_vd;
        private int _qt_desc_item;
        private int _cd_it;
        private long _cd_prod;
        private string _ean;
        private string _produto_descricao;
        private Decimal _valor_itec;
        private Decimal _valor_aplicado_integracao;
        private string _integracao;
        private string _id_promocao;
        private string _cod_bin;
        private string _titulo_promocao;

        /// <summary>
        /// Public static and settable, so it is shared by every instance; it starts as the name of
        /// cd_it.
        /// </summary>
        public static string _FieldID = "cd_it";

        public static string FieldID
        {
            get { return _FieldID; }
            set { _FieldID = value; }
        }

        /// <summary>
        /// cd_emp, cd_filial, cd_vd, qt_desc_item and cd_it are the five Key-marked properties;
        /// Validator does not check Key, so two objects with the same five values are not detected
        /// here.
        /// </summary>
        [Key]
        [Required]
        public int cd_emp
        {
            get { return _cd_emp; }
            set
            {
                // MemberName must match a public property of this type exactly, or
                // ValidateProperty throws ArgumentException; renaming a property without changing
                // this string breaks its setter.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_emp" });
                _cd_emp = value;
            }
        }
        [Key]
        [Required]
        public int cd_filial
        {
            get { return _cd_filial; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_filial" });
                _cd_filial = value;
            }
        }
        [Key]
        [Required]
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
        /// qt_desc_item is part of the key; any int, 0 or negative included, passes validation.
        /// </summary>
        [Key]
        [Required]
        public int qt_desc_item
        {
            get { return _qt_desc_item; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "qt_desc_item" });
                _qt_desc_item = value;
            }
        }
        [Key]
        [Required]
        public int cd_it
        {
            get { return _cd_it; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_it" });
                _cd_it = value;
            }
        }
        /// <summary>
        /// Required but not Key; as a long it starts at 0 and 0 passes, so Required here never
        /// throws.
        /// </summary>
        [Required]
        public long cd_prod
        {
            get { return _cd_prod; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_prod" });
                _cd_prod = value;
            }
        }
        /// <summary>
        /// ean and produto_descricao have no attributes, so null, empty or text of any length is
        /// stored as given.
        /// </summary>
        public string ean
        {
            get { return _ean; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "ean" });
                _ean = value;
            }
        }
        public string produto_descricao
        {
            get { return _produto_descricao; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "produto_descricao" });
                _produto_descricao = value;
            }
        }
        /// <summary>
        /// Decimal keeps base-ten amounts exactly, so 10.10 minus 0.10 gives 10.00; nothing here
        /// ties valor_itec to valor_aplicado_integracao.
        /// </summary>
        public Decimal valor_itec
        {
            get { return _valor_itec; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "valor_itec" });
                _valor_itec = value;
            }
        }
        public Decimal valor_aplicado_integracao
        {
            get { return _valor_aplicado_integracao; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "valor_aplicado_integracao" });
                _valor_aplicado_integracao = value;
            }
        }
        /// <summary>
        /// integracao, id_promocao and titulo_promocao are unchecked strings, and null is accepted
        /// for each.
        /// </summary>
        public string integracao
        {
            get { return _integracao; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "integracao" });
                _integracao = value;
            }
        }
        public string id_promocao
        {
            get { return _id_promocao; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "id_promocao" });
                _id_promocao = value;
            }
        }
        /// <summary>
        /// Unlike PDV_VD_BELTARO_INTEGRACAO_BINS.cod_bin, this property has no StringLength limit, so
        /// a value accepted here can be longer than 6 characters.
        /// </summary>
        public string cod_bin
        {
            get { return _cod_bin; }
            set
            {
                // cod_bin also lacks Required, so null or "" is stored here, where the BINS class
                // would throw.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cod_bin" });
                _cod_bin = value;
            }
        }
        public string titulo_promocao
        {
            get { return _titulo_promocao; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "titulo_promocao" });
                _titulo_promocao = value;
            }
        }
    }
}
