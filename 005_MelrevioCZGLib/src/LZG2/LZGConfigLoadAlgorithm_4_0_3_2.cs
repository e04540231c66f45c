using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    class LZGConfigLoadAlgorithm_4_0_3_2 : LZGConfigLoadAlgorithm_4_0_3_1
    {
        public static bool LZGVersionSupported(CZGVersion lzgVersion)
        {
            return lzgVersion == (CZGVersion)"4.0.3.2";
        }
    }
}
