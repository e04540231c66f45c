/*
 * Bindable view model for a single analog input chain row in the AnalogInputsSettings owner. It
 * exposes the chain's nominal, transformation, deadband, oscillography, range limits, harmonic and
 * telemetry virtual input as properties, plus a Settings list of parameter rows built by
 * UpdateSettings. The Nominal, Transformation and deadband setters validate, write to the
 * CzgChain2, and then raise notifications. For values that belong to the chain group, they notify
 * every row of that group in Owner.Signals through its NotifyPropertyChanged. Most editable values
 * have a companion ...Changed flag read from the underlying parameter's IsChanged. The constructor
 * builds the range-limit view models, UpdateSettings must be called to fill Settings, and Dispose
 * releases both and drops the chain.
 */
using Melrevio.Base.Extensions;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.Blocks;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Text.RegularExpressions;
using Cfg.Properties;

namespace Arm4.View
{
    /// <summary>
    /// Row view model wrapping one CzgChain2; the owning AnalogInputsSettings holds these rows in
    /// its Signals collection, and rows call into each other to refresh shared values.
    /// </summary>
    class AnalogInputSettings : ViewModelBase<AnalogInputsSettings>, IParametersBase
    {
        /// <summary>
        /// May be null. Id, Index, Name and most flags fall back to defaults in that case, but
        /// members that read Chain without ?. require it to be set. Dispose resets it to null.
        /// </summary>
        public CzgChain2 Chain;

        public bool AllowEditing
        {
            // Gates editing of this row: DiapasonsEnabled depends on it, and UpdateSettings turns
            // off every settings row when it is false.
            get { return MainViewModel.AllowUserPermission(Model.Terminal200Permissions.S_AnalogIn); }
        }

        public int Id { get { return Chain?.Id ?? 0; } }

        /// <summary>
        /// One-based display position, so a chain with Index 0 shows as 1; 0 means there is no
        /// chain.
        /// </summary>
        public int Index { get { return (Chain != null ? Chain.Index + 1 : 0); } }

        public string Name { get { return Chain?.FullName ?? string.Empty; } }

        /// <summary>
        /// Both the owner's oscillography column and the chain's own ChangeOscillographyEnabled
        /// flag must be on; the Oscillography setter ignores writes otherwise.
        /// </summary>
        public bool OscEnabled { get { return Owner.OscColumnEnabled && Chain?.ChangeOscillographyEnabled == true; } }
        public bool OscChangeEnabled { get { return false; } }

        public double Nominal
        {
            // Rounded to Features.FormatDoubleDigit for display; a row without a chain shows 1.
            get { return Math.Round(Chain?.Nominal ?? 1, Features.FormatDoubleDigit); }
            // Before storing, every calculated chain with a to-nominal function that uses this
            // chain as operand 0 or 1 is checked. The new value becomes that operand's nominal,
            // and the ratio nominal / SensorInputValue of operand 1 must not be below that of
            // operand 0. Only then is the value checked against the sensor input range and
            // written.
            set
            {
                foreach (var chain in MainViewModel.T200Static.Config.ChainList.OfType<CzgCalculatedChain2>().Where(x => x.Function.IsToNominal))
                {
                    // Operands are read by position; both must be chains for the pair check to
                    // run.
                    var chain1 = (CzgChain2)chain.Function.Operands[0].Value; //Уставка в первичных величинах
                    var chain2 = (CzgChain2)chain.Function.Operands[1].Value;
                    if (chain1 == null || chain2 == null) continue;
                    // A function whose two operands are both this chain is skipped. A pair that
                    // does not involve this chain leaves both coefficients at 0, so it never
                    // throws.
                    if (!(chain1 == Chain && chain2 == Chain))
                    {
                        double majorCoeff = 0;
                        double minorCoeff = 0;

                        value = Math.Round(value, Features.FormatDoubleDigit);
                        if (chain1 == Chain)
                        {
                            // A zero SensorInputValue yields a coefficient of 0 instead of a
                            // division. Example: new value 5 with sensor input 1 gives majorCoeff
                            // 5; operand 1 with nominal 1 and sensor input 1 gives minorCoeff 1,
                            // and 1 < 5 raises the validation error.
                            majorCoeff = chain1.SensorInputValue != 0 ? value / chain1.SensorInputValue : 0;
                            minorCoeff = chain2.SensorInputValue != 0 ? chain2.Nominal / chain2.SensorInputValue : 0;
                        }
                        else if (chain2 == Chain)
                        {
                            majorCoeff = chain1.SensorInputValue != 0 ? chain1.Nominal / chain1.SensorInputValue : 0;
                            minorCoeff = chain2.SensorInputValue != 0 ? value / chain2.SensorInputValue : 0;
                        }

                        // The ratio check runs before the range check and before Chain.Nominal is
                        // written, so a rejected value leaves the chain unchanged.
                        if (minorCoeff < majorCoeff)
                            throw new ValidationException(Cfg.Properties.Resources.TheRatingOfTheDriveCircuitForTheSensorMustBeNoLessThanTheBase);
                    }

                }
                PageViewModelBase.ValidateRange(value, Chain.SensorMinInputValue, Chain.SensorMaxInputValue, 0);

                Chain.Nominal = value;

                // NominalChanged is read from the chain group, so every row of the same group,
                // this one included, is told to refresh both properties.
                foreach (var item in Owner.Signals.Where(s => s.Chain.ChainGroup == Chain.ChainGroup))
                {
                    item.NotifyPropertyChanged("Nominal");
                    item.NotifyPropertyChanged("NominalChanged");
                }
            }
        }

