/*
 * Extends CZGConfigLoadAlgorithm_4_5_0_1 with a new registration order and new loaders.
 * BuildConfigLoadAlogrithm pairs config members with loader objects through AddLoadingComponent.
 * It places one entry ahead of everything the base method adds and four entries after it. The
 * other members are factory hooks. Overrides hand back _4_5_0_2 variants of inherited loaders, and
 * new virtual getters let subclasses swap in their own loaders. Every getter builds a new instance
 * with each call, so no loader object is shared between calls.
 */
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Iec61850.ReportBlocks;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.FuncBlocks;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGLib.CZG2.Registrator;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.Iec61850.Goose.Configuration;

namespace Melrevio.CZGLib.CZG2
{
    class CzgConfigLoadAlgorithm_4_5_0_2 : CZGConfigLoadAlgorithm_4_5_0_1
    {
        /// <summary>
        /// SmvBlockAddressIdentifiers is added before the base method adds anything, and
        /// FunctionalBlocks, DspStates, SSFStates and Network follow after it. Subclasses that call
        /// this method through base inherit this same sequence.
        /// </summary>
        protected override void BuildConfigLoadAlogrithm(IETALReader reader, CzgConfig2 config)
        {
            AddLoadingComponent(config.SmvBlockAddressIdentifiers, GetCzgSmvBlockAddressIdentifierLoadAlgorithm());
            base.BuildConfigLoadAlogrithm(reader, config);
            AddLoadingComponent(config.FunctionalBlocks, GetCzgFunctionalBlocksLoadAlgorithm());
            AddLoadingComponent(config.DspStates, GetCzgDspStatesLoadAlgorithm());
            AddLoadingComponent(config.SSFStates, GetCzgSSFStatesLoadAlgorithm());
            AddLoadingComponent(config.Network, GetNetworkLoadAlgorithm());
        }

        /// <summary>
        /// Because the getter is virtual, any call to it from the base class's build step also
        /// receives the _4_5_0_2 block loader instead of the inherited one.
        /// </summary>
        protected override CzgBlocksLoadAlgorithm_4_1_0_0 GetBlockListLoadAlgorithm()
        {
            return new CzgBlocksLoadAlgorithm_4_5_0_2();
        }

        protected override CalculatedMeasuringListLoadAlgorithm_4_1_0_0 GetCalculatedMeasuringListLoadAlgorithm()
        {
            return new CalculatedMeasuringListLoadAlgorithm_4_5_0_2();
        }

        protected override CzgSoftSettingsLoadAlgorithm_4_1_0_0 GetSoftLoadAlgorithm()
        {
            return new CzgSoftSettingsLoadAlgorithm_4_5_0_2();
        }

        /// <summary>
        /// New extension point for the Network entry. CzgConfigLoadAlgorithm_4_5_0_3 overrides it,
        /// so the declared return type requires that subclass's loader to derive from
        /// CzgNetworkLoadAlgorithm_4_5_0_2.
        /// </summary>
        protected virtual CzgNetworkLoadAlgorithm_4_5_0_2 GetNetworkLoadAlgorithm()
        {
            return new CzgNetworkLoadAlgorithm_4_5_0_2();
        }

        protected override InGooseSettingsLoadAlgorithm GetIec61850InGooseSettingsLoadAlgorithm()
        {
            return new InGooseSettingsLoadAlgorithm_4_5_0_2();            
        }

        protected override OutGooseSettingsLoadAlgorithm GetIec61850OutGooseSettingsLoadAlgorithm()
        {
            return new OutGooseSettingsLoadAlgorithm_4_5_0_2();
        }

        protected virtual CzgFunctionalBlockLoadAlgorithm GetCzgFunctionalBlocksLoadAlgorithm()
        {
            return new CzgFunctionalBlockLoadAlgorithm();
        }

        protected override CzgSwitchControlsLoadAlgorithm GetSwitchControlsLoadAlgorithm()
        {
            return new CzgSwitchControlsLoadAlgorithm_4_5_0_2();
        }

        protected override CzgChainFrequencyGroupsListLoadAlgorithm_4_1_0_0 GetChainFrequencyGroupsLoadAlgorithm()
        {
            return new CzgChainFrequencyGroupsListLoadAlgorithm_4_5_0_2();
        }

        protected override IecDataSetListLoadAlgorithm GetIec61850DataSetListLoadAlgorithm()
        {
            return new IecDataSetListLoadAlgorithm_4_5_0_2();            
        }

        protected override ReportBlockListLoadAlgorithm GetIec61850ReportBlockListLoadAlgorithm()
        {
            return new ReportBlockListLoadAlgorithm_4_5_0_2();
        }

        protected virtual CzgDspStatesLoadAlgorithm GetCzgDspStatesLoadAlgorithm()
        {
            return new CzgDspStatesLoadAlgorithm();
        }

        protected virtual CzgSSFStatesLoadAlgorithm GetCzgSSFStatesLoadAlgorithm()
        {
            return new CzgSSFStatesLoadAlgorithm();
        }

        protected override CZGRegistratorLoadAlgorithm GetRegistratorLoadAlgorithm()
        {
            return new CzgRegistratorLoadAlgorithm_4_5_0_2();
        }

        /// <summary>
        /// Empty override. For this class and any subclass that does not override it again, the
        /// base implementation is not run, and this step leaves the service port name in czgConfig
        /// unchanged.
        /// </summary>
        protected override void CorrectServicePortName(CzgConfig2 czgConfig)
        {            
        }

        protected override CzgSerialProtocolListLoadAlgorithm GetSerialProtocolsLoadAlgorithm()
        {
            return new CzgSerialProtocolListLoadAlgorithm_4_5_0_2();            
        }

        /// <summary>
        /// Its result is the first entry in BuildConfigLoadAlogrithm. It is virtual so that a
        /// subclass can supply a different identifier loader without reordering the build.
        /// </summary>
        protected virtual CzgSmvBlockAddressIdentifierLoadAlgorithm GetCzgSmvBlockAddressIdentifierLoadAlgorithm()
        {
            return new CzgSmvBlockAddressIdentifierLoadAlgorithm();
        }

        protected override ICzgComponentLoadAlgorithm GetEthernetProtocolsLoadAlgorithm()
        {
            return new CzgEthernetProtocolListLoadAlgorithm_4_5_0_2();
        }
    }
}
