/*
 * View model for one switch-control entry: it exposes a CzgSwitchControl's settings (subtype,
 * interface, protocol, control model, assigned switch, name) for binding and builds the list of
 * signal parameter rows for it. Setters cascade. A new interface can reset the protocol, a new
 * protocol can reset the control model and rebuild the rows, and a new subtype can drop the
 * assigned switch. Resource data goes from DeviceSwitch through UpdateEvents, which rebuilds
 * Events and the totals, into UpdateValues, which works out per-phase counters for the selected
 * event. Live state, enable and local-control text comes from the Update*State methods. Each one
 * writes only the fields whose configured source type matches its data source and leaves the other
 * fields as they were.
 */
using System.Collections.Generic;
using System.Linq;
using Arm4.Model;
using Cfg.Properties;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG2;
using Melrevio.Switch;

namespace Arm4.View
{
	/// <summary>
	/// The owner is typed as SwitchUnitsViewModel, but UpdateParameters builds rows only when the
	/// owner is a SwitchUnitsSettingsViewModel.
	/// </summary>
	internal class SwitchControlViewModel : ViewModelBase<SwitchUnitsViewModel>
	{
		/// <summary>
		/// Maps each signal source type to its localized display name, taken from either the
		/// configuration resources or the library resources.
		/// </summary>
		public static Dictionary<SwitchSignalSourceType, string> SwitchStateSourceTypeNames =
			new Dictionary<SwitchSignalSourceType, string>
			{
				{SwitchSignalSourceType.Imos, Resources.LogicSignals},
				{SwitchSignalSourceType.ImosDp, Resources.InGooseDPS},
				{SwitchSignalSourceType.VirtualImos, Resources.BlockOfVirtualInputs},
				{SwitchSignalSourceType.SlBool, Melrevio.CZGLib.Properties.Resources.SlowLogicOutputsBool},
				{SwitchSignalSourceType.SlDp, Melrevio.CZGLib.Properties.Resources.SlowLogicOutputsDp},
				{SwitchSignalSourceType.InGooseBool, Melrevio.CZGLib.Properties.Resources.InGooseBool}
			};

		/// <summary>
		/// Source types offered for state rows when the configuration's Is4511Not5000 flag is
		/// false: the plain bool pair and the double-point form.
		/// </summary>
		public static List<SwitchSignalSourceType> StateSwitchTypeSourceDs = new List<SwitchSignalSourceType>
		{
			SwitchSignalSourceType.Imos,
			SwitchSignalSourceType.ImosDp
		};

		/// <summary>
		/// Source types offered for state rows when the configuration's Is4511Not5000 flag is true;
		/// UpdateParameters chooses between this list and StateSwitchTypeSourceDs.
		/// </summary>
		public static List<SwitchSignalSourceType> StateSwitchTypeSourceDs4511 = new List<SwitchSignalSourceType>
		{
			SwitchSignalSourceType.Imos,
			SwitchSignalSourceType.SlBool,
			SwitchSignalSourceType.SlDp,
			SwitchSignalSourceType.InGooseBool,
			SwitchSignalSourceType.ImosDp
		};

		/// <summary>
		/// Source types offered for the enable, substitution-sign and local-control rows when
		/// Is4511Not5000 is true; otherwise those rows get null.
		/// </summary>
		public static List<SwitchSignalSourceType> EnableSwitchTypeSourceDs4511 = new List<SwitchSignalSourceType>
		{
			SwitchSignalSourceType.Imos,
			SwitchSignalSourceType.InGooseBool,
			SwitchSignalSourceType.SlBool
		};

		/// <summary>
		/// Source types offered for the off-circuit and on-circuit rows when Is4511Not5000 is true.
		/// </summary>
		public static List<SwitchSignalSourceType> SwitchTypeSourceDs = new List<SwitchSignalSourceType>
		{
			SwitchSignalSourceType.Imos,
			SwitchSignalSourceType.VirtualImos
		};
		/// <summary>
		/// The model being edited; nearly every property reads and writes it directly, and its
		/// Owner.Owner is the device configuration used for versions, protocols and switches.
		/// </summary>
		public readonly CzgSwitchControl SwitchControl;
		/// <summary>
		/// Null when no switch is assigned; it is replaced whenever SwichIdx changes, and
		/// UpdateEvents and UpdateValues read it without a null check.
		/// </summary>
		public DeviceSwitch DeviceSwitch;
		private SwitchEventViewModel _selectedItem;

		public List<SwitchEventViewModel> Events { get; private set; }

		/// <summary>
		/// Events is null until UpdateEvents runs, so the setter's Contains check assumes
		/// UpdateEvents has run first.
		/// </summary>
		public SwitchEventViewModel SelectedItem
		{
			get { return _selectedItem; }
			set
			{
				// A null is accepted only when the current selection is no longer in Events, for
				// example after UpdateEvents has built new objects; otherwise null is ignored and
				// the old selection stays.
				if (value != null || !Events.Contains(_selectedItem)) _selectedItem = value;
				// The notification and the UpdateValues call run even when the value was rejected,
				// so the displayed rows are always recomputed.
				OnPropertyChanged("SelectedItem");
				UpdateValues();
			}
		}

		public bool HasSwitchResource
		{
			get { return SwitchControl?.Switch != null; }
		}

		public SwitchControlViewModel(SwitchUnitsViewModel owner, CzgSwitchControl switchControl) : base(owner)
		{
			// DeviceSwitch is built only when a switch is assigned. UpdateParameters runs before
			// SwitchResource is created, so the first rows are built while SwitchResource is still
			// null.
			SwitchControl = switchControl;
			if (SwitchControl.Switch != null)
				DeviceSwitch = new DeviceSwitch(SwitchControl.Owner.Owner, SwitchControl.Switch);
			UpdateParameters();
			SwitchResource = new SwitchResourceViewModel(this);
		}

		public int Index
		{
			// One-based for display; the model's Index 0 shows as 1, and a missing control shows
			// as 0.
			get { return SwitchControl?.Index + 1 ?? 0; }
		}

		public bool HasEvent
		{
			// False both when Events has not been built yet and when the switch has no events.
			get { return Events?.Any() == true; }
		}

		public bool HasDeviceSwitch
		{
			get { return DeviceSwitch != null; }
		}

		public SwitchControlType Type
		{
			get { return SwitchControl.Type; }
			set { SwitchControl.Type = value; }
		}

		public string TypeStr
		{
			get { return SwitchControlTypeNames.GetName(Type); }
		}

