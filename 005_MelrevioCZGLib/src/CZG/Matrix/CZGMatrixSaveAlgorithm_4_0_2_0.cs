using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Matrix
{
	class CZGMatrixSaveAlgorithm_4_0_2_0 : CZGMatrixSaveAlgorithm_4_0_1_3
	{
		protected override void SaveIMOS(IETALWriter etalSaver, string componentName, string imosKey, CZGIMOS imos)
		{
			base.SaveIMOS(etalSaver, componentName, imosKey, imos);

			// Использование ИМО в ВК1608
			etalSaver.WriteElementParameter(componentName, imosKey, 19, imos.UsedByOffMatrix);
		}
	}
}
