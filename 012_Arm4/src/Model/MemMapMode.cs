/*
 * Serializable modes, numbered 0 to 4, naming word and float formats.
 */
using System;

namespace Arm4.Model
{
    [Serializable]
    public enum MemMapMode
    {
        Word16 = 0,
        Word32 = 1,
        Float = 2,
        InvFloat = 3,
        Word16Bin = 4,
    }
}
