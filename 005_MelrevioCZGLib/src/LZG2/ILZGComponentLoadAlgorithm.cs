/*
 * Internal contract for filling an LzgComponent from an ETAL reader; Load returns nothing, so
 * results reach the caller only through the component passed in.
 */
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.Memory;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG2
{
    internal interface ILZGComponentLoadAlgorithm
    {
        void Load(IETALReader lzgReader, LzgComponent component);
    }
}
