/*
 * Defines the contract shared by the three crypters, with a one-byte identifier for each
 * algorithm.
 */
namespace ToolsAndServices
{
    public enum CryptAlgorithm : byte
    {
        None = 0,
        DES = 1,
        GammaStream = 2
    }

    public interface IDataCrypter 
    {
        CryptAlgorithm Algorithm { get; }
        string Password { get; }

        byte[] Encrypt(byte[] data);
        byte[] Decrypt(byte[] data);
    }
}
