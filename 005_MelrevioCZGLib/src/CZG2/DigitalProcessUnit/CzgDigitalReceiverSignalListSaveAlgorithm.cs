/*
 * Writes each receiver signal to its own element in the list's section, using the positions the
 * load algorithm reads, then stores the signal name through WriteNamedParameterToResource for slot
 * 0.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.DigitalProcessUnit
{
	internal class CzgDigitalReceiverSignalListSaveAlgorithm : CzgElementListComponentSaveAlgorithm<UpaskReceiverSignalList, UpaskReceiverSignal>
	{
		protected override void SaveElementData(IETALElementWriter elementWriter, UpaskReceiverSignal element)
		{
			IETALWriter etalWriter = elementWriter.DocumentWriter;
			string elementKey = elementWriter.ElementKey;
			string sectionName = elementWriter.SectionName;
			etalWriter.WriteElementParameter(sectionName, elementKey, 0, element.SignalName_Param.Ru);
			// Only the Ru name goes into the plain parameters. Position 1 is written empty, so on
			// reload En is empty until the resource read for slot 0 is applied.
			etalWriter.WriteElementParameter(sectionName, elementKey, 1, string.Empty);
			etalWriter.WriteElementParameter(sectionName, elementKey, 2, element.InOut);
			etalWriter.WriteElementParameter(sectionName, elementKey, 3, element.CommandNumForReassign);
			etalWriter.WriteElementParameter(sectionName, elementKey, 4, element.ReactionDelay);
			etalWriter.WriteElementParameter(sectionName, elementKey, 5, element.DigitalTransmission);

			elementWriter.WriteNamedParameterToResource(0, element.SignalName_Param);
		}
	}
}
