/*
 * Display row for one block, with every value held as a string. The names come from the
 * configuration. The hardware fields stay null when the memory data holds no record for that
 * block.
 */
using System;

namespace Melrevio.CZGLib.LZG2.Memory
{
    public class BlockHardwareConfigurationItemModel
    {
        public string Name { get; set; }

        public string BlockType { get; set; }

        public string BarCode { get; set; }

        public string Code { get; set; }

        public string BlockType2 { get; set; }

        public string BlockSubType2 { get; set; }

        public string CardVersion { get; set; }

        public string BlockLoaderVersion { get; set; }

        public string BlockAKVersion { get; set; }
    }
}
