namespace ToolsAndServices
{
    public interface IDataCrypter
    {
        CryptAlgorithm Algorithm { get; }
        string Password { get; }
        byte[] Encrypt(byte[] data);
        byte[] Decrypt(byte[] data);
    }
}
