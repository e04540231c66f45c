/*
 * Drives the settings panel for one IEC 61850 data set. Assigning DataSet calls Update, and the
 * UpdateProperties override rebuilds the property rows, copies the name and structure type, marks
 * which configured signals the set contains, and rebuilds four lists in a fixed order: selected,
 * unselected, linked and unlinked. User edits to the name, structure type, logical device and
 * logical node reach the data set through ExecuteCommand actions, and then the affected lists are
 * rebuilt. The unlinked list puts entries built from the DOs of the configuration's first IED
 * ahead of the unselected signals. SortSignalsCommand reorders either grid, with at most one sort
 * column active at a time.
 */
using IEC61850TreeModel.Classes;
using IEC61850TreeModel.Classes.IEC61850Project;
using IEC61850TreeModel.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.IEC61850Model;
using Melrevio.CZGWpfPresentation.Commands;
using Melrevio.Common;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGWpfPresentation.Services.Interfaces;
using Syrotec.AltFXtension;
using NLog;


namespace Melrevio.CZGWpfPresentation.ViewModels.Iec61850DataSetViewModels
{
    public class DataSetSettingsViewModel: ViewModelBase
    {
        /// <summary>
        /// Every object type offered in the filter dialog. It is passed as the choice list, and
        /// _filterTypes holds the current picks.
        /// </summary>
        private IEC61850.CidEnums.ObjectTypesEnum[] _filterTypesForDialog =
        {
            IEC61850.CidEnums.ObjectTypesEnum.Chain,
            IEC61850.CidEnums.ObjectTypesEnum.Imos,
            IEC61850.CidEnums.ObjectTypesEnum.SSF,
            IEC61850.CidEnums.ObjectTypesEnum.BinInputs,
            IEC61850.CidEnums.ObjectTypesEnum.BinOutputs,
            IEC61850.CidEnums.ObjectTypesEnum.SlowLogicHeader,
            IEC61850.CidEnums.ObjectTypesEnum.CalcMeasBool,
            IEC61850.CidEnums.ObjectTypesEnum.Block,
            IEC61850.CidEnums.ObjectTypesEnum.Switch,
            IEC61850.CidEnums.ObjectTypesEnum.SwitchWithoutPhase,
            IEC61850.CidEnums.ObjectTypesEnum.SignalAux,
            IEC61850.CidEnums.ObjectTypesEnum.Led,
            IEC61850.CidEnums.ObjectTypesEnum.GooseIn,
            IEC61850.CidEnums.ObjectTypesEnum.DSPSSF,
            IEC61850.CidEnums.ObjectTypesEnum.CalcMeas,
            IEC61850.CidEnums.ObjectTypesEnum.ElKey,
            IEC61850.CidEnums.ObjectTypesEnum.CalcMeasAnalog
        };

        /// <summary>
        /// The owning data set view model. The Name setter notifies it after a rename, and
        /// UpdateProperties reads its EditEnabled flag to lock the property rows.
        /// </summary>
        private readonly Iec61850DataSetViewModel _owner;
        private IIec61850DataSetService _mainService;
        private IDialogWindowService _dialogWindowService;
        /// <summary>
        /// The filter count captured just before the filter dialog opens, so the command can tell
        /// whether the dialog changed the list.
        /// </summary>
        private int _filterOldCount;
        /// <summary>
        /// The object types that may appear in the unlinked list. An entry whose TypeSourceSignal
        /// is missing from this list is hidden. The filter lambdas treat a null list as "no
        /// filter".
        /// </summary>
        private List<IEC61850.CidEnums.ObjectTypesEnum> _filterTypes;
        /// <summary>
        /// When true, the unlinked list keeps only entries with a non-empty SourceSignal.
        /// LinkedSignalsCommand flips it.
        /// </summary>
        private bool _isLinkedSignals;

        /// <summary>
        /// Stores the owner and services, gives LoadSampleData a lambda with sample content, and
        /// starts the filter with all 17 types that the dialog offers, so at first no type is
        /// filtered out.
        /// </summary>
        public DataSetSettingsViewModel(Iec61850DataSetViewModel owner, IIec61850DataSetService mainService, IDialogWindowService dialogWindowService)
        {
            _owner = owner;
            _mainService = mainService;
            _dialogWindowService = dialogWindowService;

            // The lambda fills SignalGroupName the same way UpdateProperties does for an analog
            // set. It also adds three fixed sample signals, of which the first two are selected.
            LoadSampleData(() =>
            {
                SignalGroupName = _mainService.GetUserDataModalValue() ? CZGWpfPresentation.Properties.Resources.ListSignals : CZGWpfPresentation.Properties.Resources.DataSetSettingsViewModel_UpdateProperties_Аналоговые_величины;
                Signals = new List<IDataSetViewModel>
                {
                    new ViewModels.Iec61850DataSetVM.SignalListItemModel {Name = "1: Idg A", Selected = true},
                    new ViewModels.Iec61850DataSetVM.SignalListItemModel {Name = "2: Idg B", Selected = true},
                    new ViewModels.Iec61850DataSetVM.SignalListItemModel {Name = "3: Idg C", Selected = false},
                };
            });
            _filterTypes = new List<IEC61850.CidEnums.ObjectTypesEnum>
            {
                IEC61850.CidEnums.ObjectTypesEnum.Chain,
                IEC61850.CidEnums.ObjectTypesEnum.Imos,
                IEC61850.CidEnums.ObjectTypesEnum.SSF,
                IEC61850.CidEnums.ObjectTypesEnum.BinInputs,
                IEC61850.CidEnums.ObjectTypesEnum.BinOutputs,
                IEC61850.CidEnums.ObjectTypesEnum.SlowLogicHeader,
                IEC61850.CidEnums.ObjectTypesEnum.CalcMeasBool,
                IEC61850.CidEnums.ObjectTypesEnum.Block,
                IEC61850.CidEnums.ObjectTypesEnum.Switch,
                IEC61850.CidEnums.ObjectTypesEnum.SwitchWithoutPhase,
                IEC61850.CidEnums.ObjectTypesEnum.SignalAux,
                IEC61850.CidEnums.ObjectTypesEnum.Led,
                IEC61850.CidEnums.ObjectTypesEnum.GooseIn,
                IEC61850.CidEnums.ObjectTypesEnum.DSPSSF,
                IEC61850.CidEnums.ObjectTypesEnum.CalcMeas,
                IEC61850.CidEnums.ObjectTypesEnum.ElKey,
                IEC61850.CidEnums.ObjectTypesEnum.CalcMeasAnalog
            };
        }