        /// <summary>
        /// The changed flag lives on the group's Nominal_Param, not on the chain.
        /// </summary>
        public bool NominalChanged { get { return Chain.ChainGroup.Nominal_Param.IsChanged; } }

        public double Transformation
        {
            get { return Math.Round(Chain?.Transformation ?? 1, Features.FormatDoubleDigit); }
            set
            {
                // Accepts 0 up to int.MaxValue; the stored value is rounded the same way the
                // getter rounds.
                PageViewModelBase.ValidateRange(value, 0, int.MaxValue, 0);

                Chain.Transformation = Math.Round(value, Features.FormatDoubleDigit);

                // Rows of the same group refresh because TransformationChanged reads the group's
                // Transformation_Param.
                foreach (var item in Owner.Signals.Where(s => s.Chain.ChainGroup == Chain.ChainGroup))
                {
                    item.NotifyPropertyChanged("Transformation");
                    item.NotifyPropertyChanged("TransformationChanged");
                }

                // Calculated rows whose function is a corrector vector group, and whose source
                // chain belongs to this group, are also refreshed. The cast assumes such
                // calculated chains are CzgDerivedChain2 instances.
                foreach (var item in Owner.Signals.Where(s =>
                {
                    var g = s.Chain as CzgCalculatedChain2;
                    return g != null && g.Function.IsCorrectorVectorGroup && ((CzgDerivedChain2)g).SourceChain?.ChainGroup == Chain.ChainGroup;
                }))
                {
                    item.NotifyPropertyChanged("Transformation");
                    item.NotifyPropertyChanged("TransformationChanged");
                }
            }
        }

        public bool TransformationChanged { get { return Chain?.ChainGroup.Transformation_Param.IsChanged ?? false; } }

        public bool Oscillography
        {
            get { return Chain?.Oscillography ?? false; }
            set
            {
                // Writes are silently dropped while OscEnabled is false, so the checkbox cannot
                // change a chain that is not allowed to record.
                if (!OscEnabled) return;

                Chain.Oscillography = value;

                OnPropertyChanged("Oscillography");
                OnPropertyChanged("OscillographyChanged");
            }
        }
        public bool ChangeOscillographyEnabled
        {
            get { return Chain?.ChangeOscillographyEnabled ?? false; }
            set
            {
                // No change is made when there is no chain or when UsedTwflParameters is set; a
                // row without a chain is treated the same as a locked one.
                if (Chain?.UsedTwflParameters ?? true) return;

                Chain.ChangeOscillographyEnabled = value;

                OnPropertyChanged("ChangeOscillographyEnabled");
                OnPropertyChanged("ChangeOscillographyEnabledChanged");
                // OscEnabled depends on this flag, so the binding that enables the Oscillography
                // checkbox must refresh as well.
                OnPropertyChanged("OscEnabled");
            }
        }

        public Brush TestBrush { get { return Brushes.BlueViolet; } }

        public bool OscillographyChanged { get { return Chain?.Oscillography_Param.IsChanged ?? false; } }
        public bool ChangeOscillographyEnabledChanged { get { return Chain?.ChangeOscillographyEnabled_Param.IsChanged ?? false; } }

        public bool DeadbandChanged { get { return Chain?.Deadband_Param.IsChanged ?? false; } }

        public double DeadbandStep
        {
            get
            {
                // The number of decimals comes from the decimal exponent of MaxMeasureValue / 1000
                // × Nominal. A non-positive product uses 4, and any exponent whose magnitude is
                // below 4 is raised to 4. Example: MaxMeasureValue 100 and Nominal 5 give 0.5,
                // floor(log10) −1, so 4 decimals; the returned step is 100 / 1000 / 5 = 0.02.
                var stepValue = Chain.MaxMeasureValue / 1000 * Chain.Nominal;
                var log10 = stepValue > 0 ? (int)Math.Floor(Math.Log10(stepValue)) : 4;
                log10 = Math.Abs(log10) > 4 ? Math.Abs(log10) : 4;
                return Math.Round(Chain.MaxMeasureValue / 1000 / Chain.Nominal, log10);
            }
        }

