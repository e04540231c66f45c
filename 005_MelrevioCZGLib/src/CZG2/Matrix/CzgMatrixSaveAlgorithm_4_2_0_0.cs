/*
 * Mirrors the matching loader on top of CzgMatrixSaveAlgorithm_4_1_0_0: the two IMOS flags go to
 * parameters 14 and 15, matrix values start at parameter 20, and nothing is written after them.
 */
using Syrotec.AltFXtension;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Matrix
{
    internal class CzgMatrixSaveAlgorithm_4_2_0_0 : CzgMatrixSaveAlgorithm_4_1_0_0
    {
        protected override void SaveImosProperties(IETALElementWriter elementWriter, CzgImos2 imos)
        {
            base.SaveImosProperties(elementWriter, imos);
            elementWriter.WriteParameter(14, imos.UsedByOffMatrix);
            elementWriter.WriteParameter(15, imos.WarningSignalization);
            // Indices from 16 up to 19 are written with the string "r", ahead of the matrix values
            // at index 20.
            16.UpTo(19).Each(paramIndex => elementWriter.WriteParameter(paramIndex, "r"));
        }

        protected override int MatrixValuesParamIndex => 20;

        protected override void SaveImosPropertiesAfterMatrixValues(IETALElementWriter elementWriter, ref int paramIndex, CzgImos2 imos)
        {
            
        }
    }
}
