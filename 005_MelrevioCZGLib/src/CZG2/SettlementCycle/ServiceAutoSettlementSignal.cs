/*
 * Represents an auto settlement signal fixed to one service type, which also supplies its name.
 * The SequenceNumber type is a float scheme signal that the user cannot remove, and every other
 * type is a removable bool signal.
 */
using System;
using System.Text;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Matrix;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2.SettlementCycle
{
    [Serializable]
    public class ServiceAutoSettlementSignal : AutoSettlementSignal
    {
        /// <summary>
        /// Set only by the constructor, so the name, the scheme type and removability never change
        /// after creation.
        /// </summary>
        public ServiceSettlementCycleSignalType ServiceCalcCycleSignalType { get; private set; }

        public override string Name { get { return ServiceCalcCycleSignalType.GetString(); } }
        public override LogicOutputs.LogicSignalType SchemeSignalType
        {
            get { return ServiceCalcCycleSignalType == ServiceSettlementCycleSignalType.SequenceNumber ? LogicOutputs.LogicSignalType.@float : LogicOutputs.LogicSignalType.@bool; }
        }
        public override bool CanBeRemovedByUser
        {
            get { return ServiceCalcCycleSignalType != ServiceSettlementCycleSignalType.SequenceNumber; }
        }

        public ServiceAutoSettlementSignal(ServiceSettlementCycleSignalType type)
        {
            ServiceCalcCycleSignalType = type;
        }
    }
}
