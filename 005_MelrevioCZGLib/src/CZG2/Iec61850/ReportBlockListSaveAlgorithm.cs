/*
 * Saves a ReportBlockList by giving each report block its own section in the document instead of
 * writing into the component's own section. A section is named after the component name plus the
 * block's 1-based index, so index 2 gives "<name>_3". Its "Params" element stores the block
 * settings as parameters 0 to 7.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    class ReportBlockListSaveAlgorithm : CzgComponentSaveAlgorithm<ReportBlockList>
    {
		protected virtual void SaveComponentDataSection(IETALSectionWriter componentWriter, ReportBlockList czgComponent, ReportBlock reportBlock)
		{
			var s = czgComponent.ComponentName + "_" + (reportBlock.Index + 1);
			// The section's component type is registered before the section itself is written.
			componentWriter.DocumentWriter.SetComponentType(s, czgComponent.ComponentName);
			var subsectionWriter = componentWriter.DocumentWriter.WriteSection(s);

			IETALElementWriter parametersWriter = subsectionWriter.WriteElement("Params");
			parametersWriter.WriteParameter(0, reportBlock.Name);
			parametersWriter.WriteParameter(1, (int)reportBlock.ReportType);
			// The data set is stored as its 1-based index; a block with no data set writes 0.
			parametersWriter.WriteParameter(2, reportBlock.DataSet?.Index + 1 ?? 0);
			parametersWriter.WriteParameter(3, (int)reportBlock.Fields);
			parametersWriter.WriteParameter(4, (int)reportBlock.TransferOptions);
			// Both times are stored as whole milliseconds, and the int cast drops any fraction.
			parametersWriter.WriteParameter(5, (int)reportBlock.TransferPeriod.TotalMilliseconds);
			parametersWriter.WriteParameter(6, (int)reportBlock.DataBufferingTime.TotalMilliseconds);
			parametersWriter.WriteParameter(7, reportBlock.ReportConfigurationVersion);
		}

		protected override void SaveComponentData(IETALSectionWriter componentWriter, ReportBlockList czgComponent)
		{
			foreach (var reportBlock in czgComponent)
				SaveComponentDataSection(componentWriter, czgComponent, reportBlock);
		}
    }
}
