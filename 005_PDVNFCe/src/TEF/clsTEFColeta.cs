using System;
using System.Collections.Generic;

namespace PDVNFCe.TEF
{
    //Classe para Coleta de dados
    public class clsTEFColeta
    {
        //Dados de Coleta
        private List<KeyValuePair<string, string>> _KeyParLstOpcoes;

        /// <summary>
        /// The length limits default to 0. Nothing in this class checks that the minimum does not
        /// exceed the maximum.
        /// </summary>
        private short _sIntTamanhoMaximo = 0;

        private short _sIntTamanhoMinimo = 0;

        //code respresentation for the instance's type
        private TypeCode _TipoDoCampo;

        /// <summary>
        /// Holds the typed answer. It starts as an empty string, not null.
        /// </summary>
        private string _sOpcaoDigitada = string.Empty;

        private bool _bIsPassWord = false;

        private int _intTipoCampo;

        /// <summary>
        /// The back and cancel flags start false. They are only set when the operator chooses back
        /// or cancel.
        /// </summary>
        private bool _bVoltar = false;

        private bool _bCancela = false;

        private string _sMsgCliente = string.Empty;

        private string _sMsgOperador = string.Empty;

        //Utilizado para saber quando é uma coleta por Digitação
        private bool _bColetaDigitacao = false;
        //Utilizado para saber quando é uma coleta por opção de tipo de cartão
        private bool _bColetaTipoCartao = false;

        //Utilizado para habilitar e desabilitar botão, por exemplo caso já tenha entrado uam opção
        //desabilita-se o botão voltar
        private bool _bHabilitaBotaoVoltar = false;


        //Utilizado para habilitar e desabilitar botão, por exemplo caso já tenha entrado uam opção
        //desabilita-se o botão OK, obrigando o usuário mudar a opção
        private bool _bHabilitaBotaoOK = false;


        //Utilizado para habilitar e desabilitar botão, por exemplo caso já tenha entrado uam opção
        //desabilita-se o botão OK, obrigando o usuário mudar a opção
        private bool _bHabilitaBotaoCancelar = false;


        /// <summary>
        /// The backing fields default to false, so the constructor enables all three buttons. Each
        /// prompt starts with OK, Cancel and Back available and disables them only when needed.
        /// </summary>
        public clsTEFColeta()
        {
            bHabilitaBotaoOK = true;
            bHabilitaBotaoCancelar = true;
            bHabilitaBotaoVoltar = true;            
        }

        /// <summary>
        /// No list is created by default, so this is null for a typing prompt until options are
        /// assigned.
        /// </summary>
        public List<KeyValuePair<string, string>> KeyParLstOpcoes
        {
            get { return _KeyParLstOpcoes; }
            set { _KeyParLstOpcoes = value; }
        }

        public short sIntTamanhoMaximo
        {
            get { return _sIntTamanhoMaximo; }
            set { _sIntTamanhoMaximo = value; }
        }

        public short sIntTamanhoMinimo
        {
            get { return _sIntTamanhoMinimo; }
            set { _sIntTamanhoMinimo = value; }
        }

        public TypeCode tipoDoCampo
        {
            get { return _TipoDoCampo; }
            set { _TipoDoCampo = value; }
        }

        public string sOpcaoDigitada
        {
            get { return _sOpcaoDigitada; }
            set { _sOpcaoDigitada = value; }
        }

        public bool bIsPassWord
        {
            get { return _bIsPassWord; }
            set { _bIsPassWord = value; }
        }

        public int intTipoCampo
        {
            get { return _intTipoCampo; }
            set { _intTipoCampo = value; }
        }

        public bool bVoltar
        {
            get { return _bVoltar; }
            set { _bVoltar = value; }
        }

        public bool bCancela
        {
            get { return _bCancela; }
            set { _bCancela = value; }
        }

        public string sMsgOperador
        {
            get { return _sMsgOperador; }
            set { _sMsgOperador = value; }
        }

        public string sMsgCliente
        {
            get { return _sMsgCliente; }
            set { _sMsgCliente = value; }
        }

        //Utilizado para saber quando é uma coleta por Digitação
        public bool bColetaDigitacao
        {
            get { return _bColetaDigitacao; }
            set { _bColetaDigitacao = value; }
        }

        //Utilizado para saber quando é uma coleta por opção de tipo de cartão
        public bool bColetaTipoCartao
        {
            get { return _bColetaTipoCartao; }
            set { _bColetaTipoCartao = value; }
        }

        //Utilizado para habilitar e desabilitar botão, por exemplo caso já tenha entrado uam opção
        //desabilita-se o botão voltar
        public bool bHabilitaBotaoVoltar
        {
            get { return _bHabilitaBotaoVoltar; }
            set { _bHabilitaBotaoVoltar = value; }
        }

        //Utilizado para habilitar e desabilitar botão, por exemplo caso já tenha entrado uam opção
        //desabilita-se o botão OK, obrigando o usuário mudar a opção
        public bool bHabilitaBotaoOK
        {
            get { return _bHabilitaBotaoOK; }
            set { _bHabilitaBotaoOK = value; }
        }

        //Utilizado para habilitar e desabilitar botão, por exemplo caso já tenha entrado uam opção
        //desabilita-se o botão OK, obrigando o usuário mudar a opção
        public bool bHabilitaBotaoCancelar
        {
            get { return _bHabilitaBotaoCancelar; }
            set { _bHabilitaBotaoCancelar = value; }
        }
    }
}
