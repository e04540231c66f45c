/*
 * Pass-through crypter with one shared instance and an empty password. Encrypt and Decrypt return
 * the very array they receive, so callers share that array and see any change made to it.
 */
namespace ToolsAndServices
{
    public class NoneDataCrypter : IDataCrypter
    {
        private static readonly IDataCrypter Instance = new NoneDataCrypter();

        public CryptAlgorithm Algorithm
        {
            get { return CryptAlgorithm.None; }
        }

        public string Password { get; private set; }

        public static IDataCrypter GetInstance()
        {
            return Instance;
        }

        public byte[] Encrypt(byte[] data)
        {
            return data;
        }

        public byte[] Decrypt(byte[] data)
        {
            return data;
        }

        private NoneDataCrypter()
        {
            Password = string.Empty;
        }
    }
}
