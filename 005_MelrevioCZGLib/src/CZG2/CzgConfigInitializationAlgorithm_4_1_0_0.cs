using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgConfigInitializationAlgorithm_4_1_0_0 : CzgConfigInitializationAlgorithm
    {
        public override void InitializeConfig(ICzgConfig czgConfig)
        {
            // The cast throws InvalidCastException if the configuration is not a CzgConfig2.
            CzgConfig2 config = (CzgConfig2)czgConfig;

            InitializeImos(config);
        }

        public virtual void InitializeImos(CzgConfig2 czgConfig)
        {
            CzgMatrix2 czgMatrix = czgConfig.Matrix;
            czgConfig.LoadImosFromLzg(false);
            // The loop index is zero-based. Names and addresses add 1, while the discrete signal
            // takes the raw index.
            foreach (int i in Enumerable.Range(0, 8))
            {
                CzgImos2 imos = czgMatrix.AddRow().Imos;

                imos.Name = (i + 1).ToString();

                // The address is the resource prefix followed by the 1-based number, so i = 2
                // gives the prefix plus "3".
                imos.FSAddress = Resources.CzgConfigInitializationAlgorithm_4_1_0_0_InitializeImos_Б + (i + 1);
                imos.DiscreteSignal = new CzgInstrumentMovementOutputDiscreteSignal(i);
                imos.TransferingToAsu = false;
            }
        }
    }
}
