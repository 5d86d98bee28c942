using System.Globalization;

namespace Validador.Core.Util
{
    public static class ExtensoesString
    {
        /// <summary>
        /// A decimal amount as pt-BR text with two places ("1234,5" gives "1.234,50"); text that is no
        /// number is returned as it is.
        /// </summary>
        public static string FormatarValorDecimal(this string valor)
        {
            var cultura = new CultureInfo("pt-BR");
            decimal numero;
            return decimal.TryParse(valor, NumberStyles.Number, cultura, out numero) ? numero.ToString("N2", cultura) : valor;
        }
    }
}
