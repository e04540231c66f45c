using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.LZG2
{
    internal class LZGConfigLoadAlgorithm_4_1_0_8 : LZGConfigLoadAlgorithm_4_1_0_7
    {
        public static new bool LZGVersionSupported(CZGVersion lzgVersion)
        {
            return lzgVersion == "4.1.0.8";
        }

        public override void Load(IETALReader lzgReader, LzgConfig2 lzgConfig)
        {
            // These two lists are read before base.Load, unlike the additions of the earlier
            // versions, which all follow it; they are therefore filled before any base section is
            // read.
            GetOperationalKeysNamesListLoadAlgorithm().Load(lzgReader, lzgConfig.OperationalKeysNamesList);
            GetOperationalKeysNamesSepam2000ListLoadAlgorithm().Load(lzgReader, lzgConfig.OperationalKeysNamesSepam2000List);

            base.Load(lzgReader, lzgConfig);

            GetEckMenuItemsLoadAlgorithm().Load(lzgReader, lzgConfig.ECKMenuItems);
            GetEckCommandsLoadAlgorithm().Load(lzgReader, lzgConfig.ECKCommands);
            GetSizeGooseInOutMsgLoadAlgorithm().Load(lzgReader, lzgConfig.SizeGooseInOutMsg);
            LzgAnalogInputBlocksLoadAlgorithm().Load(lzgReader, lzgConfig.SensorList);
        }
        protected override ILZGComponentLoadAlgorithm GetProtectsLoadAlgorithm()
        {
            return new LzgProtectListLoadAlgorithm_4_1_0_8();
        }

        protected virtual ILZGComponentLoadAlgorithm GetEckMenuItemsLoadAlgorithm()
        {
            return new LzgEckMenuItemsLoadAlgorithm();
        }

        protected virtual ILZGComponentLoadAlgorithm GetEckCommandsLoadAlgorithm()
        {
            return new LzgEckCommandsLoadAlgorithm();
        }

        protected virtual ILZGComponentLoadAlgorithm GetOperationalKeysNamesSepam2000ListLoadAlgorithm()
        {
            return new LzgOperationalKeysNamesSepam2000ListLoadAlgorithm();
        }

        protected virtual ILZGComponentLoadAlgorithm GetOperationalKeysNamesListLoadAlgorithm()
        {
            return new LzgOperationalKeysNamesListLoadAlgorithm();
        }

        protected virtual ILZGComponentLoadAlgorithm GetSizeGooseInOutMsgLoadAlgorithm()
        {
            return new LzgSizeGooseInOutMsgLoadAlgorithm();
        }

        protected virtual ILZGComponentLoadAlgorithm LzgAnalogInputBlocksLoadAlgorithm() => new LzgSensorBlocksLoadAlgorithm_4_1_0_8();
    }
}
