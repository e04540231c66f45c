using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGLib.CZG2.TWFL;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Adds default network interfaces for wave fault location and subscribes the IEC 103 and IEC
    /// 104 client handlers.
    /// </summary>
    internal class CzgConfigInitializationAlgorithm_4_5_1_2 : CzgConfigInitializationAlgorithm_4_5_1_1
    {
        public override void InitializeConfig(ICzgConfig czgConfig)
        {
            base.InitializeConfig(czgConfig);
            CzgConfig2 config = (CzgConfig2)czgConfig;

            // Interfaces are created only when none exist, so existing ones are not duplicated.
            if (!config.WaveFaultLocationParameters.NetWorkInterfaces.Any()) config.WaveFaultLocationParameters.InitNetWorkInterfaces();
            config.Iec103Slaves.SubscribeComponentHandlers();
            config.CzgIec104ClientSettings.SubscribeComponentHandlers();
        }
    }
}
