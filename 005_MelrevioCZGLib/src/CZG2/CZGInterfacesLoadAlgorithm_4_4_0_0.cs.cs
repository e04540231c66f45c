/*
 * Loads interfaces as the 4.1 algorithm does, then reads parameter 3 into SerialProtocolIndex,
 * with 0 passed as the default.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.Blocks;

namespace Melrevio.CZGLib.CZG2
{
	internal class CzgInterfacesLoadAlgorithm_4_4_0_0 : CzgInterfacesLoadAlgorithm_4_1_0_0
	{
		protected override void LoadInterface(IETALReader czgLoader, string componentName, string elementKey, CZGInterface interf)
		{
			base.LoadInterface(czgLoader, componentName, elementKey, interf);
			interf.SerialProtocolIndex = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 3, 0);
		}
	}
}
