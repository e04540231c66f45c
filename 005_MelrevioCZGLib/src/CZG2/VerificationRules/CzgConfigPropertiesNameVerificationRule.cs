using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
  class CzgConfigPropertiesNameVerificationRule : CzgConfigVerificationRule
  {
    public override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
    {
      var czgConfig2 = czgConfig as CzgConfig2;
      if (czgConfig2 == null)
        return;

      if (czgConfig2.CzgVersion < (CZGVersion)"4.5.0.7")
        return;

      // Both base names fall back to empty, so a missing path counts as not set in the loop below
      // and is never compared.
      var czgSaveFileName = Path.GetFileNameWithoutExtension(czgConfig2.SaveAsFileNamePath) ?? string.Empty;
      var czgFileName = Path.GetFileNameWithoutExtension(czgConfig2.CzgFileName) ?? string.Empty;

      if (Regex.IsMatch(czgFileName, Features.PatternFileName))
        return;

      var czgVer = czgConfig2.CzgVersion;

      var names = new List<string>();

      // A null project file name becomes empty after stripping, so it mismatches any non-empty
      // config name and triggers the warning.
      var logicFileName = (czgConfig2.Project.LogicFileName ?? string.Empty).Replace(Features.XmlFileExtension, string.Empty);
      var flexLogicFileName = (czgConfig2.Project.FlexLogicFileName ?? string.Empty).Replace("_flex.xml", string.Empty);
      var iec61850ModelFileName = (czgConfig2.Project.Iec61850ModelFileName ?? string.Empty).Replace(Features._61850_Xml, string.Empty);
      var logicSchemeFileName = czgConfig2.Project.LogicSchemeFileName.Replace("_scheme.xml", string.Empty);
      var electricityMeteringFileName = (czgConfig2.Project.ElectricityMeteringFileName ?? string.Empty).Replace(Features.ElectricityMeteringXmlFile, string.Empty);

      names.Add(logicFileName);
      names.Add(iec61850ModelFileName);
      if(czgConfig2.UseFlexLogic)
        names.Add(flexLogicFileName);
      if (czgVer >= (CZGVersion)"4.5.0.8")
        names.Add(logicSchemeFileName);
      if (czgVer >= (CZGVersion)"4.5.1.2")
        names.Add(electricityMeteringFileName);

      foreach (var name in names)
      {
        // The first mismatch against either name adds the single warning and ends verification, so
        // later names are not examined.
        if (!string.IsNullOrEmpty(czgSaveFileName) && name != czgSaveFileName)
        {
          verificationResult.AddWarningMessage(Resources.ProblemNameFiles);
          return;
        }

        //when file not saved yet SaveAsFileNamePath is empty, so CzgFileName is used
        if (!string.IsNullOrEmpty(czgFileName) && name != czgFileName)
        {
          verificationResult.AddWarningMessage(Resources.ProblemNameFiles);
          return;
        }
      }
    }

    private static DelegateCzgConfigVerificationErrorResolver GetProblemResolver()
    {
      return new DelegateCzgConfigVerificationErrorResolver((CzgConfig2 conf) =>
      {
        var config = conf;
        var czgSaveFileName = Path.GetFileNameWithoutExtension(config.SaveAsFileNamePath) ?? string.Empty;
        var name = Path.GetFileNameWithoutExtension(string.IsNullOrEmpty(czgSaveFileName) ? config.CzgFileName : czgSaveFileName);

        config.Project.LogicFileName = name + Features.XmlFileExtension;
        config.Project.LogicSchemeFileName = name + "_scheme.xml";
        if(config.UseFlexLogic)
          config.Project.FlexLogicFileName = name + "_flex.xml";
        config.Project.Iec61850ModelFileName = name + Features._61850_Xml;
        config.Project.ElectricityMeteringFileName = name + Features.ElectricityMeteringXmlFile;
      }, Resources.ResolveLogicFileSchema);
    }
  }
}
