/*
 * Extends the 4_5_1_1 data set loader so that IEC 103 primary signals and IEC 104 client signals
 * resolve to objects in their own components. It also declares that those components must have
 * their elements created first. Every other signal type goes to the base loader.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    class IecDataSetListLoadAlgorithm_4_5_1_2 : IecDataSetListLoadAlgorithm_4_5_1_1
    {
        protected override IecSignal CreateIecSignal(CzgConfig2 cfg, IecSignalType signalType, int dataIndex)
        {
            if (cfg == null)
                throw new ArgumentNullException("cfg");

            switch (signalType)
            {
                case IecSignalType.Iec103Primary_Bool:
                case IecSignalType.Iec103Primary_Float:

                    // dataIndex is zero-based and GroupIndex is one-based, so dataIndex 0 matches
                    // GroupIndex 1. When nothing matches, null is passed to IecSignal.
                    return new IecSignal(cfg.Iec103Slaves.AllVariables.ToList().FirstOrDefault(v => v.GroupIndex - 1 == dataIndex));

                case IecSignalType.Iec104Client:

                    return new IecSignal(cfg.CzgIec104ClientSettings.AllSignals.FirstOrDefault(s => s.GroupIndex - 1 == dataIndex));
            }

            return base.CreateIecSignal(cfg, signalType, dataIndex);
        }

        protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig, CZG.CzgComponentLoadAlgorithmBase<IecDataSetList, CzgConfig2>.IRequiredComponentForLoadAccepter required)
        {
            CzgConfig2 cfg;
            // With a null config nothing is declared, and the base requirements are not declared
            // either.
            if ((cfg = czgConfig) == null)
                return;

            base.DefineComponentsRequiredForLoad(cfg, required);

            // Both sources must reach ElementsCreated before loading, because CreateIecSignal
            // looks up their elements by group index.
            required.ComponentWithState(cfg.Iec103Slaves, CZG.CzgComponentLoadState.ElementsCreated);
            required.ComponentWithState(cfg.CzgIec104ClientSettings, CZG.CzgComponentLoadState.ElementsCreated);
        }
    }
}