		public SwitchControlSubType SubType
		{
			get { return SwitchControl.SubType; }
			set
			{
				// Work runs only on a real change, but UpdateParameters below runs on every
				// assignment.
				if (SwitchControl.SubType != value)
				{
					SwitchControl.SubType = value;

					// The model realigns its start-signal bindings with the new subtype before the
					// switch list is filtered again.
					SwitchControl.SynchronizationBindingStartSignalsSwitch();

					// GetSwitchListInSelectedSw filters by subtype. If the assigned switch falls
					// outside the new filter, the first entry is chosen, and that entry is always
					// the "none" item with key 0, so the switch is cleared.
					if (SwitchList.All(sw => sw.Key != SwichIdx)) SwichIdx = SwitchList.FirstOrDefault().Key;
				}
				UpdateParameters();
			}
		}

		public string SubTypeStr
		{
			get { return SwitchControlTypeNames.GetName(SubType, SwitchControl.Owner.Owner.CzgVersion); }
		}

		public int Interface
		{
			get { return SwitchControl.Originator.Interface; }
			set
			{
				if (SwitchControl.Originator.Interface != value)
				{
					SwitchControl.Originator.Interface = value;

					// ProgramProtocols depends on the interface, so the protocol list is refreshed
					// before the current protocol is checked against it.
					OnPropertyChanged("ProgramProtocols");
					var source = ProgramProtocols;
					// When the current protocol is not allowed on the new interface, a new one is
					// picked: the IEC 61850 protocol if it is offered, otherwise the first offered
					// one. With an empty list the default pair gives key 0, which matches no
					// protocol.
					if (source.All(p => p.Key != Protocol))
					{
						var lzgProtocol61850 = SwitchControl.Owner.Owner.LZGConfig.ProgramProtocols.FirstOrDefault(p => p.IsIec61850);
						if (lzgProtocol61850 != null && source.Any(p => p.Key == lzgProtocol61850.Index + 1))
						{
							// Keys are one-based protocol indexes; an IEC 61850 protocol at Index
							// 2 has key 3.
							Protocol = source.FirstOrDefault(p => p.Key == lzgProtocol61850.Index + 1).Key;
						}
						else
						{
							Protocol = source.FirstOrDefault().Key;
						}
					}

					OnPropertyChanged("Interface");
				}
			}
		}

		public int Protocol
		{
			get { return SwitchControl.Originator.Protocol; }
			set
			{
				if (SwitchControl.Originator.Protocol != value)
				{
					SwitchControl.Originator.Protocol = value;
					OnPropertyChanged("Protocol");
					if (ControlModels.All(c => c.Key != CtlModel))
						CtlModel = ControlModels.FirstOrDefault().Key;
					// Parameter rows are rebuilt only when the owner has a switch-state source,
					// because the substitution-sign row and StateSourceTypeVisible depend on the
					// protocol.
					if (SwitchControl.Owner.HasSwitchStateSource)
						UpdateParameters();
				}
			}
		}

		public List<KeyValuePair<int, string>> ProgramProtocols
		{
			get
			{
				// Only protocols that can control a switch and list the current interface are
				// offered; keys are Index + 1, so 0 stays free for "nothing selected".
				return SwitchControl.Owner.Owner.LZGConfig.ProgramProtocols.Where(
					p => p.CanControlSwitch && p.Interfaces.Contains(SwitchControl.Originator.Interface)).Select(
						x => new KeyValuePair<int, string>(x.Index + 1, x.Name)
					).ToList();
			}
		}

		public bool IsProgramProtocol61850
		{
			get
			{
				// True only when the configuration has an IEC 61850 protocol, that protocol is
				// offered on the current interface, and it is the selected protocol.
				var lzgProtocol61850 = SwitchControl.Owner.Owner.LZGConfig.ProgramProtocols.FirstOrDefault(p => p.IsIec61850);
				if (lzgProtocol61850 == null) return false;
				return ProgramProtocols.Any(p => p.Key == lzgProtocol61850.Index + 1) &&
					   ProgramProtocols.FirstOrDefault(p => p.Key == lzgProtocol61850.Index + 1).Key == Protocol;
			}
		}

		/// <summary>
		/// One-based position in the configuration's full SwitchList, with 0 meaning none; a value
		/// of 3 picks SwitchList[2], whatever the filtered SwitchList shows.
		/// </summary>
		public int SwichIdx
		{
			get { return SwitchControl.Switch?.Index + 1 ?? 0; }
			set
			{
				if (SwichIdx != value)
				{
					SwitchControl.Switch = value == 0
						? null
						: SwitchControl.Owner.Owner.SwitchList[value - 1];
					// The device switch and the resource view are rebuilt for the new switch.
					DeviceSwitch = SwitchControl.Switch != null
						? new DeviceSwitch(SwitchControl.Owner.Owner, SwitchControl.Switch)
						: null;
					// The resource view model is built anew even when the switch is cleared, so
					// anything bound to the old instance must re-read SwitchResource.
					SwitchResource = new SwitchResourceViewModel(this);
					OnPropertyChanged("HasDeviceSwitch");
					OnPropertyChanged("HasSwitchResource");
					if (HasSwitchResource) OnPropertyChanged("SwitchResource");
				}
			}
		}

		public string SwichName
		{
			get { return SwitchControl?.Switch?.Name ?? "none"; }
		}

		public SwitchResourceViewModel SwitchResource { get; private set; }

		public List<KeyValuePair<int, string>> SwitchList
		{
			get
			{
				var list = GetSwitchListInSelectedSw()
						.Select(x => new KeyValuePair<int, string>(x.Index + 1, x.Name))
						.ToList();
				// The "none" entry with key 0 always comes first; the SubType setter relies on
				// this when it resets the switch.
				list.Insert(0, new KeyValuePair<int, string>(0, "none"));
				return list;
			}
		}

		private List<CZGSwitch> GetSwitchListInSelectedSw()
		{
			if (SwitchControl.Owner.Owner.SwitchControls.IsMergeSwitchResource ||
				SwitchControl.Owner.Owner.CzgVersion < "4.5.0.3")
				return SwitchControl.Owner.Owner.SwitchList.ToList();
			return
					SwitchControl.Owner.Owner.SwitchList.Where(
						sw => !(SwitchControl.SubType != SwitchControlSubType.Standart || sw.Phases.Count() != 1
								&& !(SwitchControl.Owner.Owner.CzgVersion >= "4.5.0.8")) ||
							   SwitchControl.SubType != SwitchControlSubType.Standart && sw.Phases.Count() == 3).ToList();
		}

