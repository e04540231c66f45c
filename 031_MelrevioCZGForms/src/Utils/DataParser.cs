/*
 * Parses double and float text that uses either '.' or ',' as its decimal mark. Each method first
 * rewrites both characters to the current culture's decimal separator, then parses with the
 * current culture, allowing signs, whitespace and exponents. The Try methods return false on bad
 * text and the others throw; strVal must not be null.
 */
using System.Globalization;

namespace Melrevio.CZGForms.Utils
{
    public static class DataParser
    {
        public static bool TryParseDouble(string strVal, out double val)
        {
            // With ',' as the culture separator, '3.14' becomes '3,14' and parses to 3.14. Text
            // with thousands marks, such as '1,234.5', gets two decimal marks and does not parse.
            var sVal = strVal.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            sVal = sVal.Replace(",", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);

            return double.TryParse(sVal, NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.CurrentCulture, out val);
        }

        public static double ParseDouble(string strVal)
        {
            var sVal = strVal.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            sVal = sVal.Replace(",", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);

            return double.Parse(sVal, NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.CurrentCulture);
        }

        public static bool TryParseFloat(string strVal, out float val)
        {
            var sVal = strVal.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            sVal = sVal.Replace(",", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);

            return float.TryParse(sVal, NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.CurrentCulture, out val);
        }

        public static float ParseFloat(string strVal)
        {
            var sVal = strVal.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            sVal = sVal.Replace(",", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);

            return float.Parse(sVal, NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.CurrentCulture);
        }
    }
}
