/*
 * Presents one incoming GOOSE packet as an editable table of data entries, plus a matrix that
 * links those entries to circuit or analog-input columns taken from the owning view model's shared
 * column manager. The constructor wraps each model entry in a row view model and, when the
 * configuration supports it, puts the packet's validity row at the top. It also wires parameter
 * view models for the header fields, whose setters check APP ID clashes among packets sharing a
 * MAC address and check the estimated APDU size before storing. Row insertions and removals (Add,
 * Delete, paste, replace) change Packet.DataEntries and DataCollection together so the two stay
 * aligned. Matrix clicks go through Click, which picks one of two linking schemes by Is300, then
 * refreshes column state and rebuilds Cells. Update points the shared column manager at this
 * instance before rebuilding, so it must run when this packet becomes the current one.
 */
using Cfg.Properties;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Arm4.ViewModel;

using Syrotec.AltFXtension;

using Telerik.Windows.Data;

namespace Arm4.View
{
    internal class Iec61850InGoosePacketViewModel : Iec61850GoosePacketViewModel
    {
        /// <summary>
        /// True when the configuration version is at least 5.0.0.0. It is fixed in the constructor
        /// and selects the linking scheme: entries become a circuit's Source here, instead of
        /// filling the entry's Block/BitIndex pair.
        /// </summary>
        public bool Is300 { get; private set; }
        /// <summary>
        /// Owning view model; it supplies the shared column manager and the default-value column
        /// settings that every packet of the owner reads and writes.
        /// </summary>
        public Iec61850InGooseViewModel Iec61850InGooseVM;

        /// <summary>
        /// Single focused row; HasSelectedItem and DeleteEnabled are derived from it.
        /// </summary>
        private Iec61850InGoosePacketEntryViewModel _selectedItem;

        /// <summary>
        /// Multi-row selection used by Delete, paste, replace and the selected-rows type menu; it
        /// is created lazily by the SelectedItems getter.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<Iec61850InGoosePacketEntryViewModel>
            _selectedItems;

        private bool _selBoxVisible;

        private IEnumerable<EnumMemberViewModel> _dataTypes;

        /// <summary>
        /// Shared with the owner, so whichever packet last ran Update decides what the columns
        /// show.
        /// </summary>
        public ColumnsInGoosePacketViewModel ColumnManager => this.Iec61850InGooseVM.ColumnManager;
        public Melrevio.CZGLib.CZG2.Iec61850.InGoosePacketSettings Packet { get; private set; }

        /// <summary>
        /// Optional list used only for naming; when it is null the packet's own Index is used
        /// instead.
        /// </summary>
        public List<Melrevio.CZGLib.CZG2.Iec61850.InGoosePacketSettings> PacketSettingsList { get; }
        #region View

        public override string Name
        {
            // The name is 1-based. With a list, the position in that list wins; if the packet is
            // not in it, IndexOf gives -1 and the name becomes "GOOSE_IN_0".
            get => this.PacketSettingsList == null
                       ? "GOOSE_IN_" + (this.Packet.Index + 1)
                       : "GOOSE_IN_" + (this.PacketSettingsList.IndexOf(this.Packet) + 1);
        }

        /// <summary>
        /// Row view models in display order. A validity row may sit at position 0 without a
        /// matching position in Packet.DataEntries, so view indices can be one ahead of model
        /// indices.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Iec61850InGoosePacketEntryViewModel> DataCollection
        {
            get;

            private set;
        }

