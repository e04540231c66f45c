/*
 * Describes a user-removable auto-settlement signal bound to one settlement-cycle signal and one
 * of its IMOS types, both set at construction, and named by joining the signal's name with its
 * name for that type.
 */
using System;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using IEC61850;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2.SettlementCycle
{
    [Serializable]
    public class SpecificAutoSettlementSignal : AutoSettlementSignal
    {
        public SettlementCycleSignal SCycleSignal { get; set; }
        public CycleSignalsImosType SettlementCycleSignalType { get; private set; }
        public override string Name { get { return SCycleSignal.Name + " " + SCycleSignal.GetSignalTypeName(SettlementCycleSignalType); } }
        public override LogicSignalType SchemeSignalType
        {
            get
            {
                // For example, a Measurements-class signal with Status1 yields float, while
                // Status1 on another class, or any non-status type, yields bool.
                return SCycleSignal.SignalClass == CycleSignalClass.Measurements && SettlementCycleSignalType.In(CycleSignalsImosType.Status0, CycleSignalsImosType.Status1, CycleSignalsImosType.Status2) ?
                    LogicSignalType.@float : LogicSignalType.@bool;
            }
        }
        public override bool CanBeRemovedByUser { get { return true; } }

        public SpecificAutoSettlementSignal(SettlementCycleSignal sCycleSignal, CycleSignalsImosType type)
        {
            SCycleSignal = sCycleSignal;
            SettlementCycleSignalType = type;
        }
    }
}
