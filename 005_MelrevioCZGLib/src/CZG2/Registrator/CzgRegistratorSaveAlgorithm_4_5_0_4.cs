/*
 * Writes a registrator group's masks into one ETAL element, keyed by the group's index plus one.
 * Parameter 0 holds Mask32Count, then each dword adds three hex strings: enable, registration and
 * display. Each mask is the bitwise OR of the group's masks over all enabled interfaces.
 */
using System;
using System.Globalization;

using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.ETAL;

using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.Registrator
{
  internal class CzgRegistratorSaveAlgorithm_4_5_0_4 : CzgRegistratorSaveAlgorithm_4_5_0_2
  {
    //Сохраняет пользовательские маски в ETS-файл
    protected override void SaveRegistratorGroup(IETALWriter etalSaver, string componentName, CZGInterfaceList interfaceList, CZGRegistratorGroup regGroup)
    {
      // Keys are 1-based: the group at index 0 is written under key "1".
      string regGroupKey = (regGroup.Index + 1).ToString(CultureInfo.InvariantCulture);
      // The element name is always componentName followed by "1", whatever the group.
      string regGroupName = string.Format(CultureInfo.InvariantCulture, "{0}{1}", componentName, 1);

      etalSaver.WriteElementParameter(regGroupName, regGroupKey, 0, regGroup.Mask32Count);

      // Parameter slots run 3*dw+1 to 3*dw+3, so dword 1 fills slots 4, 5 and 6.
      int i = 1;
      for (int dw = 0; dw < regGroup.Mask32Count; dw++)
      {
        uint enableMask32 = 0;
        uint registrationMask32 = 0;
        uint displayMask32 = 0;

        foreach (var inter in interfaceList.EnabledInterfaces)
        {
          enableMask32 |= regGroup.GetRegistrationEnableMask32(dw, inter);
          registrationMask32 |= regGroup.GetRegistrationMask32(dw, inter);
          displayMask32 |= regGroup.GetDisplayMask32(dw, inter);
        }

        // Eight uppercase hex digits with a 0x prefix: 255 becomes 0x000000FF.
        etalSaver.WriteElementParameter(regGroupName, regGroupKey, i++, string.Format(CultureInfo.InvariantCulture, @"0x{0:X8}", enableMask32));
        etalSaver.WriteElementParameter(regGroupName, regGroupKey, i++, string.Format(CultureInfo.InvariantCulture, @"0x{0:X8}", registrationMask32));
        etalSaver.WriteElementParameter(regGroupName, regGroupKey, i++, string.Format(CultureInfo.InvariantCulture, @"0x{0:X8}", displayMask32));
      }
      etalSaver.SetComponentType(regGroupName, @"RegistratorMasks");
    }
  }
}
