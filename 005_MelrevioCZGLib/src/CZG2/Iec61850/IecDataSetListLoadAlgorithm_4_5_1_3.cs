/*
 * Adds settlement cycle signal types on top of the 4_5_1_2 loader. Bool and float signals resolve
 * by position in AutoSettlementSignalsList. The sequence number and synchronization signals are
 * found by their service kind, not by a stored index. Other types go to the base loader, and the
 * signal list must have its elements created before loading.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG2.SettlementCycle;


namespace Melrevio.CZGLib.CZG2.Iec61850
{
    class IecDataSetListLoadAlgorithm_4_5_1_3 : IecDataSetListLoadAlgorithm_4_5_1_2
    {
        protected override IecSignal CreateIecSignal(CzgConfig2 cfg, IecSignalType signalType, int dataIndex)
        {
            if (cfg == null)
                throw new ArgumentNullException("cfg");

            switch (signalType)
            {
                case IecSignalType.SettlementCycle_Bool:
                case IecSignalType.SettlementCycle_Float:

                    // Here dataIndex is used directly as the position in
                    // AutoSettlementSignalsList, with no offset.
                    return new IecSignal(cfg.SettlementCycle.AutoSettlementSignalsList[dataIndex]);

                case IecSignalType.SettlementCycle_Synch_num:

                    // dataIndex is ignored. The first ServiceAutoSettlementSignal of kind
                    // SequenceNumber is used, and null is passed on if there is none.
                    var synch_num = cfg.SettlementCycle.AutoSettlementSignalsList.FirstOrDefault(x => (x as ServiceAutoSettlementSignal)?.ServiceCalcCycleSignalType == ServiceSettlementCycleSignalType.SequenceNumber);
                    return new IecSignal(synch_num);

                case IecSignalType.SettlementCycle_Synchronization:

                    // This case also ignores dataIndex and looks up the Synchronization kind the
                    // same way.
                    var sync = cfg.SettlementCycle.AutoSettlementSignalsList.FirstOrDefault(x => (x as ServiceAutoSettlementSignal)?.ServiceCalcCycleSignalType == ServiceSettlementCycleSignalType.Synchronization);
                    return new IecSignal(sync);
            }

            return base.CreateIecSignal(cfg, signalType, dataIndex);
        }

        protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig, CZG.CzgComponentLoadAlgorithmBase<IecDataSetList, CzgConfig2>.IRequiredComponentForLoadAccepter required)
        {
            CzgConfig2 cfg;
            if ((cfg = czgConfig) == null)
                return;

            base.DefineComponentsRequiredForLoad(cfg, required);

            // Declared in addition to the base requirements, so that the list lookups in
            // CreateIecSignal find created elements.
            required.ComponentWithState(cfg.SettlementCycle.AutoSettlementSignalsList, CZG.CzgComponentLoadState.ElementsCreated);
        }
    }
}
