using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG
{
    [SupportedCZGVersions("4.0.5.0")]
    internal class CZGConfigLoadAlgorithm_4_0_5_0 : CZGConfigLoadAlgorithm_4_0_4_0
    {
        /// <summary>
        /// Analog inputs, digital cabinet inputs and digital cabinet outputs are appended after
        /// every component of the earlier versions, in that order.
        /// </summary>
        protected override void BuildConfigLoadAlogrithm(IETALReader loader, CZGConfig config)
        {
            base.BuildConfigLoadAlogrithm(loader, config);
            AddLoadingComponent(config.AnalogInputs, GetAnalogInputsLoadAlgorithm());
            AddLoadingComponent(config.DigitalCabinetInputList, GetDigitalCabinetInputListLoadAlgorithm());
            AddLoadingComponent(config.DigitalCabinetOutputList, GetDigitalCabinetOutputListLoadAlgorithm());
        }

        protected override CZGChainListLoadAlgorithm GetChainListLoadAlgorithm()
        {
            return new CZGChainListLoadAlgorithm_4_0_5_0();
        }

        /// <summary>
        /// Virtual, so a later loader can return a derived analog input reader.
        /// </summary>
        protected virtual CzgAnalogInputsLoadAlgorithm_4_0_5_0 GetAnalogInputsLoadAlgorithm()
        {
            return new CzgAnalogInputsLoadAlgorithm_4_0_5_0();
        }

        protected override CZGBlockListLoadAlgorithm GetBlockListLoadAlgorithm()
        {
            return new CzgBlockListLoadAlgorithm_4_0_5_0();
        }

        protected virtual CzgDigitalCabinetInputListLoadAlgorithm_4_0_5_0 GetDigitalCabinetInputListLoadAlgorithm()
        {
            return new CzgDigitalCabinetInputListLoadAlgorithm_4_0_5_0();
        }

        protected virtual CzgCabinetDigitalOutputListLoadAlgorithm_4_0_5_0 GetDigitalCabinetOutputListLoadAlgorithm()
        {
            return new CzgCabinetDigitalOutputListLoadAlgorithm_4_0_5_0();
        }
    }
}
