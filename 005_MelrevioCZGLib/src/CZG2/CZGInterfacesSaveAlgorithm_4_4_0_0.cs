/*
 * Saves interfaces as the 4.1 algorithm does, then writes SerialProtocolIndex as parameter 3,
 * which the 4.4 load algorithm reads back.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.Blocks;

namespace Melrevio.CZGLib.CZG2
{
	internal class CzgInterfacesSaveAlgorithm_4_4_0_0 : CzgInterfacesSaveAlgorithm_4_1_0_0
	{
		protected override void SaveInterface(IETALElementWriter elementWriter, CZGInterface interf)
		{
			base.SaveInterface(elementWriter, interf);
			elementWriter.WriteParameter(3, interf.SerialProtocolIndex);
		}
	}
}