		public string SwitchName
		{
			get { return SwitchControl.SwitchName; }
			set
			{
				var switchControls = SwitchControl.Owner;
				// Names must be unique among the controls in the same collection; the control
				// itself is excluded, so setting its current name again is allowed.
				if (switchControls.Any(x => x.SwitchName == value && x != SwitchControl))
				{
					// Throwing here aborts the assignment, so the model keeps its previous name.
					throw new System.ComponentModel.DataAnnotations.ValidationException(Resources.SwitchNameWitchNameAlreadyExists);
				}
				SwitchControl.SwitchName = value;
			}
		}

		public LzgCtlModelBase CtlModel
		{
			get { return SwitchControl.CtlModel; }
			set { SwitchControl.CtlModel = value; }
		}

		public List<KeyValuePair<LzgCtlModelBase, string>> ControlModels
		{
			get
			{
				if (SwitchControl.Owner.Owner.CzgVersion < "4.5.0.6")
				{
					return
						SwitchControl.Owner.Owner.LZGConfig.CtlModelList.Select(
							item => new KeyValuePair<LzgCtlModelBase, string>(item, item.Name)).ToList();
				}
				else
				{
					var source = new List<KeyValuePair<LzgCtlModelBase, string>>();
					// Newer versions offer the models of the protocol whose one-based key equals
					// Protocol, taking both of its sections. The result is empty when no protocol
					// matches or neither section exists.
					var lzgProtocol = SwitchControl.Owner.Owner.LZGConfig.ProgramProtocols.FirstOrDefault(p => p.Index + 1 == Protocol);
					if (lzgProtocol?.ControlModelSection != null)
						source.AddRange(lzgProtocol.ControlModelSection.Select(x => new KeyValuePair<LzgCtlModelBase, string>(x, x.Name)));
					if (lzgProtocol?.ControlModelMbSection != null)
						source.AddRange(lzgProtocol.ControlModelMbSection.Select(x => new KeyValuePair<LzgCtlModelBase, string>(x, x.Name)));

					return source;
				}
			}
		}

		public bool? ShowValue
		{
			// Null when no switch is assigned, so bindings can tell "no switch" apart from false.
			get { return SwitchControl?.Switch?.ResourceCalculatingShowing; }
		}

		public bool DisabledColumn => false;

		/// <summary>Текущее состояние ВВ</summary>
		private string _state;

		public string State
		{
			get { return _state; }
			set
			{
				_state = value;
				OnPropertyChanged("State");
			}
		}

		private string _stateA;

		public string StateA
		{
			get { return _stateA; }
			set
			{
				_stateA = value;
				OnPropertyChanged("StateA");
			}
		}

		private string _stateB;

		public string StateB
		{
			get { return _stateB; }
			set
			{
				_stateB = value;
				OnPropertyChanged("StateB");
			}
		}

		private string _stateC;

		public string StateC
		{
			get { return _stateC; }
			set
			{
				_stateC = value;
				OnPropertyChanged("StateC");
			}
		}

		/// <summary>Разрешение управления ВВ на отключение</summary>
		public string _enabledOn;

		public string EnabledOn
		{
			get { return _enabledOn; }
			set
			{
				_enabledOn = value;
				OnPropertyChanged("EnabledOn");
			}
		}

		private string _enabledOnA;

		public string EnabledOnA
		{
			get { return _enabledOnA; }
			set
			{
				_enabledOnA = value;
				OnPropertyChanged("EnabledOnA");
			}
		}

		private string _enabledOnB;

		public string EnabledOnB
		{
			get { return _enabledOnB; }
			set
			{
				_enabledOnB = value;
				OnPropertyChanged("EnabledOnB");
			}
		}

		private string _enabledOnC;

		public string EnabledOnC
		{
			get { return _enabledOnC; }
			set
			{
				_enabledOnC = value;
				OnPropertyChanged("EnabledOnC");
			}
		}

		/// <summary>Разрешение управления ВВ на включение</summary>
		private string _enabledOff;

		public string EnabledOff
		{
			get { return _enabledOff; }
			set
			{
				_enabledOff = value;
				OnPropertyChanged("EnabledOff");
			}
		}

		private string _enabledOffA;

		public string EnabledOffA
		{
			get { return _enabledOffA; }
			set
			{
				_enabledOffA = value;
				OnPropertyChanged("EnabledOffA");
			}
		}

		private string _enabledOffB;

		public string EnabledOffB
		{
			get { return _enabledOffB; }
			set
			{
				_enabledOffB = value;
				OnPropertyChanged("EnabledOffB");
			}
		}

		private string _enabledOffC;

		public string EnabledOffC
		{
			get { return _enabledOffC; }
			set
			{
				_enabledOffC = value;
				OnPropertyChanged("EnabledOffC");
			}
		}

		private string _local;

		public string Local
		{
			get { return _local; }
			set
			{
				_local = value;
				OnPropertyChanged("Local");
			}
		}

		private string _localA;

		public string LocalA
		{
			get { return _localA; }
			set
			{
				_localA = value;
				OnPropertyChanged("LocalA");
			}
		}

		private string _localB;

		public string LocalB
		{
			get { return _localB; }
			set
			{
				_localB = value;
				OnPropertyChanged("LocalB");
			}
		}

		private string _localC;

		public string LocalC
		{
			get { return _localC; }
			set
			{
				_localC = value;
				OnPropertyChanged("LocalC");
			}
		}
		/// <summary>Текущие показатели ресурса выключателя</summary>
		public List<SwitchRowViewModel> Values { get; private set; }

		/// <summary>Суммарный ресурс присоединения</summary>
		public List<SwitchRowViewModel> ValuesTotal { get; private set; }
		/// <summary>Параметры сигналов входящие в набор ВВ</summary>
		public List<SwitchParamViewModel> Params { get; private set; }

		/// <summary>
		/// Raised at the end of UpdateParameters, which runs after protocol changes whenever the
		/// owner has a switch-state source.
		/// </summary>
		public bool StateSourceTypeVisible => SwitchControl.Owner.HasSwitchStateSource && IsProgramProtocol61850;

