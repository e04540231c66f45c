/*
 * Reads an encrypted licence file and reports which programs it allows and what rights each has,
 * and also encrypts or decrypts short strings. The file methods all take the same path: the bytes
 * from Cryptography.DecryptData are read as UTF-16 text and split on "!###!". The first item is an
 * integer mask of allowed DalbezaProgram flags and the second is an integer rights record. The
 * rights record packs four bits per program, in the slot chosen by
 * GetProgramIndexInProgramRightsRecord, so a record built with AddProgramToRightsRecord is read
 * back by GetProgramRights. Encrypt and Decrypt share one TripleDES provider with a fixed key and
 * vector.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Melrevio.Licensing;
using Melrevio.Common.Properties;

namespace Melrevio.Common
{
    public static class CryptographyHelper
    {
        //Используемые алгоритмы
        private static readonly SymmetricAlgorithm CryptoService = new TripleDESCryptoServiceProvider();

        //Параметры алгоритма шифрования
        private static byte[] DESKey = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 };
        private static byte[] DESVector = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };

        /// <summary>
        /// Returns true only when every flag of program is set in the file's allowed mask; a
        /// missing file gives false.
        /// </summary>
        public static bool IsVerifyProgram(string fileName, DalbezaProgram program)
        {
            if (!File.Exists(fileName)) { return false; }

            using (Cryptography cryptography = new Cryptography())
            {
                try
                {
                    byte[] enryptedData = cryptography.DecryptData(fileName);
                    string data = Encoding.Unicode.GetString(enryptedData);

                    //Check programm availability by rights
                    var dataItems = data.Split(new string[] { "!###!" }, StringSplitOptions.RemoveEmptyEntries);
                    // An empty text leaves the mask at DalbezaProgram.None.
                    var programmsAllow = DalbezaProgram.None;
                    if (dataItems.Length > 0)
                        programmsAllow = (DalbezaProgram)Convert.ToInt32(dataItems[0]);
                    // Subset test: an allowed mask of 0b0110 passes a program of 0b0010, but fails
                    // a program of 0b0011 because bit 0 is missing.
                    if ((programmsAllow & program) == program)
                    {
                        return true;
                    }
                }
                //Decrypt exception
                catch (Exception)
                {
                    // Any failure while decrypting or parsing ends here, and the original
                    // exception is dropped; only the formatted resource message with the file name
                    // reaches the caller.
                    throw new LicenseException(string.Format(Resources.Cryptography_IsVerifyProgramm_ErrorOpeningLicense, fileName));
                }
            }
            return false;
        }

        public static LogicEditorRight GetLogicEditorRights(string fileName)
        {
            // Casts the four-bit LogicEditor slot of the file's rights record to LogicEditorRight;
            // a missing file or record yields 0.
            return (LogicEditorRight)GetProgramRights(fileName, DalbezaProgram.LogicEditor);
        }

        public static CzgGeneratorRights GetCzgGeneratorRights(string fileName)
        {
            return (CzgGeneratorRights)GetProgramRights(fileName, DalbezaProgram.CZGGen);
        }

        /// <summary>
        /// ORs the low four bits of programRights into the program's slot, so bits above 0x0F are
        /// discarded and bits already set in that slot stay set. Example: record 0x03, CZGGen (slot
        /// 1) and rights 0x15 give 0x03 | (0x05 &lt;&lt; 4) = 0x53.
        /// </summary>
        public static int AddProgramToRightsRecord(int rightsRecord, DalbezaProgram program, int programRights)
        {
            var index = GetProgramIndexInProgramRightsRecord(program);

            return rightsRecord | ((programRights & 0x0F) << (4 * index));
        }

        /// <summary>
        /// Reads a program's four-bit slot: for record 0x53, LogicEditor gives 0x53 &amp; 0x0F = 3
        /// and CZGGen gives (0x53 &gt;&gt; 4) &amp; 0x0F = 5; programs without a slot give 0.
        /// </summary>
        public static int GetProgramRights(int programRightsRecord, DalbezaProgram program)
        {
            var index = GetProgramIndexInProgramRightsRecord(program);

            if (index == -1) return 0;

            return (programRightsRecord >> (4 * index)) & 0x0F;
        }

        /// <summary>
        /// Unlike IsVerifyProgram, this overload has no catch, so decryption or parse failures
        /// reach the caller unchanged; a missing file, or a text with fewer than two items, gives
        /// 0.
        /// </summary>
        private static int GetProgramRights(string fileName, DalbezaProgram program)
        {
            if (!File.Exists(fileName)) { return 0; }

            using (Cryptography cryptography = new Cryptography())
            {
                byte[] enryptedData = cryptography.DecryptData(fileName);
                string data = Encoding.Unicode.GetString(enryptedData);

                var dataItems = data.Split(new string[] { "!###!" }, StringSplitOptions.RemoveEmptyEntries);
                if (dataItems.Length < 2 ) return 0;

                //Check programm availability by rights
                var programmsRights = Convert.ToInt32(dataItems[1]);
                return GetProgramRights(programmsRights, program);
            }
        }
        
        /// <summary>
        /// The slot indices fix the bit layout of stored records; changing them would make existing
        /// records read the wrong program's rights.
        /// </summary>
        private static int GetProgramIndexInProgramRightsRecord(DalbezaProgram program)
        {
            switch (program)
            {
                case DalbezaProgram.LogicEditor:
                    return 0;
                case DalbezaProgram.CZGGen:
                    return 1;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Returns the allowed-program mask from the first item, or None for a missing file or
        /// empty text; decryption and parse errors propagate to the caller.
        /// </summary>
        public static DalbezaProgram GetProgrammsAllows(string fileName)
        {
            if (File.Exists(fileName))
            {
                using (Cryptography cryptography = new Cryptography())
                {
                    byte[] enryptedData = cryptography.DecryptData(fileName);
                    string data = Encoding.Unicode.GetString(enryptedData);

                    var dataItems = data.Split(new string[] { "!###!" }, StringSplitOptions.RemoveEmptyEntries);
                    var programmsAllow = DalbezaProgram.None;
                    if(dataItems.Length > 0)
                        programmsAllow = (DalbezaProgram)Convert.ToInt32(dataItems[0]);
                    
                    return programmsAllow;
                }
            }
            else
            {
                return DalbezaProgram.None;
            }
        }

        public static string Encrypt(string text)
        {
            // Cryptography.Transform runs first, with an encryptor made from the shared key and
            // vector, and its output is passed to ConvertStringToHex; Decrypt applies
            // ConvertHexToString first and then Transform with a decryptor.
            return Cryptography.ConvertStringToHex(Cryptography.Transform(text, CryptoService.CreateEncryptor(DESKey, DESVector)));
        }

        public static string Decrypt(string text)
        {
            text = Cryptography.ConvertHexToString(text);
            return Cryptography.Transform(text, CryptoService.CreateDecryptor(DESKey, DESVector));
        }
    }
}
