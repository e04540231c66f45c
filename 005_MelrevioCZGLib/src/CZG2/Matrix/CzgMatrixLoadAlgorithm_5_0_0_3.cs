/*
 * Extends the previous load step: it reads the two-language name from parameters 0 and 1, applies
 * it with ChangeName, and builds a wave fault lines signal when parameter 2 holds 8.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Matrix
{
    internal class CzgMatrixLoadAlgorithm_5_0_0_3 : CzgMatrixLoadAlgorithm_5_0_0_2
    {
        protected override void LoadImosProperties( IETALElementReader elementReader, CzgImos2 imos,
                                                    CzgConfig2        czgConfig )
        {
            base.LoadImosProperties( elementReader, imos, czgConfig );

            imos.Name_Param.Ru = elementReader.ParameterAsString( 0, string.Empty );
            imos.Name_Param.En = elementReader.ParameterAsString( 1, string.Empty );
            
            imos.ChangeName();

            int lineData = elementReader.ParameterAsInt( 2, 0 );

            if ( lineData == 8 )
                imos.DiscreteSignal = new CzgWaveFaultLinesSignal( elementReader.ParameterAsInt( 3, 0 ) - 1 );
        }
    }
}
