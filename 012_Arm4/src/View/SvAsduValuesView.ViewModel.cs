namespace Arm4.View
{
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using System.Linq;
  using Melrevio.Base;
  using Melrevio.Base.Extensions;
  using System.Windows;
  using Melrevio.Common;
  using Model;
  using System.Windows.Input;
  using Syrotec.AltFXtension;
  using Melrevio.CZGLib.CZG2.Blocks.SV;
  using Melrevio.CZGLib.CZG2.Blocks.SV.Services;
  using Melrevio.CZGLib.CZG2.Blocks.SV.Services.Interfaces;
  using Melrevio.CZGLib.LZG2.Blocks.SV;
  using Melrevio.CZGLib.Properties;
  using Telerik.Windows.Controls;
  using Melrevio.CZGLib;
  using Melrevio.CZGLib.CZG;
  using Melrevio.CZGLib.CZG2;
  using Melrevio.CZGLib.LZG2.Blocks;
  using System.Collections.ObjectModel;

  /// <summary>
  /// ViewModel for Cpu Sv View.
  /// </summary>
  internal class SvAsduValuesViewModel : PageViewModel
  {
    /// <summary>
    /// Sv service.
    /// </summary>
    private ICzgSvService _czgSvService;

    /// <summary>
    /// Sv service.
    /// </summary>
    private ICzgSvValidationService _czgSvValidationService;

    /// <summary>
    /// Max count of asdus.
    /// </summary>
    private int _maxASDUs;

    /// <summary>
    /// current czg config.
    /// </summary>
    private CzgConfig2 _czgConfig;

    /// <summary>
    /// Sv block first in list.
    /// </summary>
    private CzgSvBlock SvBlockFirst =>
      _czgConfig?
        .BlockList
          .SVSensorBlocks
            .FirstOrDefault();

    /// <summary>
    /// Gets All AsduValues Sv-Blocks.
    /// </summary>
    public IEnumerable<CzgSvBlock> AllSvBlocks => _czgConfig.BlockList.SVSensorBlocks;

    /// <summary>
    /// Gets current Sv Blocks collection.
    /// </summary>
    public ObservableCollection<AsduViewModel> SVBlocksItems { get; set; }

    /// <summary>
    /// Gets warning visability.
    /// </summary>
    public bool WarningVisable { get; set; }=false;

    /// <summary>
    /// Max Packet Age packet.
    /// </summary>
    public List<int> AvailableAgePackets => Enumerable.Range(1, 10).ToList();

    /// <summary>
    /// Cornected signals warning.
    /// </summary>
    private bool _isSignalConnectedInAnalogOutputsWarning;

    /// <summary>
    /// Gets or sets a value indicating whether signal connected in analog outputs warning.
    /// </summary>
    public bool IsSignalConnectedInAnalogOutputsWarning
    {
      get => _isSignalConnectedInAnalogOutputsWarning;
      set
      {
        if (_isSignalConnectedInAnalogOutputsWarning == value)
        {
          return;
        }

        _isSignalConnectedInAnalogOutputsWarning = value;
        OnPropertyChanged("IsSignalConnectedInAnalogOutputsWarning");
      }
    }

    /// <summary>
    /// Gets or sets a packet Age in config..
    /// </summary>
    public int PackageAge
    {
      // Reads and writes go straight to the config's soft settings, so this model holds no copy of
      // the age limit.
      get => _czgConfig.Soft.SmvPackageAgeLimit;
      set
      {
        if (_czgConfig.Soft.SmvPackageAgeLimit == value)
        {
          return;
        }

        _czgConfig.Soft.SmvPackageAgeLimit = value;
        OnPropertyChanged(() => PackageAge);
      }
    }

    /// <summary>
    /// Flag is CPSV block.
    /// </summary>
    private bool _isCpSV;

    /// <summary>
    /// Gets or sets a value indicating whether is Cpu Sv block.
    /// </summary>
    public bool IsCpSv
    {
      get => _isCpSV;
      set
      {
        if (_isCpSV == value)
        {
          return;
        }

        _isCpSV = value;
        OnPropertyChanged("IsCpSv");
      }
    }

    /// <summary>
    /// Flag is SV block.
    /// </summary>
    private bool _isSV;

    /// <summary>
    /// Gets or sets a value indicating whether is Sv block.
    /// </summary>
    public bool IsSv
    {
      get => _isSV;
      set
      {
        if (_isSV == value)
        {
          return;
        }

        _isSV = value;
        OnPropertyChanged("IsSv");
      }
    }

    /// <summary>
    /// Selected block .
    /// </summary>
    private AsduViewModel  _selectedItem;

    /// <summary>
    /// Gets or sets a selectetd asdu Item.
    /// </summary>
    public AsduViewModel SelectedItem
    {
      get => _selectedItem;
      set
      {
        // Null is ignored, so clearing the selection must go through DeleteSelectedItem, which
        // writes the field directly.
        if (_selectedItem == value || value == null)
        {
          return;
        }

        _selectedItem = value;

        _selectedItem?.UpdateProperties();
        OnPropertyChanged("SelectedItem");
        // Refreshes the analog-output warning from the newly selected stream; it is never reset
        // when the selection is cleared.
        IsSignalConnectedInAnalogOutputsWarning = SelectedItem.IsSignalConnectedInAnalogOutputs;
      }
    }

    /// <summary>
    /// Flag of visibilty input columns.
    /// </summary>
    private bool _isInputsDataColumnsVisible;

    /// <summary>
    /// Gets or sets a value indicating whether is visible input columns.
    /// </summary>
    public bool IsInputsDataColumnsVisible
    {
      get => _isInputsDataColumnsVisible;
      set
      {
        // No equality check, so every set raises a change notification even when the value is
        // unchanged.
        _isInputsDataColumnsVisible = value;
        OnPropertyChanged("IsInputsDataColumnsVisible");
      }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SvAsduValuesViewModel"/> class.
    /// </summary>
    public SvAsduValuesViewModel(CzgConfig2 czg)
    {
      _czgConfig = czg;
      _czgSvService = new CzgSvService(czg);
      _czgSvValidationService = new CzgSvValidationService(_czgSvService, czg);
    }

    /// <summary>
    /// Действия при обновлении.
    /// </summary>
    /// <param name="config"> conguration background. </param>
    protected override void OnUpdate(CzgConfig2 config)
    {
      if (config == null)
      {
        return;
      }

      // The CP-SV flag is read from the config held since construction, not from the argument,
      // which is only checked for null.
      IsCpSv = _czgConfig.IsCpSvVersion();
      if (!IsCpSv)
      {
        // In non-CP-SV mode every stream of every sensor block is listed, without filtering or
        // sorting.
        SVBlocksItems = new ObservableCollection<AsduViewModel>(
         _czgConfig
          .BlockList
          .SVSensorBlocks
          .SelectMany(block => block.ASDUs)
          .Select(a => new AsduViewModel(
          this,
          _czgConfig,
          a,
          OnUpdate,
          ValidationSv,
          _czgSvService,
          _czgSvValidationService)));

        OnPropertyChanged(() => PackageAge);
      }
      else
      {
        var asduViewModel = new List<AsduViewModel>();
        foreach (var asdu in AllSvBlocks.SelectMany(x => x.ASDUs))
        {
          // Only streams whose reservation owner reports false are skipped; a stream with no
          // owner, or whose owner gives null, is still listed.
          if (asdu?.OwnerReservationSv?.IsReservationSV == false)
          {
            continue;
          }

          asduViewModel.Add(
          new AsduViewModel(
          this,
          _czgConfig,
          asdu,
          OnUpdate,
          ValidationSv,
          _czgSvService,
          _czgSvValidationService,
          asdu?.ChainsUseSensorMask != 0)
            {
              Title = asdu.NameOfAsdu,
            });
        }

        // Sorts by the number after the fixed name prefix, parsed with the invariant culture, so
        // "10" comes after "9" rather than after "1". A title that is shorter than the prefix, or
        // not numeric after it, throws and aborts the refresh.
        SVBlocksItems = new ObservableCollection<AsduViewModel>(
          asduViewModel
          .OrderBy(x => double.Parse(x.Title.Substring(CzgFeaturesSv.PrefixSvNameLength), NumberStyles.Float, CultureInfo.InvariantCulture)));

        // The warning is shown only while online and only when the check on the block count
        // reports a change.
        WarningVisable=_czgSvValidationService.ValidationChangeVirtualBlockCount(AllSvBlocks) && !MainViewModel.Instance.IsOffline;
        OnPropertyChanged(() => WarningVisable);
      }

      if (SVBlocksItems != null)
      {
        OnPropertyChanged(() => SVBlocksItems);
      }

      OnPropertyChanged(() => PackageAge);
    }

    /// <summary>
    /// Validation Sv blocks.
    /// </summary>
    private void ValidationSv()
    {
      // Passed to every stream model as a callback so that an edit in one stream revalidates all
      // of them.
      foreach (var sv in SVBlocksItems)
      {
        sv.ValidationCheck();
      }
    }

    /// <summary>
    /// Add incoming sv command.
    /// </summary>
    private DelegateCommand _addInGooseCommand;

    /// <summary>
    /// Remove Selected sv command.
    /// </summary>
    private DelegateCommand _removeSelectedSVCommand;

    /// <summary>
    /// Gets add incoming sv command.
    /// </summary>
    public ICommand AddIncomingSVCommand => _addInGooseCommand ?? (_addInGooseCommand =
                                              new DelegateCommand(
                                                parameter =>
                                                {
                                                  ExecuteAddIncomingSVCommand();
                                                  // The list is rebuilt after every add attempt,
                                                  // including one that was refused with an error
                                                  // message.
                                                  OnUpdate();
                                                }, parameter => CanAddPacketSettings()));

    /// <summary>
    /// Gets remove selected sv command.
    /// </summary>
    public ICommand RemoveSelectedSVCommand => _removeSelectedSVCommand ?? (_removeSelectedSVCommand =
                                             new DelegateCommand(
                                               parameter =>
                                               {
                                                 if (SelectedItem == null)
                                                 {
                                                   return;
                                                 }

                                                 ExecuteRemoveSelectedIncomingSVCommand();
                                                 // The selection is cleared before the list is
                                                 // rebuilt, so the rebuilt list is never bound to a
                                                 // stream that was removed.
                                                 DeleteSelectedItem();
                                                 OnUpdate();
                                               }));

    /// <summary>
    /// Can add sv packet.
    /// </summary>
    /// <returns>Is enabled method.</returns>
    public bool CanAddPacketSettings()
    {
      // Adding is impossible without at least one sensor block.
      if (SvBlockFirst == null)
      {
        return false;
      }
      else if (!IsCpSv)
      {
        // The limit is taken from the first block's underlying type; if it is neither type, the
        // previously cached limit is reused, and that limit is zero before any successful read.
        if (SvBlockFirst.LzgBlock is LzgCpuSvBlock cpu)
        {
          _maxASDUs = cpu.MaxASDUs;
        }
        else if (SvBlockFirst.LzgBlock is LzgSensorSmv2 asdu)
        {
          _maxASDUs = asdu.MaxASDUs;
        }

        // In non-CP-SV mode every new stream goes into the first block, so only that block's count
        // is compared with the limit.
        return SvBlockFirst.ASDUs.Count < _maxASDUs;
      }
      else
      {
        // In CP-SV mode capacity depends on the working frequency and on all blocks together.
        return _czgSvValidationService.ValidationAddNewAsdu(_czgConfig.Soft.WorkingFrequency.Frequency, AllSvBlocks);
      }
    }

    /// <summary>
    /// Выполниь добавление входящего сообщения sv.
    /// </summary>
    private void ExecuteAddIncomingSVCommand()
    {

      // In CP-SV mode the service chooses the target block; otherwise the first block is always
      // used.
      var block = this.IsCpSv ? _czgSvService.DefineBlockForNewAsdu(AllSvBlocks) : this.SvBlockFirst;
      if (block == null)
      {
        Message.Error(Resources.CantAddNewAsdu);
        return;
      }

      int frequency = _czgConfig.Soft.WorkingFrequency.Frequency;
      int countCpuUseChain = 0;
      // This stream object is used only for the traffic check; the service creates the stream that
      // is actually added.
      var AsduSv = new CzgSvBlockASDU(block);

      // At 600 or 1200 the new stream takes two CPU chains, channel mask 0x0007 and the AF data
      // set. At 500 or 1000 it takes one chain, mask 0x00FF and a non-standard set. At any other
      // frequency it keeps the defaults and counts zero chains.
      if (frequency.In(Features.DspFrequency600, Features.DspFrequency1200))
      {
        countCpuUseChain = 2;
        AsduSv.TypeChannelMaskEnable = 0x0007;
        AsduSv.DataSetType = SVDataSetType.AF;
      }
      else if (frequency.In(Features.DspFrequency500, Features.DspFrequency1000))
      {
        countCpuUseChain++;
        AsduSv.TypeChannelMaskEnable = 0x00FF;
        AsduSv.DataSetType = SVDataSetType.NonStandart;
      }

      // The traffic limit is checked before the stream limit, so when both are exceeded only the
      // traffic error is shown.
      if (_czgConfig.IsCpSvVersion() && !_czgSvValidationService.ValidationTraffiсInBlockWhenBlockChangedAndReservationSv(block, AsduSv, countCpuUseChain))
      {
        Message.Error(string.Format(Resources.TheMaximumNetworkTrafficForBlockHasBeenExceeded, block.Name, CzgFeaturesSv.MaxNetworkTrafficInBlock));
      }
      else if (_czgConfig.IsCpSvVersion() && !_czgSvValidationService.ValidationMaxAsdu(AllSvBlocks))
      {
        Message.Error(Resources.TheMaximumNumberOfThreadsHasBeenExceeded);
      }
      else
      {
        _czgSvService.AddAsduIncomingSv(block, AllSvBlocks);
      }
    }

    /// <summary>
    /// Выполниь удаление выбранного входящего сообщения sv.
    /// </summary>
    private void ExecuteRemoveSelectedIncomingSVCommand()
    {
      if (SvBlockFirst == null)
      {
        throw new NullReferenceException(nameof(SvBlockFirst));
      }

      _czgSvService.RemoweAsduIncomingSv(AllSvBlocks, SelectedItem.SVBlockASDU);
    }

    /// <summary>
    /// Является ли выполнение удаления входящего сообщения sv доступным.
    /// </summary>
    /// <returns>Результат.</returns>
    private bool GetRemoveSelectedIncomingSVCommandEnabled() =>  SelectedItem != null;

    /// <summary>
    /// Удаление выбранного блока.
    /// </summary>
    public void DeleteSelectedItem()
    {
      _selectedItem = null;
      OnPropertyChanged("SelectedItem");
    }
  }
}
