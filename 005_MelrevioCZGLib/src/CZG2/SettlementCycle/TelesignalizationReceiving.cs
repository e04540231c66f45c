/*
 * Received signalization signal of the settlement cycle. Besides setting its class to
 * Signalization, the constructor sets SourceSignalType to none. IndexOfType gives its one-based
 * position among the owner's signals of exactly this type, for example 3 for the third.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.Helpers;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.SettlementCycle
{
    [Serializable]
    public class TelesignalizationReceiving : ReceivingSettlementCycleSignal
    {
        #region PROPERTIES

        public override string ElementSectionName { get { return "TelesignalizationReceiving"; } }
        public override int IndexOfType { get { return Owner.OfType<TelesignalizationReceiving>().ToList().IndexOf(this) + 1; } }

        #endregion PROPERTIES

        #region CONSTRUCTORS

        public TelesignalizationReceiving()
            : base()
        {
            SignalClass = CycleSignalClass.Signalization;
            SourceSignalType = TelealarmType.none;
        }

        #endregion CONSTRUCTORS
    }
}
