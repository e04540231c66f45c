using System;
using System.IO;

namespace Melrevio.ARMLib.FileManager
{
    /// <summary>
    /// CRC-32 of a local file (Cfg's Crc32), compared by CRCManager with the CRC the terminal reports
    /// for the file it sent.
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
