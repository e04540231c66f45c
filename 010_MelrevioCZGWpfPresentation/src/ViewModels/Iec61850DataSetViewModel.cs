/*
 * Backs a WPF screen for editing the IEC 61850 data sets of the loaded configuration.
 * UpdateProperties rebuilds DataSetList as fresh wrappers around the configuration's data sets,
 * keeping only mixed sets in user-data mode, and restores the previous selection. The selected
 * wrapper's data set is handed to a child DataSetSettingsViewModel, which the two-argument
 * constructor creates and the CurrentDataSetItem setter relies on. Commands add data sets of four
 * types up to Limit, remove the selected set, or add or remove all of its signals, each followed
 * by Update. Matrix and data-set collection events also trigger Update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGWpfPresentation.Commands;
using Melrevio.CZGWpfPresentation.Properties;
using Melrevio.CZGWpfPresentation.Services.Interfaces;
using Melrevio.CZGWpfPresentation.ViewModels.Iec61850DataSetViewModels;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
	/// <summary>
	/// View model for the data set list. It holds the current selection and exposes visibility and
	/// enabled flags that depend on the configuration version, on user-data mode and on the
	/// selected item.
	/// </summary>
	public class Iec61850DataSetViewModel : ViewModelBase
	{
		/// <summary>
		/// Supplies the parameters view and the user-data-mode flag; it is set only by the
		/// two-argument constructor.
		/// </summary>
		private IIec61850DataSetService _mainService;		
		/// <summary>
		/// Wrapper chosen in the list; it is replaced on every rebuild because the wrappers are
		/// recreated.
		/// </summary>
		private DataSetItemModel _currentDataSetItem;
		private UserControl _rametersView;

		public Visibility MixedDataSetVisibility
		{
			get 
			{
				// The mixed-set add option is shown only when the configuration version compares
				// at or above 4.5.0.2.
				return CzgConfig?.CzgVersion >= (CZGVersion)"4.5.0.2" ? Visibility.Visible : Visibility.Collapsed; 
			}
		}

		public Visibility DigitalDataSetVisibility
		{
			// Uses "!= true", so the option stays visible when the service is absent as well as
			// when user-data mode is off; the analog and aux flags below repeat this rule.
			get { return _mainService?.GetUserDataModalValue() != true ? Visibility.Visible : Visibility.Collapsed; }
		}

		public Visibility AnalogDataSetVisibility
		{
			get { return _mainService?.GetUserDataModalValue() != true ? Visibility.Visible : Visibility.Collapsed; }
		}

		public Visibility AuxDataSetVisibility
		{
			get { return _mainService?.GetUserDataModalValue() != true ? Visibility.Visible : Visibility.Collapsed; }
		}

		public IList<DataSetItemModel> DataSetList { get; private set; }

		public Visibility RemoveVisibility
		{
			// Hidden rather than Collapsed, so the remove button keeps its layout space when the
			// selection cannot be removed.
			get { return CurrentDataSetItem?.AllowedToEditOrRemove ?? false ? Visibility.Visible : Visibility.Hidden; }
		}

		public bool EditEnabled
		{
			get { return CurrentDataSetItem?.AllowedToEditOrRemove ?? false; }
		}

		public bool NameEditEnabled
		{
			// Renaming is allowed for editable sets, and also for a set referenced by any
			// settlement cycle signal's status or inauthenticity IEC signal. The object casts
			// force a reference comparison of the data sets.
			get { return EditEnabled || CurrentDataSetItem != null && CzgConfig.SettlementCycle.SettlementCycleSignals.Any(x => (object)x.StatusIecSignal?.DataSet == (object)CurrentDataSetItem.DataSet || (object)x.InauthenticitIecSignal?.DataSet == (object)CurrentDataSetItem.DataSet); }
		}

		/// <summary>
		/// Настройки выбранного набора данных
		/// </summary>
		public DataSetSettingsViewModel CurrentDataSetSettings { get; private set; }

		public DataSetItemModel CurrentDataSetItem
		{
			get { return _currentDataSetItem; }
			set
			{
				_currentDataSetItem = value;
				// The settings view model follows the selection; CurrentDataSetSettings must
				// already exist, so this setter needs the constructor that takes the services.
				CurrentDataSetSettings.DataSet = _currentDataSetItem.Maybe(item => item.DataSet);
				// RemoveVisibility, EditEnabled and NameEditEnabled are all computed from the
				// current item, so each is raised alongside it.
				NotifyPropertyChanged(nameof(CurrentDataSetItem));
				NotifyPropertyChanged(nameof(RemoveVisibility));
				NotifyPropertyChanged(nameof(EditEnabled));
				NotifyPropertyChanged(nameof(NameEditEnabled));
			}
		}

		/// <summary>
		/// Контрол для параметров протокола IEC61850
		/// </summary>
		public UserControl PrametersView 
		{
			get { return _rametersView; }
			set
			{
				// Setting the same control again raises no change notification.
				if (_rametersView == value) return;
				_rametersView = value;
				NotifyPropertyChanged(nameof(PrametersView));
			}
		}

		public Iec61850DataSetViewModel()
		{
			ViewName = Resources.Iec61850DataSetViewModel_Iec61850DataSetViewModel_Наборы_данных_IEC61850;
			ViewDescription = Resources.Iec61850DataSetViewModel_Iec61850DataSetViewModel_Конфигурирование_наборов_данных_IEC61850;
			ViewImageFileName = "otchet_1.png";
		}

		public Iec61850DataSetViewModel(IIec61850DataSetService mainService, IDialogWindowService dialogWindowService)
			: this()
		{
			// A missing service throws, so later members can use _mainService without a null
			// check.
			_mainService = mainService ?? throw new NullReferenceException(nameof(mainService));
			if (dialogWindowService == null) throw new NullReferenceException(nameof(dialogWindowService));
			 // The settings view model is registered as a child and shares this instance and both
			 // services.
			 AddChild(CurrentDataSetSettings = new DataSetSettingsViewModel(this, mainService, dialogWindowService));
		}

		protected override void Initialize()
		{
			// With no configuration loaded, no matrix events are wired.
			if (CzgConfig == null) return;
			// Unsubscribing before subscribing keeps one handler per event when Initialize runs
			// more than once; the same pattern is used in WireCzgEvents.
			CzgConfig.Matrix.RowRemoved -= MatrixOnRowChanged;
			CzgConfig.Matrix.RowRemoved += MatrixOnRowChanged;
			CzgConfig.Matrix.ImosNameChanged -= MatrixOnRowChanged;
			CzgConfig.Matrix.ImosNameChanged += MatrixOnRowChanged;
			CzgConfig.Matrix.ImosFSAddressChanged -= MatrixOnRowChanged;
			CzgConfig.Matrix.ImosFSAddressChanged += MatrixOnRowChanged;
		}

		private void MatrixOnRowChanged(object sender, CzgEventArgs e)
		{
			// Skips the rebuild while the matrix reports a batch change in progress.
			if (((CzgMatrix2)sender).InBatchChanging) return;
			Update();
		}

		protected override void UpdateProperties()
		{
			base.UpdateProperties();
			// Without IEC 61850 settings the list and selection keep their previous values.
			if (CzgConfig.Iec61850Settings == null) return;
			PrametersView = _mainService.GetParametersView();
			var modalDataSets = CzgConfig.Iec61850Settings.DataSets;
			var isUserMode = _mainService.GetUserDataModalValue();
			{
				// In user-data mode only Mixed data sets are listed; otherwise every data set is
				// wrapped in DataSets order, and each wrapper's Title is copied from Name at this
				// point.
				DataSetList = isUserMode
				  ? modalDataSets.Where(x => x.DataSetType == IecDataSetType.Mixed).Select(item => new DataSetItemModel { Title = item.Name, DataSet = item }).ToList()
				  : modalDataSets.Select(item => new DataSetItemModel { Title = item.Name, DataSet = item }).ToList();
			}
			// The old selection's data set is read here, before CurrentDataSetItem is reassigned
			// below.
			var dataSetItem = _currentDataSetItem.Maybe(item => item.DataSet);
			// In user-data mode DataSetList is filtered to mixed sets, so its indexes no longer
			// line up with DataSets and the entry wrapping the previous data set is searched for.
			// Otherwise both lists hold the
			// same items in the same order, and the index of the previously selected data set in
			// DataSets picks its new wrapper. This keeps the selection across a rebuild. If that
			// data set is gone, the first entry is used, or null on an empty list.
			CurrentDataSetItem = isUserMode 
				? DataSetList.FirstOrDefault(x => Equals(x.DataSet, dataSetItem)) ?? DataSetList.FirstOrDefault() 
				: dataSetItem.In(modalDataSets) 
					? DataSetList[modalDataSets.IndexOf(dataSetItem)] 
					: DataSetList.FirstOrDefault();
		}

		protected override void WireCzgEvents(CzgConfig2 czgConfig)
		{
			base.WireCzgEvents(czgConfig);
			// A configuration without IEC 61850 settings or data sets gets no handlers.
			var dataSets = czgConfig?.Iec61850Settings?.DataSets;
			if (dataSets == null) return;
			// Adding or removing a data set, or adding or removing an IEC signal in one, triggers
			// a full rebuild through Update.
			dataSets.ElementAddedTrigger -= DataSetsOnElementChangeTrigger;
			dataSets.ElementAddedTrigger += DataSetsOnElementChangeTrigger;
			dataSets.ElementRemovedTrigger -= DataSetsOnElementChangeTrigger;
			dataSets.ElementRemovedTrigger += DataSetsOnElementChangeTrigger;
			dataSets.RemoveIecSignalEventHandler -= DataSetsOnChangeIecSignalEventHandler;
			dataSets.RemoveIecSignalEventHandler += DataSetsOnChangeIecSignalEventHandler;
			dataSets.AddIecSignalEventHandler -= DataSetsOnChangeIecSignalEventHandler;
			dataSets.AddIecSignalEventHandler += DataSetsOnChangeIecSignalEventHandler;
		}

		private void DataSetsOnChangeIecSignalEventHandler(object sender, CzgObjectEventArgs<IecSignal> e)
		{
			Update();
		}

		protected override void UnwireCzgEvents(CzgConfig2 czgConfig)
		{
			base.UnwireCzgEvents(czgConfig);
			// Detaches the same four handlers that WireCzgEvents attached.
			var dataSets = czgConfig?.Iec61850Settings?.DataSets;
			if (dataSets == null) return;
			dataSets.ElementAddedTrigger -= DataSetsOnElementChangeTrigger;
			dataSets.ElementRemovedTrigger -= DataSetsOnElementChangeTrigger;
			dataSets.RemoveIecSignalEventHandler -= DataSetsOnChangeIecSignalEventHandler;
			dataSets.AddIecSignalEventHandler -= DataSetsOnChangeIecSignalEventHandler;
		}

		private void DataSetsOnElementChangeTrigger(object sender, CzgElementEventArgs<IecDataSet> e)
		{
			Update();
		}

		private void AddDiscreteDataSet()
		{
			// The change goes through ExecuteCommand with its inputs passed as an anonymous
			// object; the following Update rebuilds the list so the new set appears.
			ExecuteCommand(Resources.Iec61850DataSetViewModel_AddDescreteDataSet_Добавление_набора_данных_Iec61850)
				.WithArguments(new { dataSets = CzgConfig.Iec61850Settings.DataSets })
				.Action(args =>
				{
					var dataSets = args.dataSets;
					var dataSet = new IecDataSet(IecDataSetType.Discrete);
					// The default name is generated from the type name, here "Discrete", passed to
					// GetNewDefaultDataSetName.
					dataSet.Name = CzgConfig.Iec61850Settings.GetNewDefaultDataSetName(IecDataSetType.Discrete.ToString());
					dataSets.Add(dataSet);
				});
			Update();
		}

		private void AddAnalogDataSet()
		{
			ExecuteCommand(Resources.Iec61850DataSetViewModel_AddDescreteDataSet_Добавление_набора_данных_Iec61850)
				.WithArguments(new { dataSets = CzgConfig.Iec61850Settings.DataSets })
				.Action(args =>
				{
					var dataSets = args.dataSets;
					// Same flow as the discrete case; only the data set type and the name base
					// differ.
					var dataSet = new IecDataSet(IecDataSetType.Analog);
					dataSet.Name = CzgConfig.Iec61850Settings.GetNewDefaultDataSetName(IecDataSetType.Analog.ToString());
					dataSets.Add(dataSet);
				});
			Update();
		}

		private void AddAuxDataSet()
		{
			ExecuteCommand(Resources.Iec61850DataSetViewModel_AddDescreteDataSet_Добавление_набора_данных_Iec61850)
				.WithArguments(new { dataSets = CzgConfig.Iec61850Settings.DataSets })
				.Action(args =>
				{
					var dataSets = args.dataSets;
					// Same flow with the Aux type and name base.
					var dataSet = new IecDataSet( IecDataSetType.Aux);
					dataSet.Name = CzgConfig.Iec61850Settings.GetNewDefaultDataSetName(IecDataSetType.Aux.ToString());
					dataSets.Add(dataSet);
				});
			Update();
		}

		private void AddMixedDataSet()
		{
			ExecuteCommand(Resources.Iec61850DataSetViewModel_AddDescreteDataSet_Добавление_набора_данных_Iec61850)
				.WithArguments(new { dataSets = CzgConfig.Iec61850Settings.DataSets })
				.Action(args =>
				{
					var dataSets = args.dataSets;
					// Same flow with the Mixed type, which is the only type listed in user-data
					// mode.
					var dataSet = new IecDataSet(IecDataSetType.Mixed);
					dataSet.Name = CzgConfig.Iec61850Settings.GetNewDefaultDataSetName(IecDataSetType.Mixed.ToString());
					dataSets.Add(dataSet);
				});
			Update();
		}

		private void RemoveSelectedDataSet()
		{
			// Without IEC 61850 settings, nothing is removed.
			if (CzgConfig.Iec61850Settings == null) return;
			ExecuteCommand(Resources.Iec61850DataSetViewModel_RemoveSelectedDataSet_Удаление_набора_данных)
				.WithArguments(new { dataSets = CzgConfig.Iec61850Settings.DataSets, removeDataSet = _currentDataSetItem.DataSet, reportBlocks = CzgConfig.Iec61850Settings.ReportBlocks })
				.Action(args =>
				{
					// When any report block refers to this data set, the user is asked first. On
					// Yes those blocks are removed and then the data set; on No nothing changes.
					if (args.removeDataSet.In(args.reportBlocks.Select(x => x.DataSet))) {
						var result = MessageBox.Show(Resources.Iec61850DataSetViewModel_RemoveSelectedDataSet_Набор_данных_используется_в_блоках_отчетов__Если_вы_удалите_этот_набор_данных__то_удалятся_и_связанные_блоки_отчетов__Вы_хотите_продолжить_, Resources.Iec61850DataSetViewModel_RemoveSelectedDataSet_Удаление_набора_данных, MessageBoxButton.YesNo, MessageBoxImage.Question);
						if (result == MessageBoxResult.Yes) {
							// The matching blocks are copied into a list before removal so the
							// report block collection is not modified while it is being
							// enumerated.
							var reportBlocks = args.reportBlocks.Where(x => x.DataSet != null && x.DataSet.Equals(args.removeDataSet)).ToList();
							reportBlocks.Each(args.reportBlocks.Remove);
							args.dataSets.Remove(args.removeDataSet);
						}
					} else {
						// Unreferenced data sets are removed without a prompt.
						args.dataSets.Remove(args.removeDataSet);
					}
				});
			Update();
		}

		private void AddAllSignals()
		{
			// Ignored while a refresh is in progress.
			if (IsUpdating) return;
			ExecuteCommand(Resources.Iec61850DataSetViewModel_AddAllSignals_Add)
				.WithArguments(new { dataset = CurrentDataSetSettings })
				.Action(args => args.dataset.ModifyAllSignals(true));
			Update();
		}

		private void RemoveAllSignals()
		{
			if (IsUpdating) return;
			ExecuteCommand(Resources.Iec61850DataSetViewModel_RemoveAllSignals_Remove)
				.WithArguments(new { dataset = CurrentDataSetSettings })
				.Action(args => args.dataset.ModifyAllSignals(false));
			Update();
		}

		private int Limit
		{
			get
			{
				int res;
				try
				{
					// Reads the Max of the limit range on the fourth additional parameter of the
					// IEC 61850 Ethernet protocol. Any exception here, such as a short list, a
					// null value or a failed cast, falls back to 8.
					res = (int)((LzgLimitRange)(object)CzgConfig.EthernetProtocols.Iec61850.AdditionalParameters[3].Limit).Max;
				}
				catch (Exception)
				{
					res = 8;
				}
				return res;
			}
		}

		#region Commands

		private DelegateCommand _addDiscreteDataSetCommand;
		public ICommand AddDescreteDataSetCommand
		{
			get
			{
				// Commands are created on first access and then cached. The add command is enabled
				// while the count is below Limit: with a Limit of 8, seven data sets allow another
				// add and eight do not.
				return _addDiscreteDataSetCommand ?? (_addDiscreteDataSetCommand = new DelegateCommand(
					() => AddDiscreteDataSet(),
					() => CzgConfig?.Iec61850Settings != null && CzgConfig.Iec61850Settings.DataSets.Count < Limit));
			}
		}

		private DelegateCommand _addAnalogDataSetCommand;
		public ICommand AddAnalogDataSetCommand
		{
			get
			{
				return _addAnalogDataSetCommand ?? (_addAnalogDataSetCommand = new DelegateCommand(
					() => AddAnalogDataSet(),
					() => CzgConfig?.Iec61850Settings != null && CzgConfig.Iec61850Settings.DataSets.Count < Limit));
			}
		}

		private DelegateCommand _addAuxDataSetCommand;
		public ICommand AddAuxDataSetCommand
		{
			get
			{
				return _addAuxDataSetCommand ?? (_addAuxDataSetCommand = new DelegateCommand(
					() => AddAuxDataSet(),
					() => CzgConfig?.Iec61850Settings != null && CzgConfig.Iec61850Settings.DataSets.Count < Limit));
			}
		}

		private DelegateCommand _addMixedDataSetCommand;
		public ICommand AddMixedDataSetCommand
		{
			get
			{
				return _addMixedDataSetCommand ?? (_addMixedDataSetCommand = new DelegateCommand(
					() => AddMixedDataSet(),
					() => CzgConfig?.Iec61850Settings != null && CzgConfig.Iec61850Settings.DataSets.Count < Limit));
			}
		}

		private DelegateCommand _removeSelectedDataSetCommand;
		public ICommand RemoveSelectedDataSetCommand
		{
			get
			{
				// Removal needs a selected wrapper.
				return _removeSelectedDataSetCommand ?? (_removeSelectedDataSetCommand = new DelegateCommand(
					() => RemoveSelectedDataSet(),
					() => _currentDataSetItem != null));
			}
		}

		private DelegateCommand _addAllSignalsCommand;
		public ICommand AddAllSignalsCommand
		{
			get
			{
				// Enabled only when the selected data set has at least one unselected signal.
				return _addAllSignalsCommand ?? (_addAllSignalsCommand = new DelegateCommand(
					() => AddAllSignals(),
					() => CurrentDataSetSettings?.UnSelectedSignals?.Any() == true && CurrentDataSetSettings?.DataSet != null));
			}
		}

		private DelegateCommand _removeAllSignalsCommand;
		public ICommand RemoveAllSignalsCommand
		{
			get
			{
				// Enabled only when the selected data set has at least one selected signal.
				return _removeAllSignalsCommand ?? (_removeAllSignalsCommand = new DelegateCommand(
					() => RemoveAllSignals(),
					() => CurrentDataSetSettings?.SelectedSignals?.Any() == true && CurrentDataSetSettings?.DataSet != null));
			}
		}

		#endregion


		/// <summary>
		/// List titles are copied from data set names when the list is built, so a rename needs
		/// this rebuild before the new name shows in the list.
		/// </summary>
		internal void NotifyCurrentDataSetNameChanged()
		{
			Update();
		}
	}
}
