using System;
using System.Text;

namespace Melrevio.CzgServices.Utils
{
    /// <summary>
    /// Помошник в кодировке файлов терминалов Овод
    /// </summary>
    public static class EncodingHelper
    {
        /// <summary>
        /// Преобразует строку из кодировки терминала Овод в Unicode
        /// </summary>
        /// <param name="s"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        public static string ConvertTerminalEncodingToUnicode(this string s, Encoding encoding)
        {
            // UTF-8 text is returned unchanged; only other code pages get symbol substitution.
            if (encoding.CodePage == Encoding.UTF8.CodePage)
                return s;

            // Maps terminal-specific symbols to ASCII look-alikes, for example "∆U≡5" becomes
            // "dU=5".
            return s
                .Replace('∑', 'E')
                .Replace('≡', '=')
                .Replace('∆', 'd')
                .Replace('Δ', 'd');
        }
    }
}
