/*
 * Calculated signalization signal of the settlement cycle, stored under its own section name. The
 * constructor sets the class to Signalization. IndexOfType is its one-based position among the
 * owner's signals of exactly this type, and would be 0 if the signal were not in the list.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.Helpers;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.SettlementCycle
{
    [Serializable]
    public class TelesignalizationCalculated : CalculatedSettlementSignal
    {
        #region PROPERTIES
        public override string ElementSectionName { get { return "TelesignalizationCalculated"; } }
        public override int IndexOfType { get { return Owner.OfType<TelesignalizationCalculated>().ToList().IndexOf(this) + 1; } }

        #endregion PROPERTIES

        #region CONSTRUCTORS

        public TelesignalizationCalculated() : base()
        {
            SignalClass = CycleSignalClass.Signalization;
        }

        #endregion CONSTRUCTORS
    }
}
