using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.Blocks
{
	internal class CzgInterfacesSaveAlgorithm_4_5_0_9 : CzgInterfacesSaveAlgorithm_4_4_0_0
	{
		protected override void SaveInterface(IETALElementWriter elementWriter, CZGInterface interf)
		{
			base.SaveInterface(elementWriter, interf);
			elementWriter.WriteParameter(0, interf.Enable && interf.TurnEnable);
		}
	}
}
