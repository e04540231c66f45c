/*
 * Extends the 4_4_0_1 save with a LoginTimeout part appended after all the base parts. A virtual
 * helper writes LoginTimeoutInSeconds as parameter 0, so subclasses can change what the part
 * holds.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    class CzgSoftSettingsSaveAlgorithm_4_4_0_2 : CzgSoftSettingsSaveAlgorithm_4_4_0_1
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgSoftSettings2 czgComponent)
        {
            // The base runs first, so LoginTimeout is written after DspAnalogRegSample.
            base.SaveComponentData(componentWriter, czgComponent);

            IETALWriter czgSaver = componentWriter.DocumentWriter;
            string componentName = componentWriter.SectionName;

            czgSaver.NewComponentPart(componentName, "LoginTimeout");
            SaveLoginTimeoutSettings(czgSaver, componentName, "LoginTimeout", czgComponent);
        }

        protected virtual void SaveLoginTimeoutSettings(IETALWriter czgSaver, string componentName,
            string elementKey, CzgSoftSettings2 softSettings)
        {
            czgSaver.WriteElementParameter(componentName, elementKey, 0, softSettings.LoginTimeoutInSeconds);
        }
    }
}
