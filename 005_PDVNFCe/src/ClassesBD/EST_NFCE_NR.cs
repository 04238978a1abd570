using System;

namespace PDVNFCe.ClassesBD
{
    /// <summary>
    /// Classe Mapeada da tabela EST_NFCE_NR
    /// </summary>
    [Serializable()]
    internal class EST_NFCE_NR
    {

        /// <summary>
        /// Campo CD_EMP da tabela EST_NFCE_NR
        /// </summary>	
        private int _cd_emp;
        /// <summary>
        /// Campo CD_FILIAL da tabela EST_NFCE_NR
        /// </summary>	
        private int _cd_filial;
        /// <summary>
        /// Campo CD_NF_SERIE da tabela EST_NFCE_NR
        /// </summary>	
        private string _cd_nf_serie;
        /// <summary>
        /// Campo CD_NF da tabela EST_NFCE_NR
        /// </summary>	
        private long _cd_nf;

        /// <summary>
        /// Campo da Chave primária
        /// </summary>	
        public static string _FieldID = "cd_nf_serie";


        /// <summary>
        /// Construtor da Classe
        /// </summary>	
        public EST_NFCE_NR()
        {
        }

        /// <summary>
        /// Campo CD_EMP da tabela EST_NFCE_NR
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Required]
        public int cd_emp
        {
            // The _FieldID in this class names cd_nf_serie alone, while the Key attributes mark
            // cd_emp, cd_filial and cd_nf_serie. Code that uses only _FieldID sees just one of the
            // three key columns.
            get { return _cd_emp; }
            set
            {
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "cd_emp" });
                _cd_emp = value;
            }
        }
        /// <summary>
        /// Campo CD_FILIAL da tabela EST_NFCE_NR
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Required]
        public int cd_filial
        {
            get { return _cd_filial; }
            set
            {
                // Any int passes, because Required cannot fail on a value type. A failed check
                // throws before the assignment.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "cd_filial" });
                _cd_filial = value;
            }
        }
        /// <summary>
        /// Campo CD_NF_SERIE da tabela EST_NFCE_NR
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Required]
        public string cd_nf_serie
        {
            get { return _cd_nf_serie; }
            set
            {
                // Null, empty and whitespace-only series values throw ValidationException, and the
                // stored series stays unchanged.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "cd_nf_serie" });
                _cd_nf_serie = value;
            }
        }
        /// <summary>
        /// Campo CD_NF da tabela EST_NFCE_NR
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Campo cd_nf da nfce deve ser informado")]
        public long cd_nf
        {
            get { return _cd_nf; }
            set
            {
                // Required never fails for a long, so a number of 0 or less is accepted and
                // stored.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "cd_nf" });
                _cd_nf = value;
            }
        }

    }
}