        public bool StepEnabled
        {
            get { return false; }
        }

        public string DeadbandStepValue
        {
            // Equals DeadbandValue when the stored Deadband is 1, the smallest value the
            // DeadbandValue setter keeps, followed by the unit.
            get { return "" + (Chain.MaxMeasureValue / 100000) + " " + DeadbandValueType; }
        }

        public double Deadband
        {
            get
            {
                // Chain.Deadband is an integer scaled so that the displayed value is Deadband /
                // 1000 / Nominal × MaxMeasureValue. Example: Deadband 500, Nominal 5 and
                // MaxMeasureValue 100 show 0.5 / 5 × 100 = 10.
                return Math.Round((Chain.Deadband / 1000d) / Chain.Nominal * Chain.MaxMeasureValue, Features.DoubleParameterPrecision);
            }
            set
            {
                // The whole chain group shares one deadband. The value is validated against every
                // chain's limits in a first pass, and only then written to all of them.
                var chains = Chain.ChainGroup.Chains.ToList();
                foreach (var chain in chains)
                {
                    // Upper limit is the value that maps to a stored 100000, truncated to three
                    // decimals. The second term caps it so the stored int cannot exceed
                    // int.MaxValue. Example: MaxMeasureValue 100 and Nominal 5 give 100 × 100 / 5
                    // = 2000.
                    var rmax = Math.Floor((chain.MaxMeasureValue * 100) / chain.Nominal * 1000) / 1000;
                    rmax = Math.Min(rmax, ((int.MaxValue / chain.Nominal) * chain.MaxMeasureValue) / 1000);

                    // Lower limit is the value that maps to a stored 1; with MaxMeasureValue 100
                    // and Nominal 5 it is 0.02.
                    var rmin = (1d / chain.Nominal) * chain.MaxMeasureValue / 1000;
                    PageViewModelBase.ValidateRange(value, Math.Round(rmin, Features.DoubleParameterPrecision), Math.Round(rmax, Features.DoubleParameterPrecision), 0);
                }

                foreach (var chain in chains)
                    chain.Deadband = (int)Math.Round(value * chain.Nominal / chain.MaxMeasureValue * 1000);

                // All rows are refreshed, not only those of this group.
                UpdateDeadband();
            }
        }

        /// <summary>
        /// Same bounds as the Deadband setter, but for this chain only and unrounded. It is
        /// formatted as "[min;max]" with the current culture, e.g. "[0.02;2000]".
        /// </summary>
        public string DedbandRangeValidValues
        {
            get
            {
                var rmax = Math.Floor((Chain.MaxMeasureValue * 100) / Chain.Nominal * 1000) / 1000;
                rmax = Math.Min(rmax, ((int.MaxValue / Chain.Nominal) * Chain.MaxMeasureValue) / 1000);

                var rmin = (1d / Chain.Nominal) * Chain.MaxMeasureValue / 1000;
                return $"[{rmin};{rmax}]";
            }
        }

        public double DeadbandValue
        {
            get
            {
                // The stored Deadband is read as a fraction of MaxMeasureValue in units of
                // 1/100000. Example: MaxMeasureValue 100 and Deadband 500 give 0.5, which becomes
                // 5 in primary display mode with Transformation 10.
                var res = Math.Round(Chain.MaxMeasureValue * Chain.Deadband / 100000, Features.DoubleParameterPrecision);
                return MainViewModel.Instance.IsPrimaryDisplayMode ? res * Transformation : res;
            }
            set
            {
                // In primary display mode the entry is in primary units, so it is divided by
                // Transformation before any limit check.
                var val = MainViewModel.Instance.IsPrimaryDisplayMode ? value / Transformation : value;
                var chains = Chain.ChainGroup.Chains.ToList();
                foreach (var chain in chains)
                {
                    // The limits per chain are MaxMeasureValue / 100000 (a stored 1) up to
                    // MaxMeasureValue itself (a stored 100000), the latter also capped by the
                    // int.MaxValue term.
                    var rmax = (int.MaxValue * chain.MaxMeasureValue) / 100000;
                    rmax = Math.Min(chain.MaxMeasureValue, rmax);

                    var rmin = (1d * chain.MaxMeasureValue) / 100000;
                    PageViewModelBase.ValidateRange(val, rmin, rmax, 0);
                }

                foreach (var chain in chains)
                {
                    // Converted per chain and clamped to 1..100000 after rounding. Example: 0.5
                    // with MaxMeasureValue 100 gives 500.
                    var res = (int)Math.Round(val * 100000 / chain.MaxMeasureValue);
                    if (res > 100000) res = 100000;
                    if (res < 1) res = 1;
                    chain.Deadband = res;
                }
                UpdateDeadband();
            }
        }

        public string DeadbandValueDisplay
        {
            get { return "" + DeadbandValue + " " + DeadbandValueType; }
        }

