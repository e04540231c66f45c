/*
 * Adapts one Equipment record from a CzgConfig2 for editing: its name fields, voltage class and
 * type, plus seven analog chain rows built in Initialize. Each row is an InfChainViewModel whose
 * changes ElectricalEquipmentViewModel_SettingChanged copies back onto Equipment by fixed array
 * position, storing -1 when no chain is chosen. RefreshChains rebuilds each row's list of
 * selectable chains from the config's chain list as it is at the time of the call. When a command
 * manager was supplied, the scalar setters wrap their changes in a CzgCommand; otherwise they
 * write Equipment directly. The 1-based Index comes from the shared parent list.
 */
using Melrevio.Comtrade.ViewModels.Base;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Comtrade;
using Melrevio.CZGLib.LZG;
using Melrevio.CzgServices.TransactionService;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;

namespace Melrevio.Comtrade.ViewModels.Inf
{
    public class InfElectricalEquipmentViewModel : ElectricalEquipmentViewModel
    {
        /// <summary>
        /// Number of chains a group must have to count as a three-phase system in RefreshChains;
        /// groups of any other size are left out of the three-phase and frequency lists.
        /// </summary>
        private const int ThreePhaseChainCount = 3;
        /// <summary>
        /// Limits used by the validation attributes on ShortName and VoltageClass; the voltage
        /// range includes both 0.04 and 1150.
        /// </summary>
        public const int MaxShortNameLength = 64;
        public const double MinVoltageValue = 0.04;
        public const double MaxVoltageValue = 1150.0;

        /// <summary>
        /// Shared list of sibling view models; Index reads this object's position in it, so it must
        /// be the list that holds this instance.
        /// </summary>
        private readonly IList<InfElectricalEquipmentViewModel> _parentList;
        private readonly CzgConfig2 _config;
        /// <summary>
        /// May be null, because the constructor does not check it; each setter then writes
        /// Equipment directly instead of wrapping the change in a CzgCommand.
        /// </summary>
        private readonly CzgCommandManager _commandManager;

        /// <summary>
        /// Throws if equipment, config or parentList is null; commandManager is the only argument
        /// that may be null. The fields are assigned before Initialize runs because RefreshChains,
        /// which Initialize calls, reads _config.
        /// </summary>
        public InfElectricalEquipmentViewModel(Equipment equipment, CzgConfig2 config, IList<InfElectricalEquipmentViewModel> parentList, CzgCommandManager commandManager)
        {
            if (equipment == null)
                throw new ArgumentNullException("equipment");

            if (config == null)
                throw new ArgumentNullException("config");

            if (parentList == null)
                throw new ArgumentNullException("parentList");

            Equipment = equipment;
            _parentList = parentList;
            _config = config;
            _commandManager = commandManager;
            Initialize(Equipment, config);
        }

