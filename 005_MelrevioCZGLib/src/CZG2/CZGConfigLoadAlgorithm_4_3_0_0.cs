using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.Iec61850.Goose.Configuration;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Алгоритм загрузки цифровой защиты из PRJ-файла для версий v2, v4.3.0.0.
    /// </summary>
    internal class CZGConfigLoadAlgorithm_4_3_0_0 : CZGConfigLoadAlgorithm_4_2_0_0
    {
        protected override void BuildConfigLoadAlogrithm(IETALReader reader, CzgConfig2 config)
        {
            base.BuildConfigLoadAlogrithm(reader, config);

            // Each section object is paired with a new loader from a virtual factory, so a later
            // version can replace the loader for one section without touching this list.
            AddLoadingComponent(config.ProtectGroupList, GetProtectGroupLoadAlgorithm());
            AddLoadingComponent(config.SwitchControls, GetSwitchControlsLoadAlgorithm());
            // The IEC 61850 members are read without a null check, so config.Iec61850Settings must
            // already exist when this method runs.
            AddLoadingComponent(config.Iec61850Settings.OutGooseSettings, GetIec61850OutGooseSettingsLoadAlgorithm());
            AddLoadingComponent(config.Iec61850Settings.InGooseSettings, GetIec61850InGooseSettingsLoadAlgorithm());
            AddLoadingComponent(config.Iec61850Settings.DataSets, GetIec61850DataSetListLoadAlgorithm());
            AddLoadingComponent(config.Iec61850Settings.ReportBlocks, GetIec61850ReportBlockListLoadAlgorithm());
        }

        protected override CzgLogicElementsLoadAlgorithm_4_1_0_0 GetLogicElementsLoadAlgorithm()
        {
            return new CzgLogicElementsLoadAlgorithm_4_3_0_0();
        }

        protected override CzgChainsLoadAlgorithm_4_1_0_0 GetChainListLoadAlgorithm()
        {
            return new CzgChainsLoadAlgorithm_4_3_0_0();
        }

        protected override CzgBlocksLoadAlgorithm_4_1_0_0 GetBlockListLoadAlgorithm()
        {
            return new CzgBlocksLoadAlgorithm_4_3_0_0();
        }

        /// <summary>
        /// Declared virtual, so later versions can return their own protect group loader while
        /// keeping the registration in BuildConfigLoadAlogrithm.
        /// </summary>
        protected virtual CZGProtectGroupLoadAlgorithm_4_3_0_0 GetProtectGroupLoadAlgorithm()
        {
            return new CZGProtectGroupLoadAlgorithm_4_3_0_0();
        }

        protected override CzgMatrixLoadAlgorithm_4_1_0_0 GetMatrixLoadAlgorithm()
        {
            return new CzgMatrixLoadAlgorithm_4_3_0_0();
        }

        protected virtual OutGooseSettingsLoadAlgorithm GetIec61850OutGooseSettingsLoadAlgorithm()
        {
            return new OutGooseSettingsLoadAlgorithm();
        }

        protected virtual InGooseSettingsLoadAlgorithm GetIec61850InGooseSettingsLoadAlgorithm()
        {
            return new InGooseSettingsLoadAlgorithm();
        }

        protected override CzgSoftSettingsLoadAlgorithm_4_1_0_0 GetSoftLoadAlgorithm()
        {
            return new CzgSoftSettingsLoadAlgorithm_4_3_0_0();
        }

        protected virtual IecDataSetListLoadAlgorithm GetIec61850DataSetListLoadAlgorithm()
        {
            return new IecDataSetListLoadAlgorithm();
        }

        /// <summary>
        /// The report block loader is named through the Iec61850.ReportBlocks namespace, which
        /// resolves relative to Melrevio.CZGLib.CZG2.
        /// </summary>
        protected virtual Iec61850.ReportBlocks.ReportBlockListLoadAlgorithm GetIec61850ReportBlockListLoadAlgorithm()
        {
            return new Iec61850.ReportBlocks.ReportBlockListLoadAlgorithm();
        }

        protected override CZGClientLoadAlgorithm GetClientLoadAlgorithm()
        {
            return new CzgClientLoadAlgorithm_4_3_0_0();
        }

        protected override CalculatedMeasuringListLoadAlgorithm_4_1_0_0 GetCalculatedMeasuringListLoadAlgorithm()
        {
            return new CalculatedMeasuringListLoadAlgorithm_4_3_0_0();
        }

        protected override CzgChainFrequencyGroupsListLoadAlgorithm_4_1_0_0 GetChainFrequencyGroupsLoadAlgorithm()
        {
            return new CzgChainFrequencyGroupsListLoadAlgorithm_4_3_0_0();
        }

        protected override CzgCabinetDigitalOutputListLoadAlgorithm_4_1_0_0 GetDigitalCabinetOutputListLoadAlgorithm()
        {
            return new CzgCabinetDigitalOutputListLoadAlgorithm4300();
        }

        protected override CzgOffMatrixLoadAlgorithm_4_1_0_0 GetOffMatrixLoadAlgorithm()
        {
            return new CzgOffMatrixLoadAlgorithm_4_3_0_0();
        }

        protected override CZGSwitchListLoadAlgorithm GetSwitchListLoadAlgorithm()
        {
            return new CzgSwitchListLoadAlgorithm_4_3_0_0();
        }

        protected override CZGVersionsLoadAlgorithm GetVersionsLoadAlgorithm()
        {
            return new Versions.CzgVersionsLoadAlgorithm_4_3_0_0();
        }

        protected virtual CzgSwitchControlsLoadAlgorithm GetSwitchControlsLoadAlgorithm()
        {
            return new CzgSwitchControlsLoadAlgorithm();
        }
    }
}
