/*
 * Extends the 4_4_0_0 soft-settings save by appending a WorkingFrequency part and a
 * DspAnalogRegSample part after every part the base writes. Each part is opened with
 * NewComponentPart and filled by a virtual helper that subclasses can override.
 */
using System;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    class CzgSoftSettingsSaveAlgorithm_4_4_0_1 : CzgSoftSettingsSaveAlgorithm_4_4_0_0
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgSoftSettings2 czgComponent)
        {
            // Calling the base first keeps all the older parts ahead of the new ones in the
            // section.
            base.SaveComponentData(componentWriter, czgComponent);

            IETALWriter czgSaver = componentWriter.DocumentWriter;
            string componentName = componentWriter.SectionName;

            czgSaver.NewComponentPart(componentName, "WorkingFrequency");
            SaveWorkingFrequencySettings(czgSaver, componentName, "WorkingFrequency", czgComponent);
            czgSaver.NewComponentPart(componentName, "DspAnalogRegSample");
            SaveDspAnalogRegSampleSettings(czgSaver, componentName, "DspAnalogRegSample", czgComponent);
        }

        protected virtual void SaveWorkingFrequencySettings(IETALWriter czgSaver, string componentName,
            string elementKey, CzgSoftSettings2 softSettings)
        {
            // The stored number is one-based, so a WorkingFrequency with Index 0 is written as 1.
            czgSaver.WriteElementParameter(componentName, elementKey, 0, softSettings.WorkingFrequency.Index + 1);
        }

        protected virtual void SaveDspAnalogRegSampleSettings(IETALWriter czgSaver, string componentName,
            string elementKey, CzgSoftSettings2 softSettings)
        {
            czgSaver.WriteElementParameter(componentName, elementKey, 0, softSettings.DspAnalogRegSample);
        }
    }
}