        /// <summary>
        /// Looks up each chain the equipment refers to by its Index; an index that matches no chain
        /// in the list leaves that row's SelectedChain null.
        /// </summary>
        private void Initialize(Equipment equipment, CzgConfig2 config)
        {
            CzgChainsList2 chainList = config.ChainList;
            CzgChain2 chainThreePhaseCurrent = chainList.FirstOrDefault(i => i.Index == equipment.ThreePhaseCurrentChain);
            CzgChain2 chainZeroCurrent = chainList.FirstOrDefault(i => i.Index == equipment.ZeroCurrentChain);
            CzgChain2 chainThreePhaseVoltage = chainList.FirstOrDefault(i => i.Index == equipment.ThreePhaseVoltageChain);
            CzgChain2 chainZeroVoltage = chainList.FirstOrDefault(i => i.Index == equipment.ZeroVoltageChain);
            CzgChain2 chainDirectVoltageStart = chainList.FirstOrDefault(i => i.Index == equipment.DirectVoltageStart);
            CzgChain2 chainDirectVoltageOperational = chainList.FirstOrDefault(i => i.Index == equipment.DirectVoltageOperational);
            CzgChain2 threePhaseFrequency = chainList.FirstOrDefault(i => i.Index == equipment.ThreePhaseFrequency);
             
            // The order of these seven rows is fixed: the change handler reads ChainsSettings[0]
            // to [6] by position, so reordering or inserting rows would write values into the
            // wrong Equipment fields. Rows with the same Number are the three-phase and zero
            // chains of one transformer, and only the three-phase rows have DispatchNameEnabled
            // set.
            ChainsSettings = new InfChainViewModel[] {
                new InfChainViewModel {
                    Number = "1",
                    ChainName = Properties.Resources.ChainViewModel_ChainName_CurrentTransformer,
                    DispatchName = equipment.ThreePhaseCurrentDispatchName,
                    DispatchNameEnabled = true,
                    AnalogChainName = Properties.Resources.ChainViewModel_ThreePhaseCurrentSystem,
                    SelectedChain = chainThreePhaseCurrent,
                    SettingType = AnalogType.CurrentChain
                },
                new InfChainViewModel {
                    Number = "1",
                    ChainName = Properties.Resources.ChainViewModel_ChainName_CurrentTransformer,
                    DispatchName = string.Empty,
                    DispatchNameEnabled = false,
                    AnalogChainName = Properties.Resources.ChainViewModel_ZeroChain,
                    SelectedChain = chainZeroCurrent,
                    SettingType = AnalogType.CurrentZeroChain
                },
                new InfChainViewModel {
                    Number = "2",
                    ChainName = Properties.Resources.ChainViewModel_VoltageTransformerOrShon,
                    DispatchName = equipment.ThreePhaseVoltageDispatchName,
                    DispatchNameEnabled = true,
                    AnalogChainName = Properties.Resources.ChainViewModel_ThreePhaseVoltageSystem,
                    SelectedChain = chainThreePhaseVoltage,
                    SettingType = AnalogType.VoltageChain
                },
                new InfChainViewModel {
                    Number = "2",
                    ChainName = Properties.Resources.ChainViewModel_VoltageTransformerOrShon,
                    DispatchName = string.Empty,
                    DispatchNameEnabled = false,
                    AnalogChainName = Properties.Resources.ChainViewModel_ZeroChain,
                    SelectedChain = chainZeroVoltage,
                    SettingType = AnalogType.VoltageZeroChain,
                },
                new InfChainViewModel {
                    Number = "3",
                    ChainName = Properties.Resources.ChainViewModel_DirectStartVoltage,
                    DispatchName = string.Empty,
                    DispatchNameEnabled = false,
                    AnalogChainName = Properties.Resources.ChainViewModel_DirectVoltage,
                    SelectedChain = chainDirectVoltageStart,
                    SettingType = AnalogType.DirectVoltage
                },
                new InfChainViewModel {
                    Number = "4",
                    ChainName = Properties.Resources.ChainViewModel_Sopt,
                    DispatchName = string.Empty,
                    DispatchNameEnabled = false,
                    AnalogChainName = Properties.Resources.ChainViewModel_DirectVoltage,
                    SelectedChain = chainDirectVoltageOperational,
                    SettingType = AnalogType.DirectVoltageOperational,
                },
                new InfChainViewModel {
                    Number = "5",
                    ChainName = Properties.Resources.ChainViewModel_Frequency,
                    DispatchName = string.Empty,
                    DispatchNameEnabled = false,
                    AnalogChainName = Properties.Resources.ChainViewModel_ThreePhaseVoltageSystem,
                    SelectedChain = threePhaseFrequency,
                    SettingType = AnalogType.ThreePhaseFrequency,
                }
            };

            // Fills each row's selectable list before any handlers are attached, so changes raised
            // while the rows are built and refreshed are not written back to Equipment.
            RefreshChains();

            foreach (ChainViewModel item in ChainsSettings)
            {
                // Removing the handler before adding it keeps each row subscribed only once, even
                // if this loop runs again over the same rows.
                item.PropertyChanged -= ElectricalEquipmentViewModel_SettingChanged;
                item.PropertyChanged += ElectricalEquipmentViewModel_SettingChanged;
            }
        }

