/*
 * Converts terminal passwords to and from a fixed-length hex form, and also provides an MD5 digest
 * and a repeating-key XOR over hex. GeneratePassword pads with NUL characters, shifts each
 * character by a seed sequence and hex-encodes the result; GetPassword undoes those steps in
 * reverse order. Every conversion treats a character as one byte, so anything above 0xFF loses its
 * high byte.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Arm4.Model
{
    public static class TermPassword
    {
        /// <summary>
        /// Mutable and shared by GeneratePassword and GetPassword, so both must run with the same
        /// value.
        /// </summary>
        public static int PasswordMaxSize = 16;

        /// <summary>
        /// Adds a seed to each character modulo 256. The seed starts at 0x10 and steps by (29 * s +
        /// 27) % 256, so the second seed is (464 + 27) % 256 = 235. Decrypt subtracts the same
        /// sequence, and buf must hold at least size characters.
        /// </summary>
        public static string Crypt(string buf, int size)
        {
            string result = string.Empty;
            int seed = 0x10;

            for (int i = 0; i < size; i++)
            {
                result += (char)(byte)(buf[i] + seed);
                seed = (29 * seed + 27) % 256;
            }

            return result;
        }

        public static string Decrypt(string buf, int size)
        {
            string result = string.Empty;
            int seed = 0x10;

            for (int i = 0; i < size; i++)
            {
                result += (char)(byte)(buf[i] - seed);
                seed = (29 * seed + 27) % 256;
            }

            return result;
        }

        /// <summary>
        /// Each character below 0x100 gives exactly two hex digits, which GetStringFromHex relies
        /// on when reading pairs.
        /// </summary>
        public static string GetHexString(string input)
        {
            string result = string.Empty;

            for (int i = 0; i < input.Length; i++)
            {
                result += string.Format("{0:X2}", (ushort)input[i]);
            }

            return result;
        }

        /// <summary>
        /// Reads pairs of hex digits, ignores an odd trailing digit, and throws FormatException on
        /// non-hex text.
        /// </summary>
        public static string GetStringFromHex(string input)
        {
            string result = string.Empty;
            int size = input.Length / 2;
            int i = 0;

            while (i < size)
            {
                var str = input.Substring(i << 1, 2);
                result += (char)byte.Parse(str, System.Globalization.NumberStyles.HexNumber);
                i++;
            }

            return result;
        }

        // Закончить заполнение нулями
        public static string FillZeros(string input, int size)
        {
            if (string.IsNullOrEmpty(input))
                return input;

            // Input already longer than size is returned whole; Crypt later reads only the first
            // size characters.
            string result = input;

            for (int i = 0; i < size - input.Length; i++)
            {
                result += '\0';
            }

            return result;
        }

        // Удалить окончание из нулей
        public static string DeleteZeros(string input)
        {
            if (string.IsNullOrEmpty(input))
                return input;

            while (input.EndsWith("\0"))
            {
                input = input.Remove(input.Length - 1);
            }

            return input;
        }

        // Объединенные методы

        public static string GeneratePassword(string password)
        {
            // An empty or null password becomes PasswordMaxSize NULs, so it still encodes to 32
            // hex digits; a longer password keeps only its first 16 characters.
            return GetHexString(Crypt(FillZeros(string.IsNullOrEmpty(password) ? new string('\0', PasswordMaxSize) : password, PasswordMaxSize), PasswordMaxSize));
        }

        public static string GetPassword(string password)
        {
            // Needs at least 2 * PasswordMaxSize hex digits, otherwise Decrypt indexes past the
            // end; trailing NULs from the padding are then stripped.
            return DeleteZeros(Decrypt(GetStringFromHex(password), PasswordMaxSize));
        }

        /// <summary>
        /// Each MD5 byte becomes one character from 0 to 255 rather than two hex digits, so the
        /// result is always 16 characters.
        /// </summary>
        public static string GetPasswordHash(string password)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(password));
                var result = new StringBuilder();

                foreach (var c in hash)
                {
                    result.Append((char)c);
                }

                return result.ToString();
            }
        }

        public static string GammaCrypt(string text, string gamma)
        {
            return BytesToHex(Gamma(GetBytes(text), GetBytes(gamma)));
        }

        public static string GammaDecrypt(string text, string gamma)
        {
            return BytesToString(Gamma(HexToBytes(text), GetBytes(gamma)));
        }

        /// <summary>
        /// Repeats the key over the text, so with a 3-byte key, text byte 4 is XORed with key byte
        /// 1; applying it twice with the same key restores the input.
        /// </summary>
        private static byte[] Gamma(byte[] text, byte[] gamma)
        {
            var result = new byte[text.Length];

            for (int i = 0, j = 0; i < text.Length; i++, j++)
            {
                if (j == gamma.Length)
                    j = 0;

                result[i] = (byte)(text[i] ^ gamma[j]);
            }

            return result;
        }

        private static byte[] GetBytes(string text)
        {
            byte[] result = new byte[text.Length];

            int i = 0;
            foreach (char s in text)
            {
                result[i++] = (byte)s;
            }

            return result;
        }

        private static string BytesToString(byte[] bytes)
        {
            return bytes.Aggregate(string.Empty, (current, b) => current + ((char)b).ToString());
        }

        private static string BytesToHex(byte[] bytes)
        {
            var hex = new StringBuilder();

            foreach (var b in bytes)
            {
                hex.Append(b.ToString("X2"));
            }

            return hex.ToString();
        }

        private static byte[] HexToBytes(string hexString)
        {
            var bytes = new byte[hexString.Length / 2];

            for (var i = 0; i < bytes.Length; i++)
            {
                bytes[i] = byte.Parse(hexString.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
            }

            return bytes;
        }
    }
}
