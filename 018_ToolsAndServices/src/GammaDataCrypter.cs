/*
 * Encrypts with a password-derived stream transform and makes each message carry its own nonce.
 * Encrypt draws a fresh random 4-byte nonce and puts it in front of the transformed data. Decrypt
 * reads those 4 bytes back, sets them as the nonce, and transforms the rest. Separate encrypting
 * and decrypting instances built from one key keep the nonce set for one direction from affecting
 * the other.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace ToolsAndServices
{
    public class GammaDataCrypter : IDataCrypter
    {
        private StreamGammaCrypter enCrypter;
        private StreamGammaCrypter deCrypter;

        public CryptAlgorithm Algorithm
        {
            get { return CryptAlgorithm.GammaStream; }
        }

        public string Password { get; private set; }

        public byte[] Encrypt(byte[] data)
        {
            var nonce = new byte[4];
            using (var rng = new RNGCryptoServiceProvider())
                rng.GetBytes(nonce);
            enCrypter.SetNonce(nonce);

            var list = new List<byte>();
            list.AddRange(enCrypter.Nonce);
            list.AddRange(enCrypter.Transform(data));
            return list.ToArray();
        }

        public byte[] Decrypt(byte[] data)
        {
            // Input shorter than 4 bytes makes GetRange throw ArgumentException.
            var nonce = data.ToList().GetRange(0, 4).ToArray();
            deCrypter.SetNonce(nonce);
            return deCrypter.Transform(data.ToList().GetRange(4, data.Length - 4).ToArray());
        }

        public static IDataCrypter GetInstance(string pass)
        {
            return new GammaDataCrypter(pass);
        }

        private GammaDataCrypter(string pass)
        {
            Password = pass;
            // The key is the MD5 of the UTF-16 password bytes, unlike the UTF-8 used by the DES
            // helpers, so the same password gives different keys in the two algorithms.
            var key = FuncHelper.GetMD5Hash(Encoding.Unicode.GetBytes(Password));
            enCrypter = new StreamGammaCrypter(key);
            deCrypter = new StreamGammaCrypter(key);
        }
    }
}
