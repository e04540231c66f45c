/*
 * Converts between an "integer.fraction" digit-count notation and a printf-style float format.
 * With toPrintF true, "5.2" becomes "%8.2f", because the width is 5 + 2 + 1 for the decimal point.
 * With toPrintF false, "%8.2f" has '%' and 'f' removed and becomes "5.2". Input that is not two
 * integers separated by one dot, or whose width is smaller than precision + 1, yields an empty
 * string.
 */
using System;


namespace Melrevio.CzgServices.Utils
{
    /// <summary>
    /// Класс для форматирования значений АП
    /// </summary>
    public static class Formatter
    {
        /// <summary>
        /// Функция форматирует строку
        /// </summary>
        /// <param name="res">строка</param>
        /// <param name="toPrintF">формат написания: true - число.число -> %число.числоf, false - обратное преобразование</param>
        /// <returns>строка</returns>
        public static string OutputFormat(string res, bool toPrintF)
        {
            if (toPrintF)
            {
                var result = res.Split('.');
                int integerDigits, fractionDigits;
                if (result.Length == 2 && Int32.TryParse(result[0], out integerDigits) && Int32.TryParse(result[1], out fractionDigits))
                    return String.Format("%{0}.{1}f", integerDigits + fractionDigits + 1, fractionDigits);
            }
            else
            {
                res = res.Replace("%", "").Replace("f", "");

                var result = res.Split('.');
                int width, precision;
                if (result.Length == 2 && Int32.TryParse(result[0], out width) && Int32.TryParse(result[1], out precision))
                    return (width - precision - 1 >= 0) ? String.Format("{0}.{1}", width - precision - 1, precision) : "";
            }

            return "";
        }


    }
}
