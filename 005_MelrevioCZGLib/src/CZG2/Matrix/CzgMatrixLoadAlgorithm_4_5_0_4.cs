/*
 * After the inherited load, a row that still has no discrete signal and whose parameter 2 equals 5
 * gets a new CzgLogicalCalcMeasDiscreteSignal; other rows are left unchanged.
 */
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
namespace Melrevio.CZGLib.CZG2.Matrix
{
	class CzgMatrixLoadAlgorithm_4_5_0_4 : CzgMatrixLoadAlgorithm_4_5_0_3
	{
		protected override void LoadImosProperties( ETAL.IETALElementReader elementReader, CzgImos2 imos, CzgConfig2 czgConfig )
		{

			base.LoadImosProperties( elementReader, imos, czgConfig );
			int discreteSignalType = elementReader.ParameterAsInt( 2 );
			if ( imos.DiscreteSignal == null )
			{
				if ( discreteSignalType == 5 )
				{
					imos.DiscreteSignal = new CzgLogicalCalcMeasDiscreteSignal();
				}
			}
		}
	}
}
