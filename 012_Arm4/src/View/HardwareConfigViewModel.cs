/*
 * Reads the hardware configuration area from the device and parses it against the configuration.
 * Each parsed item is paired by position with a block: first the physical blocks, then any
 * WaveFaultIzmerBlocks not already among them. A failed read reports the error and keeps the
 * previous Data.
 */
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2.Memory;
using Arm4.Model;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    internal class HardwareConfigViewModel : PageViewModel
    {
        public List<HardBlockCfgViewModel> Data { get; private set; }
        protected override void OnUpdate(CzgConfig2 config)
        {
            T200 t200 = MainViewModel.T200Static;
            var memoryBlock = t200.MemoryMap.HardwareConfig;

            if (!t200.Connection.ReadMemoryIntoBlock(memoryBlock))
            {
                ErrorManager.ErrorReadMemoryBlockUpdate(memoryBlock);
                return;
            }


            var items = BlockHardwareConfigurationItemModelList.ParseBlocksHardwareConfiguration(memoryBlock.Data, config);

            Data = new List<HardBlockCfgViewModel>();

            var vms = config.BlockList.Where(item => item.IsPhysical).Union(config.BlockList.WaveFaultIzmerBlocks);
            int i = 0;
            // Items are matched by order only: the i-th item goes to the i-th block. The parsed
            // list must therefore hold at least as many items as there are blocks.
            foreach (var czgBlock2 in vms)
                Data.Add(new HardBlockCfgViewModel(items[i++], czgBlock2));
            OnPropertyChanged("Data");
        }
    }


    class HardBlockCfgViewModel : ViewModelBase
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public BlockHardwareConfigurationItemModel Data { get; private set; }

        public HardBlockCfgViewModel(BlockHardwareConfigurationItemModel data, CzgBlock2 b )
        {
            Data = data;
            Name = b.Name;
            Type = b.LzgName;
        }

    }

}
