/*
 * Reads additional-information entries from a section, one per numbered element, filling each
 * entry's strings, its Param objects and its integer attribute before appending it to the list.
 */
using System;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgAdditionalInformationLoadAlgorithm : CzgComponentLoadAlgorithm2<CzgAdditionalInformationList>
    {
        protected override void LoadComponentData(IETALReader czgLoader, string componentName, CzgAdditionalInformationList additionalInformationList)
        {
            int infoCount = czgLoader.GetElementsCount(componentName);
            // Element numbers in the file start at 1, so the loop runs from 1 up to the count
            // inclusive.
            for (int info = 1; info <= infoCount; info++)
            {
                CzgAdditionalInformation additionalInfo = new CzgAdditionalInformation();

                additionalInfo.Parameter = czgLoader.ReadElementParameterAsString(componentName, info, 0, String.Empty);
                additionalInfo.ParameterValue = czgLoader.ReadElementParameterAsString(componentName, info, 1, String.Empty);

                // The named resource parameters use indices 1 and 2, one higher than the plain
                // strings at 0 and 1. This matches the save side, and the Param objects are filled
                // in place.
                czgLoader.ReadElementNamedParameterFromResource(componentName, info, 1, String.Empty, additionalInfo.Parameter_Param);
                czgLoader.ReadElementNamedParameterFromResource(componentName, info, 2, String.Empty, additionalInfo.ParameterValue_Param);

                // When the attribute is absent, the default passed to the reader is 1, not 0.
                additionalInfo.Atrib61850IEC = czgLoader.ReadElementParameterAsInt(componentName, info, 2, 1);

                additionalInformationList.Add(additionalInfo);
            }
        }
    }

}
