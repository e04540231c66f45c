/*
 * Reads the masks of one registrator group from the ETAL reader, using the group's Index + 1 as
 * the block id. Elements are read in pairs starting at 1: for mask word i, element 2i+1 is the
 * enable mask and 2i+2 is the registration mask. Each value is a hex string that defaults to
 * "0x00000000". For example, Mask32Count 3 reads elements 1 to 6. Element 0 is not read.
 */
using System;
using System.Globalization;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Registrator
{
    class CzgRegistratorLoadAlgorithm_4_1_0_0 : CZGRegistratorLoadAlgorithm
    {
        protected override void LoadRegistratorGroup(IETALReader czgLoader, string componentName, CZG.CZGInterface interf, CZGRegistratorGroup regGroup)
        {
            var conditionalBlockId = (regGroup.Index + 1).ToString(CultureInfo.InvariantCulture);
            var elementIndex = 1;
            for (int i = 0; i < regGroup.Mask32Count; i++)
            {
                var strSetMask = czgLoader.ReadElementParameterAsString(componentName, conditionalBlockId, elementIndex++, "0x00000000");
                // Base-16 conversion accepts the "0x" prefix and throws FormatException on text
                // that is not hex.
                var setMask = Convert.ToUInt32(strSetMask, 16);
                regGroup.SetRegistrationEnableMask32(i, interf, setMask);

                var strResetMask = czgLoader.ReadElementParameterAsString(componentName, conditionalBlockId, elementIndex++, "0x00000000");
                var resetMask = Convert.ToUInt32(strResetMask, 16);
                regGroup.SetRegistrationMask32(i, interf, resetMask);
            }
            regGroup.RefreshNames();
        }
    }
}
