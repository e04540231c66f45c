/*
 * Writes each additional-information entry as a numbered element, using the same parameter indices
 * the loader reads back.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgAdditionalInformationSaveAlgorithm : CzgComponentSaveAlgorithm<CzgAdditionalInformationList>
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgAdditionalInformationList additionalInfoComponentList)
        {
            var writter = componentWriter.DocumentWriter;
            var section = componentWriter.SectionName;

            // Element keys are 1-based while the list is 0-based, so entry i-1 is written under
            // key i.
            for (int i = 1; i <= additionalInfoComponentList.Count; i++)
            {
                CzgAdditionalInformation info = additionalInfoComponentList[i - 1];

                // Plain values use the key as a string, while the resource parameters below take
                // the number itself. Indices 0–2 mirror the loader's plain reads, and 1–2 mirror
                // its resource reads.
                writter.WriteElementParameter(section, i.ToString(), 0, info.Parameter);
                writter.WriteElementParameter(section, i.ToString(), 1, info.ParameterValue);
                writter.WriteElementParameter(section, i.ToString(), 2, info.Atrib61850IEC);

                writter.WriteElementNamedParameterToResource(section, i, 1, info.Parameter_Param);
                writter.WriteElementNamedParameterToResource(section, i, 2, info.ParameterValue_Param);
            }
        }
    }
}
