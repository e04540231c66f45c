/*
 * Adds the sample set to each saved calculated vector after its other parameters, using the sample
 * format of the 4_0_1_3 save algorithm.
 */
using System;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG.Chains;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    ///   Represent algorithm to vector list saving to ETAL.
    /// </summary>
    internal class CZGVectorListSaveAlgorithm_4_0_2_0 : CZGVectorListSaveAlgorithm_4_0_1_3
    {
        protected override void SaveCalculatedVector(IETALWriter etalSaver, String componentName, String vectorKey, CZGCalculatedVector vector)
        {
            base.SaveCalculatedVector(etalSaver, componentName, vectorKey, vector);
            // The index 11 + operand count matches CZGVectorListLoadAlgorithm_4_0_2_0; a function
            // with 2 operands puts the samples at parameter 13.
            int vectorSampleParameterIndex = 11 + vector.Function.OperandsCount;

            SaveVectorSamples(etalSaver, componentName, vectorKey, vectorSampleParameterIndex, vector);
        }
    }
}
