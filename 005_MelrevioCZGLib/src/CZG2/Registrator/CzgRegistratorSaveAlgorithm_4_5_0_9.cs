/*
 * Writes the same element layout as its base class, with Mask32Count in parameter 0 and then
 * enable, registration and display masks per dword, each OR-combined over enabled interfaces. The
 * difference is the component type, which is set to componentName instead of a fixed string.
 */
using System;
using System.Globalization;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.ETAL;

using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.Registrator
{
  internal class CzgRegistratorSaveAlgorithm_4_5_0_9 : CzgRegistratorSaveAlgorithm_4_5_0_4
  {
    //Сохраняет пользовательские маски в ETS-файл
    protected override void SaveRegistratorGroup(IETALWriter etalSaver, string componentName, CZGInterfaceList interfaceList, CZGRegistratorGroup regGroup)
    {
      // 1-based key, so group index 2 is written under "3".
      string regGroupKey = (regGroup.Index + 1).ToString(CultureInfo.InvariantCulture);
      string regGroupName = string.Format(CultureInfo.InvariantCulture, "{0}{1}", componentName, 1);

      etalSaver.WriteElementParameter(regGroupName, regGroupKey, 0, regGroup.Mask32Count);

      // Slot counter shared by all three masks of every dword: dword 0 uses slots 1 to 3, and
      // dword 1 uses slots 4 to 6.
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

        etalSaver.WriteElementParameter(regGroupName, regGroupKey, i++, string.Format(CultureInfo.InvariantCulture, @"0x{0:X8}", enableMask32));
        etalSaver.WriteElementParameter(regGroupName, regGroupKey, i++, string.Format(CultureInfo.InvariantCulture, @"0x{0:X8}", registrationMask32));
        etalSaver.WriteElementParameter(regGroupName, regGroupKey, i++, string.Format(CultureInfo.InvariantCulture, @"0x{0:X8}", displayMask32));
      }
      // The type takes the caller's componentName, so elements saved under different component
      // names get different types.
      etalSaver.SetComponentType(regGroupName, componentName);
    }
  }
}
