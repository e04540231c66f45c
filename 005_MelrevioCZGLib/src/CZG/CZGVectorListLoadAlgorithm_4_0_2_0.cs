/*
 * Extends vector list loading so that each calculated vector also gets its sample set, read after
 * the parameters that hold its function operands.
 */
using System;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG.Chains;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Represent algorithm to vector list loading from ETAL source.
    /// </summary>
    internal class CZGVectorListLoadAlgorithm_4_0_2_0 : CZGVectorListLoadAlgorithm
    {
        protected override void LoadCalculatedVector(IETALReader czgLoader, String vectorKey, CZGCalculatedVector calculatedVector)
        {
            base.LoadCalculatedVector(czgLoader, vectorKey, calculatedVector);
            // Samples start after the operand parameters; for a function with 3 operands they
            // begin at parameter 14, the same index CZGVectorListSaveAlgorithm_4_0_2_0 writes to.
            int paramIndex = 11 + calculatedVector.Function.OperandsCount;

            LoadVectorSamples(czgLoader, vectorKey, paramIndex, calculatedVector);
        }
    }
}
