/*
 * Adds ReportBlockId to the report-block Params element, on top of the 4_5_0_2 parameters. It goes
 * in at position 9, where ReportBlockListLoadAlgorithm_4_5_0_6 reads it back.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Iec61850.ReportBlocks
{
    internal class ReportBlockListSaveAlgorithm_4_5_0_6 : ReportBlockListSaveAlgorithm_4_5_0_2
    {
        protected override void SaveComponentDataSection(IETALSectionWriter componentWriter, ReportBlockList czgComponent, ReportBlock reportBlock)
        {
            base.SaveComponentDataSection(componentWriter, czgComponent, reportBlock);
            // The section name is rebuilt with the same pattern the base level uses.
            string sectionName = czgComponent.ComponentName + "_" + (reportBlock.Index + 1);
            componentWriter.DocumentWriter.SetComponentType(sectionName, czgComponent.ComponentName);
            IETALSectionWriter sectionWriter = componentWriter.DocumentWriter.WriteSection(sectionName);
            sectionWriter.WriteElement("Params").WriteParameter(9, reportBlock.ReportBlockId);
        }
    }
}
