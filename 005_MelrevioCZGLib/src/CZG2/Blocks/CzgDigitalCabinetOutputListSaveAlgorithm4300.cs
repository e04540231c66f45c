/*
 * Saves a cabinet digital output through the base algorithm, then adds its switch data under
 * parameters 9, 10 and 16; the load algorithm reads the names back from 10 and 16.
 */
using System;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Blocks
{
	internal class CzgDigitalCabinetOutputListSaveAlgorithm4300 : CzgDigitalCabinetOutputListSaveAlgorithm_4_1_0_0
	{
		protected override void SaveElementData(IETALElementWriter elementWriter, CzgDigitalCabinetOutput element)
		{
			base.SaveElementData(elementWriter, element);

			IETALWriter writer = elementWriter.DocumentWriter;
			String sectionName = elementWriter.SectionName;
			String elementKey = elementWriter.ElementKey;

			if (element.Switch != null)
			{
				// Parameter 9 holds the switch's cabinet element index plus one, so index 0 is
				// saved as 1 and the value 0 written below marks that there is no switch.
				writer.WriteElementParameter(sectionName, elementKey, 9, element.Switch.LzgCabinetElement.Index + 1);
				writer.WriteElementParameter(sectionName, elementKey, 10, element.Switch.Name_Param.Ru);
				writer.WriteElementParameter(sectionName, elementKey, 16, element.Switch.Name_Param.En);
			}
			else
			{
				writer.WriteElementParameter(sectionName, elementKey, 9, 0);
				writer.WriteElementParameter(sectionName, elementKey, 10, String.Empty);
				writer.WriteElementParameter(sectionName, elementKey, 16, String.Empty);
			}
		}
	}
}
