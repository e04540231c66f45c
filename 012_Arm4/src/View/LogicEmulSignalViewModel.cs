/*
 * Shows one bit of an emulation memory block as a bindable boolean whose reads and writes depend
 * on the owner's TestMode. Outside test mode the getter returns false and the setter skips the
 * block write. The setter still raises Value changed either way. SetBitValue calls the block's
 * SetBitValue with no test-mode check and no notification, so callers use NotifyUpdate to refresh
 * bindings afterwards.
 */
using Arm4.Model;

namespace Arm4.View
{
    internal class LogicEmulSignalViewModel : ViewModelBase<IEmulatin>, IEmulatinItem
    {
        private readonly int _index;
        public int Index { get { return _index; } }

        public string Group { get; }

        public string Name { get; }

        public bool Value
        {
            get
            {
                return Owner.TestMode && MbReadData.GetBitValue(_index);
            }
            set
            {
                if (Owner.TestMode)
                {
                    MbReadData.WriteBitValue(_index, value);
                }
                // Raised even when the write was skipped, so a control toggled outside test mode
                // re-reads the getter and falls back to false.
                OnPropertyChanged(() => Value);
            }
        }

        public void SetBitValue(bool value)
        {
            MbReadData.SetBitValue(_index, value);
        }

        public EmulationMemoryBlockData MbReadData { get; }

        public EmulBufferType BufferType { get; set; }

        public string NameTest { get; set; }

        public LogicEmulSignalViewModel(IEmulatin owner, string group, string name, int index, EmulationMemoryBlockData mbReadData) : base(owner)
        {
            Group = group;
            Name = name;
            _index = index;
            MbReadData = mbReadData;
        }

        public void NotifyUpdate()
        {
            OnPropertyChanged(() => Value);
        }
    }
}
