using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.FuncBlocks;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGLib.CZG2.Switch;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Загрузчик конфигурации для <see cref="Config2.MIN_CONFIGURATION_VERSION_CZG_5"/>
    /// </summary>
    internal class CzgConfigLoadAlgorithm_5_0_0_0 : CzgConfigLoadAlgorithm_4_5_0_9
    {
        /// <summary>
        /// Each expression-bodied override below only chooses the loader for a slot that the
        /// inherited list already places; no component is added or removed.
        /// </summary>
        protected override CzgChainsLoadAlgorithm_4_1_0_0 GetChainListLoadAlgorithm() => new CzgChainsLoadAlgorithm_4_5_0_6();

        protected override CzgBlocksLoadAlgorithm_4_1_0_0 GetBlockListLoadAlgorithm() => new CzgBlocksLoadAlgorithm_5_0_0_0();

        protected override CzgCabinetDigitalOutputListLoadAlgorithm_4_1_0_0 GetDigitalCabinetOutputListLoadAlgorithm() => new CzgCabinetDigitalOutputListLoadAlgorithm4300();

        /// <summary>
        /// Analog inputs use CzgAnalogInputsLoadAlgorithm_4_1_0_0, the declared return type itself,
        /// rather than a derived version.
        /// </summary>
        protected override CzgAnalogInputsLoadAlgorithm_4_1_0_0 GetAnalogInputLoadAlgorithm() => new CzgAnalogInputsLoadAlgorithm_4_1_0_0();

        protected override CzgChainFrequencyGroupsListLoadAlgorithm_4_1_0_0 GetChainFrequencyGroupsLoadAlgorithm() => new CzgChainFrequencyGroupsListLoadAlgorithm_4_5_0_2();

        protected override CzgModbusClientListLoadAlgorithm GetModbusClientsLoadAlgorithm() => new CzgModbusClientListLoadAlgorithm();

        protected override CZGClientLoadAlgorithm GetClientLoadAlgorithm() => new CzgClientLoadAlgorithm_4_5_0_7();

        protected override CZGSettingSuiteListLoadAlgorithm GetSettingSuiteListLoadAlgorithm() => new CZGSettingSuiteListLoadAlgorithm_4_5_0_7();

        protected override CzgSwitchControlsLoadAlgorithm GetSwitchControlsLoadAlgorithm() => new CzgSwitchControlsLoadAlgorithm_4_5_0_6();

        protected override CzgUserDataLoadAlgorithm_4_5_0_3 GetCzgUserDataLoadAlgorithm() => new CzgUserDataLoadAlgorithm_4_5_0_3();

        protected override CzgUserFunctionsLoadAlgorithm GetCzgUserFunctionLoadAlgorithm() => new CzgUserFunctionsLoadAlgorithm();

        protected override CzgElectronicKeyListLoadAlgorithm GetElectronicKeyListLoadAlgorithm() => new CzgElectronicKeyListLoadAlgorithm();

        protected override CzgFunctionalBlockLoadAlgorithm GetCzgFunctionalBlocksLoadAlgorithm() => new CzgFunctionalBlockLoadAlgorithm_4_5_0_3();

        protected override CZGSwitchListLoadAlgorithm GetSwitchListLoadAlgorithm() => new CzgSwitchListLoadAlgorithm_5_0_0_0();

        protected override CzgOffMatrixLoadAlgorithm_4_1_0_0 GetOffMatrixLoadAlgorithm() => new CzgOffMatrixLoadAlgorithm_4_5_0_8();

        protected override CzgIec103SlavesLoadAlgorithm GetIec103SlavesLoadAlgorithm() => new CzgIec103SlavesLoadAlgorithm();

        protected override CzgMatrixLoadAlgorithm_4_1_0_0 GetMatrixLoadAlgorithm() => new CzgMatrixLoadAlgorithm_4_5_0_8();

        protected override IndicationMeasuringsLoadAlgorithm_4_1_1_0 GetIndicationMeasuringsLoadAlgorithm() => new IndicationMeasuringsLoadAlgorithm_4_5_0_8();

        protected override CalculatedMeasuringSettingsListLoadAlgorithm GetCalculatedMeasuringSettingsListLoadAlgorithm() => new CalculatedMeasuringSettingsListLoadAlgorithm_4_5_0_7();

        protected override CalculatedMeasuringListLoadAlgorithm_4_1_0_0 GetCalculatedMeasuringListLoadAlgorithm() => new CalculatedMeasuringListLoadAlgorithm_4_5_0_6();

        protected override CZGProtectGroupLoadAlgorithm_4_3_0_0 GetProtectGroupLoadAlgorithm() => new CZGProtectGroupLoadAlgorithm_4_3_0_0();

        protected override CzgProtectsListLoadAlgorithm_4_1_0_0 GetProtectListLoadAlgorithm() => new CzgProtectsListLoadAlgorithm_4_5_0_7();

        protected override CzgLogicElementsLoadAlgorithm_4_1_0_0 GetLogicElementsLoadAlgorithm() => new CzgLogicElementsLoadAlgorithm_4_5_0_7();

        /// <summary>
        /// Runs the base post-load step first and then links virtual inputs; the helper is called
        /// from this hook with the whole CzgConfig2 as its argument, not from the block loader with
        /// only the block list.
        /// </summary>
        protected override void AfterLoaded(CzgConfig2 czgConfig)
        {
            base.AfterLoaded(czgConfig);
            CzgBlocksLoadAlgorithm_5_0_0_0.LinkVirtualInputs(czgConfig);
        }

        protected override CzgSoftSettingsLoadAlgorithm_4_1_0_0 GetSoftLoadAlgorithm() => new CzgSoftSettingsLoadAlgorithm_5_0_0_0();

        protected override CzgVectorGroupCorrectorListLoadAlgorithm GetVectorGroupCorrectorListLoadAlgorithm() => new CzgVectorGroupCorrectorListLoadAlgorithm();

        protected override CzgNetworkLoadAlgorithm_4_5_0_2 GetNetworkLoadAlgorithm() => new CzgNetworkLoadAlgorithm_5_0_0_0();
    }
}
