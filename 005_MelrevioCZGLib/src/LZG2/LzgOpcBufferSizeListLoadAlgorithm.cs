/*
 * Reads the OPC buffer size section into a list of name and size pairs, adding one pair per
 * element visited.
 */
using Syrotec.AltFXtension;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    internal class LzgOpcBufferSizeListLoadAlgorithm : ILZGComponentLoadAlgorithm
    {
        public void Load(IETALReader lzgReader, LzgComponent component)
        {
            Load(lzgReader, (LzgOpcBufferSizeList)component);
        }
        protected virtual void Load(IETALReader lzgLoader, LzgOpcBufferSizeList codeBuffer)
        {
            string ComponentName = codeBuffer.ComponentName;

            // Element numbers in this loop start at 1. Parameter 0 gives the name and parameter 1
            // the size, with defaults of an empty string and 0.
            1.UpTo(lzgLoader.GetElementsCount(ComponentName)).Each(idx => codeBuffer.
                Add(new LzgOpcBufferSize(
                        name: lzgLoader.ReadElementParameterAsString(ComponentName, idx, 0, string.Empty),
                        size: lzgLoader.ReadElementParameterAsInt(ComponentName, idx, 1, 0))));

        }
    }
}
