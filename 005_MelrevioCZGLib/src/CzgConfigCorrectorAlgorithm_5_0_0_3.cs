namespace Melrevio.CZGLib {
    using System;

    using Melrevio.CZGLib.Block;
    using Melrevio.CZGLib.CZG.Version;
    using Melrevio.CZGLib.CZG2;
    using Melrevio.CZGLib.Fault;
    using Melrevio.CZGLib.Signal;
    using Melrevio.CZGLib.Switch;
    using Melrevio.CZGLib.TwflParameter;
    using Melrevio.CZGLib.WaveFaultParameters;
    using Melrevio.CZGLib.WaveFaultParameters.ControlController;

    class CzgConfigCorrectorAlgorithm_5_0_0_3 : CzgConfigCorrectorAlgorithm_5_0_0_2 {
        public override void SetIndicationMatrixValuesForC16(CzgConfig2 czgConfig)
        {
        }

        protected override void Correct(CzgConfig2 czgConfig) {
            if (czgConfig == null) throw new ArgumentNullException("czgConfig");

            base.Correct(czgConfig);
            czgConfig.WaveFaultLocationParameters.UpdateImosOscillographyEnabled(true);
            czgConfig.WaveFaultLocationParameters.UpdateChainOscillographyEnabled();
        }
    }
}
