/*
 * Exposes the TripleDES helpers in FuncHelper through IDataCrypter. The private constructor leaves
 * GetInstance as the only way to set the password, and both directions derive their key from it on
 * every call.
 */
namespace ToolsAndServices
{
    public class DESDataCrypter : IDataCrypter
    {
        public CryptAlgorithm Algorithm
        {
            get { return CryptAlgorithm.DES; }
        }

        public string Password { get; private set; }

        public byte[] Encrypt(byte[] data)
        {
            // Pairs with DecryptDESBytesToBytes, so raw bytes go in and come out with no Base64
            // step.
            return FuncHelper.EncryptDESBytes(data, Password);
        }

        public byte[] Decrypt(byte[] data)
        {
            return FuncHelper.DecryptDESBytesToBytes(data, Password);
        }

        public static IDataCrypter GetInstance(string pass)
        {
            return new DESDataCrypter() {Password = pass};
        }

        private DESDataCrypter()
        {
        }
    }
}
