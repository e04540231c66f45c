/*
 * Appends the CP logic flag and its recalculation period, the threshold trigger and the default
 * menu item to the saved soft settings. Each goes into its own component part after the base data,
 * and each part is opened with NewComponentPart before its values are written.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgSoftSettingsSaveAlgorithm_4_5_1_1 : CzgSoftSettingsSaveAlgorithm_4_5_1_0
    {
        /// <summary>
        /// Keys of the component parts that hold the CP logic settings.
        /// </summary>
        private const string cpLogicEnabledParamName = "CpLogicEnabled";
        private const string cpLogicPeriodParamName = "CpLogicRecalculationPeriodMs";

        protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgSoftSettings2 czgComponent)
        {
            base.SaveComponentData(componentWriter, czgComponent);
            var etalSaver = componentWriter.DocumentWriter;
            var componentName = componentWriter.SectionName;
            etalSaver.NewComponentPart(componentName, cpLogicEnabledParamName);
            etalSaver.WriteElementParameter(componentName, cpLogicEnabledParamName, 0, czgComponent.CPLogicEnabled);
            etalSaver.NewComponentPart(componentName, cpLogicPeriodParamName);
            etalSaver.WriteElementParameter(componentName, cpLogicPeriodParamName, 0, czgComponent.CpLogicRecalculationPeriodMs);
            etalSaver.NewComponentPart(componentName, "ThresholdTrigger");
            // Uses the same one-based encoding as the base algorithm: the value is 0 unless a
            // supply and control block with programmed input support exists and a trigger is set.
            var thresholdTriggerIndex = czgComponent.Owner.BlockList.SupplyAndControlBlock != null && czgComponent.Owner.BlockList.SupplyAndControlBlock.ProgrammedInputSupport && czgComponent.ThresholdTrigger != null ? czgComponent.ThresholdTrigger.Index+1 : 0;
            etalSaver.WriteElementParameter(componentName, "ThresholdTrigger", 0, thresholdTriggerIndex);
            etalSaver.NewComponentPart(componentName, "DefaultMenuItemNum");
            // The menu item number and sub number share one part, at positions 0 and 1.
            etalSaver.WriteElementParameter(componentName, "DefaultMenuItemNum", 0, czgComponent.DefaultMenuItemNum);
            etalSaver.WriteElementParameter(componentName, "DefaultMenuItemNum", 1, czgComponent.DefaultMenuItemSubNum);
        }
    }
}