        private string DeadbandValueType
        {
            get
            {
                // Current inputs show amperes; any other input type shows the localized volt
                // label.
                return Chain.SensorInputType.Equals(SensorInputType.Current)
                    ? "A"
                    : Resources.AnalogInputsSettings_Volt;
            }
        }

        public bool RangeLimitsEnable
        {
            get { return Chain.RangeLimitsEnabled; }
            set
            {
                Chain.RangeLimitsEnabled = value;

                OnPropertyChanged("RangeLimitsEnable");
                // DiapasonsEnabled depends on this flag, so the range limit editors must
                // re-evaluate whether they are editable.
                OnPropertyChanged("DiapasonsEnabled");
                OnPropertyChanged("RangeLimitsEnableChanged");
            }
        }

        public bool RangeLimitsEnableChanged { get { return Chain.RangeLimitsEnabled_Param.IsChanged; } }



        public double Diapason0
        {
            // Diapason0 to Diapason5 index the Diapasons list built in the constructor. Their
            // ...Changed flags read Chain.RangeLimits_Params at the same position, so a chain with
            // at least six range-limit parameters is needed.
            get { return Diapasons[0].Value; }
            set
            {
                Diapasons[0].Value = value;

                OnPropertyChanged("Diapason0");
                OnPropertyChanged("Diapason0Changed");
            }
        }

        public bool Diapason0Changed { get { return Chain.RangeLimits_Params[0].IsChanged; } }

        public double Diapason1
        {
            get { return Diapasons[1].Value; }
            set
            {
                Diapasons[1].Value = value;
                OnPropertyChanged("Diapason1");
                OnPropertyChanged("Diapason1Changed");
            }
        }

        public bool Diapason1Changed { get { return Chain.RangeLimits_Params[1].IsChanged; } }

        public double Diapason2
        {
            get { return Diapasons[2].Value; }
            set
            {
                Diapasons[2].Value = value;
                OnPropertyChanged("Diapason2");
                OnPropertyChanged("Diapason2Changed");
            }
        }

        public bool Diapason2Changed { get { return Chain.RangeLimits_Params[2].IsChanged; } }

        public double Diapason3
        {
            get { return Diapasons[3].Value; }
            set
            {
                Diapasons[3].Value = value;
                OnPropertyChanged("Diapason3");
                OnPropertyChanged("Diapason3Changed");
            }
        }

        public bool Diapason3Changed { get { return Chain.RangeLimits_Params[3].IsChanged; } }

        public double Diapason4
        {
            get { return Diapasons[4].Value; }
            set
            {
                Diapasons[4].Value = value;

                OnPropertyChanged("Diapason4");
                OnPropertyChanged("Diapason4Changed");
            }
        }

        public bool Diapason4Changed { get { return Chain.RangeLimits_Params[4].IsChanged; } }

        public double Diapason5
        {
            get { return Diapasons[5].Value; }
            set
            {
                Diapasons[5].Value = value;
                OnPropertyChanged("Diapason5");
                OnPropertyChanged("Diapason5Changed");
            }
        }

        public bool Diapason5Changed { get { return Chain.RangeLimits_Params[5].IsChanged; } }


        /// <summary>
        /// One entry per range-limit parameter, created in the constructor with its position; it
        /// stays null for a row built without a chain.
        /// </summary>
        public List<AnalogInputDiapasonViewModel> Diapasons { get; set; }

        public bool DiapasonsEnabled
        {
            // Editable only when entries exist, range limits are switched on and the user has the
            // analog input permission.
            get { return Diapasons != null && Diapasons.Any() && RangeLimitsEnable && AllowEditing; }
        }

        public bool CreatingVector
        {
            // True when the group's vector harmonic is above its zero-harmonic setting.
            get { return Chain.ChainGroup.HarmonicForCreatingVector > Chain.ChainGroup.ZeroHarmonicForCreatingVector; }
        }

