/*
 * Bit16 and Bit32 are separate single bits, so combined they equal 48.
 */
using System;

namespace LogicEditor
{
    [Flags]
    public enum DSPBit
    {
        Bit16 = 16,
        Bit32 = 32
    }
}
