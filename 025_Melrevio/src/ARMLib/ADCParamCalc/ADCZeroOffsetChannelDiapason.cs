/*
 * Holds one channel's zero offset for one range. The Offset setter parses text, keeps the old
 * number on invalid input, and recomputes IsRed, which is set when the absolute offset exceeds the
 * owner's MaxOffset (with 999, -1200 turns red).
 */
using System;

namespace Melrevio.ARMLib.ADCParamCalc {
    public class ADCZeroOffsetChannelDiapason : ViewModelBase {
        private readonly ADCZeroOffsetChannelViewModel _owner;

        #region ViewModelBindings
        public int OffsetInt;
        public bool Enabled { get; set; }
        public bool IsRed { get; set; }
        public string Offset {
            get { return OffsetInt.ToString(); }
            set {
                int res;
                if (Int32.TryParse(value, out res)) OffsetInt = res;
                RaisePropertyChanged(() => Offset);
                IsRed = Math.Abs(OffsetInt) > _owner.MaxOffset;
                RaisePropertyChanged(() => IsRed);
            }
        }
        #endregion
        /// <summary>
        /// Range i is enabled only when the output defines at least i + 1 ranges, and a rough cell
        /// also needs the rough ADC channel.
        /// </summary>
        public ADCZeroOffsetChannelDiapason(ADCZeroOffsetChannelViewModel owner, int diapason, bool rough) {
            _owner = owner;
            Enabled = diapason < owner.Output.Diapasons.Count && (!rough || owner.Output.RoughAdcChannelExists);
        }
    }
}
