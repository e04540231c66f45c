/*
 * Six-byte unsigned integer stored as a low 32-bit part followed by a high 16-bit part, the layout
 * of the barcode field in the hardware record.
 */
using System;
using System.Runtime.InteropServices;

namespace Melrevio.CZGLib.LZG2.Memory
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct UInt48
    {
        private readonly UInt32 _low32;
        private readonly UInt16 _high16;

        public UInt48(uint low32, ushort high16)
        {
            _low32 = low32;
            _high16 = high16;
        }

        public static implicit operator UInt64(UInt48 value)
        {
            // The high part moves into bits 32 to 47: low 1 and high 2 give 2 × 2^32 + 1 =
            // 8589934593.
            return (UInt64)(value._low32 + ((UInt64)value._high16 << 32));
        }

        public override string ToString()
        {
            return ((UInt64)this).ToString();
        }
    }
}
