/*
 * Opens a DZG file, picks the load algorithm that matches the version stored in the file, and runs
 * it against the given config. A version not listed makes it throw CzgException before any record
 * is loaded.
 */
using System.IO;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.DZG
{
    // Класс загружает настроечную базу из DZG файла
    public static class DZGLoader
    {
        public static void Load(string dzgFileName, CZGConfig czgConfig)
        {
            // The using block closes the file even when the load algorithm throws partway through.
            using (DZGFile dzgFile = new DZGFile(dzgFileName, FileMode.Open))
            {
                DZGLoadAlgorithm loadAlgorithm = null;
                if (dzgFile.DzgVesion == (CZGVersion)"3.1.0.0")
                {
                    loadAlgorithm = new DZGLoadAlgorithm_3100();
                }
                else if (dzgFile.DzgVesion == (CZGVersion)"3.2.0.0")
                {
                    loadAlgorithm = new DZGLoadAlgorithm_3200();
                }
                else if (dzgFile.DzgVesion == (CZGVersion)"3.2.0.1")
                {
                    loadAlgorithm = new DZGLoadAlgorithm_3201();
                }
                else if (dzgFile.DzgVesion == (CZGVersion)"3.3.0.0")
                {
                    loadAlgorithm = new DZGLoadAlgorithm_3300();
                }
                else if (dzgFile.DzgVesion == (CZGVersion)"3.3.1.0")
                {
                    loadAlgorithm = new DZGLoadAlgorithm_3310();
                }
                else
                {
                    throw new CzgException(Resources.DZGLoader_Load_Версия_файла_DZG_не_поддерживается__);
                }

                // The algorithm fills czgConfig in place; the method returns nothing.
                loadAlgorithm.Load(dzgFile, czgConfig);
            }
        }
    }
}
