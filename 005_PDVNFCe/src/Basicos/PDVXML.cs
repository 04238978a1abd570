using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;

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
        public static string ServerDB { [MethodImpl(MethodImplOptions.NoInlining)] get { return ObtemNomeSecao(); } }
        public static string Impressora { [MethodImpl(MethodImplOptions.NoInlining)] get { return ObtemNomeSecao(); } }
        public static string ParametrosCaixa { [MethodImpl(MethodImplOptions.NoInlining)] get { return ObtemNomeSecao(); } }
        public static string DadosDTef { [MethodImpl(MethodImplOptions.NoInlining)] get { return ObtemNomeSecao(); } }
        public static string OutrosParametros { [MethodImpl(MethodImplOptions.NoInlining)] get { return ObtemNomeSecao(); } }

        // Método utilizado para retornar o nome da seção.
        [MethodImpl(MethodImplOptions.NoInlining)]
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
        [MethodImpl(MethodImplOptions.NoInlining)]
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
        public string Host { [MethodImpl(MethodImplOptions.NoInlining)] get { return ObtemNomeTag(); } }
        public string DataBase { [MethodImpl(MethodImplOptions.NoInlining)] get { return ObtemNomeTag(); } }
        public string UserName { [MethodImpl(MethodImplOptions.NoInlining)] get { return ObtemNomeTag(); } }
        public string Password { [MethodImpl(MethodImplOptions.NoInlining)] get { return ObtemNomeTag(); } }
        public string Port { [MethodImpl(MethodImplOptions.NoInlining)] get { return ObtemNomeTag(); } }
        public string CommandTimeout { [MethodImpl(MethodImplOptions.NoInlining)] get { return ObtemNomeTag(); } }
    }

    public class SecaoImpressora : Secao
    {
        public string Fabricante { [MethodImpl(MethodImplOptions.NoInlining)] get { return ObtemNomeTag(); } }
        public string PortaImpressora { [MethodImpl(MethodImplOptions.NoInlining)] get { return ObtemNomeTag(); } }
        public string VelocidadePorta { [MethodImpl(MethodImplOptions.NoInlining)] get { return ObtemNomeTag(); } }
        public string Termica { [MethodImpl(MethodImplOptions.NoInlining)] get { return ObtemNomeTag(); } }
        public string ECFNaoDisp { [MethodImpl(MethodImplOptions.NoInlining)] get { return ObtemNomeTag(); } }
    }
    public class SecaoParametrosCaixa : Secao
    {
        public string Empresa { [MethodImpl(MethodImplOptions.NoInlining)] get { return ObtemNomeTag(); } }
        public string Filial { [MethodImpl(MethodImplOptions.NoInlining)] get { return ObtemNomeTag(); } }
        public string Caixa { [MethodImpl(MethodImplOptions.NoInlining)] get { return ObtemNomeTag(); } }
        public string ContigenciaManual { [MethodImpl(MethodImplOptions.NoInlining)] get { return ObtemNomeTag(); } }
        public string PortaPinPadScope { [MethodImpl(MethodImplOptions.NoInlining)] get { return ObtemNomeTag(); } }
        public string MensagemPinPadScope { [MethodImpl(MethodImplOptions.NoInlining)] get { return ObtemNomeTag(); } }
    }
    public class SecaoDadosDTef : Secao
    {
        public string CaminhoConfig { [MethodImpl(MethodImplOptions.NoInlining)] get { return ObtemNomeTag(); } }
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
