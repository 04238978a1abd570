/*
 * Static helpers for time-stamped file names, culture-dependent formatting, lenient number
 * parsing, substring cuts and spelling money out in Portuguese words. toExtenso splits an amount
 * into three-digit groups, spells each through escreva_parte and adds scale, currency and cents
 * words. The other methods stand alone and share no state.
 */
using System;

namespace WelteTec.Basicos
{
	public static class Funcoes
	{
		/// <summary>
		/// Appends the current day as ddMMyyyy, a dash, the 24-hour time as HHmmss and .txt. The
		/// prefix is therefore followed by eight digits, a dash and six digits.
		/// </summary>
		public static string GeraNomeArquivo(string sNmArq)
		{
			string sRetorno;

			sRetorno = sNmArq + FormatarData(DateTime.Now, "ddMMyyyy") + "-" + FormatarData(DateTime.Now, "HHmmss") + ".txt";
			return sRetorno;
		}

		/// <summary>
		/// sFormato becomes the format part of a composite item, so any DateTime pattern works,
		/// applied in the current culture.
		/// </summary>
		public static string FormatarData(DateTime objeto, string sFormato)
		{
			var sData = objeto;

			string sRetorno = string.Format("{0:" + sFormato + "}", sData);
			return sRetorno;
		}

		/// <summary>
		/// Convert.ToDateTime throws on text that is not a date and turns null into
		/// DateTime.MinValue before formatting.
		/// </summary>
		public static string FormatarData(Object objeto, string sFormato)
		{
			var sData = Convert.ToDateTime(objeto);

			string sRetorno = string.Format("{0:" + sFormato + "}", sData);
			return sRetorno;
		}

		/// <summary>
		/// Text that is not a whole number, or lies outside the int range, yields 0; null throws,
		/// since ToString is called on it.
		/// </summary>
		public static int ToInt32(Object objeto)
		{
			int v;
			return int.TryParse(objeto.ToString(), out v) ? v : 0;
		}

		public static string Formatar(int objeto, string sFormato)
		{
			var sData = objeto;

			string sRetorno = string.Format("{0:" + sFormato + "}", sData);
			return sRetorno;
		}

		/// <summary>
		/// Parses in the current culture, so its decimal separator applies; failure yields 0.
		/// </summary>
		public static double ToDouble(Object objeto)
		{
			double v;
			return double.TryParse(objeto.ToString(), out v) ? v : 0.00;
		}

		public static string Formatar(double objeto, string sFormato)
		{
			var sData = objeto;

			string sRetorno = string.Format("{0:" + sFormato + "}", sData);
			return sRetorno;
		}

		public static long ToLong(object objeto)
		{
			long v;
			return long.TryParse(objeto.ToString(), out v) ? v : 0;
		}

		/// <summary>
		/// Right("123456", 2) gives "56"; null gives "" and a length past the end returns the whole
		/// string.
		/// </summary>
		public static string Right(string strTexto, int intLen)
		{
			if (strTexto == null) return "";

			if (intLen > strTexto.Length)
			{
				return strTexto;
			}
			else
			{
				return strTexto.Substring(strTexto.Length - intLen, intLen);
			}
		}

		/// <summary>
		/// Left("123456", 2) gives "12", with the same null and overlong rules as Right.
		/// </summary>
		public static string Left(string strTexto, int intLen)
		{
			string sRet;

			if (strTexto == null) return "";

			if (intLen > strTexto.Length)
			{
				sRet = strTexto;
			}
			else
			{
				sRet = strTexto.Substring(0, intLen);
			}

			return sRet;
		}