        public Iec61850InGoosePacketEntryViewModel SelectedItem
        {
            get => this._selectedItem;
            // The derived HasSelectedItem and DeleteEnabled are re-raised so that bound buttons
            // re-evaluate along with the selection.
            set
            {
                this._selectedItem = value;
                this.OnPropertyChanged(() => SelectedItem);
                this.OnPropertyChanged(() => HasSelectedItem);
                this.OnPropertyChanged(() => DeleteEnabled);
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<Iec61850InGoosePacketEntryViewModel> SelectedItems
        {
            get
            {
                return this._selectedItems
                       ?? (this._selectedItems = new System.Collections.ObjectModel
                                                     .ObservableCollection<Iec61850InGoosePacketEntryViewModel>());
            }
        }

        public bool HasSelectedItem => this.SelectedItem != null;

        /// <summary>
        /// Each row is 20 units tall plus one for the border; for example, 5 rows give 5 * 20 + 1 =
        /// 101.
        /// </summary>
        public double RowsHeight => this.DataCollection.Count * 20 + 1;

        /// <summary>
        /// Tri-state header checkbox: true when every row is selected, false when none is, and null
        /// when the rows are mixed. An empty collection reads as true, because All over no items is
        /// true.
        /// </summary>
        public bool? Selected
        {
            get => DataCollection.All(d => d.Selected)
                       ? true
                       : DataCollection.All(d => !d.Selected) ? false : (bool?)null;
            // Setting null or false clears every row; only true selects them all.
            set
            {
                foreach (var item in DataCollection)
                {
                    item.Selected = value == true;
                }

                NotifySelectedChanged();
            }
        }

        /// <summary>
        /// Lets the header checkbox show the indeterminate state only while the rows are mixed.
        /// </summary>
        public bool IsThreeState => !Selected.HasValue;

        public Thickness SelBoxMargin { get; set; }

        public Thickness SelColMargin { get; set; }

        public Thickness SelRowMargin { get; set; }

        public bool SelBoxVisible
        {
            get => this._selBoxVisible;
            set
            {
                this._selBoxVisible = value;
                this.OnPropertyChanged("SelBoxVisible");
            }
        }

        #endregion

        /// <summary>
        /// Type choices offered in menus, computed once per instance and then reused. SignalList
        /// and Validity are never offered, because those types are not picked by the user.
        /// </summary>
        public IEnumerable<EnumMemberViewModel> DataTypes
        {
            get
            {
                if (this._dataTypes != null)
                    return this._dataTypes;

                var dataTypes = EnumDataSource.FromType<InGoosePacketDataEntryType>()
                                    .Where(x => (InGoosePacketDataEntryType)x.Value != InGoosePacketDataEntryType.SignalList
                                                && (InGoosePacketDataEntryType)x.Value != InGoosePacketDataEntryType.Validity).ToList();

                // Without a loaded configuration, timestamp and quality stay in the list.
                if (MainViewModel.T200Static.Config != null)
                {
                    // Timestamp entries are dropped for configurations older than 4.5.0.2.
                    if (MainViewModel.T200Static.Config.CzgVersion < (CZGVersion)"4.5.0.2")
                        dataTypes.RemoveAll(x => (InGoosePacketDataEntryType)x.Value == InGoosePacketDataEntryType.timestamp);
                    if (!(MainViewModel.T200Static.Cfg7109And8002)) dataTypes.RemoveAll(x => (InGoosePacketDataEntryType)x.Value == InGoosePacketDataEntryType.quality);
                }

                this._dataTypes = dataTypes;
                return this._dataTypes;
            }
        }

        /// <summary>
        /// Created only in the constructor's Cfg07 branch. Without it, the getters below report 0,
        /// false and null.
        /// </summary>
        private ParameterComboBoxViewModel<int> _noDataBehaviour;
        public bool NoDataBehaviourChanged => this._noDataBehaviour?.IsChanged[0] ?? false;

        /// <summary>
        /// The setter needs the parameter view model to exist, so it is only meaningful for Cfg07
        /// configurations.
        /// </summary>
        public int NoDataBehaviour
        {
            get => (int) (this._noDataBehaviour?.GetValue(0) ?? 0);
            set
            {
                this._noDataBehaviour.SetValue(0, value);
                OnPropertyChanged("NoDataBehaviour");
                OnPropertyChanged("NoDataBehaviourChanged");
            }
        }
        public IEnumerable NoDataBehaviourItems => this._noDataBehaviour?.Values;

        #region OverloadEditor

        /// <summary>
        /// The hex text view of the APP ID; it shares the underlying value with ApplicationIdDec,
        /// so both names are re-raised on change.
        /// </summary>
        public override string ApplicationId
        {
            get => this._applicationId.GetValue(0).ToString();
            set
            {
                // The text is parsed as hexadecimal, so "1A" yields 26. Input that is not hex is
                // rejected with a ValidationException, which the binding shows as a validation
                // error.
                if (!int.TryParse(value, System.Globalization.NumberStyles.HexNumber,
                                  System.Globalization.CultureInfo.CurrentCulture, out var result))
                    throw new System.ComponentModel.DataAnnotations.ValidationException(
                        Resources.TheValueIsNotAHexNumber);
                // Range check in hex mode; a non-null result is the allowed-range text used in the
                // error message.
                var valStr = this.Packet.ValidatingRangeApplicationId(result, true);
                if (valStr != null)
                    throw new System.ComponentModel.DataAnnotations.ValidationException(string.Format(
                        Resources.ValueNotInRange0, valStr));
                var packetSettings = MainViewModel.T200Static.Config.Iec61850Settings.InGooseSettings.PacketSettings;
                // A clash only counts against other packets with the same multicast MAC (compared
                // case-insensitively). On a clash the value is replaced instead of rejected: the
                // code searches downward from result to 1 for a number no packet of any MAC uses.
                // For example, if 16, 15 and 14 are taken, 16 becomes 13, stored as "D". If every
                // number down to 1 is taken, FirstOrDefault yields 0, giving "0".
                if (result.In(packetSettings
                                  .Where(x => x != this.Packet && x.MulticastMacAddress
                                                   .Equals(this.Packet.MulticastMacAddress,
                                                           StringComparison.OrdinalIgnoreCase))
                                  .Select(x => x.ApplicationId)))
                    value = Enumerable.Range(1, result).Reverse()
                                      .FirstOrDefault(x => packetSettings.All(p => p.ApplicationId != x))
                                      .ToString("X");

                this._applicationId.SetValue(0, value);
                OnPropertyChanged("ApplicationId");
                OnPropertyChanged("ApplicationIdDec");
                OnPropertyChanged("ApplicationIdChanged");
            }
        }

        /// <summary>
        /// Decimal view of the same APP ID as the hex property.
        /// </summary>
        public override string ApplicationIdDec
        {
            get => this._applicationIdDec.GetValue(0).ToString();
            set
            {
                if (!int.TryParse(value, out var result))
                    throw new System.ComponentModel.DataAnnotations.ValidationException(
                        Resources.TheValueIsNotADecNumber);
                var  valStr = this.Packet.ValidatingRangeApplicationId(result, false);
                if (valStr != null)
                    throw new System.ComponentModel.DataAnnotations.ValidationException(string.Format(
                        Resources.ValueNotInRange0, valStr));
                // Same clash rule as the hex setter, but here a clash restores the packet's
                // current APP ID instead of searching for a free one.
                if (result.In(MainViewModel.T200Static.Config.Iec61850Settings.InGooseSettings.PacketSettings
                                  .Where(x => x != this.Packet && x.MulticastMacAddress
                                                   .Equals(this.Packet.MulticastMacAddress,
                                                           StringComparison.OrdinalIgnoreCase))
                                  .Select(x => x.ApplicationId)))
                    value = this.Packet.ApplicationId.ToString();
                this._applicationIdDec.SetValue(0, value);
                OnPropertyChanged("ApplicationIdDec");
                OnPropertyChanged("ApplicationId");
                OnPropertyChanged("ApplicationIdChanged");
            }
        }

        /// <summary>
        /// When the encoding mode is toggled, the packet must contain no entry of type none and
        /// still fit the maximum APDU size.
        /// </summary>
        public override bool FixedEncoding
        {
            get => (bool) (this._fixedEncoding?.GetValue(0) ?? false);
            set
            {
               
                // Entries of type none are incompatible with fixed encoding, so switching it on is
                // refused while any row still has that type.
                if (value && this.DataCollection.Any(d => d.Type == InGoosePacketDataEntryType.none))
                {
                    Message.Error(Cfg.Properties.Resources.NotNoneType);
                    // Re-raising the property without storing makes the bound checkbox re-read the
                    // unchanged value and revert.
                    OnPropertyChanged("FixedEncoding");
                    return;
                }
                
                var sizeGooseInOutMsg = MainViewModel.T200Static.Config.LZGConfig.SizeGooseInOutMsg;
                // The size limit applies only when the limits configuration defines a GOOSE size
                // section. The packet size is recomputed as if the new encoding were already set.
                if (sizeGooseInOutMsg.ExistsGooseSizeSection
                    && this.Packet.GetSizeInGooseWithParams(newFixedEncoding: value)
                    > sizeGooseInOutMsg.MaxGooseApduSizeOutMsg)
                {
                    Message.Error(Cfg.Properties.Resources.ExceededMaximumSizeOfInGooseMessage);
                    OnPropertyChanged("FixedEncoding");
                    return;
                }
               
                this._fixedEncoding.SetValue(0, value);
                OnPropertyChanged("FixedEncoding");
                OnPropertyChanged("FixedEncodingChanged");
                // The packet changed, so the Add button state is re-read.
                UpdateAddEnabled();
            }
        }

        public override string ControlBlockName
        {
            get => this._controlBlockName.GetValue(0).ToString();
            set
            {
                // Null is ignored, so clearing the binding source leaves the stored name
                // unchanged.
                if(value is null)
                    return;

                var sizeGooseInOutMsg = MainViewModel.T200Static.Config.LZGConfig.SizeGooseInOutMsg;
                // The packet size is estimated with the new name length; the new name is refused
                // if it would push the packet past the maximum APDU size.
                if (sizeGooseInOutMsg.ExistsGooseSizeSection
                    && this.Packet.GetSizeInGooseWithParams(newControlBlockNameLen: value.Length)
                    > sizeGooseInOutMsg.MaxGooseApduSizeOutMsg)
                {
                    Message.Error(Cfg.Properties.Resources.ExceededMaximumSizeOfInGooseMessage);
                    OnPropertyChanged("FixedEncoding");
                    return;
                }

                this._controlBlockName.SetValue(0, value);
                OnPropertyChanged("ControlBlockName");
                OnPropertyChanged("ControlBlockNameChanged");
                UpdateAddEnabled();
            }
        }

        public override string DataSetName
        {
            get => this._dataSetName.GetValue(0).ToString();
            set
            {
                // Null is ignored, leaving the stored data set name unchanged.
                if(value is null)
                    return;

                var sizeGooseInOutMsg = MainViewModel.T200Static.Config.LZGConfig.SizeGooseInOutMsg;
                // The packet size is estimated with the new data set name length and checked
                // against the same APDU limit as the other header fields.
                if (sizeGooseInOutMsg.ExistsGooseSizeSection
                    && this.Packet.GetSizeInGooseWithParams(newDataSetNameLen: value.Length)
                    > sizeGooseInOutMsg.MaxGooseApduSizeOutMsg)
                {
                    Message.Error(Cfg.Properties.Resources.ExceededMaximumSizeOfInGooseMessage);
                    OnPropertyChanged("FixedEncoding");
                    return;
                }

                this._dataSetName.SetValue(0, value);
                OnPropertyChanged("DataSetName");
                OnPropertyChanged("DataSetNameChanged");
                UpdateAddEnabled();
            }
        }

        public override string GooseId
        {
            get => this._gooseId?.GetValue(0).ToString();
            set
            {
                // Null is ignored, leaving the stored GOOSE ID unchanged.
                if(value is null)
                    return;

                var sizeGooseInOutMsg = MainViewModel.T200Static.Config.LZGConfig.SizeGooseInOutMsg;
                // The packet size is estimated with the new GOOSE ID length; the ID is refused
                // when the total would exceed the maximum APDU size.
                if (sizeGooseInOutMsg.ExistsGooseSizeSection
                    && this.Packet.GetSizeInGooseWithParams(newGooseIdLen: value.Length)
                    > sizeGooseInOutMsg.MaxGooseApduSizeOutMsg)
                {
                    Message.Error(Cfg.Properties.Resources.ExceededMaximumSizeOfInGooseMessage);
                    OnPropertyChanged("FixedEncoding");
                    return;
                }

                this._gooseId.SetValue(0, value);
                OnPropertyChanged("GooseId");
                OnPropertyChanged("GooseIdChanged");
                UpdateAddEnabled();
            }
        }

        #endregion

        /// <summary>
        /// Non-empty matrix cells as (row, column, bit text) triples, rebuilt from scratch by
        /// UpdateCells.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<MatrixCellViewModel> Cells { get; private set; } =
            new System.Collections.ObjectModel.ObservableCollection<MatrixCellViewModel>();

        /// <summary>
        /// With importGoose set, no validity row is added; otherwise a validity row is added only
        /// when none of the entries already is one.
        /// </summary>
        public Iec61850InGoosePacketViewModel(Iec61850InGooseViewModel iec61850InGooseVm,
                                              Melrevio.CZGLib.CZG2.Iec61850.InGoosePacketSettings packet,
                                              List<Melrevio.CZGLib.CZG2.Iec61850.InGoosePacketSettings> packetSettingsList =
                                                  null, bool importGoose = false)
            : base(packet)
        {
            this.Iec61850InGooseVM = iec61850InGooseVm;
            CzgConfig2 config = MainViewModel.T200Static.Config;
            this.Is300 = config.CzgVersion >= "5.0.0.0";
            this.Packet = packet;
            this.PacketSettingsList = packetSettingsList;
            // One row view model per model entry, in the same order, so positions match
            // Packet.DataEntries until a validity row is inserted at the top.
            this.DataCollection =
                new System.Collections.ObjectModel.ObservableCollection<Iec61850InGoosePacketEntryViewModel>(packet
                                                                                                               .DataEntries
                                                                                                               .Select(e
                                                                                                                           =>
                                                                                                                           new
                                                                                                                               Iec61850InGoosePacketEntryViewModel(this,
                                                                                                                                    e)));
            // Inserting at 0 keeps the validity row first, and the IsValidity check prevents a
            // second one.
            if (config.InGooseValiditySupported()
                && this.DataCollection.All(x => !x.Entry.IsValidity) && !importGoose)
                this.DataCollection.Insert(0, new Iec61850InGoosePacketEntryViewModel(this, packet.ValiditySignal));
            this.UpdateNotAllowedBindingRows();
            // The configuration revision may range from 0 up to the maximum given by the limits
            // configuration.
            this._gooseConfigurationVersion = new ParameterRangeViewModel<int>(packet.GooseConfigurationVersion_Param, 0,
                                                                              config.LZGConfig.LimitsList
                                                                                    .Iec61850GooseInParams5.Max, null, string.Format(Resources.GooseConfigverion0, "ConfRev"));

            // Before a new MAC address is applied, it is refused if another packet already on that
            // MAC uses this packet's APP ID, since the APP ID must be unique per MAC. A null value
            // skips the check.
            this._macAddress.BeforeChange += val =>
                                            {
                                                if (val != null && this.Packet.ApplicationId.In(config.Iec61850Settings
                                                      .InGooseSettings.PacketSettings.Where(x
                                                                                                => x != this.Packet
                                                                                                   && x
                                                                                                      .MulticastMacAddress
                                                                                                      .Equals(val,
                                                     StringComparison.OrdinalIgnoreCase)).Select(x => x.ApplicationId)))
                                                    throw new System.ComponentModel.DataAnnotations.ValidationException(
                                                                                                                        Resources
                                                                                                                           .IdentifiersOfGooseInboxApplicationWithSameMacAddressUniqueValues);
                                            };

            // The no-data behaviour choices exist only for Cfg07 configurations; they come from a
            // limits enum whose values are converted to int for the combo box.
            if (MainViewModel.T200Static.Cfg07)
            {
                var list = 
                    ((LzgLimitEnumWithValue)config.LZGConfig.LimitsList["IEC61850_GOOSE_IN_Params_7"])
                              .Values.Select(ds => new
                                                   {
                                                       Name = ds.Name,
                                                       Value = Convert.ToInt32(ds.Value)
                                                   });

                this._noDataBehaviour = new ParameterComboBoxViewModel<int>(packet.NoDataBehaviour_Param, list, null,
                                                                           Resources.NoDataBehaviourName);
            }
        }

        /// <summary>
        /// Runs the base checks first, then the name rules of the GOOSE-in limits; whether
        /// non-Latin letters and digits are allowed comes from those limits.
        /// </summary>
        protected override void ValidationGooseId(string val)
        {
            base.ValidationGooseId(val);
            var cfg = MainViewModel.T200Static.Config;
            if (!Iec61850Helper.IsValidName(val, cfg.LZGConfig.LimitsList.Iec61850GooseInParams4.AllowUseRusChars,
                                            cfg.LZGConfig.LimitsList.Iec61850GooseInParams4.AllowUseDigits,
                                            null, out string err))
                throw new System.ComponentModel.DataAnnotations.ValidationException(err);
        }

        #region Data Update

        /// <summary>
        /// CurrentInGoose must be set first, because the following column manager calls and
        /// UpdateCells read state relative to the current packet.
        /// </summary>
        public override void Update()
        {
            this.ColumnManager.CurrentInGoose = this;
            this.ColumnManager.UpdateIsBusy();
            this.ColumnManager.ResetShowCircuits();
            this.ColumnManager.UpdateShowColumn(ColumnManager.StartShowColumnCount);
            this.ColumnManager.UpdateProperties();
            this.UpdateCells();
        }

        /// <summary>
        /// Rebuilds every matrix cell from the current links. The Is300 scheme walks the columns
        /// and finds the row whose entry is each circuit's GOOSE source. The older scheme asks
        /// every column about every row and keeps the non-null answers.
        /// </summary>
        public void UpdateCells()
        {
            this.Cells.Clear();
            if (this.Is300)
            {
                for (int i = 0; i < this.ColumnManager.Count; i++)
                {
                    var signalSource = this.ColumnManager[i].Circuit.Source;
                    // Columns with no source, or with a source that is not a GOOSE-in entry, have
                    // no cell in this packet.
                    if (signalSource == null || signalSource.SourceType != SignalSourceType.Iec61850Goose)
                        continue;
                    for (int j = 0; j < this.DataCollection.Count; j++)
                        if (this.DataCollection[j].Entry == signalSource)
                        {
                            string bitFieldValue = this.ColumnManager[i]
                                                       .GetBitValue(this.DataCollection[j].Entry);
                            this.Cells.Add(new MatrixCellViewModel(j, i, bitFieldValue));
                        }
                }
            }
            else
            {
                for (int i = 0; i < this.DataCollection.Count; i++)
                {
                    for (int j = 0; j < this.ColumnManager.Count; j++)
                    {
                        string bitFieldValue = this.ColumnManager[j]
                                                    .GetBitValue(this.DataCollection[i].Entry);
                        // A null bit text means the column is not linked to this row, so no cell
                        // is drawn.
                        if (bitFieldValue != null)
                            this.Cells.Add(new MatrixCellViewModel(i, j, bitFieldValue));
                    }
                }
            }

        }

        /// <summary>
        /// Lets every row recompute its displayed values after rows are inserted or removed.
        /// </summary>
        public void UpdateIndexs()
        {
            foreach (var item in DataCollection)
            {
                item.Update();
            }
        }

        public void UpdateName()
        {
            OnPropertyChanged("Name");
        }

        public void UpdateNotAllowedBindingRows()
        {
            OnPropertyChanged("NotAllowedBindingRows");
        }

        /// <summary>
        /// Appends count new entries of the given type to both the packet and the table, so the two
        /// lists stay aligned. New entries start with IsAddedToSl false. Nothing happens when
        /// CanAdd is false; a count of 0 adds no rows but still raises the notifications.
        /// </summary>
        public void Add(InGoosePacketDataEntryType dataType, int count)
        {
            if (CanAdd())
            {
                for (int i = 0; i < count; i++)
                {
                    Melrevio.CZGLib.CZG2.Iec61850.InGoosePacketDataEntry packetEntry =
                        new Melrevio.CZGLib.CZG2.Iec61850.InGoosePacketDataEntry(
                             Packet)
                        {
                            DataType = dataType, IsAddedToSl = false
                        };
                    this.Packet.DataEntries.Add(packetEntry);
                    this.DataCollection.Add(new Iec61850InGoosePacketEntryViewModel(this, packetEntry));
                }

                OnPropertyChanged("RowsHeight");
                OnPropertyChanged("AddEnabled");
                this.UpdateNotAllowedBindingRows();
                // Marks the configuration as modified after rows have been added.
                MainViewModel.Instance.NotifyConfigChanged();
            }
        }

        /// <summary>
        /// Requires both the packet's own capacity rule and a current user.
        /// </summary>
        public bool CanAdd()
        {
            return this.Packet.CanAddDataEntries() && MainViewModel.Instance.HasUser;
        }

        public bool AddEnabled => CanAdd() && IsMenuEnabled;

        public bool DeleteEnabled => HasSelectedItem && MainViewModel.Instance.HasUser;

        public void UpdateAddEnabled()
        {
            OnPropertyChanged("AddEnabled");
        }

        /// <summary>
        /// Removes the selected rows, except validity rows, from both the packet and the table. The
        /// deletion is refused if any selected entry is a circuit source in the VInputBlock.
        /// </summary>
        public void Delete()
        {
            if (!this.SelectedItems.Any())
                return;

            // If any selected entry still feeds a virtual input circuit, nothing is deleted, so no
            // circuit is left pointing to a removed entry.
            if (MainViewModel.T200Static.Config.BlockList.VInputBlock != null && this.SelectedItems.Select(item => item.Entry)
                     .Any(d => MainViewModel.T200Static.Config.BlockList.VInputBlock.AnyCircuitSource(d)))
            {
                Message.Error(Resources.TheSignalIsUsedSignalMap);
                return;
            }

            //delete minimum index == first selected, delete not validity == Delete!=validity
            var deleteEntrys =
                 this.SelectedItems.Select(item => item.Entry).Where(entry => !entry.IsValidity)
                           .ToList();

            // The new selection is worked out from the lowest selected Index before rows are
            // removed. For example, deleting rows with Index 3 and 4 gives minIndex 2, which
            // selects DataCollection[1], the row just above the gap. When minIndex is 0 or less,
            // the first row is selected.
            int minIndex = this.SelectedItems.Min(d => d.Index) - 1;

            foreach (var d in deleteEntrys)
            {
               this.Packet.DataEntries.Remove(d);
            }

            // Removing by entry keeps the table in step with the model entries removed above.
            this.DataCollection.Remove(p => deleteEntrys.Contains(p.Entry));
            this.SelectedItem = minIndex > 0 ? this.DataCollection[minIndex - 1] : this.DataCollection.FirstOrDefault();

            OnPropertyChanged("RowsHeight");
            MainViewModel.Instance.NotifyConfigChanged();
            UpdateCells();
            OnPropertyChanged("AddEnabled");
            // Remaining rows recompute their displayed values after the removal.
            UpdateIndexs();
        }

        #endregion

        public void NotifySelectedChanged()
        {
            OnPropertyChanged("Selected");
            OnPropertyChanged("IsThreeState");
        }

        /// <summary>
        /// Places the selection highlight on a 20-unit grid. Positions outside the table are
        /// ignored. For example, row 2, column 3 puts the box at (59, 40); the column marker stays
        /// at top 19. The row marker is offset by fixRow * 20 minus delta, the scroll amount passed
        /// in.
        /// </summary>
        public void SetSelPos(int row, int col, int fixRow, double delta)
        {
            if (row >= this.DataCollection.Count || col >= this.ColumnManager.Count)
                return;

            SelBoxMargin = new Thickness(col * 20 - 1, row * 20, 0, 0);
            SelColMargin = new Thickness(col * 20 - 1, 19, 0, 0);
            SelRowMargin = new Thickness(0, fixRow * 20 - delta, 0, 0);
            OnPropertyChanged("SelBoxMargin");
            OnPropertyChanged("SelColMargin");
            OnPropertyChanged("SelRowMargin");
        }

        #region Column Settings

        /// <summary>
        /// Stored on the owner, so the choice is shared by every packet it shows; the width
        /// properties depend on it and are re-raised.
        /// </summary>
        public bool IsDefaultValueVisible
        {
            get => this.Iec61850InGooseVM.DefaultValueColumnVisible;
            set
            {
                this.Iec61850InGooseVM.DefaultValueColumnVisible = value;
                OnPropertyChanged("IsDefaultValueVisible");
                OnPropertyChanged("DefaultValueColumnMinWidth");
                OnPropertyChanged("DefaultValueColumnMaxWidth");
            }
        }

        /// <summary>
        /// The setter toggles the column manager's flag and ignores the value passed in. It then
        /// calls Update so the columns and cells are rebuilt for the new mode.
        /// </summary>
        public bool IsActiveColumnsFlag
        {
            get => this.ColumnManager.IsActiveColumnsFlag;

            set
            {
                this.ColumnManager.IsActiveColumnsFlag = !this.ColumnManager.IsActiveColumnsFlag;
                OnPropertyChanged("IsActiveColumnsFlag");
                Update();
            }
        }

        public double ColumnIndexWidth => 30;

        public double ColumnNameWidth => 60;

        public double ColumnTypeWidth => 90;

        public double ColumnDefaultWidth => 150;

        /// <summary>
        /// The base width is the index column plus the type column (30 + 90 = 120). The name column
        /// adds 60 when it is visible, and the default-value column adds 150 plus a 10-unit gap.
        /// With both visible the width is 340.
        /// </summary>
        public double DefaultValueColumnMinWidth
        {
            get
            {
                double width = ColumnIndexWidth + ColumnTypeWidth;
                if (IsSinalNameVisible)
                    width += ColumnNameWidth;
                if (IsDefaultValueVisible)
                    width += ColumnDefaultWidth + 10;
                return width;
            }
        }

        /// <summary>
        /// When signal names are shown, the columns may grow 200 units past the minimum; otherwise
        /// the width is fixed.
        /// </summary>
        public double DefaultValueColumnMaxWidth => IsSinalNameVisible ? DefaultValueColumnMinWidth + 200
               : DefaultValueColumnMinWidth;

        /// <summary>
        /// Signal names and default values are shown only for configurations from these versions
        /// on.
        /// </summary>
        public bool IsSinalNameVisible => MainViewModel.T200Static.Config.CzgVersion >= "4.5.0.8";
        public bool IsDefaultValuesColumnVisible => MainViewModel.T200Static.Config.CzgVersion >= "4.5.0.7";

        public double DefaultValueColumnWhidth
        {
            get => this.Iec61850InGooseVM.DefaultValueColumnWhidth;
            set => this.Iec61850InGooseVM.DefaultValueColumnWhidth = value;
        }

        #endregion

        /// <summary>
        /// Toggles the link between the clicked row and column, using the scheme Is300 selects. It
        /// then refreshes the column's busy state, the active flags when that mode is on, the
        /// assigned-column marks, the cells and the list of rows not allowed for binding, in that
        /// order.
        /// </summary>
        public void Click(int row, int col)
        {
            if(Is300) SetEntryDataBit_300(row, col);
            else SetEntryDataBit(row, col);
            this.ColumnManager[col].UpdateIsBusy();
            if (this.IsActiveColumnsFlag)
            {
                this.ColumnManager[col].Owner.UpdateIsActiveFlag(this.Packet);
                this.ColumnManager.UpdateActiveColumn();
            }
            this.ColumnManager.UpdateAssignedInGoosesColumns();
            UpdateCells();
            this.UpdateNotAllowedBindingRows();
        }

        /// <summary>
        /// Links and unlinks for configurations before 5.0.0.0. Bit indices are stored 1-based, so
        /// circuit.Index 0 is written as BitIndex 1, and a BitIndex below 1 means unset. Digital
        /// entries pair only with digital columns, and analog entries only with analog columns.
        /// </summary>
        private void SetEntryDataBit(int row, int col)
        {
            var cfg = MainViewModel.T200Static.Config;
            var dataEntry = this.DataCollection[row].Entry;
            // Rows whose entry does not allow block links ignore clicks.
            if(!dataEntry.AllowedLinkToBlock)
                return;
            bool isBusy = this.ColumnManager[col].IsBusy;
            if (dataEntry.DataType != InGoosePacketDataEntryType.AnalogInput && !this.ColumnManager[col].IsAnalog)
            {
                var circuit = this.ColumnManager[col].Circuit;

                // First choice: if bit 1 is empty, bit 2 is not already this circuit and the
                // column is free, the circuit becomes bit 1.
                if ((dataEntry.Block1 == null || dataEntry.BitIndex1 < 1)
                    && (dataEntry.Block2 != circuit.Owner
                        || dataEntry.BitIndex2 != circuit.Index + 1) && !isBusy)
                {
                    dataEntry.SetBit1(circuit.Owner, circuit.Index + 1);
                }
                else if (cfg.SupportMultiSelectMatrixInGoose()
                         && (cfg.Client.IsDigitalInterfaceUnit || cfg.Client.IsUPASK)
                         && ((row > 0 && !this.ColumnManager[col]
                                               .GetToolTip()
                                               .Contains("GOOSE_IN_0:"))
                             || (row == 0 && !isBusy && !this.ColumnManager[col].GetIsAssignedInGoose))
                         && (dataEntry.Block1 == null || dataEntry.BitIndex1 < 1)
                         && (dataEntry.Block2 != circuit.Owner || dataEntry.BitIndex2 != (circuit.Index + 1))
                         && !this.ColumnManager[col].IsAnalog)
                {
                    // Collects the entries of every GOOSE-in packet so that two-bit and quality
                    // rules can be checked across the whole configuration.
                    var all =
                         cfg.Iec61850Settings.InGooseSettings.PacketSettings.SelectMany(x => x.DataEntries)
                                      .Where(x => x != null)
                                      .ToArray();
                    // A two-bit or quality entry may not take a circuit already used as bit 1
                    // somewhere, nor an assigned column. No entry may take a circuit that any
                    // two-bit or quality entry already uses in either bit.
                    if (dataEntry.DataType
                         .In(InGoosePacketDataEntryType.TwoBitField, InGoosePacketDataEntryType.quality)
                        && (all.Any(x => x.BitIndex1 == circuit.Index + 1 && x.Block1 != null)
                            || this.ColumnManager[col].GetIsAssignedInGoose)
                        || all
                           .Where(x => x.DataType.In(InGoosePacketDataEntryType.TwoBitField,
                                                     InGoosePacketDataEntryType.quality))
                           .Any(x => x.BitIndex1 == circuit.Index + 1 || x.BitIndex2 == circuit.Index + 1))
                        return;
                    dataEntry.SetBit1(circuit.Owner, circuit.Index + 1);
                }
                else
                {
                    // Clicking the circuit already in bit 1 unlinks it.
                    if (dataEntry.Block1 == circuit.Owner
                        && dataEntry.BitIndex1 == circuit.Index + 1)
                    {
                        dataEntry.SetBit1(null, 0);
                        return;
                    }
                    // Only two-bit and quality entries have a second bit. It is filled when empty
                    // and the column is free, and cleared when the click hits the circuit already
                    // in it.
                    if (dataEntry.DataType == InGoosePacketDataEntryType.TwoBitField
                        || dataEntry.DataType == InGoosePacketDataEntryType.quality)
                    {
                        if (dataEntry.Block2 == null && !isBusy)
                        {
                            dataEntry.SetBit2(circuit.Owner, circuit.Index + 1);
                        }
                        else if (dataEntry.Block2 == circuit.Owner
                                 && dataEntry.BitIndex2 == circuit.Index + 1)
                        {
                            dataEntry.SetBit2(null, 0);
                        }
                    }
                }
            }

            // An analog entry is linked to an analog column by setting both its block and its
            // virtual input. The link is made when the entry is unlinked from this input, or
            // half-linked with a block but no input, and the column is free. Clicking the same
            // input again clears both.
            if (dataEntry.DataType == InGoosePacketDataEntryType.AnalogInput && this.ColumnManager[col].IsAnalog)
            {
                var input = this.ColumnManager[col].AnalogInput;
                if ((dataEntry.Block1 == null && dataEntry.VirtualAnalogInput != input
                     || dataEntry.Block1 != null && dataEntry.VirtualAnalogInput == null) && !isBusy)
                {
                    dataEntry.Block1 = input.Owner;
                    dataEntry.VirtualAnalogInput = input;
                }
                else if (dataEntry.Block1 == input.Owner && dataEntry.VirtualAnalogInput == input)
                {
                    dataEntry.Block1 = null;
                    dataEntry.VirtualAnalogInput = null;
                }
            }
        }

        public void SetEntryDataBit_300(int row, int col)
        {
            var dataEntry = this.DataCollection[row].Entry;
            if (!dataEntry.AllowedLinkToBlock)
                return;
            var circuit = this.ColumnManager[col].Circuit;
           

            
            if (dataEntry.DataType != InGoosePacketDataEntryType.AnalogInput)
            {
                if (circuit.Source == dataEntry)
                {
                    circuit.Source = null;
                    return;
                }

                if (circuit.Source != null)
                    return;

                // Circuits already fed by this entry decide which SourceParam slot is still free.
                var circuits = this.ColumnManager.Columns.Where(c => c.Circuit.Source == dataEntry).ToList();
                if (dataEntry.DataType != InGoosePacketDataEntryType.TwoBitField)
                {
                    // A single-bit entry takes one circuit, with param 0, and only when no other
                    // circuit already holds param 0 for it. With no existing circuits, All is
                    // true, so the first click links.
                    if (circuits.All(c => c.Circuit.SourceParam != 0))
                    {
                        circuit.Source = dataEntry;
                        circuit.SourceParam = 0;
                        return;
                    }
                }
                else
                {
                    // A two-bit entry fills slot 1 first and then slot 2; for example, the first
                    // click gives param 1, the second click on another column gives param 2, and a
                    // third is ignored.
                    if (!circuits.Any() || circuits.All(c => c.Circuit.SourceParam != 1))
                    {
                        circuit.Source = dataEntry;
                        circuit.SourceParam = 1;
                        return;
                    }

                    if (circuits.Any(c => c.Circuit.SourceParam == 1) && circuits.All(c => c.Circuit.SourceParam != 2))
                    {
                        circuit.Source = dataEntry;
                        circuit.SourceParam = 2;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Inserts copies of the given entries starting at model position index. Only DataType,
        /// DefaultValue and PacketName are copied, so links are not carried over. The inserted rows
        /// replace the current selection.
        /// </summary>
        public void PasteDataEntryList(int index,
                                       List<Melrevio.CZGLib.CZG2.Iec61850.InGoosePacketDataEntry>
                                           copiedInGoosePacketDataEntry)
        {
            //вставка в новый промежуток, добавить количество и старое после добавляемых
            this.SelectedItems.Clear();
            foreach (var item in copiedInGoosePacketDataEntry)
            {
                Melrevio.CZGLib.CZG2.Iec61850.InGoosePacketDataEntry entry = new Melrevio.CZGLib.CZG2.Iec61850.InGoosePacketDataEntry(this.Packet)
                                                                                  {
                                                                                      DataType = item.DataType,
                                                                                      DefaultValue = item.DefaultValue,
                                                                                      PacketName = item.PacketName
                                                                                  };

                Iec61850InGoosePacketEntryViewModel newPacketEntry =
                    new Iec61850InGoosePacketEntryViewModel(this, entry);

                // Each copy goes in at the model position first; the view position is then
                // adjusted.
                Packet.DataEntries.Insert(index, entry);
                // With a validity row in the view, the view position runs one ahead of the model
                // position. For example, index 2 with two items puts the model entries at 2 and 3
                // and the view rows at 3 and 4. Without a validity row, both sit at 2 and 3.
                this.DataCollection.Insert(
                                           DataCollection.Any(x => x.Entry.IsValidity)
                                               ? index = index + 1
                                               : index++, newPacketEntry);
                this.SelectedItems.Add(newPacketEntry);
            }

            OnPropertyChanged("RowsHeight");
            UpdateAddEnabled();
            UpdateIndexs();
        }

        /// <summary>
        /// Overwrites entries in place: copies are inserted starting at index, then as many of the
        /// following old entries are removed. Only DataType, DefaultValue and PacketName are
        /// copied. The new rows are added to the current selection.
        /// </summary>
        public void ReplaceDataEntryList(int index,
                                         List<Melrevio.CZGLib.CZG2.Iec61850.InGoosePacketDataEntry>
                                             copiedInGoosePacketDataEntry)
        {
            bool valid = this.DataCollection.Any(item => item.Entry.IsValidity);
            // indexNew tracks the model position, and index tracks the view position, which is
            // shifted when a validity row is present.
            int indexNew = index;
            foreach (var item in copiedInGoosePacketDataEntry)
            {
                Melrevio.CZGLib.CZG2.Iec61850.InGoosePacketDataEntry entry = new Melrevio.CZGLib.CZG2.Iec61850.InGoosePacketDataEntry(this.Packet)
                                                                                  {
                                                                                      DataType = item.DataType,
                                                                                      DefaultValue = item.DefaultValue,
                                                                                      PacketName = item.PacketName
                                                                                  };

                Iec61850InGoosePacketEntryViewModel newPacketEntry =
                    new Iec61850InGoosePacketEntryViewModel(this, entry);

                // The model position only advances by one per copy.
                Packet.DataEntries.Insert(indexNew++, entry);
                this.DataCollection.Insert(
                                           valid
                                               ? index = index + 1
                                               : index++, newPacketEntry);
                this.SelectedItems.Add(newPacketEntry);
            }

            // With a validity row, index still points to the last inserted view row, so it is
            // moved one past it. For example, index 2 with two items inserts view rows 3 and 4,
            // leaving index 4, which becomes 5.
            if (valid)
                index++;
            // Removes as many old rows as were inserted, at the first position after the new ones;
            // the bounds checks stop early when fewer old rows remain.
            for (int i = 0; i < copiedInGoosePacketDataEntry.Count; i++)
            {
                if (Packet.DataEntries.Count > indexNew)
                    Packet.DataEntries.RemoveAt(indexNew);
                if (DataCollection.Count > index)
                    DataCollection.RemoveAt(index);
            }

            OnPropertyChanged("RowsHeight");
            UpdateAddEnabled();
        }

        /// <summary>
        /// Builds a new menu item per allowed type on each read; choosing one changes the type of
        /// the selected rows.
        /// </summary>
        public IEnumerable<MenuItemViewModel<InGoosePacketDataEntryType>> SelctedDataTypeMenuItem
        {
            get
            {
                return this.DataTypes.Select(t => (InGoosePacketDataEntryType)t.Value).Select(t =>
                                                 new MenuItemViewModel<InGoosePacketDataEntryType>(t.ToString(),
                                                  t, this.SetSelectedRowDataType));
            }
        }

        /// <summary>
        /// Same menu, but choosing a type changes every row.
        /// </summary>
        public IEnumerable<MenuItemViewModel<InGoosePacketDataEntryType>> AllDataTypeMenuItem
        {
            get
            {
                return this.DataTypes.Select(t => (InGoosePacketDataEntryType)t.Value).Select(t =>
                                                 new MenuItemViewModel<InGoosePacketDataEntryType>(t.ToString(),
                                                  t, this.SetAllRowDataType));
            }
        }

        /// <summary>
        /// Changes the type of every selected row except validity rows. It is refused for none
        /// under fixed encoding, and when the estimated size would exceed the APDU limit.
        /// </summary>
        private void SetSelectedRowDataType(InGoosePacketDataEntryType type)
        {
            if (this.Packet.FixedEncoding && type == InGoosePacketDataEntryType.none)
            {
                Message.Error(Cfg.Properties.Resources.NotNoneType);
                return;
            }

            var sizeGooseInOutMsg = MainViewModel.T200Static.Config.LZGConfig.SizeGooseInOutMsg;

            if (sizeGooseInOutMsg.ExistsGooseSizeSection)
            {
                var calcSize = this.Packet.GetSizeInGooseWithParams();

                // The size estimate takes the current total, subtracts the selected rows' current
                // sizes and adds the new type's size once per selected row. For example, 300 - 20
                // + 4 * 8 = 312, which is compared with the maximum.
                int sumSelectedRowsSize = sizeGooseInOutMsg
                                         .CalcSumSize(this.SelectedItems.Select(i => i.Type),
                                                      this.Packet.FixedEncoding);

                // Per-type byte sizes differ between fixed and the other encoding, so the table
                // matching the packet's encoding is used.
                var dictTypeSize = this.Packet.FixedEncoding
                                          ? sizeGooseInOutMsg.TypeSizeByteFix
                                          : sizeGooseInOutMsg.TypeSizeByteBix;

                int sizeSelected = dictTypeSize[type] * this.SelectedItems.Count;
                if (calcSize - sumSelectedRowsSize + sizeSelected > sizeGooseInOutMsg.MaxGooseApduSizeOutMsg)
                {
                    Message.Error(Cfg.Properties.Resources.ExceededMaximumSizeOfInGooseMessage);
                    return;
                }
            }

            // Validity rows keep their type.
            var packetEntrys = this.SelectedItems.Where(item => !item.Entry.IsValidity).ToList();
            SetRowDataType(packetEntrys, type);
        }

        /// <summary>
        /// Changes the type of all rows except validity rows. The size is estimated as the header
        /// size plus the new type's size times the row count.
        /// </summary>
        private void SetAllRowDataType(InGoosePacketDataEntryType type)
        {
            if (this.Packet.FixedEncoding && type == InGoosePacketDataEntryType.none)
            {
                Message.Error(Cfg.Properties.Resources.NotNoneType);
                return;
            }

            var sizeGooseInOutMsg = MainViewModel.T200Static.Config.LZGConfig.SizeGooseInOutMsg;

            if (sizeGooseInOutMsg.ExistsGooseSizeSection)
            {
                var dictTypeSize = this.Packet.FixedEncoding
                                          ? sizeGooseInOutMsg.TypeSizeByteFix
                                          : sizeGooseInOutMsg.TypeSizeByteBix;

                var calcSize = sizeGooseInOutMsg.CalcAllSize(this.Packet.GetHeaderInGooseSize(),
                                                             dictTypeSize[type] * this.DataCollection.Count,
                                                             this.Packet.FixedEncoding);

                if (calcSize > sizeGooseInOutMsg.MaxGooseApduSizeOutMsg)
                {
                    Message.Error(Cfg.Properties.Resources.ExceededMaximumSizeOfInGooseMessage);
                    return;
                }
            }

            var packetEntrys = this.DataCollection.Where(item => !item.Entry.IsValidity).ToList();
            SetRowDataType(packetEntrys, type);
        }

        /// <summary>
        /// Assigning through the row view models lets each row apply the type to its entry and
        /// notify the view.
        /// </summary>
        private void SetRowDataType(List<Iec61850InGoosePacketEntryViewModel> packetEntrys,
                                    InGoosePacketDataEntryType type)
        {
            packetEntrys.ForEach(p => p.Type = type);
        }

        /// <summary>
        /// Builds a new list on each read, so callers get a snapshot of the rows not allowed to be
        /// bound.
        /// </summary>
        public List<Iec61850InGoosePacketEntryViewModel> NotAllowedBindingRows
        {
            get { return this.DataCollection.Where(p => !p.IsAllowedBinding).ToList(); }
        }

        /// <summary>
        /// The base is disposed first, then each row view model. References are cleared afterwards,
        /// so the collections and owner are null once this instance is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            this.Packet = null;
            foreach (Iec61850InGoosePacketEntryViewModel item in this.DataCollection)
            {
                item.Dispose();
            }

            this.DataCollection = null;
            this.Cells = null;
            this.Iec61850InGooseVM = null;
            this._selectedItem = null;
            this._selectedItems = null;
            this._noDataBehaviour = null;
        }
    }
}
