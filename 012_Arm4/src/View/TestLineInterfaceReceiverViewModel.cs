/*
 * Reads one receiver test block from device memory and exposes its bits to a list of item rows.
 * OnUpdate rebuilds the rows from the configuration, using test state commands or plain receiver
 * commands. It also computes the word count that UpdateData uses to slice the block. UpdateData
 * therefore depends on OnUpdate having run first. It reads the block, replaces State with the
 * selected bytes and tells every row to refresh. TestMode is taken from the parent transceiver
 * view model.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Arm4.Model;
using Melrevio.CZGLib.LZG2.DigitalInterfaceUnit;

namespace Arm4.View
{
    internal class TestLineInterfaceReceiverViewModel : TestLineInterfaceTranceiverViewModel
    {
        private int _countWord;
        private readonly TestLineInterfaceTranceiverViewModel testInterface;
        private bool IsStateCommands;
        public int LineInterface;
        /// <summary>
        /// State rows use this to decide which command indexes are shifted by two bits.
        /// </summary>
        public int SignalOffsetIndex = 6;
        public BitArray State;
        public List<TestLineInterfaceReceiverItemViewModel> ReceiverCommands { get; private set; }
        public override bool TestMode => testInterface.TestMode;

        public TestLineInterfaceReceiverViewModel(TestLineInterfaceTranceiverViewModel _testInterface, int lineInterface,
            bool isState = false)
        {
            DeactivateAction = Deactivate;
            IsStateCommands = isState;
            LineInterface = lineInterface;
            testInterface = _testInterface;
        }

        protected override void OnUpdate(Melrevio.CZGLib.CZG2.CzgConfig2 config)
        {
            ReceiverCommands = new List<TestLineInterfaceReceiverItemViewModel>();
            var receiverCommands = IsStateCommands
                ? config.LZGConfig.LineInterfaceBlock.ReceiverTestCommands
                : config.BlockList.LineInterfaceBlock.ReceiverCommands;
            foreach (var command in receiverCommands)
                ReceiverCommands.Add(IsStateCommands
                    ? new TestLineInterfaceReceiverItemViewModel(this, command, true)
                    : new TestLineInterfaceReceiverItemViewModel(this, command));
            OnPropertyChanged(() => ReceiverCommands);
            // Each word is two bytes, so UpdateData takes _countWord * 2 bytes per interface.
            _countWord = WordsCount(config.UpaskInterfaceSettings.MaxCountCommand, 16);
        }
        
        public void UpdateData()
        {
            MemoryMap mm = MainViewModel.T200Static.MemoryMap;
            var block = IsStateCommands ? LineInterface == 0 ? mm.LineInterfaceTestFirstStateReceiver : mm.LineInterfaceTestSecondStateReceiver : mm.LineInterfaceTestReceiverCommands;
            MainViewModel.T200Static.Connection.ReadMemoryIntoBlock(block);
            var datas = block.Data;
            
            // A missing or short read returns early and keeps the previous State.
            if (datas == null || datas.Length < block.Size)
                return;
            
            // In plain mode the second interface reads the second run of bytes. With _countWord 6,
            // interface 1 takes bytes 12 to 23, and every other case takes bytes 0 to 11.
            State = new BitArray((LineInterface == 1 && !IsStateCommands) ? (byte[])
                                    datas.Skip(_countWord * 2)
                                        .Take(_countWord * 2)
                                        .ToArray()
                                    :
                                    (byte[])
                                    datas.Take(_countWord * 2)
                                        .ToArray());
            // An empty slice leaves the rows without a refresh.
            if(State.Count == 0)
                return;
            foreach (var item in ReceiverCommands)
                item.NotifyUpdate();
        }

        public void Clear()
        {
            // Nothing to clear before the first successful UpdateData, since State is only created
            // there.
            if (State == null)
                return;
            State.SetAll(false);
            // Only state rows are told to refresh here.
            if (IsStateCommands)
                foreach (var item in ReceiverCommands)
                    item.NotifyUpdate();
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
