/*
 * Runs the inherited configuration correction, then turns on Imos oscillography and refreshes
 * chain oscillography in the wave fault location parameters; the C16 indication matrix override
 * replaces the inherited step with nothing.
 */
namespace Melrevio.CZGLib {
    using System;

    using Melrevio.CZGLib.CZG.Version;
    using Melrevio.CZGLib.CZG2;

    class CzgConfigCorrectorAlgorithm_5_0_0_3 : CzgConfigCorrectorAlgorithm_5_0_0_2 {
        public override void SetIndicationMatrixValuesForC16(CzgConfig2 czgConfig)
        {
        }

        protected override void Correct(CzgConfig2 czgConfig) {
            if (czgConfig == null) throw new ArgumentNullException("czgConfig");

            // The base correction must finish first so that these two oscillography updates are
            // applied to its result.
            base.Correct(czgConfig);
            czgConfig.WaveFaultLocationParameters.UpdateImosOscillographyEnabled(true);
            czgConfig.WaveFaultLocationParameters.UpdateChainOscillographyEnabled();
        }
    }
}
