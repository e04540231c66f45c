using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Matrix
{
	class CZGMatrixLoadAlgorithm_4_0_2_0 : CZGMatrixLoadAlgorithm_4_0_1_3
	{
		protected override void LoadIMOS(IETALReader czgLoader, string componentName, string imosKey, CZGIMOS imos)
		{
			// Parameter 19 is read after the older format's fields; files without it load as
			// false.
			base.LoadIMOS(czgLoader, componentName, imosKey, imos);

			// Использование ИМО в ВК1608
			imos.UsedByOffMatrix = czgLoader.ReadElementParameterAsBool(componentName, imosKey, 19, false);
		}
	}
}
