using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CZGConfigLoadAlgorithm_4_1_1_0 : CzgConfigLoadAlgorithm_4_1_0_0
    {
        protected override void BuildConfigLoadAlogrithm(IETALReader reader, CzgConfig2 config)
        {
            base.BuildConfigLoadAlogrithm(reader, config);
            // The new sections are appended after all inherited components.
            AddLoadingComponent(config.IndicationMeasurings, GetIndicationMeasuringsLoadAlgorithm());
            AddLoadingComponent(config.SettingSuiteList, GetSettingSuiteListLoadAlgorithm());
        }

        protected override CzgProtectsListLoadAlgorithm_4_1_0_0 GetProtectListLoadAlgorithm()
        {
            return new CzgProtectsListLoadAlgorithm_4_1_1_0();
        }

        protected override CzgBlocksLoadAlgorithm_4_1_0_0 GetBlockListLoadAlgorithm()
        {
            return new CzgBlocksLoadAlgorithm_4_1_1_0();
        }

        protected virtual IndicationMeasuringsLoadAlgorithm_4_1_1_0 GetIndicationMeasuringsLoadAlgorithm()
        {
            return new IndicationMeasuringsLoadAlgorithm_4_1_1_0();
        }

        protected virtual CZGSettingSuiteListLoadAlgorithm GetSettingSuiteListLoadAlgorithm()
        {
            return new CZGSettingSuiteListLoadAlgorithm();
        }
    }
}
