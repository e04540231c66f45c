/*
 * After the base save, adds entries for the sequence number and synchronization service signals.
 * They go into the section of the data set named by the settlement cycle's outgoing GOOSE
 * settings. The 4_5_1_3 loader then resolves these signals by kind. It stops quietly when the
 * owner config is missing, when the GOOSE settings are not OutGoosePacketSettings, or when no data
 * set has that name.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    class IecDataSetListSaveAlgorithm_4_5_1_3 : IecDataSetListSaveAlgorithm_4_5_1_1
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, IecDataSetList czgComponent)
        {
            // The base writes the regular data set content first, and the entries below are added
            // afterwards.
            base.SaveComponentData(componentWriter, czgComponent);

            CzgConfig2 config = OwnerHelper.GetOwner<CzgConfig2>(czgComponent);

            if (config == null)
                return;

            var anchor = czgComponent.ComponentName + "_";
            OutGoosePacketSettings outGoose;
            if ((outGoose = config.SettlementCycle.Goose as OutGoosePacketSettings) == null)
                return;

            IecDataSet iecDataSet = czgComponent.FirstOrDefault(x => outGoose.DataSetName == x.Name);

            if (iecDataSet == null)
                return;

            // The section name is the component name, then "_", then the data set index plus one.
            // Example: for a component named X and Index 2, the section is "X_3".
            var sectionName = $"{anchor}{(iecDataSet.Index + 1)}";

            var sectionWriter = componentWriter.DocumentWriter.WriteSection(sectionName);

            // The signal is found by its service kind, so its position inside the data set does
            // not matter.
            var seqNumSignal = iecDataSet.Signals.FirstOrDefault(x => (x.Signal as ServiceAutoSettlementSignal)?.ServiceCalcCycleSignalType == ServiceSettlementCycleSignalType.SequenceNumber);

            if (seqNumSignal != null)
            {
                // Both entries use the signal's Index as the parameter position. "Type" stores the
                // enum code and "Index" stores 1. The 4_5_1_3 loader ignores dataIndex for this
                // type, so the stored 1 does not affect how the signal is resolved.
                sectionWriter.WriteElement("Type").WriteParameter((int)seqNumSignal.Index, (byte)IecSignalType.SettlementCycle_Synch_num);
                sectionWriter.WriteElement("Index").WriteParameter((int)seqNumSignal.Index, 1);
            }

            var syncSignal = iecDataSet.Signals.FirstOrDefault(x => (x.Signal as ServiceAutoSettlementSignal)?.ServiceCalcCycleSignalType == ServiceSettlementCycleSignalType.Synchronization);

            if (syncSignal != null)
            {
                // This follows the same layout as the sequence number entry above, with the
                // Synchronization type code.
                sectionWriter.WriteElement("Type").WriteParameter((int)syncSignal.Index, (byte)IecSignalType.SettlementCycle_Synchronization);
                sectionWriter.WriteElement("Index").WriteParameter((int)syncSignal.Index, 1);
            }
        }
    }
}
