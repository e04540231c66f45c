using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgSoftSettingsLoadAlgorithm_4_4_0_1 : CzgSoftSettingsLoadAlgorithm_4_4_0_0
    {
        protected override void LoadComponentData(IETALReader czgLoader, string sectionName, CzgSoftSettings2 czgComponent)
        {
            base.LoadComponentData(czgLoader, sectionName, czgComponent);
            LoadWorkingFrequencySettings(czgLoader, sectionName, "WorkingFrequency", czgComponent);
            LoadDspAnalogRegSampleSettings(czgLoader, sectionName, "DspAnalogRegSample", czgComponent);
        }

        protected virtual void LoadWorkingFrequencySettings(IETALReader czgLoader, string componentName, string elementKey, CzgSoftSettings2 softSettings)
        {
            // Stored one-based. The default 0 gives -1, which falls outside the list.
            int frequencyIndex = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 0, 0) - 1;
            LzgWorkingFrequencyList workingFrequencyList = softSettings.Owner.LZGConfig.WorkingFrequencyList;
            // An out-of-range index picks the first LZG working frequency, or FirstOrDefault's
            // default if the list is empty.
            softSettings.WorkingFrequency = (frequencyIndex >= 0 && frequencyIndex < workingFrequencyList.Count)
                ? workingFrequencyList[frequencyIndex]
                : workingFrequencyList.FirstOrDefault();
        }

        protected virtual void LoadDspAnalogRegSampleSettings(IETALReader czgLoader, string componentName, string elementKey, CzgSoftSettings2 softSettings)
        {
            softSettings.DspAnalogRegSample = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 0, 0);
        }
    }
}
