/*
 * Saves inputs the same way as the base save, but writes the service flag into parameter 3 after
 * the base data.
 */
namespace Melrevio.CZGLib.CZG2.SlowLogic
{
	using ETAL;
	using LogicOutputs;

	internal class CzgSlowLogicInputsSaveAlgorithm_4_5_1_3 : CzgSlowLogicInputsSaveAlgorithm
	{
		protected override void SaveElementData(IETALElementWriter elementWriter, CzgSlowLogicInputItem element)
		{
			base.SaveElementData(elementWriter, element);

			elementWriter.WriteParameter(3, element.IsService);
		}
	}
}
