/*
 * Provides two separate encryption schemes and their helpers. In the RSA part, each instance holds
 * a 1024-bit key pair. EncryptData writes that key pair and the RSA-encrypted text blocks into one
 * file with BinaryFormatter, and DecryptData reads the key back into the shared m_RSAPublicKeyInfo
 * and m_RSAPrivateKeyInfo fields before decrypting the blocks. The RSA overloads without a key
 * parameter depend on those fields, so one of the two file methods must run first. The static part
 * offers XOR masking and a TripleDES string cipher with hex text output, where Transform does the
 * stream work and the hex helpers frame it.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using NLog;

namespace Melrevio.Common
{
    /// <summary>
    /// Класс шифрования\расшифровки
    /// </summary>
    public class Cryptography : IDisposable
    {
        private static readonly Logger _log = LogManager.GetCurrentClassLogger();

        public const string TermSeparator = "!###!";
        public const string ArgumentSeparator = "!##!";
        public const string StationsTag = "#Stations#";
        public const string CodeStationSeparator = ",";

        public const int BitCountPerProgramRights = 4; // bit.
        /// <summary>
        /// 15 is binary 1111, so the mask keeps exactly the BitCountPerProgramRights low bits,
        /// which is one four-bit group of rights.
        /// </summary>
        public const int ProgramRightsMask = 15;

        /// <summary>
        /// This is the key pair owned by the instance: only EncryptData exports from it, and
        /// Dispose releases it. Each RSA method below creates its own local provider, which hides
        /// this field inside that method.
        /// </summary>
        private readonly RSACryptoServiceProvider RSA;
        /// <summary>
        /// These arrays are null until EncryptData exports the key or DecryptData reads it from a
        /// file; before that, the single-argument RSA overloads throw NullReferenceException
        /// instead of returning null, because they catch only CryptographicException.
        /// </summary>
        private RSAParameters m_RSAPublicKeyInfo;
        private RSAParameters m_RSAPrivateKeyInfo;

        private const int KeyLen = 1024;
        /// <summary>
        /// EncryptData halves this to 43 characters per block, and 43 UTF-16 characters are 86
        /// bytes, within the 117 bytes (128 minus 11) a 1024-bit key can take with PKCS#1 v1.5
        /// padding.
        /// </summary>
        private const int MaxRSABlockSize = 86;

        #region Ключи

        public static Byte[] KeyValue = new Byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };

        #endregion

        #region Constructors

        /// <summary>
        /// Each instance gets its own key pair, and EncryptData later exports it into the file.
        /// </summary>
        public Cryptography()
        {
            //Initialize the RSA service provider to use 1024-bit keypair.
            RSA = new RSACryptoServiceProvider(KeyLen);
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            //Do not forget to release it..
            RSA.Dispose();
        }

        #endregion

        # region RSA-шифрование-дешифрование

        /// <summary>
        /// Шифрование. Метод используется когда известны параметры ключа
        /// </summary>
        /// <param name="DataToEncrypt">Шифруемые данные</param>
        /// <param name="RSAKeyInfo">Параметры ключа</param>
        /// <param name="DoOAEPPadding">Использование EAOP паддинга</param>
        /// <returns>Зашифрованные данные</returns>
        public byte[] RSAEncrypt(byte[] DataToEncrypt, RSAParameters RSAKeyInfo, bool DoOAEPPadding)
        {
            // Import or encryption failures, such as data too long for the key, arrive as
            // CryptographicException and become a null result; any other exception propagates.
            try
            {
                //Create a new instance of RSACryptoServiceProvider.
                RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();

                //Import the RSA Key information. This only needs
                //toinclude the public key information.
                RSA.ImportParameters(RSAKeyInfo);

                //Encrypt the passed byte array and specify OAEP padding.  
                //OAEP padding is only available on Microsoft Windows XP or
                //later.  
                Byte[] encryptedData = RSA.Encrypt(DataToEncrypt, DoOAEPPadding);

                //освобождаем провайдер, чтобы не было утечек памяти
                RSA.Dispose();

                return encryptedData;
            }
            catch (CryptographicException)
            {
                return null;
            }
        }

        /// <summary>
        /// Расшифрование. Метод используется когда известны параметры ключа
        /// </summary>
        /// <param name="DataToDecrypt">Дешифруемые данные</param>
        /// <param name="RSAKeyInfo">Параметры ключа</param>
        /// <param name="DoOAEPPadding">Использование EAOP паддинга</param>
        /// <returns>Расшифрованные данные</returns>
        public byte[] RSADecrypt(byte[] DataToDecrypt, RSAParameters RSAKeyInfo, bool DoOAEPPadding)
        {
            // RSAKeyInfo must contain the private parameters; a wrong key or a padding flag that
            // does not match the encryption gives null instead of an exception.
            try
            {
                //Create a new instance of RSACryptoServiceProvider.
                RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();

                //Import the RSA Key information. This needs
                //to include the private key information.
                RSA.ImportParameters(RSAKeyInfo);

                //Decrypt the passed byte array and specify OAEP padding.  
                //OAEP padding is only available on Microsoft Windows XP or
                //later.  
                Byte[] decryptedData = RSA.Decrypt(DataToDecrypt, DoOAEPPadding);

                //освобождаем провайдер, чтобы не было утечек памяти
                RSA.Dispose();

                return decryptedData;
            }
            catch (CryptographicException)
            {
                return null;
            }
        }

        /// <summary>
        /// Шифрование. Метод используется когда известен только ипользуемый класс
        /// </summary>
        /// <param name="DataToEncrypt">Шифруемые данные</param>
        /// <param name="DoOAEPPadding">Использование EAOP паддинга</param>
        /// <returns>Зашифрованные данные</returns>
        public byte[] RSAEncrypt(byte[] DataToEncrypt, bool DoOAEPPadding)
        {
            try
            {
                //Create a new instance of RSACryptoServiceProvider.
                RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();

                //Import the RSA Key information. This only needs
                //toinclude the public key information.
                RSAParameters RSAKeyInfo = new RSAParameters();
                // Only the modulus and exponent are copied, so this overload encrypts with the
                // public half of whichever key EncryptData or DecryptData stored last.
                RSAKeyInfo.Modulus = (byte[])m_RSAPublicKeyInfo.Modulus.Clone();
                RSAKeyInfo.Exponent = (byte[])m_RSAPublicKeyInfo.Exponent.Clone();

                RSA.ImportParameters(RSAKeyInfo);

                //Encrypt the passed byte array and specify OAEP padding.  
                //OAEP padding is only available on Microsoft Windows XP or
                //later.  
                Byte[] encryptedData = RSA.Encrypt(DataToEncrypt, DoOAEPPadding);

                //освобождаем провайдер, чтобы не было утечек памяти
                RSA.Dispose();

                return encryptedData;
            }
            catch (CryptographicException)
            {
                return null;
            }
        }

        /// <summary>
        /// Расшифрование. Метод используется когда известен только ипользуемый класс
        /// </summary>
        /// <param name="DataToDecrypt">Дешифруемые данные</param>
        /// <param name="DoOAEPPadding">Использование EAOP паддинга</param>
        /// <returns>Расшифрованные данные</returns>
        public byte[] RSADecrypt(byte[] DataToDecrypt, bool DoOAEPPadding)
        {
            try
            {
                //Create a new instance of RSACryptoServiceProvider.
                RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();

                RSAParameters RSAKeyInfo = new RSAParameters();
                // All eight private parameters are rebuilt from copies of the stored key, which
                // must already hold the key that encrypted the data.
                RSAKeyInfo.D = (byte[])m_RSAPrivateKeyInfo.D.Clone();
                RSAKeyInfo.DP = (byte[])m_RSAPrivateKeyInfo.DP.Clone();
                RSAKeyInfo.DQ = (byte[])m_RSAPrivateKeyInfo.DQ.Clone();
                RSAKeyInfo.InverseQ = (byte[])m_RSAPrivateKeyInfo.InverseQ.Clone();
                RSAKeyInfo.P = (byte[])m_RSAPrivateKeyInfo.P.Clone();
                RSAKeyInfo.Q = (byte[])m_RSAPrivateKeyInfo.Q.Clone();
                RSAKeyInfo.Modulus = (byte[])m_RSAPrivateKeyInfo.Modulus.Clone();
                RSAKeyInfo.Exponent = (byte[])m_RSAPrivateKeyInfo.Exponent.Clone();
                //Import the RSA Key information. This needs
                //to include the private key information.
                RSA.ImportParameters(RSAKeyInfo);

                //Decrypt the passed byte array and specify OAEP padding.  
                //OAEP padding is only available on Microsoft Windows XP or
                //later.  
                Byte[] decryptedData = RSA.Decrypt(DataToDecrypt, DoOAEPPadding);

                //освобождаем провайдер, чтобы не было утечек памяти
                RSA.Dispose();

                return decryptedData;
            }
            catch (CryptographicException)
            {
                return null;
            }
        }

        /// <summary>
        /// Зашифровать массив данных
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="data"></param>
        public void EncryptData(string filename, string data)
        {
            // FileMode.Create truncates an existing file, so every call rewrites the whole
            // container.
            using (var fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                var fmt = new BinaryFormatter();

                // save the key
                m_RSAPublicKeyInfo = RSA.ExportParameters(false);
                // Exporting here also refreshes the shared key fields, so the RSAEncrypt calls
                // below use this instance's key. The write order (public modulus and exponent,
                // then the eight private values) is exactly the read order in DecryptData, so
                // changing one order means changing the other.
                fmt.Serialize(fs, m_RSAPublicKeyInfo.Modulus);
                fmt.Serialize(fs, m_RSAPublicKeyInfo.Exponent);

                // save the private parameters of the key
                m_RSAPrivateKeyInfo = RSA.ExportParameters(true);
                fmt.Serialize(fs, m_RSAPrivateKeyInfo.Modulus);
                fmt.Serialize(fs, m_RSAPrivateKeyInfo.Exponent);
                fmt.Serialize(fs, m_RSAPrivateKeyInfo.D);
                fmt.Serialize(fs, m_RSAPrivateKeyInfo.DP);
                fmt.Serialize(fs, m_RSAPrivateKeyInfo.DQ);
                fmt.Serialize(fs, m_RSAPrivateKeyInfo.InverseQ);
                fmt.Serialize(fs, m_RSAPrivateKeyInfo.P);
                fmt.Serialize(fs, m_RSAPrivateKeyInfo.Q);

                //шифрование данных очередными блоками
                int iDataLength = data.Length;
                int idx = 0;

                // Empty data skips the loop and leaves a file that holds only the key.
                while (idx < iDataLength)
                {
                    // A block is at most 43 characters. For example, 100 characters give blocks of
                    // 43, 43 and 14, which are 86, 86 and 28 bytes to encrypt; each block becomes
                    // one 128-byte ciphertext, serialized as its own byte array.
                    string sBlockToProcess = (iDataLength - idx >= MaxRSABlockSize/2) ? data.Substring(idx, MaxRSABlockSize/2) : data.Substring(idx);

                    // Passing false selects PKCS#1 v1.5 padding instead of OAEP, and DecryptData
                    // passes the same flag.
                    byte[] _data = RSAEncrypt(Encoding.Unicode.GetBytes(sBlockToProcess), false);
                    
                    fmt.Serialize(fs, _data);

                    // The index advances by the real block length, so the shorter last block ends
                    // the loop.
                    idx += sBlockToProcess.Length;
                }
            }
        }

        /// <summary>
        /// Метод расшифровки массива данных
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public byte[] DecryptData(string fileName)
        {
            using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // Reads the ten arrays back in EncryptData's order and overwrites the shared key
                // fields, so from here on the instance decrypts with the key from the file, not
                // its own generated pair.
                m_RSAPublicKeyInfo.Modulus = ReadSerializedBytes(fs);
                m_RSAPublicKeyInfo.Exponent = ReadSerializedBytes(fs);
                m_RSAPrivateKeyInfo.Modulus = ReadSerializedBytes(fs);
                m_RSAPrivateKeyInfo.Exponent = ReadSerializedBytes(fs);
                m_RSAPrivateKeyInfo.D = ReadSerializedBytes(fs);
                m_RSAPrivateKeyInfo.DP = ReadSerializedBytes(fs);
                m_RSAPrivateKeyInfo.DQ = ReadSerializedBytes(fs);
                m_RSAPrivateKeyInfo.InverseQ = ReadSerializedBytes(fs);
                m_RSAPrivateKeyInfo.P = ReadSerializedBytes(fs);
                m_RSAPrivateKeyInfo.Q = ReadSerializedBytes(fs);

                int iHeaderSize = (int)fs.Position; //Длина заголовка
                // The body holds only serialized ciphertext blocks. Each block is 128 bytes plus
                // framing yet decrypts to at most 86 bytes, so the body size bounds the plaintext
                // and the copy loop below stays inside the array.
                int iBodySize = (int)(fs.Length - iHeaderSize); //Длина тела сообщения

                // The array is never cut to the decrypted length, so bytes after the last
                // decrypted block stay zero.
                byte[] dataToDecrypt = new byte[iBodySize];    //Результирующий массив

                int iEnd = (int)fs.Length; //Задается границей парсинга заголовка по умолчанию
                int Ctr = 0;
                // The loop ends at the end of the file, or earlier when a block fails to decrypt.
                while (fs.Position < iEnd)  //Пока не подходит конец контейнера
                {
                    //Достаем очередной блок данных
                    byte[] tmpDataToDecrypt = ReadSerializedBytes(fs);
                    //Запускаем процесс дешифрации
                    var decryptedData = RSADecrypt(tmpDataToDecrypt, false);
                    //Если что-то пошло не так - выходим
                    if (decryptedData == null)
                        break;
                    //Начинаем перекладывать в результирующий массив
                    foreach (var i in decryptedData)
                        dataToDecrypt[Ctr++] = i;
                }

                // The result is returned even after a failed block and holds whatever decrypted
                // before the failure.
                return dataToDecrypt;
            }
        }

        /// <summary>
        /// Чтение массива байт, записанного BinaryFormatter (только byte[])
        /// </summary>
        private static byte[] ReadSerializedBytes(Stream stream)
        {
            // The reader is deliberately left undisposed, because disposing a BinaryReader closes
            // the underlying stream, which later calls still read.
            var reader = new BinaryReader(stream);
            // The checks follow the layout BinaryFormatter writes for a single byte array: a
            // header record (type 0) with two ids and version 1.0, a single-primitive-array record
            // (type 15) with object id, length and element type 2 for bytes, the payload, then the
            // end record (type 11).
            if (reader.ReadByte() != 0)
                throw new SerializationException("Invalid stream header.");
            reader.ReadInt32();
            reader.ReadInt32();
            if (reader.ReadInt32() != 1 || reader.ReadInt32() != 0)
                throw new SerializationException("Invalid stream version.");
            if (reader.ReadByte() != 15)
                throw new SerializationException("Byte array expected.");
            reader.ReadInt32();
            int length = reader.ReadInt32();
            // Comparing the length with the bytes left in the stream keeps a corrupt count from
            // forcing a huge allocation or a read past the end of the file.
            if (reader.ReadByte() != 2 || length < 0 || length > stream.Length - stream.Position)
                throw new SerializationException("Byte array expected.");
            byte[] result = reader.ReadBytes(length);
            if (reader.ReadByte() != 11)
                throw new SerializationException("Invalid message end.");
            return result;
        }

        #endregion

        # region Методы симметричной криптографии

        public static byte[] XOR_Crypt(string value, byte[] key)
        {
            // Each character is XORed with the key byte at the same index modulo the key length,
            // and the cast keeps only the low 8 bits. For example, "AB" with key {1, 2} gives
            // 0x41^1=0x40 and 0x42^2=0x40. An empty key makes the modulo throw
            // DivideByZeroException.
            byte[] out_data = new byte[value.Length];
            for (int i = 0; i < value.Length; i++)
                out_data[i] = (byte) ((value[i]) ^ key[i % key.Length]);
            return out_data;
        }

        public static byte[] XOR_Crypt(byte[] value, byte[] key)
        {
            // This is the same cycling XOR on raw bytes. Applying it twice with the same key
            // returns the input.
            byte[] out_data = new byte[value.Length];
            for (int i = 0; i < value.Length; i++)
                out_data[i] = (byte)((value[i]) ^ key[i % key.Length]);
            return out_data;
        }

        #endregion

        /// <summary>
        /// This single static TripleDES instance is only a factory here: each call passes its own
        /// key and IV to CreateEncryptor or CreateDecryptor.
        /// </summary>
        private static readonly SymmetricAlgorithm CryptoService = new TripleDESCryptoServiceProvider();

        /// <summary>
        /// Init key for coding 3DES-protocol
        /// </summary>
        private static byte[] DESKey = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 };

        private static byte[] DESVector = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };

        private static byte[] StringToByte(string str)
        {
            // Only the low byte of each character is kept. The result must be a valid TripleDES
            // key length (16 or 24 bytes) or CreateEncryptor/CreateDecryptor throws.
            return str.Select(t => (byte)t).ToArray();
        }

        /// <summary>
        /// Encrypt using 3DES-protocol
        /// </summary>
        /// <param name="text">String to Encrypt</param>
        /// <returns>String Encrypted</returns>
        public static string Encrypt(string text, string key = "")
        {
            // The pipeline is text to code-page-1251 bytes, then TripleDES, then the ciphertext
            // bytes read back as 1251 characters, then the hex codes of those characters. When key
            // is left at its default, DESKey is used instead of converting the argument.
            return ConvertStringToHex(Transform(text,CryptoService.CreateEncryptor(key == "" ? DESKey : StringToByte(key), DESVector)));
        }

        /// <summary>
        /// Decrypt 
        /// </summary>
        /// <param name="text">Encrypted String</param>
        /// <returns>Decrypted String</returns>
        public static string Decrypt(string text, string key = "")
        {
            // Input that is not space-separated hex makes ConvertHexToString return null, and
            // Decrypt passes that null on without decrypting.
            text = ConvertHexToString(text);
            return text == null ? null : Transform(text, CryptoService.CreateDecryptor(key == "" ? DESKey : StringToByte(key), DESVector));
        }

        public static string Transform(string text, ICryptoTransform cryptoTransform)
        {
            using (var memoryStream = new MemoryStream())
            {
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write))
                {
                    var trasformedText = string.Empty;
                    try
                    {
                        // Code page 1251 is used in both directions, so the ciphertext bytes
                        // survive the trip through a string and, after ConvertHexToString, encode
                        // back to the same bytes.
                        byte[] bytesText = Encoding.GetEncoding(1251).GetBytes(text);

                        cryptoStream.Write(bytesText, 0, bytesText.Length);
                        cryptoStream.FlushFinalBlock();

                        trasformedText = Encoding.GetEncoding(1251).GetString(memoryStream.ToArray());
                    }
                    catch(CryptographicException ex)
                    {
                        // Only the message is logged, at Info level, and the empty string is
                        // returned. A wrong key or damaged ciphertext on decrypt ends here instead
                        // of throwing.
                        _log.Info(ex.Message);
                    }
                    finally
                    {
                        // The memory stream is closed after its contents are read, and the
                        // CryptoStream close is wrapped because it repeats the final flush.
                        memoryStream.Close();
                        // Closing flushes the final block again, which throws once more after a
                        // failed transform; the failure is already logged above.
                        try { cryptoStream.Close(); } catch (CryptographicException) { }
                    }
                    
                    return trasformedText;
                }
            }
        }

        public static string ConvertStringToHex(string asciiString)
        {
            var sb = new StringBuilder();
            var text = asciiString;
            foreach (int value in text )
            {
                // Each character code is written as uppercase hex without padding, followed by a
                // space; the trailing space is trimmed. For example, "A" gives "41", and the 1251
                // character for byte 0xC0 (U+0410) gives "410".
                sb.Append(String.Format("{0:X}", Convert.ToUInt32(value.ToString())) + " ");
            }
            return sb.ToString().Trim();
        }

        public static string ConvertHexToString(string hexString)
        {
            try
            {
                // Splitting on single spaces matches ConvertStringToHex output; doubled spaces or
                // stray separators yield a piece that does not parse.
                string[] hexValuesSplit = hexString.Split(' ');
                var text = new StringBuilder();
                // Each hex piece is parsed in base 16 and turned back into one character, which
                // reverses ConvertStringToHex.
                foreach (char letter in hexValuesSplit.Select(hex => Convert.ToInt32(hex, 16))
                    .Select(value => (char) value))
                {
                    text.Append(letter);
                }

                return text.ToString();
            }
            catch // передано не HEX значение, возвращаем null - чтобы в процессерах знать, что это сырой EDX
            {
                // Any parse failure, including a null argument, gives null instead of an
                // exception.
                return null;
            }
        }
    }
}