        /// <summary>
        /// Maps a row's change to the matching Equipment field: SettingType picks the row, then
        /// PropertyName picks chain or dispatch name, and other property names are ignored. A
        /// sender that is not an IAnalogSetting makes the cast throw. The new value is read back
        /// from ChainsSettings by position, not from sender.
        /// </summary>
        void ElectricalEquipmentViewModel_SettingChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (sender == null)
                throw new ArgumentNullException("sender");

            IAnalogSetting vm = (IAnalogSetting)sender;
            switch (vm.SettingType)
            {
                case AnalogType.CurrentChain:
                    if (e.PropertyName == "SelectedChain")
                    {
                        // A cleared selection is stored as -1: choosing a chain whose Index is 7
                        // sets ThreePhaseCurrentChain to 7, and clearing it sets -1.
                        if (ChainsSettings[0].SelectedChain != null)
                            Equipment.ThreePhaseCurrentChain = ChainsSettings[0].SelectedChain.Index;
                        else
                            Equipment.ThreePhaseCurrentChain = -1;
                    }
                    else if (e.PropertyName == "DispatchName")
                    {
                        // The lambda reads the row's DispatchName when the command runs, not when
                        // the command is built.
                        if (_commandManager != null)
                            _commandManager.Execute(new CzgCommand(Properties.Resources.CurrentTransformerDispatherNameChanged, () => Equipment.ThreePhaseCurrentDispatchName = ((InfChainViewModel)ChainsSettings[0]).DispatchName));
                        else
                            Equipment.ThreePhaseCurrentDispatchName = ((InfChainViewModel)ChainsSettings[0]).DispatchName;
                    }
                    break;

                case AnalogType.CurrentZeroChain:
                    if (e.PropertyName == "SelectedChain")
                    {
                        if (ChainsSettings[1].SelectedChain != null)
                            Equipment.ZeroCurrentChain = ChainsSettings[1].SelectedChain.Index;
                        else
                            Equipment.ZeroCurrentChain = -1;
                    }
                    else if (e.PropertyName == "DispatchName")
                    {
                        // Zero-chain dispatch names are written directly, without _commandManager;
                        // these rows are created with DispatchNameEnabled set to false.
                        Equipment.ZeroCurrentDispatchName = ((InfChainViewModel)ChainsSettings[1]).DispatchName;
                    }
                    break;

                case AnalogType.VoltageChain:
                    if (e.PropertyName == "SelectedChain")
                    {
                        if (ChainsSettings[2].SelectedChain != null)
                            Equipment.ThreePhaseVoltageChain = ChainsSettings[2].SelectedChain.Index;
                        else
                            Equipment.ThreePhaseVoltageChain = -1;
                    }
                    else if (e.PropertyName == "DispatchName")
                    {
                        if (_commandManager != null)
                            _commandManager.Execute(new CzgCommand(Properties.Resources.CurrentTransformerOrSHONDispatcherNameChanged, () => Equipment.ThreePhaseVoltageDispatchName = ((InfChainViewModel)ChainsSettings[2]).DispatchName));
                        else
                            Equipment.ThreePhaseVoltageDispatchName = ((InfChainViewModel)ChainsSettings[2]).DispatchName;
                    }
                    break;

                case AnalogType.VoltageZeroChain:
                    if (e.PropertyName == "SelectedChain")
                    {
                        if (ChainsSettings[3].SelectedChain != null)
                            Equipment.ZeroVoltageChain = ChainsSettings[3].SelectedChain.Index;
                        else
                            Equipment.ZeroVoltageChain = -1;
                    }
                    else if (e.PropertyName == "DispatchName")
                    {
                        Equipment.ZeroVoltageDispatchName = ((InfChainViewModel)ChainsSettings[3]).DispatchName;
                    }
                    break;

                // The DC and frequency rows only track the selected chain; a DispatchName change
                // on them is ignored here.
                case AnalogType.DirectVoltage:
                    if (e.PropertyName == "SelectedChain")
                    {
                        if (ChainsSettings[4].SelectedChain != null)
                            Equipment.DirectVoltageStart = ChainsSettings[4].SelectedChain.Index;
                        else
                            Equipment.DirectVoltageStart = -1;
                    }
                    break;

                case AnalogType.DirectVoltageOperational:
                    if (e.PropertyName == "SelectedChain")
                    {
                        if (ChainsSettings[5].SelectedChain != null)
                            Equipment.DirectVoltageOperational = ChainsSettings[5].SelectedChain.Index;
                        else
                            Equipment.DirectVoltageOperational = -1;
                    }
                    break;

                case AnalogType.ThreePhaseFrequency:
                    if (e.PropertyName == "SelectedChain")
                    {
                        if (ChainsSettings[6].SelectedChain != null)
                            Equipment.ThreePhaseFrequency = ChainsSettings[6].SelectedChain.Index;
                        else
                            Equipment.ThreePhaseFrequency = -1;
                    }
                    break;
            }

        }

