/*
 * Page for one ESwitchKeys block of the terminal configuration. The constructor creates one empty
 * view model per position button, and one button view model per push key of the first button
 * section. Update reads the terminal's EckControl memory and finds where this block's bytes start
 * by summing the sizes of earlier blocks. It then unpacks the 4-bit position fields and fills the
 * position models in configuration order. The timer reruns Update only when memory changed, and it
 * derives StateEnabled from control mode and admin rights. ChangeState writes one new position
 * into the right word. The child view models read SkipCountByte, CurrentBlock and StateEnabled
 * from here.
 */
using Arm4.View;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Syrotec.AltFXtension;
using Arm4.Model;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using System;
using Arm4.Model.ESwitchKeys;

namespace Arm4.ViewModel
{
    internal class ESwitchKeyViewModel : PageViewModel
    {
        public CzgConfig2 Config2
        {
            get
            {
                return MainViewModel.T200Static?.Config;
            }
        }

        public int OffsetBuf;
        public CzgESwitchKeysBlock CurrentBlock;
        public int SkipCountByte;

        public int IndexOfBlock;

        /// <summary>
        /// Without push keys, the button area is hidden and MinHeight is 0.
        /// </summary>
        public Visibility ButtonsVisibility => ESwitchKeyTypeButtonList.Any() ? Visibility.Visible : Visibility.Hidden;

        public int MinHeight => ESwitchKeyTypeButtonList.Any() ? 200 : 0;

        public CustomObservableCollection<ESwitchKeyTypeNoButtonViewModel> ESwitchKeyTypeNoButtonList { get; set; }
        public CustomObservableCollection<ESwitchKeyTypeButtonViewModel> ESwitchKeyTypeButtonList { get; set; }

        public bool StateEnabled { get; set; }

        public byte[] Data;

        public ESwitchKeyTypeNoButtonModel DataContextTypeNoButtonModel { get; set; }
        public ESwitchKeyTypeNoButtonViewModel DataContextTypeNoButtonViewModel { get; set; }
        public ESwitchKeyTypeButtonViewModel DataContextESwitchKeyTypeButtonViewModel { get; set; }

        public ESwitchKeyViewModel(CzgESwitchKeysBlock block)
        {
            StateEnabled = false;
            CurrentBlock = block;
            ESwitchKeyTypeNoButtonList = new CustomObservableCollection<ESwitchKeyTypeNoButtonViewModel>();
            ESwitchKeyTypeButtonList = new CustomObservableCollection<ESwitchKeyTypeButtonViewModel>();
            // These entries are created empty. Update fills them by index in the order it walks
            // the InpOutPosition buttons of the sections, so it relies on this list having an
            // entry for each of them.
            foreach (var button in CurrentBlock.GetButtons(false, true))
                ESwitchKeyTypeNoButtonList.Add(new ESwitchKeyTypeNoButtonViewModel(this));
            var section = CurrentBlock.SectionButton.FirstOrDefault();
            // Without a button section, no push buttons are created.
            if (section == null) return;
            foreach (var key in section.ESwitchKeysButton.Where(x => x.Buttons.Any(b => b.InpOutPosition)))
            {
                ESwitchKeyTypeButtonList.Add(new ESwitchKeyTypeButtonViewModel(key.SectionID, key.SectionButtonKeyName, key.KeyName, this));
            }
        }

        public override void Update()
        {
            base.Update();
            OffsetBuf = Config2.BlockList?.IndicationBlock?.CircuitCount ?? 0;
            var term = MainViewModel.T200Static;
            var block = term?.MemoryMap?.EckControl;
            if (block != null && Config2.BlockList != null && term.Connection.ReadMemoryIntoBlock(block))
            {
                Data = block.Data;
                IndexOfBlock = Config2.BlockList.IndexOf(CurrentBlock);
                SkipCountByte = 0;
                // Each key takes a 4-bit field, two per byte, so half the key count is this
                // block's size in bytes.
                var bufSkip = (CurrentBlock.GetSectionNoTypeButtonCount + CurrentBlock.GetButtonsTypeButtonCount) / 2;
                // For example, earlier blocks with 6 and 3 keys add 3 + 1 = 4 bytes, since each
                // block's count is halved with integer division.
                for (var i = 0; i < IndexOfBlock; i++)
                {
                    CzgESwitchKeysBlock bufBlock;
                    if ((bufBlock = Config2.BlockList.ESwitchKeyBlockList[i] as CzgESwitchKeysBlock) != null)
                        SkipCountByte += (bufBlock.GetSectionNoTypeButtonCount + bufBlock.GetButtonsTypeButtonCount) / 2;
                }
                // Reading starts at an even byte, and for an odd SkipCountByte one extra byte is
                // taken in front. For example, SkipCountByte 5 skips 4 bytes and reads the words
                // at offsets 1 and 3 of byteBuffer.
                var byteBuffer = Data.Skip(SkipCountByte - SkipCountByte % 2).Take(bufSkip + SkipCountByte % 2).ToArray();
                var buffer = new List<byte>();
                for (var i = 0; i < bufSkip >> 1; i++)
                    buffer.AddRange(Utility.GetPositionButtonsFromBits(BitConverter.ToUInt16(byteBuffer, i * 2 + SkipCountByte % 2)));
                var index = 0;
                var nameSectionAndKey = 0;
                var offsetWord = 0;
                foreach (var item in CurrentBlock.Section)
                {
                    foreach (var key in item.ESwitchKeysButton)
                    {
                        // Every key of every section takes one buffer entry in order, whether or
                        // not it has positions.
                        key.PositionRadioButton = buffer[index++];
                        foreach (var position in key.Buttons.Where(x => x.InpOutPosition))
                        {
                            // offsetWord counts keys, not positions, so all positions of one key
                            // share that key's offset for ChangeState.
                            ESwitchKeyTypeNoButtonList[nameSectionAndKey].Model.NameSection = key.KeyName;
                            ESwitchKeyTypeNoButtonList[nameSectionAndKey].Model.KeyName = key.SectionButtonKeyName;
                            ESwitchKeyTypeNoButtonList[nameSectionAndKey].Model.NamePositionKey = position.NamePositionKey;
                            ESwitchKeyTypeNoButtonList[nameSectionAndKey].Model.StateFirstTurned = position.StateFirstTurned;
                            // Notifies right after the flag changes so that the radio button
                            // follows the terminal's value.
                            ESwitchKeyTypeNoButtonList[nameSectionAndKey].UpdateStateFirstTurned();
                            ESwitchKeyTypeNoButtonList[nameSectionAndKey].Model.PositionEck = position.ID;
                            ESwitchKeyTypeNoButtonList[nameSectionAndKey++].Model.OffsetWord = offsetWord;
                        }
                        offsetWord++;
                    }
                }
                OnPropertyChanged(nameof(ESwitchKeyTypeNoButtonList));
                OnPropertyChanged(nameof(ESwitchKeyTypeButtonList));
                ESwitchKeyTypeNoButtonList.Each(x => x.OnUpdate());
            }
        }

        protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
        {
            // Control is enabled only when LocalRemoteControl is false and the user can
            // administer.
            var state = !((TerminalInfoViewModel) MainViewModel.Instance.TerminalInfo).LocalRemoteControl && MainViewModel.Instance.CanAdminister;
            var term = MainViewModel.T200Static;
            var block = memoryMap.EckControl;
            if (term != null && block != null && Config2.BlockList != null && term.Connection.ReadMemoryIntoBlock(block))
            {
                // Data is the snapshot taken by the last Update, so a full refresh only happens
                // when the terminal memory has changed.
                if (!block.Data.SequenceEqual(Data))
                {
                    Update();
                }
                // Push buttons are refreshed on every tick.
                ESwitchKeyTypeButtonList.Each(x => x.OnUpdate());
                // The notification and the refresh of the position models happen only when the
                // enabled state flips.
                if (state != StateEnabled)
                {
                    StateEnabled = state;
                    OnPropertyChanged(nameof(StateEnabled));
                    ESwitchKeyTypeNoButtonList.Each(x => x.OnUpdate());
                }
            }
        }

        public bool ChangeState(int offsetWord, int position)
        {
            var term = MainViewModel.T200Static;
            var block = term?.MemoryMap?.EckControl;
            if (term != null && block != null && term.Connection.ReadMemoryIntoBlock(block))
            {
                // Here bufSkip is the full key count and is halved below, unlike in Update.
                var bufSkip = CurrentBlock.GetSectionNoTypeButtonCount + CurrentBlock.GetButtonsTypeButtonCount;
                // Built from Data, the snapshot taken by the last Update.
                var byteBuffer = Data.Skip(SkipCountByte - SkipCountByte % 2).Take(bufSkip / 2 + SkipCountByte % 2).ToArray();
                var itemWord = new byte[4];
                int address = block.Address;
                var value = 0;
                switch (SkipCountByte % 2)
                {
                    // The block starts on a word boundary, so word offsetWord/4 holds field
                    // offsetWord%4. For example, offsetWord 5 and position 3 store 2 in field 1 of
                    // bytes 2..3 and write at Address + SkipCountByte/2 + 1. Positions are stored
                    // minus one.
                    case 0:
                        itemWord = Utility.GetPositionButtonsFromBits(BitConverter.ToUInt16(byteBuffer, offsetWord / 4 * 2));
                        itemWord[offsetWord % 4] = (byte)(position - 1);
                        for (var j = 0; j < itemWord.Length; j++)
                            value += (short)(itemWord[j] << 4 * j);
                        address += SkipCountByte / 2 + offsetWord / 4;
                        break;
                    // The block starts mid-word, so keys 0 and 1 sit in fields 2 and 3 of the
                    // first word. For example, offsetWord 0 sets field 2 at word offset 0. For
                    // offsetWord 3, two bytes are skipped, field 1 is set, and the word offset is
                    // 1.
                    case 1:
                        bool offsetPlusTwoWord = offsetWord >= 2;
                        itemWord = Utility.GetPositionButtonsFromBits(BitConverter.ToUInt16(byteBuffer.Skip(offsetPlusTwoWord ? 2 : 0).ToArray(), (offsetWord - 2) / 4 * 2));
                        itemWord[offsetPlusTwoWord ? (offsetWord - 2) % 4 : offsetWord + 2] = (byte)(position - 1);
                        for (var j = 0; j < itemWord.Length; j++)
                            value += (short)(itemWord[j] << 4 * j);
                        address += SkipCountByte / 2 + (offsetWord - 2) / 4 + (offsetWord > 1 ? 1 : 0);
                        break;
                    // Reached only for a negative SkipCountByte.
                    default:
                        return false;
                }
                // The result of the write decides whether the caller marks the new position as on.
                return term.Connection.WriteMemoryLaddr(address, BitConverter.GetBytes((short)value));
            }
            // Returns false when there is no terminal or block, or the read fails.
            return false;
        }
    }
}
