/*
 * A receiver signal row whose Value is read from the owner's shared BitArray State at a BitIndex
 * fixed when the row is built. The row shows a new value only when the owner calls NotifyUpdate
 * after it has read device memory.
 */
using Melrevio.CZGLib.LZG2.DigitalInterfaceUnit;

namespace Arm4.View
{
    internal class TestLineInterfaceReceiverItemViewModel :
        ViewModelBase<TestLineInterfaceReceiverViewModel>
    {
        private readonly LzgLineInterfaceTestCommand _receiverCommand;
        public readonly int BitIndex;
        /// <summary>
        /// Gives the row's 1-based position in the owner's list. IndexOf searches the whole list on
        /// each read.
        /// </summary>
        public int Index => Owner.ReceiverCommands.IndexOf(this) + 1;

        public string Name => _receiverCommand.SignalName;

        /// <summary>
        /// Gives false when State is still null or is shorter than BitIndex.
        /// </summary>
        public bool Value => BitIndex < Owner.State?.Length && Owner.State[BitIndex];

        public TestLineInterfaceReceiverItemViewModel(TestLineInterfaceReceiverViewModel owner,
            LzgLineInterfaceTestCommand receiverCommand) : base(owner)
        {
            _receiverCommand = receiverCommand;
            BitIndex = receiverCommand.Index;
        }
        
        public TestLineInterfaceReceiverItemViewModel(TestLineInterfaceReceiverViewModel owner,
            LzgLineInterfaceTestCommand receiverCommand, bool isState) : base(owner)
        {
            _receiverCommand = receiverCommand;
            // State commands at or past SignalOffsetIndex are shifted by two bits. With the
            // default offset of 6, index 7 maps to bit 9, while index 5 stays at bit 5.
            BitIndex = (isState && receiverCommand.Index >= Owner.SignalOffsetIndex) ? receiverCommand.Index + 2 : receiverCommand.Index;
        }
        
        public void NotifyUpdate()
        {
            OnPropertyChanged("Value");
        }
    }
}