        /// <summary>
        /// Index is computed from the parent list and raises no notification of its own, so
        /// bindings only see a change to that list after this raises Index.
        /// </summary>
        internal void InvalidateIndex()
        {
            RaisePropertyChanged("Index");
        }

        /// <summary>
        /// Replaces the DataSourceChains of every InfChainViewModel row, filtering the config's
        /// chain list by sensor type, by whether the chain mode is in _allowedChains and, for the
        /// three-phase rows, by group size. It then calls CheckSelectedChain on that row. Rows of
        /// any other type are skipped.
        /// </summary>
        public void RefreshChains()
        {
            CzgChainsList2 chains = _config.ChainList;
            foreach (ChainViewModel chainSetting in ChainsSettings)
            {
                InfChainViewModel chain = chainSetting as InfChainViewModel;
                if (chain != null)
                {
                    switch (chain.SettingType)
                    {
                        case AnalogType.CurrentChain:
                            // Three-phase rows offer one entry per group: a current group of
                            // exactly three chains, with Index values 4, 5 and 6, appears as its
                            // first chain, 4, so the index stored on Equipment is that of the
                            // group's first chain.
                            chainSetting.DataSourceChains = chains.ChainGroups.Where(
                                item => item.SensorInputType == SensorInputType.Current
                                && item.Chains.Count == ThreePhaseChainCount
                                && _allowedChains.Contains(item.ChainMode)).Select(item => item.Chains.First()).ToList();
                            chainSetting.CheckSelectedChain();
                            break;
                        case AnalogType.CurrentZeroChain:
                            // Zero rows list single chains of the sensor type, checking the mode
                            // of each chain's group instead of requiring a group of three chains.
                            chainSetting.DataSourceChains = chains.Where(item => item.SensorInputType == SensorInputType.Current
                                    && _allowedChains.Contains(item.ChainGroup.ChainMode)).ToList();
                            chainSetting.CheckSelectedChain();
                            break;
                        case AnalogType.VoltageChain:
                            chainSetting.DataSourceChains = chains.ChainGroups.Where(
                                item => item.SensorInputType == SensorInputType.Voltage
                                && item.Chains.Count == ThreePhaseChainCount
                                && _allowedChains.Contains(item.ChainMode)).Select(item => item.Chains.First()).ToList();
                            chainSetting.CheckSelectedChain();
                            break;
                        case AnalogType.VoltageZeroChain:
                            chainSetting.DataSourceChains = chains.Where(item => item.SensorInputType == SensorInputType.Voltage
                                                                                 && _allowedChains.Contains(item.ChainGroup.ChainMode)).
                                ToList();
                            chainSetting.CheckSelectedChain();
                            break;
                        case AnalogType.DirectVoltage:
                        case AnalogType.DirectVoltageOperational:
                            // Both DC rows share one filter: voltage chains whose SensorInputMode
                            // is DC.
                            chainSetting.DataSourceChains = chains.Where(
                                item => item.SensorInputType == SensorInputType.Voltage
                                        && item.SensorInputMode == InputSensorMode.DC
                                        && _allowedChains.Contains(item.ChainGroup.ChainMode)).ToList();
                            chainSetting.CheckSelectedChain();
                            break;
                        case AnalogType.ThreePhaseFrequency:
                            // Frequency uses the same filter as the three-phase voltage row, so it
                            // offers the first chain of each three-chain voltage group.
                            chainSetting.DataSourceChains = chains.ChainGroups.Where(
                                item => item.SensorInputType == SensorInputType.Voltage
                                        && item.Chains.Count == ThreePhaseChainCount
                                        && _allowedChains.Contains(item.ChainMode)).Select(item => item.Chains.First()).ToList();
                            chainSetting.CheckSelectedChain();
                            break;
                    }
                }
            }
        }

