/*
 * Extends SaveVerConf so that, after the inherited VerConf values, a new "HwRev" part is opened.
 * Its Russian and English text sit at fixed indices 0 and 1, and the part falls between VerConf
 * and CustomerCode.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    [DataExchangeAlgorithm(typeof(CZGClient), CzgOptions.HwRev4_5)]
    class CzgClientSaveAlgorithm_4_5_0_3 : CzgClientSaveAlgorithm_4_4_0_2
    {
        internal override void SaveVerConf(IETALWriter etalSaver, string componentName, CZGClient client)
        {
            base.SaveVerConf(etalSaver, componentName, client);

            etalSaver.NewComponentPart(componentName, "HwRev");
            etalSaver.WriteElementParameter(componentName, "HwRev", 0, client.HwRev_Param.Ru);
            etalSaver.WriteElementParameter(componentName, "HwRev", 1, client.HwRev_Param.En);
        }
    }
}
