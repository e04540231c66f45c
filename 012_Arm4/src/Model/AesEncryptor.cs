using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Arm4.Model
{
    /// <summary>
    /// AES encryption of single text lines (program log lines, the stored mail password): each result
    /// is one Base64 line holding the random IV and the cipher text, so DecryptData reads it back line
    /// by line. The key is derived here from fixed strings, so lines encrypted with another key
    /// do not decrypt with it.
    /// </summary>
    internal static class AesEncryptor
    {
        private static readonly byte[] Key;

        static AesEncryptor()
        {
            using (var kdf = new Rfc2898DeriveBytes(nameof(Arm4) + "." + nameof(AesEncryptor),
                       Encoding.UTF8.GetBytes("SmartMonitor"), 10000))
                Key = kdf.GetBytes(32);
        }

        public static string EncryptData(string text)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                aes.GenerateIV();
                using (var ms = new MemoryStream())
                {
                    ms.Write(aes.IV, 0, aes.IV.Length);
                    using (var cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        var data = Encoding.UTF8.GetBytes(text ?? string.Empty);
                        cs.Write(data, 0, data.Length);
                    }
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
        }

        /// <summary>
        /// Throws (FormatException, CryptographicException) on a line that is not an encrypted one.
        /// </summary>
        public static string DecryptData(string text)
        {
            var data = Convert.FromBase64String(text);
            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                var iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (var dec = aes.CreateDecryptor())
                    return Encoding.UTF8.GetString(dec.TransformFinalBlock(data, iv.Length, data.Length - iv.Length));
            }
        }
    }
}
