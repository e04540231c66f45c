/*
 * Edits one IEC 61850 data set from the loaded configuration held in
 * MainViewModel.T200Static.Config. It builds the name, type and structure settings, then splits
 * candidate signals into two observable lists: Signals (available to add) and DsSignals (already
 * in the set, in set order). Which candidates appear depends on the data set type and on the
 * configuration version. Add, Insert, Remove and Move each change the underlying IecDataSet first
 * and then mirror the change in the two collections, so the lists stay in step with the model.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Cfg.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.LIB61850;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Syrotec.AltFXtension;

#endregion

namespace Arm4.View
{
	class Iec61850DataSetViewModel : ItemViewModel
	{
		public readonly IecDataSet DataSet;

		public override string Name => DataSet.Name;

		public ObservableCollection<Iec61850DataSetSignalViewModel> Signals { get; private set; }
		public ObservableCollection<Iec61850DataSetSignalViewModel> DsSignals { get; private set; }

		public Iec61850DataSetViewModel(IecDataSet ds)
		{
			DataSet = ds;

			var groupName = Resources.DataSet;
			string oldName = null;
			Settings = new List<ParameterViewModelBase>
			{
				new StringParameterViewModel(ds.Name_Param, groupName, Resources.Name)
				{
					// Checks run in order: empty, then a name already used by another data set of
					// the same owner, then invalid symbols or length. oldName is recorded only
					// after every check passes, so AfterChange sees the name being replaced.
					BeforeChange = (val) =>
					{
						if (String.IsNullOrEmpty(val))
							throw new ValidationException(Resources.NameShouldNotBeEmpty);

						// Comparing with the current Name lets the user re-enter the unchanged
						// name, even though it matches this data set itself in Owner.
						if (val != Name &&
							ds.Owner.Any(d => d.Name == val))
							throw new ValidationException(Resources.ThisNameIsUsed);

						if (!Iec61850Helper.GooseNameIsValid(val, MainViewModel.T200Static.Config, 0))
							throw new ValidationException(Resources.Iec61850Helper_IncorrectSymbolsInStringOrLongName);

						oldName = Name;
					},
					AfterChange = (val) =>
					{
						OnPropertyChanged(() => Name);
                        //Заменеям в исходящих GOOSE пакетах имя старого датасета на новое имя
                        var packet = MainViewModel.T200Static.Config.Iec61850Settings.OutGooseSettings.PacketSettingsList.FirstOrDefault(outPacket => outPacket.DataSetName != null && outPacket.DataSetName.Equals(oldName));
                        // Only the first outgoing GOOSE packet whose DataSetName equals the
                        // previous name is updated.
                        if (packet != null)
                            packet.DataSetName = val;

                    }
				},
				new ParameterViewModel(groupName, Resources.Type, DataSet.DataSetType_Param){ Enabled = false},
			};

			// The `as` cast yields null when the limit has another type, and then no
			// structure-type combo box is shown.
			var limit = MainViewModel.T200Static.Config.LZGConfig.LimitsList["IEC61850_DS_Params_2"] as LzgLimitEnumWithValue;
			if (limit != null)
				Settings.Add(new ParameterComboBoxViewModel<int>(ds.DataSetStructureType_Param, limit, groupName));

			InitSignalList();
		}

		/// <summary>
		/// When correct is true, signals in the data set that are no longer among the candidates
		/// are removed from DataSet before the lists are rebuilt.
		/// </summary>
		void InitSignalList(bool correct = false)
		{
			// Snapshot of the set's current members in set order, used to split candidates into
			// available and already-included.
			var oldSignals = DataSet.Signals.Select(s => (object) s.Signal).ToList();

			// These queries are lazy, so each later enumeration of signals builds fresh view model
			// instances, and the Allowed filter is recomputed each time.
			var analogInputs = MainViewModel.T200Static.Config.ChainList.Select(
				chain => new Iec61850DataSetSignalViewModel(this, chain.Index, chain.FullName,
					Resources.Iec61850DataSetViewModel_AnalogInputs, chain, IecSignalType.TransformerInput));
			// Non-logic calculated measurings join the analog pool, while logic ones (next query)
			// join the logical nodes, both under the same group label.
			var chains = MainViewModel.T200Static.Config.CalculatedMeasuringList.Where(cm => cm.IsLogic == false).Select(
				cm => new Iec61850DataSetSignalViewModel(this, cm.Index, cm.Name,
					Resources.Iec61850DataSetViewModel_CalculatedValues, cm,
					IecSignalType.CalculatedMeasuring));
            var logicChains = MainViewModel.T200Static.Config.CalculatedMeasuringList.Where(cm => cm.IsLogic == true).Select(
                cm => new Iec61850DataSetSignalViewModel(this, cm.Index, cm.Name,
                    Resources.Iec61850DataSetViewModel_CalculatedValues, cm,
                    IecSignalType.CalculatedMeasuring));

            var logicalSignals = MainViewModel.T200Static.Config.Matrix.ImosList.Select(imos =>
			{
				var res = new Iec61850DataSetSignalViewModel(this, imos.Index, imos.Name,
					Resources.Iec61850DataSetViewModel_LogicalSignals, imos,
					IecSignalType.IMOS);

				// For a LogicalSignal set, an IMOS whose discrete signal is a protect output is
				// allowed only if RegistrationEnabled() is true, and any other IMOS is allowed.
				// For an Output set, it is allowed only if RegistrationEnabled() is true, and a
				// null discrete signal gives false. Every other set type allows it. Allowed
				// filters only the available list, not DsSignals.
				res.Allowed = 
					DataSet.DataSetType == IecDataSetType.LogicalSignal ? imos.DiscreteSignal is CzgProtectOutputDiscreteSignal ? imos.DiscreteSignal?.RegistrationEnabled() ?? false : true :
					DataSet.DataSetType == IecDataSetType.Output ? imos.DiscreteSignal?.RegistrationEnabled() ?? false : true;
				return res;
			});
			// The protocol number is 1-based: the first IEC 61850 protocol at position 2 requires
			// Protocol == 3. With no such protocol, FindIndex returns -1, so Protocol 0 matches.
			var switchControls = MainViewModel.T200Static.Config.SwitchControls.Select(sc =>
				new Iec61850DataSetSignalViewModel(this, sc.Index, sc.SwitchName,
					Resources.Iec61850DataSetViewModel_SwitchControls, sc,
					IecSignalType.SwitchFeedbackStatus)
				{
					Allowed = sc.Originator.Protocol ==
							  MainViewModel.T200Static.Config.LZGConfig.ProgramProtocols.ToList().FindIndex(
								  x => x.IsIec61850) + 1,
				});
			var states = MainViewModel.T200Static.Config.LZGConfig.RegStateDSPList.Where(item => item.AllowDisplayInARM)
				.Select(state => new Iec61850DataSetSignalViewModel(this, state.Index, state.Name,
					Resources.Iec61850DataSetViewModel_DSPstates, state, IecSignalType.RealDspState));

            IEnumerable<Iec61850DataSetSignalViewModel> ledStates = new List<Iec61850DataSetSignalViewModel>();
            var inb = MainViewModel.T200Static.Config.BlockList.IndicationBlock;
            if (inb != null)
                ledStates = inb.Circuits.Select(c =>
                    new Iec61850DataSetSignalViewModel(this, c.Index, c.Name, Resources.Iec61850DataSetViewModel_LedState, c, IecSignalType.LedState));

            var ssfs = MainViewModel.T200Static.Config.LZGConfig.RegSSFList.Where(item => item.AllowDisplayInARM)
				.Select(state => new Iec61850DataSetSignalViewModel(this, state.Index, state.Name,
					Resources.Iec61850DataSetViewModel_SSFsignals, state, IecSignalType.RegSSFstate));
			var logicDeviceBlocks = MainViewModel.T200Static.Config.BlockList.Where(b => b.IsPhysical)
				.Select(b => new Iec61850DataSetSignalViewModel(this, b.Index, b.Name + "(" + b.LzgName + ")",
					Resources.Iec61850DataSetViewModel_BlockStates, b, IecSignalType.CzgBlocksState));
			IEnumerable<Iec61850DataSetSignalViewModel> logicalNodes = MainViewModel.T200Static.Config.CzgVersion >= (CZGVersion)"4.5.0.0"
				? logicalSignals.Concat(logicChains).Concat
						(switchControls)
					.Concat(states).Concat(ledStates).Concat(ssfs).Concat(logicDeviceBlocks)
				: logicalSignals.Concat(logicChains).Concat
					(switchControls);

            if (MainViewModel.T200Static.Config.CzgVersion >= (CZGVersion)"4.5.0.0" && MainViewModel.T200Static.Config.CzgVersion < (CZGVersion)"4.5.0.5")
            {
                var goosesIn = MainViewModel.T200Static.Config.Iec61850Settings.InGooseSettings.PacketSettings;
                var goosesInVm = goosesIn.Select((p) => new Iec61850DataSetSignalViewModel(this, p.Index, "GOOSE_IN_" + (p.Index + 1), Resources.Iec61850DataSetViewModel_StateofInputGOOSEsubscription, p, IecSignalType.StateOfInputGooseSubscription));
                logicalNodes = logicalNodes.Concat(goosesInVm);
            }
            var additionalNodes = MainViewModel.T200Static.Config.Iec61850Settings.AdditionalNodes.GetLinkedSignals();
            if (additionalNodes.Any())
            {
                var additionalNodesVms = additionalNodes.Select(s => new Iec61850DataSetSignalViewModel(this, s.Index, s.Path,
                    Resources.Iec61850DataSetViewModel_AdditionalNodes, s,
                    IecSignalType.AdditionalNode));
                logicalNodes = logicalNodes.Concat(additionalNodesVms);
            }

            if (MainViewModel.T200Static.Config.CzgVersion >= (CZGVersion)"4.5.0.8")
            {
                // The index is the circuit's position in the real digital input list, found by
                // IndexOf for each item.
                var discretenInputs = MainViewModel.T200Static.Config.BlockList.GetRealDigitalInputCircuits.Select(
                    (output) => new Iec61850DataSetSignalViewModel(this,
                        MainViewModel.T200Static.Config.BlockList.GetRealDigitalInputCircuits.IndexOf(output),
                        output.Name, Resources.Iec61850DataSetViewModel_DiscreteInputs, output,
                        IecSignalType.DiscreteInput));
                var discreteOutputs = MainViewModel.T200Static.Config.BlockList.GetRealDigitalOutputCircuits.Select(
                    (output) => new Iec61850DataSetSignalViewModel(this,
                        MainViewModel.T200Static.Config.BlockList.GetRealDigitalOutputCircuits.IndexOf(output),
                        output.Name, Resources.Iec61850DataSetViewModel_DiscreteOutputs, output,
                        IecSignalType.DiscreteOutput));
                var ekcs = MainViewModel.T200Static.Config.ElectronicKeysSettings.ElectronicKeyList.Select(
                    (eck) => new Iec61850DataSetSignalViewModel(this,
                        MainViewModel.T200Static.Config.ElectronicKeysSettings.ElectronicKeyList
                                .IndexOf(eck), eck.Name, Resources.Iec61850DataSetViewModel_UpdateProperties_EKC, eck,
                        IecSignalType.ElectronicKeyInput));
                logicalNodes = logicalNodes.Concat(discretenInputs).Concat(discreteOutputs).Concat(ekcs);
            }

            IEnumerable<Iec61850DataSetSignalViewModel> auxiliarySignals = MainViewModel.T200Static.Config.LZGConfig.MmsAuxSignalsList.Select(c => new Iec61850DataSetSignalViewModel(this, c.Index, c.Name, Resources.Iec61850DataSetViewMode_AuxiliarySignals, c, IecSignalType.BinaryDataReceived));

            var gooseIns = new List<Iec61850DataSetSignalViewModel>();
            if (MainViewModel.T200Static.Config.CzgVersion >= (CZGVersion)"4.5.0.9")
            {
                var gooseInSignals = MainViewModel.T200Static.Config.Iec61850Settings.InGooseSettings.PacketSettings.SelectMany(g => g.DataEntries).ToList();
                // The index is the entry's position in the flattened list of all input packets'
                // data entries. Entries of one packet share the packet name as their display name.
                gooseIns = gooseInSignals.Select(g => new Iec61850DataSetSignalViewModel(this, gooseInSignals.IndexOf(g), g.PacketName, Resources.InGoose, g, IecSignalType.InGoose)).ToList();
            }

            IEnumerable<Iec61850DataSetSignalViewModel> signals = new List<Iec61850DataSetSignalViewModel>();
			// A data set type not listed here leaves signals empty, so both lists end up empty.
			// With correct set, every current member is also removed.
			switch (DataSet.DataSetType)
			{
				case IecDataSetType.AnalogInput:
					signals = analogInputs.Concat(chains);
					break;

				case IecDataSetType.LogicalSignal:
					signals = logicalNodes.Concat(gooseIns);
					break;

				case IecDataSetType.Auxiliary:
					signals = auxiliarySignals.Concat(gooseIns);
					break;
                case IecDataSetType.Output:
					signals = analogInputs.Concat(chains).Concat(logicalNodes).Concat(gooseIns);
					break;
			}

			
			if (correct)
			{
				foreach (var signal in oldSignals.Where(s => signals.All(vm => vm.Signal != s)))
					DataSet.Remove(signal);
			}

			// Available means a candidate not already in the set that passes Allowed.
			Signals = new ObservableCollection<Iec61850DataSetSignalViewModel>(
				signals.Where(s => !oldSignals.Contains(s.Signal) && s.Allowed));

			// The join keeps the order of oldSignals, so DsSignals follows the data set order.
			// Members with no matching candidate are hidden but stay in DataSet unless correct was
			// set.
			DsSignals = new ObservableCollection<Iec61850DataSetSignalViewModel>(oldSignals.Join(signals, l=>l, s=>s.Signal, (l,s)=> s));

			// Both collections were replaced rather than changed in place, so bindings must be
			// told explicitly.
			OnPropertyChanged(() => Signals);
			OnPropertyChanged(() => DsSignals);
		}

		public void Add(List<Iec61850DataSetSignalViewModel> signals)
		{
			// The cap comes from the IEC61850_DS_Params_3 range limit, with 512 passed to Maybe as
			// the fallback.
			int maxCount = (DataSet.Owner.Owner.LZGConfig.LimitsList["IEC61850_DS_Params_3"] as LzgLimitRange).Maybe(l => (int) l.Max,
				512);

			foreach (var signal in signals)
			{
				// The limit is checked before each signal, so a selection crossing the cap adds as
				// many as fit, warns once, and leaves the rest in Signals.
				if (DsSignals.Count >= maxCount)
				{
					Message.Warning(string.Format(Resources.Iec61850DataSetsViewModel_MaxCountAchieved, maxCount));
					break;
				}

				var s = DataSet.Add(signal.Signal);
				// A null result from DataSet.Add stops the loop only for analog data sets, with
				// the chain-count warning. For other set types the signal is moved between the
				// lists regardless.
				if (s == null && DataSet.DataSetType == IecDataSetType.AnalogInput)
				{
					Message.Warning(string.Format(Resources.Iec61850DataSetsViewModel_MaximumChainCountAdded, DataSet.Owner.Iec61850AnalogDataSetsChainsCount));
					break;
				}

				Signals.Remove(signal);
				DsSignals.Add(signal);
			}
		}

		public void Insert(List<Iec61850DataSetSignalViewModel> signals, Iec61850DataSetSignalViewModel item)
		{
			// Insert uses a fixed cap of 512 and rejects the whole batch without a message if it
			// would exceed it.
			if (DsSignals.Count + signals.Count > 512)
				return;

			// index advances after each insert, so the batch keeps its order: inserting A and B at
			// 3 puts A at 3 and B at 4, in both DataSet and DsSignals.
			var index = DsSignals.IndexOf(item);
			foreach (var s in signals)
			{
				DataSet.Add(s.Signal, index);
				Signals.Remove(s);
				DsSignals.Insert(index++, s);
			}

			// After the loop, index points past the inserted block, and only the items from there
			// on are told that their index changed.
			for (int i = index; i < DsSignals.Count; i++)
				DsSignals[i].NotifyIndexChanged();
		}

		public void Remove(List<Iec61850DataSetSignalViewModel> signals)
		{
			foreach (var s in signals)
			{
				DataSet.Remove(s.Signal);
				Signals.Add(s);
				DsSignals.Remove(s);
			}

			// Removed items can sit anywhere, so every remaining item is renumbered.
			foreach (var ds in DsSignals)
				ds.NotifyIndexChanged();

			// Returned signals were appended at the end, so the available list is re-sorted by
			// GroupIndex and replaced.
			Signals = new ObservableCollection<Iec61850DataSetSignalViewModel>(
				Signals.OrderBy(s => s.GroupIndex));

			OnPropertyChanged(() => Signals);
		}

		public void Move(List<Iec61850DataSetSignalViewModel> signals, int delta)
		{
			int index = -1;

			// Moving up handles the lowest DisplayIndex first, and moving down handles the highest
			// first. Each signal's resulting DisplayIndex minus one becomes the oldIndex passed
			// for the next one. It starts at -1 when moving up and at DsSignals.Count when moving
			// down. A zero delta moves nothing and only renumbers.
			if (delta < 0)
			{
				signals = signals.OrderBy(s => s.DisplayIndex).ToList();
				foreach (var s in signals)
				{
					MoveSignal(delta, s, index);
					index = s.DisplayIndex - 1;
				}
			}
			else if (delta > 0)
			{
				signals = signals.OrderByDescending(s => s.DisplayIndex).ToList();
				index = DsSignals.Count;
				foreach (var s in signals)
				{
					MoveSignal(delta, s, index);
					index = s.DisplayIndex - 1;
				}
			}

			foreach (var ds in DsSignals)
				ds.NotifyIndexChanged();
		}

		void MoveSignal(int delta, Iec61850DataSetSignalViewModel signal, int oldIndex)
		{
			// The new list position is taken from DataSet.Move, so the view follows wherever the
			// model placed the signal.
			var index = DataSet.Move(signal.Signal, delta, oldIndex);
			DsSignals.Remove(signal);
			DsSignals.Insert(index, signal);
		}
	}
}
