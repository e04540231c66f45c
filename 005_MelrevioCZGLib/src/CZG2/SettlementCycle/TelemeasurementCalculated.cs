/*
 * Calculated measurement signal of the settlement cycle. The constructor sets the class to
 * Measurements. IndexOfType is the one-based position among signals of exactly this type in the
 * owning list, so the second such signal gives 2 whatever sits between.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG2.Measurings;

namespace Melrevio.CZGLib.CZG2.SettlementCycle
{
    [Serializable]
    public class TelemeasurementCalculated : CalculatedSettlementSignal
    {
        #region PROPERTIES

        public override string ElementSectionName { get { return "TelemeasurementCalculated"; } }
        public override int IndexOfType { get { return Owner.OfType<TelemeasurementCalculated>().ToList().IndexOf(this) + 1; } }

        #endregion PROPERTIES

        #region CONSTRUCTORS

        public TelemeasurementCalculated():base()
        {
            SignalClass = CycleSignalClass.Measurements;
        }

        #endregion CONSTRUCTORS
    }
}
