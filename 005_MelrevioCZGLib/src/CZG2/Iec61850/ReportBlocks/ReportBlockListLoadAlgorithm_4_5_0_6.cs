/*
 * For files at this format level, extends the earlier report-block loader: after the base data is
 * loaded, parameter 9 of the block's Params element is read as ReportBlockId.
 * ReportBlockListSaveAlgorithm_4_5_0_6 writes that same position.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Iec61850.ReportBlocks
{
    internal class ReportBlockListLoadAlgorithm_4_5_0_6 : ReportBlockListLoadAlgorithm_4_5_0_2
    {
        protected override void LoadComponentDataSection(IETALReader czgLoader, string componentName, ReportBlockList component, ReportBlock reportBlock, int reportBlockNumber)
        {
            base.LoadComponentDataSection(czgLoader, componentName, component, reportBlock, reportBlockNumber);
            string sectionName = componentName + "_" + reportBlockNumber;
            IETALSectionReader sectionReader = czgLoader.Section(sectionName);
            IETALElementReader paramsElementReader = sectionReader.Element("Params");
            reportBlock.ReportBlockId = paramsElementReader.Parameter(9).AsString();
        }
    }
}
