/*
 * Builds the per-channel rows of an ADC coefficient calibration grid and keeps them in step with
 * device memory. Each ADCCoeffChannelViewModel owns two parallel sets of MaxDiapasons cells, one
 * with the rough flag and one without, and passes each refresh to them. Each cell reads its
 * coefficient and fix bit from memory blocks by computed offset. Edits go back to the device
 * through the connection of MainViewModel.T200Static. A fix change also reloads the masks block
 * that later refreshes read.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Media;
using Arm4.Model;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Arm4.View
{
    /// <summary>
    /// One grid row for a sensor output within one block; Index is one-based for display while
    /// Output.Index stays zero-based for address arithmetic.
    /// </summary>
    internal class ADCCoeffChannelViewModel : Telerik.Windows.Controls.ViewModelBase
    {
        public const int MaxDiapasons = 6;

        public string Block { get; set; }
        public readonly CzgSensorOutput2 Output;
        public readonly int BlockIndex;
        public int Index { get { return Output.Index + 1; } }
        public string Name { get; set; }
        public string Current { get; set; }

        public ObservableCollection<ADCCoeffChannelDiapason> DiapasonsP { get; private set; }
        public ObservableCollection<ADCCoeffChannelDiapason> DiapasonsR { get; private set; }

        private readonly int _harmonic;

        /// <summary>
        /// Creates all MaxDiapasons cells for both sets up front, even when the output has fewer
        /// diapasons; the extra cells disable themselves in their own constructor.
        /// </summary>
        public ADCCoeffChannelViewModel(CzgSensorOutput2 output, CzgChain2 chain, string block, int blockIndex)
        {
            Block = block;
            BlockIndex = blockIndex;
            Output = output;
            Name = string.Format("{0} - {1}", output.Name, chain.FullName);

            // The stored harmonic only picks the "=" or "~" prefix of Current in UpdateCoeffs.
            _harmonic = chain.ChainGroup.IsCreateVector ? chain.ChainGroup.HarmonicForCreatingVector :
                chain.ChainGroup.DefaultHarmonicForCreatingVector;

            DiapasonsP = new ObservableCollection<ADCCoeffChannelDiapason>();
            DiapasonsR = new ObservableCollection<ADCCoeffChannelDiapason>();

            for (int i = 0; i < MaxDiapasons; i++)
            {
                DiapasonsP.Add(new ADCCoeffChannelDiapason(output, i, blockIndex, false));
                DiapasonsR.Add(new ADCCoeffChannelDiapason(output, i, blockIndex, true));
            }
        }

        /// <summary>
        /// Refreshes every cell from the given memory blocks, then rebuilds Current. Current is
        /// non-empty only while calibrating and only on the row whose BlockIndex equals
        /// selectedBlock.
        /// </summary>
        public void UpdateCoeffs(MemoryBlock coeffData, MemoryBlock fixData, int selectedDiapason, int selectedBlock, bool calibration)
        {
            for (int i = 0; i < MaxDiapasons; i++)
            {
                // A cell is highlighted only when calibration is on and both its diapason and this
                // row's block match the selection.
                var selected = calibration && i == selectedDiapason && BlockIndex == selectedBlock;
                DiapasonsR[i].UpdateCoeff(coeffData, fixData, selected);
                DiapasonsP[i].UpdateCoeff(coeffData, fixData, selected);
            }

            var txt = _harmonic == 0 ? "=" : "~";
            Current = calibration && BlockIndex == selectedBlock ? txt + GetCurrent(selectedDiapason) : string.Empty;
            OnPropertyChanged("Current");
        }

        public string GetCurrent(int i)
        {
            // && binds tighter than ||, so this returns empty when the diapason index is past the
            // output's list, or when both cells are fixed.
            if (Output.Diapasons.Count <= i || DiapasonsR[i].Fix && DiapasonsP[i].Fix)
                return string.Empty;
            var isCurrent = Output.LzgSensorOutput.Parameters.InputType == SensorInputType.InputCurrent;
            var filterMode = Output.LzgSensorOutput.Parameters.InputMode == InputSensorMode.NormalFilter;
            var mult = 1f;
            var dapComplete = Output.RoughAdcChannelExists && DiapasonsP[i].Fix;
            var isFilter = Output.LzgSensorOutput.Parameters.IsFilter;
            // Example: filter mode, a rough channel present, precise cell fixed, current input: an
            // InputValue of 0.5 is shown as 1.5000 with the current unit.
            if (filterMode && dapComplete && isCurrent) mult = 3;
            // Example: filter mode, rough channel present, precise cell not fixed, voltage input,
            // no filter: an InputValue of 5 becomes 5 × 0.2 = 1, shown as 1.0000 with the voltage
            // unit.
            if (filterMode && Output.RoughAdcChannelExists && !dapComplete && !isCurrent && !isFilter) mult = 0.2f;
            var v = Output.Diapasons[i].InputValue * mult;
            var val = string.Format("{0:F4} {1}", v, isCurrent ? Cfg.Properties.Resources.UnitA : Cfg.Properties.Resources.UnitV);
            // The filter frequency is appended whenever the output has a filter and dapComplete is
            // false.
            if (!dapComplete && isFilter)
                val += string.Format(" {0} Гц", Output.LzgSensorOutput.Parameters.FilterFrequency);
            return val;
        }
    }

    /// <summary>
    /// One coefficient cell, identified by diapason, block, output index and the rough flag, which
    /// together select its words and bits in device memory.
    /// </summary>
    internal class ADCCoeffChannelDiapason : Telerik.Windows.Controls.ViewModelBase
    {
        /// <summary>
        /// Semi-transparent highlights: the first marks a selected cell whose value is outside
        /// 0..1, the second a selected cell within range.
        /// </summary>
        private static readonly Brush SelBrush1 = new SolidColorBrush(Color.FromArgb(128, 200, 32, 32));
        private static readonly Brush SelBrush2 = new SolidColorBrush(Color.FromArgb(128, 32, 200, 32));
        private readonly int _diapason;
        private readonly int _block;
        private readonly bool _rough;
        private readonly int _outputIndex;
        private readonly LzgSensorOutputRCValue _rcVal;

        public bool Enabled { get; set; }

        private bool _fix;
        private string _coeff;
        private double _coeffDouble;

        public string Coeff
        {
            get
            {
                return _coeff;
            }
            set
            {
                float d;
                // Commas become dots and the invariant culture is used, so "0.9" and "0,9" both
                // parse under any culture.
                if (float.TryParse(value.Replace(',', '.'), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d))
                {
                    // The range check runs before WriteVal, so a failing check stops before
                    // anything is sent.
                    PageViewModelBase.ValidateRange(d, 0.6, 1, 0);
                    WriteVal(d);
                }
                else
                    throw new FormatException(Cfg.Properties.Resources.IncorrectNumberFormat);
            }
        }

        public double CoeffDouble
        {
            get
            {
                return _coeffDouble;
            }
        }

        public bool Fix
        {
            get
            {
                return _fix;
            }
            set
            {
                WriteFix(value);
            }
        }

        public Brush BgBrush { get; set; }

        public ADCCoeffChannelDiapason(CzgSensorOutput2 output, int diapason, int block, bool rough)
        {
            _diapason = diapason;
            _block = block;
            _rough = rough;
            _outputIndex = output.Index;
            // A missing RCValue is replaced by a default instance, so MinADCCoeff and MaxADCCoeff
            // never dereference null.
            _rcVal = output.LzgSensorOutput.RCValue ?? new LzgSensorOutputRCValue();
            // A cell is editable only for an existing diapason, and a rough cell also needs the
            // output's rough ADC channel.
            Enabled = diapason < output.Diapasons.Count && (!rough || output.RoughAdcChannelExists);
            BgBrush = Brushes.Transparent;
        }

        /// <summary>
        /// Disabled cells return at once and keep their previous text, fix state and brush.
        /// </summary>
        public void UpdateCoeff(MemoryBlock coeffData, MemoryBlock fixData, bool selected)
        {
            if (!Enabled) return;
            // Word index of the float; the rough variant is 26 words further on. Example: diapason
            // 1, block 2, output 3 gives 5 + 312 + 104 + 6 = 427, so the precise float starts at
            // byte 854 and the rough one at byte 906.
            var addr = 5 + _diapason * 6 * 52 + _block * 52 + _outputIndex * 2;
            var d = BitConverter.ToSingle(coeffData.Data, (addr + (_rough ? 26 : 0)) * 2);
            _coeffDouble = d;
            // Out-of-range values are shown as bounded text, while CoeffDouble keeps the raw
            // number.
            var newVal = d > 1 ? "> 1.0" : d < 0 ? "< 0.0" : d.ToString("F4");
            // Coeff is raised only when the text changes, but Fix and BgBrush are raised on every
            // refresh.
            if (!newVal.Equals(_coeff))
            {
                _coeff = newVal;
                OnPropertyChanged(() => Coeff);
            }
            addr = _diapason * 6 * 2 + _block * 2;
            // Each (diapason, block) has two 16-bit mask words, the second used for rough cells;
            // the output's bit is taken from the chosen word. Example: diapason 0, block 1, rough,
            // output 4 reads bit (3 × 16) + 4 = 52.
            _fix = fixData.GetBitValue((addr + (_rough ? 1 : 0)) * 2 * 8 + _outputIndex);
            OnPropertyChanged(() => Fix);
            BgBrush = selected ? (d > 1 || d < 0) ? SelBrush1 : SelBrush2 : Brushes.Transparent;
            OnPropertyChanged(() => BgBrush);
        }

        public double MinADCCoeff
        {
            get
            {
                return _rcVal.MinADCCoeff;
            }
        }

        public double MaxADCCoeff
        {
            get
            {
                return _rcVal.MaxADCCoeff;
            }
        }

        /// <summary>
        /// Sends both mask words for this diapason and block, with only this output's bit changed
        /// in the word that UpdateCoeff reads for this cell. The other word is sent back with its
        /// current value from the cached ADCMasks block.
        /// </summary>
        private void WriteFix(bool newVal)
        {
            var parent = MainViewModel.T200Static;
            var mb = parent.MemoryMap.ADCMasks;
            var data = new System.Collections.Generic.List<byte>();
            // Four 16-bit header words come before the two mask words; each value is encoded by
            // BitConverter.GetBytes.
            data.AddRange(BitConverter.GetBytes((ushort)1));
            data.AddRange(BitConverter.GetBytes((ushort)_diapason));
            data.AddRange(BitConverter.GetBytes((ushort)1));
            data.AddRange(BitConverter.GetBytes((ushort)_block));
            var addr = _diapason * 6 * 2 + _block * 2;
            var vRough = BitConverter.ToUInt16(mb.Data, addr * 2);
            var vPrec = BitConverter.ToUInt16(mb.Data, (addr + 1) * 2);
            // Picks the same word as UpdateCoeff: the second word for rough cells, the first
            // otherwise.
            var v = _rough ? vPrec : vRough;
            if (newVal)
                v |= (ushort)(1 << _outputIndex);
            else
                v &= (ushort)~(1 << _outputIndex);
            if (_rough)
                vPrec = v;
            else
                vRough = v;
            data.AddRange(BitConverter.GetBytes(vRough));
            data.AddRange(BitConverter.GetBytes(vPrec));
            // Only on a successful write are the local flag and the cached masks block updated. On
            // failure the old state stays, and the error is logged and shown.
            if (parent.Connection.WriteMemoryLaddr(mb.Address, data.ToArray()))
            {
                _fix = newVal;
                parent.Connection.ReadMemoryIntoBlock(mb);
            }
            else
            {
                Logging.Error(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    Cfg.Properties.Resources.CommandFormatTerminal, Cfg.Properties.Resources.ChangeFixCoeff, string.Join(", ", data)));
                Message.Error(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    Cfg.Properties.Resources.TheOperationCompletedWithAnError, Cfg.Properties.Resources.ChangeFixCoeff,
                    Cfg.Properties.Resources.FailedToWriteToTheBufferMasksForFixingAdcCoefficients));
            }
        }

        /// <summary>
        /// Sends a command word (12 for rough cells, 11 otherwise), then the diapason, a 1, the
        /// block, the output index and the float value. The cached text and number change only if
        /// the write succeeds.
        /// </summary>
        private void WriteVal(float newVal)
        {
            var parent = MainViewModel.T200Static;
            var mb = parent.MemoryMap.ADCService;
            var data = new System.Collections.Generic.List<byte>();
            data.AddRange(BitConverter.GetBytes(_rough ? (ushort)12 : (ushort)11));
            data.AddRange(BitConverter.GetBytes((ushort)_diapason));
            data.AddRange(BitConverter.GetBytes((ushort)1));
            data.AddRange(BitConverter.GetBytes((ushort)_block));
            data.AddRange(BitConverter.GetBytes((ushort)_outputIndex));
            data.AddRange(BitConverter.GetBytes(newVal));
            if (parent.Connection.WriteMemoryLaddr(mb.Address, data.ToArray()))
            {
                _coeff = newVal.ToString("F4");
                _coeffDouble = newVal;
            }
            else
            {
                Logging.Error(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    Cfg.Properties.Resources.CommandFormatTerminal, Cfg.Properties.Resources.ChangeCoeff, string.Join(", ", data)));
                Message.Error(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    Cfg.Properties.Resources.TheOperationCompletedWithAnError, Cfg.Properties.Resources.ChangeCoeff,
                    Cfg.Properties.Resources.FailedToWriteToAdcCoefficientBuffer));
            }
        }

        /// <summary>
        /// Sets the shown text without parsing it and without writing to the device.
        /// </summary>
        public void ImportCoeff(string val)
        {
            _coeff = val;
            OnPropertyChanged(()=>Coeff);
        }
    }
}
