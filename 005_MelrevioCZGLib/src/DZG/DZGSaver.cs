/*
 * Writes a configuration to a DZG file. Save picks the algorithm that matches the configuration's
 * DzgVersion, creates the file and stamps it with that version. The chosen algorithm then writes
 * all records. The using block disposes the file even when saving throws.
 */
using System;
using Melrevio.CZGLib.CZG;
using System.IO;
using Melrevio.CZGLib.CZG.Protects;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.DZG
{
    internal static class DZGSaver
    {
        public static void Save(CZGConfig czgConfig, string dzgFileName, CZGVersion appVersion, string userLogin)
        {
            CZGVersion dzgVersion = czgConfig.DzgVersion;

            DZGSaveAlgorithm saveAlgorithm = null;

            // Versions are compared with literal strings. Any version not listed throws
            // ArgumentException before the file is opened, so no existing file is touched.
            if (dzgVersion == "3.1.0.0")
            {
                saveAlgorithm = new DZGSaveAlgorithm_3100();
            }
            else if (dzgVersion == "3.2.0.0")
            {
                saveAlgorithm = new DZGSaveAlgorithm_3200();
            }
            else if (dzgVersion == "3.2.0.1")
            {
                saveAlgorithm = new DZGSaveAlgorithm_3201();
            }
            else if (dzgVersion == "3.3.0.0")
            {
                saveAlgorithm = new DZGSaveAlgorithm_3300();
            }
            else if (dzgVersion == "3.3.1.0")
            {
                saveAlgorithm = new DZGSaveAlgorithm_3310();
            }
            else
            {
                throw new ArgumentException("DZG version not supported!");
            }
            using (DZGFile dzgFile = new DZGFile(dzgFileName, FileMode.Create))
            {
                // The version is set before the algorithm writes any records.
                dzgFile.DzgVesion = dzgVersion;
                saveAlgorithm.Save(dzgFile, czgConfig, appVersion, userLogin);
            }
        }
    }
}
