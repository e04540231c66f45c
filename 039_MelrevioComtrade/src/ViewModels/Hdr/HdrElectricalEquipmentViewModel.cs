/*
 * Presents one equipment item of the HDR configuration for editing. On construction it looks up
 * the item's stored chain and IMOS indices in the device configuration and builds four chain rows
 * and five IMOS rows from them. Each row's PropertyChanged goes to one handler, which writes the
 * selected object's Index back to the matching Equipment field, or -1 when nothing is selected.
 * RefreshChains rebuilds the chain candidate lists from the configuration and is public, so it can
 * be called again. Index is the item's 1-based position in the shared parent list, and name edits
 * go through the command manager when one is supplied.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Comtrade;
using Melrevio.CZGLib.LZG;
using Melrevio.Comtrade.ViewModels.Base;
using Melrevio.CzgServices.TransactionService;
using Melrevio.UUtils;
using Melrevio.Comtrade.Properties;

namespace Melrevio.Comtrade.ViewModels.Hdr
{

	/// <summary>
	/// Вью-модель электроборудования ГДР
	/// </summary>
	public class HdrElectricalEquipmentViewModel : ElectricalEquipmentViewModel
	{

		/// <summary>
		/// Shared list that holds this item and its siblings; it is only used to compute Index, so
		/// the number shown follows the list's current order.
		/// </summary>
		private readonly IList<HdrElectricalEquipmentViewModel> _parentList;

		/// <summary>
		/// A chain group must contain exactly this many chains to be offered in the phase current
		/// and phase voltage rows; the zero current and zero voltage rows have no count filter.
		/// </summary>
		private const int ThreePhaseChainCount=3;
		/// <summary>
		/// Конфигурация устройства
		/// </summary>
		private readonly CzgConfig2 _config;

		/// <summary>
		/// May be null, since the constructor does not check it; the Name setter then assigns
		/// directly.
		/// </summary>
		private readonly CzgCommandManager _commandManager;

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="HdrElectricalEquipmentViewModel"/>.
		/// </summary>
		/// <param name="equipment">Элемент электрооборудования.</param>
		/// <param name="config">Конфигурация устройства.</param>
		/// <param name="parentList">Базовый список.</param>
		/// <param name="commandManager">Менеджер команд.</param>
		public HdrElectricalEquipmentViewModel(Equipment equipment, CzgConfig2 config,
			IList<HdrElectricalEquipmentViewModel> parentList, CzgCommandManager commandManager)
		{
			if(equipment == null) throw new ArgumentNullException("equipment");
			if(config == null) throw new ArgumentNullException("config");
			if(parentList == null) throw new ArgumentNullException("parentList");

			// Fields are assigned before Initialize because Initialize calls RefreshChains, which
			// reads _config rather than the config parameter.
			Equipment = equipment;
			_parentList = parentList;
			_config = config;
			_commandManager = commandManager;
			Initialize(Equipment, config);

		}

		private void Initialize(Equipment equipment, CzgConfig2 config)
		{
			#region Заполнение цепей

			ReadOnlyCollection<CzgImos2> imoses = config.Matrix.ImosList;
			CzgChainsList2 chainList = config.ChainList;

			// FirstOrDefault by Index gives null when the stored value is -1 or matches nothing,
			// so such rows start with no selection; if several entries share an index, the first
			// one wins.
			CzgChain2 currentChain = chainList.FirstOrDefault(i => i.Index == equipment.HdrCurrentChainApv);
			CzgChain2 voltageChain = chainList.FirstOrDefault(i => i.Index == equipment.HdrVoltageChainApv);
			CzgChain2 zeroCurrentChain = chainList.FirstOrDefault(i => i.Index == equipment.HdrZeroCurrentChainApv);
			CzgChain2 zeroVoltageChain = chainList.FirstOrDefault(i => i.Index == equipment.HdrZeroVoltageChainApv);
			CzgImos2 successfulOapv = imoses.FirstOrDefault(i => i.Index == equipment.HdrSuccessfulOapv);
			CzgImos2 unsuccessfulOapv = imoses.FirstOrDefault(i => i.Index == equipment.HdrUnsuccessfulOapv);
			CzgImos2 successfulTapv = imoses.FirstOrDefault(i => i.Index == equipment.HdrSuccessfulTapv);
			CzgImos2 unsuccessfulTapv = imoses.FirstOrDefault(i => i.Index == equipment.HdrUnsuccessfulTapv);
			CzgImos2 noCurrentDuration = imoses.FirstOrDefault(i => i.Index == equipment.HdrDurationOfNoCurrentPause);

			// The order of this array matters because the handler writes back through
			// ChainsSettings[0] to [3]. Slot 0 is current, 1 zero current, 2 voltage, 3 zero
			// voltage. Reordering it without changing the handler would write selections into the
			// wrong Equipment field.
			ChainsSettings = new[]
			                 	{
			                 		new ChainApvViewModel
			                 			{
			                 				ChainName = Resources.RowNameCurrentSign,
			                 				SelectedChain = currentChain,
			                 				ApvSettingType = ApvSettingType.CurrentChainApv
			                 			},
									new ChainApvViewModel
			                 			{
			                 				ChainName = Resources.RowNameZeroCurrentSign,
			                 				SelectedChain = zeroCurrentChain,
			                 				ApvSettingType = ApvSettingType.CurrentZeroChainApv
			                 			},
									new ChainApvViewModel
			                 			{
			                 				ChainName = Resources.RowNameVoltageSign,
			                 				SelectedChain = voltageChain,
			                 				ApvSettingType = ApvSettingType.VoltageChainApv
			                 			},
			                 		new ChainApvViewModel
			                 			{
			                 				ChainName = Resources.RowNameZeroVoltageSign,
			                 				SelectedChain = zeroVoltageChain,
			                 				ApvSettingType = ApvSettingType.VoltageZeroChainApv
			                 			}
			                 	};

			// Candidate lists are filled before the handlers are attached below, so property
			// changes raised during this first fill are not written back to Equipment.
			RefreshChains();

			#endregion

			#region Заполнение Имос

			// The same positional rule applies here: slots 0 to 4 match the handler's
			// ImosesApvSettings[0] to [4]. All rows share one IMOS list and carry this view model
			// as Owner.
			ImosesApvSettings = new[]{
				new ImosApvViewModel
			                 			{
			                 				ImosName = Resources.RowNameSuccessfulOapv,
			                 				DataSourceImoses = imoses,
			                 				SelectedImos = successfulOapv,
			                 				ApvSettingType = ApvSettingType.SuccessfulOapv,
											Owner = this
			                 			},
			                 		new ImosApvViewModel
			                 			{
			                 				ImosName = Resources.RowNameUnsuccessfulOapv,
			                 				DataSourceImoses = imoses,
			                 				SelectedImos = unsuccessfulOapv,
			                 				ApvSettingType = ApvSettingType.UnsuccessfulOapv,
											Owner = this
			                 			},
									new ImosApvViewModel
			                 			{
			                 				ImosName = Resources.RowNameSuccessfulTapv,
			                 				DataSourceImoses = imoses,
											SelectedImos = successfulTapv,
											ApvSettingType = ApvSettingType.SuccessfulTapv,
											Owner = this
			                 			},
			                 		new ImosApvViewModel
			                 			{
			                 				ImosName = Resources.RowNameUnsuccessfulTapv,
			                 				DataSourceImoses = imoses,
											SelectedImos = unsuccessfulTapv,
			                 				ApvSettingType = ApvSettingType.UnsuccessfulTapv,
											Owner = this
			                 			},
									new ImosApvViewModel
			                 			{
			                 				ImosName = Resources.RowNameNoCurrentDuration,
			                 				DataSourceImoses = imoses,
											SelectedImos = noCurrentDuration,
			                 				ApvSettingType = ApvSettingType.DurationOfNoCurrentPause,
											Owner = this
			                 			}
			};

			#endregion


			foreach(ChainViewModel chain in ChainsSettings)
			{
				// Removing the handler before adding it keeps one subscription per row, so a
				// single change is never handled twice.
				chain.PropertyChanged -= ElectricalEquipmentViewModel_SettingChanged;
				chain.PropertyChanged += ElectricalEquipmentViewModel_SettingChanged;
			}

			foreach(ImosApvViewModel setting in ImosesApvSettings)
			{
				setting.PropertyChanged -= ElectricalEquipmentViewModel_SettingChanged;
				setting.PropertyChanged += ElectricalEquipmentViewModel_SettingChanged;
			}
		}

		/// <summary>
		/// Dispatches on the sender's ApvSettingType and reacts only to that row kind's selection
		/// property, ignoring every other property change. The value is read from the fixed array
		/// slot, not from the sender, so it depends on the slot order set in Initialize. For
		/// example, clearing the zero voltage row raises SelectedChain on ChainsSettings[3], and
		/// Equipment.HdrZeroVoltageChainApv becomes -1.
		/// </summary>
		private void ElectricalEquipmentViewModel_SettingChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (sender == null) throw new NullReferenceException("sender");
			var setting = (IApvSetting)(sender);
			switch (setting.ApvSettingType)
			{
				case ApvSettingType.CurrentChainApv:
					if (e.PropertyName == "SelectedChain")
					{
						if (ChainsSettings[0].SelectedChain != null)
							Equipment.HdrCurrentChainApv = ChainsSettings[0].SelectedChain.Index;
						else
							Equipment.HdrCurrentChainApv = -1;
					}
					break;
				case ApvSettingType.CurrentZeroChainApv:
					if (e.PropertyName == "SelectedChain")
					{
						if (ChainsSettings[1].SelectedChain != null)
							Equipment.HdrZeroCurrentChainApv = ChainsSettings[1].SelectedChain.Index;
						else
							Equipment.HdrZeroCurrentChainApv = -1;
					}
					break;
				case ApvSettingType.VoltageChainApv:
					if (e.PropertyName == "SelectedChain")
					{
						if (ChainsSettings[2].SelectedChain != null)
							Equipment.HdrVoltageChainApv = ChainsSettings[2].SelectedChain.Index;
						else
							Equipment.HdrVoltageChainApv = -1;
					}
					break;
				case ApvSettingType.VoltageZeroChainApv:
					if (e.PropertyName == "SelectedChain")
					{
						if (ChainsSettings[3].SelectedChain != null)
							Equipment.HdrZeroVoltageChainApv = ChainsSettings[3].SelectedChain.Index;
						else
							Equipment.HdrZeroVoltageChainApv = -1;
					}
					break;
				case ApvSettingType.SuccessfulOapv:
					if (e.PropertyName == "SelectedImos")
					{
						if (ImosesApvSettings[0].SelectedImos != null)
							Equipment.HdrSuccessfulOapv = ImosesApvSettings[0].SelectedImos.Index;
						else
							Equipment.HdrSuccessfulOapv = -1;
					}
					break;
				case ApvSettingType.UnsuccessfulOapv:
					if (e.PropertyName == "SelectedImos")
					{
						if (ImosesApvSettings[1].SelectedImos != null)
							Equipment.HdrUnsuccessfulOapv = ImosesApvSettings[1].SelectedImos.Index;
						else
							Equipment.HdrUnsuccessfulOapv = -1;
					}
					break;
				case ApvSettingType.SuccessfulTapv:
					if (e.PropertyName == "SelectedImos")
					{
						if (ImosesApvSettings[2].SelectedImos != null)
							Equipment.HdrSuccessfulTapv = ImosesApvSettings[2].SelectedImos.Index;
						else
							Equipment.HdrSuccessfulTapv = -1;
					}
					break;
				case ApvSettingType.UnsuccessfulTapv:
					if (e.PropertyName == "SelectedImos")
					{
						if (ImosesApvSettings[3].SelectedImos != null)
							Equipment.HdrUnsuccessfulTapv = ImosesApvSettings[3].SelectedImos.Index;
						else
							Equipment.HdrUnsuccessfulTapv = -1;
					}
					break;
				case ApvSettingType.DurationOfNoCurrentPause:
					if (e.PropertyName == "SelectedImos")
					{
						if (ImosesApvSettings[4].SelectedImos != null)
							Equipment.HdrDurationOfNoCurrentPause = ImosesApvSettings[4].SelectedImos.Index;
						else
							Equipment.HdrDurationOfNoCurrentPause = -1;
					}
					break;
			}
		}

		/// <summary>
		/// Index has no change notification of its own because it is computed from the parent list.
		/// This call makes bindings re-read it, and it is needed after the list changes for the
		/// displayed number to update.
		/// </summary>
		internal void InvalidateIndex()
		{
			RaisePropertyChanged("Index");
		}

		/// <summary>
		/// Rebuilds every chain row's candidates from _config.ChainList, then has each row check
		/// its current selection against the new list.
		/// </summary>
		public void RefreshChains()
		{
			CzgChainsList2 chainList = _config.ChainList;

			foreach (ChainViewModel chain in ChainsSettings)
			{
					// Rows that are not ChainApvViewModel are skipped.
					var setting = (chain as ChainApvViewModel);
					if(setting != null)
					{
						switch(setting.ApvSettingType)
						{
							case ApvSettingType.CurrentChainApv:
								// The current row offers one chain per current group that has
								// exactly three chains and an allowed mode, using the group's
								// first chain as its entry. For example, current groups of 3, 1
								// and 3 chains, all with allowed modes, yield two candidates.
								chain.DataSourceChains = chainList.ChainGroups.Where(_ => _.SensorInputType == SensorInputType.Current
																					   && _.Chains.Count == ThreePhaseChainCount
																					   && _allowedChains.Contains(_.ChainMode))
									.Select(_ => _.Chains.First())
									.ToList();
								chain.CheckSelectedChain();
								break;
							case ApvSettingType.CurrentZeroChainApv:
								// The zero current row offers every single current chain whose
								// group mode is allowed, without counting chains per group.
								chain.DataSourceChains =
									chainList.Where(_ => _.SensorInputType == SensorInputType.Current && _allowedChains.Contains(_.ChainGroup.ChainMode))
											 .ToList();
								chain.CheckSelectedChain();
								break;
							case ApvSettingType.VoltageChainApv:
								// The same rule as the current row, applied to voltage groups.
								chain.DataSourceChains = chainList.ChainGroups.Where(_ => _.SensorInputType == SensorInputType.Voltage
																					   && _.Chains.Count == ThreePhaseChainCount
																					   && _allowedChains.Contains(_.ChainMode))
									.Select(_ => _.Chains.First())
									.ToList();
								chain.CheckSelectedChain();
								break;
							case ApvSettingType.VoltageZeroChainApv:
								// The same rule as the zero current row, applied to voltage
								// chains.
								chain.DataSourceChains =
									chainList.Where(
										_ => _.SensorInputType == SensorInputType.Voltage && _allowedChains.Contains(_.ChainGroup.ChainMode))
											 .ToList();
								chain.CheckSelectedChain();
								break;
						}
					}
			}
		}

		#region IOrderedViewModel

		/// <summary>
		/// IndexOf gives -1 when this item is not in the list, so Index is then 0; otherwise a list
		/// position of 2 shows as 3.
		/// </summary>
		public override int Index
		{
			get { return _parentList.IndexOf(this) + 1; }
		}

		#endregion

		/// <summary>
		/// Rows are built from the Equipment passed to the constructor, while the handler and Name
		/// read and write whatever object this property holds at that moment.
		/// </summary>
		public Equipment Equipment { get; set; }

		/// <summary>
		/// Validation limits the name to 128 characters, and the error text comes from resources.
		/// </summary>
		[StringLength(128, ErrorMessageResourceType = typeof(Resources),
			ErrorMessageResourceName = "EquipmentNameValidationErrorMessage")]
		public override string Name
		{
			get { return Equipment.Name; }
			set
			{
				if (_commandManager != null)
				{
					// The assignment runs as a command whose label is formatted with the new name;
					// either branch is followed by the Name change notification.
					_commandManager.Execute(new CzgCommand(
						string.Format(Resources.EquipmentNameChanged, value),
						() => Equipment.Name = value));
				}
				else
				{
					Equipment.Name = value;
				}
				RaisePropertyChanged("Name");
			}
		}

		/// <summary>
		/// Five rows in the order set in Initialize; the setter is private and only Initialize
		/// assigns it.
		/// </summary>
		public ImosApvViewModel[] ImosesApvSettings { get; private set; }
		
	}
}
