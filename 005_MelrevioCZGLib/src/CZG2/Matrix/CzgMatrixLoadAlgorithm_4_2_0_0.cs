/*
 * Extends CzgMatrixLoadAlgorithm_4_1_0_0: after the inherited IMOS properties it reads
 * UsedByOffMatrix and WarningSignalization from parameters 14 and 15 (defaulting to false), takes
 * matrix values from parameter 20, and reads nothing after them.
 */
using Syrotec.AltFXtension;
using Melrevio.CZGLib.ETAL;

#pragma warning disable 0618

namespace Melrevio.CZGLib.CZG2.Matrix
{
    internal class CzgMatrixLoadAlgorithm_4_2_0_0 : CzgMatrixLoadAlgorithm_4_1_0_0
    {
        protected override int MatrixValuesParamIndex => 20;
        protected override void LoadImosProperties(IETALElementReader elementReader, CzgImos2 imos, CzgConfig2 czgConfig)
        {
            base.LoadImosProperties(elementReader, imos, czgConfig);
            imos.UsedByOffMatrix = elementReader.ParameterAsBool(14, false);
            imos.WarningSignalization = elementReader.ParameterAsBool(15, false);
        }

        protected override void LoadImosPropertiesAfterMatrixValues(IETALElementReader elementReader, CzgImos2 imos, ref int paramIndex)
        {

        }
    }
}
