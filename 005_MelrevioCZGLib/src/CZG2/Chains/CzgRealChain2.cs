/*
 * Links a real analog-signal chain to a sensor output and one of that output's ranges, selected by
 * index. Most input and measure properties are read from the selected range, with -1 or 0 given as
 * the Maybe fallback. Setting SensorOutput resizes the analog-input slot list to match the
 * output's template inputs, resets a range index that no longer fits to 0 and, for DC inputs,
 * resets the vector harmonic. Each change to the range index parameter gives that parameter
 * display labels built by SensorOutputDiapasonChoiseListItem, so the stored index and its label
 * text stay consistent.
 */
using System;
using System.Collections.Generic;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Chains
{
    /// <summary>
    /// Цепь реального источника аналоговых сигналов.
    /// </summary>
    [Serializable]
    public class CzgRealChain2 : CzgChain2<CzgRealChainGroup>
    {
        public const int DeadbandDefaultValue = 100;

        public override ICzgSensorOutput2 SensorOutput
        {
            get { return GetCzgParameterValue(SensorOutput_Param); }
            set
            {
                // Compares with the raw parameter value, so assigning the same output again does
                // not rerun OnSensorOutputChanged, and the slot list and range index stay as they
                // are.
                if (SensorOutput_Param.Value != value)
                {
                    SetCzgParameterValue(SensorOutput_Param, value);
                    OnSensorOutputChanged();
                }
            }
        }
        public ICzgParameter<ICzgSensorOutput2> SensorOutput_Param { get; private set; }

        public sealed override bool CalculatedValueOscillography
        {
            get { return GetCzgParameterValue(CalculatedValueOscillography_Param); }
            set { SetCzgParameterValue(CalculatedValueOscillography_Param, value); }
        }
        public ICzgParameter<bool> CalculatedValueOscillography_Param { get; private set; }

        public sealed override SensorInputType SensorInputType
        {
            get { return SensorOutput.Maybe(x => x.LzgSensorOutput.Parameters.InputType, SensorInputType.None); }
        }

        public sealed override InputSensorMode SensorInputMode
        {
            get
            {
                // For a sampled-values output that has an ASDU, the mode is taken from that
                // output's bit in FullMask instead of the LZG parameters.
                var czgSvSensorOutput = SensorOutput as Blocks.SV.CzgSvSensorOutput;
                // Shift binds tighter than &, so the test is FullMask & (1 << Index): with Index 2
                // and FullMask 0b0100 the result is 4, not 0, so the mode is DC; with the bit
                // clear it is AC.
                if (czgSvSensorOutput != null && czgSvSensorOutput.ASDU != null)
                    return (czgSvSensorOutput.ASDU.FullMask & 1 << czgSvSensorOutput.Index) == 0
                               ? InputSensorMode.AC
                               : InputSensorMode.DC;

                // Any other output takes its mode from its LZG parameters, and AC is the Maybe
                // fallback.
                return SensorOutput.Maybe(x => x.LzgSensorOutput.Parameters.InputMode, InputSensorMode.AC);
            }
        }
        public sealed override double SensorInputValue
        {
            // The four sensor values use -1 as the Maybe fallback, while MaxMeasureValue and
            // MinMeasureValue below use 0.
            get { return SensorOutputDiapason.Maybe(x => x.InputValue, -1); }
        }
        public sealed override double SensorMinInputValue
        {
            get { return SensorOutputDiapason.Maybe(x => x.MinInputValue, -1); }
        }
        public sealed override double SensorMaxInputValue
        {
            get { return SensorOutputDiapason.Maybe(x => x.MaxInputValue, -1); }
        }

        public sealed override double SensorOutputValue
        {
            get { return SensorOutputDiapason.Maybe(x => x.OutputValue, -1); }
        }

        public override double MaxMeasureValue
        {
            get { return SensorOutputDiapason.Maybe(x => x.MaxInputValue, 0); }
        }
        public override double MinMeasureValue
        {
            get { return SensorOutputDiapason.Maybe(x => x.MinInputValue, 0); }
        }

        public CzgRealChainPhaseAnalogInputList2 AnalogInputs { get; private set; }

        public int SensorOutputDiapasonIndex
        {
            get { return GetCzgParameterValue(SensorOutputDiapasonIndex_Param); }
            set { SetCzgParameterValue(SensorOutputDiapasonIndex_Param, value); }
        }
        public ICzgParameter<int> SensorOutputDiapasonIndex_Param { get; private set; }

        public LzgSensorOutputDiapason SensorOutputDiapason
        {
            get
            {
                // Indexes Diapasons directly with the stored index; when the output changes,
                // OnSensorOutputChanged resets an index that is not below Diapasons.Count to 0.
                return SensorOutput.Maybe(x => x.Diapasons[SensorOutputDiapasonIndex],
                                          default(LzgSensorOutputDiapason));
            }
        }

        public CzgRealChain2()
        {
            SensorOutput_Param = CreateCzgParameter<ICzgSensorOutput2>();
            CalculatedValueOscillography_Param = CreateCzgParameter<bool>(false);
            SensorOutputDiapasonIndex_Param = CreateCzgParameter(0);
            // Subscribing here means every change to the index runs GetSensorOutputDiapason, which
            // refreshes the parameter's display strings.
            SensorOutputDiapasonIndex_Param.ChangedCZGParameterEvent += GetSensorOutputDiapason;

            // The list starts with a single null slot until an output with template inputs is
            // assigned.
            RegisterChildEntities(AnalogInputs = new CzgRealChainPhaseAnalogInputList2(this));
        }

        /// <summary>
        /// Событие, вызываемое после изменения выхода датчика.
        /// </summary>
        public virtual void OnSensorOutputChanged()
        {
            // Only CzgSensorOutput2 supplies template analog inputs. Any other output, or null,
            // clears the collection, which leaves the list with one slot.
            if (SensorOutput is CzgSensorOutput2)
                AnalogInputs.LzgSensorAnalogInputs =
                    (SensorOutput as CzgSensorOutput2).LzgAnalogInputs;
            else
                AnalogInputs.LzgSensorAnalogInputs = null;
            // Example: index 3 is stored and the new output has 2 ranges, so 3 >= 2 and the index
            // becomes 0. A null output also resets the index to 0.
            if (SensorOutput == null || SensorOutputDiapasonIndex >= SensorOutput.Diapasons.Count)
                SensorOutputDiapasonIndex = 0;
            // A harmonic of -1 is left unchanged; any other value is replaced by the group default
            // when the input is DC.
            if (SensorInputMode == InputSensorMode.DC && HarmonicForCreatingVector != -1)
                HarmonicForCreatingVector = ChainGroup.DefaultHarmonicForCreatingVector;
        }

        public override string GetPath()
        {
            // Calls GetPath on SensorOutput directly, so an output must be assigned before the
            // path is requested.
            return SensorOutput.GetPath() + Features.PathSeparationSymbol + FullName;
        }

        private void GetSensorOutputDiapason(object sender, EventArgs e)
        {
            var parameter = sender as CZGParameter<int>;
            // Does nothing unless the sender is a CZGParameter<int> and the current index resolves
            // to a range.
            if (parameter == null || SensorOutputDiapason == null) return;
            parameter.OldValueString = GetDiapason(SensorOutputDiapason, 0);
            // Both strings are built from the range the current index selects; only the number
            // passed as the index differs.
            parameter.ValueString = GetDiapason(SensorOutputDiapason, SensorOutputDiapasonIndex);
        }
        /// <summary>
        /// Reuses the choice-list item so that the label matches the text shown in range selection
        /// lists.
        /// </summary>
        private string GetDiapason(LzgSensorOutputDiapason sensorOutputDiapason, int diapasonIndex)
        {
            var item = new SensorOutputDiapasonChoiseListItem(sensorOutputDiapason, diapasonIndex);
            return item.Name;
        }
    }
    /// <summary>
    /// Holds one slot per template analog input of the owning chain's sensor output; empty slots
    /// are null.
    /// </summary>
    [Serializable]
    public class CzgRealChainPhaseAnalogInputList2 : CZGObject<CzgRealChain2>, IEnumerable<CzgAnalogInput>
    {
        private readonly CzgList<CzgAnalogInput> _list;
        private LzgSensorAnalogInputCollection _lzgSensorAnalogInputs;

        public int Count
        {
            get { return _list.Count; }
        }

        public CzgAnalogInput this[int index]
        {
            get
            {
                // Checks the bounds before the inner list is reached, so an invalid index always
                // raises ArgumentOutOfRangeException for "index".
                if (index < 0 || index >= _list.Count) throw new ArgumentOutOfRangeException("index");
                return _list[index];
            }
            set
            {
                if (index < 0 || index >= _list.Count) throw new ArgumentOutOfRangeException("index");
                _list[index] = value;
            }
        }

        internal LzgSensorAnalogInputCollection LzgSensorAnalogInputs
        {
            get { return _lzgSensorAnalogInputs; }
            set
            {
                // Rebuilds only when the collection reference changes, and the rebuild drops every
                // analog input already placed in the slots.
                if (_lzgSensorAnalogInputs != value)
                {
                    _lzgSensorAnalogInputs = value;
                    // Example: a template collection with 3 inputs gives 3 null slots, and a null
                    // collection gives 1 slot.
                    int count = _lzgSensorAnalogInputs != null ? _lzgSensorAnalogInputs.Count : 1;
                    _list.Clear();
                    for (int i = 0; i < count; i++)
                        _list.Add(null);
                }
            }
        }

        public CzgRealChainPhaseAnalogInputList2(CzgRealChain2 owner) : base(owner)
        {
            if (owner == null) throw new ArgumentNullException("owner");

            // Registers the inner list as a child entity of this object.
            RegisterChildEntities(_list = new CzgList<CzgAnalogInput>(this));
            _list.Add(null);
        }

        public string GetAnalogInputTemplateName(int index)
        {
            // Reads the template name at the given position; without a template collection it
            // returns an empty string.
            return _lzgSensorAnalogInputs != null ? _lzgSensorAnalogInputs[index].Name : string.Empty;
        }

        #region IEnumerable<CzgAnalogInput> Members

        /// <summary>
        /// Enumerates the raw slots, null entries included.
        /// </summary>
        public IEnumerator<CzgAnalogInput> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        #endregion
    }
    /// <summary>
    /// Pairs a zero-based range index with the label shown for that range.
    /// </summary>
    public class SensorOutputDiapasonChoiseListItem
    {
        public string Name { get; private set; }
        public int Value { get; private set; }

        public SensorOutputDiapasonChoiseListItem(LzgSensorOutputDiapason sensorOutputDiapason, int diapasonIndex)
        {
            if (sensorOutputDiapason == null) throw new ArgumentNullException("sensorOutputDiapason");
            if (diapasonIndex < 0) throw new ArgumentOutOfRangeException("diapasonIndex");
            if (sensorOutputDiapason.LzgVersion >= (CZG.Version.CZGVersion)"4.1.1.2")
            {
                Name = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}: {1}({2}...{3})", diapasonIndex + 1,
                                     sensorOutputDiapason.InputValue,
                                     sensorOutputDiapason.MinInputValue, sensorOutputDiapason.MaxInputValue);
            }
            else
            {
                Name = string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.SensorOutputDiapasonChoiseListItem_SensorOutputDiapasonChoiseListItem__0___Вх___1____3____4____Выx___2__, diapasonIndex + 1,
                                     sensorOutputDiapason.InputValue, sensorOutputDiapason.OutputValue,
                                     sensorOutputDiapason.MinInputValue, sensorOutputDiapason.MaxInputValue);
            }

            // Value keeps the zero-based index, while Name shows it one-based.
            Value = diapasonIndex;
        }
    }
}
