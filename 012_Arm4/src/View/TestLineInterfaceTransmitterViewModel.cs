/*
 * Drives transmitter test signals for one line interface. OnUpdate builds the rows and clears
 * State. State commands get a single list, while plain commands get a first and a second list that
 * share one 192-bit State split into two halves. SetValue changes one bit, writes either the
 * packed bits or the terminal-mode status byte to device memory, and then calls UpdateData to read
 * the block back and refresh the rows. UpdateData does nothing outside test mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using Arm4.Model;
using Cfg.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG2.DigitalInterfaceUnit;

namespace Arm4.View
{
    internal class TestLineInterfaceTransmitterViewModel : TestLineInterfaceTranceiverViewModel
    {
        /// <summary>
        /// The bit offset of the second interface's half within the 192-bit plain-mode State.
        /// </summary>
        public int OffsetSignalCount = 96;
        public bool IsStateCommands;
        public int LineInterface;
        public BitArray State;
        private readonly TestLineInterfaceTranceiverViewModel testInterface;
        public List<TestLineInterfaceTransmitterItemViewModel> FirstTransmitterCommands { get; private set; }
        public List<TestLineInterfaceTransmitterItemViewModel> SecondTransmitterCommands { get; private set; }
        public List<TestLineInterfaceTransmitterItemViewModel> TransmitterCommands { get; private set; }
        public override bool TestMode => testInterface.TestMode;

        public TestLineInterfaceTransmitterViewModel(TestLineInterfaceTranceiverViewModel _testInterface, int lineInterface,
            bool isState = false)
        {
            DeactivateAction = Deactivate;
            // State mode holds one bit per selectable state; plain mode holds 96 bits for each of
            // two interfaces.
            State = isState ? new BitArray(Features.CommandSetSignalsCount) : new BitArray(192);
            IsStateCommands = isState;
            LineInterface = lineInterface;
            testInterface = _testInterface;
        }

        protected override void OnUpdate(CzgConfig2 config)
        {
            TransmitterCommands = new List<TestLineInterfaceTransmitterItemViewModel>();
            FirstTransmitterCommands = new List<TestLineInterfaceTransmitterItemViewModel>();
            SecondTransmitterCommands = new List<TestLineInterfaceTransmitterItemViewModel>();
            var transmitterCommands = IsStateCommands
                ? config.LZGConfig.LineInterfaceBlock.TransmitterTestCommands
                : config.BlockList.LineInterfaceBlock.TransmitterCommands;
            foreach (var command in transmitterCommands)
            {
                if (IsStateCommands)
                    TransmitterCommands.Add(new TestLineInterfaceTransmitterItemViewModel(this, command,
                        LineInterface));
                else
                {
                    FirstTransmitterCommands.Add(new TestLineInterfaceTransmitterItemViewModel(this, command, 0));
                    SecondTransmitterCommands.Add(new TestLineInterfaceTransmitterItemViewModel(this, command, 1));
                }
            }
            OnPropertyChanged(() => TransmitterCommands);
            OnPropertyChanged(() => FirstTransmitterCommands);
            OnPropertyChanged(() => SecondTransmitterCommands);
            // A rebuilt configuration starts with every signal off.
            State.SetAll(false);
        }
        
        public void UpdateData()
        {
            MemoryMap mm = MainViewModel.T200Static.MemoryMap;
            MemoryBlock block =
                IsStateCommands ? mm.LineInterfaceTerminalModeState : mm.LineInterfaceTestTransmitterCommands;
            MainViewModel.T200Static.Connection.ReadMemoryIntoBlock(block);

            if (!TestMode || block.Data == null || block.Data.Length < 2)
                return;
            // Byte 1 packs one 4-bit field per interface: interface 0 uses the low nibble and
            // interface 1 the high nibble. For example, 0x35 gives 3 on interface 1 and 5 on
            // interface 0.
            int lineInterface = (block.Data[1] >> (4 * LineInterface)) & 0x0F;
            BitArray state;
            if (!IsStateCommands)
                state = new BitArray(block.Data.ToArray());
            else
            {
                state = new BitArray(Features.CommandSetSignalsCount);
                // A field of 0 means no state is selected. A value n sets only bit n - 1, so 3
                // sets bit 2. The mask keeps the index within 0 to 15.
                if (lineInterface != 0)
                    state[(lineInterface - 1) & 15] = true;
            }
            State = new BitArray(state);
            if (IsStateCommands)
                foreach (var item in TransmitterCommands)
                    item.NotifyUpdate();
            else
                foreach (var item in FirstTransmitterCommands.Union(SecondTransmitterCommands))
                    item.NotifyUpdate();
            if (!TestMode)
                State.SetAll(false);
        }

        public void Clear()
        {
            State.SetAll(false);
            if (IsStateCommands)
                foreach (var item in TransmitterCommands)
                    item.NotifyUpdate();
            else
                foreach (var item in FirstTransmitterCommands.Union(SecondTransmitterCommands))
                    item.NotifyUpdate();
        }


        public void SetValue(TestLineInterfaceTransmitterItemViewModel r, bool value)
        {
            // Outside test mode, or for a bit beyond State, the click is dropped and no write is
            // made.
            if (!TestMode || State == null)
                return;
            if (r.BitIndex >= State.Length)
                return;
            // State rows are exclusive, so every other bit is cleared before the chosen one is
            // set.
            if (r.IsState)
                State.SetAll(false);
            State[r.BitIndex] = value;
            T200 t200 = MainViewModel.T200Static;

            MemoryMap memoryMap = t200.MemoryMap;
            MemoryBlock block = IsStateCommands
                ? memoryMap.LineInterfaceTerminalModeState
                : memoryMap.LineInterfaceTestTransmitterCommands;
            if (IsStateCommands)
            {
                MainViewModel.T200Static.Connection.ReadMemoryIntoBlock(block);
				byte status = block.Data[1];
                // Clearing a state writes zero to this interface's nibble; setting it stores BitIndex+1 in
                // this interface's nibble, e.g. index 2 on the second interface gives 0x3 in the
                // high nibble.
                int val = !value ? (LineInterface == 1 ? status & 0x0F : status & 0xF0) : LineInterface == 1 ? (ushort)((status & 0x0F) | ((r.BitIndex + 1) << 4)) : 
                    (ushort)((status & 0xF0) | (r.BitIndex + 1));
                // Writes two bytes at the block address: the constant first, then the new status
                // truncated to a byte. A failed write shows an error message.
                if (!t200.Connection.WriteMemoryLaddr(block.Address,
                        new List<byte> {
                            (byte)0x40,
                            (byte)val}.ToArray()))
                    Message.Error(Resources.ErrorWritingToBuffer);
                // Waits 100 ms before UpdateData reads the block back.
                Thread.Sleep(100);
            }
            else
            {
                // Rounds the bit count up to whole bytes; 192 bits give (191 / 8) + 1 = 24 bytes.
                byte[] datas = new byte[(State.Length - 1) / 8 + 1];
                State.CopyTo(datas, 0);
                t200.Connection.WriteMemoryLaddr(block.Address, datas);
            }
            // Reads the block back so that State and the rows show what the device now holds.
            UpdateData();
        }

        /// <summary>
        /// Runs through DeactivateAction and turns test mode off only if it is on.
        /// </summary>
        public void Deactivate()
        {
            if (TestMode)
                ChangeTestMode();
        }
    }
}
