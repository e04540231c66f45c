using System;

namespace Melrevio.Registrator.TermainalRegistratorReader
{
    /// <summary>
    /// The 8-byte time stamp of the terminal's journals (UtcTime after IEC 61850-8-1): seconds since
    /// 1970-01-01 UTC, a 24-bit fraction of a second and one byte of time quality. The fields are
    /// stored little-endian, like the rest of the records.
    /// </summary>
    public class TimeStamp
    {
        public const int Size = 8;
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public uint SecondSinceEpoch;
        /// <summary>
        /// Fraction of a second in units of 1/2^24 s.
        /// </summary>
        public uint FractionOfSecond;
        public byte TimeQuality;

        public static TimeStamp FromByteArray(byte[] buff)
        {
            if (buff == null || buff.Length < Size)
                throw new ArgumentException("buff");
            return new TimeStamp
            {
                SecondSinceEpoch = BitConverter.ToUInt32(buff, 0),
                FractionOfSecond = (uint) (buff[4] | buff[5] << 8 | buff[6] << 16),
                TimeQuality = buff[7]
            };
        }

        /// <summary>
        /// The UTC time, to the 100 ns tick.
        /// </summary>
        public DateTime ToDateTime()
        {
            return Epoch.AddSeconds(SecondSinceEpoch).AddTicks((long) FractionOfSecond * TimeSpan.TicksPerSecond >> 24);
        }
    }
}
