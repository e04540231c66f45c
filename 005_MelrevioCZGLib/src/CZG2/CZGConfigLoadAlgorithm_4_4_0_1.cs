using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Алгоритм загрузки настроек цз, v2, v.4.4.0.1
    /// </summary>
    internal class CZGConfigLoadAlgorithm_4_4_0_1 : CZGConfigLoadAlgorithm_4_4_0_0
    {
        protected override CzgSoftSettingsLoadAlgorithm_4_1_0_0 GetSoftLoadAlgorithm()
        {
            return new CzgSoftSettingsLoadAlgorithm_4_4_0_1();
        }

        /// <summary>
        /// Project data gets its own loader from this version on.
        /// </summary>
        protected override CZGProjectLoadAlgorithm GetProjectLoadAlgorithm()
        {
            return new CZGProjectLoadAlgorithm_4_4_0_1();
        }

        protected override CzgLogicElementsLoadAlgorithm_4_1_0_0 GetLogicElementsLoadAlgorithm()
        {
            return new CzgLogicElementsLoadAlgorithm_4_4_0_1();
        }

        protected override CzgMatrixLoadAlgorithm_4_1_0_0 GetMatrixLoadAlgorithm()
        {
            return new CzgMatrixLoadAlgorithm_4_4_0_1();
        }

        protected override CzgOffMatrixLoadAlgorithm_4_1_0_0 GetOffMatrixLoadAlgorithm()
        {
            return new CzgOffMatrixLoadAlgorithm_4_4_0_1();
        }

        protected override CzgTempBufferLELoadAlgorithm GetCzgTempBufferLELoadAlgorithm()
        {
            return new CzgTempBufferLELoadAlgorithm_4_4_0_1();
        }
    }
}
