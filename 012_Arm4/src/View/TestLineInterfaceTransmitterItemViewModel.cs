/*
 * A transmitter signal row. Reading Value reads the owner's State at BitIndex, and writing it
 * passes the change to the owner's SetValue, which writes device memory. In plain mode, rows for
 * the second line interface add OffsetSignalCount to their index; with 96, command index 3 becomes
 * bit 99.
 */
using Melrevio.CZGLib.LZG2.DigitalInterfaceUnit;

namespace Arm4.View
{
    internal class TestLineInterfaceTransmitterItemViewModel :
        ViewModelBase<TestLineInterfaceTransmitterViewModel>
    {
        private readonly LzgLineInterfaceTestCommand _transmitterSignal;
        public readonly int BitIndex;

        public int Index => _transmitterSignal.Index + 1;

        public string Name => _transmitterSignal.SignalName;

        public bool IsState => Owner.IsStateCommands;

        public bool Value
        {
            // Gives false while State is null.
            get => Owner.State?[BitIndex] ?? false;
            set => Owner.SetValue(this, value);
        }

        public TestLineInterfaceTransmitterItemViewModel(TestLineInterfaceTransmitterViewModel owner,
            LzgLineInterfaceTestCommand transmitterSignal, int lineInterface) : base(owner)
        {
            _transmitterSignal = transmitterSignal;
            BitIndex = _transmitterSignal.Index + ((!IsState && lineInterface == 1)? lineInterface * Owner.OffsetSignalCount : 0);
        }

        public void NotifyUpdate()
        {
            OnPropertyChanged("Value");
        }
    }
}
