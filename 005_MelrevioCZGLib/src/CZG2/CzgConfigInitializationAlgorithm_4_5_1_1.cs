/*
 * Replaces the eight generated imos rows with imoses loaded from LZG using the flag true. After
 * base initialization, when Is4511Not5000 is set, the signal syncs and matrix subscriptions run in
 * a fixed order. Manufacturer information is filled in only when its list is empty.
 */
using Melrevio.CZGLib.CZG;
using System.Linq;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgConfigInitializationAlgorithm_4_5_1_1 : CzgConfigInitializationAlgorithm_4_5_0_2
    {
        public override void InitializeImos(CzgConfig2 czgConfig)
        {
            czgConfig.LoadImosFromLzg(true);
        }

        public override void InitializeConfig(ICzgConfig czgConfig)
        {
            base.InitializeConfig(czgConfig);
            CzgConfig2 config = (CzgConfig2)czgConfig;
            if (config.Is4511Not5000)
            {
                config.SyncSSFSignals();
                config.SyncDSPSignals();
                config.SyncKeyboardSignals();
                config.SyncGooseInEventsInImos();
                config.Matrix.SubscribeHandlers();
                config.Matrix.SyncInGooseImoses();
            }

            // Manufacturer information that already exists is kept, not rebuilt.
            if (!config.ManufacterInformationList.Any())
                config.UpdateManufacture();
        }
    }
}
