/*
 * Reads a component's version section from an IETALReader into a CZGVersionsList. The main "Ver"
 * value decides which other parameters are read. Files with major version 4 or higher carry
 * per-part versions, gated by further version thresholds, while older files get only the main
 * version plus a fixed DZG version. LoadComponentData rejects a null list and hands off to the
 * overridable LoadVersionList.
 */
using System;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Version
{
    class CZGVersionsLoadAlgorithm : CzgComponentLoadAlgorithmBase<CZGVersionsList, CzgConfigBase>
    {
        protected override void LoadComponentData(IETALReader czgLoader, string componentName, CZGVersionsList component)
        {
            if (component == null) throw new ArgumentNullException("czgComponent");
            LoadVersionList(czgLoader, componentName, component);
        }

        protected virtual void LoadVersionList(IETALReader czgLoader, string componentName, CZGVersionsList versionList)
        {
            var czgVersion = (CZGVersion)czgLoader.ReadElementParameterAsString(componentName, "Ver", 0, "0.0.0.0");
            // ReSharper disable LocalizableElement
            versionList[CZGVersionType.CZG] = czgVersion;
            if (czgVersion.Major >= 4)
            {
                versionList[CZGVersionType.LZG] = (CZGVersion)czgLoader.ReadElementParameterAsString(componentName, "VerLzg",    0, "0.0.0.0");
                if (czgVersion >= (CZGVersion)"4.0.4.0")
                {
                    // The LZG build number sits at index 1 of the same "VerLzg" parameter and
                    // defaults to 0.
                    versionList.LzgBuildNumber = czgLoader.ReadElementParameterAsInt(componentName, "VerLzg",    1, 0);
                }                
                versionList[CZGVersionType.Oscill] = (CZGVersion)czgLoader.ReadElementParameterAsString(componentName, "VerOscill",    0, "0.0.0.0");
                versionList[CZGVersionType.Reg] = (CZGVersion)czgLoader.ReadElementParameterAsString(componentName, "VerReg",    0, "0.0.0.0");
                versionList[CZGVersionType.DSP] = (CZGVersion)czgLoader.ReadElementParameterAsString(componentName, "VerDSP",    0, "0.0.0.0");
                versionList[CZGVersionType.ADV] = (CZGVersion)czgLoader.ReadElementParameterAsString(componentName, "VerADV",    0, "0.0.0.0");
                if (czgVersion <= (CZGVersion)"4.0.2.0")
                {
                    versionList[CZGVersionType.DZG] = (CZGVersion)czgLoader.ReadElementParameterAsString(componentName, "VerDzg",    0, "0.0.0.0");
                }
                else if (czgVersion >= (CZGVersion)"4.0.3.0")
                {
                    versionList[CZGVersionType.SwReg] = (CZGVersion)czgLoader.ReadElementParameterAsString(componentName, "VerSwReg",    0, "0.0.0.0");
                } 
            }
            else
            {
                versionList[CZGVersionType.DZG] = (CZGVersion)"3.1.0.0";
            }
            // ReSharper restore LocalizableElement
        }
    }
}
