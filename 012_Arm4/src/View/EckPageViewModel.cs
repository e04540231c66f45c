/*
 * Builds one row per electronic key from the configuration and refreshes the rows' on/off states
 * from the device on each timer tick. OnUpdate creates Items and, when ECK is supported, numbers
 * only keys whose LCD section is enabled. OnUpdateTimer reads the EckControl memory block and
 * passes one bit per row to UpdateState. SkipCountByte is computed during that poll and read back
 * by the rows when they write, so a write uses the offset from the latest tick.
 */
using System.Collections.Generic;
using System.Linq;
using Arm4.Model;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2;

namespace Arm4.View
{
    class EckPageViewModel : PageViewModel
    {
        public List<ElectronicKeyControlItem> Items { get; set; }

        protected override void OnUpdate(Melrevio.CZGLib.CZG2.CzgConfig2 config)
        {
            if (config.ECKSupported())
            {
                var control = config.BlockList.ESwitchKeysBlocksLcd.FirstOrDefault();

                var lst = control?.GetSections().ToList();
                // With no LCD key block or no sections, the method returns before replacing Items
                // or raising the change, so any earlier list stays.
                if (lst == null || lst.IsEmpty())
                    return;

                var index = 1;

                Items = new List<ElectronicKeyControlItem>(); ;

                for (int i = 0; i < config.ElectronicKeysSettings.ElectronicKeyList.Count; i++)
                {
                    // Key i is paired with section i by position. A disabled section gets no row
                    // and uses up no number, so enabled sections at positions 0 and 2 become rows
                    // 1 and 2.
                    if (!lst[i].IsSectionEnabled)
                        continue;

                    Items.Add(new ElectronicKeyControlItem(this, config.ElectronicKeysSettings.ElectronicKeyList[i], index++));
                }
            }
            else
                Items = config.ElectronicKeysSettings.ElectronicKeyList
                   .Select(k => new ElectronicKeyControlItem(this, k, -1))
                   .ToList();

            OnPropertyChanged("Items");
        }
        /// <summary>
        /// Byte offset of this page's LCD block inside EckControl, summed from the blocks before
        /// it; rows read it through Owner when writing.
        /// </summary>
        public int SkipCountByte = 0;
        public int IndexOfBlock = 0;

        protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
        {
            if (Items == null || Items.Count == 0)
                return;

            if (!connection.ReadMemoryIntoBlock(memoryMap.EckControl))
            {
                ErrorManager.ErrorReadMemoryBlockUpdateTimer(memoryMap.EckControl);
                return;
            }

            var config = MainViewModel.T200Static.Config;

            if (config.Is4512Or5003)
            {
                var section = config.BlockList.ESwitchKeysBlocksLcd.FirstOrDefault();

                IndexOfBlock = config.BlockList.IndexOf(section);
                SkipCountByte = 0;
                for (int i = 0; i < IndexOfBlock; i++)
                {
                    if (config.BlockList.ESwitchKeyBlockList[i] is CzgESwitchKeysBlock block)
                        SkipCountByte += (block.GetSectionNoTypeButtonCount + block.GetButtonsTypeButtonCount) / 2;
                }

                var lst = section.GetSections(true).ToList();

                int index = 0;
                foreach (var section0 in lst)
                {
                    if (!section0.IsSectionEnabled)
                        continue;

                    // Rows are filled in order, so the enabled sections here must line up with the
                    // ones that built Items. For example, SectionID 3 with SkipCountByte 4 passes
                    // byte argument 5 and bit argument 2.
                    Items[index++].UpdateState(memoryMap.EckControl.GetBitValue2(SkipCountByte + (section0.SectionID - 1) / 2, section0.SectionID - 1));
                }
            }
            else
            {
                // Other layouts map row i directly to bit 16 + i, so row 0 reads bit 16.
                for (int i = 0; i < Items.Count; i++)
                    Items[i].UpdateState(memoryMap.EckControl.GetBitValue(16 + i));
            }
        }
    }
}
