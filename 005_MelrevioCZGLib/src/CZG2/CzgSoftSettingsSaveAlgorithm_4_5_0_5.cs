/*
 * Keeps the 4_5_0_4 save but overrides the RemoteReset helper with an empty body, so RemoteReset
 * gets no parameters.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    class CzgSoftSettingsSaveAlgorithm_4_5_0_5 : CzgSoftSettingsSaveAlgorithm_4_5_0_4
    {
        protected override void SaveRemoteResetEnabled(IETALWriter etalSaver, string componentName,
            string elementKey, CzgAsuSettings asuSettings)
        {
            
        }
    }
}
