/*
 * Overrides how a vector's samples are written: first the sample count, then each included sample
 * number in ascending order.
 */
using System;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG.Chains;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Represent algorithm to vector list saving to ETAL.
    /// </summary>
    internal class CZGVectorListSaveAlgorithm_4_0_1_3 : CZGVectorListSaveAlgorithm
    {
        protected override void SaveVectorSamples(IETALWriter etalSaver, String componentName, String vectorKey, int paramIndex, CZGVectorWithSamples vector)
        {
            etalSaver.WriteElementParameter(componentName, vectorKey, paramIndex, vector.Samples.Count);
            int savingSmpCount = 0;
            // All sample numbers from 0 to CountSamples - 1 are scanned and the included ones go
            // into consecutive slots; samples {2, 7} at paramIndex 3 give 2 at 3, then 2 at 4 and
            // 7 at 5.
            for (int i = 0; i < vector.Owner.Owner.WorkingFrequency.CountSamples; i++)
                if (vector.Samples.Contains(i))
                {
                    etalSaver.WriteElementParameter(componentName, vectorKey, paramIndex + 1 + savingSmpCount, i);
                    savingSmpCount++;
                }
        }
    }
}
