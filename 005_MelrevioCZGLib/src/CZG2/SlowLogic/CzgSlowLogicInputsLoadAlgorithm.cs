/*
 * Rebuilds a slow-logic input list from a saved section. It creates the items as bool first, then
 * fills each one's type, address, matrix row and oscillography from the element parameters by
 * position.
 */
namespace Melrevio.CZGLib.CZG2.SlowLogic
{
	using ETAL;
	using LogicOutputs;

	class CzgSlowLogicInputsLoadAlgorithm : CzgElementListComponentLoadAlgorithm2<CzgSlowLogicInputItemList, CzgSlowLogicInputItem>
	{
		protected override void CreateElements(IETALSectionReader componentReader,
			CzgSlowLogicInputItemList component)
		{
			// One item fewer than the reported element count is created. The save side adds a
			// CpInputsCount part to the same section.
			var count = componentReader.GetElementsCount() - 1;
			component.AddNew(LogicSignalType.@bool, count);
		}

		protected override void LoadElementData(IETALElementReader elementReader,
			CzgSlowLogicInputItem element)
		{
			element.SignalType = (LogicSignalType)elementReader.ParameterAsInt(0);
			element.Address = elementReader.ParameterAsString(1);

			var matrixCellIndex = elementReader.ParameterAsInt(2);
			var matrix = element.Owner?.Owner;
			// The row is stored 1-based, and 0 means no row, so only positive values resolve to a
			// row.
			if (matrixCellIndex > 0 && matrix != null)
				element.Imos = matrix.Matrix.ImosList[matrixCellIndex - 1];

			element.Oscillography = elementReader.ParameterAsBool(5);
		}
	}
}
