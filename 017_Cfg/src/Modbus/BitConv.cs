using System;
using System.Text;

namespace Cfg.Modbus
{
    /// <summary>
    /// Values in terminal byte order: numbers high byte first, as Modbus registers carry them;
    /// strings end with a zero byte.
    /// </summary>
    public static class BitConv
    {
        public static readonly Encoding UTF8Encoding = new UTF8Encoding(false);

        /// <summary>Encoding of the connected terminal's strings, set from its version.</summary>
        public static Encoding TerminalEncoding { get; private set; } = Encoding.GetEncoding(1251);

        public static void SetEncoding(TerminalEncodings encoding)
        {
            TerminalEncoding = encoding == TerminalEncodings.Utf8 ? UTF8Encoding : Encoding.GetEncoding(1251);
        }

        /// <summary>The zero-terminated string at offset (or up to the end of data).</summary>
        public static string GetString(byte[] data, int offset = 0)
        {
            return GetString(data, offset, TerminalEncoding);
        }

        public static string GetUtf8String(byte[] data, int offset)
        {
            return GetString(data, offset, UTF8Encoding);
        }

        private static string GetString(byte[] data, int offset, Encoding encoding)
        {
            var end = offset;
            while (end < data.Length && data[end] != 0)
                end++;
            return encoding.GetString(data, offset, end - offset);
        }

        /// <summary>The string in the terminal's encoding with its terminating zero.</summary>
        public static byte[] GetBytes(string value)
        {
            return GetBytes(value, TerminalEncoding);
        }

        public static byte[] GetUtf8Bytes(string value)
        {
            return GetBytes(value, UTF8Encoding);
        }

        private static byte[] GetBytes(string value, Encoding encoding)
        {
            var bytes = new byte[encoding.GetByteCount(value) + 1];
            encoding.GetBytes(value, 0, value.Length, bytes, 0);
            return bytes;
        }

        public static byte[] GetBytes(ushort value)
        {
            return new[] { (byte)(value >> 8), (byte)value };
        }

        public static byte[] GetBytes(uint value)
        {
            return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }

        public static ushort GetUInt16(byte[] data, int offset)
        {
            return (ushort)((data[offset] << 8) | data[offset + 1]);
        }

        public static short GetInt16(byte[] data, int offset)
        {
            return (short)GetUInt16(data, offset);
        }

        public static uint GetUInt32(byte[] data, int offset)
        {
            return ((uint)GetUInt16(data, offset) << 16) | GetUInt16(data, offset + 2);
        }

        /// <summary>
        /// A 32-bit value in two registers, low register first (the memory map's entries). The
        /// register order is not given in the tree; it differs from GetUInt32 since the memory map
        /// reads its header with GetUInt32 and its entries with this.
        /// </summary>
        public static int GetMBInt32(byte[] data, int offset)
        {
            return (GetUInt16(data, offset + 2) << 16) | GetUInt16(data, offset);
        }

        /// <summary>
        /// The 8-byte BCD date and time at offset (Melrevio.UUtils.Utils.BCDByteArrayToDateTime);
        /// null when it holds no valid date, as an unset time does.
        /// </summary>
        public static DateTime? ParseBCDDateTime(byte[] data, int offset)
        {
            if (offset < 0 || offset + 8 > data.Length)
                return null;
            var bytes = new byte[8];
            Buffer.BlockCopy(data, offset, bytes, 0, 8);
            try
            {
                return Melrevio.UUtils.Utils.BCDByteArrayToDateTime(bytes);
            }
            catch (ArgumentOutOfRangeException)
            {
                return null;
            }
        }
    }
}
