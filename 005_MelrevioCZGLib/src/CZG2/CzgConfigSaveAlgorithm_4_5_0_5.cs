using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Versions;

namespace Melrevio.CZGLib.CZG2
{

    internal class CzgConfigSaveAlgorithm_4_5_0_5 : CzgConfigSaveAlgorithm_4_5_0_4
    {


        protected override CzgSoftSettingsSaveAlgorithm_4_1_0_0 GetSoftSaveAlgorithm()
        {
            return new CzgSoftSettingsSaveAlgorithm_4_5_0_5();
        }

        /// <summary>
        /// The versions writer is replaced here and again in 4.5.0.9.
        /// </summary>
        protected override CZGVersionsSaveAlgorithm GetVersionsSaveAlgorithm()
        {
            return new CzgVersionsSaveAlgorithm_4_5_0_5();
        }

        protected override CzgDspStatesSaveAlgorithm GetCzgDspStateSaveAlgorithm()
        {
            return new CzgDspStatesSaveAlgorithm_4_5_0_5();
        }

        protected override CzgSSFStatesSaveAlgorithm GetCzgSSFStateSaveAlgorithm()
        {
            return new CzgSsfStatesSaveAlgorithm_4_5_0_5();
        }
    }
}
