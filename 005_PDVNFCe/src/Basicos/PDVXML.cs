using System.Diagnostics;
using System.Reflection;

namespace PDVNFCe.Basicos
{
    /// <summary>
    /// Configuration section names, each equal to the name of the property used to read it.
    /// </summary>
    public static class PDVXML
    {
        // Declarando como um campo no lado direito das propriedades da classe.
        public static SecaoServerDB SecaoServerDB = new SecaoServerDB();
        public static SecaoImpressora SecaoImpressora = new SecaoImpressora();
        public static SecaoParametrosCaixa SecaoCaixa = new SecaoParametrosCaixa();
        public static SecaoOutrosParametros SecaoOutrosParametros = new SecaoOutrosParametros();
        public static SecaoDadosDTef SecaoDTef = new SecaoDadosDTef();

        // Declarando as propriedades que retornaram o nome da seção, com base no nome da 
        // propriedade sem o prefixo "get_".
        public static string ServerDB { get { return ObtemNomeSecao(); } }
        public static string Impressora { get { return ObtemNomeSecao(); } }
        public static string ParametrosCaixa { get { return ObtemNomeSecao(); } }
        public static string DadosDTef { get { return ObtemNomeSecao(); } }
        public static string OutrosParametros { get { return ObtemNomeSecao(); } }

        // Método utilizado para retornar o nome da seção.
        private static string ObtemNomeSecao()
        {
            // Obtendo informações sobre o método anterior na pilha de execução.
            StackFrame sfFrame = new StackFrame(1);

            // Obtendo o método que se encontra na área de execução da anterior.
            MethodBase mbBase = sfFrame.GetMethod();

            // Obtendo o nome da seção com base no nome do método chamador, removendo o prefixo "get_".
            string retorno = mbBase.Name.Replace("get_", string.Empty);

            // For example, a call from get_Impressora returns "Impressora".
            return retorno;
        }
    }

    /// <summary>
    /// Base class for sections whose tag name is the name of the calling property.
    /// </summary>
    public abstract class Secao
    {
        /// <summary>
        /// Must be called directly from a property getter; any other caller gets its own method
        /// name back.
        /// </summary>
        protected string ObtemNomeTag()
        {
            // Obtendo informações sobre o método anterior na pilha de execução.
            StackFrame sfFrame = new StackFrame(1);

            // Obtendo o método que se encontra na área de execução da anterior.
            MethodBase mbBase = sfFrame.GetMethod();

            // Obtendo o nome da seção com base no nome do método chamador, removendo o prefixo "get_".
            string retorno = mbBase.Name.Replace("get_", string.Empty);

            return retorno;
        }
    }

    public class SecaoServerDB : Secao
    {
        public string Host { get { return ObtemNomeTag(); } }
        public string DataBase { get { return ObtemNomeTag(); } }
        public string UserName { get { return ObtemNomeTag(); } }
        public string Password { get { return ObtemNomeTag(); } }
        public string Port { get { return ObtemNomeTag(); } }
        public string CommandTimeout { get { return ObtemNomeTag(); } }
    }

    public class SecaoImpressora : Secao
    {
        public string Fabricante { get { return ObtemNomeTag(); } }
        public string PortaImpressora { get { return ObtemNomeTag(); } }
        public string VelocidadePorta { get { return ObtemNomeTag(); } }
        public string Termica { get { return ObtemNomeTag(); } }
        public string ECFNaoDisp { get { return ObtemNomeTag(); } }
    }
    public class SecaoParametrosCaixa : Secao
    {
        public string Empresa { get { return ObtemNomeTag(); } }
        public string Filial { get { return ObtemNomeTag(); } }
        public string Caixa { get { return ObtemNomeTag(); } }
        public string ContigenciaManual { get { return ObtemNomeTag(); } }
        public string PortaPinPadScope { get { return ObtemNomeTag(); } }
        public string MensagemPinPadScope { get { return ObtemNomeTag(); } }
    }
    public class SecaoDadosDTef : Secao
    {
        public string CaminhoConfig { get { return ObtemNomeTag(); } }
    }
    public class SecaoOutrosParametros : Secao
    {
        /// <summary>
        /// These tag names are fixed strings and do not follow the property names, so renaming a
        /// property does not change the tag.
        /// </summary>
        public string ProximaNumeracaoNota { get { return "Parametro1"; } }
        public string SerieNota { get { return "Parametro2"; } }
        public string BloqueadoDuplicidade { get { return "Parametro3"; } }
        public string PortaPinPadQR { get { return "PortaPinPad"; } }
    }
}
