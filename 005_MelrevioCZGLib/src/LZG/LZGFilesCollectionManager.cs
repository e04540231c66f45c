using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using System.IO;

namespace Melrevio.CZGLib.LZG
{
    /// <summary>
    /// Менеджер файлов библиотек lzg-файлов.
    /// </summary>
    public class LZGFilesCollectionManager
    {
        private readonly string _lzgCollectionDirectoryPath;

        /// <summary>
        /// Создает экземпляр класса с указанными параметрами.
        /// </summary>
        /// <param name="lzgCollectionDirectoryPath">Путь к расположению lzg-файлов.</param>
        public LZGFilesCollectionManager(string lzgCollectionDirectoryPath)
        {
            // The directory is checked only here; later lookups assume it still exists.
            if (lzgCollectionDirectoryPath == null)
                throw new ArgumentNullException("lzgCollectionDirectoryPath");
            if (!Directory.Exists(lzgCollectionDirectoryPath))
                throw new DirectoryNotFoundException();
            _lzgCollectionDirectoryPath = lzgCollectionDirectoryPath;
        }

        /// <summary>
        /// Получает точный путь к lzg файлу по указанным параметрам.
        /// </summary>
        /// <param name="lzgVersion">Версия библиотеки.</param>
        /// <param name="configLang">Целевой язык конфигурации.</param>
        /// <returns>Полный путь к lzg-файлу или null, если файл не найден.</returns>
        public string GetLzgFilePath(CZGVersion lzgVersion, CzgConfigLanguage configLang)
        {
            // Chooses the config-type folder from the version thresholds, then looks for the file
            // in it.
            CzgConfigType configType = GetLzgConfigType(lzgVersion);
            return GetLzgFilePath(configType, lzgVersion, configLang);
        }

        /// <summary>
        /// Получает точный путь к lzg-файлу с указанной версией <paramref name="advVersion"/>, который содержит наибольшую версию.
        /// </summary>
        /// <param name="advVersion">Версия adv-файла.</param>
        /// <param name="configLang">Целевой язык конфигурации.</param>
        /// <returns>Путь к lzg-файлу или null, если подходящих lzg-файлов не найдено.</returns>
        public string GetLatestLzgFilePathByAdv(CZGVersion advVersion, CzgConfigLanguage configLang)
        {
            // Looks for the general library first. With no language requested that result is
            // returned as is.
            string lzgFilePath = GetLatestLzgFilePathByAdv(advVersion, Features.LzgFileName);
            if (configLang == CzgConfigLanguage.None)
                return lzgFilePath;

            string localLzgFilePath = GetLatestLzgFilePathByAdv(advVersion, GetLocalizedLzgFileName(configLang));
            // The localized file wins when no general file was found or when its library version
            // is not lower. On equal versions the localized file is chosen.
            if (localLzgFilePath != null && (lzgFilePath == null || LZGConfig.GetLzgFileVersion(localLzgFilePath) >= LZGConfig.GetLzgFileVersion(lzgFilePath)))
            {
                lzgFilePath = localLzgFilePath;
            }
            return lzgFilePath;
        }

        /// <summary>
        /// Находит текущие lzg-файлы (из каталогов с названиями конфигов) и выбирает суммарно последний.
        /// </summary>
        /// <param name="configType">Целевой тип конфигурации.</param>
        /// <param name="configLang">Целевой язык конфигурации.</param>
        /// <returns>Последний файл lzg или null, если подходящие файлы не найдены.</returns>
        public string GetCurrentLzgFilePath(CzgConfigType configType, CzgConfigLanguage configLang)
        {
            string configTypeDirectoryPath = GetConfigTypeDir(configType);
            string foundLzgPath = FindNearestByLanguageLzgFile(configTypeDirectoryPath, configLang);
            // Turns an empty result into null.
            return !string.IsNullOrEmpty(foundLzgPath) ? foundLzgPath : null;
        }

        /// <summary>
        /// Получает тип конфигурации, соответствующий указанной версии lzg-файла.
        /// </summary>
        public static CzgConfigType GetLzgConfigType(CZGVersion lzgVersion)
        {
            if (lzgVersion >= "5.0.0.0")
                return CzgConfigType.v08_M300_Platform;
            if (lzgVersion >= "4.0.3.0")
                return CzgConfigType.v07_Cf_Target_FreqIndependent;
            if (lzgVersion >= "4.0.0.0")
                return CzgConfigType.v06_Cf_Target_FreqIndependent;
            if (lzgVersion >= "3.8.3.0")
                return CzgConfigType.v05_Cf_Target_FreqIndependent;
            if (lzgVersion >= "3.8.2.0")
                return CzgConfigType.v04_Cf_Target_FreqIndependent;
            if (lzgVersion >= "3.8.0.2")
                return CzgConfigType.v03_Cf_Target_FreqIndependent;
            if (lzgVersion >= "3.7.0.0")
                return CzgConfigType.v02_Cf_Target_Old_50Hz;
            return CzgConfigType.v01_Cf_mb_DOS;
        }

