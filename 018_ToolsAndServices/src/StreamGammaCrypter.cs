/*
 * Encrypts or decrypts by XORing data with a keystream of 16-byte MD5 digests over the key, the
 * nonce and a round counter. Position persists across Transform calls, so chunked calls give the
 * same result as one call, and SetNonce restarts the stream at round zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace ToolsAndServices
{
    public class StreamGammaCrypter
    {
        public byte[] Nonce { get; private set; }

        private byte[] gamma = null;
        private int raundNum = 0;
        private byte[] key = null;

        /// <summary>
        /// Bytes processed since the last SetNonce; its remainder modulo 16 picks the gamma byte.
        /// </summary>
        private int byteNumber = 0;

        public StreamGammaCrypter(byte[] _key)
        {
            key = _key;
            Nonce = new byte[0];
        }

        public byte[] Transform(byte[] data)
        {
            if (gamma == null)
                SetNonce(null);

            byte[] result = new byte[data.Length];
            int gammaLength = gamma.Length;

            for (int i = 0; i < data.Length; i++)
            {
                // On entering a new block (e.g. byteNumber 16), this advances to round 1 and
                // rehashes; zero is skipped because SetNonce already built round 0.
                if (byteNumber % gammaLength == 0 && byteNumber > 0)
                {
                    raundNum++;
                    gamma = GenerateGamma(key, Nonce, raundNum);
                }
                
                result[i] = (byte)(data[i] ^ gamma[(byteNumber % gammaLength)]);                
                byteNumber++;
            }

            return result;
        }

        public void SetNonce(byte[] _nonce)
        {
            // A null nonce becomes empty, giving the same stream as a crypter whose nonce was
            // never set.
            Nonce = _nonce ?? new byte[0];
            byteNumber = 0;
            raundNum = 0;
            gamma = GenerateGamma(key, Nonce, raundNum);
        }

        private static byte[] GenerateGamma(byte[] key, byte[] nonce, int raund)
        {
            List<byte> data = new List<byte>();
            data.AddRange(key);
            data.AddRange(nonce);
            data.AddRange(BitConverter.GetBytes(raund));

            using (MD5 encoder = MD5.Create())
            {
                return encoder.ComputeHash(data.ToArray());
            }
        }
    }
}
