/*
 * Binds one sampled-values ASDU (`CzgSvBlockASDU`) to a WPF editor. Each property setter compares
 * the new value with the model and, if it differs, checks it with the model's `Verify*` methods or
 * the validation service. Valid changes are applied inside an `ExecuteCommand` action and raise
 * change notifications; failures are reported with `ShowError`. Changes to frequency, data set,
 * block, reservation and return delay are copied to the linked reservation streams, then
 * `_updatePropertyForReservationAction` is invoked. The sensor-output child view models are
 * rebuilt only when the model's output list differs from the last snapshot. The `IDataErrorInfo`
 * indexer flags MAC, AppId or SVID values that another stream in any SV block also uses.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Blocks.SV.Services.Interfaces;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks.SV;
using Melrevio.CZGWpfPresentation.Models.SV;
using Melrevio.CZGWpfPresentation.Properties;
using Melrevio.Common;
using NLog;
using CzgLibResources = Melrevio.CZGLib.Properties.Resources;

namespace Melrevio.CZGWpfPresentation.ViewModels.SV
{
    /// <summary>
    /// ASDU.
    /// </summary>
    public class SvBlockASDUViewModel : ViewModelBase, IDataErrorInfo
    {
        #region Поля

        private ICzgSvValidationService _czgSvValidationService;
        private readonly ICzgSvService _czgSvService;

        /// <summary>
        /// Whole-configuration SV validation, run after `ReservationAddSv` reports a change to the
        /// reservation pairing.
        /// </summary>
        private readonly Action _allValidationSv;
        /// <summary>
        /// Receives this ASDU after every reservation toggle commit, whether or not the service
        /// reported a change.
        /// </summary>
        private readonly Action<CzgSvBlockASDU> _reservationAdd;

        /// <summary>
        /// Called after each commit that can affect a reservation partner (frequency, data set,
        /// block, reservation, delay), so dependent views can refresh.
        /// </summary>
        public Action _updatePropertyForReservationAction;

        /// <summary>
        /// Re-read from `CzgConfig` on every access, so all uniqueness and limit checks see the
        /// current block list rather than a cached copy.
        /// </summary>
        private IEnumerable<CzgSvBlock> AllSvBlocks => CzgConfig.BlockList.SVSensorBlocks;

        public CzgSvBlockASDU SVBlockASDU { get; set; }

        #region Для проверки изменений в _czgSVSensorOutput.

        /// <summary>
        /// Copy of `SVBlockASDU.SensorOutputs` taken at the last rebuild; `UpdateProperties`
        /// compares against it to decide whether `ASDUList` must be recreated.
        /// </summary>
        private List<CzgSvSensorOutput> _czgSVSensorOutput;
        private ObservableCollection<SvSensorOutputViewModel> _asduList;

        #endregion // Для проверки изменений в _czgSVSensorOutput.

        #endregion // Поля

        #region Свойства

        /// <summary>
        /// Backing field for `Title`; the title is kept only in the view model and is never written
        /// to `SVBlockASDU`.
        /// </summary>
        public string _title;

        #endregion // Свойства

        /// <summary>
        /// ctor
        /// </summary>
        public SvBlockASDUViewModel(AsduModel asduModel)
        {
            // Every dependency except `Asdu` is mandatory; a missing one throws
            // `NullReferenceException` carrying the member name. All fields, including
            // `CzgConfig`, must be assigned before `UpdateProperties`, which reads them.
            SVBlockASDU = asduModel.Asdu;

            _czgSvValidationService = asduModel.CzgSvValidationService ??
                                      throw new NullReferenceException("CzgSvValidationService");
            _czgSvService = asduModel.CzgSvService ?? throw new NullReferenceException("CzgSvService");

            CzgConfig = asduModel.Config ?? throw new NullReferenceException("Config");

            _allValidationSv = asduModel.ValidationSvAction ?? throw new NullReferenceException("ValidationSvAction");
            _reservationAdd = asduModel.ReservationAddAction ?? throw new NullReferenceException("ReservationAddAction");
            _updatePropertyForReservationAction = asduModel.UpdatePropertyForReservationAction ??
                                                  throw new NullReferenceException("UpdatePropertyForReservationAction");

            UpdateProperties();
        }

        /// <summary>
        /// Rebuilds `ASDUList` only on the first call or when the output list no longer matches the
        /// snapshot element by element. An unchanged list keeps the existing child view models. For
        /// output x, the child receives `SensorOutputs[x]` and `ExternalReferences[x]`, so
        /// `ExternalReferences` must have at least as many entries as `SensorOutputs`.
        /// </summary>
        protected override void UpdateProperties()
        {
            if (_czgSVSensorOutput == null || !_czgSVSensorOutput.SequenceEqual(SVBlockASDU.SensorOutputs))
            {
                // The snapshot is taken before the rebuild, so the next call compares against
                // exactly the outputs used here.
                _czgSVSensorOutput = SVBlockASDU.SensorOutputs.ToList();
                ASDUList =
                    new ObservableCollection<SvSensorOutputViewModel>(Enumerable.Range(0, SVBlockASDU.SensorOutputs.Count)
                        .Select(x =>
                        {
                            // Each child gets `UpdateSensorOutput` as a callback and this view
                            // model as its parent, letting one output's change refresh all its
                            // siblings.
                            var model = new SvSensorOutputViewModel(new AsduSensorOutputModel(CzgConfig,
                                SVBlockASDU.SensorOutputs[x], SVBlockASDU.ExternalReferences[x],
                                SVBlockASDU.ExternalReferences, UpdateSensorOutput, this, _czgSvService,
                                _czgSvValidationService));

                            // Children share this view model's command manager;
                            // `OnCommandManagerChanged` keeps them in step when it is replaced
                            // later.
                            model.CommandManager = CommandManager;

                            return model;
                        }));
            }
        }

        /// <summary>
        /// Asks every child output view model to re-read its properties; called after a slice
        /// frequency change and handed to each child as a callback.
        /// </summary>
        private void UpdateSensorOutput()
        {
            foreach (var output in ASDUList)
                output.UpdateProperties();
        }

        /// <summary>
        /// Raises change notifications for every property that a reservation partner can alter, so
        /// bindings re-read them from the model.
        /// </summary>
        public void UpdatePropertyForReservation()
        {
            NotifyPropertyChanged("DataSetType");
            NotifyPropertyChanged("SliceFrequency");
            NotifyPropertyChanged("SelectBlock");
            NotifyPropertyChanged("DelayReturnToMainStream");
            NotifyPropertyChanged("Title");
            NotifyPropertyChanged("ReservationSV");
            NotifyPropertyChanged("SliceFrequency");
        }

        #region Описание привязок параметров ASDU.

        #region Выходные сигналы датчиков.

        /// <summary>
        /// Выходные сигналы датчиков.
        /// </summary>
        public ObservableCollection<SvSensorOutputViewModel> ASDUList
        {
            get
            {
                return _asduList;
            }
            set
            {
                _asduList = value;
                NotifyPropertyChanged("ASDUList");
            }
        }

        #endregion // Выходные сигналы датчиков.

        #region Название потока.
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                if (_title == value)
                    return;
                _title = value;
                NotifyPropertyChanged("Title");
            }
        }
        #endregion // Название потока.

        #region Multicast MAC адрес.

        /// <summary>
        /// Shows the MAC stored without separators in dash-separated pairs. The getter inserts '-'
        /// after every second character and trims the trailing one, e.g. "010CCD040001" becomes
        /// "01-0C-CD-04-00-01".
        /// </summary>
        public string MulticastMacAddress
        {
            get
            {
                string macValue = SVBlockASDU.SVID.MAC_Address;
                StringBuilder sb = new StringBuilder();
                for (var i = 0; i < macValue.Length; i++)
                {
                    sb.Append(macValue[i]);
                    if ((i + 1) % 2 == 0)
                        sb.Append('-');
                }
                return sb.ToString().Trim('-');
            }
            set
            {
                // Dashes are stripped before comparing and storing, so "01-0C-CD-04-00-01" is
                // compared as "010CCD040001".
                var macValue = value.Replace("-", String.Empty);

                if (SVBlockASDU.SVID.MAC_Address == macValue)
                    return;

                string validationMessage;
                // Verification gets all SV blocks, so the address can be checked against other
                // streams; when it fails the model is left unchanged and only the message is
                // shown.
                if (SVBlockASDU.VerifyAsduMac(macValue, out validationMessage, AllSvBlocks))
                {
                    string commitMessage = Resources.SvBlockASDUViewModel_MAC_address_change;

                    ExecuteCommand(commitMessage).Action(() =>
                                      {
                                          SVBlockASDU.SVID.MAC_Address = macValue;
                                      });

                    NotifyPropertyChanged("MulticastMacAddress");
                }
                else
                {
                    Common.Common.ShowError(validationMessage);
                }
            }
        }

        #endregion
             
        #region SVID.

        public string SVID
        {
            // The getter tolerates a null `SVID` object, but the setter dereferences it directly.
            get { return SVBlockASDU.SVID?.SMV_ID; }
            set 
            {
                if (SVBlockASDU.SVID.SMV_ID == value)
                    return;

                string validationMessage;
                // Same pattern as the MAC address: verify against all blocks, commit through a
                // command, then notify; on failure nothing is written.
                if (SVBlockASDU.VerifyAsduSvId(value, out validationMessage, AllSvBlocks))
                {
                    string commitMessage = Resources.SvBlockASDUViewModel_Change_svID; 
                    ExecuteCommand(commitMessage).Action(() => 
                                      SVBlockASDU.SVID.SMV_ID = value);
                    NotifyPropertyChanged("SVID");
                }
                else
                {
                    Common.Common.ShowError(validationMessage);
                }
            }
        }


        public string ControlBlockName
        {
            get
            {
                return SVBlockASDU.ControlBlock;
            }
            set
            {
                if (SVBlockASDU.ControlBlock == value)
                    return;

                
                string validationMessage;
                // Control block verification takes no block list, so only the value itself is
                // checked here.
                if (SVBlockASDU.VerifyAsduControlBlock(value, out validationMessage))
                {
                    string commitMessage = Resources.SvBlockASDUViewModel_Change_control_block; 

                    ExecuteCommand(commitMessage).Action(() => 
                                      SVBlockASDU.ControlBlock = value);
                    NotifyPropertyChanged("ControlBlockName");
                }
                else
                {
                    Common.Common.ShowError(validationMessage);
                }
            }
        }

        #endregion // SVID.

        #region Частота.

        #region Слайс.

        /// <summary>
        /// The model stores either a 1-based index into `SvFrequencyList` or a frequency value; the
        /// getter converts it to a slice count. It first looks for an entry whose `Index + 1`
        /// equals the stored number and only then for an entry whose `Value` equals it. For
        /// example, stored 2 resolves to the entry with `Index` 1 and returns its `SliceCount`. If
        /// neither lookup matches, the getter throws.
        /// </summary>
        public int SliceFrequency
        {
            get
            {
                    var lzgSvFrequency = CzgConfig.LZGConfig.SvFrequencyList.FirstOrDefault(x => x.Index + 1 == SVBlockASDU.SliceFrequency) ??
                              CzgConfig.LZGConfig.SvFrequencyList.FirstOrDefault(x => x.Value == SVBlockASDU.SliceFrequency);

                    if (lzgSvFrequency == null) throw new NullReferenceException("lzgSvFrequency");

                    return lzgSvFrequency.SliceCount;
            }
            set
            {
                if (SVBlockASDU.SliceFrequency == value)
                    return;

                #region Проверка на сетевой трафик (Только в версии для ЦП).

                // The traffic limit is checked only in the CP build; elsewhere any listed slice
                // count is accepted.
                if (CzgConfig.IsCpSvVersion() && !_czgSvValidationService.ValidationTraffiсInBlockWhenSliceFrequencyChange(SVBlockASDU.OwnerBlock, SVBlockASDU, value))
                {
                    Common.Common.ShowError(
                        String.Format(
                            CzgLibResources.TheMaximumNetworkTrafficForBlockHasBeenExceeded,
                            SVBlockASDU.OwnerBlock.Name, CzgFeaturesSv.MaxNetworkTrafficInBlock));
                }
                else
                {
                    #endregion // Проверка на сетевой трафик (Только в версии для ЦП).
                    
                    string commitMessage = CzgLibResources.SVBlockView_ChangeInReportsCountForPeriod;
                    ExecuteCommand(commitMessage).Action(() =>
                        {
                            // The setter receives a slice count. It finds the matching list entry,
                            // falling back to the first entry, and stores `Index + 1`. For
                            // example, a count found at `Index` 0 is stored as 1.
                            var lzgSvFrequency = CzgConfig.LZGConfig.SvFrequencyList.FirstOrDefault(x => x.SliceCount == value) ??
                                  CzgConfig.LZGConfig.SvFrequencyList.First();

                            var index = lzgSvFrequency.Index + 1;

                            SVBlockASDU.SliceFrequency = index;
                            // The LSB scaling for current follows the slice count: `LsbI001` only
                            // for `SliceFrequency80`, `LsbI0001` for every other count.
                            var LsbI = SVBlockASDU.LsbI = value == CzgFeaturesSv.SliceFrequency80
                                                             ? CzgFeaturesSv.LsbI001
                                                             : CzgFeaturesSv.LsbI0001;

                            // Both reservation partners get the same frequency index and `LsbI`,
                            // so a main stream and its reserve stay consistent.
                            if (SVBlockASDU.OwnerReservationSv != null)
                            {
                                SVBlockASDU.OwnerReservationSv.SliceFrequency = index;
                                SVBlockASDU.OwnerReservationSv.LsbI = LsbI;
                            }

                            if (SVBlockASDU.ChildReservationSv != null)
                            {
                                SVBlockASDU.ChildReservationSv.SliceFrequency = index;
                                SVBlockASDU.ChildReservationSv.LsbI = LsbI;
                            }
                        });

                    // Output rows are refreshed after the commit because they may depend on the
                    // new frequency.
                    UpdateSensorOutput();
                    _updatePropertyForReservationAction.Invoke();
                }
            }
        }

        /// <summary>
        /// Combo items use the slice count both as label text and as value; the result is null when
        /// the service returns no list.
        /// </summary>
        public List<ComboboxItemModel<int>> SliceFrequencyItems
        {
            get
            {
                var lzgSvFrequencyList = _czgSvService.GetSliceFrequency();
                return lzgSvFrequencyList?.Select(c => new ComboboxItemModel<int>(c.SliceCount.ToString(), c.SliceCount)).ToList();
            }
        }
        #endregion // Слайс.

        #endregion // Частота.

        #region Тип блока данных.

        /// <summary>
        /// Changing the data set type changes how many sensor outputs the ASDU carries; the service
        /// supplies that count for the new type.
        /// </summary>
        public SVDataSetType DataSetType
        {
            get
            {
                return SVBlockASDU.DataSetType;
            }
            set
            {
                if (SVBlockASDU.DataSetType == value)
                    return;

                var count = _czgSvService.GetSensorOutputsCountByDataSetType(value);

                #region Проверка на максимальное количество сигналов и сетевой трафик (Только в версии для ЦП).

                // In the CP build, the signal-count limit is checked before the traffic limit, so
                // only the first failing check is reported.
                if (CzgConfig.IsCpSvVersion() &&
                    !_czgSvValidationService.ValidationChangeSensorOutputsCount(AllSvBlocks, SVBlockASDU, SelectBlock, count))
                {
                    Common.Common.ShowError(
                        CzgLibResources.TheMaximumNumberOfSignalsHasBeenExceeded);
                    // Re-notifying with the model unchanged makes the bound control read back the
                    // old type after the rejection.
                    NotifyPropertyChanged("DataSetType");
                }
                else if (CzgConfig.IsCpSvVersion() && !_czgSvValidationService.ValidationTraffiсInBlockWhenSensorOutputsChanged(SVBlockASDU.OwnerBlock, SVBlockASDU, count))
                {
                    Common.Common.ShowError(
                        String.Format(
                            CzgLibResources.TheMaximumNetworkTrafficForBlockHasBeenExceeded,
                            SVBlockASDU.OwnerBlock.Name, CzgFeaturesSv.MaxNetworkTrafficInBlock));
                }
                else
                {
                    #endregion // Проверка максимальное количество сигналов на сетевой трафик (Только в версии для ЦП).

                    ExecuteCommand(Resources.SvBlockASDUViewModel_Changing_the_dataset_type).Action(() =>
                    {
                        // The service updates the data set and mask inside the command action, so
                        // the change goes through `ExecuteCommand` like the other edits.
                        _czgSvService.SetDataSetAndMaskAsdu(SVBlockASDU, value);
                    });
                    _updatePropertyForReservationAction.Invoke();

                    // Called after the commit so the changed output list no longer matches the
                    // snapshot and `ASDUList` is rebuilt.
                    UpdateProperties();
                }

            }
        }

        /// <summary>
        /// One combo item per data set from the service, labelled with its name and carrying its
        /// `SVDataSetType`.
        /// </summary>
        public List<ComboboxItemModel<SVDataSetType>> DataSetItems
        {
            get
            {
                var dataSetList = _czgSvService.GetDataSet();
                var list = dataSetList.Select(x => new ComboboxItemModel<SVDataSetType>(x.DataSetName, x.DataSetType))
                          .ToList();
                    return
                    new List<ComboboxItemModel<SVDataSetType>>(list);
            }
        }

        #endregion // Тип блока данных.

        #region Версия конфигурации дэша.

        /// <summary>
        /// Writes the raw configuration version with no validation; text input goes through
        /// `SVConfigVersionString`, which validates first.
        /// </summary>
        public uint SVConfigVersion
        {
            get
            {
                return SVBlockASDU.SVConfigVersion;
            }
            set
            {
                if (SVBlockASDU.SVConfigVersion == value)
                    return;
                string commitMessage = Resources.SvBlockASDUViewModel_Changing_the_SV_Configuration_Version;
                
                ExecuteCommand(commitMessage).Action(() => 
                                  SVBlockASDU.SVConfigVersion = value);

                NotifyPropertyChanged("DataSetType");
            }
        }

        /// <summary>
        /// Text form of the configuration version, formatted and compared using the current
        /// culture.
        /// </summary>
        public String SVConfigVersionString
        {
            get
            {
                return SVConfigVersion.ToString(CultureInfo.CurrentCulture);
            }
            set
            {
                if (SVConfigVersion.ToString(CultureInfo.CurrentCulture) == value)
                    return;

                string validationMessage;
                if (SVBlockASDU.VerifyAsduConfigVersion(value, out validationMessage))
                {
                    string commitMessage = Resources.ChangingSVConfigVersion; 
                    // Parsing happens only after `VerifyAsduConfigVersion` accepts the text, and
                    // the parsed value is then routed through the `SVConfigVersion` setter.
                    ExecuteCommand(commitMessage).Action(() => SVConfigVersion = UInt32.Parse(value));
                }
                else
                {
                    Common.Common.ShowError(validationMessage);
                }
                
            }
        }

        #endregion // Версия конфигурации дэша.

        #region Блок.

        /// <summary>
        /// The chosen block must be one of the configured SV blocks, matched by reference; any
        /// other object throws.
        /// </summary>
        public CzgSvBlock SelectBlock
        {
            get { return SVBlockASDU.OwnerBlock; }
            set
            {
                if (SVBlockASDU.OwnerBlock == value)
                    return;

                var block = AllSvBlocks.FirstOrDefault(x => x == value);
                if (block == null) throw new NullReferenceException("block");

                #region Проверка для ЦП.

                // Passing 0 as the added count checks whether the target block can take this
                // stream's existing outputs.
                if (CzgConfig.IsCpSvVersion() && !_czgSvValidationService.ValidationChangeSensorOutputsCount(AllSvBlocks, SVBlockASDU, block, 0))
                {                    
                        Common.Common.ShowError(CzgLibResources.TheMaximumNumberOfSignalsHasBeenExceeded);                    
                }

                #endregion

                else if (CzgConfig.IsCpSvVersion() && !_czgSvValidationService.ValidationTraffiсInBlockWhenBlockChangedAndReservationSv(value, SVBlockASDU, SVBlockASDU.SliceFrequency))
                {
                    Common.Common.ShowError(
                        String.Format(
                            CzgLibResources.TheMaximumNetworkTrafficForBlockHasBeenExceeded,
                            SVBlockASDU.OwnerBlock.Name, CzgFeaturesSv.MaxNetworkTrafficInBlock));
                }
                else
                {
                    #region Коммит.
                                        
                    ExecuteCommand(Resources.ChangingSelectBlock).Action(() =>
                    {
                        ChangeSelectedBlock(block, SVBlockASDU);
                    });
                    _updatePropertyForReservationAction.Invoke();
                    #endregion // Коммит.
                }
            }
        }

        /// <summary>
        /// Moves the stream and both of its reservation partners to `block`. Each stream is added
        /// to the new block before `RemoveASDU` is called on its current owner. `OwnerBlock` is
        /// reassigned only after that removal; setting it first would send the removal to the new
        /// block. Every sensor output of a moved stream has its `Sensor` set to the new block.
        /// Inside this method `SVBlockASDU` refers to the parameter, not the property.
        /// </summary>
        private void ChangeSelectedBlock(CzgSvBlock block, CzgSvBlockASDU SVBlockASDU)
        {
            block.AddASDU(SVBlockASDU);
            SVBlockASDU.OwnerBlock.RemoveASDU(SVBlockASDU);

            #region Удаление резервных SV потоков из блоков.
            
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

            #endregion // Удаление резервных SV потоков из блоков.

            SVBlockASDU.OwnerBlock = block;
            SVBlockASDU.SensorOutputs.ForEach(x => x.Sensor = block);
        }

        /// <summary>
        /// Block choices are labelled with the block title and its `LzgName`, separated by a space.
        /// </summary>
        public IEnumerable<ComboboxItemModel<CzgSvBlock>> SvBlocksItems => AllSvBlocks.Select(c => new ComboboxItemModel<CzgSvBlock>(c.Title + " " + c.LzgName, c));

        #endregion // Блок.

        #region MAC -> AppId -> SVId
        #region AppId(hex).

        /// <summary>
        /// AppId(hex).
        /// </summary>
        public String AppIdHex
        {
            get
            {
                return SVBlockASDU.AppIdHex;
            }
            set
            {
                if (SVBlockASDU.AppIdHex == value)
                    return;

                string validationMessage;
                // The hex and decimal AppId are stored separately, so each setter writes both
                // forms in one command to keep them in step.
                if (SVBlockASDU.VerifyAsduAppHex(value, out validationMessage, AllSvBlocks))
                {
                    string commitMessage = Resources.ChangingAppIdHex; 
                    ExecuteCommand(commitMessage).Action(() =>
                                      {
                                          SVBlockASDU.AppIdHex = value;
                                          // Reads the text as base 16, e.g. "4000" is stored as
                                          // 16384.
                                          SVBlockASDU.AppIdDec = Convert.ToInt32(value, 16);
                                      });
                    NotifyPropertyChanged("AppIdHex");
                    NotifyPropertyChanged("AppIdDec");
                }
                else
                {
                    Common.Common.ShowError(validationMessage);
                }
            }
        }

        /// <summary>
        /// AppId(dec).
        /// </summary>
        public int AppIdDec
        {
            get
            {
                return SVBlockASDU.AppIdDec;
            }
            set
            {
                if (SVBlockASDU.AppIdDec == value)
                    return;

                string validationMessage;
                if (SVBlockASDU.VerifyAsduAppDec(value, out validationMessage, AllSvBlocks))
                {
                    string commitMessage = Resources.ChangingAppIdDec; 
                    ExecuteCommand(commitMessage).Action(() =>
                                      {
                                          SVBlockASDU.AppIdDec = value;
                                          // Formats as at least four uppercase hex digits, e.g.
                                          // 16384 becomes "4000" and 255 becomes "00FF".
                                          SVBlockASDU.AppIdHex = value.ToString("X4");
                                      });
                    NotifyPropertyChanged("AppIdDec");
                    NotifyPropertyChanged("AppIdHex");
                }
                else
                {
                    Common.Common.ShowError(validationMessage);
                }
            }
        }

        #endregion // AppId(hex).

        #region VLAN.

        /// <summary>
        /// Включен ли VLAN.
        /// </summary>
        public bool EnableVlan
        {
            get
            {
                return SVBlockASDU.EnableVlan;
            }
            set
            {
                if (SVBlockASDU.EnableVlan == value)
                    return;

                string commitMessage = Resources.ChangingEnableVlan; 
                ExecuteCommand(commitMessage).Action(() =>
                                  {
                                      SVBlockASDU.EnableVlan = value;
                                      // Toggling VLAN replaces `IdVlan` with the matching default,
                                      // so any VLAN id entered before is discarded.
                                      SVBlockASDU.IdVlan = value
                                                               ? CzgFeaturesSv.DefaultIdVlanEnable
                                                               : CzgFeaturesSv.DefaultIdValnDisabled;
                                  });
                NotifyPropertyChanged("EnableVlan");
                // Notified so the VLAN id text box becomes enabled or disabled together with the
                // check box.
                NotifyPropertyChanged("EnabledIdVlanTextBox");
                NotifyPropertyChanged("IdVlan"); 
            }
        }

        /// <summary>
        /// Флаг для того чтобы выделить валидный id VLAN.
        /// </summary>
        public bool EnabledIdVlanTextBox
        {
            // Mirrors `EnableVlan`; its only setter path is the `EnableVlan` notification.
            get { return SVBlockASDU.EnableVlan; }
        }
        
        /// <summary>
        /// Id VLAN.
        /// </summary>
        public int IdVlan
        {
            get { return SVBlockASDU.IdVlan; }
            set
            {
                    if (SVBlockASDU.IdVlan == value)
                        return;
                    
                    string validationMessage;
                    // The id is checked only by the model's own rule; VLAN ids are not compared
                    // with other streams.
                    if (SVBlockASDU.VerifyAsduIdVlan(value, out validationMessage))
                    {
                        string commitMessage = Resources.ChangingIdVlan; 
                        ExecuteCommand(commitMessage).Action(() => 
                                          SVBlockASDU.IdVlan = value);
                        
                        NotifyPropertyChanged("IdVlan");
                    }
                    else
                    {
                        Common.Common.ShowError(validationMessage);
                    }
            }
        }

        #endregion // VLAN.

        #region Выбор функции.

        /// <summary>
        /// Выбор функции.
        /// </summary>
        public bool ReservationSV
        {
            get { return SVBlockASDU.IsReservationSV; }
            set
            {
                if (SVBlockASDU.IsReservationSV == value)
                    return;

                #region Проверка на сетевой трафик (Только в версии для ЦП).

                // The traffic limit is checked only when enabling reservation in the CP build;
                // switching reservation off is never blocked.
                if (CzgConfig.IsCpSvVersion() && value && !_czgSvValidationService.ValidationTraffiсInBlockWhenBlockChangedAndReservationSv(SVBlockASDU.OwnerBlock, SVBlockASDU, SVBlockASDU.SliceFrequency))
                {
                    Common.Common.ShowError(
                       String.Format(
                           CzgLibResources.TheMaximumNetworkTrafficForBlockHasBeenExceeded,
                           SVBlockASDU.OwnerBlock.Name, CzgFeaturesSv.MaxNetworkTrafficInBlock));
                }
                else
                {
                    #endregion // Проверка на сетевой трафик (Только в версии для ЦП).

                    #region Коммит.

                    ExecuteCommand(Resources.ChangingReservationSV).Action(() =>
                    {
                        // `ReservationAddSv` reports whether it changed the reservation pairing;
                        // only then is the whole-configuration validation run. `_reservationAdd`
                        // runs either way.
                        if (_czgSvService.ReservationAddSv(value, SVBlockASDU, AllSvBlocks))
                            _allValidationSv.Invoke();
                        _reservationAdd.Invoke(SVBlockASDU);
                    });
                    _updatePropertyForReservationAction.Invoke();

                    #endregion // Коммит.
                }
            }
        }
        #endregion // Выбор функции.

        #region Задержка возврата в основной поток, мсек.

        /// <summary>
        /// Задержка возврата в основной поток, мсек.
        /// </summary>
        public int DelayReturnToMainStream
        {
            get { return SVBlockASDU.DelayReturnToMainStream; }
            set
            {
                if (SVBlockASDU.DelayReturnToMainStream == value)
                    return;

                string validationMessage;
                // The delay is written to this stream and to any owner or child reservation stream
                // in the same command, so a pair always shares one delay in ms.
                if (SVBlockASDU.VerifyAsduDelayReturnToMainStream (value, out validationMessage))
                {
                    string commitMessage = Resources.ChangingDelayReturnToMainStream; 
                    ExecuteCommand(commitMessage).Action(() =>
                                      {
                                          SVBlockASDU.DelayReturnToMainStream = value;
                                          if (SVBlockASDU.OwnerReservationSv != null)
                                              SVBlockASDU.OwnerReservationSv.DelayReturnToMainStream = value;
                                          if (SVBlockASDU.ChildReservationSv != null)
                                              SVBlockASDU.ChildReservationSv.DelayReturnToMainStream = value;
                                      });
                    _updatePropertyForReservationAction.Invoke();
                }
                else
                {
                    Common.Common.ShowError(validationMessage);
                }
            }
        }

        #endregion // Задержка возврата в основной поток, мсек.
        #endregion // MAC -> AppId -> SVId

        #endregion // Описание привязок параметров ASDU.

        #region Валидация.

        /// <summary>
        /// Passes the new command manager on to every existing output row so their edits use the
        /// same manager.
        /// </summary>
        protected override void OnCommandManagerChanged()
        {
            base.OnCommandManagerChanged();
            foreach (var ouyput in ASDUList)
            {
                ouyput.CommandManager = CommandManager;
            }
        }

        public void ValidationCheck()
        {
            string validationText = Error;
        }

        /// <summary>
        /// Per-property validation for `IDataErrorInfo`. For `MulticastMacAddress`, `AppIdDec`,
        /// `AppIdHex` and `SVID` it returns the message when another stream in any block has the
        /// same value; all other names give an empty string. A stream is compared only if it has no
        /// owner reservation stream, is marked as reservation, or has a child reservation stream.
        /// For example, two standalone streams both with AppIdDec 16384 each show the message.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = String.Empty;
                switch (columnName)
                {
                    case "MulticastMacAddress":
                        // The null-conditional chain means two streams that both lack an `SVID`
                        // object are treated as sharing one MAC address.
                        if (AllSvBlocks.Any(x => x.ASDUs.Any(y => (y.OwnerReservationSv == null || y.IsReservationSV || y.ChildReservationSv != null)
                            && y.SVID?.MAC_Address == SVBlockASDU?.SVID?.MAC_Address && y != SVBlockASDU)))
                            result = Resources.ValidationMacOrAppIdOrSvId;
                        break;
                    case "AppIdDec":
                        if (AllSvBlocks.Any(x => x.ASDUs.Any(y => (y.OwnerReservationSv == null || y.IsReservationSV || y.ChildReservationSv != null)
                            && y.AppIdDec == SVBlockASDU.AppIdDec && y != SVBlockASDU)))
                            result = Resources.ValidationMacOrAppIdOrSvId;
                        break;
                    case "AppIdHex":
                        if (AllSvBlocks.Any(x => x.ASDUs.Any(y => (y.OwnerReservationSv == null || y.IsReservationSV || y.ChildReservationSv != null)
                            && y.AppIdHex == SVBlockASDU.AppIdHex && y != SVBlockASDU)))
                            result = Resources.ValidationMacOrAppIdOrSvId;
                        break;
                    case "SVID":
                        if (AllSvBlocks.Any(x => x.ASDUs.Any(y => (y.OwnerReservationSv == null || y.IsReservationSV || y.ChildReservationSv != null)
                            && y.SVID?.SMV_ID == SVBlockASDU?.SVID?.SMV_ID && y != SVBlockASDU)))
                            result = Resources.ValidationMacOrAppIdOrSvId;
                        break;
                }
                return result;
            }
        }

        /// <summary>
        /// The object-level error is always null, so only the indexer's per-property results reach
        /// the view.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        #endregion // Валидация.

    }
}
