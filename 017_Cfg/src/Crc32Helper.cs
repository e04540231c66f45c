using System;
using System.IO;

namespace Melrevio.Common
{
    /// <summary>
    /// CRC-32 (IEEE 802.3, Cfg's Crc32) of a local file: the ARM's CRCManager compares it with the CRC
    /// the terminal reports for a file it sent; MnemoArt's library generator finds images already
    /// written by it. Its callers name it in Melrevio.Common.
    /// </summary>
    public static class Crc32Helper
    {
        /// <summary>False, with crc 0, when the file can't be read.</summary>
        public static bool GetFileCRC(string path, out UInt32 crc)
        {
            crc = 0;
            try
            {
                crc = BitConverter.ToUInt32(Cfg.Modbus.Crc32.Calculate(File.ReadAllBytes(path)), 0);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
