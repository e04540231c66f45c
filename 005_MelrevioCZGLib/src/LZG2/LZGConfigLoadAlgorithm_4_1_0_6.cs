using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.LZG2
{
    /// <summary>
    /// Used only for version 4.1.0.6. After the base load it also loads transceiver blocks and the
    /// control model list.
    /// </summary>
    internal class LZGConfigLoadAlgorithm_4_1_0_6 : LZGConfigLoadAlgorithm_4_1_0_5
    {
        public static new bool LZGVersionSupported(CZGVersion lzgVersion)
        {
            return lzgVersion == "4.1.0.6";
        }

        public override void Load(IETALReader lzgReader, LzgConfig2 lzgConfig)
        {
            base.Load(lzgReader, lzgConfig);
            lzgConfig.TransceiverBlocks.Load(lzgReader);
            lzgConfig.CtlModelMbList.Load(lzgReader);
        }

        protected override ILZGComponentLoadAlgorithm GetProtectsLoadAlgorithm()
        {
            return new LzgProtectListLoadAlgorithm_4_1_0_6();
        }
    }
}
