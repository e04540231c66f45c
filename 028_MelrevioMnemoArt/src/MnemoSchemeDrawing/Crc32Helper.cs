using System;
using System.IO;

namespace Melrevio.MnemoArt.MnemoSchemeDrawing
{
    /// <summary>
    /// CRC-32 (IEEE 802.3) of a file, by which the library generator finds images already written.
    /// </summary>
    public static class Crc32Helper
    {
        /// <summary>
        /// Reads the file and gives its CRC; false, with crc 0, when the file can't be read.
        /// </summary>
        public static bool GetFileCRC(string path, out UInt32 crc)
        {
            crc = 0;
            byte[] bytes;
            try
            {
                bytes = File.ReadAllBytes(path);
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            var value = 0xFFFFFFFFu;
            foreach (var b in bytes)
            {
                value ^= b;
                for (var bit = 0; bit < 8; bit++)
                    value = (value & 1) != 0 ? (value >> 1) ^ 0xEDB88320u : value >> 1;
            }
            crc = value ^ 0xFFFFFFFFu;
            return true;
        }
    }
}
