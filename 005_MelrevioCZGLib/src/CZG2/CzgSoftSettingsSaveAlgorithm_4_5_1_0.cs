/*
 * Adds the threshold trigger to the saved soft settings as a one-based index in its own component
 * part.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgSoftSettingsSaveAlgorithm_4_5_1_0 : CzgSoftSettingsSaveAlgorithm_4_5_0_9
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgSoftSettings2 czgComponent)
        {
            base.SaveComponentData(componentWriter, czgComponent);

            var etalSaver = componentWriter.DocumentWriter;
            var componentName = componentWriter.SectionName;
            etalSaver.NewComponentPart(componentName, "ThresholdTrigger");
            // The value is 0 when there is no supply and control block, the block lacks programmed
            // input support, or no trigger is set; otherwise it is Index plus one, so trigger
            // Index 2 is stored as 3.
            var thresholdTriggerIndex = czgComponent.Owner.BlockList.SupplyAndControlBlock != null && czgComponent.Owner.BlockList.SupplyAndControlBlock.ProgrammedInputSupport && czgComponent.ThresholdTrigger != null ? czgComponent.ThresholdTrigger.Index+1 : 0;
            etalSaver.WriteElementParameter(componentName, "ThresholdTrigger", 0, thresholdTriggerIndex);
        }
    }
}
