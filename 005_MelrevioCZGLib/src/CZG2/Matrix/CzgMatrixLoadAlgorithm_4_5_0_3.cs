/*
 * Reads the row Id from the first parameter after the matrix values and advances paramIndex; the
 * inherited step is replaced, not called.
 */
using Melrevio.CZGLib.ETAL;
using Syrotec.AltFXtension;
namespace Melrevio.CZGLib.CZG2.Matrix
{
	internal class CzgMatrixLoadAlgorithm_4_5_0_3 : CzgMatrixLoadAlgorithm_4_4_0_1
	{
		/// <summary>
		/// Загрузка свойства ПИ
		/// </summary>
		protected override void LoadImosPropertiesAfterMatrixValues( IETALElementReader elementReader, CzgImos2 imos, ref int paramIndex )
		{
			imos.Id = elementReader.ParameterAsInt( paramIndex++ );
		}
	}
}
