/*
 * Describes one configuration file in the library: its path, its adv version, and whether it lies
 * in the standard folder or the user folder. Setting FilePath also refreshes Name.
 * CopyToUserFolder copies the file into the user folder, grouped by adv version, and then points
 * the item at the copy.
 */
using System;
using System.IO;

using Melrevio.CZGGenerator.Properties;
using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CZGGenerator
{
    public class ConfigLibraryItem
    {
        private string _filePath;

        public CZGVersion AdvVersion { get; set; }

        public string FilePath
        {
            get { return _filePath; }
            set
            {
                _filePath = value;
                // Every assignment to FilePath, including the one in CopyToUserFolder, keeps Name
                // in step with the path.
                Name = Path.GetFileName(value);
            }
        }

        /// <summary>
        /// Это стандартное ядро программы? Если true то оно лежит в папке <see cref="ConfigsLibrary.StandardFolderPath"/>
        /// </summary>
        public bool IsStandard { get; private set; }

        /// <summary>
        /// Это пользовательский конфиг, лежит в папке <see cref="ConfigsLibrary.UserFolderPath"/>
        /// </summary>
        public bool IsUserFolder { get; private set; }
        /// <summary>
        /// Имя файла
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Тип ядра
        /// </summary>
        public string Type
        {
            get { return IsStandard ? Resources.Standard : Resources.Custom; }
        }

        /// <summary>
        /// Версия ядра
        /// </summary>
        public string CoreVersion
        {
            get
            {
                if (!CZGVersionsRegistry.ContainAdvVersion(AdvVersion)) return string.Empty;
                var czgType = CZGVersionsRegistry.GetCzgConfigTypeByAdv(AdvVersion);
                var staticContainerVersion = (int)czgType >= 6 ? CZGVersionsRegistry.GetCoreVersionByAdv(czgType, AdvVersion) : AdvVersion;
                return staticContainerVersion != "0.0.0.0" ? staticContainerVersion.ToString() : string.Empty;
            }
        }

        #region Конструкторы

        public ConfigLibraryItem(string filePath, CZGVersion advVersion, bool isStandard=false, bool isUserFolder=false)
        {
            FilePath = filePath;
            AdvVersion = advVersion;
            IsStandard = isStandard;
            IsUserFolder = isUserFolder;
        }

        #endregion

        /// <summary>
        /// Скопировать файл по пути в папку с файлами конфигураций пользователя
        /// </summary>
        public void CopyToUserFolder()
        {
            try
            {
                if (IsUserFolder) return;

                string dataFolder = ConfigsLibrary.UserFolderPath;

                if (!Directory.Exists(dataFolder))
                    Directory.CreateDirectory(dataFolder);

                // The target is UserFolderPath\<AdvVersion>\<Name>. File.Copy does not overwrite,
                // so an existing file throws. Every failure is rethrown as
                // InvalidOperationException carrying the file name.
                var versionDir = Path.Combine(dataFolder, AdvVersion.ToString());

                if (!Directory.Exists(versionDir))
                    Directory.CreateDirectory(versionDir);
                
                var newConfigPath = Path.Combine(versionDir, Name);
                File.Copy(FilePath, newConfigPath);
                // The path and the flag change only after the copy has succeeded.
                FilePath = newConfigPath;
                IsUserFolder = true;
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException(string.Format(Resources.ErrorCopyingFileToDatabase, Name), ex);
            }
        }

        /// <summary>
        /// Compares the path by ordinal string equality, then the version and both flags. other
        /// must not be null. This is an overload and does not replace object.Equals.
        /// </summary>
        public bool Equals(ConfigLibraryItem other)
        {
            return _filePath == other._filePath &&
                   AdvVersion.Equals(other.AdvVersion) &&
                   IsStandard == other.IsStandard &&
                   IsUserFolder == other.IsUserFolder;
        }

        public ConfigLibraryItem Clone()
        {
            // MemberwiseClone makes a shallow copy of the fields.
            return (ConfigLibraryItem)MemberwiseClone();
        }
    }
}
