/*
 * Saves the inherited config sections first, then writes the wave fault location parameters and
 * the calculated measuring list, in that order. Their save algorithms are created fresh on each
 * call. The matrix is written by a 5_0_0_3-specific algorithm supplied through the overridden
 * factory.
 */
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protocols.CalcMeasVarTable;
using Melrevio.CZGLib.CZG2.TWFL;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgConfigSaveAlgorithm_5_0_0_3 : CzgConfigSaveAlgorithm_5_0_0_2
    {
        public override void Save(IETALWriter saver, CzgConfig2 czgConfig)
        {
            base.Save(saver, czgConfig);

            // Both extra sections reach the writer after every base section; moving these calls
            // ahead of base.Save would change that order.
            GetWaveFaultLocationSaveAlgorithm().Save(saver, czgConfig.WaveFaultLocationParameters);
            GetCalcMeasVarTableSaveAlgorithm().Save(saver, czgConfig.CalculatedMeasuringList);
        }

        protected virtual CzgWaveFaultLocationSaveAlgorithm GetWaveFaultLocationSaveAlgorithm() => new CzgWaveFaultLocationSaveAlgorithm();

        protected override CzgMatrixSaveAlgorithm_4_1_0_0 GetMatrixSaveAlgorithm() => new CzgMatrixSaveAlgorithm_5_0_0_3();

        /// <summary>
        /// Virtual, so a subclass can supply a different writer for the calculated measuring table.
        /// </summary>
        protected virtual CalcMeasVarTableSaveAlgorithm GetCalcMeasVarTableSaveAlgorithm() 
        {
            return new CalcMeasVarTableSaveAlgorithm();
        }
    }
}
