/*
 * Holds one sensor output's ADC calibration values for display and editing: an R and a P
 * coefficient and an R and a P offset. Update reads all four from the terminal's service buffer at
 * positions derived from the block index and the output index. NotifyChanged then refreshes the
 * bindings together, which Update and Reset both rely on.
 */
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    internal class ADCServiceChannelViewModel : ViewModelBase
    {
        public readonly CzgSensorOutput2 Output;
        public readonly CzgRealChain2 Chain;

        private readonly int _offset;
        public readonly int BlockIndex;

        private float _coeffR;
        private float _coeffP;

        private bool _isSelected;

        public string Block { get; set; }
        public int Index {get { return Output.Index + 1; }}
        public string Name { get { return Output.Name; } }

        /// <summary>
        /// A channel is read-only when no SV chain uses its output, and such a channel starts
        /// unselected.
        /// </summary>
        public bool IsReadonly { get { return Chain == null; } }
        public bool IsEnabled { get { return !IsReadonly; } }
        public bool IsEnabledR { get { return !IsReadonly && Output.RoughAdcChannelExists; } }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        public short OffsetR { get; set; }
        public short OffsetP { get; set; }
        public float CoeffR { get { return _coeffR; } set { Arm4.View.PageViewModelBase.ValidateRange(value, 0, 1, 0); _coeffR = value; } }
        public float CoeffP { get { return _coeffP; } set { Arm4.View.PageViewModelBase.ValidateRange(value, 0, 1, 0); _coeffP = value; } }

        public ADCServiceChannelViewModel(CzgSensorOutput2 output, string block, int blockIndex, CzgRealChain2 chain)
        {
            Block = block;
            BlockIndex = blockIndex;
            Output = output;
            Chain = chain;
            // The buffer has a 4-byte header, then 26*6 = 156 bytes per block: 13 R floats, 13 P
            // floats, 13 R shorts and 13 P shorts. Block 1 therefore starts at 160.
            _offset = 4 + blockIndex * ADCServiceViewModel.MaxUsingChannel*6;
            _isSelected = !IsReadonly;
        }

        public void Update(Arm4.Model.MemoryBlock data, int n)
        {
            int idx = Output.Index;
            // With n = 13, idx = 2 and _offset = 160, the four values are read from bytes 168,
            // 220, 268 and 294.
            _coeffR = System.BitConverter.ToSingle(data.Data, _offset + idx * 4);
            _coeffP = System.BitConverter.ToSingle(data.Data, _offset + (n + idx) * 4);
            OffsetR = System.BitConverter.ToInt16(data.Data, _offset + n * 8 + idx * 2);
            OffsetP = System.BitConverter.ToInt16(data.Data, _offset + n * 8 + (n + idx) * 2);
            NotifyChanged();
        }

        public void NotifyChanged()
        {
            OnPropertyChanged("CoeffR");
            OnPropertyChanged("CoeffP");
            OnPropertyChanged("OffsetR");
            OnPropertyChanged("OffsetP");
        }

        public void Reset()
        {
            // Restores the neutral values: zero offsets and unit coefficients, the same values
            // Write pads unused slots with.
            OffsetP = OffsetR = 0;
            CoeffR = CoeffP = 1;
            NotifyChanged();
        }
    }
}
