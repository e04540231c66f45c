/*
 * Keeps one shared list of configuration files found in the program's LZG folder and in the user
 * ConfigsLibrary folder. Update rebuilds the list by scanning both folders recursively for files
 * with the archive extension. Only files whose adv version can be read are kept; the rest are
 * logged and skipped. Callers then query by version, add items (copied into the user folder
 * first), or remove items, which also deletes their files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

using Melrevio.Common;
using Melrevio.CZGGenerator.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using NLog;

namespace Melrevio.CZGGenerator
{
    /// <summary>
    /// Библиотека конфигураций
    /// </summary>
    public class ConfigsLibrary
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Макс. кол-во ПОЛЬЗОВАТЕЛЬСКИХ конфигураций
        /// </summary>
        public const int MaxUserConfigCount = 50;

        #region Свойства

        /// <summary>
        /// Конфигурации библиотеки
        /// </summary>
        public List<ConfigLibraryItem> Configs { get; set; }

        /// <summary>
        /// Путь к папке с пользовательскими конфигурациями (общая папка программы) + "\ConfigsLibrary"
        /// </summary>
        public static string UserFolderPath
        {
            // The path is rebuilt from the program's common folder on every access.
            get { return Path.Combine(Common.Common.GetCommonComplexPath(), "ConfigsLibrary"); }
        }

        /// <summary>
        /// Путь к папке со стандартными конфигурациями (текущая папка программы) + "LZG"
        /// </summary>
        public static string StandardFolderPath
        {
            get { return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "LZG"); }
        }

        #endregion

        #region Конструкторы, инициализация, статические методы

        private ConfigsLibrary()
        {
            Configs = new List<ConfigLibraryItem>();
        }

        private static ConfigsLibrary _instance;

        /// <summary>
        /// The instance is created on the first call and reused afterwards. The constructor is
        /// private, so this is the only way to obtain one.
        /// </summary>
        public static ConfigsLibrary GetInstance()
        {
            return _instance ?? (_instance = new ConfigsLibrary());
        }

        #endregion

        /// <summary>
        /// Every call clears Configs and reads both folders again, so each file is listed once.
        /// </summary>
        public void Update()
        {
            Configs.Clear();
            AddConfigsLibraryFromFolder(StandardFolderPath, true);
            AddConfigsLibraryFromFolder(UserFolderPath, false);
        }

        private void AddConfigsLibraryFromFolder(string folderPath, bool isStandard)
        {
            var dirInfo = new DirectoryInfo(folderPath);

            // A missing folder adds nothing.
            if( !dirInfo.Exists ) return;

            var files = dirInfo.GetFiles(string.Format("*{0}", Features.ArhFileExtension), SearchOption.AllDirectories).Select(f => f.FullName);

            foreach (string fileName in files)
            {
                CZGVersion version;
                if (TryParseConfigAdvVersion(fileName, out version))
                {
                    // The named argument in the else branch leaves IsStandard false and sets only
                    // IsUserFolder.
                    if (isStandard) Configs.Add(new ConfigLibraryItem(fileName, version, true));
                    else Configs.Add(new ConfigLibraryItem(fileName, version, isUserFolder: true));
                }
                else
                {
                    Log.Error(string.Format(Resources.ErrorParsingFile0, fileName));
                }
            }
        }

        public static bool TryParseConfigAdvVersion(string fileName, out CZGVersion advVersion)
        {
            // Any exception while reading the version is swallowed and reported as false, with
            // advVersion left at its default.
            advVersion = default(CZGVersion);
            try
            {
                advVersion = CzgConfigBase.GetConfigAdvVersion(fileName);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public List<ConfigLibraryItem> GetLibrariesByVersion(CZGVersion advVersion)
        {
            // Entries whose file no longer exists are left out of the result but stay in Configs.
            return Configs.Where(c => c.AdvVersion == advVersion && File.Exists(c.FilePath)).ToList();
        }

        /// <summary>
        /// Скопировать библиотеки в папку с данными пользователя и добавить в перечень библиотек
        /// </summary>
        /// <param name="newConfigs"></param>
        public void AddNewConfigsLibrary(List<ConfigLibraryItem> newConfigs)
        {
            foreach (ConfigLibraryItem config in newConfigs)
            {
                // The copy happens before the add, so FilePath already points into the user
                // folder. If a copy throws, earlier items stay added and the remaining ones are
                // not processed.
                config.CopyToUserFolder();
                Configs.Add(config);
                Log.Info(string.Format(Resources.AddedCustomConfiguration0, config.Name));
            }
        }

        public void Remove(List<ConfigLibraryItem> deleteConfigsLibrary)
        {
            foreach (var configLibraryItem in deleteConfigsLibrary)
            {
                try
                {
                    // The match uses the Equals overload on path, version and flags. The file is
                    // deleted even when no matching entry exists. The first failure stops the
                    // loop, and items before it stay removed.
                    var config = Configs.FirstOrDefault(c => c.Equals(configLibraryItem));
                    if (config != null) Configs.Remove(config);
                    if (File.Exists(configLibraryItem.FilePath)) File.Delete(configLibraryItem.FilePath);
                    Log.Info(string.Format(Resources.RemovedCustomConfiguration0, configLibraryItem.Name));
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException(string.Format(Resources.ErrorDeletingFileFromBase, configLibraryItem.Name), ex);
                }
                    
            }
        }
    }
}
