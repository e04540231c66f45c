using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.LZG2
{
    /// <summary>
    /// Used only for version 4.1.0.7. Sync sources, group-switch sources and the ADC limits load
    /// after everything the base loads.
    /// </summary>
    internal class LZGConfigLoadAlgorithm_4_1_0_7 : LZGConfigLoadAlgorithm_4_1_0_6
    {
        public static new bool LZGVersionSupported(CZGVersion lzgVersion)
        {
            return lzgVersion == "4.1.0.7";
        }

        public override void Load(IETALReader lzgReader, LzgConfig2 lzgConfig)
        {
            base.Load(lzgReader, lzgConfig);

            GetSyncSourseLoadAlgorithm().Load(lzgReader, lzgConfig.SyncSourceList);
            GetGroupsSwitchSourseLoadAlgorithm().Load(lzgReader, lzgConfig.GroupsSwitchingSources);
            lzgConfig.SensorOutputParametersList.LoadAdcCoefLimits(lzgReader);
        }

        protected override ILZGComponentLoadAlgorithm GetProtectsLoadAlgorithm()
        {
            return new LzgProtectListLoadAlgorithm_4_1_0_7();
        }

        protected virtual ILZGComponentLoadAlgorithm GetSyncSourseLoadAlgorithm()
        {
            return new LzgSyncSourseListLoadAlgorithm();
        }

        protected virtual ILZGComponentLoadAlgorithm GetGroupsSwitchSourseLoadAlgorithm()
        {
            return new LzgGroupsSwitchSourseLoadAlgorithm();
        }
    }
}
