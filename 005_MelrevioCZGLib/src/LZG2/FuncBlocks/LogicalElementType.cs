/*
 * Ten logical element kinds numbered 0 to 9; the numbers mean different things than in
 * LogicElementTypes, for example 7 is Chrom here and F_Trig there.
 */
namespace Melrevio.CZGLib.LZG2.FuncBlocks
{
    public enum LogicalElementType
    {
        DTtrip = 0,
        DTret = 1,
        Counter = 2,
        MonoInterrupt = 3,
        Vxn = 4,
        MonoNotInterrupt = 5,
        PulseGen = 6,
        Chrom = 7,
        FTrig = 8,
        RTrig = 9
    }
}