        public override int Index
        {
            get
            {
                // 1-based position in the parent list: the first item gives 1, and an instance
                // that is not in the list gives -1 + 1 = 0.
                return _parentList.IndexOf(this) + 1;
            }
        }

        /// <summary>
        /// Set in the constructor; every name, voltage and type property below reads and writes
        /// straight through to it, so no values are cached here.
        /// </summary>
        public Equipment Equipment { get; set; }

        /// <summary>
        /// When a command manager exists, the change runs as a CzgCommand whose description has the
        /// new name formatted into it; the notification is raised on both paths, after Execute or
        /// after the direct write.
        /// </summary>
        [StringLength(128, ErrorMessageResourceType = typeof(Properties.Resources), ErrorMessageResourceName = "EquipmentNameValidationErrorMessage")]
        public override string Name
        {
            get
            {
                return Equipment.Name;
            }
            set
            {
                if (_commandManager != null)
                    _commandManager.Execute(new CzgCommand(string.Format(Melrevio.Comtrade.Properties.Resources.EquipmentNameChanged, value), () => Equipment.Name = value));
                else
                    Equipment.Name = value;
                RaisePropertyChanged("Name");
            }
        }

        /// <summary>
        /// Uses the same 128-character limit and error message as Name.
        /// </summary>
        [StringLength(128, ErrorMessageResourceType = typeof(Properties.Resources), ErrorMessageResourceName = "EquipmentNameValidationErrorMessage")]
        public string DispatchName
        {
            get
            {
                return Equipment.DispatchName;
            }
            set
            {
                if (_commandManager != null)
                    _commandManager.Execute(new CzgCommand(Melrevio.Comtrade.Properties.Resources.EquipmentDispatcherNameChanged, () => Equipment.DispatchName = value));
                else
                    Equipment.DispatchName = value;
                RaisePropertyChanged("DispatchName");
            }
        }

        [StringLength(MaxShortNameLength, ErrorMessageResourceType = typeof(Properties.Resources), ErrorMessageResourceName = "EquipmentNameValidationErrorMessage")]
        public string ShortName
        {
            get
            {
                return Equipment.ShortName;
            }
            set
            {
                if (_commandManager != null)
                    _commandManager.Execute(new CzgCommand(Melrevio.Comtrade.Properties.Resources.EquipmentShortNameChanged, () => Equipment.ShortName = value));
                else
                    Equipment.ShortName = value;
                RaisePropertyChanged("ShortName");
            }
        }

