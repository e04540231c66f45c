/*
 * Pairs a configuration's blocks with hardware records parsed from memory data, matching them by
 * position. The physical blocks come first, followed by WaveFaultIzmerBlocks. The n-th block gets
 * the n-th 20-byte record. Blocks past the last record keep only their two names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG2;

namespace Melrevio.CZGLib.LZG2.Memory
{
    public static class BlockHardwareConfigurationItemModelList
    {
        public static List<BlockHardwareConfigurationItemModel> ParseBlocksHardwareConfiguration(IEnumerable<byte> data, CzgConfig2 czgConfig)
        {
            IList<BlockHardwareConfigurationData> hardwareConfigurationOfBlocks = TerminalCodeMemoryDataParser.GetHardwareConfigurationOfBlocks(data);

            var result = new List<BlockHardwareConfigurationItemModel>();
            int index = 0;

            // Union removes repeats by default equality, so each block is counted once in the
            // record index.
            var blocks = czgConfig.BlockList
                .Where(item => item.IsPhysical)
                .Union(czgConfig.BlockList.WaveFaultIzmerBlocks);

            foreach (CZG2.Blocks.CzgBlock2 block in blocks)
            {
                var model = new BlockHardwareConfigurationItemModel
                {
                    Name = block.Name,
                    BlockType = block.LzgBlock.Name
                };
                result.Add(model);
                // Records beyond the number of blocks are ignored.
                if (index < hardwareConfigurationOfBlocks.Count)
                {
                    var memoryData = hardwareConfigurationOfBlocks[index];
                    model.BarCode = memoryData.BarCode.ToString(CultureInfo.CurrentCulture);
                    model.Code = memoryData.Code.ToString(CultureInfo.CurrentCulture);
                    model.BlockType2 = memoryData.BlockType2.ToString(CultureInfo.CurrentCulture);
                    model.BlockSubType2 = memoryData.BlockSubType2.ToString(CultureInfo.CurrentCulture);
                    model.CardVersion = memoryData.CardVersion.ToString(CultureInfo.CurrentCulture);
                    // Only the loader version is shown in hexadecimal: 261 becomes "105"; the
                    // other fields are decimal.
                    model.BlockLoaderVersion = memoryData.BlockLoaderVersion.ToString("X", CultureInfo.CurrentCulture);
                    model.BlockAKVersion = memoryData.BlockAKVersion.ToString(CultureInfo.CurrentCulture);
                }
                index++;
            }
            return result;
        }
    }
}
