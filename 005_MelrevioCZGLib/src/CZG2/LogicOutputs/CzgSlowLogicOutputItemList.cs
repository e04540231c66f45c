/*
 * Keeps the slow-logic outputs as one list in which signal types form contiguous groups in bool,
 * dp, float order, with service items placed after the others of their group. Each edit method
 * changes the list and then calls OnOutputListChanged. That call mirrors the list into the matrix
 * as rows through SyncImosList and then raises OutputListChanged. Service items follow the
 * settlement-cycle signals through SyncSubschemesOutputs. Batch flags on the list and the matrix
 * stop the address handler and a nested sync from running while a sync is in progress.
 */
namespace Melrevio.CZGLib.CZG2.LogicOutputs
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using CZG;
	using CZG2.Matrix;

	[Serializable]
	public class CzgSlowLogicOutputItemList : CzgElementListComponent2<CzgSlowLogicOutputItem>
	{
		public const string BoolSectionName = "CpLogicBinaryOut";
		public const string DpSectionName = "CpLogicDbitOut";
		public const string FloatSectionName = "CpLogicAnalogOut";
		public override string ComponentName => "LogicOutputs";
		/// <summary>
		/// Group order for inserts and type changes; AddNew, AddToGroupEnd and ChangeType compute
		/// positions by summing the sizes of the groups before the target one.
		/// </summary>
		private readonly List<LogicSignalType> signalTypesOrder = new List<LogicSignalType> { LogicSignalType.@bool, LogicSignalType.dp, LogicSignalType.@float };

		public CzgSlowLogicOutputItemList(CzgConfig2 owner) : base(owner)
		{
			if (owner?.Matrix == null)
				return;

			// Removing the handler before adding it leaves this instance subscribed once.
			owner.Matrix.ImosFSAddressChanged -= MatrixOnImosFSAddressChanged;
			owner.Matrix.ImosFSAddressChanged += MatrixOnImosFSAddressChanged;
		}

		private void MatrixOnImosFSAddressChanged(object sender, ImosFSAddressChangedEventArgs e)
		{
			// SyncImosList writes row addresses inside a batch, so this guard stops those writes
			// from echoing back into the outputs.
			if (InBatchChanging)
				return;

			if (e.Element is CzgImos2 { IsCPSignal: true, DiscreteSignal: CzgSlowLogicOutputSignal signal } imos)
				signal.Signal.Address = imos.FSAddress;
		}

		public event EventHandler OutputListChanged;
		public event EventHandler<CzgObjectEventArgs<CzgSlowLogicOutputItem>> OutputSendToFpChanged;

		public void OnOutputListChanged()
		{
			SyncImosList();
			OutputListChanged?.Invoke(this, null);
		}

		public void Remove(CzgSlowLogicOutputItem[] logicOutputs)
		{
			if (!logicOutputs.Any()) return;

			logicOutputs.ToList().ForEach(x => Remove(x));

			OnOutputListChanged();
		}

		public void SubscribeHandlers()
		{
			// After a settlement-cycle signal is removed, the service outputs are reconciled with
			// the remaining signals.
			if (Owner?.SettlementCycle?.SettlementCycleSignals != null)
			Owner.SettlementCycle.SettlementCycleSignals.ElementRemovedTrigger += (sender, args) =>
			{
				SyncSubschemesOutputs();
			};
		}

		/// <summary>
		/// Moving fails if any selected item is a service item, or if any target index leaves the
		/// list, lands on another type, or lands on a service item. For example, with [bool0,
		/// bool1, dp0], moving bool1 by +1 is refused because index 2 holds a dp item.
		/// </summary>
		public bool GetMovingEnabled(CzgSlowLogicOutputItem[] logicOutputs, int vector)
		{
			if (logicOutputs == null || logicOutputs.Length == 0 || logicOutputs?.Any(x => x.IsService) == true)
				return false;

			foreach (var logicOutput in logicOutputs)
			{
				var newIndex = logicOutput.Index + vector;

				if (newIndex < 0 || newIndex >= Count || this[newIndex].SignalType !=
				    logicOutput.SignalType || this[newIndex].IsService)
					return false;
			}

			return true;
		}

		public void Add(CzgSlowLogicOutputItem signal)
		{
			base.Add(signal);
		}

		/// <summary>
		/// The position is found by walking the groups. Earlier groups count in full, while the
		/// target group counts only its non-service items, so new items go in before that group's
		/// service items. For example, with 3 bool and 2 dp items (one of them service), AddNew(dp)
		/// gives groupOffset 3 and groupEnd 4. A pos outside 0..groupEnd falls back to groupEnd,
		/// and a pos below groupOffset is raised to it.
		/// </summary>
		public void AddNew(LogicSignalType sType, int count = 1, int pos = -1)
		{
			var groupOffset = 0;
			var signalTypeCount = 0;

			foreach (var signalType in signalTypesOrder)
			{
				if (signalType == sType)
				{
					signalTypeCount = this.Count(x => x.SignalType == signalType && !x.IsService);
					break;
				}

				signalTypeCount = this.Count(x => x.SignalType == signalType);
				groupOffset += signalTypeCount;
			}

			var groupEnd = groupOffset + signalTypeCount;
			pos = pos >= 0 && pos <= groupEnd ? Math.Min(groupEnd, Math.Max(groupOffset, pos)) : groupEnd;

			for (var i = pos; i < pos + count; i++)
			{
				var slowLogicOutput = new CzgSlowLogicOutputItem(sType);
				Insert(i, slowLogicOutput);
				slowLogicOutput.Address = slowLogicOutput.Description = string.Empty;
			}

			OnOutputListChanged();
		}

		/// <summary>
		/// Unlike AddNew, service items count here, so the item lands after everything of its type,
		/// service items included.
		/// </summary>
		public void AddToGroupEnd(CzgSlowLogicOutputItem output)
		{
			if (output is null) return;

			var offset = 0;
			var length = 0;

			foreach (var signalType in signalTypesOrder)
			{
                length = this.Count(x => x.SignalType == signalType);

                if (signalType == output.SignalType)
                {
                    break;
                }
                offset += length;
            }

            var groupEnd = offset + length;

            Insert(groupEnd, output);
            OnOutputListChanged();
        }

        public void Move(CzgSlowLogicOutputItem[] logicOutputs, int vector)
		{
			if (!logicOutputs.Any() || vector == 0) return;

			// With a positive vector the selection is handled last-first, so an item moved down
			// does not land on a slot that a later selected item still occupies. This holds when
			// the array is in ascending index order.
			if (vector > 0) logicOutputs = Enumerable.Reverse(logicOutputs).ToArray();

			logicOutputs.ToList().ForEach(x => MoveTo(x.Index + vector, x));

			OnOutputListChanged();
		}

		public void ChangeDescription(CzgSlowLogicOutputItem slowLogicOutput, string newDesc)
		{
			// An unchanged value returns early, without a sync or an event.
			if (slowLogicOutput.Description == newDesc) return;
			slowLogicOutput.Description = newDesc;

			OnOutputListChanged();
		}

        public void ChangeSendToFP(CzgSlowLogicOutputItem slowLogicOutput, bool value)
        {
            if (slowLogicOutput.SendToFP == value) return;
            slowLogicOutput.SendToFP = value;

            OnOutputListChanged();
            // Raised after the list has been synchronized, so handlers see the updated matrix.
            OutputSendToFpChanged?.Invoke(this, new CzgObjectEventArgs<CzgSlowLogicOutputItem>(slowLogicOutput));
        }

        public void ChangeAddress(CzgSlowLogicOutputItem slowLogicOutput, string newAddress)
		{
			if (slowLogicOutput.Address == newAddress) return;
			slowLogicOutput.Address = newAddress;

			OnOutputListChanged();
		}

		public void ChangeType(CzgSlowLogicOutputItem slowLogicOutput, LogicSignalType signalType)
		{
			if (slowLogicOutput.SignalType == signalType) return;

			Remove(slowLogicOutput);
			slowLogicOutput.SignalType = signalType;

			// The output goes to its new group, before that group's service items unless it is one.
			var pos = 0;
			foreach (var type in signalTypesOrder)
			{
				// For example, with 2 bool items and 3 dp items (one of them service), changing a
				// plain float item to dp gives pos = 2 + 2 = 4.
				pos += this.Count(x => x.SignalType == type && (type != signalType || !x.IsService || slowLogicOutput.IsService));
				if (type == signalType)
					break;
			}

			Insert(pos, slowLogicOutput);

			OnOutputListChanged();
		}

		/// <summary>
		/// Mirrors the outputs into matrix rows. Rows whose output is gone are removed, and rows
		/// are created for outputs that have none. Existing rows are then moved and renamed so that
		/// row index = block start + output index. The finally block ends both batches even if a
		/// step throws.
		/// </summary>
		public void SyncImosList()
		{
			// Edits made during the sync call back into OnOutputListChanged; this return keeps the
			// sync from nesting.
			if (InBatchChanging)
				return;

			var czg = (CzgConfig2)CzgConfig;
			var imosList = czg.Matrix.ImosList;

			try
			{
				BeginBatchChanging();
				czg.Matrix.BeginBatchChanging();
				
				// Подтягиваем в матрицу сигналы в imos
				var restImosList = imosList
					.Where(x => x.DiscreteSignal is CzgSlowLogicOutputSignal signal && !czg.SlowLogicOutputs.Contains(signal.Signal)).ToList();
				restImosList.ForEach(x => czg.Matrix.RemoveRow(x));

				var addedSignals = imosList.Where(x => x.DiscreteSignal?.IsSlowLogicOutput ?? false)
					.Select(x => ((CzgSlowLogicOutputSignal)x.DiscreteSignal).Signal).ToList();
				var newSignals = czg.SlowLogicOutputs.Where(x => !addedSignals.Contains(x)).ToList();
				// The block start is the first SL_Out_Bool row, found after stale rows are
				// removed, or the end of the row list if there is none.
				var insertIndex = CzgDiscreteSignal.GetListStartedByType(imosList, CzgDiscreteSignalType.SL_Out_Bool).FirstOrDefault()?.Index ?? imosList.Count;

				newSignals.ForEach(x =>
				{
					var imos = czg.Matrix.InsertRow(insertIndex + x.Index, false).Imos;
					imos.Name = x.Description;
					imos.FSAddress = x.Address;
					imos.DiscreteSignal = new CzgSlowLogicOutputSignal(x);
					x.Imos = imos;
				});

				// Синхронизируем элементы, чтобы не пересоздавать
				imosList.Where(imos => imos.DiscreteSignal?.IsSlowLogicOutput ?? false)
					.ToList()
					.ForEach(imos =>
					{
						if (imos.DiscreteSignal is not CzgSlowLogicOutputSignal ds)
							return;

						var signal = czg.SlowLogicOutputs.FirstOrDefault(s => ReferenceEquals(ds.Signal, s));
						if (signal == null)
							return;

						// For example, with the block starting at row 10, the output at index 2
						// must sit at row 12.
						if (imos.Index != signal.Index + insertIndex)
							czg.Matrix.MoveRow(imos.Index, signal.Index + insertIndex);

						imos.Name = signal.Description;
						if (imos.FSAddress != signal.Address)
							imos.FSAddress = signal.Address;
					});
			}

			finally
			{
				czg.Matrix.EndBatchChanging();
				EndBatchChanging();
			}
		}

        /// <summary>
        /// Service items are the outputs taken from the settlement-cycle signals. Service items
        /// that no signal uses any more are removed, and signal outputs not yet in the list are
        /// appended at their group's end.
        /// </summary>
        public void SyncSubschemesOutputs()
        {
            var cbOutputList = Owner.SettlementCycle.SettlementCycleSignals
                .Select(x => x.SlowLogicOutput)
                .Where(x => x != null)
                .ToList();

            var addedOutputs = this
	            .Where(x => x.IsService).ToList();

            addedOutputs.Where(x => !cbOutputList.Contains(x))
                .ToList()
                .ForEach(x => Remove(x));

			cbOutputList.Where(x => !addedOutputs.Contains(x)).ToList().ForEach(AddToGroupEnd);

            OnOutputListChanged();
        }
    }
}
