using System;
using System.Globalization;
using System.Linq;
using WelteTec.Basicos;

namespace PDVNFCe.Basicos
{
    public static class ExtensionMethods
    {
        private static readonly CultureInfo CulturaBR = new CultureInfo("pt-BR");

        /// <summary>
        /// Numeric here means any IConvertible other than string, DBNull or DateTime, so bool and
        /// char also pass. Such values go through Convert, and everything else is parsed from its
        /// text.
        /// </summary>
        private static bool EhNumero(object objeto)
        {
            return objeto is IConvertible && !(objeto is string) && !(objeto is DBNull) && !(objeto is DateTime);
        }

        /// <summary>
        /// Null becomes the empty string, so the parsing helpers never receive null.
        /// </summary>
        private static string Texto(object objeto)
        {
            return objeto == null ? "" : objeto.ToString();
        }

        /// <summary>
        /// This reads the current culture, so under pt-BR ParaFormatoMoeda and the AdicionarInteiro
        /// helpers emit "," and under the invariant culture they emit ".".
        /// </summary>
        private static string SeparadorDecimal
        {
            get { return CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator; }
        }

        #region -> Conversões

        public static double ToDouble(this object objeto)
        {
            return EhNumero(objeto) ? Convert.ToDouble(objeto) : Funcoes.ToDouble(Texto(objeto));
        }

        public static int ToInt32(this object objeto)
        {
            return EhNumero(objeto) ? Convert.ToInt32(objeto) : Funcoes.ToInt32(Texto(objeto));
        }

        public static long ToLong(this object objeto)
        {
            return EhNumero(objeto) ? Convert.ToInt64(objeto) : Funcoes.ToLong(Texto(objeto));
        }

        public static decimal ToDecimal(this object objeto)
        {
            decimal v;
            // Text that doesn't parse, including null and empty, yields 0. Parsing uses the
            // current culture.
            return EhNumero(objeto) ? Convert.ToDecimal(objeto) : decimal.TryParse(Texto(objeto), out v) ? v : 0;
        }

        public static float ToFloat(this object objeto)
        {
            return (float)objeto.ToDouble();
        }

        public static bool ToBool(this object objeto)
        {
            if (objeto is bool) return (bool)objeto;
            if (EhNumero(objeto)) return Convert.ToDouble(objeto) != 0;
            string s = Texto(objeto).Trim().ToUpper();
            // The comparison is case-insensitive after trimming. "true", "s", "sim", "y" or any
            // nonzero number gives true. Anything else, including "N" and empty text, gives false.
            return s == "TRUE" || s == "S" || s == "SIM" || s == "Y" || (s.IsNumeric() && s.ToDouble() != 0);
        }

        public static DateTime ToDate(this object objeto)
        {
            if (objeto is DateTime) return (DateTime)objeto;
            DateTime dt;
            string s = Texto(objeto).Trim();
            // pt-BR is tried first, so slash-separated text is read day first. The current culture
            // is only a fallback.
            if (DateTime.TryParse(s, CulturaBR, DateTimeStyles.None, out dt) || DateTime.TryParse(s, out dt)) return dt;
            // Unparseable or empty text returns DateTime.MinValue, which IsDate and FormatarData
            // read as "not a date".
            return DateTime.MinValue;
        }

        public static string ToStr(this double valor)
        {
            // The invariant culture always writes "." as the decimal separator, whatever the
            // machine culture.
            return valor.ToString(CultureInfo.InvariantCulture);
        }

        public static bool IsNumeric(this object objeto)
        {
            double v;
            // Text is checked with NumberStyles.Number in the current culture, so group separators
            // and a leading sign are accepted.
            return EhNumero(objeto) || double.TryParse(Texto(objeto), NumberStyles.Number, CultureInfo.CurrentCulture, out v);
        }

        public static bool IsDate(this object objeto)
        {
            return objeto is DateTime || objeto.ToDate() != DateTime.MinValue;
        }

        #endregion

        #region -> Formatação

        public static string Formatar(this double valor, string sFormato = "N2")
        {
            return Funcoes.Formatar(valor, sFormato);
        }

