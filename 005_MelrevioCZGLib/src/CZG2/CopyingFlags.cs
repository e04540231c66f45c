/*
 * Bit flags choosing which parts to copy; combine them with bitwise OR, and None is zero.
 */
using System;

namespace Melrevio.CZGLib.CZG2 {
    [Flags]
    public enum CopyingFlags {
        None = 0,
        Protects = 1,
        InputMatrix = 2,
        CalcMeasSettings = 4,
        LogicSettings = 8
    }
}
