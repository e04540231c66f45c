/*
 * View model for one push-type key. A click toggles a press. On press, the key's 4-bit field is
 * set to 1 in a word of the terminal's EckControl memory block. A thread then keeps writing that
 * word while the key stays pressed and the owner has control enabled, and every other button is
 * locked. On release, the thread is stopped, the terminal is polled until the field no longer
 * reads 1, and all buttons are unlocked again. The owner's SkipCountByte and CurrentBlock choose
 * the word, so they are only meaningful after the owner's Update has run.
 */
using System.Linq;
using System;
using System.Threading;
using System.Windows;
using Arm4.Model;
using Arm4.Model.ESwitchKeys;
using Arm4.View;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Telerik.Windows.Controls;
using Cfg.Properties;

namespace Arm4.ViewModel
{
    internal class ESwitchKeyTypeButtonViewModel : ViewModelBase
    {
        public int NumberKey
        {
            get { return Model.NumberKey; }
        }

        public DateTime TimerSingal;
        public string NameButton
        {
            get { return Model.NameButton; }
        }

        public string Button
        {
            get { return Model.Button; }
        }

        public bool IsPressedButton = false;

        public Thread SendSignal { get; set; }

        public ESwitchKeyTypeButtonModel Model { get; private set; }

        public ESwitchKeyViewModel Owner { get; private set; }

        public DelegateCommand LeaveMouseCommand { get; private set; }

        public bool UnLockButton { get; set; } = true;

        public ESwitchKeyTypeButtonViewModel(int number, string nameButton,
            string button, ESwitchKeyViewModel owner)
        {
            Model = new ESwitchKeyTypeButtonModel(number, nameButton, button,
                    new DelegateCommand(CommandTypeButtonClick));
            Owner = owner;
            LeaveMouseCommand = new DelegateCommand(LeaveMouse);
        }

        private void CommandTypeButtonClick(object obj)
        {
            var term = MainViewModel.T200Static;
            var memoryBlock = term?.MemoryMap?.EckControl;

            // If there is no terminal or block, or the read fails, the click is ignored and
            // IsPressedButton is not toggled.
            if (term == null || memoryBlock == null || !term.Connection.ReadMemoryIntoBlock(memoryBlock))
                return;

            IsPressedButton = !IsPressedButton;

            var skipButton = Owner.CurrentBlock.GetSectionNoTypeButtonCount / 2;
            // One address unit spans two bytes of Data. For example, SkipCountByte 3 and a
            // no-button count of 4 give skipButton 2 and (3+2)/2 = 2. That means address Address+2
            // and Data bytes 4..5.
            int sendAddress = term.MemoryMap.EckControl.Address + (Owner.SkipCountByte + skipButton) / 2;
            var word = memoryBlock.Data.Skip(((Owner.SkipCountByte + skipButton) / 2) * 2).Take(2).ToArray();
            // The word is split into entries that are rebuilt below as 4-bit fields, with entry k
            // shifted by 4*k.
            var itemWord = Utility.GetPositionButtonsFromBits(BitConverter.ToUInt16(word, 0));
            if (IsPressedButton)
            {
                Owner.ESwitchKeyTypeButtonList.Each(x =>
                {
                    // Only the button with the same name stays unlocked, so while one key is held
                    // the others can't be pressed.
                    x.UnLockButton = x.NameButton.Equals(NameButton);
                    x.OnUpdate();
                });
                TimerSingal = DateTime.Now;
                SendSignal = new Thread(() =>
                {
                    short value = 0;
                    // The key's field is NumberKey-1 when SkipCountByte is even and NumberKey+1
                    // when it is odd. For example, NumberKey 2 with SkipCountByte 4 sets entry 1.
                    itemWord[NumberKey + ((Owner.SkipCountByte % 2 == 0) ? -1 : 1)] = 1;
                    for (var k = 0; k < itemWord.Length; k++)
                        value += (short)(itemWord[k] << 4 * k);
                    // Writes the same value repeatedly until a release clears IsPressedButton or
                    // the owner disables control.
                    while (this.IsPressedButton && Owner.StateEnabled)
                        term.Connection.WriteMemoryLaddr(sendAddress, BitConverter.GetBytes(value));
                });
                SendSignal.Start();
            }
            else
            {
                SendSignal?.Abort();
                // Polls until the terminal no longer reports 1 in the key's nibble before
                // unlocking the buttons, for at most 5 s and only while the reads succeed.
                var waitTimer = System.Diagnostics.Stopwatch.StartNew();
                while (itemWord[NumberKey + ((Owner.SkipCountByte % 2 == 0) ? -1 : 1)] == 1 && waitTimer.ElapsedMilliseconds < 5000)
                {
                    if (!term.Connection.ReadMemoryIntoBlock(memoryBlock))
                        break;
                    // Reads the same word offset that the press used, so the loop watches the
                    // key's own field.
                    word = memoryBlock.Data?.Skip(((Owner.SkipCountByte + skipButton) / 2) * 2).Take(2).ToArray();
                    itemWord = Utility.GetPositionButtonsFromBits(BitConverter.ToUInt16(word, 0));
                }
                IsPressedButton = false;
                Owner.ESwitchKeyTypeButtonList.Each(x =>
                {
                    x.UnLockButton = true;
                    x.OnUpdate();
                });
            }
        }

        private void LeaveMouse(object obj)
        {
            // Leaving the button only releases a held key and never starts a press.
            if (IsPressedButton)
                this.CommandTypeButtonClick(null);
        }

        public void OnUpdate()
        {
            // Only UnLockButton is raised; the other properties read straight through to Model.
            OnPropertyChanged(nameof(UnLockButton));
        }
    }
}