		/// <summary>
		/// Обновить значение текущего ресурса ВВ в зависимости от выбранного события
		/// </summary>
		public void UpdateValues()
		{
			// For each phase this finds the last event of that phase whose Index - 1 is not after
			// the selected event's list position, and falls back to the phase's first event. With
			// a null selection IndexOf gives -1, so only the fallback applies. Example: A events
			// at positions 0 and 2, a B event at 1, and position 1 selected: A uses position 0, B
			// uses 1, and C has no event, so its values are 0.
			var lastEventA = Events.LastOrDefault(e => e.Index - 1 <= Events.IndexOf(SelectedItem) && e.Event.SwitchPhaseNo == 0)?.Event ??
				Events.FirstOrDefault(e => e.Event.SwitchPhaseNo == 0)?.Event;
			var lastEventB = Events.LastOrDefault(e => e.Index - 1 <= Events.IndexOf(SelectedItem) && e.Event.SwitchPhaseNo == 1)?.Event ??
				Events.FirstOrDefault(e => e.Event.SwitchPhaseNo == 1)?.Event;
			var lastEventC = Events.LastOrDefault(e => e.Index - 1 <= Events.IndexOf(SelectedItem) && e.Event.SwitchPhaseNo == 2)?.Event ??
				Events.FirstOrDefault(e => e.Event.SwitchPhaseNo == 2)?.Event;
			// DeviceSwitch must be non-null here, which holds only when a switch is assigned.
			Values = new List<SwitchRowViewModel>
			{
				new SwitchRowViewModel
				{
					// Start resource comes from the switch phases, not from events. A phase beyond
					// CZGSwitchPhases.Count shows 0, so a single-phase switch fills only ValA.
					Name = Resources.StartResource,
					ValA = DeviceSwitch.CZGSwitchPhases.Count > 0 ? DeviceSwitch.CZGSwitchPhases[0].StartResource : 0,
					ValB = DeviceSwitch.CZGSwitchPhases.Count > 1 ? DeviceSwitch.CZGSwitchPhases[1].StartResource : 0,
					ValC = DeviceSwitch.CZGSwitchPhases.Count > 2 ? DeviceSwitch.CZGSwitchPhases[2].StartResource : 0
				},
				new SwitchRowViewModel
				{
					Name = Resources.SwitchOffCount,
					Val = (lastEventA?.SwitchOffCount ?? 0) + (lastEventB?.SwitchOffCount ?? 0) + (lastEventC?.SwitchOffCount ?? 0),
					ValA = lastEventA?.SwitchOffCount ?? 0,
					ValB = lastEventB?.SwitchOffCount ?? 0,
					ValC = lastEventC?.SwitchOffCount ?? 0
				},
				new SwitchRowViewModel
				{
					Name = Resources.SwitchOnCount,
					Val = (lastEventA?.SwitchOnCount ?? 0) + (lastEventB?.SwitchOnCount ?? 0) + (lastEventC?.SwitchOnCount ?? 0),
					ValA = lastEventA?.SwitchOnCount ?? 0,
					ValB = lastEventB?.SwitchOnCount ?? 0,
					ValC = lastEventC?.SwitchOnCount ?? 0
				},
				new SwitchRowViewModel
				{
					Name = Resources.RestResource,
					ValA = lastEventA?.RestResource ?? 0,
					ValB = lastEventB?.RestResource ?? 0,
					ValC = lastEventC?.RestResource ?? 0
				}
			};
			OnPropertyChanged("Values");
		}

		/// <summary>
		/// Requires DeviceSwitch to be non-null. Each entry is numbered from 1 by its position, and
		/// UpdateValues depends on that numbering.
		/// </summary>
		public void UpdateEvents()
		{
			Events = new List<SwitchEventViewModel>();
			for (int i = 0; i < DeviceSwitch.Count; i++) Events.Add(new SwitchEventViewModel(this, DeviceSwitch[i], i + 1));
			OnPropertyChanged("Events");
			// The SelectedItem setter already calls UpdateValues, and the call at the end repeats
			// it after ValuesTotal is built.
			SelectedItem = Events.LastOrDefault();
			// Unlike Values, these rows show the switch's accumulated totals from DeviceSwitch and
			// its phases, independent of the selected event.
			ValuesTotal = new List<SwitchRowViewModel>
			{
				new SwitchRowViewModel
				{
					Name = Resources.StartResource,
					ValA = DeviceSwitch.CZGSwitchPhases.Count > 0 ? DeviceSwitch.CZGSwitchPhases[0].StartResource : 0,
					ValB = DeviceSwitch.CZGSwitchPhases.Count > 1 ? DeviceSwitch.CZGSwitchPhases[1].StartResource : 0,
					ValC = DeviceSwitch.CZGSwitchPhases.Count > 2 ? DeviceSwitch.CZGSwitchPhases[2].StartResource : 0
				},
				new SwitchRowViewModel
				{
					Name = Resources.SwitchOffCount,
					Val = DeviceSwitch.SwitchCountOff,
					ValA = DeviceSwitch.CZGSwitchPhases.Count > 0 ? DeviceSwitch.CZGSwitchPhases[0].SwitchOffCount : 0,
					ValB = DeviceSwitch.CZGSwitchPhases.Count > 1 ? DeviceSwitch.CZGSwitchPhases[1].SwitchOffCount : 0,
					ValC = DeviceSwitch.CZGSwitchPhases.Count > 2 ? DeviceSwitch.CZGSwitchPhases[2].SwitchOffCount : 0
				},
				new SwitchRowViewModel
				{
					Name = Resources.SwitchOnCount,
					Val = DeviceSwitch.SwitchCountOn,
					ValA = DeviceSwitch.CZGSwitchPhases.Count > 0 ? DeviceSwitch.CZGSwitchPhases[0].SwitchOnCount : 0,
					ValB = DeviceSwitch.CZGSwitchPhases.Count > 1 ? DeviceSwitch.CZGSwitchPhases[1].SwitchOnCount : 0,
					ValC = DeviceSwitch.CZGSwitchPhases.Count > 2 ? DeviceSwitch.CZGSwitchPhases[2].SwitchOnCount : 0
				},
				new SwitchRowViewModel
				{
					Name = Resources.ResidualResourcePercent,
					ValA = DeviceSwitch.CZGSwitchPhases.Count > 0 ? DeviceSwitch.CZGSwitchPhases[0].Resource : 0,
					ValB = DeviceSwitch.CZGSwitchPhases.Count > 1 ? DeviceSwitch.CZGSwitchPhases[1].Resource : 0,
					ValC = DeviceSwitch.CZGSwitchPhases.Count > 2 ? DeviceSwitch.CZGSwitchPhases[2].Resource : 0
				}
			};
			OnPropertyChanged("ValuesTotal");
			UpdateValues();
		}

		/// <summary>
		/// Slot 0 holds the overall switch state and slots 1 to 3 hold phases A to C. Text is empty
		/// unless both the off and on signals of the slot are CzgImos2 entries.
		/// </summary>
		private string GetStateImos(MemoryBlock mb, int idx)
		{
			var offImos = SwitchControl.OffOrDpStateSignals[idx] as CzgImos2;
			var onImos = SwitchControl.OnStateSignals[idx] as CzgImos2;
			if (offImos == null || onImos == null)
				return string.Empty;
			return GetState(mb, offImos.Index, onImos.Index);
		}

