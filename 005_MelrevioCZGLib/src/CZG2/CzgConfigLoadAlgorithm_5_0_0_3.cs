/*
 * Extends the inherited loader set with a wave fault location parameters loader, registered after
 * every inherited component. It also swaps in a format-specific matrix loader and the 4_5_1_1
 * service-signal assignment loader.
 */
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.TWFL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgConfigLoadAlgorithm_5_0_0_3 : CzgConfigLoadAlgorithm_5_0_0_2
    {
        protected override CzgServiceSignalsAssignmentLoadAlgorithm GetServiceSignalsAssignmentLoadAlgorithm()
        {
            // Returns the same service-signal assignment loader type that
            // CzgConfigLoadAlgorithm_4_5_1_1 returns.
            return new CzgServiceSignalsAssignmentLoadAlgorithm_4_5_1_1();
        }

        protected override void BuildConfigLoadAlogrithm(IETALReader reader, CzgConfig2 config)
        {
            base.BuildConfigLoadAlogrithm(reader, config);

            // The call comes after the base call, so wave fault location parameters follow every
            // inherited registration.
            AddLoadingComponent(config.WaveFaultLocationParameters, GetWaveslocationLoadAlgorithm());
        }

        protected virtual CzgWavesLocationLoadAlgorithm GetWaveslocationLoadAlgorithm() => new CzgWavesLocationLoadAlgorithm();

        protected override CzgMatrixLoadAlgorithm_4_1_0_0 GetMatrixLoadAlgorithm() => new CzgMatrixLoadAlgorithm_5_0_0_3();
    }
}
