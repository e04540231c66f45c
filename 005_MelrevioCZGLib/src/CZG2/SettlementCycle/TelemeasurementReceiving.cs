/*
 * Received measurement signal of the settlement cycle; the constructor sets its class to
 * Measurements. IndexOfType counts only signals of exactly this type in the owner list and is
 * one-based, so the first one reports 1.
 */
using System;
using System.Linq;

namespace Melrevio.CZGLib.CZG2.SettlementCycle
{
    [Serializable]
    public class TelemeasurementReceiving : ReceivingSettlementCycleSignal
    {
        #region PROPERTIES

        public override string ElementSectionName { get { return "TelemeasurementReceiving"; } }
        public override int IndexOfType { get { return Owner.OfType<TelemeasurementReceiving>().ToList().IndexOf(this) + 1; } }

        #endregion PROPERTIES


        #region CONSTRUCTORS

        public TelemeasurementReceiving() : base()
        {
            SignalClass = CycleSignalClass.Measurements;
        }
        #endregion CONSTRUCTORS
    }
}
