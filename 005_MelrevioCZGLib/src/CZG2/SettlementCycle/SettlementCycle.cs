using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.SettlementCycle
{
	/// <summary>
	/// Контур расчета уставок.
	/// </summary>
	[Serializable]
	public class SettlementCycle : CzgComponent2
	{
		#region Константы

		/// <summary>
		/// Application ids for the per-signal GOOSE pairs built in SyncIec61850. With role Primary
		/// the incoming packet gets PrimaryAppId and the outgoing one gets SecondaryAppId. With
		/// role Secondary the two are reversed, so each side's outgoing id equals the other side's
		/// incoming id.
		/// </summary>
		private const int PrimaryAppId = 2;

		private const int SecondaryAppId = 1;

		#endregion // Константы

		#region Поля

		/// <summary>
		/// Синхронизация включена.
		/// </summary>
		public CZGParameter<bool> SyncEnabledParameter;

		/// <summary>
		/// Параметры GOOSE сообщения для синхронизации.
		/// </summary>
		public CZGParameter<GoosePacketSettings> GooseParameter;

		/// <summary>
		/// Роль синхронизации.
		/// </summary>
		public CZGParameter<SCSyncRole> SyncRoleParameter;

		/// <summary>
		/// Сигнал блокировки.
		/// </summary>
		public CZGParameter<CzgImos2> BlockSigngalParameter;

		/// <summary>
		/// Интерфейс для синхронизации.
		/// </summary>
		public CZGParameter<CZGInterface> EthernetInterfaceParameter;

		#endregion // Поля

		#region Свойства

		/// <summary>
		/// Внутреннее имя.
		/// </summary>
		public override string ComponentName { get { return "CpLogicCycleSynch"; } }

		/// <summary>
		/// Сигналы расчетных циклов.
		/// </summary>
		public SettlementCycleSignalsList SettlementCycleSignals { get; private set; }

		/// <summary>
		/// Сигналы расчетных циклов, которые автоматически добавляются в список СИМОСов.
		/// </summary>
		public AutoSettlementSignalsList AutoSettlementSignalsList { get; private set; }

		/// <summary>
		/// Типы сервисных сигналов, которые были удалены. При синхронизации списка AutoSettlementSignalsList не будут создаваться удаленные сигналы
		/// </summary>
		public CzgList<ServiceSettlementCycleSignalType> RemovedServiceSettlementCycleTypes { get; set; } 

		#endregion // Свойства

		#region Конструктор

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="owner">Конфигурация.</param>
		public SettlementCycle(CzgConfig2 owner)
		: base(owner)
		{
			// Both lists must exist before the event subscriptions below, because the handlers
			// read them.
			SettlementCycleSignals = new SettlementCycleSignalsList(owner);
			AutoSettlementSignalsList = new AutoSettlementSignalsList(owner);
			BlockSigngalParameter = CreateCzgParameter<CzgImos2>(null);
			SyncRoleParameter = CreateCzgParameter<SCSyncRole>(SCSyncRole.None);
			GooseParameter = CreateCzgParameter<GoosePacketSettings>(null);
			SyncEnabledParameter = CreateCzgParameter<bool>(false);
			RemovedServiceSettlementCycleTypes = CreateCZGSimpleList<ServiceSettlementCycleSignalType>();

			// The default sync interface is the first Ethernet interface of the owner. It is null
			// when there is none.
			var lapnuInterfaces = owner.InterfaceList.Where(i => i.IsEthernet).ToArray();

			EthernetInterfaceParameter = CreateCzgParameter(lapnuInterfaces.Length > 0 ? lapnuInterfaces[0] : lapnuInterfaces.FirstOrDefault());

			var cfg = (CzgConfig2)CzgConfig;
			// Added and moved rows only need dangling IMOS references cleared. Removed rows also
			// go through MatrixOnRowRemoved, which records the removal so the row is not
			// recreated.
			cfg.Matrix.RowAdded += ImosListChanged;
			cfg.Matrix.RowRemoved += MatrixOnRowRemoved;
			cfg.Matrix.RowMoved += ImosListChanged;

			// The per-element handlers skip their work while the list is in a batch.
			// BatchChangingComplete then runs the sync once for the whole batch.
			SettlementCycleSignals.ElementAddedTrigger += SettlementCycleSignalsOnElementAddedTrigger;
			SettlementCycleSignals.ElementRemovedTrigger += SettlementCycleSignalsOnElementRemovedTrigger;
			SettlementCycleSignals.ElementCzgParamenterChangedTrigger += SettlementCycleSignalsOnElementCzgParamenterChangedTrigger;
			SettlementCycleSignals.BatchChangingComplete += SettlementCycleSignalsOnBatchChangingComplete;

			// A change of the client's functionality code may remove every settlement-cycle signal
			// (see FunctionalityCodeEventHandler).
			cfg.Client.FunctionalityCodeEventHandler += FunctionalityCodeEventHandler;
			AutoSettlementSignalsList.ElementAddedTrigger += AutoSettlementSignalsListTrigger;
			AutoSettlementSignalsList.ElementRemovedTrigger += AutoSettlementSignalsListTrigger;
			AutoSettlementSignalsList.BatchChangingComplete += AutoSettlementSignalsListOnBatchChangingComplete;

		}

		/// <summary>
		/// Rebuilds the matrix rows after a single add or remove in the auto list. Inside a batch
		/// it does nothing and leaves the work to AutoSettlementSignalsListOnBatchChangingComplete.
		/// </summary>
		private void AutoSettlementSignalsListTrigger(object sender, CzgElementEventArgs<AutoSettlementSignal> e)
		{
			if (AutoSettlementSignalsList.InBatchChanging)
				return;

			SyncImosList();
		}

		private void AutoSettlementSignalsListOnBatchChangingComplete(object sender, CzgEventArgs e)
		{
			SyncImosList();
		}

		/// <summary>
		/// Only parameters that affect which auto signals exist, or how they are sent over GOOSE,
		/// trigger a resync. Other parameter edits are ignored here.
		/// </summary>
		private void SettlementCycleSignalsOnElementCzgParamenterChangedTrigger(object sender,
			CzgElementParameterValueChangedEventArgs<ICzgElement, ICzgParameter> e)
		{
			// For a receiving signal, only a change of its source signal matters. It is tested
			// separately because the element may also match the SettlementCycleSignal branch
			// below.
			var rcsSignal = e.Element as ReceivingSettlementCycleSignal;
			if (rcsSignal != null)
			{
				if (e.CZGParameter == rcsSignal.SourceSignalParam)
				{
					SyncAutoSettlementSignalsList();
					SyncIec61850();
				}
			}
			var signal = e.Element as SettlementCycleSignal;
			if (signal != null)
			{
				if (e.CZGParameter.In(signal.SyncModeParam, signal.TISyncModeParam, signal.SourceLinkParam,
					signal.QualityFlagParam, signal.UnreliabilitySignalParameter, signal.ActionAfterFixParam,
					signal.ManualEnterParam, signal.TechnologicalRrangeEnableParam, signal.NonChangeControlTimeParam,
					signal.NonChangeControlDeltaParam, signal.DifferenceBetweenKitsDeltaParam))
				{
					SyncAutoSettlementSignalsList();
					SyncIec61850();
				}
			}
		}

		/// <summary>
		/// Inside one batch, removes every settlement-cycle signal when the functionality code is
		/// anything other than 6. The batch end then runs a single auto-list and IEC 61850 sync.
		/// SyncRoleChanged runs whether or not anything was removed.
		/// </summary>
		private void FunctionalityCodeEventHandler(object sender, EventArgs e)
		{
			var config = CzgConfig as CzgConfig2;
			if (config == null || config.ConfigState == CzgConfigState.Loading || !config.SettlementCycleSupported())
				return;

			SettlementCycleSignals.BeginBatchChanging();

			if (config.Client.FuncCode != 6)
			{
				foreach (var signal in SettlementCycleSignals.ToArray())
					SettlementCycleSignals.Remove(signal);
			}

			SettlementCycleSignals.EndBatchChanging();
			SyncRoleChanged();
		}

		/// <summary>
		/// After a single removal the auto list and the IEC 61850 packets are resynced first. Then
		/// the removed signal's own GOOSE entries and data-set members are released. This step is
		/// needed because SyncIec61850 only walks signals still in the list and would never reach
		/// this one.
		/// </summary>
		private void SettlementCycleSignalsOnElementRemovedTrigger(object sender, CzgElementEventArgs<SettlementCycleSignal> e)
		{
			if (SettlementCycleSignals.InBatchChanging)
				return;
			SyncAutoSettlementSignalsList();
			SyncIec61850();

			ClearIec61850Syncs(e.Element);
		}

		/// <summary>
		/// Only the auto list is rebuilt on an add. IEC 61850 entries are rebuilt on parameter
		/// changes, removals and batch completion.
		/// </summary>
		private void SettlementCycleSignalsOnElementAddedTrigger(object sender, CzgElementEventArgs<SettlementCycleSignal> e)
		{
			if (!SettlementCycleSignals.InBatchChanging)
				SyncAutoSettlementSignalsList();
		}

		private void SettlementCycleSignalsOnBatchChangingComplete(object sender, CzgEventArgs e)
		{
			SyncAutoSettlementSignalsList();
			SyncIec61850();
		}

		#endregion // Конструктор

		#region Методы

		/// <summary>
		/// Включить или выключить синхронизацию контура расчета уставок.
		/// </summary>
		public bool SyncEnabled
		{
			get { return GetCzgParameterValue(SyncEnabledParameter); }
			set
			{
				if (SyncEnabledParameter == value)
				{
					return;
				}

				// After storing the flag, the slow logic output is ensured, the role packet is
				// rebuilt or dropped, and the per-signal packets are rebuilt or cleared. All three
				// read SyncEnabled, so the value must be stored first.
				SetCzgParameterValue(SyncEnabledParameter, value);

				SyncCpLogic();
				SyncRoleChanged();
				SyncIec61850();
			}
		}

		/// <summary>
		/// Получить или задать параметры Goose для синхронизации.
		/// </summary>
		public GoosePacketSettings Goose
		{
			get { return GetCzgParameterValue(GooseParameter); }
			set
			{
				if (Goose == value)
				{
					return;
				}

				SetCzgParameterValue(GooseParameter, value);
			}
		}

		/// <summary>
		/// Получить или задать роль синхронизации.
		/// </summary>
		public SCSyncRole SyncRole
		{
			get { return GetCzgParameterValue(SyncRoleParameter); }
			set
			{
				if (SyncRoleParameter == value)
				{
					return;
				}
				// The MAC addresses and application ids are swapped only when switching directly
				// between two real roles. This runs before the new role is stored, while
				// SwapMacAddresses still sees the current state. Switching to or from None instead
				// leads SyncIec61850 to clear or rebuild the packets.
				if (SyncRole != SCSyncRole.None && value != SCSyncRole.None)
					SwapMacAddresses();

				SetCzgParameterValue(SyncRoleParameter, value);
				SyncRoleChanged();
				SyncIec61850();
			}
		}

		/// <summary>
		/// Получить или задать сигнал блокировки.
		/// </summary>
		public CzgImos2 BlockSignal
		{
			get { return GetCzgParameterValue(BlockSigngalParameter); }
			set
			{
				if (BlockSignal == value)
				{
					return;
				}

				SetCzgParameterValue(BlockSigngalParameter, value);
			}
		}

		/// <summary>
		/// Получить или задать интерфейс для синхронизации.
		/// </summary>
		public CZGInterface EthernetInterface
		{
			get { return GetCzgParameterValue(EthernetInterfaceParameter); }
			set
			{
				if (EthernetInterface == value)
				{
					return;
				}

				SetCzgParameterValue(EthernetInterfaceParameter, value);
				// The new interface is pushed into the NetworkInterfaceIndex of every outgoing
				// packet this component owns.
				SyncEthernetInterface();
			}
		}


		/// <summary>
		/// Метод, обрабатывающий изменения в таблице СИМОСов.
		/// </summary>
		/// <param name="sender">Отправитель события.</param>
		/// <param name="e">Действие с элементом во время события.</param>
		private void ImosListChanged(object sender, CzgElementEventArgs<CzgMatrixRow2> e)
		{
			// Any IMOS reference that no longer points to a row of the matrix is set to null. This
			// covers the block signal and each signal's manual-enter, unreliability and allow
			// signals.
			if (Owner?.Matrix?.ImosList == null) return;
			if (!Owner.Matrix.ImosList.Contains(BlockSignal))
				BlockSignal = null;
			SettlementCycleSignals.Each(x =>
			{
				if (!Owner.Matrix.ImosList.Contains(x.ManualEnterSignal))
					x.ManualEnterSignal = null;
				if (!Owner.Matrix.ImosList.Contains(x.UnreliabilitySignal))
					x.UnreliabilitySignal = null;
				if (!Owner.Matrix.ImosList.Contains(x.AllowSignal))
					x.AllowSignal = null;
			}
				);
		}

		/// <summary>
		/// Reconciles AutoSettlementSignalsList with the current state in one batch. Service
		/// signals exist for every service type not in RemovedServiceSettlementCycleTypes. Specific
		/// signals exist for each settlement-cycle signal and each type that
		/// GetSettlementCycleSignalsTypes returns for it. Stale entries are removed first and
		/// missing ones are added after. The finally block always ends the batch, even on the early
		/// return.
		/// </summary>
		public void SyncAutoSettlementSignalsList()
		{
			var config = CzgConfig as CzgConfig2;
			if (config == null || config.ConfigState == CzgConfigState.Loading || !config.SettlementCycleSupported()) return;
			try
			{
				AutoSettlementSignalsList.BeginBatchChanging();
				// This is a snapshot, so that removing entries during the loops below does not
				// change what is being enumerated.
				var existingSignals = AutoSettlementSignalsList.ToList();
				List<ServiceSettlementCycleSignalType> serviceTypeToCreate;
				// With no LAPNU settlement cycle (СontainsLapnuSettlementCycle false), the whole
				// auto list is emptied.
				if (!config.СontainsLapnuSettlementCycle())
				{
					foreach (var signal in existingSignals)
						AutoSettlementSignalsList.Remove(signal);
					return;
				}

				serviceTypeToCreate = GetServiceSignalTypes();

				foreach (var subSignal in existingSignals)
				{
					var serviceSignal = subSignal as ServiceAutoSettlementSignal;
					if (serviceSignal != null)
					{
						if (!serviceTypeToCreate.Contains(serviceSignal.ServiceCalcCycleSignalType))
							AutoSettlementSignalsList.Remove(subSignal);
						continue;
					}
					var specificSignal = subSignal as SpecificAutoSettlementSignal;
					if (specificSignal != null)
					{
						// A specific signal is dropped when its owning settlement-cycle signal is
						// gone, or when that signal no longer produces this type.
						if (!SettlementCycleSignals.Contains(specificSignal.SCycleSignal))
						{
							AutoSettlementSignalsList.Remove(subSignal);
							continue;
						}
						var cycleSignalTypes = specificSignal.SCycleSignal.GetSettlementCycleSignalsTypes();
						if (!cycleSignalTypes.Contains(specificSignal.SettlementCycleSignalType))
							AutoSettlementSignalsList.Remove(subSignal);
					}
				}

				// Existence is checked against the snapshot taken before removals. A type is added
				// only if no service signal for it existed at the start.
				foreach (var sType in serviceTypeToCreate)
				{
					var existingAutoSignal = existingSignals.OfType<ServiceAutoSettlementSignal>().FirstOrDefault(x => x.ServiceCalcCycleSignalType == sType);
					if (existingAutoSignal == null)
						AddAutoSettlementSignal(sType);
				}

				// Any missing (signal, type) pair is added. AddAutoSettlementSignal places it next
				// to the same signal's other entries.
				foreach (var cycleSignals in SettlementCycleSignals)
				{
					var sTypes = cycleSignals.GetSettlementCycleSignalsTypes();
					foreach (var sType in sTypes)
					{
						var existingAutoSignal = existingSignals.OfType<SpecificAutoSettlementSignal>().FirstOrDefault(x => x.SCycleSignal == cycleSignals && x.SettlementCycleSignalType == sType);
						if (existingAutoSignal == null)
							AddAutoSettlementSignal(cycleSignals, sType);
					}
				}
			}
			finally
			{
				AutoSettlementSignalsList.EndBatchChanging();
			}
		}

		/// <summary>
		/// Keeps service signals as a prefix of the list, sorted by enum value. The index counts
		/// leading service signals with a smaller type and stops at the first one that is not.
		/// Example: with service types valued 0 and 2 at positions 0 and 1, inserting type 1 gives
		/// index 1.
		/// </summary>
		public void AddAutoSettlementSignal(ServiceSettlementCycleSignalType type)
		{
			var index = 0;
			foreach (var subSignal in AutoSettlementSignalsList)
			{
				var serviceSignal = subSignal as ServiceAutoSettlementSignal;
				if (serviceSignal != null && serviceSignal.ServiceCalcCycleSignalType < type)
					index++;
				else
					break;
			}
			var newSignal = new ServiceAutoSettlementSignal(type);
			// An explicit add cancels an earlier explicit removal, so later syncs keep this type.
			if (RemovedServiceSettlementCycleTypes.Contains(type))
				RemovedServiceSettlementCycleTypes.Remove(type);
			AutoSettlementSignalsList.Insert(index, newSignal);
		}

		/// <summary>
		/// Records the type in RemovedServiceSettlementCycleTypes before removing it. Because of
		/// this record, SyncAutoSettlementSignalsList does not recreate it. If no such signal is in
		/// the list, nothing is recorded.
		/// </summary>
		public void RemoveAutoSettlementSignal(ServiceSettlementCycleSignalType type)
		{
			var signal = AutoSettlementSignalsList.FirstOrDefault(x =>
			{
				var serviceSignal = x as ServiceAutoSettlementSignal;
				return serviceSignal != null && serviceSignal.ServiceCalcCycleSignalType == type;
			});

			if (signal != null)
			{
				if (!RemovedServiceSettlementCycleTypes.Contains(type))
					RemovedServiceSettlementCycleTypes.Add(type);
				AutoSettlementSignalsList.Remove(signal);
			}
		}

		/// <summary>
		/// Same idea for a specific signal: the type is taken off the signal's own removed set, and
		/// the entry is inserted at the position GetInsertIndex finds among that signal's other
		/// entries.
		/// </summary>
		public void AddAutoSettlementSignal(SettlementCycleSignal signal, CycleSignalsImosType type)
		{
			var index = GetInsertIndex(signal, type);
			var newSignal = new SpecificAutoSettlementSignal(signal, type);
			signal.RemoveFromRemovedType(type);
			AutoSettlementSignalsList.Insert(index, newSignal);
		}

		/// <summary>
		/// Marks the type as removed on the owning signal, so the next sync does not recreate this
		/// entry.
		/// </summary>
		public void RemoveAutoSettlementSignal(SettlementCycleSignal signal, CycleSignalsImosType type)
		{
			var subSignal = AutoSettlementSignalsList.FirstOrDefault(x =>
			{
				var specificSignal = x as SpecificAutoSettlementSignal;
				return specificSignal != null && specificSignal.SCycleSignal == signal && specificSignal.SettlementCycleSignalType == type;
			});
			if (subSignal != null)
			{
				signal.AddToRemovedType(type);
				AutoSettlementSignalsList.Remove(subSignal);
			}
		}

		/// <summary>
		/// Finds where a new entry for signal and type goes among that signal's existing entries,
		/// ordered by SettlementCycleSignal.SignalsOrder. It prefers the slot right after the
		/// nearest entry with a lower order. Failing that, it takes the slot before the nearest
		/// entry with a higher order. Failing both, it appends at the end.
		/// </summary>
		private int GetInsertIndex(SettlementCycleSignal signal, CycleSignalsImosType type)
		{
			var biggerIdx = -1; var smallerIdx = -1;
			var minBigger = int.MaxValue; var minSmaller = int.MaxValue;
			for (var i = 0; i < AutoSettlementSignalsList.Count; i++)
			{
				var specificSignal = AutoSettlementSignalsList[i] as SpecificAutoSettlementSignal;
				if (specificSignal == null || specificSignal.SCycleSignal != signal)
					continue;

				// diff is positive when the existing entry comes before the new type in
				// SignalsOrder. Example: with orders 0 at index 3 and 2 at index 4, inserting
				// order 1 meets diff 1 at i=3 and returns 4.
				var diff = SettlementCycleSignal.SignalsOrder[type] - SettlementCycleSignal.SignalsOrder[specificSignal.SettlementCycleSignalType];
				// diff 1 means the immediate predecessor was found, so no better slot can exist
				// and the scan stops.
				if (diff == 1)
					return i + 1;

				if (diff > 0)
				{
					if (diff < minBigger)
					{
						minBigger = diff;
						biggerIdx = i + 1;
					}
				}
				else
				{
					// A higher-order entry is only considered while no lower-order one has been
					// seen. Example: with only order 2 at index 4, inserting order 0 gets diff -2,
					// and smallerIdx becomes 4, which is placed before it.
					if (biggerIdx == -1 && (-diff < minSmaller))
					{
						minSmaller = -diff;
						smallerIdx = i;
					}
				}
			}
			// With no entries for this signal, the result is Count, so the entry is appended.
			return biggerIdx >= 0 ? biggerIdx : smallerIdx >= 0 ? smallerIdx : AutoSettlementSignalsList.Count;
		}

		/// <summary>
		/// Returns every ServiceSettlementCycleSignalType except those in
		/// RemovedServiceSettlementCycleTypes. It returns an empty list when the owner has no LAPNU
		/// settlement cycle.
		/// </summary>
		public List<ServiceSettlementCycleSignalType> GetServiceSignalTypes()
		{
			if (!Owner.СontainsLapnuSettlementCycle()) return new List<ServiceSettlementCycleSignalType>();
			var toCreate = ((ServiceSettlementCycleSignalType[]) Enum.GetValues(typeof(ServiceSettlementCycleSignalType))).ToList();

			foreach (var removed in RemovedServiceSettlementCycleTypes)
				if (toCreate.Contains(removed)) toCreate.Remove(removed);
			return toCreate;
		}

		/// <summary>
		/// Mirrors AutoSettlementSignalsList into the matrix inside one batch. Rows whose
		/// settlement signal is no longer in the auto list are removed. Missing rows are inserted,
		/// and existing rows are moved so that each row sits at insertIndex plus its auto signal's
		/// index. With no LAPNU settlement cycle, all settlement-cycle rows are removed.
		/// </summary>
		private void SyncImosList()
		{
			var config = CzgConfig as CzgConfig2;
			if (config == null || config.ConfigState == CzgConfigState.Loading || !config.SettlementCycleSupported()) return;
			try
			{
				config.Matrix.BeginBatchChanging();
				// This snapshot of the settlement rows as they were before this sync is used both
				// for the removals and for the reordering pass at the end.
				var imosesToModify = config.Matrix.ImosList.Where(x => x.IsSettlementCycleSignal).ToList();

				if (!config.СontainsLapnuSettlementCycle())
				{
					foreach (var imos in imosesToModify)
						if (config.Matrix.ImosList.Contains(imos))
							config.Matrix.RemoveRow(imos);
					return;
				}


				// Rows whose discrete signal is not a CzgSettlementDiscreteSignal are left in
				// place by this loop.
				foreach (var imos in imosesToModify)
				{
					var ds = imos.DiscreteSignal as CzgSettlementDiscreteSignal;
					if (ds == null) continue;

					if (AutoSettlementSignalsList.Contains(ds.Signal)) continue;
					if (config.Matrix.ImosList.Contains(imos))
						config.Matrix.RemoveRow(imos);
				}

				// The settlement block starts at the smaller of the two row indices found for the
				// service and specific signal types. A type with no rows counts as the end of the
				// list. Example: service rows from index 12 and none of the other type give 12.
				var insertIndex = Math.Min(Melrevio.CZGLib.CZG2.Matrix.CzgDiscreteSignal.GetListStartedByType(config.Matrix.ImosList, CzgDiscreteSignalType.ServiceSettlementCycleSignal).FirstOrDefault()?.Index ?? config.Matrix.ImosList.Count,
					Melrevio.CZGLib.CZG2.Matrix.CzgDiscreteSignal.GetListStartedByType(config.Matrix.ImosList, CzgDiscreteSignalType.SettlementCycleSignal).FirstOrDefault()?.Index ?? config.Matrix.ImosList.Count);
				foreach (var subSignal in AutoSettlementSignalsList)
				{
					var imos = config.Matrix.ImosList.FirstOrDefault(x =>
					{
						var ds = x.DiscreteSignal as CzgSettlementDiscreteSignal;
						return ds != null && ds.Signal == subSignal;
					});

					if (imos != null) continue;

					// New rows are placed at insertIndex plus the auto signal's index, so matrix
					// order follows auto-list order. The row's name is then taken from the created
					// discrete signal.
					imos = config.Matrix.InsertRow(insertIndex + subSignal.Index, false).Imos;
					var ds1 = CzgSettlementDiscreteSignal.CreateDiscreteSignal(subSignal);
					imos.DiscreteSignal = ds1;
					imos.Name = ds1.Name;
				}

				// Only rows from the earlier snapshot are reordered, and only those whose signal
				// is still in the auto list.
				var signalsAndResources = imosesToModify.Where(ico => (ico.DiscreteSignal?.SignalType.In(CzgDiscreteSignalType.ServiceSettlementCycleSignal, CzgDiscreteSignalType.SettlementCycleSignal) ?? false));
				signalsAndResources.ToList().ForEach(imos =>
				{
					CzgSettlementDiscreteSignal ds;
					var ds1 = ds = imos.DiscreteSignal as CzgSettlementDiscreteSignal;
					if (ds == null) return;
					// A row is moved only when its index differs from insertIndex plus the auto
					// signal's index.
					var autoSs = config.SettlementCycle.AutoSettlementSignalsList.FirstOrDefault(s => ds1.Signal == s);
					if (autoSs == null) return;
					//Сигналы расчетных циклов.
					if (imos.Index != autoSs.Index + insertIndex)
						config.Matrix.MoveRow(imos.Index, autoSs.Index + insertIndex);
				});
			}
			finally
			{
				// The batch is always ended, including after the early return when the LAPNU cycle
				// is absent.
				config.Matrix.EndBatchChanging();
			}
		}

		/// <summary>
		/// Синхронизировать конфигурации СС и ЦП.
		/// </summary>
		private void SyncCpLogic()
		{
			var config = CzgConfig as CzgConfig2;
			if (config == null || config.ConfigState == CzgConfigState.Loading || !config.SettlementCycleSupported()) return;
			// When sync is enabled and there are no slow logic outputs, one bool output is added
			// (AddNew with 1 and 0). Outputs that already exist are left as they are.
			if (config.SettlementCycle.SyncEnabled)
				if (config.SlowLogicOutputs.Count == 0)
				{
					// добавить переменную из ретранслируемых
					const LogicSignalType signalType = LogicSignalType.@bool;
					config.SlowLogicOutputs.AddNew(signalType, 1, 0);
				}
		}

		/// <summary>
		/// Меняет местами MAC адреса и идентификаторы приложений у связанных исходящих и входящих GOOSE пакетов.
		/// </summary>
		private void SwapMacAddresses()
		{

			var config = CzgConfig as CzgConfig2;
			// Nothing is swapped unless LAPNU is present and sync is enabled.
			if (config == null || config.ConfigState == CzgConfigState.Loading || !config.SettlementCycleSupported() || !config.СontainsLapnuSettlementCycle() || !config.SettlementCycle.SyncEnabled) return;

			// The dictionary pairs each outgoing packet with the incoming packet of the same
			// signal. Keying on the outgoing packet means a packet shared by several signals is
			// swapped only once; swapping it twice would restore the old values.
			var dict = new Dictionary<OutGoosePacketSettings, InGoosePacketSettings>();
			foreach (var settlementCycleSignal in SettlementCycleSignals)
			{
				if (settlementCycleSignal.StatusOutGoose != null && settlementCycleSignal.StatusInGooseDataEntry?.Owner != null && !dict.ContainsKey(settlementCycleSignal.StatusOutGoose))
					dict.Add(settlementCycleSignal.StatusOutGoose, settlementCycleSignal.StatusInGooseDataEntry.Owner);
				if (settlementCycleSignal.InauthenticityOutGoose != null && settlementCycleSignal.InauthenticityInGooseDataEntry?.Owner != null && !dict.ContainsKey(settlementCycleSignal.InauthenticityOutGoose))
					dict.Add(settlementCycleSignal.InauthenticityOutGoose, settlementCycleSignal.InauthenticityInGooseDataEntry.Owner);
			}

			// Each pair exchanges MulticastMacAddress and ApplicationId in both directions, which
			// turns a Primary layout into a Secondary one and back.
			foreach (var pair in dict)
			{
				var macAddr = pair.Key.MulticastMacAddress;
				pair.Key.MulticastMacAddress = pair.Value.MulticastMacAddress;
				pair.Value.MulticastMacAddress = macAddr;
				var appId = pair.Key.ApplicationId;
				pair.Key.ApplicationId = pair.Value.ApplicationId;
				pair.Value.ApplicationId = appId;
			}
		}

		/// <summary>
		/// В зависимости от роли меняет состав GOOSE пакетов.
		/// </summary>
		[SuppressMessage("ReSharper", "NotResolvedInText")]
		public void SyncRoleChanged()
		{
			// Makes the single role packet in Goose match the current state. An outgoing packet is
			// kept only for an enabled Primary, and an incoming packet only for an enabled
			// Secondary. A mismatched packet is removed (for an outgoing one, together with its
			// data set), and Goose is set to null. If sync is still needed, the IEC 61850 protocol
			// is ensured and a packet for the role is created.
			var config = CzgConfig as CzgConfig2;
			if (config == null || config.ConfigState == CzgConfigState.Loading || !config.SettlementCycleSupported()) return;
			//очистка GOOSE, если не (ЛАПНУ и не синхронизация включена и роль выбрана первичный).
			var ogps = Goose as OutGoosePacketSettings;
			var igps = Goose as InGoosePacketSettings;
			var owner = OwnerHelper.GetOwner<CzgConfig2>(this);
			if (owner == null) return;
			// An outgoing packet is removed when LAPNU is absent, sync is disabled, or the role is
			// not Primary. Its data set is looked up by name before the packet is dropped.
			if (ogps != null && ((!config.СontainsLapnuSettlementCycle() || !owner.SettlementCycle.SyncEnabled) || !(SyncRole == SCSyncRole.Primary)))
			{
				var ds = owner.Iec61850Settings.DataSets.FirstOrDefault(x => x.Name == ogps.DataSetName);
				owner.Iec61850Settings.DataSets.Remove(ds);
				owner.Iec61850Settings.OutGooseSettings.PacketSettingsList.Remove(ogps);
				Goose = null;
			}
			else
				if (igps != null && ((!config.СontainsLapnuSettlementCycle() || !owner.SettlementCycle.SyncEnabled) || SyncRole != SCSyncRole.Secondary))
				{
					// An incoming packet is removed under the same conditions, except that the
					// role it needs is Secondary.
					owner.Iec61850Settings.InGooseSettings.PacketSettings.RemovePacketSetting(igps);
					Goose = null;
				}
			//добавление пакета если (ЛАПНУ и синхронизация включена и есть роль) и нет пакета
			if (((!config.СontainsLapnuSettlementCycle() || !owner.SettlementCycle.SyncEnabled) || SyncRole == SCSyncRole.None)) return;
			if (SyncRole != SCSyncRole.None)
			{
				// If the protocol is missing, it is added from the LZG program protocols. The
				// first standard outgoing packet is then removed, as the inline comment says. Both
				// output and input GOOSE are enabled in either case.
				if (!owner.EthernetProtocols.Iec61850IsPresent)
				{
					var iec61850 = owner.LZGConfig.ProgramProtocols.FirstOrDefault(x => x.IsIec61850);
					if (iec61850 != null)
					{
						owner.EthernetProtocols.Add(new CzgEthernetProtocol(iec61850));
						if (owner.Iec61850Settings.OutGooseSettings.PacketSettingsList.Any())
							owner.Iec61850Settings.OutGooseSettings.PacketSettingsList.RemoveAt(0); // Для ЛАПНУ удаляем стандартный GooseOutSetting.
					}
				}
				var addParam = Iec61850AdditionalParameters.From(owner.EthernetProtocols.Iec61850);
				addParam.EnableOutputGoose.Value = true;
				addParam.EnableInputGoose.Value = true;
			}


			try
			{
				// ogps still holds the packet removed above, so no new outgoing packet is built in
				// that case. A fresh one is built only when there was none.
				if (SyncRole == SCSyncRole.Primary && ogps == null)
				{
					ogps = owner.Iec61850Settings.OutGooseSettings.CreateAndAddOutGoosePacketSettings();
					// The MAC comes from the limit's default value and is an empty string when the
					// limit is missing. The application id falls back to 8000 when the limit is
					// missing or its default does not parse as an int.
					ogps.MulticastMacAddress = owner.LZGConfig.LimitsList.CpLogic_SynchGooseMacLimit?.DefaultValue ?? string.Empty;
					int appId;
					ogps.ApplicationId = int.TryParse(owner.LZGConfig.LimitsList.CpLogic_SynchGooseAppIdLimit?.DefaultValue, out appId) ? appId : 8000;
					ogps.Name = "Sync GOOSE";
					ogps.FixedEncoding = false;
					ogps.MessageGooseMinPeriodCount = 1;
					ogps.DoubleIncreasePeriodEnabled = false;
					ogps.MessageGooseDoubleIncreasePeriodCount = 0;
					var ethInterfaces = config.InterfaceList.Where(i => i.IsEthernet).ToList();
					// NetworkInterfaceIndex is the position of EthernetInterface among the
					// Ethernet interfaces. List.IndexOf gives -1 when it is not among them.
					ogps.NetworkInterfaceIndex = ethInterfaces.IndexOf(EthernetInterface);
					var set = new IecDataSet(IecDataSetType.Mixed)
					{
						Name = "SyncDataSet",
						DataSetStructureType = (int)IEC61850.CidEnums.DataSetStructType.DataObject
					};
					owner.Iec61850Settings.DataSets.Add(set);
					ogps.DataSetName = set.Name;

					// The data set holds the SequenceNumber and Synchronization service signals,
					// each added only if it exists in the auto list.
					var scf = owner.SettlementCycle.AutoSettlementSignalsList.FirstOrDefault(x =>
					{
						var service = x as ServiceAutoSettlementSignal;
						return service != null && service.ServiceCalcCycleSignalType == ServiceSettlementCycleSignalType.SequenceNumber;
					});
					if (scf != null) set.Add(scf, -1);

					var su = owner.SettlementCycle.AutoSettlementSignalsList.FirstOrDefault(x =>
					{
						var service = x as ServiceAutoSettlementSignal;
						return service != null && service.ServiceCalcCycleSignalType == ServiceSettlementCycleSignalType.Synchronization;
					});
					if (su != null) set.Add(su, -1);

					Goose = ogps;
				}

				// The incoming packet gets the same MAC and id defaults. It carries a float
				// sequence-number entry and a bool Synchronization entry, in that order.
				if (SyncRole == SCSyncRole.Secondary && igps == null)
				{
					igps = owner.Iec61850Settings.InGooseSettings.CreateInGoosePacketSettings();
					igps.MulticastMacAddress = owner.LZGConfig.LimitsList.CpLogic_SynchGooseMacLimit?.DefaultValue ?? string.Empty;
					int appId;
					igps.ApplicationId = int.TryParse(owner.LZGConfig.LimitsList.CpLogic_SynchGooseAppIdLimit?.DefaultValue, out appId) ? appId : 8000;
					igps.FixedEncoding = false;
					igps.DataEntries.Add(new InGoosePacketDataEntry(igps) { DataType = InGoosePacketDataEntryType.@float, PacketName = Resources.CalculationCycleSignalsExtensions_Sequence_number_of_the_calculation_cycle_execution });
					igps.DataEntries.Add(new InGoosePacketDataEntry(igps) { DataType = InGoosePacketDataEntryType.@bool, PacketName = "Synchronization" });
					owner.Iec61850Settings.InGooseSettings.PacketSettings.Add(igps);
					Goose = igps;
				}
			}

			finally
			{
				// The matrix rows for incoming GOOSE are resynced even if building a packet
				// throws.
				owner.Matrix?.SyncInGooseImoses();

			}
		}

		/// <summary>
		/// Синхронизация протокола iec61850.
		/// </summary>
		public void SyncIec61850(AutoSettlementSignal element = null)
		{
			// Builds the per-signal GOOSE links. For each settlement-cycle signal that has a sync
			// mode and both members of its Status or Inauthenticity auto pair, one entry is placed
			// in an incoming packet and one signal in the data set of the paired outgoing packet.
			// Existing packets with room are reused; otherwise a new incoming/outgoing pair is
			// created. When sync is off, everything is cleared.
			var config = CzgConfig as CzgConfig2;
			if (config == null || config.ConfigState == CzgConfigState.Loading || !config.SettlementCycleSupported()) return;
			try
			{
				config.Matrix.BeginBatchChanging();
				// If LAPNU is absent, sync is off, or no role is set, every signal's links are
				// released.
				if (!config.СontainsLapnuSettlementCycle() || !config.SettlementCycle.SyncEnabled || config.SettlementCycle.SyncRole == SCSyncRole.None)
				{
					foreach (var subSignal in SettlementCycleSignals)
						ClearIec61850Syncs(subSignal);
					return;
				}
				SpecificAutoSettlementSignal specificElement;
				// When the caller passes a specific auto signal that has already left the auto
				// list, only the Status or Inauthenticity links of its owner are released.
				if (element != null && (specificElement = element as SpecificAutoSettlementSignal) != null && !AutoSettlementSignalsList.Contains(element))
				{
					switch (specificElement.SettlementCycleSignalType)
					{
						case CycleSignalsImosType.Status0:
						case CycleSignalsImosType.Status1:
							ClearIec61850SyncsStatus(specificElement.SCycleSignal);
							break;
						case CycleSignalsImosType.Inauthenticity0:
						case CycleSignalsImosType.Inauthenticity1:
							ClearIec61850SyncsInauthenticity(specificElement.SCycleSignal);
							break;
					}
				}

				// The candidate packets are the distinct incoming packets already used by
				// settlement signals, ordered by Index. Packets created below are appended so that
				// later signals can fill them.
				var packets = SettlementCycleSignals.SelectMany(x => new[]
				{
					x.StatusInGooseDataEntry?.Owner,
					x.InauthenticityInGooseDataEntry?.Owner
				}).Where(x => x != null).Distinct().OrderBy(x => x.Index).ToList();
				var lzgSizeGoose = config.LZGConfig.SizeGooseInOutMsg;

				// The per-packet entry cap is the smaller of MaxInGooseDataEntryCount and the Max
				// of the IEC61850_DS_Params_3 range limit. When that limit is not a range, 512 is
				// used instead.
				var maxDataEntryCounmt = Math.Min(CzgConfigExtension.MaxInGooseDataEntryCount(Owner), (Owner.LZGConfig.LimitsList["IEC61850_DS_Params_3"] as LzgLimitRange).Maybe(l => (int)l.Max, 512));
				// Every packet and data set built here starts with this SequenceNumber service
				// signal. Without it no links are created, although mismatched links are still
				// cleared.
				var lapnuCalcCycleFSignal = AutoSettlementSignalsList.OfType<ServiceAutoSettlementSignal>().FirstOrDefault(x => x.ServiceCalcCycleSignalType == ServiceSettlementCycleSignalType.SequenceNumber);

				foreach (var cycleSignal in SettlementCycleSignals)
				{
					var statusSignal = AutoSettlementSignalsList.OfType<SpecificAutoSettlementSignal>().FirstOrDefault(x => x.SCycleSignal == cycleSignal && x.SettlementCycleSignalType == CycleSignalsImosType.Status0);
					var status1Signal = AutoSettlementSignalsList.OfType<SpecificAutoSettlementSignal>().FirstOrDefault(x => x.SCycleSignal == cycleSignal && x.SettlementCycleSignalType == CycleSignalsImosType.Status1);
					var inSignal = AutoSettlementSignalsList.OfType<SpecificAutoSettlementSignal>().FirstOrDefault(x => x.SCycleSignal == cycleSignal && x.SettlementCycleSignalType == CycleSignalsImosType.Inauthenticity0);
					var in1Signal = AutoSettlementSignalsList.OfType<SpecificAutoSettlementSignal>().FirstOrDefault(x => x.SCycleSignal == cycleSignal && x.SettlementCycleSignalType == CycleSignalsImosType.Inauthenticity1);
					// A pair with only one member present cannot be linked, so any existing link
					// of that kind is released.
					if (statusSignal == null && status1Signal != null || (statusSignal != null && status1Signal == null)) ClearIec61850SyncsStatus(cycleSignal);
					if (inSignal == null && in1Signal != null || (inSignal != null && in1Signal == null)) ClearIec61850SyncsInauthenticity(cycleSignal);
					// A signal with both sync modes None keeps no links at all.
					if (cycleSignal.SyncMode == TSSyncMode.None && cycleSignal.TISyncMode == TISyncMode.None)
					{
						ClearIec61850Syncs(cycleSignal);
						continue;
					}
					if (lapnuCalcCycleFSignal == null)
						continue;
					// Same protocol setup as in SyncRoleChanged: the protocol is added if missing,
					// the first standard outgoing packet is dropped, and both GOOSE directions are
					// enabled.
					if (!config.EthernetProtocols.Iec61850IsPresent)
					{
						var lp61850 = config.LZGConfig.ProgramProtocols.FirstOrDefault(x => x.IsIec61850);
						if (lp61850 != null)
						{
							var newEp = new CzgEthernetProtocol(lp61850);
							config.EthernetProtocols.Add(newEp);
							if (config.Iec61850Settings.OutGooseSettings.PacketSettingsList.Any())
								config.Iec61850Settings.OutGooseSettings.PacketSettingsList.RemoveAt(0); // Для ЛАПНУ удаляем стандартный GooseOutSetting.
						}
					}
					var addParam = Iec61850AdditionalParameters.From(config.EthernetProtocols.Iec61850);
					addParam.EnableOutputGoose.Value = true;
					addParam.EnableInputGoose.Value = true;


					InGoosePacketSettings gp = null;
					OutGoosePacketSettings og = null;
					IecDataSet set = null;
					var isNewPacket = false;
					// A Status link is built only when both Status auto signals exist and the
					// signal has no incoming entry yet.
					if (status1Signal != null && statusSignal != null && cycleSignal.StatusInGooseDataEntry == null)
					{
						// The entry type is the enum value 1 when SignalClass is 0, and 5
						// otherwise.
						var signalType = (InGoosePacketDataEntryType)((int)cycleSignal.SignalClass == 0 ? 1 : 5);
						foreach (var packet in packets)
						{
							var freeSize = 0;
							var sizeGooseSignal = packet.FixedEncoding ? lzgSizeGoose.TypeSizeByteFix[signalType] : lzgSizeGoose.TypeSizeByteBix[signalType];
							freeSize += sizeGooseSignal != 0 ? sizeGooseSignal : 1;
							// A packet qualifies when its free APDU space, floored at 0, is at
							// least the entry's encoded size (treated as 1 when the size table
							// gives 0), and it has fewer entries than the cap. Example: with a
							// maximum of 1500, a current size of 1490 and a size of 4, the free
							// space is 10, so the packet fits.
							if (Math.Max(lzgSizeGoose.MaxGooseApduSizeOutMsg - packet.GetSizeInGoose(), 0) >= freeSize)
							{
								if (packet.DataEntries.Count < maxDataEntryCounmt)
								{
									gp = packet;
									// isNewPacket is true when an existing packet was reused. The
									// Inauthenticity step then searches again, because this packet
									// may now be full.
									isNewPacket = true;
									break;
								}
							}
						}
						if (gp != null)
						{
							// A reused incoming packet takes the outgoing packet and data set of
							// whichever signal already uses it, found through that signal's Status
							// link first and its Inauthenticity link second.
							var sCylceSig = SettlementCycleSignals.FirstOrDefault(x => (x.StatusInGooseDataEntry?.Owner == gp));
							if (sCylceSig != null)
							{
								og = sCylceSig.StatusOutGoose;
								set = sCylceSig.StatusIecSignal.DataSet;
							}
							else
							{
								sCylceSig = SettlementCycleSignals.FirstOrDefault(x => (x.InauthenticityInGooseDataEntry?.Owner == gp));
								if (sCylceSig != null)
								{
									og = sCylceSig.InauthenticityOutGoose;
									set = sCylceSig.InauthenticitIecSignal.DataSet;
								}
							}

						}
						else
						{
							gp = Owner.Iec61850Settings.InGooseSettings.CreateInGoosePacketSettings();

							var format = SyncRole == SCSyncRole.Primary
								? Resources.SettlementCycle_Iec61850_Mac_01_0c_cd_01_02__0_
								: Resources.SettlementCycle_Iec61850_Mac_01_0c_cd_01_01__0_;
							// GetFreeMacNum picks the first number from 1 to 255 not yet used in
							// the role's incoming MAC format. The same number is formatted into
							// the outgoing MAC, but with the other format, so the two sides mirror
							// each other.
							var fm = GetFreeMacNum(format);
							gp.MulticastMacAddress = string.Format(CultureInfo.InvariantCulture, format, fm.ToString("x2"));
							gp.ApplicationId = SyncRole == SCSyncRole.Primary ? PrimaryAppId : SecondaryAppId;
							var nDataEntry = new InGoosePacketDataEntry(gp) { DataType = InGoosePacketDataEntryType.@float, PacketName = lapnuCalcCycleFSignal.Name };
							gp.DataEntries.Add(nDataEntry);
							packets.Add(gp);
							config.Iec61850Settings.InGooseSettings.PacketSettings.Add(gp);

							set = new IecDataSet(IecDataSetType.Mixed)
							{
								Name = config.Iec61850Settings.GetNewDefaultDataSetName("SettlementCycle"),
								DataSetStructureType = (int)IEC61850.CidEnums.DataSetStructType.DataObject
							};
							config.Iec61850Settings.DataSets.Add(set);
							set.Add(lapnuCalcCycleFSignal);

							// The outgoing packet sends the new data set, which starts with the
							// sequence-number signal. Its interface index is found as in
							// SyncRoleChanged.
							og = Owner.Iec61850Settings.OutGooseSettings.CreateAndAddOutGoosePacketSettings();
							og.DataSetName = set.Name;
							var format1 = SyncRole == SCSyncRole.Primary
								? Resources.SettlementCycle_Iec61850_Mac_01_0c_cd_01_01__0_
								: Resources.SettlementCycle_Iec61850_Mac_01_0c_cd_01_02__0_;
							og.MulticastMacAddress = string.Format(CultureInfo.InvariantCulture, format1, fm.ToString("x2"));
							og.ApplicationId = SyncRole == SCSyncRole.Primary ? SecondaryAppId : PrimaryAppId;
							og.MessageGooseMinPeriodCount = 1;
							og.DoubleIncreasePeriodEnabled = false;
							og.MessageGooseDoubleIncreasePeriodCount = 0;
							var ethInterfaces = config.InterfaceList.Where(i => i.IsEthernet).ToList();
							og.NetworkInterfaceIndex = ethInterfaces.IndexOf(EthernetInterface);
						}
						cycleSignal.StatusInGooseDataEntry = new InGoosePacketDataEntry(gp) { DataType = signalType, PacketName = status1Signal.Name };
						// The entry is inserted before the last one, so the sequence-number entry
						// stays last in the incoming packet. In a new packet the order becomes the
						// status entry, then the sequence number.
						gp.DataEntries.Insert(gp.DataEntries.Count - 1, cycleSignal.StatusInGooseDataEntry);
						cycleSignal.StatusOutGoose = og;
						// The data-set signal is placed in the same way, before the last member,
						// and the returned reference is kept for clearing later.
						cycleSignal.StatusIecSignal = set.Add(statusSignal, set.Signals.Count - 1);
					}

					if (in1Signal != null && inSignal != null && cycleSignal.InauthenticityInGooseDataEntry == null)
					{
						// The packet search runs again after reusing a packet (isNewPacket) or
						// when the Status step did not run (gp null). After a freshly created
						// pair, that pair is reused for this entry as well.
						if (isNewPacket || gp == null)
						{
							gp = null;
							foreach (var packet in packets)
							{
								var freeSize = 0;
								var sizeGooseSignal = packet.FixedEncoding ? lzgSizeGoose.TypeSizeByteFix[InGoosePacketDataEntryType.@bool] : lzgSizeGoose.TypeSizeByteBix[InGoosePacketDataEntryType.@bool];
								freeSize += sizeGooseSignal != 0 ? sizeGooseSignal : 1;
								if (Math.Max(lzgSizeGoose.MaxGooseApduSizeOutMsg - packet.GetSizeInGoose(), 0) >= freeSize)
								{
									if (packet.DataEntries.Count < maxDataEntryCounmt)
									{
										gp = packet;
										break;
									}
								}
							}
							if (gp != null)
							{
								var sCylceSig = SettlementCycleSignals.FirstOrDefault(x => (x.StatusInGooseDataEntry?.Owner == gp));
								if (sCylceSig != null)
								{
									og = sCylceSig.StatusOutGoose;
									set = sCylceSig.StatusIecSignal.DataSet;
								}
								else
								{
									sCylceSig = SettlementCycleSignals.FirstOrDefault(x => (x.InauthenticityInGooseDataEntry?.Owner == gp));
									if (sCylceSig != null)
									{
										og = sCylceSig.InauthenticityOutGoose;
										set = sCylceSig.InauthenticitIecSignal.DataSet;
									}
								}

							}
							else
							{
								gp = Owner.Iec61850Settings.InGooseSettings.CreateInGoosePacketSettings();
								var format = SyncRole == SCSyncRole.Primary
									? Resources.SettlementCycle_Iec61850_Mac_01_0c_cd_01_02__0_
									: Resources.SettlementCycle_Iec61850_Mac_01_0c_cd_01_01__0_;
								var fm = GetFreeMacNum(format);
								gp.MulticastMacAddress = string.Format(CultureInfo.InvariantCulture, format, fm.ToString("x2"));
								gp.ApplicationId = SyncRole == SCSyncRole.Primary ? PrimaryAppId : SecondaryAppId;
								var nDataEntry = new InGoosePacketDataEntry(gp) { DataType = InGoosePacketDataEntryType.@float, PacketName = lapnuCalcCycleFSignal.Name };
								gp.DataEntries.Add(nDataEntry);

								packets.Add(gp);
								config.Iec61850Settings.InGooseSettings.PacketSettings.Add(gp);
								set = new IecDataSet(IecDataSetType.Mixed)
								{
									Name = config.Iec61850Settings.GetNewDefaultDataSetName("SettlementCycle"),
									DataSetStructureType = (int)IEC61850.CidEnums.DataSetStructType.DataObject
								};
								config.Iec61850Settings.DataSets.Add(set);
								set.Add(lapnuCalcCycleFSignal);

								og = Owner.Iec61850Settings.OutGooseSettings.CreateAndAddOutGoosePacketSettings();
								og.DataSetName = set.Name;
								var format1 = SyncRole == SCSyncRole.Primary
									? Resources.SettlementCycle_Iec61850_Mac_01_0c_cd_01_01__0_
									: Resources.SettlementCycle_Iec61850_Mac_01_0c_cd_01_02__0_;
								og.MulticastMacAddress = string.Format(CultureInfo.InvariantCulture, format1, fm.ToString("x2"));
								og.ApplicationId = SyncRole == SCSyncRole.Primary ? SecondaryAppId : PrimaryAppId;
								og.MessageGooseMinPeriodCount = 1;
								og.DoubleIncreasePeriodEnabled = false;
								og.MessageGooseDoubleIncreasePeriodCount = 0;
								var ethInterfaces = config.InterfaceList.Where(i => i.IsEthernet).ToList();
								og.NetworkInterfaceIndex = ethInterfaces.IndexOf(EthernetInterface);
							}

						}
						cycleSignal.InauthenticityInGooseDataEntry = new InGoosePacketDataEntry(gp) { DataType = InGoosePacketDataEntryType.@bool, PacketName = in1Signal.Name };
						// This uses the same placement as for Status: the entry and data-set
						// signal go before the trailing sequence-number members.
						gp.DataEntries.Insert(gp.DataEntries.Count - 1, cycleSignal.InauthenticityInGooseDataEntry);
						cycleSignal.InauthenticitIecSignal = set.Add(inSignal, set.Signals.Count - 1);
						cycleSignal.InauthenticityOutGoose = og;
					}

				}
			}
			finally
			{
				// The matrix batch is always ended, including after the early return that clears
				// everything.
				config.Matrix.EndBatchChanging();
			}
		}

		/// <summary>
		/// Синхронизвция интерфейсов для лапну.
		/// </summary>
		private void SyncEthernetInterface()
		{
			var config = CzgConfig as CzgConfig2;
			if (config == null || config.ConfigState == CzgConfigState.Loading || !config.SettlementCycleSupported() || !config.СontainsLapnuSettlementCycle() ||
				!config.SettlementCycle.SyncEnabled)
				return;

			// ifaceIdx is -1 when EthernetInterface is not one of the Ethernet interfaces.
			var lapnuInterfaces = config.InterfaceList.Where(i => i.IsEthernet).ToList();
			var ifaceIdx = lapnuInterfaces.IndexOf(EthernetInterface);

			var ogps = Goose as OutGoosePacketSettings;
			if (ogps != null)
				ogps.NetworkInterfaceIndex = ifaceIdx;

			foreach (var settlementCycleSignal in SettlementCycleSignals)
			{
				if (settlementCycleSignal.StatusOutGoose != null)
					settlementCycleSignal.StatusOutGoose.NetworkInterfaceIndex = ifaceIdx;
				if (settlementCycleSignal.InauthenticityOutGoose != null)
					settlementCycleSignal.InauthenticityOutGoose.NetworkInterfaceIndex = ifaceIdx;
			}
		}

		/// <summary>
		/// Returns the first value from 1 to 255, formatted as two hex digits into mac, that no
		/// incoming packet uses, ignoring case. First throws when all 255 values are taken.
		/// </summary>
		private int GetFreeMacNum(string mac)
		{
			return Enumerable.Range(1, 255).First(i => Owner.Iec61850Settings.InGooseSettings.PacketSettings.All(x => !string.Equals(x.MulticastMacAddress, string.Format(CultureInfo.InvariantCulture, mac, i.ToString("x2")), StringComparison.InvariantCultureIgnoreCase)));
		}

		/// <summary>
		/// Releases both kinds of GOOSE link for one settlement-cycle signal.
		/// </summary>
		private void ClearIec61850Syncs(SettlementCycleSignal subSignal)
		{
			ClearIec61850SyncsStatus(subSignal);
			ClearIec61850SyncsInauthenticity(subSignal);
		}
		
		/// <summary>
		/// The incoming entry is removed first. A packet left with one entry holds only the
		/// sequence-number entry, so the whole packet is removed. The references on the signal are
		/// then nulled.
		/// </summary>
		private void ClearIec61850SyncsStatus(SettlementCycleSignal subSignal)
		{
			if (subSignal.StatusInGooseDataEntry != null)
			{
				var igps = subSignal.StatusInGooseDataEntry.Owner;
				igps.DataEntries.Remove(subSignal.StatusInGooseDataEntry);
				if (igps.DataEntries.Count == 1)
					Owner.Iec61850Settings.InGooseSettings.PacketSettings.RemovePacketSetting(igps);
				subSignal.StatusInGooseDataEntry = null;
			}

			if (subSignal.StatusOutGoose != null)
			{
				var set = subSignal.StatusIecSignal?.DataSet;
				if (set != null)
				{
					set.Remove(subSignal.StatusIecSignal.Signal);
					// A data set left with one signal holds only the sequence-number signal, so
					// the data set and its outgoing packet are removed together. The references
					// are nulled whether or not they were removed.
					if ((set.Signals.Count == 1) && Owner.Iec61850Settings.DataSets.Contains(subSignal.StatusIecSignal.DataSet))
					{
						Owner.Iec61850Settings.DataSets.Remove(subSignal.StatusIecSignal.DataSet);
						Owner.Iec61850Settings.OutGooseSettings.PacketSettingsList.Remove(subSignal.StatusOutGoose);
					}
				}

				subSignal.StatusOutGoose = null;
				subSignal.StatusIecSignal = null;
			}
		}

		/// <summary>
		/// This is the same release as ClearIec61850SyncsStatus, but for the Inauthenticity entry,
		/// data-set signal and outgoing packet.
		/// </summary>
		private void ClearIec61850SyncsInauthenticity(SettlementCycleSignal subSignal)
		{
			if (subSignal.InauthenticityInGooseDataEntry != null)
			{
				var igps = subSignal.InauthenticityInGooseDataEntry.Owner;
				igps.DataEntries.Remove(subSignal.InauthenticityInGooseDataEntry);
				if (igps.DataEntries.Count == 1)
					Owner.Iec61850Settings.InGooseSettings.PacketSettings.RemovePacketSetting(igps);
				subSignal.InauthenticityInGooseDataEntry = null;
			}

			if (subSignal.InauthenticityOutGoose != null)
			{
				var set = subSignal.InauthenticitIecSignal?.DataSet;
				if (set != null)
				{
					set.Remove(subSignal.InauthenticitIecSignal.Signal);
					if ((set.Signals.Count == 1) && Owner.Iec61850Settings.DataSets.Contains(subSignal.InauthenticitIecSignal.DataSet))
					{
						Owner.Iec61850Settings.DataSets.Remove(subSignal.InauthenticitIecSignal.DataSet);
						Owner.Iec61850Settings.OutGooseSettings.PacketSettingsList.Remove(subSignal.InauthenticityOutGoose);
					}
				}

				subSignal.InauthenticityOutGoose = null;
				subSignal.InauthenticitIecSignal = null;
			}
		}

		/// <summary>
		/// Clears dangling IMOS references first, then records the deletion so the removed
		/// settlement row is not recreated.
		/// </summary>
		private void MatrixOnRowRemoved(object sender, CzgElementEventArgs<CzgMatrixRow2> e)
		{
			ImosListChanged(sender, e);
			RemoveSettlementSignal(e.Element);
		}

		/// <summary>
		/// When a deleted row carried a settlement signal still in the auto list, its type is
		/// marked as removed and the signal is dropped. This is done through the service or
		/// specific overload, so the next sync skips it. The GOOSE links are then rebuilt.
		/// </summary>
		private void RemoveSettlementSignal(CzgMatrixRow2 row)
		{
			var ds = row.Imos.DiscreteSignal as CzgSettlementDiscreteSignal;
			if (ds != null)
			{
				var service = ds.Signal as ServiceAutoSettlementSignal;
				if (service != null)
				{
					if (AutoSettlementSignalsList.Contains(service))
						RemoveAutoSettlementSignal(service.ServiceCalcCycleSignalType);
				}
				else
				{
					var specific = ds.Signal as SpecificAutoSettlementSignal;
					if (specific != null)
					{
						if (AutoSettlementSignalsList.Contains(specific))
							RemoveAutoSettlementSignal(specific.SCycleSignal, specific.SettlementCycleSignalType);
					}
				}

				SyncIec61850();
			}
		}

		#endregion // Методы
	}
}
