using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Matrix
{
	/// <summary>
	/// В версии 4.4.0.0 добавлено свойство Гибкой матрицы.
	/// </summary>	
	class CzgMatrixLoadAlgorithm_4_4_0_1 : CzgMatrixLoadAlgorithm_4_3_0_0
	{
		/// <summary>
		/// Загрузка свойства ПИ в элементе матрицы.
		/// </summary>
		protected override void LoadImosProperties( ETAL.IETALElementReader elementReader, CzgImos2 imos, CzgConfig2 czgConfig )
		{
			base.LoadImosProperties( elementReader, imos, czgConfig );
			// Param 19 is the flex flag. Save skips RegFpToCpLogic output for flex rows.
			imos.IsFlex = elementReader.ParameterAsBool( 19 ); //	+4.4.0.0: Гибкая, Да/Нет
		}
	}
}
