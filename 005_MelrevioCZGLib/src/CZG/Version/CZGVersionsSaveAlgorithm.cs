/*
 * Writes a CZGVersionsList into a component section through the section's IETALWriter, as the
 * counterpart to the load algorithm. SaveComponentData sets left key alignment and opens a
 * "Versions" part before any parameter is written. It then passes the writer and section name to
 * the overridable SaveVersionList. That method writes the main version and, for major 4 and up,
 * the per-part versions gated by version thresholds.
 */
using System;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Version
{
    class CZGVersionsSaveAlgorithm : CzgComponentSaveAlgorithm<CZGVersionsList>
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CZGVersionsList czgComponent)
        {
            if (czgComponent == null) throw new ArgumentNullException("czgComponent");
            var vers = czgComponent;
            IETALWriter writer = componentWriter.DocumentWriter;
            string sectionName = componentWriter.SectionName;
            writer.SetElementKeyAlignment(sectionName, ETALParameterAlignment.Left);
            writer.NewComponentPart(sectionName, "Versions");
            SaveVersionList(writer, sectionName, vers);
        }

        protected virtual void SaveVersionList(IETALWriter etalSaver, string componentName, CZGVersionsList versionList)
        {
            // Written for every list; for a major below 4 this is the only parameter saved.
            etalSaver.WriteElementParameter(versionList.ComponentName, "Ver", 0, versionList[CZGVersionType.CZG]);
            if (versionList[CZGVersionType.CZG].Major >= 4)
            {
                etalSaver.WriteElementParameter(componentName, "VerLzg",    0, versionList[CZGVersionType.LZG]);
                if (versionList[CZGVersionType.CZG] >= (CZGVersion)"4.0.4.0")
                {
                    etalSaver.WriteElementParameter(componentName, "VerLzg",    1, versionList.LzgBuildNumber);
                }
                // VerDzg is written for every major-4-or-higher version, with no upper threshold.
                etalSaver.WriteElementParameter(componentName, "VerDzg",    0, versionList[CZGVersionType.DZG]);
                etalSaver.WriteElementParameter(componentName, "VerOscill", 0, versionList[CZGVersionType.Oscill]);
                etalSaver.WriteElementParameter(componentName, "VerReg",    0, versionList[CZGVersionType.Reg]);
                if (versionList[CZGVersionType.CZG] >= (CZGVersion)"4.0.3.0")
                {
                    etalSaver.WriteElementParameter(componentName, "VerSwReg",  0, versionList[CZGVersionType.SwReg]);
                }
                etalSaver.WriteElementParameter(componentName, "VerDSP",    0, versionList[CZGVersionType.DSP]);
                etalSaver.WriteElementParameter(componentName, "VerADV",    0, versionList[CZGVersionType.ADV]);
            }
        }
    }
}
