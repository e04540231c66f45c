namespace Cfg.Modbus
{
    /// <summary>
    /// CRC-32 (IEEE 802.3: reflected polynomial 0xEDB88320, start and final XOR 0xFFFFFFFF), the
    /// hash of the Low protection level.
    /// </summary>
    public static class Crc32
    {
        /// <summary>The CRC of bytes, low byte first.</summary>
        public static byte[] Calculate(byte[] bytes)
        {
            var crc = 0xFFFFFFFFu;
            foreach (var b in bytes)
            {
                crc ^= b;
                for (var bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            crc ^= 0xFFFFFFFFu;
            return new[] { (byte)crc, (byte)(crc >> 8), (byte)(crc >> 16), (byte)(crc >> 24) };
        }
    }
}
