/*
 * Presents the incoming SV streams of a CzgConfig2 as a list of SvBlockASDUViewModel rows and lets
 * the user add, remove and select them. Updating rebuilds that list from the SV sensor blocks of
 * the configuration, then re-applies frequency-dependent defaults and refreshes bindings. Add and
 * remove go through ExecuteCommand and delegate the model change to the SV service, then adjust
 * the row list, titles and selection to match. Each row's AsduModel is given callbacks into this
 * class, so reservation changes and validation in one row can insert or remove rows and revalidate
 * the whole list. When the working DSP frequency has changed and validation rejects it, a warning
 * overlay blurs the grid and blocks input.
 */
#region

using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Threading;
using Melrevio.CZGWpfPresentation.Views;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Blocks.SV.Services;
using Melrevio.CZGLib.CZG2.Blocks.SV.Services.Interfaces;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2.Blocks.SV;
using Melrevio.CZGWpfPresentation.Commands;
using Melrevio.CZGWpfPresentation.Models.SV;
using Melrevio.CZGWpfPresentation.ViewModels.SV;
using Melrevio.Common;
using Syrotec.AltFXtension;
using LibraryResources = Melrevio.CZGLib.Properties.Resources;

#endregion

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class SvInputsViewModel : ViewModelBase
    {
        #region Fields
        private ICzgSvValidationService _czgSvValidationService;
        private ICzgSvService _czgSvService;
        /// <summary>
        /// Upper bound on ASDUs for non-CP SV, read from the first block's LZG block in
        /// CanAddPacketSettings; if that block is of neither known type it keeps whatever value it
        /// last held.
        /// </summary>
        private int _maxASDUs;
        /// <summary>
        /// Last non-null selected ASDU; it outlives a null selection, so LoadSvList can restore the
        /// same row after the list is rebuilt.
        /// </summary>
        private CzgSvBlockASDU _currentSVBlockASDU;
        private SvBlockASDUViewModel _currentSvBlockAsduViewModel = null;
        /// <summary>
        /// Multi-selection from the view as a non-generic IList; remove commands filter it with
        /// OfType, so entries of other types are ignored.
        /// </summary>
        private IList _currentSvBlockAsduViewModelList;
        private ObservableCollection<SvBlockASDUViewModel> _svBlockAsduList;
        private bool _isInputsDataColumnsVisible;
        private bool _isCpSV;
        private bool _isSV;
        private double _blurRadiusGrid;
        private string _warningText;
        private bool _isHitTestVisibleGrid = true;
        private Visibility _warningGridVisible = Visibility.Hidden;
        private Visibility _buttonWarningVisible = Visibility.Hidden;
        #endregion

        #region Properties
        /// <summary>
        /// Null when there is no configuration or no SV sensor block; add and remove logic treat
        /// that as the case where nothing can be done.
        /// </summary>
        private CzgSvBlock SvBlockFirst => CzgConfig?.BlockList.SVSensorBlocks.FirstOrDefault();

        /// <summary>
        /// Yields the SV sensor blocks last to first, so FirstOrDefault on it gives the last block
        /// in the configuration.
        /// </summary>
        private IEnumerable<CzgSvBlock> AllSvBlocks => CzgConfig?.BlockList.SVSensorBlocks.Reverse();

        private int FrequencyDSP => CzgConfig.Soft.WorkingFrequency.Frequency;

        public SvBlockASDUViewModel CurrentSvBlockAsduViewModel
        {
            get => _currentSvBlockAsduViewModel;
            set
            {
                _currentSvBlockAsduViewModel = value;
                // A null value clears the visible selection but leaves _currentSVBlockASDU at its
                // previous ASDU.
                if (_currentSvBlockAsduViewModel != null)
                _currentSVBlockASDU = _currentSvBlockAsduViewModel.SVBlockASDU;
                NotifyPropertyChanged("CurrentSvBlockAsduViewModel");
            }
        }

        public IList CurrentSvBlockAsduViewModelList
        {
            get => _currentSvBlockAsduViewModelList;
            set
            {
                _currentSvBlockAsduViewModelList = value;
                // Also raises the name notification so the name shown in the view is re-read
                // whenever the selection list changes.
                NotifyPropertyChanged("CurrentSvBlockAsduViewModelList");
                NotifyPropertyChanged("CurrentSvBlockAsduViewModelName");
            }
        }

        /// <summary>
        /// Empty when nothing is selected or the selected row has a null title.
        /// </summary>
        public string CurrentSvBlockAsduViewModelName => CurrentSvBlockAsduViewModel == null ? string.Empty : CurrentSvBlockAsduViewModel?.Title ?? string.Empty;

        public ObservableCollection<SvBlockASDUViewModel> SvBlockASDUList
        {
            get => _svBlockAsduList;
            set
            {
                _svBlockAsduList = value;
                NotifyPropertyChanged("SvBlockASDUList");
            }
        }

        public bool IsInputsDataColumnsVisible
        {
            get => _isInputsDataColumnsVisible;
            set
            {
                _isInputsDataColumnsVisible = value;
                NotifyPropertyChanged("IsInputsDataColumnsVisible");
            }
        }

        /// <summary>
        /// видимость кнопки "Входные данные" в окне "Входящие SV".
        /// </summary>
        public bool IsInputDataButtonVisible => CzgConfig?.Is4511Not5000 ?? false;

        /// <summary>
        /// Choices offered for the packet age limit: 1 through 10.
        /// </summary>
        public List<int> AvailableAgePackets => Enumerable.Range(1, 10).ToList();

        public int AgePackets
        {
            // Falls back to 4 when there is no configuration.
            get => CzgConfig?.Soft.SmvPackageAgeLimit ?? 4;
            set
            {
                // Skips the command when nothing would change, so re-selecting the same value
                // records no command.
                if (CzgConfig == null || CzgConfig.Soft.SmvPackageAgeLimit == value)
                    return;

                // The limit is written only inside ExecuteCommand, under the localized description
                // of this change.
                ExecuteCommand(LibraryResources.BlocksView2_cbAvailableAgePackets_SelectionChangeCommitted_ChangeAvailableAgePackets)
                    .Action(() => CzgConfig.Soft.SmvPackageAgeLimit = value);

                NotifyPropertyChanged("AgePackets");
            }
        }
        #endregion

        #region CP SV
        /// <summary>
        /// Set from the configuration in Updating; decides row titles, the add-block choice, the
        /// data set preset and whether the ASDU limit is checked locally.
        /// </summary>
        public bool IsCpSv
        {
            get => _isCpSV;
            set
            {
                if (_isCpSV == value)
                    return;
                _isCpSV = value;
                NotifyPropertyChanged("IsCpSv");
            }
        }

        public bool IsSv
        {
            get => _isSV;
            set
            {
                if (_isSV == value)
                    return;

                _isSV = value;
                NotifyPropertyChanged("IsSv");
            }
        }
        #endregion

        public double BlurRadiusGrid
        {
            get => _blurRadiusGrid;
            set
            {
                _blurRadiusGrid = value;
                NotifyPropertyChanged("BlurRadiusGrid");
            }
        }

        public string WarningText
        {
            get => _warningText;
            set
            {
                if (_warningText == value)
                    return;
                _warningText = value;
                NotifyPropertyChanged("WarningText");
            }
        }

        public bool IsHitTestVisibleGrid
        {
            get => _isHitTestVisibleGrid;
            set
            {
                if (_isHitTestVisibleGrid == value)
                    return;
                _isHitTestVisibleGrid = value;
                NotifyPropertyChanged("IsHitTestVisibleGrid");
            }
        }

        public Visibility WarningGridVisible
        {
            get => _warningGridVisible;
            set
            {
                if (_warningGridVisible == value)
                    return;

                _warningGridVisible = value;
                NotifyPropertyChanged("WarningGridVisible");
            }
        }

        public Visibility ButtonWarningVisible
        {
            get => _buttonWarningVisible;
            set
            {
                if (_buttonWarningVisible == value)
                    return;
                _buttonWarningVisible = value;
                NotifyPropertyChanged("ButtonWarningVisible");
            }
        }
        #region Constructors
        /// <summary>
        /// Sets only the empty lists and the view's name, description and image; it is reached only
        /// through the public constructor.
        /// </summary>
        private SvInputsViewModel()
        {
            _currentSvBlockAsduViewModelList = new ArrayList();
            _svBlockAsduList = new ObservableCollection<SvBlockASDUViewModel>();
            ViewName = LibraryResources.CzgDocumentViewTypes2_Incoming_SV;
            ViewDescription = Properties.Resources.IncomingSVViewModel_Configuring_incoming_SV_streams_IEC61850;
            ViewImageFileName = Properties.Resources.IncomingSVViewModel_calculator_png;
        }

        public SvInputsViewModel(CzgConfig2 config)
            : this()
        {
            // The validation service is built on top of the SV service, so the service must exist
            // first.
            _czgSvService = new CzgSvService(config);
            _czgSvValidationService = new CzgSvValidationService(_czgSvService, config);
            CzgConfig = config;
            // At this point the row list is still empty and IsCpSv is false, so the call can only
            // clear the frequency-change flag or show or hide the warning.
            CheckUpdateFreqDSP();
        }
        #endregion

        #region Method

        // При применении изменения конфигурации или её загрузки 
        protected override void Updating()
        {
            // IsCpSv must be set before LoadSvList, because row titles and sorting depend on it.
            IsCpSv = CzgConfig.IsCpSvVersion();
            IsSv = !IsCpSv;
            
            LoadSvList();

            // Runs after LoadSvList so the frequency defaults are applied to the freshly created
            // rows.
            CheckUpdateFreqDSP();
            UpdateProperties();
        }

        protected override void UpdateProperties()
        {
            base.UpdateProperties();
            NotifyPropertiesChanged();
            UpdatePropertyForReservation();
        }

        /// <summary>
        /// Reacts to the configuration's frequency-changed flag: if validation raises the warning
        /// the flag stays set and nothing is reset, so the next call tries again; otherwise the
        /// flag is cleared and every row gets defaults for the new frequency.
        /// </summary>
        private void CheckUpdateFreqDSP()
        {
            if (CzgConfig.Soft.IsChangeWorkingFrequency)
            {
                if (CheckWarning())
                    return;

                CzgConfig.Soft.IsChangeWorkingFrequency = false;

                foreach (var sV in SvBlockASDUList)
                {
                    // Resets the slice frequency to the first offered item; rows without items
                    // keep their value.
                    if (sV.SliceFrequencyItems != null)
                    {
                        sV.SliceFrequency = sV.SliceFrequencyItems.First().Value;
                    }

                    // For 600 and 1200 the data set is Three_I on CP SV and IU otherwise; for 500
                    // and 1000 it is always IU.
                    if (FrequencyDSP == Features.DspFrequency600 || FrequencyDSP == Features.DspFrequency1200)
                    {
                        sV.DataSetType = IsCpSv ? SVDataSetType.Three_I : SVDataSetType.IU;
                        sV.Update();
                        continue;
                    }

                    if (FrequencyDSP == Features.DspFrequency500 || FrequencyDSP == Features.DspFrequency1000)
                    {
                        sV.DataSetType = SVDataSetType.IU;
                        sV.Update();
                        continue;
                    }

                    // Any other frequency takes the row's first offered data set type, or keeps
                    // the current one when none is offered.
                    if (!sV.DataSetItems.IsEmpty())
                        sV.DataSetType = sV.DataSetItems.First().Value;
                    sV.Update();
                }
            }
            else
            {
                Warning(false);
            }
        }

        /// <summary>
        /// Returns true only for a CP SV configuration where at least one block has an ASDU and
        /// ValidationChangeDspFrequency returns true for the current frequency; in every other case
        /// it returns false without touching the warning.
        /// </summary>
        private bool CheckWarning()
        {
            var svSensorBlocks = CzgConfig.BlockList.SVSensorBlocks;
            if (CzgConfig.IsCpSvVersion() && svSensorBlocks.Any(x => x.ASDUs.Any()))
            {
                bool enable = _czgSvValidationService.ValidationChangeDspFrequency(FrequencyDSP, svSensorBlocks);
                Warning(enable);
                return enable;
            }

            return false;
        }

        /// <summary>
        /// Turns the warning state on or off in one step: input to the grid is blocked, the overlay
        /// and its text are shown and the grid is blurred with radius 5; turning it off restores
        /// input, hides both and sets the radius to 0.
        /// </summary>
        private void Warning(bool enable)
        {
            IsHitTestVisibleGrid = !enable;
            WarningGridVisible = enable ? Visibility.Visible : Visibility.Hidden;
            WarningText = enable ? Properties.Resources.DspFrequencyErrorForSv : string.Empty;

            // The extra button appears only while the warning is on and ValidationDspFrequency
            // also returns true for the current frequency.
            ButtonWarningVisible = enable && _czgSvValidationService.ValidationDspFrequency(FrequencyDSP) ? Visibility.Visible : Visibility.Hidden;
            BlurRadiusGrid = enable ? 5 : 0;
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Passes the new command manager to existing rows; rows created later get it in
        /// CreateElementToSvList.
        /// </summary>
        protected override void OnCommandManagerChanged()
        {
            base.OnCommandManagerChanged();
            foreach (var sv in SvBlockASDUList)
                sv.CommandManager = CommandManager;
        }
        #endregion

        #region AddSVs
        private ICommand _addInSVCommand;
        /// <summary>
        /// The command is created once and kept; CanAddPacketSettings decides whether it is
        /// enabled.
        /// </summary>
        public ICommand AddIncomingSVCommand => _addInSVCommand ?? (_addInSVCommand = new DelegateCommand(ExecuteAddIncomingSVCommand, CanAddPacketSettings));

        /// <summary>
        /// Condition for add SV in GUI.
        /// </summary>
        /// <returns>True if there are no restrictions for a new SV, false if there are any.</returns>
        public bool CanAddPacketSettings()
        {
            // For null exception.
            if (SvBlockFirst == null)
            {
                return false;
            }

            // Non-CP SV has a fixed ASDU limit, checked against the first block only; example:
            // with a limit of 8 and 8 ASDUs already in that block, adding is disabled.
            if (IsCpSv == false)
            {
                if (SvBlockFirst.LzgBlock is LzgCpuSvBlock lzgCpuSvBlock)
                    _maxASDUs = lzgCpuSvBlock.MaxASDUs;
                else if (SvBlockFirst.LzgBlock is LzgSensorSmv2 lzgSensorSmv2)
                    _maxASDUs = lzgSensorSmv2.MaxASDUs;
                return SvBlockFirst.ASDUs.Count < _maxASDUs;
            }
            // CP SV is always enabled here; its limits are checked when the command runs.
            return true;
        }

        /// <summary>
        /// Chooses a target block, prepares a candidate ASDU with frequency presets, validates it
        /// for CP SV, then lets the SV service add the ASDU and adds a matching row.
        /// </summary>
        private void ExecuteAddIncomingSVCommand()
        {
            ExecuteCommand(Properties.Resources.IncomingSVViewModel_Adding_an_incoming_SV)
                .Action(
                        () =>
                        {
                            // CP SV asks the service for a suitable block among all blocks;
                            // otherwise the last block is used. A null result ends the command
                            // after an error message.
                            var block = IsCpSv ? _czgSvService.DefineBlockForNewAsdu(AllSvBlocks) : AllSvBlocks.FirstOrDefault();
                            
                            if (block == null)
                            {
                                Common.Common.ShowError(LibraryResources.CantAddNewAsdu);
                                return;
                            }

                            /* Установка заготовленного значения на основе частоты ДСП и типа версии. */
                            var frequency = CzgConfig.Soft.WorkingFrequency.Frequency;
                            // Stays 0 when the frequency is none of 500, 600, 1000 or 1200; the
                            // candidate then keeps its default mask, LSB and data set.
                            var typeChannels = 0;
                            // In this method the candidate is passed only to the traffic
                            // validation; the row is built from the ASDU returned by
                            // AddAsduIncomingSv.
                            CzgSvBlockASDU newAsdu = new CzgSvBlockASDU(block);
                            if (frequency.In(Features.DspFrequency600, Features.DspFrequency1200))
                            {
                                typeChannels = (int)TypeOfChannelsSV.Quantities;
                                newAsdu.TypeChannelMaskEnable = 0b111;
                                newAsdu.LsbI = CzgFeaturesSv.LsbI0001;
                                newAsdu.DataSetType = IsCpSv ? SVDataSetType.Three_I : SVDataSetType.IU;
                            }
                            else if (frequency.In(Features.DspFrequency500, Features.DspFrequency1000))
                            {
                                typeChannels = (int)TypeOfChannelsSV.Phasors;
                                newAsdu.TypeChannelMaskEnable = 0xff;
                                newAsdu.LsbI = CzgFeaturesSv.LsbI001;
                                newAsdu.DataSetType = SVDataSetType.IU;
                            }
                            /* Конец. */

                            if (CzgConfig.IsCpSvVersion() && !_czgSvValidationService.ValidationTraffiсInBlockWhenBlockChangedAndReservationSv(block, newAsdu, typeChannels))
                            {
                                // Reached when, on a CP SV configuration, adding the candidate
                                // with its channel type to the chosen block fails the traffic
                                // validation.
                                Common.Common.ShowError(
                                                      string.Format(
                                                                    LibraryResources.TheMaximumNetworkTrafficForBlockHasBeenExceeded,
                                                                    block.Name,
                                                                    CzgFeaturesSv.MaxNetworkTrafficInBlock));
                                return;
                            }

                            // Checked after the traffic check, so only a candidate that fits the
                            // block's traffic can fail on the total ASDU count.
                            if (CzgConfig.IsCpSvVersion() && !_czgSvValidationService.ValidationMaxAsdu(AllSvBlocks))
                            {
                                Common.Common.ShowError(LibraryResources.TheMaximumNumberOfThreadsHasBeenExceeded);
                                return;
                            }

                            var asdu = _czgSvService.AddAsduIncomingSv(block, AllSvBlocks);
                            // CP SV rows take the ASDU name as title; other rows are numbered from
                            // the first block's current ASDU count.
                            var svViewModel = CreateElementToSvList(asdu, IsCpSv ? 0 : SvBlockFirst.ASDUs.Count);
                            SvBlockASDUList.Add(svViewModel);
                            // Re-sorts by the number in the title unless the configuration reports
                            // IsMelrevio00.
                            SortSvList();
                        });
        }
        #endregion

        #region RemoveSVs
        private ICommand _removeSelectedSVCommand;
        public ICommand RemoveSelectedSVCommand
        {
            get
            {
                // Gathers the selected rows without duplicates and adds each reservation row's
                // partner, then asks for confirmation listing their titles; an empty list or any
                // answer but Yes leaves everything unchanged.
                return _removeSelectedSVCommand ?? (_removeSelectedSVCommand = new DelegateCommand(
                                                                                                   () =>
                                                                                                   {
                                                                                                       var removeSvList = new List<SvBlockASDUViewModel>();
                                                                                                       foreach (var asdu in _currentSvBlockAsduViewModelList.OfType<SvBlockASDUViewModel>().ToList())
                                                                                                       {
                                                                                                           if (removeSvList.Contains(asdu))
                                                                                                           {
                                                                                                               continue;
                                                                                                           }
                                                                                                           
                                                                                                           removeSvList.Add(asdu);
                                                                                                           // A reservation row is removed together with the row
                                                                                                           // whose ASDU is its child or owner, whichever is
                                                                                                           // found first.
                                                                                                           if (asdu.SVBlockASDU.IsReservationSV)
                                                                                                           {
                                                                                                               var asduElementList = SvBlockASDUList.FirstOrDefault(x => x.SVBlockASDU == asdu.SVBlockASDU.ChildReservationSv || x.SVBlockASDU == asdu.SVBlockASDU.OwnerReservationSv);
                                                                                                               if (!removeSvList.Contains(asduElementList))
                                                                                                               {
                                                                                                                   removeSvList.Add(asduElementList);
                                                                                                               }
                                                                                                           }
                                                                                                       }
                                                                                                       
                                                                                                       if (removeSvList.IsEmpty() || Common.Common.ShowInfoYesNoWarning(string.Format(Properties.Resources.GooseSvDeleteWarning, string.Join(", ", removeSvList.Select(x => x.Title)))) != DialogResult.Yes)
                                                                                                           return;
                                                                                                       ExecuteRemoveSelectedIncomingSVCommand(removeSvList);
                                                                                                   },
                                                                                                   GetRemoveSelectedIncomingSVCommandEnabled));
            }
        }

        /// <summary>
        /// Enabled as long as the selection list has at least one entry.
        /// </summary>
        private bool GetRemoveSelectedIncomingSVCommandEnabled()
        {
            return _currentSvBlockAsduViewModelList != null && _currentSvBlockAsduViewModelList.Count > 0;
        }

        /// <summary>
        /// Removes the given rows from the model and the list, then moves the selection near where
        /// it was and renumbers titles.
        /// </summary>
        private void ExecuteRemoveSelectedIncomingSVCommand(List<SvBlockASDUViewModel> removeSvList)
        {
            ExecuteCommand(Properties.Resources.IncomingSVViewModel_Deleting_an_incoming_SV)
                .Action(
                        () =>
                        {
                            if (SvBlockFirst == null)
                                throw new NullReferenceException("SvBlockFirst");

                            var selected = _currentSvBlockAsduViewModelList.OfType<SvBlockASDUViewModel>().ToList();
                            if (selected.IsEmpty())
                                throw new InvalidOperationException("SvBlockFirst");

                            // Position of the last selected row, taken before anything is removed.
                            var currentIndex = SvBlockASDUList.IndexOf(selected.LastOrDefault());

                            foreach (var sv in removeSvList)
                            {
                                // Each ASDU is removed from the model through the service before
                                // its row leaves the list.
                                _czgSvService.RemoweAsduIncomingSv(AllSvBlocks, sv.SVBlockASDU);
                                SvBlockASDUList.Remove(sv);
                            }

                            // Keeps the same position if it still exists, else the first row;
                            // example: with 5 rows and the last selected at index 3, removing 1
                            // row selects the row that followed it, removing 2 leaves 3 rows and
                            // selects the first.
                            CurrentSvBlockAsduViewModel = SvBlockASDUList.Any() && SvBlockASDUList.Count > currentIndex
                                                             ? SvBlockASDUList[currentIndex]
                                                             : SvBlockASDUList.FirstOrDefault();
                            // Non-CP titles are renumbered so they stay consecutive after gaps.
                            GeneratorTitle();
                        });
        }
        #endregion

        #region Удаление последнего пакета
        /// <summary>
        /// Removes the last ASDU of whichever block holds the most ASDUs, then refreshes bindings
        /// and re-runs the frequency check.
        /// </summary>
        public ICommand RemoveLastAsdu
        {
            get
            {
                return new DelegateCommand(
                                           () =>
                                           {
                                               var svSensorBlocks = CzgConfig.BlockList.SVSensorBlocks;
                                               var maxAsduList = svSensorBlocks.Select(x => x.ASDUs).OrderByDescending(x => x.Count).First();
                                               var lastAsduInBlock = maxAsduList.Last();
                                               lastAsduInBlock.OwnerBlock.RemoveASDU(lastAsduInBlock);
                                               // UpdateProperties runs before CheckUpdateFreqDSP,
                                               // so the frequency warning is evaluated after the
                                               // removal.
                                               UpdateProperties();
                                               CheckUpdateFreqDSP();
                                           });
            }
        }
        #endregion

        #region Update SV

        /// <summary>
        /// Rebuilds all rows from the model and restores the previous selection; with no SV block
        /// it returns and leaves the current rows.
        /// </summary>
        private void LoadSvList()
        {
            if (SvBlockFirst == null)
                return;

            SvBlockASDUList.Clear();
            // Blocks are processed in parallel, so rows are collected in a thread-safe bag and
            // numbered with Interlocked.Increment.
            var asdus = new ConcurrentBag<SvBlockASDUViewModel>();
            // Incremented before use, so the first number given out is 1.
            int index = 0; // started index
            Parallel.ForEach(AllSvBlocks, block =>
            {
                foreach (var asdu in block.ASDUs)
                {
                    // Skips an ASDU whose owner exists and has IsReservationSV false; ASDUs
                    // without an owner are kept.
                    if (asdu != null && asdu.OwnerReservationSv?.IsReservationSV == false)
                    {
                        continue;
                    }

                    var svVM = CreateElementToSvList(asdu, System.Threading.Interlocked.Increment(ref index));
                    asdus.Add(svVM);
                }
            });

            // Outside IsMelrevio00, rows are ordered by the number after the title prefix, parsed
            // with the invariant culture; example: a row ending in 10 comes after one ending in 9,
            // not between 1 and 2 as string order would put it.
            SvBlockASDUList = CzgConfig.IsMelrevio00()
                                  ? new ObservableCollection<SvBlockASDUViewModel>(asdus)
                                  : new ObservableCollection<SvBlockASDUViewModel>(asdus.OrderBy(x => double.Parse(x.Title.Substring(CzgFeaturesSv.PrefixSvNameLength), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture)));

            // Matches by ASDU reference, so the same stream stays selected after a reload; if it
            // is gone the first row is selected.
            CurrentSvBlockAsduViewModel = asdus.FirstOrDefault(p => p.SVBlockASDU == _currentSVBlockASDU) ?? SvBlockASDUList.FirstOrDefault();
        }

        /// <summary>
        /// Builds one row around an AsduModel that receives both services and three callbacks into
        /// this class, so row-level changes can revalidate every row, add or remove reservation
        /// rows and refresh reservation titles.
        /// </summary>
        private SvBlockASDUViewModel CreateElementToSvList(CzgSvBlockASDU asdu, int index)
        {
            var svBlockAsduVM = new SvBlockASDUViewModel(new AsduModel(CzgConfig,
                                                                       asdu,
                                                                       _czgSvValidationService,
                                                                       _czgSvService,
                                                                       ValidationSv,
                                                                       AddReservationToSvList,
                                                                       UpdatePropertyForReservation))
                                {
                                    Title = IsCpSv ? asdu?.NameOfAsdu ?? string.Empty : $"{CzgFeaturesSv.PrefixThreadSvName}{index}",
                                    CommandManager = CommandManager
                                };
            return svBlockAsduVM;
        }

        /// <summary>
        /// Replaces the collection instead of sorting it in place, so the view rebinds to the new
        /// order through the property notification.
        /// </summary>
        private void SortSvList()
        {
            if (!CzgConfig.IsMelrevio00())
                SvBlockASDUList = new ObservableCollection<SvBlockASDUViewModel>(SvBlockASDUList.OrderBy(x => double.Parse(x.Title.Substring(CzgFeaturesSv.PrefixSvNameLength), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Titles become the prefix followed by 1 to Count in list order; example: after removing
        /// the second of three rows, the rest are numbered 1 and 2.
        /// </summary>
        private void GeneratorTitle()
        {
            if (!IsCpSv)
            {
                for (var i = 0; i < SvBlockASDUList.Count; i++)
                {
                    SvBlockASDUList[i].Title = $"{CzgFeaturesSv.PrefixThreadSvName}{i + 1}";
                }
            }
        }

        /// <summary>
        /// Called from a row when reservation is switched: turning it on inserts the child's row
        /// directly after the owner's row; turning it off removes the child's row if present,
        /// otherwise the row of the ASDU itself.
        /// </summary>
        private void AddReservationToSvList(CzgSvBlockASDU asdu)
        {
            // The owner's row must already be in the list, otherwise an exception is thrown.
            if (asdu.IsReservationSV)
            {
                var asduElementList = SvBlockASDUList.FirstOrDefault(x => x.SVBlockASDU == asdu);
                if (asduElementList == null)
                    throw new NullReferenceException(nameof(asduElementList));

                SvBlockASDUList.Insert(SvBlockASDUList.IndexOf(asduElementList) + 1, CreateElementToSvList(asdu.ChildReservationSv, IsCpSv ? 0 : SvBlockFirst.ASDUs.Count));
            }
            else
            {
                var asduChildElementList = SvBlockASDUList.FirstOrDefault(x => x.SVBlockASDU == asdu.ChildReservationSv);
                if (asduChildElementList != null)
                {
                    SvBlockASDUList.Remove(asduChildElementList);
                }
                else
                {
                    // Falls back to the ASDU's own row; if neither row is found an exception is
                    // thrown.
                    var asduElementList = SvBlockASDUList.FirstOrDefault(x => x.SVBlockASDU == asdu);
                    if (asduElementList != null)
                    {
                        SvBlockASDUList.Remove(asduElementList);
                    }
                    else
                        throw new NullReferenceException(nameof(asduElementList) + " " + nameof(asduChildElementList));
                }
            }
        }

        /// <summary>
        /// On CP SV, titles are refreshed from the ASDU names and each row updates its reservation
        /// properties.
        /// </summary>
        private void UpdatePropertyForReservation()
        {
            if (IsCpSv)
            {
                foreach (var svVM in SvBlockASDUList)
                {
                    svVM.Title = svVM.SVBlockASDU.NameOfAsdu;
                    svVM.UpdatePropertyForReservation();
                }
            }
        }

        /// <summary>
        /// Callback from any row: revalidates every row, so a change in one stream can update the
        /// validation state of the others.
        /// </summary>
        private void ValidationSv()
        {
            foreach (var svVM in SvBlockASDUList)
                svVM.ValidationCheck();
        }
        #endregion
    }
}