		private string GetState(MemoryBlock mb, int indexOff, int indexOn)
		{
			// Negative indexes come from IndexOf when a signal is not in the slow-logic list, and
			// give empty text.
			if (indexOff < 0 || indexOn < 0)
				return string.Empty;
			var off = mb.GetBitValue(indexOff);
			var on = mb.GetBitValue(indexOn);
			return GetStateName(on, off);
		}

		private string GetState(byte[] dataOff, int indexOff, byte[] dataOn, int indexOn)
		{
			if (indexOff < 0 || indexOn < 0)
				return string.Empty;
			// Bits are numbered least-significant first within each byte; bit 13 is bit 5 of byte
			// 1.
			var off = ((dataOff[indexOff >> 3] >> (indexOff & 7)) & 1) != 0;
			var on = ((dataOn[indexOn >> 3] >> (indexOn & 7) )& 1) != 0;
			return GetStateName(on, off);
		}

		private string GetStateDp(byte[] data, int index)
		{
			if (index < 0)
				return string.Empty;
			// A double-point value takes two adjacent bits starting at index, so the mask leaves 0
			// to 3; index 6 reads bits 6 and 7 of byte 0.
			var val = (data[index >> 3] >> (index & 7)) & 0b11;
			return GetStateName(val);
		}

		/// <summary>
		/// The bool pair encodes the same code as the double-point overload, with on as the high
		/// bit: on only is 2, off only is 1, both is 3 and neither is 0.
		/// </summary>
		private string GetStateName(bool bitOn, bool bitOff)
		{
			if (bitOn)
				return bitOff ? Resources.SwitchControlState3 : Resources.SwitchControlState2;
			return bitOff ? Resources.SwitchControlState1 : Resources.SwitchControlState0;
		}

