/*
 * Maintains the ordered list of slow-logic inputs for a configuration and keeps each input's
 * matrix link (Imos) consistent with the matrix. The constructor subscribes to the owner's save
 * events and to the matrix's Imos list change, and that change clears links to Imos entries no
 * longer present in any matrix row. Adding, removing, auto-linking and relinking raise
 * InputListChanged so listeners can resynchronize, while ChangeAddress and ChangeType modify items
 * silently. The signal type of a new or relinked input is derived from the type of the linked
 * discrete signal.
 */
using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.Common;
using System.Collections.Generic;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.SlowLogic
{
    public class CzgSlowLogicInputItemList : CzgElementListComponent2<CzgSlowLogicInputItem>
    {
        #region IMemento2b

        /// <summary>
        /// Name under which this list is stored as a component.
        /// </summary>
        public override string ComponentName
        {
            get
            {
                return "CpLogicInputs";
            }
        }

        #endregion

        public CzgSlowLogicInputItemList(CzgConfig2 owner) : base(owner)
        {
            // The logic-saved handler is empty, so only the general save has an effect.
            owner.Saved += OnConfigSaved;
            owner.LogicSaved += OnLogicSaved;

            // Requires owner.Matrix to exist when the list is constructed.
            owner.Matrix.ImosListChanged += ImosListChanged;
        }

        private void ImosListChanged(object sender, EventArgs e)
        {
            // Links are left untouched while the configuration is loading.
            if (Owner.ConfigState == CzgConfigState.Loading)
                return;
            // An empty list raises no event.
            if (this.Any())
            {
                // Each input whose Imos is not found in any current row loses its link; the event
                // is then raised even if nothing was cleared.
                var allImoses = Owner.Matrix.Rows.Select(x => x.Imos);
                this.Where(x => !allImoses.Contains(x.Imos)).Each(x => x.Imos = null);
                OnInputListChanged();
            }
        }

        public event EventHandler InputListChanged;

        public void OnInputListChanged()
        {
            // Raised with null event arguments.
            var handler = InputListChanged;
            if (handler != null)
                handler(this, null);
        }

        private void OnConfigSaved(object sender, EventArgs e)
        {
            // Service inputs are removed on save only inside the generator; ToList snapshots them
            // so removal does not change the sequence being enumerated.
            if (Melrevio.Common.Common.IsInGenerator)
            {
                foreach (var inputItem in this.Where(x => x.IsService).ToList())
                    Remove(inputItem);
            }
        }

        private void OnLogicSaved(object sender, EventArgs e)
        {
        }

        public void Remove(IEnumerable<CzgSlowLogicInputItem> logicInputs, bool syncConfig = true)
        {
            if (!logicInputs.Any())
                return;
            // Copies first so a query over this list is not enumerated during removal; each single
            // Remove already raises InputListChanged, so syncConfig only adds one final raise.
            logicInputs.ToList().ForEach(x => Remove(x));
            if (syncConfig)
                OnInputListChanged();
        }

        public void Remove(CzgSlowLogicInputItem item)
        {
            // A null item is ignored and raises no event.
            if (item == null)
                return;

            base.Remove(item);
            OnInputListChanged();
        }

        public void AutoLink()
        {
            // Candidates are the matrix Imos entries that are not slow-logic outputs, in matrix
            // order; input i is paired with candidate i below.
            var slImoses = Owner.Matrix.ImosList.Where(x => !x.IsSlowLogicOutput).ToList();
            // Positive when the matrix has more candidates than inputs; for example, 5 candidates
            // and 3 inputs give 2 new bool inputs.
            var slDiff = slImoses.Count - Owner.SlowLogicInputs.Count;
            int ind = 0;
            // Picks the insertion point for new inputs: the index of the first input linked to an
            // MMS FCDA signal whose Imos differs from the candidate at counter ind, or Count
            // otherwise. Because && short-circuits, ind advances only for inputs linked to such
            // signals.
            var emptyPos =
                Owner.SlowLogicInputs.Any()
                    ? Owner.SlowLogicInputs.FirstOrDefault(
                        x => x.Imos?.DiscreteSignal is CzgMmsFcdaSignal && !x.Imos.Equals(slImoses[ind++]))?.Index
                      ?? Count
                    : Count;

            if (slDiff > 0)
            {
                for (int i = 0; i < slDiff; i++)
                {
                    var slg = new CzgSlowLogicInputItem(LogicSignalType.@bool);
                    // Post-incrementing keeps the new inputs contiguous, each placed after the
                    // previous one.
                    Insert(emptyPos++, slg);
                }
            }
            // Requires Owner.SlowLogicInputs to hold at least slImoses.Count items.
            for (int i = 0; i < slImoses.Count; i++)
            {
                var slg = Owner.SlowLogicInputs[i];
                var imos = slImoses[i];
                // Float sources map to float and GOOSE double-point to dp. Settlement and IEC 104
                // sources take their scheme type, or keep the current type if the cast fails.
                // Everything else, including a null signal, becomes bool.
                switch (imos.DiscreteSignal?.SignalType)
                {
                    case CzgDiscreteSignalType.CalcMeas_Float:
                    case CzgDiscreteSignalType.AnalogInputSignal:
                    case CzgDiscreteSignalType.AngAnalogInputSignal:
                    case CzgDiscreteSignalType.MMS_Fcda_Float:
                    case CzgDiscreteSignalType.Iec103Primary_Float:
                    case CzgDiscreteSignalType.HFPP_Float:
                    case CzgDiscreteSignalType.InGOOSE_Float:
                        slg.SignalType = LogicSignalType.@float;
                        break;
                    case CzgDiscreteSignalType.InGOOSE_DP:
                        slg.SignalType = LogicSignalType.dp;
                        break;
                    case CzgDiscreteSignalType.SettlementCycleSignal:
                    case CzgDiscreteSignalType.ServiceSettlementCycleSignal:
                        var scs = imos.DiscreteSignal as CzgSettlementDiscreteSignal;
                        if (scs != null) slg.SignalType = scs.SchemeSignalType;
                        break;
                    case CzgDiscreteSignalType.Iec104ClientSignal:
                        var iec104d = imos.DiscreteSignal as CzgIec104DiscreteSignal;
                        if (iec104d != null) slg.SignalType = iec104d.SchemeSignalType;
                        break;
                    case CzgDiscreteSignalType.Iec103Primary_Bool:
                    default:
						slg.SignalType = LogicSignalType.@bool;
                        break;
                }
                slg.Imos = imos;
                // A non-empty address is kept; only an empty one takes the Imos name.
                slg.Address = !string.IsNullOrEmpty(slg.Address) ? slg.Address : imos.Name;
            }
            OnInputListChanged();
        }

        public CzgSlowLogicInputItem AddInputByImos(CzgImos2 imos, bool isService=false)
        {
            // A null imos adds nothing and returns null.
            if (imos == null)
                return null;
            var st = LogicSignalType.@bool;
            // Only these float sources and GOOSE double-point change the type; any other type,
            // including a null signal, stays bool.
            switch (imos.DiscreteSignal?.SignalType)
            {
                case CzgDiscreteSignalType.CalcMeas_Float:
                case CzgDiscreteSignalType.AnalogInputSignal:
                case CzgDiscreteSignalType.AngAnalogInputSignal:
				case CzgDiscreteSignalType.ModbusClientDataFloat:
                case CzgDiscreteSignalType.InGOOSE_Float:
                    st = LogicSignalType.@float;
                    break;
                case CzgDiscreteSignalType.InGOOSE_DP:
                    st = LogicSignalType.dp;
                    break;
                default:
					break;
            }
            var item = new CzgSlowLogicInputItem(isService, st);
            // The item is appended before linking, and its address is always overwritten with the
            // Imos name.
            Add(item);
            item.Imos = imos;
            item.Address = imos.Name;
            OnInputListChanged();
            return item;
        }

        public void AddNew(LogicSignalType sType, int count=1, int pos=-1)
        {
            if (count == 0)
                return;
            // An out-of-range pos appends; for example, with Count 4, pos 7 and count 2, items are
            // inserted at 4 and 5.
            pos = pos >= 0 && pos <= Count ? pos : Count;
            for (int i = pos; i < pos + count; i++)
            {
                var logicSignalScheme = new CzgSlowLogicInputItem(sType);
                Insert(i, logicSignalScheme);
            }
            OnInputListChanged();
        }

        public void ChangeAddress(CzgSlowLogicInputItem item, string address)
        {
            // Address changes raise no event.
            if (item == null || item.Address == address)
                return;
            item.Address = address;
        }

        public void ChangeImos(CzgSlowLogicInputItem item, CzgImos2 imos)
        {
            if (item == null || item.Imos == imos)
                return;

            // Keeps an Imos linked to at most one input by unlinking any previous holder before
            // linking the item.
            var logicInput = this.FirstOrDefault(x => x.Imos == imos);
            if (logicInput != null)
                logicInput.Imos = null;
            item.Imos = imos;
            
            OnInputListChanged();
        }

        public void ChangeType(CzgSlowLogicInputItem item, LogicSignalType signalType)
        {
            // The item must be non-null; a type change drops the link and raises no event.
            if (item.SignalType == signalType)
                return;
            item.SignalType = signalType;
            item.Imos = null;
        }
    }
}
