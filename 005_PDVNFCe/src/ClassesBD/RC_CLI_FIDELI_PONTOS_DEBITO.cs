/*
 * Models one row keyed by CD_CTR_PONTOS, holding CD_EMP, CD_CLI, QTDE_PONTOS, DT_CAD, CD_USU,
 * CD_MT_PONTO and APP_NAME. Each setter checks the incoming value against that property's
 * DataAnnotations attributes through Validator.ValidateProperty. That call throws
 * ValidationException with the attribute's message before the private field changes. Because the
 * fields are written only in these setters, an instance never holds a value that failed its rule.
 */
namespace PDVNFCe.ClassesBD
{
    using System;
    using System.ComponentModel.DataAnnotations;

    internal class RC_CLI_FIDELI_PONTOS_DEBITO
    {
        /// <summary>
        /// Matches the property marked Key. Being static, it is shared by every instance.
        /// </summary>
        public static string _FieldID = "CD_CTR_PONTOS";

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

        private long _CD_CTR_PONTOS;
        private int _CD_EMP;
        private long _CD_CLI;
        private double _QTDE_PONTOS;
        private DateTime _DT_CAD;
        private long _CD_USU;
        private long _CD_MT_PONTO;
        private string _APP_NAME;

        /// <summary>
        /// Required cannot fail on value types such as int, long and DateTime, because they are
        /// never null; an unset CD_EMP simply stays 0.
        /// </summary>
        [Required(ErrorMessage = "Campo CD_EMP deve ser informado")]
        public int CD_EMP
        {
            get => _CD_EMP;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(CD_EMP) });
                _CD_EMP = value;
            }
        }

        [Required(ErrorMessage = "Campo CD_CTR_PONTOS deve ser informado"), Key]
        public long CD_CTR_PONTOS
        {
            get => _CD_CTR_PONTOS;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(CD_CTR_PONTOS) });
                _CD_CTR_PONTOS = value;
            }
        }

        [Required(ErrorMessage = "Campo CD_CLI deve ser informado")]
        public long CD_CLI
        {
            get => _CD_CLI;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(CD_CLI) });
                _CD_CLI = value;
            }
        }

        /// <summary>
        /// Carries no attributes, so any double is accepted, including zero and negatives.
        /// </summary>
        public double QTDE_PONTOS
        {
            get => _QTDE_PONTOS;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(QTDE_PONTOS) });
                _QTDE_PONTOS = value;
            }
        }

        /// <summary>
        /// DataType only labels the value as a date. Validation does not strip the time part, so
        /// DT_CAD keeps whatever time it is given.
        /// </summary>
        [Required(ErrorMessage = "Campo DT_CAD deve ser informado."), DataType(DataType.Date)]
        public DateTime DT_CAD
        {
            get => _DT_CAD;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(DT_CAD) });
                _DT_CAD = value;
            }
        }

        [Required(ErrorMessage = "Campo CD_USU deve ser informado")]
        public long CD_USU
        {
            get => _CD_USU;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(CD_USU) });
                _CD_USU = value;
            }
        }

        [Required(ErrorMessage = "Campo CD_MT_PONTO deve ser informado")]
        public long CD_MT_PONTO
        {
            get => _CD_MT_PONTO;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(CD_MT_PONTO) });
                _CD_MT_PONTO = value;
            }
        }

        /// <summary>
        /// The one rule in this class that can reject input: Required on a string refuses null,
        /// empty and whitespace-only values.
        /// </summary>
        [Required(ErrorMessage = "Campo APP_NAME deve ser informado.")]
        public string APP_NAME
        {
            get => _APP_NAME;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(APP_NAME) });
                _APP_NAME = value;
            }
        }
    }
}
