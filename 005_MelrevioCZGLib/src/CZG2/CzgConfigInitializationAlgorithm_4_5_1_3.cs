using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgConfigInitializationAlgorithm_4_5_1_3 : CzgConfigInitializationAlgorithm_4_5_1_2
    {
        public override void InitializeConfig(ICzgConfig czgConfig)
        {
            base.InitializeConfig(czgConfig);
            CzgConfig2 config = (CzgConfig2)czgConfig;

            // Handlers are subscribed before the default command and client are added, so the new
            // items are also tracked.
            config.Iec104CommandList.SubscribeComponentsHandlers();
            config.Iec104CommandList.AddDefaultCommand();
            config.Iec104ClientList.SubscribeComponentsHandlers();
            config.Iec104ClientList.Add(new Protocols.Iec104Server.CzgIec104Client(config));
        }
    }
}
