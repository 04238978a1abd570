/*
 * Converts DateTime values to compact digit strings, yyyyMMdd for dates and HHmmss for times. It
 * also turns such strings back into readable forms with colons, slashes or hyphens.
 */
using System;
using System.Linq;
namespace PDVNFCe.SuperTroco.Helpers.Functions
{
    public class DataFunction
    {
        public static string ExtraiDataTexto(
            DateTime date)
        {
            return
                $"{date.Year.ToString("0000")}{date.Month.ToString("00")}{date.Day.ToString("00")}";
        }

        public static string ExtraiHoraTexto(
            DateTime date)
        {
            // Hour uses the 24-hour value, so 2:30:05 PM gives "143005".
            return
                $"{date.Hour.ToString("00")}{date.Minute.ToString("00")}{date.Second.ToString("00")}";
        }

        public static string FormataHoraTextoComDoisPontos(
            string hora)
        {
            // Any length other than six returns an empty string instead of throwing. The
            // characters are not checked, only their positions, so "143005" gives "14:30:05".
            if (hora.Count() != 6)
                return string.Empty;

            string strHora = hora.Substring(0, 2);
            string strMinuto = hora.Substring(2, 2);
            string strSegundo = hora.Substring(4, 2);

            return $"{strHora}:{strMinuto}:{strSegundo}";
        }

        public static string FormataDataTextoComBarras(
            string data)
        {
            if (data.Count() != 8)
                return string.Empty;

            string strAno = data.Substring(0, 4);
            string strMes = data.Substring(4, 2);
            string strDia = data.Substring(6, 2);

            // Reorders yyyyMMdd into day, month and year. A string that is not exactly eight
            // characters long gives an empty string.
            return $"{strDia}/{strMes}/{strAno}";
        }

        public static string FormataDataTextoComHifens(
            string data)
        {
            if (data.Count() != 8)
                return string.Empty;

            string strAno = data.Substring(0, 4);
            string strMes = data.Substring(4, 2);
            string strDia = data.Substring(6, 2);

            return $"{strDia}-{strMes}-{strAno}";
        }
    }
}
