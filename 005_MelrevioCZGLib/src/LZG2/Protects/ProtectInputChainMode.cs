/*
 * Five chain modes numbered 0 to 4, with Undefined as the last value, 4.
 */
namespace Melrevio.CZGLib.LZG2.Protects
{
    public enum ProtectInputChainMode
    {
        All = 0,

        Phase = 1,

        Linear = 2,

        Null = 3,

        Undefined = 4,
    }
}
