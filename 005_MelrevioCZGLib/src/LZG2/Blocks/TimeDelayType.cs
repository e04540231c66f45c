/*
 * Time delay type: None (0) or one of two user types, 1 and 2, so a stored integer casts back
 * directly.
 */
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Memory;
using System.Windows;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2.Memory;
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    public enum TimeDelayType
    {
        None = 0,
        UserType_1 = 1,
        UserType_2 = 2
    }
}
