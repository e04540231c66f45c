/*
 * Lets a user edit one SV ASDU (CzgSvBlockASDU), following one pattern in most setters. A setter
 * checks the new value through the validation service or the ASDU's own Verify methods, shows
 * refusals with Message.Error, writes accepted values into the ASDU and sometimes its reservation
 * partners, raises change notifications, and often calls the owner-supplied callback so the owner
 * can refresh its ASDU list. The three selection setters (block, frequency, data set) share the
 * _isUpdating flag, so a notification raised inside one cannot start another. The IDataErrorInfo
 * indexer flags MAC, application id and SVID values that another ASDU in any block already uses.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Melrevio.CZGLib.CZG2;

namespace Arm4.View
{
    internal class AsduViewModel : ViewModelBase<SvAsduValuesViewModel>, IDataErrorInfo
    {
        /// <summary>
        /// Unlike the five required constructor arguments, this service is not null-checked.
        /// DataSetType, SelectedDataset, DataSetItems, ReservationSV and the slice frequency list
        /// depend on it.
        /// </summary>
        private Melrevio.CZGLib.CZG2.Blocks.SV.Services.Interfaces.ICzgSvService _czgSvService;
        private readonly Melrevio.CZGLib.CZG2.Blocks.SV.Services.Interfaces.ICzgSvValidationService _czgSvValidationService;
        private readonly Melrevio.CZGLib.CZG2.CzgConfig2 _czgConfig;
        /// <summary>
        /// Called after a successful change of block, frequency, data set, VLAN enable or
        /// reservation so the owner can rebuild its list.
        /// </summary>
        private readonly System.Action _updateSvBlockASDUList;
        /// <summary>
        /// Called only when ReservationAddSv returns true.
        /// </summary>
        private readonly System.Action __allValidationSv;
        private SvAsduValuesViewModel _ownerSvAsduValuesViewModel;
        /// <summary>
        /// A copy of the ASDU's sensor outputs taken at the last rebuild of ASDUList;
        /// UpdateProperties compares against it to decide whether a rebuild is needed.
        /// </summary>
        private System.Collections.Generic.List<Melrevio.CZGLib.CZG2.Blocks.SV.CzgSvSensorOutput> _czgSVSensorOutput;
        /// <summary>
        /// Passed to each SVSensorOutputViewModel when ASDUList is built; the setter below only
        /// raises a notification, so items built earlier keep the value they got.
        /// </summary>
        private bool _isSignalConnectedInAnalogOutputs;

        /// <summary>
        /// The model being edited; nearly every property reads and writes through it.
        /// </summary>
        public Melrevio.CZGLib.CZG2.Blocks.SV.CzgSvBlockASDU SVBlockASDU;
        private ObservableCollection<SVSensorOutputViewModel> _asduList;
        private string _title;
        private Arm4.View.Settings.System.SvBlockViewModel _selectedSvBlock;
        private Arm4.View.Settings.System.SliceFrequencyViewModel _selectedFrequency;
        private ObservableCollection<Arm4.View.Settings.System.SliceFrequencyViewModel> _sliceFrequencyItems;
        private ObservableCollection<Arm4.View.Settings.System.SvBlockViewModel> _allSvBlocksVm;
        private Arm4.View.Settings.System.DataSetItemViewModel _selectedDataSet;
        private ObservableCollection<Arm4.View.Settings.System.DataSetItemViewModel> _dataSetItems;

        public bool IsSignalConnectedInAnalogOutputs
        {
            get => _isSignalConnectedInAnalogOutputs;
            set
            {
                if (IsSignalConnectedInAnalogOutputs == value)
                    return;

                _isSignalConnectedInAnalogOutputs = value;

                OnPropertyChanged(nameof(IsSignalConnectedInAnalogOutputs));
            }
        }

        /// <summary>
        /// Reentrancy guard for SelectedSvBlock, SelectedFrequency and SelectedDataset. Each sets
        /// it inside try and clears it in finally, and each returns at once while it is true.
        /// </summary>
        private bool _isUpdating;

        /// <summary>
        /// Throws NullReferenceException when owner, config, ASDU or either callback is null; the
        /// two services may be null.
        /// </summary>
        public AsduViewModel(SvAsduValuesViewModel owner, Melrevio.CZGLib.CZG2.CzgConfig2 czgConfig, Melrevio.CZGLib.CZG2.Blocks.SV.CzgSvBlockASDU svBlockAsdu, System.Action updateSvBlocks, System.Action validationSv, Melrevio.CZGLib.CZG2.Blocks.SV.Services.Interfaces.ICzgSvService czgSvService, Melrevio.CZGLib.CZG2.Blocks.SV.Services.Interfaces.ICzgSvValidationService czgSvValidationService, bool isSignalConnectedInAnalogOutputsValue = false)
            : base(owner)
        {
            _ownerSvAsduValuesViewModel = owner ?? throw new System.NullReferenceException(nameof(_ownerSvAsduValuesViewModel));
            _czgConfig = czgConfig ?? throw new System.NullReferenceException(nameof(czgConfig));
            SVBlockASDU = svBlockAsdu ?? throw new System.NullReferenceException(nameof(svBlockAsdu));
            _updateSvBlockASDUList = updateSvBlocks ?? throw new System.NullReferenceException(nameof(updateSvBlocks));
            __allValidationSv = validationSv ?? throw new System.NullReferenceException(nameof(validationSv));
            _czgSvService = czgSvService;
            _czgSvValidationService = czgSvValidationService;
            // Runs before the analog flag is assigned; because the field starts false, the
            // assignment below raises a notification only when true is passed.
            AsduViewModelLoaded();
            IsSignalConnectedInAnalogOutputs = isSignalConnectedInAnalogOutputsValue;
        }

        /// <summary>
        /// Builds the block choices and picks the current block, frequency and data set. It writes
        /// the backing fields directly, skipping the setters' validation and side effects. Reading
        /// SliceFrequency throws when the stored frequency matches no entry. SliceFrequencyItems
        /// and DataSetItems are built lazily on this first read.
        /// </summary>
        public void AsduViewModelLoaded()
        {
            _allSvBlocksVm =
                    new ObservableCollection<Arm4.View.Settings.System.SvBlockViewModel>(Owner.AllSvBlocks.Select(
                        b => new Arm4.View.Settings.System.SvBlockViewModel(this, b)));
            // Matched by reference to the ASDU's owner block; stays null if that block is not
            // among Owner.AllSvBlocks.
            _selectedSvBlock = AllSvBlocksVm.FirstOrDefault(b => ReferenceEquals(b._svBlock, SVBlockASDU.OwnerBlock));
            _selectedFrequency = SliceFrequencyItems.FirstOrDefault(i => i.SliceCount == SliceFrequency);
            _selectedDataSet = DataSetItems.FirstOrDefault(d => d.DataSetType == DataSetType);
        }

        /// <summary>
        /// Rebuilds ASDUList only when the sensor outputs differ from the snapshot, compared
        /// element by element with default equality, then refreshes every item. The first call
        /// always rebuilds because the snapshot starts null.
        /// </summary>
        public void UpdateProperties()
        {
            if (_czgSVSensorOutput == null ||
                    !_czgSVSensorOutput.SequenceEqual(SVBlockASDU.SensorOutputs))
            {
                // ToList takes a separate list, so later changes to SensorOutputs show up in the
                // next comparison.
                _czgSVSensorOutput = SVBlockASDU.SensorOutputs.ToList();
                // Each item gets UpdateSensorOutput as its callback, so a change reported by one
                // output refreshes all of them.
                ASDUList =
                        new ObservableCollection<SVSensorOutputViewModel>(
                            Enumerable.Range(0, SVBlockASDU.SensorOutputs.Count)
                        .Select(
                            x => new SVSensorOutputViewModel(_czgConfig, SVBlockASDU.SensorOutputs[x], UpdateSensorOutput, _czgSvValidationService, _czgSvService, _ownerSvAsduValuesViewModel, IsSignalConnectedInAnalogOutputs)));
            }

            UpdateSensorOutput();
        }

        /// <summary>
        /// Asks every item in the current ASDUList to re-raise its property notifications.
        /// </summary>
        private void UpdateSensorOutput()
        {
            foreach (var sensor in ASDUList)
                sensor.notifyPropertiesChanged();
        }

        public ObservableCollection<SVSensorOutputViewModel> ASDUList
        {
            get => _asduList;
            set
            {
                // Compared by reference: assigning the same collection again raises nothing.
                if (ReferenceEquals(_asduList, value))
                    return;

                _asduList = value;

                OnPropertyChanged(nameof(ASDUList));
            }
        }

        /// <summary>
        /// One-based position of this item in the owner's SVBlocksItems, computed on each read;
        /// gives 0 when the item is absent, since IndexOf returns -1.
        /// </summary>
        public int Index
        {
            get => Owner.SVBlocksItems.IndexOf(this) + 1;
        }

        public string Title
        {
            get => _title;
            set
            {
                if (_title == value)
                    return;

                _title = value;

                OnPropertyChanged(nameof(Title));
            }
        }

        /// <summary>
        /// Moves the ASDU, together with any reservation partners, into the chosen block after
        /// signal-count and traffic checks.
        /// </summary>
        public Arm4.View.Settings.System.SvBlockViewModel SelectedSvBlock
        {
            get => _selectedSvBlock;
            set
            {
                // Choosing the block that already owns the ASDU, or any change during another
                // selection update, is ignored.
                if (ReferenceEquals(SVBlockASDU.OwnerBlock, value._svBlock) ||
                        _isUpdating)
                    return;

                // Both checks run only when the config reports the CP SV version; the count check
                // is called with 0 as its last argument.
                if (_czgConfig.IsCpSvVersion() &&
                        !_czgSvValidationService.ValidationChangeSensorOutputsCount(Owner.AllSvBlocks, SVBlockASDU,
                            value._svBlock, 0))
                {
                    Message.Error(Melrevio.CZGLib.Properties.Resources.TheMaximumNumberOfSignalsHasBeenExceeded);
                    // _selectedSvBlock is unchanged, so the notification makes the bound control
                    // read back the previous block.
                    OnPropertyChanged(nameof(SelectedSvBlock));

                    return;
                }

                if (_czgConfig.IsCpSvVersion() &&
                        !_czgSvValidationService.ValidationTraffiсInBlockWhenBlockChangedAndReservationSv(
                            value._svBlock, SVBlockASDU, SVBlockASDU.SliceFrequency))
                {
                    // The message is formatted with the current owner block's name and the
                    // MaxNetworkTrafficInBlock constant.
                    Message.Error(
                        string.Format(
                            Melrevio.CZGLib.Properties.Resources.TheMaximumNetworkTrafficForBlockHasBeenExceeded,
                            SVBlockASDU.OwnerBlock.Name, Melrevio.CZGLib.CZG2.Blocks.SV.CzgFeaturesSv.MaxNetworkTrafficInBlock));
                    return;
                }

                _isUpdating = true;
                try
                {
                    // The chosen view model's block must be found by reference in
                    // Owner.AllSvBlocks, otherwise NullReferenceException is thrown; finally still
                    // clears _isUpdating.
                    var block =
                            Owner.AllSvBlocks.FirstOrDefault(x => ReferenceEquals(x, value._svBlock));
                    if (block == null)
                        throw new System.NullReferenceException(nameof(block));
                    // The model is moved first, then the selection is stored and announced, and
                    // only then is the owner's list refreshed.
                    ChangeSelectedBlock(block, SVBlockASDU);
                    _selectedSvBlock = value;
                    OnPropertyChanged(nameof(SelectedSvBlock));
                    _updateSvBlockASDUList();
                }
                finally
                {
                    _isUpdating = false;
                }
            }
        }

        /// <summary>
        /// Converts between the stored SVBlockASDU.SliceFrequency and the slice count shown in the
        /// UI. The getter reads the stored value as a one-based index into SvFrequencyList and
        /// falls back to matching an entry's Value. Example: a stored 2 matches the entry whose
        /// Index is 1, and that entry's SliceCount is returned.
        /// </summary>
        private int SliceFrequency
        {
            get
            {
                // The Value match is tried only when no entry has Index + 1 equal to the stored
                // number.
                var lzgSvFrequency = _czgConfig.LZGConfig.SvFrequencyList.FirstOrDefault(x =>
                        x.Index + 1 == SVBlockASDU.SliceFrequency) ?? _czgConfig.LZGConfig.SvFrequencyList.FirstOrDefault(x => x.Value == SVBlockASDU.SliceFrequency);
                if (lzgSvFrequency == null)
                    throw new System.NullReferenceException(nameof(lzgSvFrequency));
                return lzgSvFrequency.SliceCount;
            }
            set
            {
                if (SVBlockASDU.SliceFrequency == value)
                    return;

                // The traffic check receives the new slice count.
                if (_czgConfig.IsCpSvVersion() &&
                        !_czgSvValidationService.ValidationTraffiсInBlockWhenSliceFrequencyChange(
                            SVBlockASDU.OwnerBlock, SVBlockASDU, value))
                {
                    Message.Error(
                        string.Format(
                            Melrevio.CZGLib.Properties.Resources.TheMaximumNetworkTrafficForBlockHasBeenExceeded,
                            SVBlockASDU.OwnerBlock.Name, Melrevio.CZGLib.CZG2.Blocks.SV.CzgFeaturesSv.MaxNetworkTrafficInBlock));
                    return;
                }

                // Maps the slice count back to a stored index: the first entry with that
                // SliceCount gives Index + 1, so an entry at Index 0 stores 1. Throws when no
                // entry has that count.
                var index = (_czgConfig.LZGConfig.SvFrequencyList.FirstOrDefault(x => x.SliceCount == value) ?? throw new System.NullReferenceException(nameof(_czgConfig.LZGConfig.SvFrequencyList))).Index + 1;
                SVBlockASDU.SliceFrequency = index;

                // The owner and child reservation ASDUs are given the same frequency index.
                if (SVBlockASDU.OwnerReservationSv != null)
                    SVBlockASDU.OwnerReservationSv.SliceFrequency = index;

                if (SVBlockASDU.ChildReservationSv != null)
                    SVBlockASDU.ChildReservationSv.SliceFrequency = index;
            }
        }

        /// <summary>
        /// Selecting a frequency writes through SliceFrequency, which may refuse the change on
        /// traffic grounds. After a refusal the field keeps the previous selection.
        /// </summary>
        public Arm4.View.Settings.System.SliceFrequencyViewModel SelectedFrequency
        {
            get => _selectedFrequency;
            set
            {
                // A null value, the current selection, or a change during another selection update
                // is ignored.
                if (value == null || ReferenceEquals(_selectedFrequency, value) ||
                        _isUpdating)
                    return;

                _isUpdating = true;
                try
                {
                    SliceFrequency = value.SliceCount;
                    // Reading SliceFrequency back converts the stored index to a slice count. A
                    // mismatch means the setter refused the change, and the notification restores
                    // the old selection in the UI.
                    if (SliceFrequency != value.SliceCount)
                    {
                        OnPropertyChanged(nameof(SelectedFrequency));
                        return;
                    }

                    _selectedFrequency = value;

                    OnPropertyChanged(nameof(SelectedFrequency));

                    // The owner's list is refreshed only after an accepted change.
                    _updateSvBlockASDUList();
                }
                finally
                {
                    _isUpdating = false;
                }
            }
        }

        /// <summary>
        /// Built on first read by UpdateSliceFrequencyItems; the setter replaces the collection and
        /// notifies.
        /// </summary>
        public ObservableCollection<Arm4.View.Settings.System.SliceFrequencyViewModel> SliceFrequencyItems
        {
            get
            {
                if (_sliceFrequencyItems == null)
                    UpdateSliceFrequencyItems();

                return _sliceFrequencyItems;
            }
            set
            {
                _sliceFrequencyItems = value;
                OnPropertyChanged(nameof(SliceFrequencyItems));
            }
        }

        public ObservableCollection<Arm4.View.Settings.System.SvBlockViewModel> AllSvBlocksVm
        {
            get => _allSvBlocksVm;
            set
            {
                _allSvBlocksVm = value;
                OnPropertyChanged(nameof(AllSvBlocksVm));
            }
        }

        /// <summary>
        /// The setter delegates to SetDataSetAndMaskAsdu and raises no notification itself;
        /// SelectedDataset calls UpdateProperties afterwards.
        /// </summary>
        public Melrevio.CZGLib.LZG2.Blocks.SV.SVDataSetType DataSetType
        {
            get => SVBlockASDU.DataSetType;
            set
            {
                if (SVBlockASDU.DataSetType == value)
                    return;

                _czgSvService.SetDataSetAndMaskAsdu(SVBlockASDU, value);
            }
        }

        /// <summary>
        /// Asks the service how many sensor outputs the new data set needs, checks that count
        /// against the signal limit for the selected block and the block's traffic limit, then
        /// applies the data set.
        /// </summary>
        public Arm4.View.Settings.System.DataSetItemViewModel SelectedDataset
        {
            get => _selectedDataSet;
            set
            {
                if (_isUpdating)
                    return;
                _isUpdating = true;

                try
                {
                    // SelectedSvBlock must already be set, since its block is read in the check
                    // below.
                    var sensorOutputCount = _czgSvService.GetSensorOutputsCountByDataSetType(value.DataSetType);

                    if (_czgConfig.IsCpSvVersion() &&
                            !_czgSvValidationService.ValidationChangeSensorOutputsCount(Owner.AllSvBlocks, SVBlockASDU,
                                SelectedSvBlock._svBlock, sensorOutputCount))
                    {
                        Message.Error(Melrevio.CZGLib.Properties.Resources.TheMaximumNumberOfSignalsHasBeenExceeded);
                        OnPropertyChanged(nameof(DataSetType));

                        return;
                    }

                    if (_czgConfig.IsCpSvVersion() &&
                            !_czgSvValidationService.ValidationTraffiсInBlockWhenSensorOutputsChanged(
                                SVBlockASDU.OwnerBlock, SVBlockASDU, sensorOutputCount))
                    {
                        Message.Error(
                            string.Format(
                                Melrevio.CZGLib.Properties.Resources.TheMaximumNetworkTrafficForBlockHasBeenExceeded,
                                SVBlockASDU.OwnerBlock.Name, Melrevio.CZGLib.CZG2.Blocks.SV.CzgFeaturesSv.MaxNetworkTrafficInBlock));
                        return;
                    }

                    DataSetType = value.DataSetType;
                    _selectedDataSet = value;
                    // Rebuilds ASDUList if the service changed SensorOutputs, then refreshes every
                    // item.
                    UpdateProperties();
                    OnPropertyChanged(nameof(SelectedDataset));
                    _updateSvBlockASDUList();
                }
                finally
                {
                    _isUpdating = false;
                }
            }
        }

        /// <summary>
        /// Built once from GetDataSet on first read, and that first read also raises a change
        /// notification.
        /// </summary>
        public ObservableCollection<Arm4.View.Settings.System.DataSetItemViewModel> DataSetItems
        {
            get
            {
                if (_dataSetItems != null)
                    return _dataSetItems;

                var items = _czgSvService.GetDataSet().Select(x =>
                    new Arm4.View.Settings.System.DataSetItemViewModel(this, x.DataSetName, x.DataSetType)).ToList();
                _dataSetItems = new ObservableCollection<Arm4.View.Settings.System.DataSetItemViewModel>(items);

                OnPropertyChanged(nameof(DataSetItems));

                return _dataSetItems;
            }
            set
            {
                _dataSetItems = value;
                OnPropertyChanged(nameof(DataSetItems));
            }
        }

        /// <summary>
        /// Edits the same SMV_ID as SVID, but checks it with ValidationId and throws the resulting
        /// ValidationException instead of showing a message.
        /// </summary>
        public string Id
        {
            get => SVBlockASDU.SVID.SMV_ID;
            set
            {
               ValidationException exception;
               if ((exception = ValidationId(value)) != null)
                  throw exception;

               SVBlockASDU.SVID.SMV_ID = value;
               OnPropertyChanged(nameof(Id));
            }
        }

        /// <summary>
        /// The getter inserts '-' after every second character and trims the trailing one:
        /// "AABBCCDDEEFF" becomes "AA-BB-CC-DD-EE-FF", and an odd-length "ABC" becomes "AB-C".
        /// </summary>
        public string Mac
        {
            get
            {
                var tmp = SVBlockASDU.SVID.MAC_Address;
                var sb = new System.Text.StringBuilder();
                for (var i = 0; i < tmp.Length; i++)
                {
                    sb.Append(tmp[i]);
                    if ((i + 1) % 2 == 0)
                        sb.Append('-');
                }

                return sb.ToString().Trim('-');
            }
            set
            {
                // Dashes are stripped before comparing and verifying, so the model keeps the
                // address without separators.
                var newMacAddress = value.Replace("-", string.Empty);
                if (SVBlockASDU.SVID.MAC_Address == newMacAddress)
                    return;

                if (!SVBlockASDU.VerifyAsduMac(newMacAddress, out string errorMessage, Owner.AllSvBlocks))
                {
                    Message.Error(errorMessage);
                    return;
                }

                SVBlockASDU.SVID.MAC_Address = newMacAddress;
                OnPropertyChanged(nameof(Mac));
            }
        }

        /// <summary>
        /// After verification, the decimal id is derived from the hex text, e.g. "4000" gives
        /// 16384, and both properties are announced.
        /// </summary>
        public string AppIdHex
        {
            get => SVBlockASDU.AppIdHex;

            set
            {
                if (SVBlockASDU.AppIdHex == value)
                    return;

                if (!SVBlockASDU.VerifyAsduAppHex(value, out var errorMessage, Owner.AllSvBlocks))
                {
                    Message.Error(errorMessage);
                    return;
                }

                SVBlockASDU.AppIdHex = value;
                SVBlockASDU.AppIdDec = System.Convert.ToInt32(value, 16);
                OnPropertyChanged(nameof(AppIdHex));
                OnPropertyChanged(nameof(AppIdDec));
            }
        }

        /// <summary>
        /// After verification, the hex text is derived with "X4", which pads to at least four
        /// uppercase digits, e.g. 255 gives "00FF".
        /// </summary>
        public int AppIdDec
        {
            get => SVBlockASDU.AppIdDec;

            set
            {
                if (SVBlockASDU.AppIdDec == value)
                    return;

                if (!SVBlockASDU.VerifyAsduAppDec(value, out var errorMessage, Owner.AllSvBlocks))
                {
                    Message.Error(errorMessage);
                    return;
                }

                SVBlockASDU.AppIdDec = value;
                SVBlockASDU.AppIdHex = value.ToString("X4");
                OnPropertyChanged(nameof(AppIdDec));
                OnPropertyChanged(nameof(AppIdHex));
            }
        }

        public string ControlBlockName
        {
            get => SVBlockASDU.ControlBlock;

            set
            {
                if (SVBlockASDU.ControlBlock == value)
                    return;

                SVBlockASDU.ControlBlock = value;
                OnPropertyChanged(nameof(ControlBlockName));
            }
        }

        /// <summary>
        /// Edits SVID.SMV_ID through VerifyAsduSvId, which also receives all blocks; a refusal is
        /// shown as a message.
        /// </summary>
        public string SVID
        {
            get => SVBlockASDU.SVID?.SMV_ID;

            set
            {
                if (SVBlockASDU.SVID.SMV_ID == value)
                    return;

                if (!SVBlockASDU.VerifyAsduSvId(value, out var errorMessage, Owner.AllSvBlocks))
                {
                    Message.Error(errorMessage);
                    return;
                }

                SVBlockASDU.SVID.SMV_ID = value;
                OnPropertyChanged(nameof(SVID));
            }
        }

        /// <summary>
        /// Changes are ignored while VLAN is disabled, and a refused id is only reported.
        /// </summary>
        public int IdVlan
        {
            get => SVBlockASDU.IdVlan;
            set
            {
                if (SVBlockASDU.IdVlan == value ||
                        !SVBlockASDU.EnableVlan)
                    return;

                if (!SVBlockASDU.VerifyAsduIdVlan(value, out var errorMessage))
                {
                    Message.Error(errorMessage);
                    return;
                }

                SVBlockASDU.IdVlan = value;
                OnPropertyChanged(nameof(IdVlan));
            }
        }

        /// <summary>
        /// Toggling resets IdVlan to one of two feature defaults, written straight to the model
        /// without VerifyAsduIdVlan, then refreshes the owner's list.
        /// </summary>
        public bool EnableVlan
        {
            get => SVBlockASDU.EnableVlan;
            set
            {
                if (SVBlockASDU.EnableVlan == value)
                    return;

                SVBlockASDU.EnableVlan = value;
                SVBlockASDU.IdVlan = value ? Melrevio.CZGLib.CZG2.Blocks.SV.CzgFeaturesSv.DefaultIdVlanEnable : Melrevio.CZGLib.CZG2.Blocks.SV.CzgFeaturesSv.DefaultIdValnDisabled;

                OnPropertyChanged(nameof(EnableVlan));
                OnPropertyChanged(nameof(IdVlan));
                _updateSvBlockASDUList();
            }
        }

        public uint SVConfigVersion
        {
            get => SVBlockASDU.SVConfigVersion;

            set
            {
                if (SVBlockASDU.SVConfigVersion == value)
                    return;

                SVBlockASDU.SVConfigVersion = value;
                OnPropertyChanged(nameof(SVConfigVersion));
            }
        }

        /// <summary>
        /// The getter and the equality test format with the current culture; an accepted string is
        /// parsed with uint.Parse and goes through SVConfigVersion, which raises the notification.
        /// </summary>
        public string SVConfigVersionString
        {
            get => SVConfigVersion.ToString(System.Globalization.CultureInfo.CurrentCulture);

            set
            {
                if (SVConfigVersion.ToString(System.Globalization.CultureInfo.CurrentCulture) == value)
                    return;

                if (!SVBlockASDU.VerifyAsduConfigVersion(value, out var errorMessage))
                {
                    Message.Error(errorMessage);
                    return;
                }

                SVConfigVersion = uint.Parse(value);
            }
        }

        /// <summary>
        /// The traffic check runs only when reservation is turned on. Whatever ReservationAddSv
        /// returns, the notifications, Owner.DeleteSelectedItem, UpdateProperties and the list
        /// refresh all follow.
        /// </summary>
        public bool ReservationSV
        {
            get => SVBlockASDU.IsReservationSV;

            set
            {
                if (SVBlockASDU.IsReservationSV == value)
                    return;

                if (_czgConfig.IsCpSvVersion() && value &&
                        !_czgSvValidationService.ValidationTraffiсInBlockWhenBlockChangedAndReservationSv(SVBlockASDU.OwnerBlock,
                            SVBlockASDU, SVBlockASDU.SliceFrequency))
                {
                    Message.Error(
                        string.Format(
                            Melrevio.CZGLib.Properties.Resources.TheMaximumNetworkTrafficForBlockHasBeenExceeded,
                            SVBlockASDU.OwnerBlock.Name, Melrevio.CZGLib.CZG2.Blocks.SV.CzgFeaturesSv.MaxNetworkTrafficInBlock));
                    return;
                }

                if (_czgSvService.ReservationAddSv(value, SVBlockASDU, Owner.AllSvBlocks))
                    __allValidationSv();

                OnPropertyChanged(nameof(DelayReturnToMainStream));
                OnPropertyChanged(nameof(ReservationSV));
                OnPropertyChanged(nameof(Title));
                Owner.DeleteSelectedItem();
                UpdateProperties();
                _updateSvBlockASDUList();
            }
        }

        /// <summary>
        /// An accepted delay is copied to the owner and child reservation ASDUs; this setter raises
        /// no change notification.
        /// </summary>
        public int DelayReturnToMainStream
        {
            get => SVBlockASDU.DelayReturnToMainStream;
            set
            {
                if (SVBlockASDU.DelayReturnToMainStream == value)
                    return;

                if (!SVBlockASDU.VerifyAsduDelayReturnToMainStream(value, out var errorMessage))
                {
                    Message.Error(errorMessage);
                    return;
                }

                SVBlockASDU.DelayReturnToMainStream = value;
                if (SVBlockASDU.OwnerReservationSv != null)
                    SVBlockASDU.OwnerReservationSv.DelayReturnToMainStream = value;
                if (SVBlockASDU.ChildReservationSv != null)
                    SVBlockASDU.ChildReservationSv.DelayReturnToMainStream = value;
            }
        }

/// <summary>
/// The parameter has the same name as the field. The main ASDU is added to the new block before it
/// is removed from OwnerBlock, which still names the old block until the last lines. Each
/// reservation partner is moved the same way, and its OwnerBlock and every output's Sensor are set
/// to the new block.
/// </summary>
private void ChangeSelectedBlock(Melrevio.CZGLib.CZG2.Blocks.SV.CzgSvBlock block,
            Melrevio.CZGLib.CZG2.Blocks.SV.CzgSvBlockASDU SVBlockASDU)
        {
            block.AddASDU(SVBlockASDU);
            SVBlockASDU.OwnerBlock.RemoveASDU(SVBlockASDU);

            if (SVBlockASDU.OwnerReservationSv != null)
            {
                block.AddASDU(SVBlockASDU.OwnerReservationSv);
                SVBlockASDU.OwnerReservationSv.OwnerBlock.RemoveASDU(SVBlockASDU.OwnerReservationSv);
                SVBlockASDU.OwnerReservationSv.OwnerBlock = block;
                SVBlockASDU.OwnerReservationSv.SensorOutputs.ForEach(x => x.Sensor = block);
            }

            if (SVBlockASDU.ChildReservationSv != null)
            {
                block.AddASDU(SVBlockASDU.ChildReservationSv);
                SVBlockASDU.ChildReservationSv.OwnerBlock.RemoveASDU(SVBlockASDU.ChildReservationSv);
                SVBlockASDU.ChildReservationSv.OwnerBlock = block;
                SVBlockASDU.ChildReservationSv.SensorOutputs.ForEach(x => x.Sensor = block);
            }

            // Set last because RemoveASDU above depends on OwnerBlock still being the old block.
            SVBlockASDU.OwnerBlock = block;
            SVBlockASDU.SensorOutputs.ForEach(x => x.Sensor = block);
        }

        /// <summary>
        /// A null result from GetSliceFrequency gives an empty collection; each item holds only a
        /// slice count.
        /// </summary>
        private void UpdateSliceFrequencyItems()
        {
            _sliceFrequencyItems =
                    new ObservableCollection<Arm4.View.Settings.System.SliceFrequencyViewModel>(
                        _czgSvService.GetSliceFrequency()?.Select(i => new Arm4.View.Settings.System.SliceFrequencyViewModel(this, i.SliceCount))
                        ?? new ObservableCollection<Arm4.View.Settings.System.SliceFrequencyViewModel>());
            OnPropertyChanged(nameof(SliceFrequencyItems));
        }
        
        /// <summary>
        /// Checks run in order and the first failure is returned, or null when all pass: not blank,
        /// not used by another item's Id, at most 30 characters, and only ASCII letters, digits and
        /// underscore. Example: "ab-1" passes the first three checks and fails on the dash.
        /// </summary>
        private ValidationException ValidationId(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return new ValidationException(Cfg.Properties.Resources.SvIdMustNotBeEmpty);
            if (Owner.SVBlocksItems.Any(a => a.SVBlockASDU != SVBlockASDU && a.Id == value))
                return new ValidationException(Cfg.Properties.Resources.SvIdMustBeUnique);
            if (value.Length > 30)
                return new ValidationException(
                   string.Format(Cfg.Properties.Resources.SvIdCharMaxCount0, 30));
            if (!System.Text.RegularExpressions.Regex.IsMatch(value, @"^[a-zA-Z0-9_]*$"))
                return new ValidationException(Cfg.Properties.Resources.SvIdMustContainOnlyCharAndNumbers);
            
            return null;
        }

        /// <summary>
        /// Reads Error, which always returns null.
        /// </summary>
        public void ValidationCheck()
        {
           var isValid = Error;
        }

        /// <summary>
        /// For "Mac", "AppIdDec", "AppIdHex" and "SVID", reports the same message when another ASDU
        /// in any block has the same value. Only ASDUs with no OwnerReservationSv, marked
        /// IsReservationSV, or having a ChildReservationSv are compared. Any other column name gets
        /// an empty string.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                var error = string.Empty;
                switch (columnName)
                {
                case "Mac":
                    if (Owner.AllSvBlocks.Any(x => x.ASDUs.Any(y => (y.OwnerReservationSv == null || y.IsReservationSV || y.ChildReservationSv != null)
                                                                    && y.SVID?.MAC_Address == SVBlockASDU?.SVID?.MAC_Address && y != SVBlockASDU)))
                        error = Melrevio.CZGLib.Properties.Resources.ValidationMacOrAppIdOrSvId;
                    break;
                case "AppIdDec":
                    if (Owner.AllSvBlocks.Any(x => x.ASDUs.Any(y => (y.OwnerReservationSv == null || y.IsReservationSV || y.ChildReservationSv != null)
                                                                    && y.AppIdDec == SVBlockASDU.AppIdDec && y != SVBlockASDU)))
                        error = Melrevio.CZGLib.Properties.Resources.ValidationMacOrAppIdOrSvId;
                    break;
                case "AppIdHex":
                    if (Owner.AllSvBlocks.Any(x => x.ASDUs.Any(y => (y.OwnerReservationSv == null || y.IsReservationSV || y.ChildReservationSv != null)
                                                                    && y.AppIdHex == SVBlockASDU.AppIdHex && y != SVBlockASDU)))
                        error = Melrevio.CZGLib.Properties.Resources.ValidationMacOrAppIdOrSvId;
                    break;
                case "SVID":
                    if (Owner.AllSvBlocks.Any(x => x.ASDUs.Any(y => (y.OwnerReservationSv == null || y.IsReservationSV || y.ChildReservationSv != null)
                                                                    && y.SVID?.SMV_ID == SVBlockASDU?.SVID?.SMV_ID && y != SVBlockASDU)))
                        error = Melrevio.CZGLib.Properties.Resources.ValidationMacOrAppIdOrSvId;
                    break;
                }

                return error;
            }
        }

        /// <summary>
        /// Always null, so only the per-column indexer reports errors.
        /// </summary>
        public string Error => null;
    }
}
