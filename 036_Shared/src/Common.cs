using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

using System.IO;

namespace Shared
{
    /// <summary>
    /// Helpers share one rule: letter checks ignore case under the current culture, digit checks
    /// compare exactly. An empty input passes every StringContainsOnly check, and a null input
    /// throws.
    /// </summary>
    public static class Common
    {
        private const string EngSymbols = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        /// <summary>
        /// Ё is kept here for the letter checks but removed from the table that GetFileEncoding
        /// builds, so the letter offsets there line up with the code page layouts.
        /// </summary>
        private const string RusSymbols = "АБВГДЕЁЖЗИЙКЛМНОПРСТУФХЦЧШЩЪЫЬЭЮЯ";

        private const string NumericSymbols = "1234567890";

        /// <summary>
        /// Попытаться определить кодировку указанного файла
        /// </summary>
        /// <returns>Возвращает найденную кодировку</returns>
        public static Encoding GetFileEncoding(string pathFile)
        {
            // Returns null for a missing file, and also for a file that holds only the three-byte
            // UTF-8 BOM.
            if (!File.Exists(pathFile))
                return null;

            Encoding defaultWin1251 = Encoding.GetEncoding(1251);
            var buffer = File.ReadAllBytes(pathFile);

            #region Проверим, может файл в кодировке UTF-8 но уже с  BOM или просто пустой или 1 байт.

            // With a BOM and at least one byte after it, the plain UTF8 instance is returned, and
            // it writes a BOM when used for output.
            if (buffer.Length > 2 &&
                buffer[0] == 0xEF &&
                buffer[1] == 0xBB &&
                buffer[2] == 0xBF)
            {
                if (buffer.Length > 3)
                    return Encoding.UTF8;
                return null;
            }

            #endregion

            int i = 0;
            // After removing Ё, uppercase letters sit at indexes 0 to 31 and lowercase letters at
            // 32 to 63. The offsets below depend on this order.
            string win1251Chars = RusSymbols.Replace("Ё", string.Empty);

            #region Если не содержит симолов вывалившихся из кодировок, то меняем кодировку на  "new UTF8Encoding(false)". Текущая не изменяется.

            // If strict decoding yields no U+FFFD, the bytes are accepted as UTF-8. This includes
            // pure ASCII and an empty file, both of which end up as UTF-8 without a BOM.
            if (!Encoding.UTF8.GetString(buffer).Any(x => x.Equals('\uFFFD')))
            {
                return new UTF8Encoding(false);
            }

            #endregion

            #region Проверим является ли файл win-1251. Если нет, то проверим является ли файл UTF-8 корректным (без BOM).

            // Reached only when UTF-8 decoding failed somewhere. Bytes up to 127 are skipped, and
            // the first high byte that matches a letter decides the result.
            while (i < (buffer.Length - 1))
            {
                if (buffer[i] > 127)
                {
                    var charCp866 = Encoding.GetEncoding(866).GetString(buffer, i, 1);
                    var charWin1251 = Encoding.GetEncoding(1251).GetString(buffer, i, 1);

                    var checkIndexCp866 = (win1251Chars + win1251Chars.ToLower()).IndexOf(charCp866, StringComparison.Ordinal);
                    var checkIndexWin1251 = (win1251Chars + win1251Chars.ToLower()).IndexOf(charWin1251, StringComparison.Ordinal);

                    // CP866 check: А..п are bytes 128..175, so index 0 maps to 0x80. р..я are
                    // bytes 224..239, so index 48 + 176 = 224. This test runs before the
                    // Windows-1251 test, so a byte that fits both is reported as CP866.
                    if (checkIndexCp866 != -1 && ((checkIndexCp866 + 128 == buffer[i]) || (checkIndexCp866 + 176 == buffer[i])))
                        return Encoding.GetEncoding(866);

                    // Windows-1251 check: А..я are bytes 192..255, so index 0 + 192 = 0xC0 and
                    // index 63 + 192 = 0xFF.
                    if (checkIndexWin1251 != -1 && ((checkIndexWin1251 + 192 == buffer[i])))
                    {
                        #region Символ похож на win-1251, проверим, является ли он частью корректной последовательности UTF-8

                        // Every byte in 0xC0..0xFF is also a UTF-8 lead byte. If the continuation
                        // bytes (10xxxxxx) follow, the sequence is skipped as UTF-8; otherwise the
                        // file is taken as Windows-1251.
                        if (buffer[i] >> 5 == 0x6)
                        {
                            if (i > buffer.Length - 2 || buffer[i + 1] >> 6 != 0x2)
                                return defaultWin1251;
                            // The skip jumps past the continuation bytes so they are not tested as
                            // letters.
                            ++i;
                        }else
                        if (buffer[i] >> 4 == 0xE)
                        {
                            if (i > buffer.Length - 3 || buffer[i + 1] >> 6 != 0x2 || buffer[i + 2] >> 6 != 0x2)
                                return defaultWin1251;
                            i += 2;
                        }else
                        if (buffer[i] >> 3 == 0x1E)
                        {
                            if (i > buffer.Length - 4 || buffer[i + 1] >> 6 != 0x2 || buffer[i + 2] >> 6 != 0x2 || buffer[i + 3] >> 6 != 0x2)
                                return defaultWin1251;
                            i += 3;
                        }
                        else return defaultWin1251;

                        #endregion
                    }
                }
                ++i;
            }

            #endregion

            //Возвращаем кодировку без BOM
            return new UTF8Encoding(false);
        }

