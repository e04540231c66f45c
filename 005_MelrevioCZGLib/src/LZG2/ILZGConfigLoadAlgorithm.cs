/*
 * Same pattern for a whole LzgConfig2: Load reads from the reader into the given config.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG2
{
    internal interface ILZGConfigLoadAlgorithm
    {
        void Load(IETALReader lzgReader, LzgConfig2 lzgConfig);
    }
}
