/*
 * Builds a name-keyed table of protects whose settings describe a series of points, read once per
 * configuration version from an XML resource embedded in the assembly. The constructor loads the
 * resource and fills the table. The two lookups then split entries by their IsBaseProtect flag:
 * one returns only ordinary entries and the other only base entries. Setting indexes are 1-based
 * in the XML and stored 0-based.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CZGLib.LZG
{
  public sealed class ProtectsWithPointSettingsManager
  {
    private readonly CZGVersion _lzgVersion;
    private readonly Dictionary<string, ProtectPointSettingsDescription> _protectsWithPointSettingsDict =
      new Dictionary<string, ProtectPointSettingsDescription>();

    internal ProtectsWithPointSettingsManager(CZGVersion lzgVersion)
    {
      _lzgVersion = lzgVersion;
      var xmlDoc = new XmlDocument();
      Assembly currentAsm = Assembly.GetExecutingAssembly();
      using (var xmlStream = currentAsm.GetManifestResourceStream("Melrevio.CZGLib.LZG.ProtectsWithPointSettings.xml"))
        if (xmlStream != null) xmlDoc.Load(xmlStream);
      Load(xmlDoc);
    }

    public ProtectPointSettingsDescription GetProtectPointSettingsDescription(string lzgProtectName)
    {
      // Unlike the base-name lookup, a null name throws here instead of returning null.
      if (lzgProtectName == null) throw new ArgumentNullException("lzgProtectName");
      ProtectPointSettingsDescription result;
      _protectsWithPointSettingsDict.TryGetValue(lzgProtectName, out result);
      if (result != null && result.IsBaseProtect) result = null;
      return result;
    }

    public ProtectPointSettingsDescription GetProtectPointSettingsDescriptionByBaseProtectName(string baseProtectName)
    {
      if (baseProtectName == null) return null;
      ProtectPointSettingsDescription result;
      _protectsWithPointSettingsDict.TryGetValue(baseProtectName, out result);
      if (result != null && !result.IsBaseProtect) result = null;
      return result;
    }

    private void Load(XmlDocument xmlDoc)
    {
      XmlElement documentElement = xmlDoc.DocumentElement;
      if (documentElement == null) return;
      foreach (var versionElement in documentElement.ChildNodes.OfType<XmlElement>())
      {
        CZGVersion version = (CZGVersion) versionElement.GetAttribute("Version");
        if (version > _lzgVersion)
        {
          break;
        }
        if (_lzgVersion >= (CZGVersion) "4.0.0.0" && version < (CZGVersion) "4.0.0.0")
        {
          continue;
        }
        XmlElement protectsListElement = versionElement["ProtectsList"];
        if (protectsListElement == null)
        {
          continue;
        }
        foreach (var protectElement in protectsListElement.ChildNodes.OfType<XmlElement>())
        {
          string protectName = protectElement.GetAttribute("Name");
          // The three index attributes go through int.Parse, so a missing or non-numeric one
          // throws and fails construction. A PointsCountSettingIndex of 5 is stored as 4.
          // IsBaseProtect defaults to false and PointDimension to 2 when they are absent.
          _protectsWithPointSettingsDict[protectName] = new ProtectPointSettingsDescription
          {
            LzgVersion = version,
            PointsCountSettingIndex = int.Parse(protectElement.GetAttribute("PointsCountSettingIndex"), CultureInfo.InvariantCulture) - 1,
            FirstPointSettingIndex = int.Parse(protectElement.GetAttribute("FirstPointSettingIndex"), CultureInfo.InvariantCulture) - 1,
            LastPointSettingIndex = int.Parse(protectElement.GetAttribute("LastPointSettingIndex"), CultureInfo.InvariantCulture) - 1,
            IsBaseProtect = protectElement.Attributes["IsBaseProtect"] != null ? bool.Parse(protectElement.Attributes["IsBaseProtect"].Value) : false,
            PointDimension = protectElement.Attributes["PointDimension"] != null ?
              int.Parse(protectElement.Attributes["PointDimension"].Value, CultureInfo.InvariantCulture) :
              2
          };
        }
      }
    }
  }


  public class ProtectPointSettingsDescription
  {
    internal CZGVersion LzgVersion { get; set; }
    public int PointsCountSettingIndex { get; internal set; }
    public int FirstPointSettingIndex { get; internal set; }
    public int LastPointSettingIndex { get; internal set; }
    internal bool IsBaseProtect { get; set; }
    public int PointDimension { get; internal set; }
  }
}
