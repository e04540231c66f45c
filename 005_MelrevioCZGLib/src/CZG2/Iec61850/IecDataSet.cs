/*
 * Keeps an ordered list of IecSignal wrappers for one IEC 61850 data set, together with parameters
 * for its type, structure type, logical device, logical node and their indices. Add, Remove, Move
 * and SwapSignals change the order and membership of Signals. Add and Remove report each change to
 * the owning list through CorrectMaximumAnalogSignalsCount and OnAddIecSignal or
 * OnRemoveIecSignal. SelectAction checks two limits before it calls Add, and returns a message
 * when it refuses: a per-data-set count from the LZG configuration, and an analog chain count from
 * the IEC 61850 Ethernet protocol. AnalogInputs is filled from outside and is compared by chain
 * name with the analog entries of Signals.
 */
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.Properties;
using IEC61850TreeModel.Classes.IEC61850Project;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    [Serializable]
    public class IecDataSet : CZGElement<IecDataSetList>
    {
        public ICzgParameter<IecDataSetType> DataSetType_Param { get; private set; }

        public IecDataSetType DataSetType
        {
            get { return GetCzgParameterValue(DataSetType_Param); }
            set { SetCzgParameterValue(DataSetType_Param, value); }
        }

        public ICzgParameter<int> DataSetStructureType_Param { get; private set; }

        public int DataSetStructureType
        {
            get { return GetCzgParameterValue(DataSetStructureType_Param); }
            set { SetCzgParameterValue(DataSetStructureType_Param, value); }
        }

        public List<IecSignal> AnalogInputs { get; set; }

        /// <summary>
        /// Compares the two sets of chain FullName values in both directions, so order and
        /// duplicates are ignored and a null AnalogInputs counts as empty. For example, {A,B}
        /// against analog signals {B,A} gives false, while {A} against {A,C} gives true. Analog
        /// signals that are not CzgChain2 add a null name.
        /// </summary>
        public bool IsAnalogInputsChanged
        {
            get
            {
                var analogInputsName = AnalogInputs?.Select(sign => (sign.Signal as CzgChain2)?.FullName).ToList() ?? new List<string>();
                var signalsName = Signals.Where(a => a.IsAnalog).Select(sign => (sign.Signal as CzgChain2)?.FullName).ToList();
                return analogInputsName.Except(signalsName).Any() || signalsName.Except(analogInputsName).Any();
            }
        }

        public CzgChildObjectList<IecSignal> Signals { get; private set; }

        public ICzgParameter<LogicalDevice> LogicalDevice_Param { get; private set; }

        public LogicalDevice LogicalDevice
        {
            get { return GetCzgParameterValue(LogicalDevice_Param); }
            set { SetCzgParameterValue(LogicalDevice_Param, value); }
        }

        public ICzgParameter<AnyLN> LogicalNode_Param { get; private set; }

        public AnyLN LogicalNode
        {
            get { return GetCzgParameterValue(LogicalNode_Param); }
            set { SetCzgParameterValue(LogicalNode_Param, value); }
        }

        public ICzgParameter<int> LogicalDeviceIndex_Param { get; private set; }

        public int LogicalDeviceIndex
        {
            get { return GetCzgParameterValue(LogicalDeviceIndex_Param); }
            set { SetCzgParameterValue(LogicalDeviceIndex_Param, value); }
        }

        public ICzgParameter<int> LogicalNodeIndex_Param { get; private set; }

        public int LogicalNodeIndex
        {
            get { return GetCzgParameterValue(LogicalNodeIndex_Param); }
            set { SetCzgParameterValue(LogicalNodeIndex_Param, value); }
        }

        /// <summary>
        /// Each missing part is dropped together with its dot, so device "LD0", node "LLN0" and
        /// Name "DS1" give "LD0.LLN0.DS1", and "LLN0.DS1" when there is no device.
        /// </summary>
        public string Iec61850Path =>
            $"{((LogicalDevice != null) ? $"{LogicalDevice.Name}." : string.Empty)}{((LogicalNode != null) ? $"{LogicalNode.Name}." : string.Empty)}{Name}";

        /// <summary>
        /// The structure type starts at 1 and both index parameters start at -1. AcceptChanges runs
        /// only after every parameter and the registered Signals list exist.
        /// </summary>
        public IecDataSet(IecDataSetType dataSetType)
        {
            DataSetType_Param = CreateCzgParameter(dataSetType);
            DataSetStructureType_Param = CreateCzgParameter(1);

            RegisterChildEntity(Signals = new CzgChildObjectList<IecSignal>(this));
            LogicalDevice_Param = CreateCzgParameter<LogicalDevice>();
            LogicalNode_Param = CreateCzgParameter<AnyLN>();
            LogicalNodeIndex_Param = CreateCzgParameter(-1);
            LogicalDeviceIndex_Param = CreateCzgParameter(-1);

            AcceptChanges();
        }

        /// <summary>
        /// Moves the signals at the given indexes as one block, in the order of indexes, either to
        /// the end (position -1) or just before the signal now at position. If that target signal
        /// is itself being moved, nothing changes.
        /// </summary>
        public void SwapSignals(int position, List<int> indexes)
        {
            // Takes the objects first, because removing them shifts the indexes.
            var swappingSignals = indexes.Select(x => Signals[x]).ToList();

            if (position == -1)
            {
                Signals.RemoveAll(x => x.In(swappingSignals));
                Signals.AddRange(swappingSignals);
            }
            else
            {
                var signal = Signals[position];
                if (signal.In(swappingSignals)) return;

                Signals.RemoveAll(x => x.In(swappingSignals));
                // The split is made by the target object in the shortened list. For example, with
                // [a,b,c,d,e], indexes [3,0] and position 2, the moved block is [d,a], the list
                // becomes [b,c,e], and the result is [b,d,a,c,e].
                var before = Signals.TakeWhile(x => !x.Equals(signal)).ToList();
                var after = Signals.SkipWhile(x => !x.Equals(signal)).ToList();

                Signals.Clear();
                Signals.AddRange(before);
                Signals.AddRange(swappingSignals);
                Signals.AddRange(after);
            }
        }

        /// <summary>
        /// If a wrapper already holds the same signal reference, that wrapper is returned unchanged
        /// and its position is kept.
        /// </summary>
        public IecSignal Add(object signal, int index = -1)
        {
            var iecSig = Signals.FirstOrDefault(s => s.Signal == signal);
            if (iecSig != null) return iecSig;

            iecSig = new IecSignal(signal) { DataSet = this };

            if (signal is CzgChain2 chain)
            {
                // First throws if no Ethernet protocol has IsIec61850.
                var limit = Iec61850AdditionalParameters.From(Owner.Owner.EthernetProtocols.First(p => p.IsIec61850)).MaximumAnalogSignalsCount?.Limit as LzgLimitRange;
                // A chain that is already in some data set does not raise the analog count, so it
                // is accepted even at the limit. Otherwise null is returned and nothing is added.
                if (limit != null && !Owner.IsChainInDataSets(chain) && Owner.Iec61850AnalogDataSetsChainsCount >= limit.Max)
                    return null;
            }

            if (index >= 0)
                Signals.Insert(index, iecSig);
            else
                Signals.Add(iecSig);

            Owner.CorrectMaximumAnalogSignalsCount();

            Owner.OnAddIecSignal(iecSig);

            return iecSig;
        }

        /// <summary>
        /// Removes every wrapper that holds this exact signal reference and returns how many were
        /// removed. A result of 0 leaves the list and the owner untouched.
        /// </summary>
        public int Remove(object signal)
        {
            var sigsToRemove = Signals.Where(item => item.Signal == signal).ToList();
            var result = sigsToRemove.Count;
            if (result == 0)
                return result;

            Signals.RemoveItems(sigsToRemove);

            Owner.CorrectMaximumAnalogSignalsCount();

            foreach (var sigToRemove in sigsToRemove)
                Owner.OnRemoveIecSignal(sigToRemove);

            return result;
        }

        /// <summary>
        /// The target is the current index plus delta, clamped to the list bounds and then kept on
        /// the near side of oldIndex. For example, with 5 items, the item at 1, delta 3 and
        /// oldIndex 3: 4 stays 4, then becomes 2. A delta of 0 takes the else branch. First throws
        /// if the signal is absent.
        /// </summary>
        public int Move(object signal, int delta, int oldIndex)
        {
            var item = Signals.First(item1 => item1.Signal == signal);
            var nowIndex = Signals.IndexOf(item);
            var newIndex = nowIndex + delta;
            if (delta > 0)
            {
                if (newIndex >= Signals.Count)
                    newIndex = Signals.Count - 1;
                if (newIndex >= oldIndex)
                    newIndex = oldIndex - 1;
            }
            else
            {
                if (newIndex < 0)
                    newIndex = 0;
                if (newIndex <= oldIndex)
                    newIndex = oldIndex + 1;
            }

            Signals.Remove(item);
            Signals.Insert(newIndex, item);
            return newIndex;
        }

        /// <summary>
        /// Unlike Iec61850Path, only the data set's own name is returned.
        /// </summary>
        public override string GetPath()
        {
            return Name;
        }

        public bool SelectAction(object signal, bool selected, out string message)
        {
            // The count limit is the Max of the configured range, with 512 given to Maybe as the
            // alternative value.
            var limit = (Owner.Owner.LZGConfig.LimitsList["IEC61850_DS_Params_3"] as LzgLimitRange).Maybe(l => (int)l.Max, 512);

            // Only selection is limited; deselecting always goes on to Remove. At a limit of 512,
            // a data set that already holds 512 signals refuses more.
            if (selected && Signals.Count >= limit)
            {
                message = string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.IecDataSet_MaxCountAchieved, Name, limit);
                return false;
            }

            // Repeats the analog chain check from Add so that the caller gets a message instead of
            // a null result.
            if (selected && signal is CzgChain2 chain)
            {
                var limit2 = Iec61850AdditionalParameters.From(Owner.Owner.EthernetProtocols.First(p => p.IsIec61850)).MaximumAnalogSignalsCount?.Limit as LzgLimitRange;
                if (limit2 != null && !Owner.IsChainInDataSets(chain) && Owner.Iec61850AnalogDataSetsChainsCount >= limit2.Max)
                {
                    message = string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.IecDataSet__MaximumChainCountAddError, Name, limit2.Max);
                    return false;
                }
            }

            // A null signal changes nothing and still returns true. The results of Add and Remove
            // are not checked here.
            if (signal != null)
            {
                //поддержка старых схем, перенос сигналов в начало списка
                if (selected && signal is IDataSetViewModel sync && !string.IsNullOrEmpty(sync.SyncDataSet.FullPathSignal))
                    Add(signal, 0);
                else if (selected)
                    Add(signal);
                else
                    Remove(signal);
            }


            message = string.Empty;
            return true;
        }
    }
}
