using Melrevio.CZGLib.LZG2.Protects;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2.Memory;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.CalcMeasuring;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG;
using IEC61850TreeModel;


namespace Melrevio.CZGLib.LZG2.Blocks
{
    /// <summary>
    /// The section type; the values are stored, so members keep their numbers.
    /// </summary>
    public enum SectionTypes
    {
        EscOneBit = 0,
        EscMultipleBits = 1,
        Button = 2,
        Relay = 3,
        // Named by the configurator's views (031).
        KeysButton = 4,
        KeyOff = 5,
        Key = 6,
        // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
        Normal,
        SS_INT
    }
}
