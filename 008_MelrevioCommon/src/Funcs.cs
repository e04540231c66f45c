/*
 * Encodes a short licence string into a dash-separated key and decodes it again, using arithmetic
 * modulo 36 over the alphabet A-Z followed by 0-9. GetKey pads the text to 16 characters, replaces
 * the first half with the character sums of both halves, and appends a four-character check sum
 * from GetContSum. ExtractKey verifies the check sum and subtracts the halves with SubChars to
 * recover the first half.
 */
using System;
using System.Linq;

namespace Melrevio.Common
{
    public static class Funcs
    {
        public const string Alph = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
        private const int keyLen = 16;
        private const int contSumLen = 4;

        /// <summary>
        /// Mirrors the position: index i becomes 35 - i, so 'A' maps to '9' and 'C' maps to '7'.
        /// </summary>
        public static char GetInvertChar(char simbol)
        {
            return Alph[Alph.Length - 1 - Alph.IndexOf(simbol)];
        }
        /// <summary>
        /// Example: 'Z' (25) plus 'C' (2) is 27, which is '1'.
        /// </summary>
        public static char AddChars(char char1, char char2)
        {
            var val1 = Alph.IndexOf(char1);
            var val2 = Alph.IndexOf(char2);
            return Alph[(val1 + val2) % Alph.Length];
        }
        /// <summary>
        /// Adding the inverted index plus one equals subtracting modulo 36, so SubChars undoes
        /// AddChars. For example, '1' (27) with 'C' gives 27 + 33 + 1 = 61, and 61 mod 36 = 25,
        /// which is 'Z'.
        /// </summary>
        public static char SubChars(char char1, char char2)
        {
            var val1 = Alph.IndexOf(char1);
            var val2 = Alph.IndexOf(GetInvertChar(char2));
            return Alph[(val1 + val2 + 1) % Alph.Length];
        }
       
        /// <summary>
        /// For input of up to 16 characters, the output has the form XXXX-XXXX-XXXX-XXXX-CCCC.
        /// Padding comes from a new Random each call, so the same input gives different keys.
        /// </summary>
        public static string GetKey(string lic)
        {
            var str = lic;
            var rnd = new Random();
            //add random chars to complete key
            var ic = keyLen - str.Length;
            for (var i = 0; i < ic; i++)
                str += Alph[rnd.Next(Alph.Length)];
            //mix half str
            var mix = "";
            var half = str.Length / 2;
            for (var i = 0; i < half; i++)
                mix += AddChars(str[i], str[i + half]);
            //remove mix and insert to start of str
            str = str.Remove(0, half).Insert(0, mix);
            var contSum = GetContSum(str);
            //add splitter '-'
            ic = str.Length / contSumLen;
            // With 16 characters, ic is 4 and dashes are inserted at 12, 8 and 4; working
            // backwards keeps earlier inserts from moving the later positions.
            for (var i = ic - 1; i > 0; i--)
                str = str.Insert(i * contSumLen, "-");
            //add contSum to end of str        
            str = str + "-" + contSum;
            return str;
        }

        /// <summary>
        /// Returns an empty string for a wrong length, a character outside the alphabet, or a
        /// check-sum mismatch. Only the first eight characters of the padded text are recovered,
        /// and every '0' is removed from them.
        /// </summary>
        public static string ExtractKey(string key)
        {
            //remove '-'
            key = key.Replace("-", "");
            //check 
            if (key.Length != keyLen + contSumLen || !key.ToCharArray().ToList().All(c => Alph.Contains(c))) return "";
            //check contSum
            var contSum = key.Substring(keyLen, contSumLen);
            if (GetContSum(key.Substring(0, keyLen)) != contSum) return "";
            //remove contSum
            key = key.Substring(0, keyLen);
            //unmix half str
            var half = key.Length / 2;
            var res = "";
            for (var i = 0; i < half; i++)
                res += SubChars(key[i], key[i + half]);
            return res.Replace("0", "");
        }

        /// <summary>
        /// Sums the alphabet indices of each of the four groups of four characters, modulo 36; for
        /// example, the group "ABCD" gives 0+1+2+3 = 6, which is 'G'. Anything other than 16
        /// alphabet characters, after removing dashes, yields an empty string.
        /// </summary>
        public static string GetContSum(string value)
        {
            value = value.Replace("-", "");
            //check 
            if (value.Length != keyLen || !value.ToCharArray().ToList().All(c => Alph.Contains(c))) return "";
            string res = "";
            //sum of every group of four
            for (var i = 0; i < contSumLen; i++)
            {
                var sum = 0;
                //sum of four
                for (int j = i * contSumLen, k = 0; k < contSumLen; k++)
                    sum += Alph.IndexOf(value[j + k]);
                res += Alph[sum % Alph.Length];
            }
            return res;
        }
    }

}
