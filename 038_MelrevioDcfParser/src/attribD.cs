using System;

namespace Melrevio.DcfParser
{
    /// <summary>
    ///   Атрибут D
    /// </summary>
    public class AttribD
    {
        /// <summary>
        /// Raw attribute word; every property below reads its own bits from it, so one instance
        /// covers all flags.
        /// </summary>
        private readonly UInt16 value;

        public AttribD(UInt16 value)
        {
            this.value = value;
        }

        /// <summary>
        ///   1: 12- разрядное кодирование
        /// </summary>
        public bool Is0Dot244Counts
        {
            // Each flag tests one bit, and any nonzero result means set. Bit 0 is independent of
            // the channel bits 1 to 4 below.
            get { return (value & 0x0001) > 0; }
        }

        /// <summary>
        ///   2: форма сигнала измерительного канала I1 представлена в 13-битном формате с дополнительным битом знака
        /// </summary>
        public bool IsBasisI1
        {
            get { return (value & 0x0002) > 0; }
        }

        /// <summary>
        ///   4: форма сигнала измерительного канала I2 представлена в 13-битном формате с дополнительным битом знака
        /// </summary>
        public bool IsBasisI2
        {
            get { return (value & 0x0004) > 0; }
        }

        /// <summary>
        ///   8: форма сигнала измерительного канала I3 представлена в 13-битном формате с дополнительным битом знака
        /// </summary>
        public bool IsBasisI3
        {
            get { return (value & 0x0008) > 0; }
        }

        /// <summary>
        ///   16: форма сигнала измерительного канала IК представлена в 13-битном формате с дополнительным битом знака
        /// </summary>
        public bool IsBasisI4
        {
            // Bit 4 belongs to the fourth channel (IК).
            get { return (value & 0x0010) > 0; }
        }

        /// <summary>
        ///   Формат представления форм сигнала измерительных каналов
        /// </summary>
        public ushort BasisIChanel1
        {
            // Takes the high byte and shifts it right by only four, so the result keeps bits 4 to
            // 11. For example, 0x1200 gives 0x120.
            get { return (ushort)((value & 0xFF00) >> 4); }
        }
    }
}
