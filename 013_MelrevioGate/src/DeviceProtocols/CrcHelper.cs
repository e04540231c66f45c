using System.Collections.Generic;

namespace Melrevio.Gate
{
    /// <summary>
    /// Modbus RTU CRC16 (polynomial 0xA001, start 0xFFFF). crc16 returns it with its bytes swapped,
    /// so that the callers' high-byte-first write ((crc >> 8), (crc &amp; 0xff)) puts the CRC on the
    /// line low byte first, as Modbus RTU wants.
    /// </summary>
    internal static class CrcHelper
    {
        public static ushort crc16(IEnumerable<byte> data)
        {
            ushort crc = 0xFFFF;
            foreach (var b in data)
            {
                crc ^= b;
                for (var bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return (ushort)((crc << 8) | (crc >> 8));
        }

        public static ushort crc16(byte[] data)
        {
            return crc16((IEnumerable<byte>)data);
        }

        /// <summary>
        /// True when crc holds the CRC of data, in the order SendCommand writes it.
        /// </summary>
        public static bool IsEqual(this byte[] data, byte[] crc)
        {
            var value = crc16(data);
            return crc != null && crc.Length >= 2 && crc[0] == (byte)(value >> 8) && crc[1] == (byte)(value & 0xff);
        }
    }
}
