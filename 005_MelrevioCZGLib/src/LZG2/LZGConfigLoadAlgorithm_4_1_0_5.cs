using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CZGLib.LZG2
{
    internal class LZGConfigLoadAlgorithm_4_1_0_5 : LZGConfigLoadAlgorithm_4_1_0_4
    {
        public static new bool LZGVersionSupported(CZGVersion lzgVersion)
        {
            return lzgVersion == "4.1.0.5";
        }
    }
}
