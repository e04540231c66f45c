/*
 * Extends the 4_5_0_1 save with three parts appended after CalcMeasurands:
 * DisableProtSamplesRecalc, LogicFrequency and SmvPackageAgeLimit. The first two go through
 * virtual helpers, while the age limit is written inline. The TCP/IP helper is overridden with an
 * empty body, so the TCP_IP part is still opened but gets no parameters.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    class CzgSoftSettingsSaveAlgorithm_4_5_0_2 : CzgSoftSettingsSaveAlgorithm_4_5_0_1
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgSoftSettings2 czgComponent)
        {
            base.SaveComponentData(componentWriter, czgComponent);

            IETALWriter czgSaver = componentWriter.DocumentWriter;
            string componentName = componentWriter.SectionName;

            czgSaver.NewComponentPart(componentName, "DisableProtSamplesRecalc");
            SaveDisableProtSamplesRecalc(czgSaver, componentName, "DisableProtSamplesRecalc", czgComponent);
            czgSaver.NewComponentPart(componentName, "LogicFrequency");
            SaveLogicFrequency(czgSaver, componentName, "LogicFrequency", czgComponent);
            czgSaver.NewComponentPart(componentName, "SmvPackageAgeLimit");
            // With no helper here, subclasses can change this part only by overriding
            // SaveComponentData.
            czgSaver.WriteElementParameter(componentName, "SmvPackageAgeLimit", 0, czgComponent.SmvPackageAgeLimit);
        }

        protected virtual void SaveLogicFrequency(IETALWriter czgSaver, string componentName, string elementKey,
            CzgSoftSettings2 softSettings)
        {
            czgSaver.WriteElementParameter(componentName, elementKey, 0, softSettings.LogicFrequency);
        }

        protected virtual void SaveDisableProtSamplesRecalc(IETALWriter czgSaver, string componentName, string elementKey,
            CzgSoftSettings2 softSettings)
        {
            // The DisableProtSamplesRecalc part is filled from DisableRecalcOnSave, a property
            // with a different name.
            czgSaver.WriteElementParameter(componentName, elementKey, 0, softSettings.DisableRecalcOnSave);
        }

        /// <summary>
        /// There is no base call, so neither the base TCP/IP parameters nor parameters 6 to 8 are
        /// written for TCP_IP or for the numbered port keys.
        /// </summary>
        protected override void SaveTerminalTcpIpSettings(IETALWriter etalSaver, string componentName,
            string elementKey, CzgTerminalTcpIpSettings terminalTcpIpSettings)
        {

        }
    }
}
