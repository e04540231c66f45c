/*
 * Saves the registrator as separate ETAL components. First come the journal count, the journal
 * names and the enable flags under RegistratorParameters.ComponentName. Then each group's dword
 * count is written, followed by its RegMaskAllow and RegMaskDisplay tables and one mask table per
 * journal named RegMaskSignals1, RegMaskSignals2 and so on. Nothing is written when the
 * registrator's owner is not a CzgConfig2.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Registrator
{
  internal class CzgRegistratorSaveAlgorithm_4_5_1_1 : CzgRegistratorSaveAlgorithm_4_5_0_9
  {
    // Методы
    protected override void SaveComponentData(IETALSectionWriter componentWriter, CZGRegistrator czgComponent)
    {
      this.SaveRegMaskComponentData(componentWriter, (czgComponent.Owner as CzgConfig2));
    }

    protected virtual void SaveRegMaskComponentData(IETALSectionWriter componentWriter, CzgConfig2 component)
    {
      // The as-cast in SaveComponentData yields null for other owner types, and this return writes
      // nothing for them.
      if (component == null) return;

      CzgRegistratorParameters registratorParameters = component.RegistratorParameters;

      IETALWriter documentWriter = componentWriter.DocumentWriter;

      CZGInterfaceList czgInterfaceList = component.Registrator.Owner.GetComponent<CZGInterfaceList>();
      int idx = 0;

      string componentName = registratorParameters.ComponentName;
      documentWriter.NewComponentPart(componentName, "JournalsCount");
      documentWriter.WriteElementParameter(componentName, "JournalsCount", 0, registratorParameters.CountJournal);
      documentWriter.NewComponentPart(componentName, "JournalsNames");

      foreach (CzgRegistratorParametersItem journalParametr in registratorParameters.JournalItems)
      {
        // JournalsNames stores the Ru text, while the full named parameter also goes to the
        // resource writer under the same index.
        documentWriter.WriteElementParameter(componentName, "JournalsNames", idx, journalParametr.JournamName_Param.Ru);
        documentWriter.WriteElementParameter(componentName, "EnabledJournals", idx, journalParametr.EnabledJournal ? 1 : 0);
        documentWriter.WriteElementNamedParameterToResource(componentName, idx, 0, journalParametr.JournamName_Param);
        idx++;
      }
      // idx is reused: from here it numbers groups in enumeration order for MaskDwordCount.
      idx = 0;
      documentWriter.NewComponentPart(registratorParameters.ComponentName, "MaskDwordCount");


      var registrator = component.Registrator;
      foreach (var regGroup in registrator)
      {
        documentWriter.WriteElementParameter(registratorParameters.ComponentName, "MaskDwordCount", idx++, regGroup.Mask32Count);
        // For GooseInRaw, the masks are read from the GooseIn group, but the word count and key
        // still come from GooseInRaw. If no GooseIn group exists, GooseInRaw's own masks are used.
        SaveRegistratorGroup(documentWriter, "RegMaskSignals", czgInterfaceList, regGroup.Name.Equals("GooseInRaw") ? (registrator.FirstOrDefault(x => x.Name.Equals("GooseIn")) ?? regGroup) : regGroup, regGroup.Mask32Count, regGroup.Index);
      }
    }


    protected virtual void SaveRegistratorGroup(IETALWriter etalSaver, string componentName, CZGInterfaceList interfaceList, CZGRegistratorGroup regGroup, int mask32Count, int regGroupKey)
    {
      // Compared by key because regGroup may be the GooseIn group standing in for GooseInRaw; when
      // it is, display masks are written as 0.
      var isGooseInRaw = regGroup.Owner.ElementList.FirstOrDefault(x => x.Name.Equals("GooseInRaw"))?.Index == regGroupKey;
      const string regMaskAllow = "RegMaskAllow";
      const string regMaskDisplay = "RegMaskDisplay";
      for (int dw = 0; dw < mask32Count; dw++)
      {
        uint enableMask32 = 0;
        uint displayMask32 = 0;

        foreach (var inter in interfaceList.EnabledInterfaces)
        {
          enableMask32 |= regGroup.GetRegistrationEnableMask32(dw, inter);
          displayMask32 |= regGroup.GetDisplayMask32(dw, inter);
        }

        // Rows are keyed by dword number from 1, and columns by group key: dword 0 of group 3
        // lands in row 1, column 3.
        etalSaver.WriteElementParameter(regMaskAllow, dw + 1, regGroupKey,
          string.Format(CultureInfo.InvariantCulture, @"0x{0:X8}", enableMask32));
        etalSaver.WriteElementParameter(regMaskDisplay, dw + 1, regGroupKey, 
          string.Format(CultureInfo.InvariantCulture, @"0x{0:X8}", isGooseInRaw ? 0 : displayMask32));
      }

      // Journal count comes from the CzgConfig2 two owners up; the cast throws if that owner is
      // another type.
      for (int j = 0; j < ((CzgConfig2)regGroup.Owner.Owner).RegistratorParameters.CountJournal; j++)
      {
        // Journal 0 is written to "RegMaskSignals1" when componentName is "RegMaskSignals", and
        // every journal component gets that name as its type.
        string componentNameJournal = $"{componentName}{j + 1}";
        etalSaver.SetComponentType(componentNameJournal, componentName);
        etalSaver.SetElementKeyAlignment(componentNameJournal, ETALParameterAlignment.Left);
        for (int dw = 0; dw < mask32Count; dw++)
        {         
          etalSaver.WriteElementParameter(componentNameJournal, dw + 1, 
            regGroupKey, string.Format(CultureInfo.InvariantCulture, @"0x{0:X8}", regGroup.GetJournalMask32(dw, j)));
        }
      }
    }
  }
}
