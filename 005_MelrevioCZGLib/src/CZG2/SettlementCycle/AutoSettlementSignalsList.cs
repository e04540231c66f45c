/*
 * List component of AutoSettlementSignal elements owned by a CzgConfig2, reported under the
 * component name "SettlementSignals". It adds no behaviour of its own: everything else comes from
 * CzgElementListComponent2, and the constructor only passes the owner on to the base.
 */
using System;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.Helpers;
using Melrevio.CZGLib.Properties;
using System.Diagnostics.CodeAnalysis;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Registrator;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;
using IEC61850TreeModel.Classes.IEC61850Project;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Protects;

namespace Melrevio.CZGLib.CZG2.SettlementCycle
{
    [Serializable]
    public class AutoSettlementSignalsList : CzgElementListComponent2<AutoSettlementSignal>
    {
        #region PROPERTIES

        public override string ComponentName { get { return "SettlementSignals"; } }

        #endregion PROPERTIES

        #region CONSTRUCTORS

        public AutoSettlementSignalsList(CzgConfig2 owner) : base(owner)
        {
        }

        #endregion CONSTRUCTORS
    }
}
