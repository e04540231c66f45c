using System;
using System.IO;

namespace Melrevio.MnemoArt.MnemoSchemeDrawing
{
    /// <summary>
    /// CRC-32 (IEEE 802.3, Cfg's Crc32) of a file, by which the library generator finds images already
    /// written.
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
            crc = BitConverter.ToUInt32(Cfg.Modbus.Crc32.Calculate(bytes), 0);
            return true;
        }
    }
}
