/*
 * For files at this format level, extends report-block saving. Each block writes parameter 8 of a
 * Params element in a section named ComponentName_(Index+1), and that section's component type is
 * set to ComponentName. The same steps are reused by the later save levels.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Iec61850.ReportBlocks
{
    internal class ReportBlockListSaveAlgorithm_4_5_0_2 : ReportBlockListSaveAlgorithm
    {
        protected override void SaveComponentDataSection(IETALSectionWriter componentWriter, ReportBlockList czgComponent, ReportBlock reportBlock)
        {
            base.SaveComponentDataSection(componentWriter, czgComponent, reportBlock);
            // Index is zero-based, so the block at Index 0 is written to section ComponentName_1.
            string sectionName = czgComponent.ComponentName + "_" + (reportBlock.Index + 1);
            componentWriter.DocumentWriter.SetComponentType(sectionName, czgComponent.ComponentName);
            IETALSectionWriter sectionWriter = componentWriter.DocumentWriter.WriteSection(sectionName);
            sectionWriter.WriteElement("Params").WriteParameter(8, reportBlock.CountOfCopyReportBlock);
        }

        /// <summary>
        /// Loops over every block and makes a virtual call per block, so the overrides in 4_5_0_6
        /// and 4_5_1_3 add their parameters for each block.
        /// </summary>
        protected override void SaveComponentData(IETALSectionWriter componentWriter, ReportBlockList czgComponent)
        {
            foreach (ReportBlock reportBlock in czgComponent) SaveComponentDataSection(componentWriter, czgComponent, reportBlock);
        }
    }
}
