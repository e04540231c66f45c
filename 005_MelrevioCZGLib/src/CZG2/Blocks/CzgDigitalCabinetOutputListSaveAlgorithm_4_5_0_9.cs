/*
 * Extends the 4300 save by also writing the output's name (parameter 0) and the switch name
 * (parameter 10) as named resource entries.
 */
using System;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Blocks
{
	internal class CzgDigitalCabinetOutputListSaveAlgorithm_4_5_0_9 : CzgDigitalCabinetOutputListSaveAlgorithm4300
	{
		protected override void SaveElementData(IETALElementWriter elementWriter, CzgDigitalCabinetOutput element)
		{
			base.SaveElementData(elementWriter, element);

			elementWriter.WriteNamedParameterToResource(0, element.Name_Param);

			if (element.Switch != null)
			{
				elementWriter.WriteNamedParameterToResource(10, element.Switch.Name_Param);
			}
			else
			{
				// Without a switch, empty Ru, En and Es entries are written for parameter 10.
				elementWriter.WriteNamedParameterToResource(10, CZG.CzgLangsMask.Ru.ToString(), String.Empty);
				elementWriter.WriteNamedParameterToResource(10, CZG.CzgLangsMask.En.ToString(), String.Empty);
				elementWriter.WriteNamedParameterToResource(10, CZG.CzgLangsMask.Es.ToString(), String.Empty);
			}
		}
	}
}
