using System.Linq;
using System.Text;

namespace ZalreRo.Basicos
{
    internal static class ExtensionMethods
    {
        /// <summary>
        /// The text's UTF-8 bytes in hexadecimal (QR code fields dhEmi and digVal).
        /// </summary>
        public static string ToHexadecimal(this string strTexto)
        {
            return string.Concat(Encoding.UTF8.GetBytes(strTexto ?? "").Select(b => b.ToString("x2")));
        }
    }
}
