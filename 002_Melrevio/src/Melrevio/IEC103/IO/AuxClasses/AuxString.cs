/*
 * String helpers for changing the case of the first character and for choosing the Russian word
 * form that agrees with a number.
 */
using System;
using System.Collections.Generic;

namespace Melrevio.IEC103.IO.AuxClasses
{
    /// <summary>
    /// Вспомогательный класс для работы со строками и для формирования часто используемых сообщений диагностики.
    /// </summary>
    public static class AuxString
    {
        /// <summary>
        /// Изменяет регистр первого символа в строке на нижний.
        /// </summary>
        /// <param name="s">Строка, в которой необходимо изменить регистр первого символа.</param>
        /// <returns>Возвращает копию строки s, в котором первый символ имеет нижний регистр.</returns>
        public static string ToLowerFirstChar(string s)
        {
            // Null and empty input both return string.Empty; char.ToLower uses the current
            // culture, and the rest of the string is kept as is.
            if (string.IsNullOrEmpty(s))
                return string.Empty;
            return char.ToLower(s[0]) + s.Substring(1);
        }

        /// <summary>
        /// Изменяет регистр первого символа в строке на верхний.
        /// </summary>
        /// <param name="s">Строка, в которой необходимо изменить регистр первого символа.</param>
        /// <returns>Возвращает копию строки s, в котором первый символ имеет верхний регистр.</returns>
        public static string ToUpperFirstChar(string s)
        {
            // Same rules as ToLowerFirstChar, with char.ToUpper.
            if (string.IsNullOrEmpty(s))
                return string.Empty;
            return char.ToUpper(s[0]) + s.Substring(1);
        }

        /// <summary>
        /// The format number string indexes.
        /// </summary>
        static readonly int[] formatNumberStringIndexes = { 2, 0, 1, 1, 1, 2, 2, 2, 2, 2 };

        /// <summary>
        /// Форматирование строки в соответствии с переданным числом.
        /// </summary>
        /// <param name="number">Число для форматирования строки в соответствии с правилами Русского языка.</param>
        /// <param name="strings_125">
        /// Текст, содержащий указанные форматы. Первый формат употребим на числах <paramref name="number"/>, оканчивающихся цифрами 1, второй - 2, 3 и 4, третий - 5, 6, 7, 8, 9 и 0.
        /// </param>
        /// <returns>
        /// Отформатированная строка.
        /// </returns>
        public static string FormatNumberString(int number, IList<string> strings_125)
        {
            // The last decimal digit picks the form through formatNumberStringIndexes: digit 1
            // maps to index 0, digits 2 to 4 to index 1, and 0 and 5 to 9 to index 2, so for 23
            // the digit is 3 and strings_125[1] is returned. strings_125 must hold at least three
            // entries, and Math.Abs throws OverflowException for int.MinValue.
            return strings_125[formatNumberStringIndexes[Math.Abs(number) % 10]];
        }
    }
}
