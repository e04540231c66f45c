/*
 * Writes the masks of one registrator group once for each interface. Each interface gets its own
 * component, named componentName followed by the interface's Index + 1, and the block id is the
 * group's Index + 1. Element 0 holds Mask32Count, followed by enable and registration mask pairs
 * at elements 1, 2, 3, and so on, which is the numbering the load algorithm reads. Each component
 * is then tagged with the "RegistratorMasks" type.
 */
using System;
using System.Globalization;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Registrator
{
    class CzgRegistratorSaveAlgorithm_4_1_0_0 : CZGRegistratorSaveAlgorithm
    {
        protected override void SaveRegistratorGroup(IETALWriter etalSaver, string componentName, CZGInterfaceList interfaceList, CZGRegistratorGroup regGroup)
        {
            var conditionalBlockId = (regGroup.Index + 1).ToString(CultureInfo.InvariantCulture);

            foreach (CZGInterface zgInterface in interfaceList)
            {
                // Example: componentName "Reg" and interface Index 0 give the component name
                // "Reg1". For a group with Index 2, the data is written under block "3".
                var fullInterfaceName = string.Format(CultureInfo.InvariantCulture, "{0}{1}", componentName, zgInterface.Index + 1);
                etalSaver.WriteElementParameter(fullInterfaceName, conditionalBlockId, 0, regGroup.Mask32Count);
                var elementIndex = 1;
                for (int iMask = 0; iMask < regGroup.Mask32Count; iMask++)
                {
                    // "0x{0:X8}" pads to eight uppercase hex digits, so a mask of 255 is written
                    // as "0x000000FF".
                    etalSaver.WriteElementParameter(fullInterfaceName, conditionalBlockId, elementIndex++,
                        string.Format(CultureInfo.InvariantCulture, "0x{0:X8}", regGroup.GetRegistrationEnableMask32(iMask, zgInterface)));

                    etalSaver.WriteElementParameter(fullInterfaceName, conditionalBlockId, elementIndex++,
                        string.Format(CultureInfo.InvariantCulture, "0x{0:X8}", regGroup.GetRegistrationMask32(iMask, zgInterface)));
                }

                // The type is set after the elements are written, once for each interface
                // component.
                etalSaver.SetComponentType(fullInterfaceName, "RegistratorMasks");
            }
        }
    }
}