        /// <summary>
        /// Проверка строки на содержиме только английских букв
        /// </summary>
        /// <param name="input">Строка, для проферки</param>
        /// <returns>Возвращает true если строка содержит только английские буквы</returns>
        public static bool StringContainsOnlyEngSymbols(string input)
        {
            // The single-character Contains overload with StringComparison is the one from
            // StringExtensions below.
            return input.ToCharArray().All(ch => EngSymbols.Contains(ch.ToString(), StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Проверка строки на содержиме только русских букв 
        /// </summary>
        /// <param name="input">Строка, для проферки</param>
        /// <returns>Возвращает true если строка содержит только русские буквы</returns>
        public static bool StringContainsOnlyRusSymbols(string input)
        {
            return input.ToCharArray().All(ch => RusSymbols.Contains(ch.ToString(), StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Проверка строки на содержиме только цифр 
        /// </summary>
        /// <param name="input">Строка, для проферки</param>
        /// <returns>Возвращает true если строка содержит только цифры</returns>
        public static bool StringContainsOnlyNumeric(string input)
        {
            // Digits use the ordinary ordinal Contains, so no case or culture rule applies.
            return input.ToCharArray().All(ch => NumericSymbols.Contains(ch.ToString()));
        }

        /// <summary>
        /// Проверка строки на содержиме только русских или английских букв 
        /// </summary>
        /// <param name="input">Строка, для проферки</param>
        /// <returns>Возвращает true если строка содержит только русские или английские  буквы</returns>
        public static bool StringContainsOnlyRusAndEngSymbols(string input)
        {
            return input.ToCharArray().All(ch => (EngSymbols + RusSymbols).Contains(ch.ToString(), StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Проверка строки на содержиме только цифр или русских букв
        /// </summary>
        /// <param name="input">Строка, для проферки</param>
        /// <returns>Возвращает true если строка содержит только цифры или русские буквы</returns>
        public static bool StringContainsOnlyNumericAndRusSimbols(string input)
        {
            return input.ToCharArray().All(ch => (RusSymbols + NumericSymbols).Contains(ch.ToString(), StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Проверка строки на содержиме только цифр или английских букв
        /// </summary>
        /// <param name="input">Строка, для проферки</param>
        /// <returns>Возвращает true если строка содержит только цифры или английские буквы</returns>
        public static bool StringContainsOnlyEngSymbolsAndNumeric(string input)
        {
            return input.ToCharArray().All(ch => (EngSymbols + NumericSymbols).Contains(ch.ToString(), StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Проверка строки на содержиме только цифр английских букв  и русских букв
        /// </summary>
        /// <param name="input">Строка, для проферки</param>
        /// <returns>Возвращает true если строка содержит только цифры английские и русские буквы</returns>
        public static bool StringContainsOnlyEngRusSymbolsAndNumeric(string input)
        {
            return input.ToCharArray().All(ch => (EngSymbols + RusSymbols + NumericSymbols).Contains(ch.ToString(), StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Проверка строки на содержиме только английских букв с учетом допустимых исключений
        /// </summary>
        /// <param name="input">Строка, для проферки</param>
        /// <param name="exclusionChar">Массив допустимых для прохождения провекр символов</param>
        /// <returns>Возвращает true если строка содержит только английские буквы</returns>
        public static bool StringContainsOnlyEngSymbolsExclusion(string input, char[] exclusionChar)
        {
            // A null exclusion array means no extra characters are allowed.
            return input.ToCharArray().All(ch => EngSymbols.Contains(ch.ToString(), StringComparison.CurrentCultureIgnoreCase) || (exclusionChar != null && exclusionChar.Contains(ch)));
        }

        /// <summary>
        /// Проверка строки на содержиме только русских букв с учетом допустимых исключений
        /// </summary>
        /// <param name="input">Строка, для проферки</param>
        /// <param name="exclusionChar">Массив допустимых для прохождения провекр символов</param>
        /// <returns>Возвращает true если строка содержит только русские буквы</returns>
        public static bool StringContainsOnlyRusSymbolsExclusion(string input, char[] exclusionChar)
        {
            return input.ToCharArray().All(ch => RusSymbols.Contains(ch.ToString(), StringComparison.CurrentCultureIgnoreCase) || (exclusionChar != null && exclusionChar.Contains(ch)));
        }

        /// <summary>
        /// Проверка строки на содержиме только цифр с учетом допустимых исключений
        /// </summary>
        /// <param name="input">Строка, для проферки</param>
        /// <param name="exclusionChar">Массив допустимых для прохождения провекр символов</param>
        /// <returns>Возвращает true если строка содержит только цифры</returns>
        public static bool StringContainsOnlyDigitExclusion(string input, char[] exclusionChar)
        {
            return input.ToCharArray().All(ch => NumericSymbols.Contains(ch.ToString()) || (exclusionChar != null && exclusionChar.Contains(ch)));
        }

        /// <summary>
        /// Проверка строки на содержиме только цифр и английских символов с учетом допустимых исключений
        /// </summary>
        /// <param name="input">Строка, для проферки</param>
        /// <param name="exclusionChar">Массив допустимых для прохождения провекр символов</param>
        /// <returns>Возвращает true если строка содержит только цифры и английские буквы</returns>
        public static bool StringContainsOnlyDigitAndEngSymbolsExclusion(string input, char[] exclusionChar)
        {
            return input.ToCharArray().All(ch => (EngSymbols + NumericSymbols).Contains(ch.ToString(), StringComparison.CurrentCultureIgnoreCase) || (exclusionChar != null && exclusionChar.Contains(ch)));
        }

        /// <summary>
        /// Проверка строки на содержиме только цифр и русских символов с учетом допустимых исключений
        /// </summary>
        /// <param name="input">Строка, для проферки</param>
        /// <param name="exclusionChar">Массив допустимых для прохождения провекр символов</param>
        /// <returns>Возвращает true если строка содержит только цифры и русские буквы</returns>
        public static bool StringContainsOnlyDigitAndRusSymbolsExclusion(string input, char[] exclusionChar)
        {
            return input.ToCharArray().All(ch => (RusSymbols + NumericSymbols).Contains(ch.ToString(), StringComparison.CurrentCultureIgnoreCase) || (exclusionChar != null && exclusionChar.Contains(ch)));
        }

        /// <summary>
        /// Проверка строки на содержиме только русских и английских букв с учетом допустимых исключений
        /// </summary>
        /// <param name="input">Строка, для проферки</param>
        /// <param name="exclusionChar">Массив допустимых для прохождения провекр символов</param>
        /// <returns>Возвращает true если строка содержит только русские или английские буквы</returns>
        public static bool StringContainsOnlyRusAndEngSymbolsExclusion(string input, char[] exclusionChar)
        {
            return input.ToCharArray().All(ch => (RusSymbols + EngSymbols).Contains(ch.ToString(), StringComparison.CurrentCultureIgnoreCase) || (exclusionChar != null && exclusionChar.Contains(ch)));
        }

        /// <summary>
        /// Проверка строки на содержиме только цифр, русских или английских букв с учетом допустимых исключений
        /// </summary>
        /// <param name="input">Строка, для проферки</param>
        /// <param name="exclusionChar">Массив допустимых для прохождения провекр символов</param>
        /// <returns>Возвращает true если строка содержит только цифры, русские и английские буквы</returns>
        public static bool StringContainsOnlyDigitalAndRusAndEngSymbolsExclusion(this string input, char[] exclusionChar)
        {
            return input.ToCharArray().All(ch => (RusSymbols + EngSymbols + NumericSymbols).Contains(ch.ToString(), StringComparison.CurrentCultureIgnoreCase) || (exclusionChar != null && exclusionChar.Contains(ch)));
        }

        /// <summary>
        /// Замена всех символов, кроме русских и английских букв и цифр, с учетом допустимых исключений
        /// </summary>
        /// <param name="input">Строка, для проферки</param>
        /// <param name="exclusionChar">Массив допустимых для прохождения провекр символов</param>
        /// <param name="allowedCharacter">Значение определяющим каким символом заменять</param>
        /// <returns>Возвращает строку с замененными символами</returns>
        public static string ReplaceAllCharactersExceptRusNumericSymbolsExclusion(string input, char[] exclusionChar, char allowedCharacter)
        {
            // Unlike the check methods, exclusionChar must not be null here, because LINQ Contains
            // throws on a null source. Distinct makes each offending character run through Replace
            // only once.
            input.ToCharArray().Where(ch => !(RusSymbols + EngSymbols + NumericSymbols).Contains(ch.ToString(), StringComparison.CurrentCultureIgnoreCase) && !exclusionChar.Contains(ch)).Distinct().ToList()
                 .ForEach(ch => { input = input.Replace(ch, allowedCharacter); });

            // Strings are immutable, so the result comes from reassigning input, and the caller's
            // string is left unchanged.
            return input;
        }

        /// <summary>
        /// Рассчитать хеш-функцию md5 для указанного файла
        /// </summary>
        /// <param name="filename">Путь к указанному файлу</param>
        public static string CalculateMd5(string filename)
        {
            try
            {
                using (var md5 = MD5.Create())
                {
                    using (var stream = File.OpenRead(filename))
                    {
                        // The output is uppercase hex pairs separated by hyphens, which for the
                        // 16-byte MD5 gives 47 characters.
                        return BitConverter.ToString(md5.ComputeHash(stream));
                    }
                }
            }
            catch
            {
                // Any failure, such as a missing or locked file, yields an empty string instead of
                // an exception, so callers must test for it.
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// http://blogs.msdn.com/b/bclteam/archive/2006/12/07/introducing-a-new-stringcomparison-overload-for-contains-startswith-and-indexof-brad-abrams.aspx
    /// </summary>
    public static class StringExtensions
    {
        public static bool Contains(this string str, string substring,
                                    StringComparison comp)
        {
            // Enum.IsDefined rejects integer values that were cast to StringComparison but have no
            // named member.
            if (substring == null)
                throw new ArgumentNullException("substring",
                                                "substring cannot be null.");
            else if (!Enum.IsDefined(typeof (StringComparison), comp))
                throw new ArgumentException("comp is not a member of StringComparison",
                                            "comp");

            // The comparison mode decides culture and case, so the result can vary with the
            // current culture.
            return str.IndexOf(substring, comp) >= 0;
        }
    }
}
