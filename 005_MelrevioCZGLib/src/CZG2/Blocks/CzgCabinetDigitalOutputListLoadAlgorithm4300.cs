/*
 * Loads a cabinet digital output as the base version does; when the output has a switch, it then
 * reads the switch's Russian name from parameter 10 and its English name from parameter 16.
 */
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Blocks
{
	internal class CzgCabinetDigitalOutputListLoadAlgorithm4300 : CzgCabinetDigitalOutputListLoadAlgorithm_4_1_0_0
	{
		protected override void LoadElementData(IETALElementReader elementReader, CzgDigitalCabinetOutput element)
		{
			base.LoadElementData(elementReader, element);

			if (element.Switch != null)
			{
				element.Switch.Name_Param.Ru = elementReader.ParameterAsString(10);
				element.Switch.Name_Param.En = elementReader.ParameterAsString(16);
			}
		}
	}
}
