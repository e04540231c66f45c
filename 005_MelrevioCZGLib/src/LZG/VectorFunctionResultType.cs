/*
 * Two result kinds, 1 and 2; a default value of 0 matches no member.
 */
namespace Melrevio.CZGLib.LZG
{
    public enum VectorFunctionResultType
    {
        Vector = 1,
        RelayWorkBit = 2,
    }
}
