using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.Iec61850.Goose.Configuration;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Алгоритм загрузки настроек цз, v2, v.4.5.0.1
    /// </summary>
    internal class CZGConfigLoadAlgorithm_4_5_0_1 : CZGConfigLoadAlgorithm_4_5_0_0
    {
        protected override void BuildConfigLoadAlogrithm(IETALReader reader, CzgConfig2 config)
        {
            base.BuildConfigLoadAlogrithm(reader, config);
            // This section is registered after every section of the inherited chain. Its loader
            // comes from a virtual factory, so a later version can replace it.
            AddLoadingComponent(config.Hirschmann, GetCzgHirschmannLoadAlgorithm());
        }

        protected override CzgSoftSettingsLoadAlgorithm_4_1_0_0 GetSoftLoadAlgorithm()
        {
            return new CzgSoftSettingsLoadAlgorithm_4_5_0_1();
        }

        protected override CzgBlocksLoadAlgorithm_4_1_0_0 GetBlockListLoadAlgorithm()
        {
            return new CzgBlocksLoadAlgorithm_4_5_0_1();
        }

        protected override CzgChainsLoadAlgorithm_4_1_0_0 GetChainListLoadAlgorithm()
        {
            return new CzgChainsLoadAlgorithm_4_5_0_1();
        }

        protected override InGooseSettingsLoadAlgorithm GetIec61850InGooseSettingsLoadAlgorithm()
        {
            return new InGooseSettingsLoadAlgorithm_4_5_0_1();
        }

        protected override IndicationMeasuringsLoadAlgorithm_4_1_1_0 GetIndicationMeasuringsLoadAlgorithm()
        {
            return new IndicationMeasuringsLoadAlgorithm_4_5_0_1();
        }

        protected virtual CzgHirschmannLoadAlgorithm_4_5_0_1 GetCzgHirschmannLoadAlgorithm()
        {
            return new CzgHirschmannLoadAlgorithm_4_5_0_1();
        }
    }
}
