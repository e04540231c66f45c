using System;

namespace Cfg.Modbus
{
    /// <summary>
    /// Modbus RTU CRC16 (polynomial 0xA001, start 0xFFFF), sent low byte first.
    /// </summary>
    public static class Crc
    {
        public static ushort Calculate(byte[] data, int length)
        {
            ushort crc = 0xFFFF;
            for (var i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (var bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return crc;
        }

        /// <summary>Puts the CRC of data[0..length) at data[length], data[length + 1].</summary>
        public static void PutCrc(byte[] data, int length)
        {
            var crc = Calculate(data, length);
            data[length] = (byte)crc;
            data[length + 1] = (byte)(crc >> 8);
        }

        /// <summary>
        /// Checks the CRC of a received frame of length bytes (address, function, data, CRC) and
        /// leaves only its data at the start of the buffer, zeros after it, so that data[0] is the
        /// first byte after the function code. Throws on a wrong CRC.
        /// </summary>
        public static void CheckAndRemoveCRC(byte[] data, int length)
        {
            if (length < 4 || Calculate(data, length) != 0)
                throw new Exception("Modbus wrong CRC");
            Buffer.BlockCopy(data, 2, data, 0, length - 4);
            Array.Clear(data, length - 4, data.Length - (length - 4));
        }
    }
}