        /// <summary>
        /// Reads the first IED of CzgConfig's device container, or null when the container chain or
        /// the IED list is empty. Every caller uses ?. on the result, so a configuration without an
        /// IED gives null lists rather than an exception.
        /// </summary>
        private IED _IED => _IEDContainer != null && _devContainer != null ? CzgConfig.IEDContainer.DevContainer.IEDs.FirstOrDefault() : null;

        private DevContainer _devContainer => _IEDContainer != null ? CzgConfig.IEDContainer.DevContainer : null;

        private IEDContainer _IEDContainer => CzgConfig?.IEDContainer;

        /// <summary>
        /// Collapsed when UpdateProperties finds no data set or no IEC 61850 settings. Set back to
        /// Visible only at the end of a full rebuild.
        /// </summary>
        public Visibility Visibility { get; set; }

        /// <summary>
        /// Localised text for the data set type, chosen by the switch in UpdateProperties. It
        /// appears as a read-only row only when the user-data model is off.
        /// </summary>
        public string DataSetType { get; private set; }

        /// <summary>
        /// Caption over the signal list. With the user-data model on it is always the generic
        /// ListSignals text. Otherwise it depends on the data set type.
        /// </summary>
        public string SignalGroupName { get; private set; }

        /// <summary>
        /// Rows for the property grid, rebuilt on every UpdateProperties call by SetProperties. It
        /// is null when the IED has no logical devices or the chosen device has no nodes.
        /// </summary>
        public IList<PropertyViewModel> Properties { get; private set; }

        /// <summary>
        /// The setter calls Update even when the same reference is assigned again, so reassigning
        /// forces a full rebuild.
        /// </summary>
        public IecDataSet DataSet
        {
            get => _dataSet;
            set
            {
                _dataSet = value;
                Update();
            }
        }