        public static string Formatar(this int valor, string sFormato)
        {
            return Funcoes.Formatar(valor, sFormato);
        }

        public static string Formatar(this object objeto, string sFormato = "N2")
        {
            // Boxed numbers use the raw format string through string.Format in the current
            // culture. Numeric text goes through Funcoes.Formatar instead.
            if (EhNumero(objeto)) return string.Format("{0:" + sFormato + "}", objeto);
            if (objeto.IsNumeric()) return Funcoes.Formatar(objeto.ToDouble(), sFormato);
            // Dates are tried only after numbers, so digit-only text is always formatted as a
            // number.
            if (objeto.IsDate()) return objeto.FormatarData(sFormato);
            return Texto(objeto);
        }

        public static string FormatarData(this DateTime data, string sFormato)
        {
            return Funcoes.FormatarData(data, sFormato);
        }

        public static string FormatarData(this object objeto, string sFormato)
        {
            return objeto.IsDate() ? Funcoes.FormatarData(objeto.ToDate(), sFormato) : "";
        }

        public static string PreparaData(this object objeto)
        {
            // This returns a quoted yyyy-MM-dd literal for concatenation into SQL, or the bare
            // NULL keyword when the value isn't a date.
            return objeto.IsDate() ? "'" + objeto.ToDate().ToString("yyyy-MM-dd") + "'" : "NULL";
        }

        public static string PreparaDataHora(this DateTime data)
        {
            return "'" + data.ToString("yyyy-MM-dd HH:mm:ss") + "'";
        }

        public static string FormatarTexto(this string strTexto, int intTamanho, char chrPreenche)
        {
            // The text is left-padded to intTamanho and then only the rightmost intTamanho
            // characters are kept. "7" with 3 and '0' gives "007", and "12345" with 3 gives "345".
            return Funcoes.Right((strTexto ?? "").PadLeft(intTamanho, chrPreenche), intTamanho);
        }

        public static string ParaFormatoMoeda(this string strTexto)
        {
            // Only digits are kept, padded to at least three, with the separator placed before the
            // last two. Under pt-BR, "5" gives "0,05" and "1234" gives "12,34".
            string digitos = strTexto.LimpaNumeros().PadLeft(3, '0');
            return digitos.Insert(digitos.Length - 2, SeparadorDecimal);
        }

        public static string AdicionarInteiroAoTexto(this string strTexto)
        {
            return "0" + SeparadorDecimal + strTexto;
        }

        public static string AdicionarInteiroAoTextoCom1Digito(this string strTexto)
        {
            return "0" + SeparadorDecimal + "0" + strTexto;
        }

        public static string AdicionaZeroNaFrenteDoTexto(this string strTexto)
        {
            return "0" + strTexto;
        }

        #endregion

        #region -> Enum

        /// <summary>
        /// Texto do [Description] do membro; sem ele, o nome do membro (ou o número, se indefinido).
        /// </summary>
        public static string GetDescription(this Enum valor)
        {
            System.Reflection.FieldInfo campo = valor.GetType().GetField(valor.ToString());
            var atributo = campo == null ? null : (System.ComponentModel.DescriptionAttribute)Attribute.GetCustomAttribute(campo, typeof(System.ComponentModel.DescriptionAttribute));
            return atributo == null ? valor.ToString() : atributo.Description;
        }

        #endregion

        #region -> Texto

        public static string Left(this string strTexto, int intLen)
        {
            return Funcoes.Left(strTexto, intLen);
        }

        public static string Right(this string strTexto, int intLen)
        {
            return Funcoes.Right(strTexto, intLen);
        }

        public static string Mid(this string strTexto, int intInicio, int intLen)
        {
            string s = strTexto ?? "";
            // Positions are 1-based, and a start below 1 counts as 1. Mid("ABCDE", 2, 3) gives
            // "BCD". A start past the end or a negative length gives "".
            int inicio = Math.Min(Math.Max(intInicio, 1) - 1, s.Length);
            return s.Substring(inicio, Math.Max(0, Math.Min(intLen, s.Length - inicio)));
        }

        public static string strReverse(this string strTexto)
        {
            return new string((strTexto ?? "").Reverse().ToArray());
        }

        #endregion
    }
}
