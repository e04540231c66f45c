/*
 * Writes each switch control's state signal indexes and source type after the base save, using
 * four positions per control that start at four times its number. Indexes are stored one-based,
 * with 0 for no signal, in the position layout that the 4_5_1_0 load algorithm reads.
 */
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgSwitchControlsSaveAlgorithm_4_5_1_0 : CzgSwitchControlsSaveAlgorithm_4_5_0_9
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgSwitchControls czgComponent)
        {
            base.SaveComponentData(componentWriter, czgComponent);
            var etalSaver = componentWriter.DocumentWriter;
            var componentName = componentWriter.SectionName;
            var switchControlsCount = czgComponent.Count;
            for (int i = 0; i < switchControlsCount; i++)
            {
                int j = i << 2;//i*4
                for (int k = 0; k < 4; k++)
                {
                    // For InGoose_Dp, both OffSignalIdx and OnSignalIdx come from the entry in
                    // OffOrDpStateSignals. The value is its IndexInGoose plus one, or 0 if the
                    // slot is empty or does not hold a GOOSE data entry.
                    if (czgComponent[i].StateSignalSourceType == SwitchSignalSourceType.InGoose_Dp)
                    {
                        int OffSignalInGooseIdx = (czgComponent[i].OffOrDpStateSignals[k] as InGoosePacketDataEntry)?.IndexInGoose + 1 ?? 0;
                        int DpSignalInGooseIdx = (czgComponent[i].OffOrDpStateSignals[k] as InGoosePacketDataEntry)?.IndexInGoose + 1 ?? 0;

                        etalSaver.WriteElementParameter(componentName, "OffSignalIdx", j + k, OffSignalInGooseIdx);
                        etalSaver.WriteElementParameter(componentName, "OnSignalIdx", j + k, DpSignalInGooseIdx);
                    }
                    else
                    {
                        // Other types write the IMOS Index plus one, so IMOS Index 4 is stored as
                        // 5; a null slot or a signal that is not an IMOS gives 0.
                        etalSaver.WriteElementParameter(componentName, "OffSignalIdx", j + k, (czgComponent[i].OffOrDpStateSignals[k] as Matrix.CzgImos2)?.Index + 1 ?? 0);
                        etalSaver.WriteElementParameter(componentName, "OnSignalIdx", j + k, (czgComponent[i].OnStateSignals[k] as Matrix.CzgImos2)?.Index + 1 ?? 0);
                    }

                    // The same state source type is written to all four positions of both source
                    // parameters.
                    etalSaver.WriteElementParameter(componentName, "OffSignalSrc", j + k, (int)czgComponent[i].StateSignalSourceType);
                    etalSaver.WriteElementParameter(componentName, "OnSignalSrc", j + k, (int)czgComponent[i].StateSignalSourceType);
                }
            }
        }
    }
}