		/// <summary>
		/// The default branch gives empty text for values outside 0 to 3, which the masked value
		/// from GetStateDp never produces.
		/// </summary>
		private string GetStateName(int value)
		{
			switch (value)
			{
				case 0:
					return Resources.SwitchControlState0;
				case 1:
					return Resources.SwitchControlState1;
				case 2:
					return Resources.SwitchControlState2;
				case 3:
					return Resources.SwitchControlState3;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Empty text when the slot holds no CzgImos2; otherwise the bit at the signal's own Index
		/// is shown as "1" or "0".
		/// </summary>
		private static string GetEnabled(MemoryBlock mb, CzgImos2 imos)
		{
			if (imos == null)
				return string.Empty;
			return mb.GetBitValue(imos.Index) ? "1" : "0";
		}

		private static string GetBitEnabled(MemoryBlock mb, int index)
		{
			if (index < 0) return string.Empty; 
			return mb.GetBitValue(index) ? "1" : "0";
		}

		private static string GetBitEnabled(byte[] data, int index)
		{
			if (index < 0) return string.Empty;
			return ((data[index >> 3] >> (index & 7)) & 1) != 0 ? "1" : "0";
		}

		/// <summary>
		/// Each group is written only when its source type is Imos. Here, unlike the GOOSE and
		/// slow-logic paths, per-phase enable values are read as well.
		/// </summary>
		public void UpdateImosState(MemoryBlock mb)
		{
			if (SwitchControl.StateSignalSourceType == SwitchSignalSourceType.Imos)
			{
				State = GetStateImos(mb, 0);
			}
			if (SwitchControl.PhaseStateSignalSourceType == SwitchSignalSourceType.Imos)
			{
				StateA = GetStateImos(mb, 1);
				StateB = GetStateImos(mb, 2);
				StateC = GetStateImos(mb, 3);
			}
			if (SwitchControl.OnOffEnableSourceType == SwitchSignalSourceType.Imos)
			{
				EnabledOn = GetEnabled(mb, SwitchControl.EnableOpenIndexes[0] as CzgImos2);
				EnabledOnA = GetEnabled(mb, SwitchControl.EnableOpenIndexes[1] as CzgImos2);
				EnabledOnB = GetEnabled(mb, SwitchControl.EnableOpenIndexes[2] as CzgImos2);
				EnabledOnC = GetEnabled(mb, SwitchControl.EnableOpenIndexes[3] as CzgImos2);
				EnabledOff = GetEnabled(mb, SwitchControl.EnableCloseIndexes[0] as CzgImos2);
				EnabledOffA = GetEnabled(mb, SwitchControl.EnableCloseIndexes[1] as CzgImos2);
				EnabledOffB = GetEnabled(mb, SwitchControl.EnableCloseIndexes[2] as CzgImos2);
				EnabledOffC = GetEnabled(mb, SwitchControl.EnableCloseIndexes[3] as CzgImos2);
			}
			if (SwitchControl.LocalControlSourceType == SwitchSignalSourceType.Imos)
			{
				Local = GetEnabled(mb, SwitchControl.LocalControlIndexes[0] as CzgImos2);
			}
			if (SwitchControl.PhaseLocalControlSourceType == SwitchSignalSourceType.Imos)
			{
				LocalA = GetEnabled(mb, SwitchControl.LocalControlIndexes[1] as CzgImos2);
				LocalB = GetEnabled(mb, SwitchControl.LocalControlIndexes[2] as CzgImos2);
				LocalC = GetEnabled(mb, SwitchControl.LocalControlIndexes[3] as CzgImos2);
			}
		}

		/// <summary>
		/// Each signal's bit offset is entry Index times the packet's SizeSignalInBuffer times 8;
		/// with Index 2 and size 4 the read starts at bit 64, which is byte 8, bit 0. A packet
		/// missing from gooseData leaves the field unchanged.
		/// </summary>
		public void UpdateGooseState(Dictionary<InGoosePacketSettings, byte[]> gooseData)
		{
			//получаем Off или Dp
			if (SwitchControl.StateSignalSourceType == SwitchSignalSourceType.ImosDp &&
				SwitchControl.OffOrDpStateSignals[0] is InGoosePacketDataEntry)
			{
				var offImos = SwitchControl.OffOrDpStateSignals[0] as InGoosePacketDataEntry;
				byte[] offByte;
				if (gooseData.TryGetValue(offImos.Owner, out offByte))
					State = GetStateDp(offByte, offImos.Index * offImos.Owner.SizeSignalInBuffer * 8);
			}
			else if (SwitchControl.StateSignalSourceType == SwitchSignalSourceType.InGooseBool &&
					 SwitchControl.OffOrDpStateSignals[0] is InGoosePacketDataEntry &&
					 SwitchControl.OnStateSignals[0] is InGoosePacketDataEntry)
			{
				var offImos = SwitchControl.OffOrDpStateSignals[0] as InGoosePacketDataEntry;
				var onImos = SwitchControl.OnStateSignals[0] as InGoosePacketDataEntry;
				byte[] offByte;
				byte[] onByte;
				if (gooseData.TryGetValue(offImos.Owner, out offByte) &&
					gooseData.TryGetValue(onImos.Owner, out onByte))
					State = GetState(offByte, offImos.Index * offImos.Owner.SizeSignalInBuffer * 8, onByte,
						onImos.Index * onImos.Owner.SizeSignalInBuffer * 8);
			}

			//фазы
			if (SwitchControl.PhaseStateSignalSourceType == SwitchSignalSourceType.ImosDp)
			{
				var offImos = SwitchControl.OffOrDpStateSignals[1] as InGoosePacketDataEntry;
				byte[] offByte;
				if (offImos != null && gooseData.TryGetValue(offImos.Owner, out offByte))
					StateA = GetStateDp(offByte, offImos.Index * offImos.Owner.SizeSignalInBuffer * 8);
				offImos = SwitchControl.OffOrDpStateSignals[2] as InGoosePacketDataEntry;
				if (offImos != null && gooseData.TryGetValue(offImos.Owner, out offByte))
					StateB = GetStateDp(offByte, offImos.Index * offImos.Owner.SizeSignalInBuffer * 8);
				offImos = SwitchControl.OffOrDpStateSignals[3] as InGoosePacketDataEntry;
				if (offImos != null && gooseData.TryGetValue(offImos.Owner, out offByte))
					StateC = GetStateDp(offByte, offImos.Index * offImos.Owner.SizeSignalInBuffer * 8);
			}
			else if (SwitchControl.PhaseStateSignalSourceType == SwitchSignalSourceType.InGooseBool)
			{
				var offImos = SwitchControl.OffOrDpStateSignals[1] as InGoosePacketDataEntry;
				var onImos = SwitchControl.OnStateSignals[1] as InGoosePacketDataEntry;
				byte[] offByte;
				byte[] onByte;
				if (offImos != null && gooseData.TryGetValue(offImos.Owner, out offByte) &&
					onImos != null && gooseData.TryGetValue(onImos.Owner, out onByte))
					StateA = GetState(offByte, offImos.Index * offImos.Owner.SizeSignalInBuffer * 8, onByte,
						onImos.Index * onImos.Owner.SizeSignalInBuffer * 8);

				offImos = SwitchControl.OffOrDpStateSignals[2] as InGoosePacketDataEntry;
				onImos = SwitchControl.OnStateSignals[2] as InGoosePacketDataEntry;
				if (offImos != null && gooseData.TryGetValue(offImos.Owner, out offByte) &&
					onImos != null && gooseData.TryGetValue(onImos.Owner, out onByte))
					StateB = GetState(offByte, offImos.Index * offImos.Owner.SizeSignalInBuffer * 8, onByte,
						onImos.Index * onImos.Owner.SizeSignalInBuffer * 8);

				offImos = SwitchControl.OffOrDpStateSignals[3] as InGoosePacketDataEntry;
				onImos = SwitchControl.OnStateSignals[3] as InGoosePacketDataEntry;
				if (offImos != null && gooseData.TryGetValue(offImos.Owner, out offByte) &&
					onImos != null && gooseData.TryGetValue(onImos.Owner, out onByte))
					StateC = GetState(offByte, offImos.Index * offImos.Owner.SizeSignalInBuffer * 8, onByte,
						onImos.Index * onImos.Owner.SizeSignalInBuffer * 8);
			}


			//разрешение управления
			if (SwitchControl.OnOffEnableSourceType == SwitchSignalSourceType.InGooseBool)
			{
				var offImos = SwitchControl.EnableOpenIndexes[0] as InGoosePacketDataEntry;
				byte[] bits;
				if (offImos != null && gooseData.TryGetValue(offImos.Owner, out bits))
					EnabledOn = GetBitEnabled(bits, offImos.Index * offImos.Owner.SizeSignalInBuffer * 8);
				offImos = SwitchControl.EnableCloseIndexes[0] as InGoosePacketDataEntry;
				if (offImos != null && gooseData.TryGetValue(offImos.Owner, out bits))
					EnabledOff = GetBitEnabled(bits, offImos.Index * offImos.Owner.SizeSignalInBuffer * 8);
			}

			//переключатель управления
			InGoosePacketDataEntry localImos;
			byte[] localBits;
			// The assignment inside the condition runs only when the source type matches, and the
			// lookup runs only when the cast succeeded.
			if (SwitchControl.LocalControlSourceType == SwitchSignalSourceType.InGooseBool &&
				(localImos = (SwitchControl.LocalControlIndexes[0] as InGoosePacketDataEntry)) != null &&
				gooseData.TryGetValue(localImos.Owner, out localBits))
			{
				Local = GetBitEnabled(localBits, localImos.Index * localImos.Owner.SizeSignalInBuffer * 8);
			}

			//фазы
			if (SwitchControl.PhaseLocalControlSourceType == SwitchSignalSourceType.InGooseBool)
			{
				var offImos = SwitchControl.LocalControlIndexes[1] as InGoosePacketDataEntry;
				byte[] bits;
				if (offImos != null && gooseData.TryGetValue(offImos.Owner, out bits))
					LocalA = GetBitEnabled(bits, offImos.Index * offImos.Owner.SizeSignalInBuffer * 8);
				offImos = SwitchControl.LocalControlIndexes[2] as InGoosePacketDataEntry;
				if (offImos != null && gooseData.TryGetValue(offImos.Owner, out bits))
					LocalB = GetBitEnabled(bits, offImos.Index * offImos.Owner.SizeSignalInBuffer * 8);
				offImos = SwitchControl.LocalControlIndexes[3] as InGoosePacketDataEntry;
				if (offImos != null && gooseData.TryGetValue(offImos.Owner, out bits))
					LocalC = GetBitEnabled(bits, offImos.Index * offImos.Owner.SizeSignalInBuffer * 8);
			}
		}

		public void UpdateSlBoolState(MemoryBlock mb)
		{
			// A slow-logic bool signal's position in this filtered list is its bit position in mb.
			// The list is rebuilt on every call from the static configuration, not from this
			// control's owner.
			var slBool = MainViewModel.T200Static.Config.Matrix.ImosList.Where(x => x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.SlBool)
				.ToList();

			if (SwitchControl.StateSignalSourceType == SwitchSignalSourceType.SlBool)
			{
				// A signal not found in the list gives -1, which GetState turns into empty text.
				State = GetState(mb, slBool.IndexOf(SwitchControl.OffOrDpStateSignals[0] as CzgImos2),
					slBool.IndexOf(SwitchControl.OnStateSignals[0] as CzgImos2));
			}
			if (SwitchControl.PhaseStateSignalSourceType == SwitchSignalSourceType.SlBool)
			{
				StateA = GetState(mb, slBool.IndexOf(SwitchControl.OffOrDpStateSignals[1] as CzgImos2),
					slBool.IndexOf(SwitchControl.OnStateSignals[1] as CzgImos2));
				StateB = GetState(mb, slBool.IndexOf(SwitchControl.OffOrDpStateSignals[2] as CzgImos2),
					slBool.IndexOf(SwitchControl.OnStateSignals[2] as CzgImos2));
				StateC = GetState(mb, slBool.IndexOf(SwitchControl.OffOrDpStateSignals[3] as CzgImos2),
					slBool.IndexOf(SwitchControl.OnStateSignals[3] as CzgImos2));
			}
			if (SwitchControl.OnOffEnableSourceType == SwitchSignalSourceType.SlBool)
			{
				EnabledOn = GetBitEnabled(mb, slBool.IndexOf(SwitchControl.EnableOpenIndexes[0] as CzgImos2));
				EnabledOff = GetBitEnabled(mb, slBool.IndexOf(SwitchControl.EnableCloseIndexes[0] as CzgImos2));
			}
			if (SwitchControl.LocalControlSourceType == SwitchSignalSourceType.SlBool)
			{
				Local = GetBitEnabled(mb, slBool.IndexOf(SwitchControl.LocalControlIndexes[0] as CzgImos2));
			}
			if (SwitchControl.PhaseLocalControlSourceType == SwitchSignalSourceType.SlBool)
			{
				LocalA = GetBitEnabled(mb, slBool.IndexOf(SwitchControl.LocalControlIndexes[1] as CzgImos2));
				LocalB = GetBitEnabled(mb, slBool.IndexOf(SwitchControl.LocalControlIndexes[2] as CzgImos2));
				LocalC = GetBitEnabled(mb, slBool.IndexOf(SwitchControl.LocalControlIndexes[3] as CzgImos2));
			}
		}

		public void UpdateSlDpState(MemoryBlock mb)
		{
			// Double-point slow-logic signals are packed two bits each, so position times 2 is the
			// bit offset; position 3 starts at bit 6. A signal not found gives -2 and therefore
			// empty text.
			var slDp = MainViewModel.T200Static.Config.Matrix.ImosList.Where(x => x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.SlDp)
				.ToList();

			if (SwitchControl.StateSignalSourceType == SwitchSignalSourceType.SlDp)
			{
				State = GetStateDp(mb.Data, slDp.IndexOf(SwitchControl.OffOrDpStateSignals[0] as CzgImos2) * 2);
			}
			if (SwitchControl.PhaseStateSignalSourceType == SwitchSignalSourceType.SlDp)
			{
				StateA = GetStateDp(mb.Data, slDp.IndexOf(SwitchControl.OffOrDpStateSignals[1] as CzgImos2) * 2);
				StateB = GetStateDp(mb.Data, slDp.IndexOf(SwitchControl.OffOrDpStateSignals[2] as CzgImos2) * 2);
				StateC = GetStateDp(mb.Data, slDp.IndexOf(SwitchControl.OffOrDpStateSignals[3] as CzgImos2) * 2);
			}
		}



		/// <summary>
		/// Rebuilds Params from scratch for the current version, subtype, protocol and source
		/// types, then notifies. An early return leaves the previous Params, which is null on the
		/// first call.
		/// </summary>
		public void UpdateParameters()
		{
			if (SwitchControl == null) return;
			var owner = SwitchControl.Owner.Owner;
			var owner2 = Owner as SwitchUnitsSettingsViewModel;
			if (owner2 == null) return;
			// The local flag is a version test, distinct from the configuration's own
			// Is4511Not5000 property used below to pick source lists.
			bool is4511Not5000 = owner.CzgVersion >= "4.5.0.8";
			bool institutional4503 = owner.CzgVersion >= "4.5.0.3";
			bool protocol61850UseMb = owner.CzgVersion >= "4.5.0.9"
									  && owner.CzgVersion != "5.0.0.0"
									  && owner.CzgVersion != "5.0.0.1"
									  && owner.LZGConfig.ProgramProtocols.FirstOrDefault(p => p.Index + 1 == SwitchControl.Originator.Protocol)?.IsIec61850 == true;
			// The Phase and PhaseControl subtypes get per-phase state rows, but only PhaseControl
			// gets per-phase enable and local-control rows.
			bool is4511NotSubtype0 = SubType == SwitchControlSubType.PhaseControl;
			bool is4511NotSubtype0or1 = SubType == SwitchControlSubType.Phase | is4511NotSubtype0;


			Params = new List<SwitchParamViewModel>();
			// Sources that use separate off and on signals get two rows, labelled off and on. A
			// double-point source needs one row, labelled as the plain state.
			var isVisibleSTATE = SwitchControl.StateSignalSourceType.In(SwitchSignalSourceType.Imos, SwitchSignalSourceType.SlBool,
				SwitchSignalSourceType.InGooseBool);
			string stateName = isVisibleSTATE ? Cfg.Properties.Resources.SCFormStOff : Cfg.Properties.Resources.State;
			var stateTypes = owner.Is4511Not5000 ? StateSwitchTypeSourceDs4511 : StateSwitchTypeSourceDs;
			// The integer argument is the slot in the signal array: 0 for the overall switch and 1
			// to 3 for phases A to C.
			Params.Add(new SwitchParamViewModel(this, SwitchControl, stateName, SwitchControl.OffOrDpStateSignals, 0, true,
				switchTypeSourceState: stateTypes));
			if (isVisibleSTATE)
			{
				stateName = Cfg.Properties.Resources.SCFormStOn;
				Params.Add(new SwitchParamViewModel(this, SwitchControl, stateName, SwitchControl.OnStateSignals, 0, true,
					switchTypeSourceState: stateTypes));
			}
			//параметры для фаз
			if (is4511NotSubtype0or1)
			{
				var isVisibleSTATE2 = SwitchControl.PhaseStateSignalSourceType.In(SwitchSignalSourceType.Imos,
					SwitchSignalSourceType.SlBool, SwitchSignalSourceType.InGooseBool);
				var stateName2 = isVisibleSTATE2 ? Cfg.Properties.Resources.SCFormStOff : Cfg.Properties.Resources.State;
				Params.Add(new SwitchParamViewModel(this, SwitchControl, stateName2 + " A", SwitchControl.OffOrDpStateSignals, 1,
					true, switchTypeSourceState: stateTypes));
				Params.Add(new SwitchParamViewModel(this, SwitchControl, stateName2 + " B", SwitchControl.OffOrDpStateSignals, 2, true,
					switchTypeSourceState: stateTypes));
				Params.Add(new SwitchParamViewModel(this, SwitchControl, stateName2 + " C", SwitchControl.OffOrDpStateSignals, 3, true,
					switchTypeSourceState: stateTypes));
				if (isVisibleSTATE2)
				{
					stateName2 = Cfg.Properties.Resources.SCFormStOn;
					Params.Add(new SwitchParamViewModel(this, SwitchControl, stateName2 + " A", SwitchControl.OnStateSignals, 1, true,
						switchTypeSourceState: stateTypes));
					Params.Add(new SwitchParamViewModel(this, SwitchControl, stateName2 + " B", SwitchControl.OnStateSignals, 2, true,
						switchTypeSourceState: stateTypes));
					Params.Add(new SwitchParamViewModel(this, SwitchControl, stateName2 + " C", SwitchControl.OnStateSignals, 3, true,
						switchTypeSourceState: stateTypes));
				}
			}
			var enableType = owner.Is4511Not5000 ? EnableSwitchTypeSourceDs4511 : null;
			if (!is4511NotSubtype0 || is4511Not5000)
				Params.Add(new SwitchParamViewModel(this, SwitchControl, Cfg.Properties.Resources.SCFormEnOff,
					SwitchControl.EnableOpenIndexes, 0, owner.Is4511Not5000, Cfg.Properties.Resources.ManagementPermission,
					enableType));

			if (institutional4503 && is4511NotSubtype0 && !is4511Not5000)
			{
				Params.Add(new SwitchParamViewModel(this, SwitchControl, Cfg.Properties.Resources.SCFormEnOff + " A",
						SwitchControl.EnableOpenIndexes, 1, owner.Is4511Not5000, Cfg.Properties.Resources.ManagementPermission, enableType));
				Params.Add(new SwitchParamViewModel(this, SwitchControl, Cfg.Properties.Resources.SCFormEnOff + " B",
						SwitchControl.EnableOpenIndexes, 2, owner.Is4511Not5000, Cfg.Properties.Resources.ManagementPermission, enableType));
				Params.Add(new SwitchParamViewModel(this, SwitchControl, Cfg.Properties.Resources.SCFormEnOff + " C",
						SwitchControl.EnableOpenIndexes, 3, owner.Is4511Not5000, Cfg.Properties.Resources.ManagementPermission, enableType));
			}

			if (!is4511NotSubtype0 || is4511Not5000)
				Params.Add(new SwitchParamViewModel(this, SwitchControl, Cfg.Properties.Resources.SCFormEnOn,
					SwitchControl.EnableCloseIndexes, 0, owner.Is4511Not5000, Cfg.Properties.Resources.ManagementPermission, enableType));

			if (institutional4503 && is4511NotSubtype0 && !is4511Not5000)
			{
				Params.Add(new SwitchParamViewModel(this, SwitchControl, Cfg.Properties.Resources.SCFormEnOn + " A",
						SwitchControl.EnableCloseIndexes, 1, owner.Is4511Not5000, Cfg.Properties.Resources.ManagementPermission, enableType));
				Params.Add(new SwitchParamViewModel(this, SwitchControl, Cfg.Properties.Resources.SCFormEnOn + " B",
						SwitchControl.EnableCloseIndexes, 2, owner.Is4511Not5000, Cfg.Properties.Resources.ManagementPermission, enableType));
				Params.Add(new SwitchParamViewModel(this, SwitchControl, Cfg.Properties.Resources.SCFormEnOn + " C",
						SwitchControl.EnableCloseIndexes, 3, owner.Is4511Not5000, Cfg.Properties.Resources.ManagementPermission, enableType));
			}

			if (protocol61850UseMb)
				Params.Add(new SwitchParamViewModel(
						this, SwitchControl, Cfg.Properties.Resources.SubstitutionSign, SwitchControl.SubstitutionSignIndexes, 0,
						owner.Is4511Not5000, Cfg.Properties.Resources.ManagementPermission, enableType));
			Params.Add(new SwitchParamViewModel(this, SwitchControl, Cfg.Properties.Resources.SCFormLocalControl,
					SwitchControl.LocalControlIndexes, 0, owner.Is4511Not5000, switchTypeSourceState: enableType));

			if (institutional4503 && is4511NotSubtype0)
			{
				Params.Add(new SwitchParamViewModel(this, SwitchControl, Cfg.Properties.Resources.SCFormLocalControl + " A",
						SwitchControl.LocalControlIndexes, 1, owner.Is4511Not5000, switchTypeSourceState: enableType));
				Params.Add(new SwitchParamViewModel(this, SwitchControl, Cfg.Properties.Resources.SCFormLocalControl + " B",
						SwitchControl.LocalControlIndexes, 2, owner.Is4511Not5000, switchTypeSourceState: enableType));
				Params.Add(new SwitchParamViewModel(this, SwitchControl, Cfg.Properties.Resources.SCFormLocalControl + " C",
						SwitchControl.LocalControlIndexes, 3, owner.Is4511Not5000, switchTypeSourceState: enableType));
			}

			var typeOnSource = owner.Is4511Not5000 ? SwitchTypeSourceDs : null;

			// Off-circuit and on-circuit rows exist only below version 5.0.0.0.
			if (owner.CzgVersion < "5.0.0.0")
			{
				Params.Add(new SwitchParamViewModel(this, SwitchControl, Cfg.Properties.Resources.SCFormOffCircuit,
					SwitchControl.OffSignalIndexes, 0, owner.Is4511Not5000, switchTypeSourceState: typeOnSource));

				Params.Add(new SwitchParamViewModel(this, SwitchControl, Cfg.Properties.Resources.SCFormOnCircuit,
					SwitchControl.OnSignalIndexes, 0, owner.Is4511Not5000, switchTypeSourceState: typeOnSource));
			}

			OnPropertyChanged("Params");
			// StateSourceTypeVisible also depends on the protocol, so it is refreshed with the
			// rows.
			OnPropertyChanged("StateSourceTypeVisible");
		}
	}
}
