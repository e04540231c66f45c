/*
 * Converts between strings and byte arrays, using a shared UTF-8 encoder by default or a
 * caller-given Encoding in the Dos variants. Readers stop at the first zero byte, the writers that
 * take a zero-terminated form append one, and the length helpers report byte counts without any
 * terminator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Melrevio.UUtils
{
    public class EncodingHelper
    {
        private static readonly Encoding UTF8Encoding = new UTF8Encoding();

        public static string GetStringFromByteArray(byte[] data, int index, int count)
        {
            // Throws before decoding when index+count runs past the end of data.
            if (data.Length < index + count) throw new ArgumentOutOfRangeException();
            string strName = UTF8Encoding.GetString(data, index, count);
            return strName;
        }

        public static string GetStringFromZeroBasedByteArray(IList<byte> data, int startIndex)
        {
            if (data == null) throw new ArgumentNullException("data");
            if (startIndex < 0 || startIndex >= data.Count) throw new ArgumentOutOfRangeException("startIndex");
            // Reads from startIndex up to, but not including, the first zero byte, or to the end
            // of data if there is none. A zero at startIndex gives an empty string.
            string strName = UTF8Encoding.GetString(data.Skip(startIndex).TakeWhile(x => x != 0).ToArray());
            return strName;
        }


        public static string GetStringFromZeroBasedDosByteArray(IList<byte> data, int startIndex, Encoding encoding)
        {
            if (data == null) throw new ArgumentNullException("data");
            if (startIndex < 0 || startIndex >= data.Count) throw new ArgumentOutOfRangeException("startIndex");
            string strName = encoding.GetString(data.Skip(startIndex).TakeWhile(x => x != 0).ToArray());
            return strName;
        }

        public static byte[] GetZeroBazedByteArrayFromString(string str)
        {
            // A null string is written as a lone terminator byte.
            if (str == null) str = string.Empty;
            byte[] btNostrName = UTF8Encoding.GetBytes(str + '\0');
            return btNostrName;
        }

        public static byte[] GetByteArrayFromWinString(string str)
        {
            byte[] btNostrName = UTF8Encoding.GetBytes(str);
            return btNostrName;
        }

        public static byte[] GetDosByteArrayFromWinString(string str, Encoding encoding)
        {
            byte[] btNostrName = encoding.GetBytes(str);
            return btNostrName;
        }

        public static byte[] GetDosZeroBasedByteArrayFromString(string str, Encoding encoding)
        {
            byte[] btNostrName = encoding.GetBytes(str + '\0');
            return btNostrName;
        }

        public static string ConvertTerminalEncodingToUnicode(string s, Encoding encoding)
        {
            // With a UTF-8 code page the symbols are kept. Otherwise each is replaced by an ASCII
            // look-alike; these are the same four characters that TermEncoding maps to single
            // bytes.
            if (encoding.CodePage == 65001) return s;
            return s.Replace('∑', 'E').Replace('≡', '=').Replace('∆', 'd').Replace('Δ', 'd');
        }

        public static int GetLengthDosByteArrayOfString(string str, Encoding encoding)
        {
            return encoding.GetByteCount(str);
        }

        public static int GetLengthByteArrayOfString(string str)
        {
            return UTF8Encoding.GetByteCount(str);
        }
    }
}
