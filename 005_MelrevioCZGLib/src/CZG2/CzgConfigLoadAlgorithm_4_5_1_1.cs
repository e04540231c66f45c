/*
 * Assembles the loader set for this config format in two ways. Overridden factory methods return
 * format-specific loaders in place of the ones inherited. BuildConfigLoadAlogrithm also registers
 * extra config parts, each paired with a loader from a factory method. Every factory creates a new
 * loader instance on each call, so no loader object is shared between registrations. Most
 * factories are virtual, so a subclass can replace a single loader without rebuilding the whole
 * registration sequence.
 */
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.FuncBlocks;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG2.SlowLogic;
using Melrevio.CZGLib.CZG2.Switch;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Registrator;
using Melrevio.CZGLib.CZG2.PhysicalValuesContainer;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.Protocols.MMSClient;
using Melrevio.CZGLib.CZG2.Iec61850.Goose.Configuration;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgConfigLoadAlgorithm_4_5_1_1 : CzgConfigLoadAlgorithm_4_5_1_0
    {
        protected override void BuildConfigLoadAlogrithm(IETALReader reader, CzgConfig2 config)
        {
            // Slow logic outputs are the only part registered ahead of the base registrations;
            // every other part below is added after them.
            AddLoadingComponent(config.SlowLogicOutputs, GetCzgSlowLogicOutputsLoadAlgorithm());
            base.BuildConfigLoadAlogrithm(reader, config);

            // Each AddLoadingComponent call pairs a config part with the loader that fills it, and
            // the loader is created at registration time.
            AddLoadingComponent(config.MmsClientSettings, GetCzgMMSCLientLoadAlgorithm());
            AddLoadingComponent(config.ProgrammableValues, GetCzgProgrammableValueTemplateListLoadAlgorithm());
            AddLoadingComponent(config.PhysicalValueList, GetCzgPhysicalValueListLoadAlgorithm());
            AddLoadingComponent(config.ManufacterInformationList, GetManufactureInformationLoadAlgorithm());
            AddLoadingComponent(config.AdditionalInformationList, GetAdditionalInformationLoadAlgorithm());
            AddLoadingComponent(config.SlowLogicInputs, GetCzgSlowLogicInputsLoadAlgorithm());
            AddLoadingComponent(config.LogicElementsCP, GetCPLogicElementsLoadAlgorithm());
            AddLoadingComponent(config.FunctionalBlocksSL, GetCzgSlowLogicFunctionalBlockLoadAlgorithm());
            // Hirschmann2 and Hirschmann3 use the same loader type, but each call gets its own
            // instance.
            AddLoadingComponent(config.Hirschmann2, GetCzgHirschmannLoadAlgorithm());
            AddLoadingComponent(config.Hirschmann3, GetCzgHirschmannLoadAlgorithm());
        }

        /// <summary>
        /// The declared return type stays the older base loader type, so callers keep working
        /// against it while receiving the newer loader object.
        /// </summary>
        protected override CzgServiceSignalsAssignmentLoadAlgorithm GetServiceSignalsAssignmentLoadAlgorithm()
        {
            return new CzgServiceSignalsAssignmentLoadAlgorithm_4_5_1_1();
        }

        /// <summary>
        /// The returned 4_5_1_1 blocks loader must derive from the declared
        /// CzgBlocksLoadAlgorithm_4_1_0_0 type for this override to compile.
        /// </summary>
        protected override CzgBlocksLoadAlgorithm_4_1_0_0 GetBlockListLoadAlgorithm()
        {
            return new CzgBlocksLoadAlgorithm_4_5_1_1();
        }

        protected override CzgSerialProtocolListLoadAlgorithm GetSerialProtocolsLoadAlgorithm()
        {
            return new CzgSerialProtocolListLoadAlgorithm_4_5_1_1();
        }

        /// <summary>
        /// Supplies the loader for ProgrammableValues registered in BuildConfigLoadAlogrithm; a
        /// subclass can override it to change that loader.
        /// </summary>
        protected virtual CzgProgrammableValueTemplateListLoadAlgorithm_4_5_1_1 GetCzgProgrammableValueTemplateListLoadAlgorithm()
        {
            return new CzgProgrammableValueTemplateListLoadAlgorithm_4_5_1_1();
        }

        /// <summary>
        /// Supplies the loader for PhysicalValueList; it is a plain loader with no format suffix.
        /// </summary>
        protected virtual CzgPhysicalValueListLoadAlgorithm GetCzgPhysicalValueListLoadAlgorithm()
        {
            return new CzgPhysicalValueListLoadAlgorithm();
        }

        protected override CzgProtectsListLoadAlgorithm_4_1_0_0 GetProtectListLoadAlgorithm()
        {
            return new CzgProtectsListLoadAlgorithm_4_5_1_1();
        }
        protected override CzgSoftSettingsLoadAlgorithm_4_1_0_0 GetSoftLoadAlgorithm()
        {
            return new CzgSoftSettingsLoadAlgorithm_4_5_1_1();
        }

        protected override CZGClientLoadAlgorithm GetClientLoadAlgorithm()
        {
            return new CzgClientLoadAlgorithm_4_5_1_1();
        }

        protected virtual CzgManufactureInformationLoadAlgorithm GetManufactureInformationLoadAlgorithm()
        {
            return new CzgManufactureInformationLoadAlgorithm();
        }

        protected virtual CzgAdditionalInformationLoadAlgorithm GetAdditionalInformationLoadAlgorithm()
        {
            return new CzgAdditionalInformationLoadAlgorithm();
        }

        protected override CZGRegistratorLoadAlgorithm GetRegistratorLoadAlgorithm()
        {
            return new CzgRegistratorLoadAlgorithm_4_5_1_1();
        }

        protected override CzgLogicElementsLoadAlgorithm_4_1_0_0 GetLogicElementsLoadAlgorithm()
        {
            return new CzgLogicElementsLoadAlgorithm_4_5_1_1();
        }

        /// <summary>
        /// Functional blocks use a 4_5_1_1 loader, while the slow-logic functional blocks
        /// registered above get a separate loader from GetCzgSlowLogicFunctionalBlockLoadAlgorithm.
        /// </summary>
        protected override CzgFunctionalBlockLoadAlgorithm GetCzgFunctionalBlocksLoadAlgorithm()
        {
            return new CzgFunctionalBlockLoadAlgorithm_4_5_1_1();
        }

        protected override CzgNetworkLoadAlgorithm_4_5_0_2 GetNetworkLoadAlgorithm()
        {
            return new CzgNetworkLoadAlgorithm_4_5_1_1();
        }

        protected override InGooseSettingsLoadAlgorithm GetIec61850InGooseSettingsLoadAlgorithm()
        {
            return new InGooseSettingsLoadAlgorithm_4_5_1_1();
        }

        protected override CZGSwitchPhaseLoadAlgorithm GetSwitchPhaseLoadAlgorithm()
        {
            return new CZGSwitchPhaseLoadAlgorithm_4_5_1_1();
        }

        protected virtual CzgSlowLogicOutputsLoadAlgorithm GetCzgSlowLogicOutputsLoadAlgorithm()
        {
            return new CzgSlowLogicOutputsLoadAlgorithm();
        }

        protected virtual CzgSlowLogicInputsLoadAlgorithm GetCzgSlowLogicInputsLoadAlgorithm()
        {
            return new CzgSlowLogicInputsLoadAlgorithm();
        }

        /// <summary>
        /// The matrix loader for this format; any subclass that overrides this method changes which
        /// matrix loader is used.
        /// </summary>
        protected override CzgMatrixLoadAlgorithm_4_1_0_0 GetMatrixLoadAlgorithm()
        {
            return new CzgMatrixLoadAlgorithm_4_5_1_1();
        }

        protected virtual CzgCPLogicElementsLoadAlgorithm GetCPLogicElementsLoadAlgorithm()
        {
            return new CzgCPLogicElementsLoadAlgorithm();
        }

        protected virtual CzgSlowLogicFunctionalBlockLoadAlgorithm GetCzgSlowLogicFunctionalBlockLoadAlgorithm()
        {
            return new CzgSlowLogicFunctionalBlockLoadAlgorithm();
        }

        protected override CzgSwitchControlsLoadAlgorithm GetSwitchControlsLoadAlgorithm()
        {
            return new CzgSwitchControlsLoadAlgorithm_4_5_1_1();
        }

        protected override IecDataSetListLoadAlgorithm GetIec61850DataSetListLoadAlgorithm()
        {
            return new IecDataSetListLoadAlgorithm_4_5_1_1();
        }

        protected virtual IecDataSetListForSyncDataModelLoadAlgorithm_4_5_1_1 GetIec61850DataSetListForSyncDataModelLoadAlgorithm()
        {
            return new IecDataSetListForSyncDataModelLoadAlgorithm_4_5_1_1();
        }

        /// <summary>
        /// The declared type is the 4_1_1_0 indication measurings loader, and the 4_5_1_1 object
        /// returned derives from it.
        /// </summary>
        protected override IndicationMeasuringsLoadAlgorithm_4_1_1_0 GetIndicationMeasuringsLoadAlgorithm()
        {
            return new IndicationMeasuringsLoadAlgorithm_4_5_1_1();
        }

        /// <summary>
        /// Supplies the loader for MmsClientSettings, which is registered right after the base
        /// registrations.
        /// </summary>
        protected virtual CzgMmsCLientLoadAlgorithm GetCzgMMSCLientLoadAlgorithm()
        {
            return new CzgMmsCLientLoadAlgorithm();
        }
    }
}
