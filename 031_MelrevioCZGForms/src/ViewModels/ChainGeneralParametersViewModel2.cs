/*
 * View model behind a chain's general-parameters panel: getters read the current chain and its
 * group, and setters push edits to the selected chains. Most setters build a command from the
 * command suite registered in the constructor and pass it to ExecuteCommand, doing nothing when
 * the value is unchanged. The vector-creation properties write to the chain group directly,
 * without a command. Nominal, ChainMode and the deadband setters validate first; on failure they
 * show a message and raise change notification so bound views read the unchanged value again.
 * CurrentChain drives the getters and SelectedChains drives multi-chain setters, so both should be
 * assigned before editing.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.Common;
using Melrevio.CZGForms.Commands;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;

namespace Melrevio.CZGForms.ViewModels {
    /// <summary>
    /// Группа парамеров конфигурации цепи
    /// </summary>
    public class ChainGeneralParametersViewModel2 : ViewModelBase {
        /// <summary>
        /// Created and registered in the constructor; every command-based setter below obtains its
        /// command from this suite.
        /// </summary>
        private readonly CzgChainsCommands2 _chainsCommands;
        /// <summary>
        /// Getters test this field for null and return a neutral default (empty string, 0, false or
        /// Undefined) when no chain is selected.
        /// </summary>
        private CzgChain2 _currentChain;

        /// <summary>
        /// Assigning a different chain raises NotifyPropertiesChanged once, so every dependent
        /// property is re-read for the new chain; assigning the same chain raises nothing.
        /// </summary>
        public CzgChain2 CurrentChain {
            get { return _currentChain; }
            set {
                if (_currentChain == value)
                    return;
                _currentChain = value;
                NotifyPropertiesChanged();
            }
        }

        protected bool IsPrimaryDisplayMode
        {
            get
            {
                return (CurrentChain.Owner.Owner.CzgVersion >= "4.5.0.8" && Convert.ToBoolean(ResourceHelper.GetParameter(CommonParamType.PrimaryDisplayMode)));
            }
        }

        /// <summary>
        /// Setters for Nominal, Transformation, Deadband, DeadbandValue, the range limits and
        /// vector creation iterate this sequence, while getters mostly read only CurrentChain.
        /// </summary>
        public System.Collections.Generic.IEnumerable<CzgChain2> SelectedChains { get; set; }

        /// <summary>
        /// The name shown here belongs to the chain group, not to the phase, so renaming affects
        /// every phase of that group.
        /// </summary>
        public string ChainName {
            get { return _currentChain == null ? String.Empty : _currentChain.ChainGroup.Name; }
            set {
                if (CurrentChain == null)
                    return;
                var chainGroup = CurrentChain.ChainGroup;
                // Ordinal comparison, so a change of letter case still counts as a change and
                // produces a command.
                if (String.CompareOrdinal(chainGroup.Name, value) == 0)
                    return;
                ExecuteCommand(_chainsCommands.ChangeChainName_CreateCommand(chainGroup, value));
            }
        }

        public string ControlSignalName {
            get { return _currentChain == null ? String.Empty : _currentChain.ControlSignalName; }
            set {
                if (CurrentChain == null)
                    return;
                var chain = CurrentChain;
                // A null input is stored as an empty string, so clearing the field and an empty
                // name compare equal.
                if (value == null)
                    value = String.Empty;
                var formatedValue = value;
                if (String.CompareOrdinal(chain.ControlSignalName, formatedValue) == 0)
                    return;
                ExecuteCommand(_chainsCommands.ChangeControlSignalName_CreateCommand(chain, formatedValue));
            }
        }

        /// <summary>
        /// Unlike ChainName, this is the chain's own Name, i.e. the individual phase.
        /// </summary>
        public string PhaseName {
            get { return _currentChain == null ? String.Empty : _currentChain.Name; }
            set {
                if (CurrentChain == null)
                    return;
                // The trimmed input is compared, but the untrimmed input is passed to the command;
                // for example "A " against a stored "A" counts as equal and creates no command.
                if (String.CompareOrdinal(CurrentChain.Name, value.Trim()) == 0)
                    return;
                ExecuteCommand(_chainsCommands.ChangeChainPhaseName_CreateCommand(CurrentChain, value));
            }
        }

        /// <summary>
        /// Maps each chain type to its localized title; GetChainTypeTitle indexes it directly, so
        /// an unmapped type raises KeyNotFoundException.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<CzgChainType2, String> m_ChainTypesTitles = new System.Collections.Generic.Dictionary<CzgChainType2, String>() {
            {CzgChainType2.Real, Resources.ChainGeneralParametersViewModel2_m_ChainTypesTitles_Реальная},
            {CzgChainType2.Calculated, Resources.ChainGeneralParametersViewModel2_m_ChainTypesTitles_Вычисляемая},
            {CzgChainType2.Decimated, Resources.ChainGeneralParametersViewModel2_m_ChainTypesTitles_Прореживаемая},
            {CzgChainType2.Virtual, Resources.ChainGeneralParametersViewModel2_m_ChainTypesTitles_Виртуальная},
            {CzgChainType2.Telemetry, Resources.ChainGeneralParametersViewModel2_m_ChainTypesTitles_Телеметрия},
        };

        public string ChainType {
            get { return CurrentChain == null ? String.Empty : GetChainTypeTitle(CurrentChain.ChainGroup.ChainType); }
        }

        /// <summary>
        /// Localized titles for the chain modes, indexed directly by GetChainModeTitle.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<CzgChainMode, String> m_ChainModesTitles = new System.Collections.Generic.Dictionary<CzgChainMode, String>() {
            {CzgChainMode.Phase, Resources.ChainGeneralParametersViewModel2_m_ChainModesTitles_Фазная},
            {CzgChainMode.Linear, Resources.ChainGeneralParametersViewModel2_m_ChainModesTitles_Линейная},
            {CzgChainMode.Null, Resources.ChainGeneralParametersViewModel2_m_ChainModesTitles_Нулевая},
            {CzgChainMode.Undefined, Resources.ChainGeneralParametersViewModel2_m_ChainModesTitles_Неопределённая},
        };

        /// <summary>
        /// The mode is stored on the chain group, so it is shared by all phases of the group.
        /// </summary>
        public CzgChainMode ChainMode {
            get { return (CurrentChain == null ? CzgChainMode.Undefined : CurrentChain.ChainGroup.ChainMode); }
            set {
                if (CurrentChain == null || CurrentChain.ChainGroup.ChainMode == value)
                    return;
                var chainPhase = CurrentChain;
                var config = chainPhase.Owner.Owner;
                // Collects every protect input in the configuration whose binding targets this
                // chain's group and requires each to allow the new mode; with no bound inputs, All
                // returns true and the change proceeds.
                var isAllChainModeValidInProtect = (from protect in config.ProtectList
                                                    from item in protect.Inputs
                                                    where item.Binding != null && item.Binding.ChainGroup == chainPhase.ChainGroup
                                                    select item).All(input => input.AllowedBindingChainModes.Contains(value));

                if (!isAllChainModeValidInProtect) {
                    MessageBox.Show(Resources.ChainGeneralParametersViewModel2_ChainMode_Режим_цепи_не_может_быть_изменён_на_указанное_значение_Данная_цепь_привязана_к_защите__с_которой_не_совместим_выбранный_режим_,
                                    Resources.ChainGeneralParametersViewModel2_ChainMode_Ошибка_изменения_режима_цепи_,
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand);

                    // Raised before returning so the bound editor reads the old mode back instead
                    // of showing the rejected one.
                    NotifyPropertyChanged(this, e => e.ChainMode);
                    return;
                }
                // The command is executed first and the group's mode is then also assigned
                // directly.
                ExecuteCommand(_chainsCommands.ChangeChainMode_CreateCommand(CurrentChain.ChainGroup, value));
                CurrentChain.ChainGroup.ChainMode = value;
            }
        }

        public bool Visible {
            get { return _currentChain != null && _currentChain.Visible; }
            set {
                if (CurrentChain == null || CurrentChain.Visible == value)
                    return;
                ExecuteCommand(_chainsCommands.ChangeChainVisible_CreateCommand(CurrentChain, value));
            }
        }

        public double Nominal {
            get { return _currentChain == null ? 0 : _currentChain.Nominal; }
            set {
                // Distinct ensures a group shared by several selected phases is handled once; the
                // query is lazy and is re-evaluated at each use below.
                var groups = SelectedChains.Select(x => x.ChainGroup).Distinct();
                // Nothing happens when every affected group already has this nominal.
                if (groups.All(x => x.Nominal == value))
                    return;
                // Expands the groups to all of their phases, which are the chains the nominal
                // change touches.
                var chains = groups.SelectMany(x => x.Chains).ToList();
                // Checks each calculated chain whose function is IsToNominal; operand 0 is treated
                // as the base chain and operand 1 as the reduced chain.
                foreach(var calcChain in CzgConfig.ChainList.OfType<Melrevio.CZGLib.CZG2.Chains.CzgCalculatedChain2>().Where(x => x.Function.IsToNominal))
                {
                    var lhsChain = (Melrevio.CZGLib.CZG2.Chains.CzgChain2)calcChain.Function.Operands[0].Value;
                    var rhsChain = (Melrevio.CZGLib.CZG2.Chains.CzgChain2)calcChain.Function.Operands[1].Value;
                    if (lhsChain == null || rhsChain == null)
                        continue;
                    // When both operands are affected, the pair is not checked.
                    if (lhsChain.In(chains) && rhsChain.In(chains))
                        continue;
                    // Each coefficient is nominal divided by SensorInputValue, 0 when the input
                    // value is zero; for example, lhs affected, value 100, lhs input 5 gives
                    // oldCoeff 20, and rhs nominal 60, input 5 gives newCoeff 12, so the edit is
                    // rejected.
                    var oldCoeff = 0.0;
                    var newCoeff = 0.0;
                    var impactName = String.Empty;
                    if (lhsChain.In(chains))
                    {
                        oldCoeff = (lhsChain.SensorInputValue != 0) ? value / lhsChain.SensorInputValue : 0;
                        newCoeff = (rhsChain.SensorInputValue != 0) ? rhsChain.Nominal / rhsChain.SensorInputValue : 0;
                        impactName = lhsChain.FullName;
                    }
                    else if(rhsChain.In(chains))
                    {
                        oldCoeff = (lhsChain.SensorInputValue != 0) ? lhsChain.Nominal / lhsChain.SensorInputValue : 0;
                        newCoeff = (rhsChain.SensorInputValue != 0) ? value / rhsChain.SensorInputValue : 0;
                        impactName = rhsChain.FullName;
                    }
                    // If neither operand is affected both coefficients stay 0 and the check
                    // passes; the first failing pair aborts the edit before any command runs.
                    if (newCoeff < oldCoeff)
                    {
                        NotifyPropertyChanged("Nominal");
                        MessageBox.Show(String.Format(System.Globalization.CultureInfo.CurrentCulture,
                            Melrevio.CZGForms.Properties.Resources.ChainGeneralParametersViewModel2_Nominal_Ошибка_изменения_номинала_цепи__0___номинал_приводимой_цепи_по_датчику_должен_быть_не_меньше_базовой_, 
                            impactName), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                }
                // One command covers all affected groups, after which DeadbandValue is notified to
                // refresh.
                ExecuteCommand(_chainsCommands.ChangeChainNominal_CreateCommand(groups, value));
                NotifyPropertyChanged(StaticReflection.GetMemberName<ChainGeneralParametersViewModel2>(x => x.DeadbandValue));
            }
        } 

        public double Transformation {
            get { return _currentChain == null ? 0 : _currentChain.Transformation; }
            set {
                if (CurrentChain == null)
                    return;
                var group = CurrentChain.ChainGroup;
                // Only the current chain's group is compared; if it differs, a command is executed
                // for the group of each selected chain, so a group shared by several selected
                // chains gets one command per chain.
                if (group.Transformation == value)
                    return;
                foreach (var chain in SelectedChains)
                    ExecuteCommand(_chainsCommands.ChangeChainTransformation_CreateCommand(chain.ChainGroup,
                                                                                                value));
            }
        }

        /// <summary>
        /// Reports Indeterminate when more than one chain is selected and some chains have a
        /// harmonic above the group's zero harmonic while others equal it; otherwise the first
        /// selected chain's group decides.
        /// </summary>
        public CheckState PerformCreatingVector {
            get
            {
                if (SelectedChains != null && SelectedChains.Any())
                {
                    if (SelectedChains.Count() > 1 && SelectedChains.Any(ch => ch.HarmonicForCreatingVector > ch.ChainGroup.ZeroHarmonicForCreatingVector) && SelectedChains.Any(ch => ch.HarmonicForCreatingVector == ch.ChainGroup.ZeroHarmonicForCreatingVector))
                        return CheckState.Indeterminate;
                    var chainGroup = SelectedChains.First().ChainGroup;
                    return (chainGroup.HarmonicForCreatingVector > chainGroup.ZeroHarmonicForCreatingVector ? CheckState.Checked : CheckState.Unchecked);
                }
                return CheckState.Unchecked;
            }
            set
            {
                // Compared against the computed state, so assigning Indeterminate when the state
                // differs writes the zero harmonic, as for Unchecked; the groups are changed
                // directly and the sample index is reset to 0.
                if (value != PerformCreatingVector)
                {
                    foreach (var chain in SelectedChains)
                    {
                        var chainGroup = chain.ChainGroup;
                        chainGroup.HarmonicForCreatingVector = (value == CheckState.Checked ? chainGroup.DefaultHarmonicForCreatingVector : chainGroup.ZeroHarmonicForCreatingVector);
                        chainGroup.SampleForCreatingVector = 0;
                    }
                }
            }
        }

        /// <summary>
        /// With no chain this reports 1; when the group is not creating a vector it shows the
        /// default harmonic rather than the stored one.
        /// </summary>
        public int HarmonicForCreatingVector {
            get
            {
                if (_currentChain == null) return 1;
                var chainGroup = _currentChain.ChainGroup;
                return (chainGroup.IsCreateVector ? chainGroup.HarmonicForCreatingVector : chainGroup.DefaultHarmonicForCreatingVector);
            }
            set
            {
                // Written straight to the group without a command, and requires a current chain.
                _currentChain.ChainGroup.HarmonicForCreatingVector = value; 
            }
        }

        public int SampleForCreatingVector {
            get { return _currentChain == null ? 0 : _currentChain.ChainGroup.SampleForCreatingVector; }
            set {
                // Written only when the value differs, directly to the group and without a
                // command; requires a current chain.
                if (value != _currentChain.ChainGroup.SampleForCreatingVector)
                {
                    _currentChain.ChainGroup.SampleForCreatingVector = value;
                }
            }
        }

        public bool ParametersHarmonicForCreatingVectorEnabled { get {
            return ((_currentChain != null) && (PerformCreatingVector == CheckState.Checked || _currentChain.IsTelemetrySrc) && ((!_currentChain.IsDCSrc || _currentChain.IsTelemetrySrc || CzgConfig.CzgVersion < "4.5.0.0") && !(_currentChain.IsDCSrc && CzgConfig.AdvVersion < "4.3.0.0")));        
        } }

        /// <summary>
        /// Non-telemetry chains always enable the checkbox; telemetry chains enable it only when
        /// the harmonic parameters are enabled.
        /// </summary>
        public bool ParametersCBForCreaingVectorEnabled { get { return ((_currentChain != null && !_currentChain.IsTelemetrySrc) || ParametersHarmonicForCreatingVectorEnabled); } }

        public bool ParametersSampleForCreaingVectorEnabled { get { return (PerformCreatingVector == CheckState.Checked); } }

        /// <summary>
        /// The ...Changed properties expose the IsChanged flag of the matching parameter and are
        /// found by name through IsPropertyChanged.
        /// </summary>
        public bool ChainNameChanged { get { return _currentChain != null && _currentChain.ChainGroup.Name_Param.IsChanged; } }

        public bool PhaseNameChanged { get { return _currentChain != null && _currentChain.Name_Param.IsChanged; } }

        public bool NominalChanged { get { return _currentChain != null && _currentChain.ChainGroup.Nominal_Param.IsChanged; } }

        public bool TransformationChanged { get { return _currentChain != null && _currentChain.ChainGroup.Transformation_Param.IsChanged; } }

        public double DeadbandStep
        {
            get
            {
                // The decimal count is floor(log10(MaxMeasureValue / 1000 * Nominal)) by
                // magnitude, at least 4; for example MaxMeasureValue 10000 and Nominal 100 give
                // 1000, log 3, raised to 4, and a step of 10000/1000/100 = 0.1.
                var maxLogDeadband = CurrentChain.Maybe(x => x.MaxMeasureValue / 1000.0 * x.Nominal, 0);
                var count = maxLogDeadband > 0 ? (int)Math.Floor(Math.Log10(maxLogDeadband)) : 4;
                count = (Math.Abs(count) > 4) ? Math.Abs(count) : 4;
                return Math.Round(CurrentChain.Maybe(x => x.MaxMeasureValue / 1000.0 / x.Nominal, 0), count);
            }
        }

        /// <summary>
        /// One raw deadband unit equals MaxMeasureValue / 100000, the same scale used by
        /// DeadbandValue.
        /// </summary>
        public double DeadbandStepValue
        {
            get 
            {
                return CurrentChain.Maybe(x => x.MaxMeasureValue / 100000.0, 0);
            }
        }

        public double Deadband
        {
            get
            {
                // DeadBandInNominal is stored in thousandths, so 250 reads as 0.25.
                return
                    CurrentChain.As<CzgChain2>()
                        .Maybe(x => (x.DeadBandInNominal / 1000.0d), 0d);
            }
            set
            {
                if (CurrentChain == null) 
                    return;
                var groups = SelectedChains.Select(x => x.ChainGroup).Distinct();
                var chains = groups.SelectMany(x => x.Chains).ToList();
                foreach (var chain in chains)
                {
                    // The upper bound is MaxMeasureValue*100/Nominal truncated to three decimals,
                    // capped so the raw value fits in Int32; the lower bound is one raw unit; for
                    // MaxMeasureValue 200 and Nominal 100 the range is 0.002 to 200.
                    var maxavalue = Math.Floor(chain.MaxMeasureValue * 100 / chain.Nominal * 1000) / 1000;
                    maxavalue = Math.Min(maxavalue, ((Int32.MaxValue / chain.Nominal) * chain.MaxMeasureValue / 1000));
                    var minvalue = 1.0 / chain.Nominal * chain.MaxMeasureValue / 1000;
                    // Any chain out of range aborts the whole edit before any command is built, so
                    // chains are never partly updated.
                    if (value < minvalue || value > maxavalue)
                    {
                        Common.Common.ShowError(String.Format(Melrevio.CZGForms.Properties.Resources.ValueMustBeInRange, minvalue.ToString("0.####"), maxavalue.ToString("0.####")));
                        NotifyPropertyChanged(StaticReflection.GetMemberName<ChainGeneralParametersViewModel2>(x => x.Deadband));
                        return;
                    }
                }
                var createdDeadbandCommandDictionary = new System.Collections.Generic.Dictionary<CzgChain2, int>();
                foreach (var chain in chains)
                {
                    // Raw value = value * Nominal / MaxMeasureValue * 1000, rounded to two
                    // decimals and truncated by the cast; value 0.5, Nominal 100, MaxMeasureValue
                    // 200 gives 250.
                    var deadbandValue = (int)Math.Round(value * chain.Nominal / chain.MaxMeasureValue * 1000, 2);
                    if (chain.Deadband != deadbandValue)
                        createdDeadbandCommandDictionary.Add(chain, deadbandValue);
                }
                // Only chains whose raw deadband actually changes go into a single command; when
                // none change, no command runs but both views are still refreshed.
                if (createdDeadbandCommandDictionary.Any())
                    ExecuteCommand(_chainsCommands.ChangeChainDeadbandCommand(createdDeadbandCommandDictionary));
                NotifyPropertyChanged(StaticReflection.GetMemberName<ChainGeneralParametersViewModel2>(x => x.Deadband));
                NotifyPropertyChanged(StaticReflection.GetMemberName<ChainGeneralParametersViewModel2>(x => x.DeadbandValue));
            }
        }

        public bool DeadbandChanged
        {
            get
            {
                // Both deadband views share Deadband_Param, so this and DeadbandValueChanged
                // report the same flag.
                return CurrentChain.As<CzgChain2>().Maybe(x => x.Deadband_Param.IsChanged, false);
            }
        }

        public double DeadbandValue
        {
            get
            {
                // Converts the raw deadband to measured units; MaxMeasureValue 200 and Deadband
                // 250 give 0.5.
                return CurrentChain.Maybe(x => x.MaxMeasureValue * x.Deadband / 100000.0, 0);
            }
            set
            {
                if (CurrentChain == null)
                    return;
                var groups = SelectedChains.Select(x => x.ChainGroup).Distinct();
                var chains = groups.SelectMany(x => x.Chains).ToList();

                foreach (var chain in chains)
                {
                    // The range is one raw unit (MaxMeasureValue/100000) up to MaxMeasureValue
                    // itself, the Int32-based cap applying only if it is smaller.
                    var maxavalue = Int32.MaxValue * chain.MaxMeasureValue / 100000;
                    var tmpMaxAvalue = Math.Min(chain.MaxMeasureValue, maxavalue);
                    var minvalue = 1.0 * chain.MaxMeasureValue / 100000;
                    if (value < minvalue || value > tmpMaxAvalue)
                    {
                        Common.Common.ShowError(Melrevio.CZGForms.Properties.Resources.ValueMustBeInRange, minvalue, tmpMaxAvalue);
                        NotifyPropertyChanged(StaticReflection.GetMemberName<ChainGeneralParametersViewModel2>(x => x.DeadbandValue));
                        return;
                    }
                }
                var createdDeadbandCommandDictionary = new System.Collections.Generic.Dictionary<CzgChain2, int>();
                foreach (var chain in chains)
                {
                    // Raw value = round(value * 100000 / MaxMeasureValue) clamped to 1..100000;
                    // value 0.5 with MaxMeasureValue 200 gives 250.
                    var deadbandValue = (int)Math.Round(value * 100000 / chain.MaxMeasureValue);
                    if (deadbandValue > 100000)
                        deadbandValue = 100000;
                    if (deadbandValue < 1)
                        deadbandValue = 1;
                    if (chain.Deadband != deadbandValue)
                    {
                        // The comparison with the stored deadband happens before this; in primary
                        // display mode the raw value is then divided by Transformation and
                        // truncated, so 250 with Transformation 10 becomes 25.
                        deadbandValue = IsPrimaryDisplayMode ? (int)(deadbandValue / chain.Transformation) : deadbandValue;
                        createdDeadbandCommandDictionary.Add(chain, deadbandValue);
                    }
                }
                if (createdDeadbandCommandDictionary.Any())
                    ExecuteCommand(_chainsCommands.ChangeChainDeadbandCommand(createdDeadbandCommandDictionary));
                NotifyPropertyChanged(StaticReflection.GetMemberName<ChainGeneralParametersViewModel2>(x => x.Deadband));
                NotifyPropertyChanged(StaticReflection.GetMemberName<ChainGeneralParametersViewModel2>(x => x.DeadbandValue));
            }
        }

        public bool DeadbandValueChanged
        {
            get
            {
                return CurrentChain.Maybe(x => x.Deadband_Param.IsChanged, false);
            }
        }

        public string DeadbandValueTitle
        {
            get
            {
                // Builds the title with "A" for DC sensor input and a localized unit string
                // otherwise; null when no chain is selected.
                return CurrentChain.Maybe(x => Melrevio.CZGForms.Properties.Resources.ChainGeneralParametersViewModel2_DeadbandValueTitle_Deadband___0_.ToFormat(x.SensorInputType == Melrevio.CZGLib.LZG.SensorInputType.DC ? "A" : Melrevio.CZGForms.Properties.Resources.ChainGeneralParametersViewModel2_DeadbandValueTitle_V), null);
            }
        }

        public double RangeLimit1 {
            get { return (_currentChain == null ? 0 : _currentChain.RangeLimit1); }
            set {
                // RangeLimit1 to RangeLimit6 follow one pattern: compare only with the current
                // chain, then issue one command per selected chain with the 1-based limit index.
                if (CurrentChain == null || CurrentChain.RangeLimit1 == value)
                    return;
                foreach (var chain in SelectedChains)
                    ExecuteCommand(_chainsCommands.ChangeRangeLimit_CreateCommand(chain, 1, value));
            }
        }

        public double[] RangeLimits
        {
            get
            {
                // Values of all range-limit parameters of the current chain in order, or null
                // without a chain.
                return _currentChain != null ? _currentChain.RangeLimits_Params.ToList().Select(x => x.Value).ToArray() : null;
            }
        }

        public double RangeLimit2 {
            get { return (_currentChain == null ? 0 : _currentChain.RangeLimit2); }
            set {
                if (CurrentChain == null || CurrentChain.RangeLimit2 == value)
                    return;
                foreach (var chain in SelectedChains)
                    ExecuteCommand(_chainsCommands.ChangeRangeLimit_CreateCommand(chain, 2, value));
            }
        }

        public double RangeLimit3 {
            get { return (_currentChain == null ? 0 : _currentChain.RangeLimit3); }
            set {
                if (CurrentChain == null || CurrentChain.RangeLimit3 == value)
                    return;
                foreach (var chain in SelectedChains)
                    ExecuteCommand(_chainsCommands.ChangeRangeLimit_CreateCommand(chain, 3, value));
            }
        }

        public double RangeLimit4 {
            get { return (_currentChain == null ? 0 : _currentChain.RangeLimit4); }
            set {
                if (CurrentChain == null || CurrentChain.RangeLimit4 == value)
                    return;
                foreach (var chain in SelectedChains)
                    ExecuteCommand(_chainsCommands.ChangeRangeLimit_CreateCommand(chain, 4, value));
            }
        }

        public double RangeLimit5 {
            get { return (_currentChain == null ? 0 : _currentChain.RangeLimit5); }
            set {
                if (CurrentChain == null || CurrentChain.RangeLimit5 == value)
                    return;
                foreach (var chain in SelectedChains)
                    ExecuteCommand(_chainsCommands.ChangeRangeLimit_CreateCommand(chain, 5, value));
            }
        }

        public double RangeLimit6 {
            get { return (_currentChain == null ? 0 : _currentChain.RangeLimit6); }
            set {
                if (CurrentChain == null || CurrentChain.RangeLimit6 == value)
                    return;
                foreach (var chain in SelectedChains)
                    ExecuteCommand(_chainsCommands.ChangeRangeLimit_CreateCommand(chain, 6, value));
            }
        }

        /// <summary>
        /// The 1-based limit number maps to the 0-based index into RangeLimits_Params.
        /// </summary>
        public bool RangeLimit1Changed { get { return _currentChain != null && _currentChain.RangeLimits_Params[0].IsChanged; } }

        public bool RangeLimit2Changed { get { return _currentChain != null && _currentChain.RangeLimits_Params[1].IsChanged; } }

        public bool RangeLimit3Changed { get { return _currentChain != null && _currentChain.RangeLimits_Params[2].IsChanged; } }

        public bool RangeLimit4Changed { get { return _currentChain != null && _currentChain.RangeLimits_Params[3].IsChanged; } }

        public bool RangeLimit5Changed { get { return _currentChain != null && _currentChain.RangeLimits_Params[4].IsChanged; } }

        public bool RangeLimit6Changed { get { return _currentChain != null && _currentChain.RangeLimits_Params[5].IsChanged; } }

        public bool RangeLimitEnabled {
            get { return _currentChain != null && _currentChain.RangeLimitsEnabled; }
            set {
                // Compared only with the current chain; each selected chain then receives its own
                // command.
                if (CurrentChain == null || CurrentChain.RangeLimitsEnabled == value)
                    return;
                foreach (var chain in SelectedChains)
                    ExecuteCommand(_chainsCommands.ChangeRangeLimitEnabled_CreateCommand(chain, value));
            }
        }

        public ChainGeneralParametersViewModel2() {
            // Creates the command suite and registers it, which setters rely on before they can
            // build commands.
            RegisterCommandSuite(_chainsCommands = new CzgChainsCommands2());
        }

        /// <summary>
        /// Looks up a readable Boolean property named after the data property plus "Changed", e.g.
        /// "Nominal" resolves to NominalChanged; a missing or non-Boolean property yields false.
        /// </summary>
        public bool IsPropertyChanged(String dataPropName) {
            var prop = GetType().GetProperty(dataPropName + "Changed", typeof(Boolean));
            return prop != null && prop.CanRead && (Boolean)prop.GetValue(this, null);
        }

        /// <summary>
        /// Raises change notification for all properties so a caller can refresh the view after
        /// changing the model outside this class.
        /// </summary>
        public void PropertiesChanged() {
            NotifyPropertiesChanged();
        }

        private static String GetChainTypeTitle(CzgChainType2 chainType) {
            return m_ChainTypesTitles[chainType];
        }

        private static String GetChainModeTitle(CzgChainMode chainMode) {
            return m_ChainModesTitles[chainMode];
        }
    }
}
