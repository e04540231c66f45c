/*
 * Static utilities used across the program: MD5 hashing, conversion of a seconds count to a
 * DateTime, application folder paths, a list of active network interfaces, text joining, trigram
 * string similarity, password-based TripleDES encryption and 32-bit bit reversal. The helpers
 * share no state apart from the UTF-8 encoding used by the encryption methods. The Base64-string
 * and raw-byte encryption variants must be used in matching pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Security.Cryptography;
using System.IO;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace ToolsAndServices
{
    public class FuncHelper
    {
        public static string GetMd5Hash(string value)
        {
            // ASCII encoding turns every non-ASCII character into '?', so two strings that differ
            // only in such characters give the same hash.
            byte[] data = Encoding.ASCII.GetBytes(value);
            return GetMd5StringHash(data);
        }

        public static byte[] GetMD5Hash(byte[] data)
        {
            using (var md5 = MD5.Create())
            {
                return md5.ComputeHash(data);
            }
        }

        public static string GetMd5StringHash(byte[] inputBytes)
        {
            var x = MD5.Create();
            byte[] hash = x.ComputeHash(inputBytes);
            var builder = new StringBuilder();
            // Each digest byte becomes two uppercase hex digits, which gives a 32-character string
            // for the 16-byte digest.
            for (int i = 0; i < hash.Length; i++)
                builder.Append(hash[i].ToString("X2", CultureInfo.CurrentCulture));
            return builder.ToString();
        }

        public static DateTime FromJulianDate(UInt32 RTC_Count, int millis = 0)
        {
            // Whole days are counted from the seconds value and added to a fixed day number, and
            // halving L gives the day number N, which rises by one every 86400 seconds. For
            // RTC_Count 0, L is 4881176 and N is 2440588; at 86400, L is 4881178 and N is 2440589.
            UInt32 L = (RTC_Count + 43200) / 43200 + 4881174 + 1;
            UInt32 N = L >> 1;
            UInt32 ST = RTC_Count;
            UInt32 m;
            UInt32 s;
            UInt32 t;
            UInt32 h;

            // Seconds and minutes are split off by repeated division by 60, then the hour is taken
            // modulo 24. For example, 3725 gives s 5, t 2 and h 1.
            m = ST / 60;
            s = ST % 60;
            ST = m;
            m = ST / 60;
            t = ST % 60;
            ST = m;
            h = ST % 24;
            // Integer conversion of a day number to a Gregorian date in which a counts months from
            // March. A value of a below 10 gives months 3 to 12; a value of 10 or 11 gives January
            // or February, and a/10 then adds one to Y.
            UInt32 v1 = N + 32044;
            UInt32 w = (4 * v1 + 3) / 146097;
            UInt32 x = v1 - 146097 * w / 4;
            UInt32 y = (4 * x + 3) / 1461;
            UInt32 z = x - 1461 * y / 4;
            UInt32 a = (5 * z + 2) / 153;
            UInt32 d = z - (153 * a + 2) / 5 + 1;
            UInt32 M = a + 3 - 12 * (a / 10);
            UInt32 Y = 100 * w + y - 4800 + a / 10;

            // The millis value is added after the date is built, so 1000 or more rolls into the
            // next second.
            return new DateTime((int) Y, (int) M, (int) d, (int) h, (int) t, (int) s).AddMilliseconds(millis);
        }

        public static string GetAppDataPath()
        {
            // Builds the path under the user's roaming application data folder; the log and
            // settings paths are built on it.
            string roamingAppFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            return Path.Combine(roamingAppFolder, "SYBENOR");
        }

        public static List<NetworkInterface> NetworkInterfaces
        {
            get
            {
                var res = new List<NetworkInterface>();

                foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
                {
                    // Keeps only interfaces that are up, support multicast and have IPv4 settings.
                    // The one whose IPv4 index equals the loopback index is dropped next.
                    if ((networkInterface.OperationalStatus != OperationalStatus.Up || !networkInterface.SupportsMulticast)
                        || networkInterface.GetIPProperties().GetIPv4Properties() == null)
                    {
                        continue;
                    }

                    int index = networkInterface.GetIPProperties().GetIPv4Properties().Index;
                    if (NetworkInterface.LoopbackInterfaceIndex == index)
                    {
                        continue;
                    }

                    res.Add(networkInterface);
                }

                return res;
            }
        }

        public static string GetAppDirPath()
        {
            // Returns the folder of the running executable, taken from the Windows Forms
            // Application.ExecutablePath.
            return Path.GetDirectoryName(Application.ExecutablePath);
        }

        /// <summary>
        /// Writes decimal byte values, each preceded by a space, so {1, 255} gives " 1 255" and an
        /// empty array gives "".
        /// </summary>
        public static string StrFromBytes(byte[] data)
        {
            var res = "";

            if (data.Length == 0) 
                return res;

            data.ToList().ForEach(x =>
                {
                    res += " " + x;
                });

            return res;
        }

        /// <summary>
        /// Joins strings the same way with a leading space, so ["a", "b"] gives " a b".
        /// </summary>
        public static string ToString(List<string> list)
        {
            var res = string.Empty;
            list.ForEach(s => { res += (" " + s); });
            return res;
        }

        /// <summary>
        /// Returns 1.0 when title starts with query, which includes an empty query. When either
        /// string is shorter than three characters, the result is 0.95 or 0.0 by plain containment.
        /// Otherwise it is the share of the query's three-character windows found anywhere in
        /// title. All comparisons are case-sensitive.
        /// </summary>
        public static double CalculateSimilarity(string title, string query)
        {
            if (title.StartsWith(query))
                return 1.0;

            if (query.Length < 3 || title.Length < 3)
                return (title.Contains(query)) ? 0.95 : 0.0;

            var titleSeq = new List<string>();
            // Takes sliding windows of three: "abcdef" yields abc, bcd, cde and def. Against the
            // query "bcdx" (bcd, cdx), one of two windows matches, so the result is 0.5.
            for (int i = 0; i <= title.Length - 3; i++)
                titleSeq.Add(title.Substring(i, 3));

            var querySeq = new List<string>();
            for (int i = 0; i <= query.Length - 3; i++)
                querySeq.Add(query.Substring(i, 3));

            int matches = 0;
            foreach (string qs in querySeq)
            {
                if (titleSeq.Contains(qs))
                    matches += 1;
            }

            return (double) matches/querySeq.Count;
        }

        #region DES ENCRYPTION/DECRYPTION

        /// <summary>
        /// Used by every method in this region for passwords, plain text and Base64 text, so all of
        /// them must use the same encoding to read each other's output.
        /// </summary>
        private static Encoding desEncoding = Encoding.UTF8;

        /// <summary>
        /// Encrypts a string with a key, inputs a string to encdode and encryption key and returns the encrypted
        /// </summary>
        /// <param name="source">source text to encrypt</param>
        /// <param name="key">encryption password</param>
        /// <returns>encrypted buffer</returns>
        public static byte[] EncryptDESBytes(string source, string key)
        {
            // Returns the UTF-8 bytes of the Base64 text and not the raw cipher bytes; only
            // DecryptDESBytes reverses this.
            return desEncoding.GetBytes(EncryptDES(source, key));
        }

        /// <summary>
        /// The key is the 16-byte MD5 digest of the UTF-8 password, which TripleDES takes as a
        /// two-part key. ECB mode with the provider's default padding always adds padding, so 5
        /// bytes encrypt to 8 and 16 bytes to 24. Pairs with DecryptDESBytesToBytes.
        /// </summary>
        public static byte[] EncryptDESBytes(byte[] source, string key)
        {
            // Creates new service to make the encryption
            var des = new TripleDESCryptoServiceProvider();
            var hashMd5 = new MD5CryptoServiceProvider();

            byte[] bytes = hashMd5.ComputeHash(desEncoding.GetBytes(key));

            // Assign to the service provider the 
            // private key
            des.Key = bytes;

            // Select the Eletronic Codebook method in
            // the code block
            des.Mode = CipherMode.ECB;

             return des.CreateEncryptor().TransformFinalBlock(source, 0, source.Length);
    }

        /// <summary>
        /// Encrypts a string with a key, inputs a string to encdode and encryption key and returns the encrypted
        /// </summary>
        /// <param name="source">source text to encrypt</param>
        /// <param name="key">encryption password</param>
        /// <returns>encrypted text in Base64</returns>
        public static string EncryptDES(string source, string key)
        {
            // Creates new service to make the encryption
            var des = new TripleDESCryptoServiceProvider();
            var hashMd5 = new MD5CryptoServiceProvider();

            byte[] bytes = hashMd5.ComputeHash(desEncoding.GetBytes(key));
            
            // Assign to the service provider the 
            // private key
            des.Key = bytes;
            
            // Select the Eletronic Codebook method in
            // the code block
            des.Mode = CipherMode.ECB;

            // Get an encoder to pass the encoding to the
            // byte array in the right format
            byte[] plainText = desEncoding.GetBytes(source);
            
            // The result is Base64 text of the cipher bytes, which DecryptDES reverses with the
            // same password.
            string s = Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(plainText, 0, plainText.Length));
            return s;
        }

        /// <summary>
        /// Decrypts the byte[] inputed with a given private key and returns the byte[]
        /// </summary>
        /// <param name="encodedBytes">encoded buffer bytes to decrypt</param>
        /// <param name="key">encryption password</param>
        /// <returns>decrypted byte buffer</returns>
        public static byte[] DecryptDESBytesToBytes(byte[] encodedBytes, string key)
        {
            // Creates new service to make the encryption
            var des = new TripleDESCryptoServiceProvider();
            var hashMd5 = new MD5CryptoServiceProvider();

            byte[] bytes = hashMd5.ComputeHash(desEncoding.GetBytes(key));
            
            // Assign to the service provider the 
            // private key
            des.Key = bytes;

            // Select the Eletronic Codebook method in
            // the code block
            des.Mode = CipherMode.ECB;

            // Reverses EncryptDESBytes(byte[], string). A different password usually fails at
            // padding removal and throws CryptographicException.
            return des.CreateDecryptor().TransformFinalBlock(encodedBytes, 0, encodedBytes.Length);
        }

        /// <summary>
        /// Decrypts the byte[] inputed with a given private key and returns the decrypted string
        /// </summary>
        /// <param name="encodedBytes">encoded buffer bytes to decrypt</param>
        /// <param name="key">encryption password</param>
        /// <returns>decrypted string</returns>
        public static string DecryptDESBytes(byte[] encodedBytes, string key)
        {
            // Expects the UTF-8 bytes of Base64 text made by EncryptDESBytes(string, string), not
            // raw cipher bytes.
            return DecryptDES(desEncoding.GetString(encodedBytes), key);
            
        }

        /// <summary>
        /// Decrypts the string inputed with a given private key and returns the decrypted
        /// </summary>
        /// <param name="encodedText">encoded string to decrypt</param>
        /// <param name="key">encryption password</param>
        /// <returns>decrypted string</returns>
        public static string DecryptDES(string encodedText, string key)
        {
            // Creates new service to make the encryption
            var des = new TripleDESCryptoServiceProvider();
            var hashMd5 = new MD5CryptoServiceProvider();

            byte[] bytes = hashMd5.ComputeHash(desEncoding.GetBytes(key));
            
            // Assign to the service provider the 
            // private key
            des.Key = bytes;

            // Select the Eletronic Codebook method in
            // the code block
            des.Mode = CipherMode.ECB;
            // Input that is not valid Base64 throws FormatException here, before any decryption.
            byte[] ttt = Convert.FromBase64String(encodedText);
            string s = desEncoding.GetString(des.CreateDecryptor().TransformFinalBlock(ttt, 0, ttt.Length));

            return s;
        }
        #endregion

        /// <summary>
        /// Takes bits from the low end of value and shifts them into res from the right, so bit 0
        /// ends as bit 31. For example, 1 gives 0x80000000 and 0x0000000F gives 0xF0000000.
        /// </summary>
        public static uint ReverseBits32(uint value)
        {
            uint res = 0;
            for (int i = 0; i < 32; i++)
            {
                res <<= 1;
                res |= (value & 1);
                value >>= 1;
            }
            return res;
        }
    }
}
