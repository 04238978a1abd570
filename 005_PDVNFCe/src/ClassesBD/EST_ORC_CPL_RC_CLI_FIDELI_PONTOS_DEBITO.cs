using System;

namespace PDVNFCe.ClassesBD
{
    /// <summary>
    /// Classe Mapeada da tabela EST_ORC_CPL_RC_CLI_FIDELI_PONTOS_DEBITO
    /// </summary>
    [Serializable()]
    internal class EST_ORC_CPL_RC_CLI_FIDELI_PONTOS_DEBITO
    {

        /// <summary>
        /// Campo CD_EMP da tabela EST_ORC_CPL_RC_CLI_FIDELI_PONTOS_DEBITO
        /// </summary>	
        private int _CD_EMP;
        /// <summary>
        /// Campo CD_FILIAL da tabela EST_ORC_CPL_RC_CLI_FIDELI_PONTOS_DEBITO
        /// </summary>	
        private int _CD_FILIAL;
        /// <summary>
        /// Campo CD_ORC da tabela EST_ORC_CPL_RC_CLI_FIDELI_PONTOS_DEBITO
        /// </summary>	
        private long _CD_ORC;
        /// <summary>
        /// Campo CD_PROD da tabela EST_ORC_CPL_RC_CLI_FIDELI_PONTOS_DEBITO
        /// </summary>	
        private long _CD_PROD;
        /// <summary>
        /// Campo CD_CTR_PONTOS da tabela EST_ORC_CPL_RC_CLI_FIDELI_PONTOS_DEBITO
        /// </summary>	
        private long _CD_CTR_PONTOS;

        /// <summary>
        /// Campo da Chave primária
        /// </summary>	
        public static string _FieldID = "CD_CTR_PONTOS";

        /// <summary>
        /// Campo da chave primária
        /// </summary>
        public static string FieldID
        {
            // The key column name is shared by all instances through the static field.
            get { return _FieldID; }
            // Setting this changes the key name for the whole process, and the new name is not
            // checked against the properties.
            set { _FieldID = value; }
        }


        /// <summary>
        /// Construtor da Classe
        /// </summary>	
        public EST_ORC_CPL_RC_CLI_FIDELI_PONTOS_DEBITO()
        {
        }

        /// <summary>
        /// Campo CD_EMP da tabela EST_ORC_CPL_RC_CLI_FIDELI_PONTOS_DEBITO
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Campo CD_EMP deve ser informado")]
        public int CD_EMP
        {
            get { return _CD_EMP; }
            set
            {
                // This Required check can never throw for an int, so 0 is stored like any other
                // value.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "CD_EMP" });
                _CD_EMP = value;
            }
        }
        /// <summary>
        /// Campo CD_FILIAL da tabela EST_ORC_CPL_RC_CLI_FIDELI_PONTOS_DEBITO
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Campo CD_FILIAL deve ser informado")]
        public int CD_FILIAL
        {
            get { return _CD_FILIAL; }
            set
            {
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "CD_FILIAL" });
                _CD_FILIAL = value;
            }
        }
        /// <summary>
        /// Campo CD_ORC da tabela EST_ORC_CPL_RC_CLI_FIDELI_PONTOS_DEBITO
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Campo CD_ORC deve ser informado")]
        [System.ComponentModel.DataAnnotations.Key]
        public long CD_ORC
        {
            get { return _CD_ORC; }
            set
            {
                // This is one of the three columns marked Key, yet any long passes, including 0. A
                // failed check would throw before the field changes.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "CD_ORC" });
                _CD_ORC = value;
            }
        }
        /// <summary>
        /// Campo CD_PROD da tabela EST_ORC_CPL_RC_CLI_FIDELI_PONTOS_DEBITO
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Campo CD_PROD deve ser informado")]
        [System.ComponentModel.DataAnnotations.Key]
        public long CD_PROD
        {
            get { return _CD_PROD; }
            set
            {
                // Any long is accepted. The Key attribute is metadata only and does not take part
                // in ValidateProperty.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "CD_PROD" });
                _CD_PROD = value;
            }
        }
        /// <summary>
        /// Campo CD_CTR_PONTOS da tabela EST_ORC_CPL_RC_CLI_FIDELI_PONTOS_DEBITO
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Campo CD_CTR_PONTOS deve ser informado")]
        [System.ComponentModel.DataAnnotations.Key]
        public long CD_CTR_PONTOS
        {
            get { return _CD_CTR_PONTOS; }
            set
            {
                // Required on a long cannot fail, so any number of points control code is stored.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "CD_CTR_PONTOS" });
                _CD_CTR_PONTOS = value;
            }
        }

    }
}