        /// <summary>
        /// Получает точный путь к lzg-файлу с указанной версией <paramref name="advVersion"/>, который содержит наибольшую версию.
        /// </summary>
        /// <param name="advVersion">Версия adv-файла.</param>
        /// <param name="lzgFileNamePattern">Шаблон имени библиотеки.</param>
        /// <returns>Путь к lzg-файлу или null, если подходящих lzg-файлов не найдено.</returns>
        private string GetLatestLzgFilePathByAdv(CZGVersion advVersion, string lzgFileNamePattern)
        {
            // Opens and scans every matching file in all subfolders, so the cost grows with the
            // size of the collection. A file whose version text cannot be read throws and stops
            // the search.
            var lzgDir = new DirectoryInfo(_lzgCollectionDirectoryPath);
            var latestLzg =
                    lzgDir.GetFiles(lzgFileNamePattern, SearchOption.AllDirectories)
                          .Select(lzgFile =>
                                      {
                                          var lzgFileVersions = LZGConfig.ExtractVersionsFromLzgFile(lzgFile.FullName);
                                          return new { lzgVersion = lzgFileVersions.LzgVersion, advVersion = lzgFileVersions.AdvVersion, LzgFilePath = lzgFile.FullName };
                                      })
                          .Where(item => item.advVersion == advVersion)
                          .OrderByDescending(item => item.lzgVersion)
                          .Select(item => item.LzgFilePath)
                          .FirstOrDefault();
            return latestLzg;
        }

        private string GetConfigTypeDir(CzgConfigType configType)
        {
            return Path.Combine(_lzgCollectionDirectoryPath, CzgConfigTypeManager.GetCZGConfigTypeTitle(configType));
        }

        /// <summary>
        /// Any language other than Russian, English or Spanish gives an empty suffix, which
        /// produces "shlib.lzg".
        /// </summary>
        private static string GetLocalizedLzgFileName(CzgConfigLanguage configLang)
        {
            string langSuffix = string.Empty;
            switch (configLang)
            {
                case CzgConfigLanguage.Russian:
                    langSuffix = "_r";
                    break;
                case CzgConfigLanguage.English:
                    langSuffix = "_e";
                    break;
                case CzgConfigLanguage.Spanish:
                    langSuffix = "_s";
                    break;
            }

            return String.Format("{0}{1}.{2}", "shlib", langSuffix, "lzg");
        }

        private static string FindNearestByLanguageLzgFile(string searchDirectory, CzgConfigLanguage configLang)
        {
            string langSuffix = string.Empty;
            switch (configLang)
            {
                case CzgConfigLanguage.Russian:
                    langSuffix = "_r";
                    break;
                case CzgConfigLanguage.English:
                    langSuffix = "_e";
                    break;
                case CzgConfigLanguage.Spanish:
                    langSuffix = "_s";
                    break;
            }
            // Tries the language-specific name first and then Features.LzgFileName. Same suffix
            // rules as GetLocalizedLzgFileName.
            string foundLzgPath = Path.Combine(searchDirectory, String.Format("{0}{1}.{2}", "shlib", langSuffix, "lzg"));
            if (File.Exists(foundLzgPath))
            {
                return foundLzgPath;
            }
            else
            {
                foundLzgPath = Path.Combine(searchDirectory, Features.LzgFileName);
                if (File.Exists(foundLzgPath))
                {
                    return foundLzgPath;
                }
            }
            return null;
        }

        private string GetLzgFilePath(CzgConfigType configType, CZGVersion lzgVersion, CzgConfigLanguage configLang)
        {
            string lzgPath = GetCurrentLzgFilePath(configType, configLang);
            if (!string.IsNullOrEmpty(lzgPath) && LZGConfig.GetLzgFileVersion(lzgPath) == lzgVersion)
            {
                return lzgPath;
            }

            var searchDirectory = Path.Combine(GetConfigTypeDir(configType), lzgVersion.ToString()) + Path.DirectorySeparatorChar;
            lzgPath = FindNearestByLanguageLzgFile(searchDirectory, configLang);
            return !string.IsNullOrEmpty(lzgPath) ? lzgPath : null;
        }
    }
}
