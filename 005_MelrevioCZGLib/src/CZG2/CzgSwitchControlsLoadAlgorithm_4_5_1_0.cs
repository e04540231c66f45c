/*
 * Resolves each switch control's state signals from one-based indexes in the saved section, after
 * the base load. Each control owns four consecutive parameter positions, one per phase slot,
 * starting at four times its number. An index of 0 means no signal.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.ETAL;
using System.Linq;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgSwitchControlsLoadAlgorithm_4_5_1_0 : CzgSwitchControlsLoadAlgorithm_4_5_0_9
    {
        protected override void LoadComponentData(IETALReader czgLoader, string componentName, CzgSwitchControls component)
        {
            base.LoadComponentData(czgLoader, componentName, component);

            int n = czgLoader.ReadElementParameterAsInt(componentName, "Count", 0);

            var imosList = component.Owner.Matrix.ImosList;
            var inGooseDataSignals = component.Owner.Iec61850Settings.InGooseSettings.PacketSettings.SelectMany(a => a.DataEntries).ToList();

            for (int i = 0; i < n; i++)
            {
                CzgSwitchControl newSwCtrl = component[i];
                // Shifting left by two multiplies by four, so control 3 uses positions 12 to 15.
                int j = i << 2;//i*4

                for (var k = 0; k < 4; k++)
                {
                    int sigSrcType = czgLoader.ReadElementParameterAsInt(componentName, "OffSignalSrc", j + k, 0);

                    // Both source types are set again at every slot, so after the loop they hold
                    // the value read at the fourth slot.
                    newSwCtrl.StateSignalSourceType = (SwitchSignalSourceType)sigSrcType;
                    newSwCtrl.PhaseStateSignalSourceType = (SwitchSignalSourceType)sigSrcType;

                    int sOff = czgLoader.ReadElementParameterAsInt(componentName, "OffSignalIdx", j + k, 0);
                    int sOn = czgLoader.ReadElementParameterAsInt(componentName, "OnSignalIdx", j + k, 0);

                    // InGoose_Dp indexes point into the flattened list of incoming GOOSE data
                    // entries across all packets; for this type OnStateSignals keeps whatever it
                    // held before.
                    if (newSwCtrl.StateSignalSourceType == SwitchSignalSourceType.InGoose_Dp)
                    {
                        newSwCtrl.OffOrDpStateSignals[k] = sOff == 0 ? null : inGooseDataSignals[sOff - 1];
                    }
                    else
                    {
                        // All other source types index the matrix IMOS list.
                        newSwCtrl.OffOrDpStateSignals[k] = sOff == 0 ? null : imosList[sOff - 1];
                        newSwCtrl.OnStateSignals[k] = sOn == 0 ? null : imosList[sOn - 1];
                    }
                }
            }
        }
    }
}
