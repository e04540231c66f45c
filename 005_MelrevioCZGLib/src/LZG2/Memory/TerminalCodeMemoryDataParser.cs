/*
 * Single entry point for decoding memory data into block hardware records, one per full 20 bytes.
 */
using System.Collections.Generic;

namespace Melrevio.CZGLib.LZG2.Memory
{
    public static class TerminalCodeMemoryDataParser
    {
        public static IList<BlockHardwareConfigurationData> GetHardwareConfigurationOfBlocks(IEnumerable<byte> data)
        {
            return StructureReader.ReadAsList<BlockHardwareConfigurationData>(data);
        }
    }
}