        public List<int> Harmonics
        {
            get
            {
                var min = !(MainViewModel.T200Static.Config.CzgVersion < (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.5.0.0")
                    ? (Chain.ChainGroup.ZeroHarmonicForCreatingVector == -1 && (Chain.ChainGroup.SensorInputMode == InputSensorMode.IndependantUniversalInput || Chain.ChainGroup.ChainType == CzgChainType2.Telemetry ||
                         (Chain is CzgCalculatedChain2 && ((CzgDerivedChain2)Chain).SourceChain is CzgTelemetryChain)))? 0 : 1
                    : 0;
                // Twelve consecutive harmonics from min, so min 1 gives 1 to 12.
                return Enumerable.Range(min, 12).ToList();
            }
        }

        public int Harmonic
        {
            // Groups that create a vector show their chosen harmonic; others show the group
            // default, and a row without a chain shows 1.
            get { return Chain != null && Chain.ChainGroup.IsCreateVector ? Chain.ChainGroup.HarmonicForCreatingVector : Chain?.ChainGroup.DefaultHarmonicForCreatingVector ?? 1; }
        }

        public bool HarmonicEnabled
        {
            get { return false; }
        }

        public bool IsTelemetry { get { return Chain.ChainGroup.ChainType == CzgChainType2.Telemetry; } }

        /// <summary>
        /// Null for any chain that is not a CzgTelemetryChain, which makes the virtual input
        /// members below return null or do nothing.
        /// </summary>
        public CzgTelemetryChain TelemetryChain { get { return Chain as CzgTelemetryChain; } }

        public List<KeyValuePair<string, CzgVirtualAnalogInputBlock>> AvailableVAnalogBlocks
        {
            get
            {
                // Only virtual analog input blocks with at least one input are offered, keyed by
                // block name for a combo box.
                return
                    MainViewModel.T200Static.Config.BlockList.GetBlocksOfType(LzgBlockType2.VirtualAnalogInput)
                                 .Cast<CzgVirtualAnalogInputBlock>()
                                 .Where(virtBlock => virtBlock.Inputs.Count > 0)
                                 .Select(item => new KeyValuePair<string, CzgVirtualAnalogInputBlock>(item.Name, item))
                                 .ToList();
            }
        }

        public CzgVirtualAnalogInputBlock VAnalogInputBlock
        {
            get { return TelemetryChain?.VAnalogInput?.Block; }
            set
            {
                // Choosing a block selects its first input, but only when the telemetry chain
                // already has a virtual input assigned.
                if (TelemetryChain?.VAnalogInput != null) TelemetryChain.VAnalogInput = value.Inputs.FirstOrDefault();
                OnPropertyChanged("VAnalogInputBlock");
                OnPropertyChanged("TelemetryVAnalogInputBlockChanged");
            }
        }
        public bool TelemetryVAnalogInputBlockChanged
        {
            // Compares the blocks of the current and old parameter values. Without a telemetry
            // chain both sides are null, so the result is false.
            get { return !(TelemetryChain?.VAnalogInput_Param?.Value.Block == TelemetryChain?.VAnalogInput_Param?.OldValue.Block); }
        }

        public List<KeyValuePair<string, CzgVirtualAnalogInput>> VAnalogInputs
        {
            get
            {
                // An empty list is returned when no block is selected, so the input combo shows
                // nothing instead of failing.
                return VAnalogInputBlock == null
                    ? new List<KeyValuePair<string, CzgVirtualAnalogInput>>()
                    : VAnalogInputBlock.Inputs
                        .Select(item => new KeyValuePair<string, CzgVirtualAnalogInput>(item.Name, item))
                        .ToList();
            }
        }

        public CzgVirtualAnalogInput VAnalogInput
        {
            get { return TelemetryChain?.VAnalogInput; }
            set
            {
                // Like the block setter, only replaces an input that is already assigned.
                if (TelemetryChain?.VAnalogInput != null) TelemetryChain.VAnalogInput = value;
                OnPropertyChanged("TelemetryVAnalogInputChanged");
            }
        }
        public bool TelemetryVAnalogInputChanged
        {
            get { return TelemetryChain?.VAnalogInput_Param?.IsChanged == true; }
        }


        /// <summary>
        /// Fixed layout values read by the parameter grid: units and description columns hidden,
        /// name column at least 100 wide.
        /// </summary>
        public bool UnitsVisible { get { return false; } }
        public bool DescrVisible { get { return false; } }
        public int ColumnNameMinWidth { get { return 100; } }

        /// <summary>
        /// Rebuilt from scratch by each UpdateSettings call.
        /// </summary>
        public List<ParameterViewModelBase> Settings { get; set; }

        public bool SettingGroupsEnabled { get { return true; } }

        /// <summary>
        /// Only UpdateSettings assigns it, for a constant operand of a calculated chain whose
        /// function index is 14.
        /// </summary>
        public UcfDataViewModel UcfData { get; set; }

        /// <summary>
        /// Settings starts empty and is filled only by UpdateSettings. Diapasons is created here
        /// once, one view model per range-limit parameter with its position.
        /// </summary>
        public AnalogInputSettings(AnalogInputsSettings owner, CzgChain2 chain) : base(owner)
        {
            Settings = new List<ParameterViewModelBase>();
            Chain = chain;
            if (chain != null)
                Diapasons = chain.RangeLimits_Params.Select((p, i) => new AnalogInputDiapasonViewModel(this, (CZGParameter<double>)p, i)).ToList();
        }

        /// <summary>
        /// The rows are built in a fixed order: sensor rows for real chains, ASDU for sampled-value
        /// outputs, visibility and reverse current when T200Static.Cfg7109And8002 is set, function
        /// and operand rows for calculated chains, and the control signal name when supported.
        /// Every row is then turned off if editing is not allowed.
        /// </summary>
        public void UpdateSettings()
        {
            Settings.Clear();
            // The list is cleared first, so a row without a chain ends up with no settings.
            if (Chain == null) return;

            var mainGroup = Resources.Signal;
            if (Chain.ChainGroup.ChainType == CzgChainType2.Real)
            {
                if (Chain is CzgRealChain2 realChain)
                {
                    // Read-only row showing "sensor name (block name)", or empty text when the
                    // output has no sensor.
                    Settings.Add(new ParameterViewModel(
                    mainGroup, Cfg.Properties.Resources.Sensor,
                    Chain.SensorOutput?.Sensor != null ? $"{Chain.SensorOutput.Sensor.Name} ({Chain.SensorOutput.Sensor.LzgBlock.Name})" : string.Empty)
                    {
                        Enabled = false
                    });

                    // Read-only row with the output's one-based index and name, e.g. "3: (name)"
                    // for Index 2.
                    Settings.Add(new ParameterViewModel(
                        mainGroup, Cfg.Properties.Resources.SensorOutput,
                        Chain.SensorOutput != null ? (Chain.SensorOutput.Index + 1) + ": (" + Chain.SensorOutput.Name + ")" : string.Empty)
                    {
                        Enabled = false
                    });

                    // The diapason combo's BeforeChange handler first applies the chosen index to
                    // this chain. It then spreads the index to matching chains of the group and to
                    // other chains on the same sensor output.
                    Settings.Add(new ParameterComboBoxViewModel<int>(
                        realChain.SensorOutputDiapasonIndex_Param,
                        SensorOutputDiapasonItem.AvailableSensorOutputDiapasons(realChain),
                        mainGroup, Resources.Diapason)
                    {
                        BeforeChange = newSensorDiapasonIndex =>
                        {
                            //Выбираем выходной диапазон для данного канала ТТ
                            realChain.SensorOutputDiapasonIndex = newSensorDiapasonIndex;

                            // Всем остальным каналам ТТ с выбранным выходом пытаемся выбрать диапазон с полностью таким же выходом и входом,
                            // не получается - тот же вход
                            foreach (var ch in realChain.ChainGroup.Chains.OfType<CzgRealChain2>())
                            {
                                // Chains with no output, or whose output has too few diapasons for
                                // the chosen index (index 2 needs at least three), are left
                                // untouched.
                                if (ch.SensorOutput == null || ch.SensorOutput.Diapasons.Count <= newSensorDiapasonIndex)
                                    continue;
                                var diap = ch.SensorOutput.Diapasons[newSensorDiapasonIndex];
                                // The index is copied only when the other chain uses the same
                                // sensor and the same diapason object at that position.
                                if (ch.SensorOutput.Sensor == realChain.SensorOutput.Sensor && diap == realChain.SensorOutput.Diapasons[newSensorDiapasonIndex])
                                    ch.SensorOutputDiapasonIndex = newSensorDiapasonIndex;

                                // The nominal is clamped into the diapason's input range even when
                                // the index was not copied. Example: nominal 6 with a range of 0
                                // to 5 becomes 5.
                                double nominalCurrent = ch.Nominal;
                                if (nominalCurrent < diap.MinInputValue)
                                    ch.Nominal = diap.MinInputValue;
                                else if (nominalCurrent > diap.MaxInputValue)
                                    ch.Nominal = diap.MaxInputValue;
                                // Rows are notified only when the clamp actually moved the
                                // nominal.
                                if (Math.Abs(nominalCurrent - ch.Nominal) > double.Epsilon)
                                {
                                    foreach (var item in Owner.Signals.Where(s => s.Chain.ChainGroup == Chain.ChainGroup))
                                    {
                                        item.NotifyPropertyChanged("Nominal");
                                        item.NotifyPropertyChanged("NominalChanged");
                                    }
                                }
                            }

                            // Chains in realChain.Owner that share this exact sensor output and
                            // already have a diapason get the same index, even outside this group.
                            var sameOutputChains = realChain.Owner.OfType<CzgRealChain2>()
                                .Where(other => other != realChain && other.SensorOutput == realChain.SensorOutput && other.SensorOutputDiapason != null);
                            foreach (var sameOutputChain in sameOutputChains)
                                sameOutputChain.SensorOutputDiapasonIndex = newSensorDiapasonIndex;
                        }
                    });
                }
            }
            //ASDU
            if (Chain.ChainGroup.ChainType == CzgChainType2.Real && Chain.SensorOutput is CzgSvSensorOutput svSensorOutput)
            {
                // One-based position of the output's ASDU in its SV block, giving e.g. "ASDU1:
                // (id)" for the first one. If the sensor is not a CzgSvBlock, the number is null
                // and prints as nothing.
                var asduNum = (Chain.SensorOutput.Sensor as CzgSvBlock)?.ASDUs.IndexOf(svSensorOutput.ASDU) + 1;
                Settings.Add(new ParameterViewModel(
                       mainGroup, "ASDU", $"ASDU{asduNum}:  ({svSensorOutput.ASDU.SVID.SMV_ID})")
                {
                    Enabled = false
                });
            }

            if (MainViewModel.T200Static.Cfg7109And8002)
            {
                // The visibility row is always read-only.
                Settings.Add(new BoolParameterCheckBoxViewModel(
                    Chain.Visible_Param, mainGroup, Resources.ChainsVisibleStatus)
                {
                    Enabled = false
                });
                // The reverse-current option is offered only for real chains whose sensor output
                // is a CzgSensorOutput2 measuring current.
                if (Chain.ChainGroup.ChainType == CzgChainType2.Real && Chain.SensorOutput is CzgSensorOutput2 output2 && output2.LzgSensorOutput.Parameters.InputType == SensorInputType.Current)
                    Settings.Add(new BoolParameterCheckBoxViewModel(
                    output2.ReverseCurrent_Param, mainGroup, Resources.ReverseCurrent180));
            }


            //Отобразим расчетные параметры (функции)
            if (Chain.ChainGroup.ChainType == CzgChainType2.Calculated && Chain is CzgCalculatedChain2 calculatedChain2)
            {
                var calculateGroup = Resources.Calculation;
                var manager = new ComponentResourceManager(typeof(Resources));
                // The resource key is "FunctionName_" plus the function name with brackets,
                // parentheses, braces, comma, period, plus, star, minus, slash, semicolon, space
                // and apostrophe replaced by underscores. When no such resource exists, GetString
                // returns null and the raw name is shown.
                var functionName = manager.GetString(Regex.Replace("FunctionName_" + calculatedChain2.Function.LzgFunction.Name, @"[\[\]\(\){},.+*\-/; ']", "_")) ?? calculatedChain2.Function.LzgFunction.Name;
                Settings.Add(new ParameterViewModel(calculateGroup, Cfg.Properties.Resources.Function, functionName) { Enabled = false });

                // To-nominal functions get an extra read-only description row.
                if (calculatedChain2.Function.IsToNominal)
                    Settings.Add(new ParameterViewModel(calculateGroup, Cfg.Properties.Resources.Description, Resources.TheSecondChainIsReducedToTheNominalValueOfTheFirst) { Enabled = false });
                for (var i = 0; i < calculatedChain2.Function.Operands.Count; i++)
                {
                    var operand = calculatedChain2.Function.Operands[i];
                    // Operand labels are numbered from 1.
                    string paramName = string.Format(Resources.Parameter0Space, i + 1);

                    switch (operand.OperandType)
                    {
                        case ChainFunctionOperandType.Chain:
                            // Chain operands are read-only text, except operand 1 of the function
                            // whose LzgFunction.Index is 2, which gets an editable chain combo.
                            if (calculatedChain2.Function.LzgFunction.Index != 2 || i != 1)
                            {
                                Settings.Add(new ParameterViewModel(
                                    calculateGroup,
                                    paramName,
                                    operand.Value is CzgChain2 cnt ? string.Format("{0,-5}: {1} {2}", cnt.Index + 1, cnt.ChainGroup.Name, cnt.Name) : string.Empty) { Enabled = false });
                            }
                            else
                            {
                                // Candidates are the chains at positions 0 up to, but not
                                // including, this chain's Index in the configuration's ChainList.
                                // For to-nominal functions, only those with the same sensor input
                                // type are kept. Example: Index 5 offers positions 0 to 4.
                                IEnumerable<CzgChain2> availableChains = calculatedChain2.Function.IsToNominal ?
                                    Enumerable.Range(0, calculatedChain2.Index).Select(index => MainViewModel.T200Static.Config.ChainList[index])
                                        .Where(chain => chain.SensorInputType == calculatedChain2.SensorInputType) : // Для вычисления с номиналом фильтруем доступные цепи входная величина в которых соответствует искомой
                                    Enumerable.Range(0, calculatedChain2.Index).Select(item => MainViewModel.T200Static.Config.ChainList[item]); // другие вычисления на искомый входной величине не фильруем
                                List<NameValuePair<string, CzgChain2>> availableOperands = availableChains.Select(chain => new NameValuePair<string, CzgChain2>(chain.FullNameWithIndex, chain))
                                    .ToList();

                                Settings.Add(new ParameterComboBoxViewModel<object>(
                                     (ICzgParameter<object>)operand.Value_Param,
                                     availableOperands,
                                     calculateGroup, paramName, null)
                                {
                                    //Проверка для коэффициента подгонки для Ia и Im. Первый операнд - реальная цепь, второй имя вычисление на номинал Ia. Рассчитываем нужные нам коэффициенты.
                                    BeforeChange = o =>
                                    {
                                        // Applies the nominal-ratio rule from the Nominal setter
                                        // to the proposed second operand, against the current
                                        // first operand. Here the check is skipped entirely when
                                        // either sensor input value is 0. Example: operand 0 at 5
                                        // / 1 and candidate at 1 / 1 is rejected.
                                        var chain1 = (CzgChain2) calculatedChain2.Function.Operands[0].Value;
                                        var chain2 = (CzgChain2) o;
                                        if (chain1 == null || chain2 == null) return;
                                        if (chain1.SensorInputValue != 0 && chain2.SensorInputValue != 0)
                                        {
                                            var majorCoeff = chain1.Nominal / chain1.SensorInputValue;
                                            var minorCoeff = chain2.Nominal / chain2.SensorInputValue;

                                            if (minorCoeff < majorCoeff)
                                            {
                                                throw new ValidationException(Cfg.Properties.Resources.TheRatingOfTheDriveCircuitForTheSensorMustBeNoLessThanTheBase);
                                            }
                                        }

                                    }
                                });
                            }
                            break;
                        case ChainFunctionOperandType.Constant:
                            // The constant operand of function index 14 is shown through UcfData
                            // instead of a settings row. Every other constant gets a −1 to 1
                            // editor that prints up to six decimals.
                            if (calculatedChain2.Function.LzgFunction.Index == 14)
                            {
                                UcfData = new UcfDataViewModel(operand.Value as UCFData) { AllowEditing = AllowEditing };
                            }
                            else
                            {
                                Settings.Add(new ParameterRangeObjectToDoubleViewModel(
                                     (ICzgParameter<object>)operand.Value_Param,
                                    -1, 1,
                                    calculateGroup, paramName)
                                {
                                    StringFormat = "0.######"
                                });
                            }
                            break;
                        case ChainFunctionOperandType.IMOS:
                            // Every IMOS in the matrix is offered, labelled with its one-based
                            // index left-aligned in five characters and its name.
                            List<NameValuePair<string, CzgImos2>> availableConstant =
                                MainViewModel.T200Static.Config.Matrix.ImosList.Select(imos => new NameValuePair<string, CzgImos2>($"{imos.Index + 1,-5}: {imos.Name}", imos)).ToList();
                            Settings.Add(new ParameterComboBoxViewModel<object>(
                                (ICzgParameter<object>)operand.Value_Param, availableConstant,
                                calculateGroup, paramName, null));
                            break;
                        default:
                            // Any other operand type throws and stops the rebuild at this point.
                            throw new ArgumentOutOfRangeException(operand.OperandType.ToString());
                    }
                }
            }

            if (MainViewModel.T200Static.Cfg06 && MainViewModel.T200Static.Config.Client.IsControlSignalNameSupported)
            {
                var oscillographyGroup = Cfg.Properties.Resources.Oscillography;

                Settings.Add(new ParameterViewModel<string>(
                    Chain.ControlSignalName_Param, oscillographyGroup,
                    Cfg.Properties.Resources.DispatcherSignalName, null)
                {
                    BeforeChange = val =>
                    {
                        // Names longer than Features.MaxControlSignalNameLength are rejected with
                        // a localized message; CorrectionValue trims the entered text.
                        if (val.Length > Features.MaxControlSignalNameLength)
                            throw new ValidationException(string.Format(CultureInfo.CurrentCulture, Resources.MaxLengthValue, Features.MaxControlSignalNameLength));
                    },
                    CorrectionValue = val => val.Trim()
                });
            }

            // Rows keep their own Enabled value, so read-only rows stay disabled, and all rows are
            // disabled without edit permission.
            this.Settings.ForEach(s => { s.Enabled = s.Enabled && AllowEditing; });

            // Raised once after the rebuild so the grid rebinds to the new rows.
            OnPropertyChanged("Settings");
        }

        /// <summary>
        /// Raises the deadband properties on every row of the owner, since one write changes the
        /// stored value of every chain in the group.
        /// </summary>
        private void UpdateDeadband()
        {
            foreach (var item in Owner.Signals)
            {
                item.NotifyPropertyChanged("Deadband");
                item.NotifyPropertyChanged("DeadbandValue");
                item.NotifyPropertyChanged("DeadbandChanged");
                item.NotifyPropertyChanged("DeadbandValueDisplay");
            }
        }

        /// <summary>
        /// Lets other rows and the owner raise property changes on this row, as the Nominal,
        /// Transformation and deadband setters do.
        /// </summary>
        public void NotifyPropertyChanged(string p)
        {
            OnPropertyChanged(p);
        }

        /// <summary>
        /// The base is disposed first, then the chain reference is dropped and the range-limit view
        /// models disposed. After this, members that read Chain directly can no longer be used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Chain = null;

            if (Diapasons != null)
                foreach (var item in Diapasons) item.Dispose();

            Settings?.Clear();

        }
    }
}
