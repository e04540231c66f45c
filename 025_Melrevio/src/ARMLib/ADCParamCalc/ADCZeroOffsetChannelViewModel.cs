/*
 * Presents one sensor output channel with six precise and six rough zero-offset cells. Update
 * reads both rows from a buffer of 16-bit values, Reset zeroes them, and Import loads them from a
 * semicolon-separated line, keeping an imported pair only when both values are within MaxOffset.
 * The cells read MaxOffset back from this object for their red flag.
 */
using System;
using System.Collections.ObjectModel;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Blocks;

namespace Melrevio.ARMLib.ADCParamCalc {
    public class ADCZeroOffsetChannelViewModel : ViewModelBase {
        private bool _isSelected = false;
        public readonly CzgSensorOutput2 Output;
        public readonly int BlockIndex;
        public ZeroOffsetsViewModel Owner;
        #region  ViewModelProperties
        public string Block { get; set; }
        public int Index { get { return Output.Index + 1; } }
        public string Name { get; set; }
        public bool IsEnabledR { get { return Output.RoughAdcChannelExists; } }
        public bool IsSelected {
            get { return _isSelected; }
            set {
                _isSelected = value;
                RaisePropertyChanged(()=>IsSelected);
            }
        }
        /// <summary>
        /// Limit used by the cells and by Import; 999 when the sensor output has no RCValue.
        /// </summary>
        public int MaxOffset { get { return Output.LzgSensorOutput.RCValue != null ? Output.LzgSensorOutput.RCValue.MaxZeroOffset : 999; } }
        /// <summary>
        /// True for odd block indexes.
        /// </summary>
        public bool IsAltColor { get { return BlockIndex % 2 > 0; } }
        #endregion

        public ObservableCollection<ADCZeroOffsetChannelDiapason> OffsetR { get; set; }
        public ObservableCollection<ADCZeroOffsetChannelDiapason> OffsetP { get; set; }

        public ADCZeroOffsetChannelViewModel(ZeroOffsetsViewModel owner, CzgSensorOutput2 output, CzgChain2 chain, string block, int blockIndex) {
            Owner = owner;
            Block = block;
            BlockIndex = blockIndex;
            Output = output;
            Name = string.Format("{0} - {1}", output.Name, chain.FullName);
            _isSelected = true;
            OffsetP = new ObservableCollection<ADCZeroOffsetChannelDiapason>();
            OffsetR = new ObservableCollection<ADCZeroOffsetChannelDiapason>();
            for (int i = 0; i < 6; i++) {//6 диапазонов
                OffsetP.Add(new ADCZeroOffsetChannelDiapason(this, i, false));
                OffsetR.Add(new ADCZeroOffsetChannelDiapason(this, i, true));
            }
        }
        public void Update(byte[] data) {
            for (int i = 0; i < 6; i++) {
                // The buffer holds 16-bit words after one leading word, ordered by range, then 6
                // blocks, then 26 outputs; for range 1, block 2, output 3 the word is 1 + 156 + 52
                // + 3 = 212, at byte 424. The rough value is read 26 bytes (13 words) further on.
                var constantIndex = 1 + i * 6 * 26 + BlockIndex * 26 + Output.Index;
                var byteIndex = constantIndex * 2;
                OffsetP[i].Offset = BitConverter.ToInt16(data, byteIndex).ToString();
                OffsetR[i].Offset = BitConverter.ToInt16(data, byteIndex + 26).ToString();
            }
        }

        public void Reset() {
            for (int i = 0; i < 6; i++) {
                OffsetP[i].Offset = "0";
                OffsetR[i].Offset = "0";
            }
        }

        public void Import(string line) {
            string[] splt = line.Split(';');
            // Fields come as rough;precise pairs per range, 12 in all; a pair with either value
            // over MaxOffset is left unchanged, and a missing or non-numeric field is logged and
            // skips only that range.
            for (int i = 0; i < 6; i++) {
                try {
                    int roughOffset = Int32.Parse(splt[i * 2].Trim());
                    int preciseOffset = Int32.Parse(splt[i * 2 + 1].Trim());
                    if (Math.Abs(roughOffset) > MaxOffset || Math.Abs(preciseOffset) > MaxOffset) continue;
                    OffsetR[i].Offset = roughOffset.ToString();
                    OffsetP[i].Offset = preciseOffset.ToString();
                } catch (Exception ex) { Log.Info(ex.Message); }
            }
        }
    }
}