		/// <summary>
		/// Spells a positive amount below 10^15 in upper-case Portuguese reais and centavos;
		/// anything else returns a fixed message. Traced: 1001.50 gives UM MIL E UM REAIS E
		/// CINQUENTA CENTAVOS.
		/// </summary>
		public static string toExtenso(double valor)
		{
			if (valor <= 0.00 | valor >= 1e15)
				return "Valor não suportado pelo sistema.";
			else
			{
				// Fifteen integer digits, the separator and two cents digits make 18 characters,
				// and every Substring below relies on these fixed positions.
				string strValor = valor.ToString("000000000000000.00");
				string semana_extenso = string.Empty;

				// i steps over the trillion, billion, million, thousand and unit groups, then at
				// 15 the separator with the cents. The cents reach escreva_parte as a fraction
				// such as 0.50, because ToDecimal reads the separator in the same culture ToString
				// wrote it.
				for (int i = 0; i <= 15; i += 3)
				{
					semana_extenso += escreva_parte(Convert.ToDecimal(strValor.Substring(i, 3)));
					// A scale word follows a non-zero group, singular for a group of 1, with E
					// added only if some lower digit is non-zero.
					if (i == 0 & semana_extenso != string.Empty)
					{
						if (Convert.ToInt32(strValor.Substring(0, 3)) == 1)
							semana_extenso = semana_extenso + " TRILHÃO" + (Convert.ToDecimal(strValor.Substring(3, 12)) > 0 ? " E " : string.Empty);
						else if (Convert.ToInt32(strValor.Substring(0, 3)) > 1)
							semana_extenso = semana_extenso + " TRILHÕES" + (Convert.ToDecimal(strValor.Substring(3, 12)) > 0 ? " E " : string.Empty);
					}
					else if (i == 3 & semana_extenso != string.Empty)
					{
						if (Convert.ToInt32(strValor.Substring(3, 3)) == 1)
							semana_extenso = semana_extenso + " BILHÃO" + (Convert.ToDecimal(strValor.Substring(6, 9)) > 0 ? " E " : string.Empty);
						else if (Convert.ToInt32(strValor.Substring(3, 3)) > 1)
							semana_extenso = semana_extenso + " BILHÕES" + (Convert.ToDecimal(strValor.Substring(6, 9)) > 0 ? " E " : string.Empty);
					}
					else if (i == 6 & semana_extenso != string.Empty)
					{
						if (Convert.ToInt32(strValor.Substring(6, 3)) == 1)
							semana_extenso = semana_extenso + " MILHÃO" + (Convert.ToDecimal(strValor.Substring(9, 6)) > 0 ? " E " : string.Empty);
						else if (Convert.ToInt32(strValor.Substring(6, 3)) > 1)
							semana_extenso = semana_extenso + " MILHÕES" + (Convert.ToDecimal(strValor.Substring(9, 6)) > 0 ? " E " : string.Empty);
					}
					else if (i == 9 & semana_extenso != string.Empty)
						if (Convert.ToInt32(strValor.Substring(9, 3)) > 0)
							semana_extenso = semana_extenso + " MIL" + (Convert.ToDecimal(strValor.Substring(12, 3)) > 0 ? " E " : string.Empty);
					if (i == 12)
					{
						// If the text ends in a scale word because the lower groups were zero, DE
						// is added, so 2000000 gives DOIS MILHÕES DE REAIS. The length guard keeps
						// short texts out of Substring.
						if (semana_extenso.Length > 8)
							if (semana_extenso.Substring(semana_extenso.Length - 6, 6) == "BILHÃO" | semana_extenso.Substring(semana_extenso.Length - 6, 6) == "MILHÃO")
								semana_extenso += " DE";
							else if (semana_extenso.Substring(semana_extenso.Length - 7, 7) == "BILHÕES" | semana_extenso.Substring(semana_extenso.Length - 7, 7) == "MILHÕES" | semana_extenso.Substring(semana_extenso.Length - 8, 7) == "TRILHÕES")
								semana_extenso += " DE";
							else if (semana_extenso.Substring(semana_extenso.Length - 8, 8) == "TRILHÕES")
								semana_extenso += " DE";
						// REAL only for an integer part of exactly 1; zero adds no word, so 0.50
						// gives CINQUENTA CENTAVOS.
						if (Convert.ToInt64(strValor.Substring(0, 15)) == 1)
							semana_extenso += " REAL";
						else if (Convert.ToInt64(strValor.Substring(0, 15)) > 1)
							semana_extenso += " REAIS";
						if (Convert.ToInt32(strValor.Substring(16, 2)) > 0 && semana_extenso != string.Empty)
							semana_extenso += " E ";
					}
					if (i == 15)
						if (Convert.ToInt32(strValor.Substring(16, 2)) == 1)
							semana_extenso += " CENTAVO";
						else if (Convert.ToInt32(strValor.Substring(16, 2)) > 1)
							semana_extenso += " CENTAVOS";
				}
				return semana_extenso;
			}
		}

