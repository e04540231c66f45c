/*
 * Extends the 4_5_0_2 save with a UserDataPeriod value and a PrcTimeCorrection part. That part
 * holds the correction flag at parameter 0 and the two switch times at parameters 1 and 2.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    class CzgSoftSettingsSaveAlgorithm_4_5_0_3 : CzgSoftSettingsSaveAlgorithm_4_5_0_2
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgSoftSettings2 czgComponent)
        {
            base.SaveComponentData(componentWriter, czgComponent);

            IETALWriter czgSaver = componentWriter.DocumentWriter;
            string componentName = componentWriter.SectionName;

            // UserDataPeriod is written with no NewComponentPart call of its own, directly after
            // the SmvPackageAgeLimit part.
            czgSaver.WriteElementParameter(componentName, "UserDataPeriod", 0, czgComponent.UserDataPeriod);

            czgSaver.NewComponentPart(componentName, "PrcTimeCorrection");
            czgSaver.WriteElementParameter(componentName, "PrcTimeCorrection", 0, czgComponent.TimeCorrectionEnabled);
            czgSaver.WriteElementParameter(componentName, "PrcTimeCorrection", 1, czgComponent.TimeOnSwitchTo_1);
            czgSaver.WriteElementParameter(componentName, "PrcTimeCorrection", 2, czgComponent.TimeOnSwitchTo_0);
        }
    }
}