        /// <summary>
        /// Applies the trimmed name. User edits are validated, renamed through a command, and
        /// reported to the owner. Any failure throws ValidationException, which the binding layer
        /// gets as the error.
        /// </summary>
        public string Name
        {
            get => _name;
            set
            {
                // Without a data set there is nothing to rename, so the assignment is ignored and
                // no change is notified.
                if (_dataSet == null)
                    return;

                // The comparison uses the trimmed value. If the stored name is "DS1", assigning "
                // DS1 " returns here without a notification.
                if (_name == value?.Trim())
                    return;

                var oldValue = _name;
                _name = value?.Trim();

                // This check runs whether or not the change came from the user. A data set whose
                // own name is empty therefore throws when UpdateProperties copies it, unless the
                // stored value already matches.
                if (String.IsNullOrEmpty(_name))
                    throw new ValidationException(CZGWpfPresentation.Properties.Resources.DataSetSettingsViewModel_Name_Значение_не_может_быть_пустым_);

                // вызывается из окна, из CzgConfig обнавление произойдет позже
                if ((FromUser && (CzgConfig?.Iec61850Settings != null)))
                {
                    // On an invalid name the previous name is restored before throwing, so the
                    // view keeps showing the last accepted value.
                    if (!Iec61850Helper.GooseNameIsValid(_name, CzgConfig))
                    {
                        _name = oldValue;
                        throw new ValidationException(Melrevio.CZGLib.Properties.Resources.DataSetSettingsViewModel_Name_Недопустимые_символы_в_строке);
                    }

                    var dataset = CzgConfig.Iec61850Settings.DataSets;
                    // Compares against every data set in the settings. The current set still holds
                    // its old name at this point, so retyping a different case of another set's
                    // name is the only way to collide with it.
                    if (dataset.Any(item => item.Name == _name))
                    {
                        _name = oldValue;
                        throw new ValidationException(CZGWpfPresentation.Properties.Resources.ProtectionsWithSameName);
                    }

                    // The data set and new name go in as arguments, so the action works on the
                    // values captured at the moment of the edit rather than on the fields.
                    ExecuteCommand(CZGWpfPresentation.Properties.Resources.DataSetSettingsViewModel_Name_Изменение_имени_набора_данных).WithArguments(new
                    {
                        _dataSet, _name
                    }).Action(args =>
                    {
                        // Packets are renamed before args._dataSet.Name is reassigned, because the
                        // match uses the data set's old name. Swapping these two steps would leave
                        // the packets pointing at a name that no longer exists. Packets with no
                        // data set keep none.
                        CzgConfig.Iec61850Settings.OutGooseSettings.PacketSettingsList.Where(
                            outPacket => outPacket.DataSetName != null &&
                            outPacket.DataSetName.Equals(args._dataSet.Name)).Where(x => x != null).ToList().ForEach(x => x.DataSetName = args._name);
                        args._dataSet.Name = args._name;

                    });

                    // Called only on the user path, after the command, so the owner sees the name
                    // the data set now holds.
                    _owner.NotifyCurrentDataSetNameChanged();
                }

                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Stores the value for the combobox row. Only user edits are written to the data set
        /// through a command. There is no equality check, so reselecting the same value still runs
        /// the command.
        /// </summary>
        public int StructureType
        {
            get => _structureType;
            set
            {
                if (_dataSet == null)
                    return;

                _structureType = value;
                if (FromUser)
                {
                    ExecuteCommand(CZGWpfPresentation.Properties.Resources.DataSetSettingsViewModel_StructureType_Изменение_типы_структуры_набора_данных_IEC).WithArguments(
                            new {_dataSet, _structureType})
                        .Action(args => args._dataSet.DataSetStructureType = args._structureType);
                }

                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The setter changes the data set's logical device inside a command. It then points
        /// LogicalNode at the device's first node, refreshes the property rows and rebuilds the
        /// linked and unlinked lists.
        /// </summary>
        public LogicalDevice LogicalDevice
        {
            get => DataSet?.LogicalDevice;
            set
            {
                if (DataSet?.LogicalDevice == value)
                    return;

                ExecuteCommand(CZGWpfPresentation.Properties.Resources.ChangingLogicalDevice).Action(() =>
                {
                    DataSet.LogicalDevice = value;
                    // Finds the newly assigned device among all sub-elements of the IED and lists
                    // its nodes. The result is null when there is no IED.
                    var logicalNodes = _IED?.GetAllSubElements<LogicalDevice>().FirstOrDefault(x => x == LogicalDevice)?.GetAllSubElements<AnyLN>().ToArray();
                    // During SetProperties (_updateProperties true), or when the device has no
                    // nodes, the action stops after assigning the device. This keeps the node
                    // unchanged and avoids a nested Update.
                    if (_updateProperties || (logicalNodes != null && logicalNodes.IsEmpty()))
                        return;

                    DataSet.LogicalNode = logicalNodes?.First();
                    Update();
                });

                // Properties and LogicalNode are notified as well, because the device change can
                // replace the node and rebuild the rows.
                NotifyPropertyChanged("Properties");
                NotifyPropertyChanged("LogicalNode");
                NotifyPropertyChanged();

                // The unlinked list depends on the chosen LogicalDevice: with none it skips the DO
                // scan.
                SetLinkedSignals();
                SetUnLinkedSignals();
            }
        }

        /// <summary>
        /// Assigns the node through a command, then rebuilds the linked and unlinked lists. An
        /// unchanged node returns early with no command.
        /// </summary>
        public AnyLN LogicalNode
        {
            get => DataSet?.LogicalNode;
            set
            {
                if (DataSet?.LogicalNode == value)
                    return;

                ExecuteCommand(CZGWpfPresentation.Properties.Resources.ChangingLogicalNode).Action(() => DataSet.LogicalNode = value);

                NotifyPropertyChanged();

                SetLinkedSignals();
                SetUnLinkedSignals();
            }
        }

        /// <summary>
        /// All signals available for this data set type. Each one carries a Selected flag and its
        /// index in the data set, both written by UpdateProperties.
        /// </summary>
        public IList<IDataSetViewModel> Signals { get; private set; }

        /// <summary>
        /// Signals with Selected true, ordered by their position in the data set, as computed by
        /// SetSelectedSignals.
        /// </summary>
        public IList<IDataSetViewModel> SelectedSignals
        {
            get => _selectedSignals;
            set
            {
                _selectedSignals = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Unselected signals that may still be added. SetUnSelectedSignals decides membership.
        /// </summary>
        public IList<IDataSetViewModel> UnSelectedSignals
        {
            get => _unSelectedSignals;
            set
            {
                _unSelectedSignals = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The same content as SelectedSignals, as a separate list, so sorting the linked grid
        /// leaves SelectedSignals in data set order.
        /// </summary>
        public IList<IDataSetViewModel> LinkedSignals
        {
            get => _linkedSignals;
            set
            {
                _linkedSignals = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// DO-based entries first, then the remaining unselected signals. SetUnLinkedSignals builds
        /// this list, and SortColumn reorders it.
        /// </summary>
        public IList<IDataSetViewModel> UnLinkedSignals
        {
            get => _unLinkedSignals;
            set
            {
                _unLinkedSignals = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Flips the linked-only filter inside a command and rebuilds only the unlinked list, the
        /// only list that reads the flag.
        /// </summary>
        public ICommand LinkedSignalsCommand => new DelegateCommand(() =>
        {
            ExecuteCommand(CZGWpfPresentation.Properties.Resources.LinkedSignals).Action(() =>
            {
                _isLinkedSignals = !_isLinkedSignals;
                SetUnLinkedSignals();
            });
        });

        /// <summary>
        /// The dialog gets the full type list and the current _filterTypes. The unlinked list is
        /// rebuilt only when the number of chosen types differs after the dialog returns.
        /// </summary>
        public ICommand FilterSignalsCommand => new DelegateCommand(() =>
        {
            _filterOldCount = _filterTypes.Count;
            _dialogWindowService.OpenWindowAndReturnValue(this, _filterTypesForDialog, _filterTypes);
            if (_filterOldCount != _filterTypes.Count)
                SetUnLinkedSignals();
        });

        /// <summary>
        /// Sorts the linked or unlinked grid by the clicked column. The column name is the command
        /// parameter; a null or empty parameter does nothing.
        /// </summary>
        public ICommand SortSignalsCommand => new DelegateCommand<object>(parameter =>
        {
            string p;
            if ((p = parameter != null ? parameter.ToString() : null) == null)
            {
                p = String.Empty;
            }

            var column = p;
            if (String.IsNullOrEmpty(column)) return;
            var countDO = 0;
            var linkedSignals = false;
            // Linked-grid column names set linkedSignals. Both groups compute countDO, the length
            // of the leading block that SortColumn treats separately from the tail.
            switch (column)
            {
                case "LinkedColumnNumber":
                case "LinkedFullPathSignalElement":
                case "LinkedSignalSource":
                case "LinkedSignalName":
                    linkedSignals = true;
                    // In the linked grid, countDO counts entries whose SyncDataSet has a
                    // FullPathSignal.
                    countDO = LinkedSignals.Count(x => x.SyncDataSet.FullPathSignal != null);
                    break;
                case "UnLinkedColumnIndex":
                case "UnLinkedNameBy61850":
                case "UnLinkedSignalSource":
                case "UnLinkedSignalName":
                    // SetUnLinkedSignals puts its SignalFromDO entries first, so their count is
                    // the length of that leading DO block.
                    countDO = UnLinkedSignals.Count(x => x is SignalFromDO);
                    break;
            }
            
            // Keeps at most one active sort. With none active, the clicked column is applied.
            // Clicking the active column again runs SortColumn on it while it is listed, which
            // restores the list and removes it. Clicking another column first clears the active
            // one, then applies and records the new one.
            if (EnabledSortColimn.IsEmpty())
            {
                SortColumn(column, countDO, linkedSignals);
                EnabledSortColimn.Add(column);
            }
            else if (EnabledSortColimn.Contains(column))
            {
                // ToArray copies the list because SortColumn removes entries from
                // EnabledSortColimn while the loop runs.
                foreach (var sortColumn in EnabledSortColimn.ToArray())
                {
                    SortColumn(sortColumn, countDO, linkedSignals);
                }
            }
            else
            {
                foreach (var sortColumn in EnabledSortColimn.ToArray())
                {
                    SortColumn(sortColumn, countDO, linkedSignals);
                }

                SortColumn(column, countDO, linkedSignals);
                EnabledSortColimn.Add(column);
            }
        });

        /// <summary>
        /// Column header weights: Bold marks the grid's active sort column. The reset branch of
        /// SortColumn sets all four weights of that grid back to Normal.
        /// </summary>
        public FontWeight UnLinkedColumnIndexWeight
        {
            get => _unLinkedColumnIndexWeight;
            set
            {
                _unLinkedColumnIndexWeight = value;
                NotifyPropertyChanged();
            }
        }

        public FontWeight UnLinkedNameBy61850Weight
        {
            get => _unLinkedNameBy61850Weight;
            set
            {
                _unLinkedNameBy61850Weight = value;
                NotifyPropertyChanged();
            }
        }

        public FontWeight UnLinkedSignalSourceWeight
        {
            get => _unLinkedSignalSourceWeight;
            set
            {
                _unLinkedSignalSourceWeight = value;
                NotifyPropertyChanged();
            }
        }

        public FontWeight UnLinkedSignalNameWeight
        {
            get => _unLinkedSignalNameWeight;
            set
            {
                _unLinkedSignalNameWeight = value;
                NotifyPropertyChanged();
            }
        }

        public FontWeight LinkedColumnNumberWeight
        {
            get => _linkedColumnNumberWeight;
            set
            {
                _linkedColumnNumberWeight = value;
                NotifyPropertyChanged();
            }
        }
        
        public FontWeight LinkedFullPathSignalElementWeight
        {
            get => _linkedFullPathSignalElementWeight;
            set
            {
                _linkedFullPathSignalElementWeight = value;
                NotifyPropertyChanged();
            }
        }
        
        public FontWeight LinkedSignalSourceWeight
        {
            get => _LinkedSignalSourceWeight;
            set
            {
                _LinkedSignalSourceWeight = value;
                NotifyPropertyChanged();
            }
        }
        
        public FontWeight LinkedSignalNameWeight
        {
            get => _linkedSignalNameWeight;
            set
            {
                _linkedSignalNameWeight = value;
                NotifyPropertyChanged();
            }
        }
        private IecDataSet _dataSet;
        private string _name;
        private int _structureType;
        private IList<IDataSetViewModel> _selectedSignals;
        private IList<IDataSetViewModel> _unSelectedSignals;
        private IList<IDataSetViewModel> _linkedSignals;
        private IList<IDataSetViewModel> _unLinkedSignals;
        /// <summary>
        /// True only while SetProperties runs inside UpdateProperties. The LogicalDevice command
        /// checks it to skip its node reset and Update.
        /// </summary>
        private bool _updateProperties;
        /// <summary>
        /// Names of the currently active sort columns. SortColumn treats a listed name as "already
        /// applied" and reverts it instead of sorting again.
        /// </summary>
        private List<string> EnabledSortColimn = new List<string>();
        private FontWeight _unLinkedColumnIndexWeight = FontWeights.Normal;
        private FontWeight _unLinkedNameBy61850Weight = FontWeights.Normal;
        private FontWeight _unLinkedSignalSourceWeight = FontWeights.Normal;
        private FontWeight _unLinkedSignalNameWeight = FontWeights.Normal;
        private FontWeight _linkedColumnNumberWeight = FontWeights.Normal;
        private FontWeight _linkedFullPathSignalElementWeight = FontWeights.Normal;
        private FontWeight _LinkedSignalSourceWeight = FontWeights.Normal;
        private FontWeight _linkedSignalNameWeight = FontWeights.Normal;

        /// <summary>
        /// Rebuilds the whole panel from the current data set. The order matters: the rows come
        /// first, then the scalar values, then signal selection, then the four lists, each of which
        /// reads the ones before it.
        /// </summary>
        protected override void UpdateProperties()
        {
            base.UpdateProperties();
            // Without a data set or IEC 61850 settings the panel is hidden. Properties and the
            // lists keep their previous contents.
            if (_dataSet == null || CzgConfig?.Iec61850Settings == null)
            {
                Visibility = Visibility.Collapsed;
                return;
            }

            // The flag brackets only SetProperties. Any LogicalDevice assignment during row
            // construction therefore keeps the stored node.
            _updateProperties = true;
            Properties = SetProperties(_mainService.GetUserDataModalValue());
            _updateProperties = false;

            // Rows already read-only, such as the data set type, stay that way. The others follow
            // the owner's EditEnabled flag.
            foreach (var property in Properties)
                if (!property.ReadOnly)
                    property.ReadOnly = !_owner.EditEnabled;

            // These assignments go through the setters, so trimming and NotifyPropertyChanged
            // apply. The command branches inside run only when FromUser is true.
            Name = _dataSet.Name;
            StructureType = _dataSet.DataSetStructureType;
            
            var signalsList = CzgConfig.VerCore < (CZGVersion) "7.1.0.5"
                                  ? _dataSet.Signals.Select(i => i.Signal)
                                      .Cast<object>()
                                      .ToList()
                                  : _dataSet.Signals.Where(x => x.SignalType != IecSignalType.GooseInState)
                                      .Select(i => i.Signal)
                                      .Cast<object>()
                                      .ToList();
            
            // A fresh signal list for this data set type replaces the old one. The Selected flags
            // and indexes are set on it below.
            Signals = CzgConfig.GetIec61850Signals(_dataSet.DataSetType);

            // выделение сигнала, который связан с набором данных
            foreach (var signal in Signals)
            {
                // Matching uses equality against the data set's Signal objects. IndexOf gives -1
                // for signals that are not in the set; SetSelectedSignals orders by this index.
                signal.Selected = signal.In(signalsList);
                signal.DataSetSignalsIndex = signalsList.IndexOf(signal);    
            }

            // SetLinkedSignals re-reads Signals, and SetUnLinkedSignals reads both SelectedSignals
            // and UnSelectedSignals, so these calls must stay in this order.
            SetSelectedSignals();
            SetUnSelectedSignals();
            SetLinkedSignals();
            SetUnLinkedSignals();

            var userDataModalValue = _mainService.GetUserDataModalValue();

            // A type outside these four cases leaves DataSetType and SignalGroupName as they were
            // from an earlier data set.
            switch(_dataSet.DataSetType)
            {
                case IecDataSetType.Analog:
                    DataSetType = CZGWpfPresentation.Properties.Resources.DataSetSettingsViewModel_UpdateProperties_Аналоговый;
                    SignalGroupName = userDataModalValue ? CZGWpfPresentation.Properties.Resources.ListSignals : CZGWpfPresentation.Properties.Resources.DataSetSettingsViewModel_UpdateProperties_Аналоговые_величины;
                    break;
                case IecDataSetType.Aux:
                    DataSetType = CZGWpfPresentation.Properties.Resources.DataSetSettingsViewModel_UpdateProperties_Служебный;
                    SignalGroupName = userDataModalValue ? CZGWpfPresentation.Properties.Resources.ListSignals : CZGWpfPresentation.Properties.Resources.DataSetSettingsViewModel_UpdateProperties_Служебные_сигналы;
                    break;
                case IecDataSetType.Discrete:
                    DataSetType = CZGWpfPresentation.Properties.Resources.DataSetSettingsViewModel_UpdateProperties_Дискретный;
                    SignalGroupName = userDataModalValue ? CZGWpfPresentation.Properties.Resources.ListSignals : CZGWpfPresentation.Properties.Resources.DataSetSettingsViewModel_UpdateProperties_Дискретные_сигналы;
                    break;
                case IecDataSetType.Mixed:
                    DataSetType = CZGWpfPresentation.Properties.Resources.DataSetSettingsViewModel_UpdateProperties_Смешанный;
                    SignalGroupName = userDataModalValue ? CZGWpfPresentation.Properties.Resources.ListSignals : CZGWpfPresentation.Properties.Resources.DataSetSettingsViewModel_UpdateProperties_Смешанные_сигналы;
                    break;
            }

            Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Toggles each given signal's membership in the data set inside a single command. The grid
        /// passes the entries the user dragged between lists.
        /// </summary>
        public void MoveSignals(List<IDataSetViewModel> signals)
        {
            if (IsUpdating)
                return;

            // Entries without an underlying Signal, such as DO rows with no linked signal, are
            // dropped. If nothing remains, no command runs and no list is rebuilt.
            var signalsNotNull = signals.Where(x => x.Signal != null).ToArray();

            if (signalsNotNull.IsEmpty())
                return;

            ExecuteCommand(CZGWpfPresentation.Properties.Resources.DataSetSettingsViewModel_NotifySignalStateChanged_Изменение_состояния_сигнала_набора_данных_).Action(() =>
            {
                string error;
                foreach (var signal in signalsNotNull)
                {
                    // Each signal is passed the opposite of its current Selected flag. On the
                    // first refusal the warning is shown and the rest are skipped; earlier changes
                    // in the loop stay applied.
                    if (!_dataSet.SelectAction(signal.Signal, !signal.Selected, out error))
                    {
                        Common.Common.ShowWarning(error);
                        break;
                    }
                }
            });

            // Only the selection-based lists are rebuilt here. LinkedSignals keeps its current
            // contents until the next rebuild.
            SetSelectedSignals();
            SetUnSelectedSignals();
            SetUnLinkedSignals();
        }

        /// <summary>
        /// Sets every Allowed signal to the given selection state through SelectAction. It stops at
        /// the first refusal and shows its message; signals handled before that keep their new
        /// state.
        /// </summary>
        internal void ModifyAllSignals(bool selected)
        {
            var availableSignals = Signals.Where(signal => signal.Allowed).Select(signal => signal.Signal);
            foreach (var signal in availableSignals)
            {
                string error;
                if (!_dataSet.SelectAction(signal, selected, out error))
                {
                    Common.Common.ShowWarning(error);
                    break;
                }
            }
        }

        /// <summary>
        /// Builds the property rows. In the user-data mode the rows are name, logical device and
        /// logical node. Otherwise they are name and a read-only type. A structure type combobox is
        /// appended in both cases.
        /// </summary>
        private List<PropertyViewModel> SetProperties(bool userDataModelValue)
        {
            // An IED that exists but has no logical devices yields null rows. With no IED at all
            // the arrays stay null and the device and node comboboxes come out empty.
            var ldArray = _IED?.GetElements<LogicalDevice>().ToArray();
            if (ldArray != null && ldArray.IsEmpty())
                return null;

            // Nodes are taken from the data set's current logical device only. An empty node list
            // also returns null.
            var lnArray = ldArray?.FirstOrDefault(x => x == LogicalDevice)?.GetAllSubElements<AnyLN>().ToArray();
            if (lnArray != null && lnArray.IsEmpty())
                return null;

            List<PropertyViewModel> properties;
            if (!userDataModelValue)
            {
                properties = new List<PropertyViewModel>
                                 {
                                     PropertyViewModel.From(this, x => x.Name, CZGWpfPresentation.Properties.Resources.ReportBlockSettingsViewModel_ReportBlockSettingsViewModel_Наименование),
                                     PropertyViewModel.From(this, x => x.DataSetType, CZGWpfPresentation.Properties.Resources.DataSetSettingsViewModel_DataSetSettingsViewModel_Тип_набора, readOnly: true)
                                 };
            }
            else
            {
                properties = new List<PropertyViewModel>
                                 {
                                     PropertyViewModel.From(this, x => x.Name, CZGWpfPresentation.Properties.Resources.ReportBlockSettingsViewModel_ReportBlockSettingsViewModel_Наименование),
                                     CreateLogicalDevice(ldArray),
                                     CreateLogicalNode(lnArray)
                                 };
            }

            var dsTypeVer = CzgConfig?.CzgVersion;
            LzgLimitEnumWithValue dsType;
            if (dsTypeVer >= (CZGVersion) "4.5.0.4" && (dsType = CzgConfig?.LZGConfig.LimitsList["IEC61850_DS_Params_2"] as LzgLimitEnumWithValue) != null)
            {
                // Each limit value becomes a combobox item. Int32.Parse throws FormatException if
                // a Value is not an integer.
                var structDescriptors = dsType.Values.Select(v => new ComboboxItemModel<int>
                                                                 {
                                                                     Title = v.Name,
                                                                     Value = Int32.Parse(v.Value)
                                                                 })
                    .ToArray();

                properties.Add(ComboboxPropertyViewModel.From(this, x => x.StructureType, CZGWpfPresentation.Properties.Resources.DataSetSettingsViewModel_DataSetSettingsViewModel_Тип_структуры, structDescriptors));
            }
            else
            {
                // Fixed fallback choices with values 1 and 2, which are written as they are to
                // DataSetStructureType.
                var structDescriptors = new[]
                                        {
                                            new ComboboxItemModel<int> {Title = CZGWpfPresentation.Properties.Resources.DataSetSettingsViewModel_DataSetSettingsViewModel_без_меток_времени, Value = 1},
                                            new ComboboxItemModel<int> {Title = CZGWpfPresentation.Properties.Resources.DataSetSettingsViewModel_DataSetSettingsViewModel_с_метками_времени, Value = 2}
                                        };

                properties.Add(ComboboxPropertyViewModel.From(this, x => x.StructureType, CZGWpfPresentation.Properties.Resources.DataSetSettingsViewModel_DataSetSettingsViewModel_Тип_структуры, structDescriptors));
            }

            return properties;
        }

        /// <summary>
        /// Maps each logical device to a combobox item titled by its name. A null array gives an
        /// empty combobox, not an error.
        /// </summary>
        private PropertyViewModel CreateLogicalDevice(LogicalDevice[] LD)
        {
            var logicDevice = LD?.Select(ldElement61850 => new ComboboxItemModel<LogicalDevice>
                                                            {
                                                                Title = ldElement61850.Name,
                                                                Value = ldElement61850
                                                            })
                .ToList() ?? new List<ComboboxItemModel<LogicalDevice>>();

            return ComboboxPropertyViewModel.From(this, x => x.LogicalDevice, CZGWpfPresentation.Properties.Resources.LogicDevice, logicDevice);
        }

        /// <summary>
        /// Same mapping for logical nodes, bound to the LogicalNode property.
        /// </summary>
        private PropertyViewModel CreateLogicalNode(AnyLN[] LN)
        {
            var logicNode = LN?.Select(ldElement61850 => new ComboboxItemModel<AnyLN>
                                                         {
                                                             Title = ldElement61850.Name,
                                                             Value = ldElement61850
                                                         })
                .ToList() ?? new List<ComboboxItemModel<AnyLN>>();

            return ComboboxPropertyViewModel.From(this, x => x.LogicalNode, CZGWpfPresentation.Properties.Resources.LogicNode, logicNode);
        }

        /// <summary>
        /// Assigns through the property setter so the view is notified, and returns the list so
        /// SetLinkedSignals can reuse it.
        /// </summary>
        private IList<IDataSetViewModel> SetSelectedSignals() =>
            SelectedSignals = Signals.Where(item => item.Selected).OrderBy(item => item.DataSetSignalsIndex).ToList();

        /// <summary>
        /// An unselected signal is offered when it is Allowed. Switch and SwitchWithoutPhase
        /// signals are offered even when not Allowed, but only in a Mixed data set.
        /// </summary>
        private IList<IDataSetViewModel> SetUnSelectedSignals() =>
            UnSelectedSignals = Signals.Where(item => !item.Selected && (item.Allowed || 
                (item.TypeSourceSignal.In(IEC61850.CidEnums.ObjectTypesEnum.SwitchWithoutPhase, IEC61850.CidEnums.ObjectTypesEnum.Switch) && 
                DataSet.DataSetType == IecDataSetType.Mixed))).ToList();

        /// <summary>
        /// Builds a new selected list, separate from SelectedSignals, so sorting the linked grid
        /// never reorders SelectedSignals.
        /// </summary>
        private IList<IDataSetViewModel> SetLinkedSignals() => LinkedSignals = SetSelectedSignals();

        /// <summary>
        /// Builds the unlinked list. There is one entry per DO of the IED that is not already tied
        /// to a selected signal, followed by the unselected signals not represented by those
        /// entries. Both parts pass through the type filter, and the linked-only filter when it is
        /// on.
        /// </summary>
        private IList<IDataSetViewModel> SetUnLinkedSignals()
        {
            var logicDevice = _IED?.GetAllSubElements<LogicalDevice>().ToArray();
            var DO = _IED?.GetAllSubElements<DO>().ToArray();
            // An empty signal list gives an empty unlinked list, even if the IED has DOs.
            if (Signals.IsEmpty())
            {
                UnLinkedSignals = new List<IDataSetViewModel>();
                return UnLinkedSignals;
            }

            // Without DOs or a chosen logical device, the list is just the filtered unselected
            // signals.
            if (DO == null || DO.IsEmpty() || LogicalDevice == null)
            {
                var us = _isLinkedSignals
                             ? UnSelectedSignals.Where(x => !string.IsNullOrEmpty(x.SourceSignal) && (_filterTypes?.Contains(x.TypeSourceSignal) ?? true)).ToList()
                             : UnSelectedSignals.Where(x => _filterTypes?.Contains(x.TypeSourceSignal) ?? true).ToList();
                UnLinkedSignals = us;
                return UnLinkedSignals;
            }

            // берется выделенный сигнал из набора данных Prefix + LDevice + LNode = .Attribute from linkPrivate
            var linkPrivate = logicDevice?.SelectMany(y => (y.GetAllSubElements<LinkPrivate>() ?? new LinkPrivate[0]).Where(x => x.Attribute?.Node61850Type == Node61850Type.Attribute_Linked).Where(j => j.Attribute?.IsLinked ?? false))
                .ToArray();
            
            // распарсинг списка
            var signalsDO = new List<IDataSetViewModel>();
            // Numbers DO entries from 1 in the order they are kept. If DOs d1, d2 and d3 exist and
            // d1 links to a selected signal, d2 gets 1 and d3 gets 2.
            var GroupIndex = 1;
            foreach (var @do in DO)
            {
                // The first linked attribute found among this DO's sub-elements supplies the link.
                // Without one, the type text depends on whether the last dotted part of the DO
                // type starts with one of ConfigIec61850Synchronizer.NamesDO.
                var linkData = linkPrivate?.FirstOrDefault(x => @do.SubElements.Any(y => y == x.Attribute));

                //  получаем тип сигнала
                var type = linkData == null 
                            ? @do.Type.Split('.').LastOrDefault()?.StartsWithAny(ConfigIec61850Synchronizer.NamesDO,
                                                                   StringComparison.Ordinal) ==
                                                                true
                                  ? CZGWpfPresentation.Properties.Resources.DataSetSettingsViewModel_UpdateProperties_Служебные_сигналы
                                  : string.Empty
                            : IEC61850.CidEnums.GetSignalTypeDescription(linkData.Type);
                // Holds the title of a linked signal that is no longer in Signals, so the DO row
                // can still show it while having no Signal.
                var id61850 = string.Empty;
                // когда связь сигнала выделена
                // проверка типа сигнала и поиск в массиве выделенных сигналов
                // порядковый номер DO сигнала + добавление к указанному сигналу + проверка выделен ли сигнал
                var signal = linkData?.ObjectValue as IDataSetViewModel;
                if (signal != null)
                {
                    // A DO linked to a selected signal is left out entirely and uses no GroupIndex
                    // number.
                    if (SelectedSignals.Contains(signal))
                    {
                        // все выделенные будет пропущены
                        continue;
                    }
                    if (!Signals.Contains(signal))
                    {
                        id61850 = signal.TitleWithNumber;
                        signal = null;
                    }
                }
                // когда связь сигнала не выделена
                // выполняется создание нового сигнала, который нужно выделить

                // проверка - нужно ли заменить этот сигнал?
                // проверка надо ли добавить сигнал в список
                var sgn = linkData?.SignalDO as SignalFromDO ?? new SignalFromDO();
                // A SignalFromDO already stored on the link is reused, so its GroupIndex is
                // renumbered on every rebuild.
                sgn.GroupIndex = GroupIndex++;
                // Source, title, signal and path are filled only when the entry has no
                // FullPathSignal yet. A reused entry keeps the values it got on an earlier
                // rebuild.
                if (String.IsNullOrEmpty(sgn.SyncDataSet.FullPathSignal))
                {
                    sgn.SourceSignal = type;
                    sgn.TitleWithNumber = signal?.TitleWithNumber ?? id61850;
                    sgn.Signal = signal;
                    sgn.SyncDataSet.FullPathSignal = @do.Path;
                }
                // In linked-only mode, DO entries with an empty type text are dropped.
                if (!_isLinkedSignals || !String.IsNullOrEmpty(sgn.SourceSignal))
                    signalsDO.Add(sgn);
            }
            // добавление всех невыделенных сигналов
            // проверка на тип сигнала + проверка остался ли сигнал в списке + replace
            signalsDO.AddRange(_isLinkedSignals ?
                                   UnSelectedSignals.Where(x => !String.IsNullOrEmpty(x.SourceSignal) && !(signalsDO?.Any(y => y.Signal == x.Signal) ?? false) && (_filterTypes?.Contains(x.TypeSourceSignal) ?? true)) :
                                   UnSelectedSignals.Where(x => !(signalsDO?.Any(y => y.Signal == x.Signal) ?? false) && (_filterTypes?.Contains(x.TypeSourceSignal) ?? true)));

            // Assigned through the property so the grid is notified, and returned for callers that
            // chain list builders.
            UnLinkedSignals = signalsDO;
            return UnLinkedSignals;
        }

        /// <summary>
        /// Applies one sort to the linked or unlinked grid, or reverts it when sortBy is already
        /// active or unknown. The first countDO entries form the head and the rest form the tail,
        /// so each sort moves entries only within one of the two parts.
        /// </summary>
        private void SortColumn(string sortBy, int countDO, bool linkedSignals)
        {
            // Take and Skip split by position, relying on the builders having put the counted
            // entries first.
            var selectedSignals = linkedSignals ? LinkedSignals.Take(countDO).ToList() : UnLinkedSignals.Take(countDO).ToList();
            var listSortedSignals = linkedSignals ? LinkedSignals.Skip(countDO).ToList() : UnLinkedSignals.Skip(countDO).ToList();
            if (linkedSignals)
            {
                // Reverses only the tail. With five linked entries of which two have a path,
                // entries 3 to 5 come out as 5, 4, 3.
                if (sortBy == "LinkedColumnNumber" && !EnabledSortColimn.Contains(sortBy))
                {
                    listSortedSignals.Reverse();
                    LinkedSignals = selectedSignals.Concat(listSortedSignals).ToList();
                    LinkedColumnNumberWeight = FontWeights.Bold;
                }
                else if (sortBy == "LinkedFullPathSignalElement" && !EnabledSortColimn.Contains(sortBy))
                {
                    // This case orders the head by full path and leaves the tail as it is. OrderBy
                    // is stable, so equal paths keep their current order.
                    var signal = selectedSignals.OrderBy(x => x.SyncDataSet.FullPathSignal);
                    LinkedSignals = signal.Concat(listSortedSignals).ToList();
                    LinkedFullPathSignalElementWeight = FontWeights.Bold;
                }
                else if (sortBy == "LinkedSignalSource" && !EnabledSortColimn.Contains(sortBy))
                {
                    // Orders the tail by source type and keeps the head in place.
                    var signal = listSortedSignals.OrderBy(x => x.SourceSignal).ToList();
                    LinkedSignals = selectedSignals.Concat(signal).ToList();
                    LinkedSignalSourceWeight = FontWeights.Bold;
                }
                else if (sortBy == "LinkedSignalName" && !EnabledSortColimn.Contains(sortBy))
                {
                    var signal = listSortedSignals.OrderBy(x => x.Title).ToList();
                    LinkedSignals = selectedSignals.Concat(signal).ToList();
                    LinkedSignalNameWeight = FontWeights.Bold;
                }
                else
                {
                    // The revert path rebuilds the linked list in data set order, clears all
                    // linked header weights and drops sortBy from the active set.
                    SetLinkedSignals();
                    LinkedSignalNameWeight = LinkedSignalSourceWeight = LinkedFullPathSignalElementWeight = LinkedColumnNumberWeight = FontWeights.Normal;
                    EnabledSortColimn.Remove(sortBy);
                }
            }
            else 
            {
                // Splits the tail into runs of consecutive entries with the same SourceSignal and
                // reverses each run in place. For sources A1, A2, B1 the result is A2, A1, B1.
                if (sortBy == "UnLinkedColumnIndex" && !EnabledSortColimn.Contains(sortBy))
                {
                    var signalsDO = new List<List<IDataSetViewModel>>();
                    var resultList = new List<IDataSetViewModel>();
                    foreach (var signal in listSortedSignals)
                    {
                        if (resultList.Count == 0 || resultList.Last().SourceSignal == signal.SourceSignal)
                        {
                            resultList.Add(signal);
                        }
                        else
                        {
                            signalsDO.Add(resultList.ToList());
                            resultList = new List<IDataSetViewModel>() {signal};
                        }
                    }
                    // The last run is never closed inside the loop, so it is added here when the
                    // tail is not empty.
                    if (resultList.Count > 0)
                        signalsDO.Add(resultList);
                    signalsDO.ForEach(x => x.Reverse());
                    var signalsSortByNumber = signalsDO.SelectMany(x => x).ToList();
                    UnLinkedSignals = selectedSignals.Concat(signalsSortByNumber).ToList();
                    UnLinkedColumnIndexWeight = FontWeights.Bold; 
                }
                else if (sortBy == "UnLinkedNameBy61850" && !EnabledSortColimn.Contains(sortBy))
                {
                    // Orders the DO head by its IEC 61850 path and leaves the tail unchanged.
                    var signal = selectedSignals.OrderBy(x => x.SyncDataSet.FullPathSignal);
                    UnLinkedSignals = signal.Concat(listSortedSignals).ToList();
                    UnLinkedNameBy61850Weight = FontWeights.Bold;
                }
                else if (sortBy == "UnLinkedSignalSource" && !EnabledSortColimn.Contains(sortBy))
                {
                    var signal = listSortedSignals.OrderBy(x => x.SourceSignal).ToList();
                    UnLinkedSignals = selectedSignals.Concat(signal).ToList();
                    UnLinkedSignalSourceWeight = FontWeights.Bold;
                }
                else if (sortBy == "UnLinkedSignalName" && !EnabledSortColimn.Contains(sortBy))
                {
                    // Orders the tail by title; ties keep their current order because OrderBy is
                    // stable.
                    var signal = listSortedSignals.OrderBy(x => x.Title).ToList();
                    UnLinkedSignals = selectedSignals.Concat(signal).ToList();
                    UnLinkedSignalNameWeight = FontWeights.Bold;
                }
                else
                {
                    // The revert path rebuilds the unlinked list from scratch, which also
                    // reapplies the current filters, and clears all unlinked header weights.
                    SetUnLinkedSignals();
                    UnLinkedSignalNameWeight = UnLinkedSignalSourceWeight = UnLinkedNameBy61850Weight = UnLinkedColumnIndexWeight = FontWeights.Normal;
                    EnabledSortColimn.Remove(sortBy);
                }
            }
        }
    }
}