		/// <summary>
		/// Spells 1 to 999; zero or less gives an empty string, so empty groups add nothing.
		/// </summary>
		private static string escreva_parte(decimal valor)
		{
			if (valor <= 0) { return string.Empty; }
			else
			{
				string montagem = string.Empty;
				// A fraction is the cents group, scaled to whole cents: 0.05 becomes 5.
				if (valor > 0 & valor < 1)
				{
					valor *= 100;
				}
				string strValor = valor.ToString("000");
				int a1 = Convert.ToInt32(strValor.Substring(0, 1));
				int a2 = Convert.ToInt32(strValor.Substring(1, 1));
				int a3 = Convert.ToInt32(strValor.Substring(2, 1));
				if (a1 == 1) montagem += (a2 + a3 == 0) ? "CEM" : "CENTO";
				else if (a1 == 2) montagem += ("DUZENTOS");
				else if (a1 == 3) montagem += ("TREZENTOS");
				else if (a1 == 4) montagem += ("QUATROCENTOS");
				else if (a1 == 5) montagem += ("QUINHENTOS");
				else if (a1 == 6) montagem += ("SEISCENTOS");
				else if (a1 == 7) montagem += ("SETECENTOS");
				else if (a1 == 8) montagem += ("OITOCENTOS");
				else if (a1 == 9) montagem += ("NOVECENTOS");

				// Tens digit 1 picks a teen word that already holds the units, so 115 gives CENTO
				// E QUINZE.
				if (a2 == 1)
				{
					if (a3 == 0) montagem += ((a1 > 0 ? " E " : string.Empty) + "DEZ");
					else if (a3 == 1) montagem += ((a1 > 0 ? " E " : string.Empty) + "ONZE");
					else if (a3 == 2) montagem += ((a1 > 0 ? " E " : string.Empty) + "DOZE");
					else if (a3 == 3) montagem += ((a1 > 0 ? " E " : string.Empty) + "TREZE");
					else if (a3 == 4) montagem += ((a1 > 0 ? " E " : string.Empty) + "QUATORZE");
					else if (a3 == 5) montagem += ((a1 > 0 ? " E " : string.Empty) + "QUINZE");
					else if (a3 == 6) montagem += ((a1 > 0 ? " E " : string.Empty) + "DEZESSEIS");
					else if (a3 == 7) montagem += ((a1 > 0 ? " E " : string.Empty) + "DEZESSETE");
					else if (a3 == 8) montagem += ((a1 > 0 ? " E " : string.Empty) + "DEZOITO");
					else if (a3 == 9) montagem += ((a1 > 0 ? " E " : string.Empty) + "DEZENOVE");
				}
				else if (a2 == 2) montagem += ((a1 > 0 ? " E " : string.Empty) + "VINTE");
				else if (a2 == 3) montagem += ((a1 > 0 ? " E " : string.Empty) + "TRINTA");
				else if (a2 == 4) montagem += ((a1 > 0 ? " E " : string.Empty) + "QUARENTA");
				else if (a2 == 5) montagem += ((a1 > 0 ? " E " : string.Empty) + "CINQUENTA");
				else if (a2 == 6) montagem += ((a1 > 0 ? " E " : string.Empty) + "SESSENTA");
				else if (a2 == 7) montagem += ((a1 > 0 ? " E " : string.Empty) + "SETENTA");
				else if (a2 == 8) montagem += ((a1 > 0 ? " E " : string.Empty) + "OITENTA");
				else if (a2 == 9) montagem += ((a1 > 0 ? " E " : string.Empty) + "NOVENTA");

				// Units join with E after other words: 342 gives TREZENTOS E QUARENTA E DOIS.
				if (strValor.Substring(1, 1) != "1" & a3 != 0 & montagem != string.Empty) montagem += " E ";
				if (strValor.Substring(1, 1) != "1")
					if (a3 == 1) montagem += ("UM");
					else if (a3 == 2) montagem += ("DOIS");
					else if (a3 == 3) montagem += ("TRÊS");
					else if (a3 == 4) montagem += ("QUATRO");
					else if (a3 == 5) montagem += ("CINCO");
					else if (a3 == 6) montagem += ("SEIS");
					else if (a3 == 7) montagem += ("SETE");
					else if (a3 == 8) montagem += ("OITO");
					else if (a3 == 9) montagem += ("NOVE");

				return montagem;
			}
		}
	}
}
