/*
 * Writes each transmitter signal to its element in the list's section, at the positions the load
 * reads. Links are stored as one-based indexes, with 0 meaning none. The name is then stored
 * through WriteNamedParameterToResource for slot 0.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.DigitalProcessUnit
{
	internal class CzgDigitalTransmitterSignalListSaveAlgorithm : CzgElementListComponentSaveAlgorithm<UpaskTransmitterSignalList, UpaskTransmitterSignal>
	{
		protected override void SaveElementData(IETALElementWriter elementWriter, UpaskTransmitterSignal element)
		{
			IETALWriter etalWriter = elementWriter.DocumentWriter;
			string sectionName = elementWriter.SectionName;
			string elementKey = elementWriter.ElementKey;
			etalWriter.WriteElementParameter(sectionName, elementKey, 0, element.SignalName_Param.Ru);
			etalWriter.WriteElementParameter(sectionName, elementKey, 1, string.Empty);
			// A linked block with Index 4 is written as 5. No block gives 0, which the load turns
			// back into a null LinkedBlock.
			etalWriter.WriteElementParameter(sectionName, elementKey, 2, element.LinkedBlock?.Index + 1 ?? 0);
			etalWriter.WriteElementParameter(sectionName, elementKey, 3, element.BlockBitIndex + 1);
            etalWriter.WriteElementParameter(sectionName, elementKey, 4, element.InputName);
			etalWriter.WriteElementParameter(sectionName, elementKey, 5, element.InOut);
			etalWriter.WriteElementParameter(sectionName, elementKey, 6, element.Group);
			etalWriter.WriteElementParameter(sectionName, elementKey, 7, element.Priority);
			etalWriter.WriteElementParameter(sectionName, elementKey, 8, element.TransferDuration);
			etalWriter.WriteElementParameter(sectionName, elementKey, 9, element.TrackingCmd);
			etalWriter.WriteElementParameter(sectionName, elementKey, 10, element.DigitalReceive);
			// With no linked block, position 3 is written a second time, now with the one-based
			// IMOS index or 0; the load reads it that way when position 2 is 0.
			if (element.LinkedBlock == null)
				etalWriter.WriteElementParameter(sectionName, elementKey, 3, element.LinkedImos?.Index + 1 ?? 0);

			elementWriter.WriteNamedParameterToResource(0, element.SignalName_Param);
		}
	}
}
