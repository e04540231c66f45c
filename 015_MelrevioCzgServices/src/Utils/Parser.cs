/*
 * Parses double and float values from text that uses either '.' or ',' as the decimal mark. Each
 * method first turns both characters into the current culture's decimal separator. It then parses
 * with the current culture and a fixed set of styles that allow surrounding whitespace, a leading
 * or trailing sign, a decimal point, thousands separators and an exponent. The Try methods return
 * false on failure, and the Parse methods throw. A null string throws NullReferenceException from
 * Replace in every method, including the Try ones.
 */
using System.Globalization;


namespace Melrevio.CzgServices.Utils
{
    static public class Parser
    {
        /// <summary>
        /// Безопастно попытаться преобразить строку к значению типа double 
        /// </summary>
        /// <param name="strVal">строка значения</param>
        /// <param name="val">значение</param>
        /// <returns></returns>
        static public bool TryParseDouble(string strVal, out double val)
        {
            // For example, in a culture whose separator is ',', both "3.5" and "3,5" become "3,5"
            // and parse to 3.5. Because commas are rewritten too, in a culture whose separator is
            // '.', "1,234" becomes "1.234" and parses to 1.234.
            var buf = strVal.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            buf = buf.Replace(",", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);

            // Compared with NumberStyles.Float, this set also accepts a trailing sign and group
            // separators, so "2.5-" parses to -2.5.
            return double.TryParse(buf,
                NumberStyles.AllowLeadingWhite |
                NumberStyles.AllowTrailingWhite |
                NumberStyles.AllowLeadingSign |
                NumberStyles.AllowTrailingSign |
                NumberStyles.AllowDecimalPoint |
                NumberStyles.AllowThousands |
                NumberStyles.AllowExponent,
                CultureInfo.CurrentCulture,
                out val);
        }
        /// <summary>
        /// Преобразовать строку к типу double
        /// </summary>
        /// <param name="strVal">строка</param>
        /// <returns>Значение</returns>
        static public double ParseDouble(string strVal)
        {
            // Uses the same normalization as TryParseDouble, but malformed text throws
            // FormatException instead of returning false.
            var buf = strVal.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            buf = buf.Replace(",", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);

            return double.Parse(buf,
                NumberStyles.AllowLeadingWhite |
                NumberStyles.AllowTrailingWhite |
                NumberStyles.AllowLeadingSign |
                NumberStyles.AllowTrailingSign |
                NumberStyles.AllowDecimalPoint |
                NumberStyles.AllowThousands |
                NumberStyles.AllowExponent,
                CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Безопастно попытаться преобразить строку к значению типа Single
        /// </summary>
        /// <param name="strVal">строка значения</param>
        /// <param name="val">значение</param>
        /// <returns></returns>
        static public bool TryParseFloat(string strVal, out float val)
        {
            // The float version of the same steps, with the same handling of commas and dots.
            var buf = strVal.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            buf = buf.Replace(",", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);

            return float.TryParse(buf,
                NumberStyles.AllowLeadingWhite |
                NumberStyles.AllowTrailingWhite |
                NumberStyles.AllowLeadingSign |
                NumberStyles.AllowTrailingSign |
                NumberStyles.AllowDecimalPoint |
                NumberStyles.AllowThousands |
                NumberStyles.AllowExponent,
                CultureInfo.CurrentCulture,
                out val);
        }
        /// <summary>
        /// Преобразовать строку к типу float
        /// </summary>
        /// <param name="strVal">строка</param>
        /// <returns>Значение</returns>
        static public float ParseFloat(string strVal)
        {
            // Throws on text that TryParseFloat would reject.
            var buf = strVal.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            buf = buf.Replace(",", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);

            return float.Parse(buf,
                NumberStyles.AllowLeadingWhite |
                NumberStyles.AllowTrailingWhite |
                NumberStyles.AllowLeadingSign |
                NumberStyles.AllowTrailingSign |
                NumberStyles.AllowDecimalPoint |
                NumberStyles.AllowThousands |
                NumberStyles.AllowExponent,
                CultureInfo.CurrentCulture);
        }
    }
}
