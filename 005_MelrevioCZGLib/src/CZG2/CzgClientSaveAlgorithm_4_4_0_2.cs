/*
 * Changes only the VerConf part. The global version stays at index 0, and the generated and
 * setting versions are added at indices 1 and 2 of the same part.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    [DataExchangeAlgorithm(typeof(CZGClient), CzgOptions.VerConfMultiple4_4)]
    class CzgClientSaveAlgorithm_4_4_0_2 : CzgClientSaveAlgorithm_4_3_0_0
    {
        internal override void SaveVerConf(IETALWriter etalSaver, string componentName, CZGClient client)
        {
            base.SaveVerConf(etalSaver, componentName, client);
            etalSaver.WriteElementParameter(componentName, "VerConf", 1, client.VerConfGenerated);
            etalSaver.WriteElementParameter(componentName, "VerConf", 2, client.VerConfSetting);
        }
    }
}
