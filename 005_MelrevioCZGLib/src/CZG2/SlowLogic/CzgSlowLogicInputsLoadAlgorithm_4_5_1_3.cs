/*
 * Extends the input load by reading the service flag from parameter 3, which the base load leaves
 * unread.
 */
namespace Melrevio.CZGLib.CZG2.SlowLogic
{
	using ETAL;
	using LogicOutputs;

	internal class CzgSlowLogicInputsLoadAlgorithm_4_5_1_3 : CzgSlowLogicInputsLoadAlgorithm
	{
		protected override void LoadElementData(IETALElementReader elementReader, CzgSlowLogicInputItem element)
		{
			base.LoadElementData(elementReader, element);
			element.IsService = elementReader.ParameterAsBool(3);
		}
	}
}