        /// <summary>
        /// Exposed as text; the getter formats with the invariant culture, so 110.5 shows as
        /// "110.5".
        /// </summary>
        [Range(MinVoltageValue, MaxVoltageValue, ErrorMessageResourceType = typeof(Properties.Resources), ErrorMessageResourceName = "EquipmentVoltageClassValidationErrorMessage")]
        public string VoltageClass
        {
            get
            {
                return Equipment.VoltageClass.ToString(CultureInfo.InvariantCulture);
            }
            set
            {
                // A comma is accepted as the decimal separator: "110,5" becomes "110.5" and parses
                // to 110.5. A grouped value such as "1,000.5" becomes "1.000.5" and is rejected.
                // Null, text that fails to parse, or a number equal to the current value changes
                // nothing and raises no notification.
                double voltage;
                if (double.TryParse(value?.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out voltage) && Math.Abs(Equipment.VoltageClass - voltage) > 0)
                {
                    if (_commandManager != null)
                        _commandManager.Execute(new CzgCommand(Melrevio.Comtrade.Properties.Resources.EquipmentVoltageValueChanged, () => Equipment.VoltageClass = voltage));
                    else
                        Equipment.VoltageClass = voltage;
                    RaisePropertyChanged("VoltageClass");
                }
            }
        }

        /// <summary>
        /// Changes to the type go through _commandManager when it is present, in the same way as
        /// the name setters.
        /// </summary>
        public EquipmentType EquipmentType
        {
            get
            {
                return Equipment.EquipmentType;
            }
            set
            {
                if (_commandManager != null)
                    _commandManager.Execute(new CzgCommand(Melrevio.Comtrade.Properties.Resources.EquipmentTypeChanged, () => Equipment.EquipmentType = value));
                else
                    Equipment.EquipmentType = value;
                RaisePropertyChanged("ShortName");
            }
        }

        public static NameValueViewModel[] EquipmentTypeDataSource { get; private set; }

        /// <summary>
        /// Builds one NameValueViewModel for each EquipmentType value, with its byte form as Value
        /// and its name from Equipment.EquipmentTypeNames; the array is built once and shared by
        /// all instances.
        /// </summary>
        static InfElectricalEquipmentViewModel()
        {
            EquipmentTypeDataSource = ((EquipmentType[])(Enum.GetValues(typeof(EquipmentType))))
                .Select(e => new NameValueViewModel
                {
                    Value = (byte)e,
                    Name = Equipment.EquipmentTypeNames[e]
                })
                .ToArray();
        }

        /// <summary>
        /// The getter matches the array by byte value and returns null if no entry matches.
        /// </summary>
        public NameValueViewModel SelectedEquipmentType
        {
            get
            {
                return EquipmentTypeDataSource.FirstOrDefault(e => e.Value == (byte)Equipment.EquipmentType);
            }
            set
            {
                // Finds the entry by name, ignoring case under the invariant culture, and writes
                // Equipment.EquipmentType directly instead of through _commandManager. A name with
                // no match leaves the type unchanged but still raises the notification.
                var data = EquipmentTypeDataSource.FirstOrDefault(s => string.Compare(s.Name, value.Name, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase) == 0);
                if (data != null && data.Value.HasValue && Enum.IsDefined(typeof(EquipmentType), data.Value))
                {
                    Equipment.EquipmentType = (EquipmentType)data.Value;
                }

                RaisePropertyChanged("SelectedEquipmentType");
            }
        }

        public string EquipmentTypeName
        {
            get
            {
                // A type that has no entry in EquipmentTypeNames shows the name of
                // EquipmentType.None.
                return Melrevio.CZGLib.CZG2.Comtrade.Equipment.EquipmentTypeNames.ContainsKey(Equipment.EquipmentType)
                    ? Melrevio.CZGLib.CZG2.Comtrade.Equipment.EquipmentTypeNames[Equipment.EquipmentType]
                    : Melrevio.CZGLib.CZG2.Comtrade.Equipment.EquipmentTypeNames[Melrevio.CZGLib.CZG2.Comtrade.EquipmentType.None];
            }
            set
            {
                // Uses the same name lookup as the SelectedEquipmentType setter, but takes the
                // text itself; text with no match leaves the type as it was.
                var data = EquipmentTypeDataSource.FirstOrDefault(s => string.Compare(s.Name, value, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase) == 0);
                if (data != null && data.Value.HasValue && Enum.IsDefined(typeof(EquipmentType), data.Value))
                {
                    Equipment.EquipmentType = (EquipmentType)data.Value;
                }

                RaisePropertyChanged("ShortName");
            }
        }
    }
}
