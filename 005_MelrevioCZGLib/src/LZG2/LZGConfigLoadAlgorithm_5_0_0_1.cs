using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CZGLib.LZG2
{
    internal class LZGConfigLoadAlgorithm_5_0_0_1 : LZGConfigLoadAlgorithm_5_0_0_0
    {
        public static new bool LZGVersionSupported(CZGVersion lzgVersion)
        {
            return lzgVersion == "5.0.0.1";
        }

        protected override ILZGComponentLoadAlgorithm GetEthernetInterfaceListLoadAlgorithm()
        {
            return new LzgEthernetInterfaceListLoadAlgorithm_5_0_0_1();
        }
    }
}
