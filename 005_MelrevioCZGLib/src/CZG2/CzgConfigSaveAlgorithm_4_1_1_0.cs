using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG2.Versions;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgConfigSaveAlgorithm_4_1_1_0 : CzgConfigSaveAlgorithm_4_1_0_0
    {
        public override void Save(IETALWriter saver, CzgConfig2 czgConfig)
        {
            base.Save(saver, czgConfig);
            GetIndicationMeasuringsSaveAlgorithm().Save(saver, czgConfig.IndicationMeasurings);
            GetSettingSuiteListSaveAlgorithm().Save(saver, czgConfig.SettingSuiteList);
        }

        protected override CzgProtectsListSaveAlgorithm_4_1_0_0 GetProtectListSaveAlgorithm()
        {
            return new CzgProtectsListSaveAlgorithm_4_1_1_0();
        }

        protected override CzgBlocksSaveAlgorithm_4_1_0_0 GetBlockListSaveAlgorithm()
        {
            return new CzgBlocksSaveAlgorithm_4_1_1_0();
        }

        protected virtual IndicationMeasuringsSaveAlgorithm_4_1_1_0 GetIndicationMeasuringsSaveAlgorithm()
        {
            return new IndicationMeasuringsSaveAlgorithm_4_1_1_0();
        }

        protected virtual CZGSettingSuiteListSaveAlgorithm GetSettingSuiteListSaveAlgorithm()
        {
            return new CZGSettingSuiteListSaveAlgorithm();
        }
    }
}
