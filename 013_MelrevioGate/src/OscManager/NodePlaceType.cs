/*
 * Flags enum in which each place is its own bit, so 3 means Station plus ProtectObject and None
 * (0) means no place.
 */
using System;

namespace Melrevio.Gate.OscManager
{
    [Flags]
    public enum NodePlaceType
    {
        None = 0,
        Station = 1,
        ProtectObject = 2,
        Device = 4
    }
}
