/*
 * Holds the user interface settings as one shared instance, Instance, which Load fills and Save
 * writes back. The stored members (theme, expanded menu items, panel pinning, scale and display
 * method) go to settings.xml in the application data folder. Language, statistics consent and the
 * viewer path are not kept in that object; each get reads them from the current user's registry
 * and each set writes there at once. UI bindings follow changes through the property-change
 * notifications raised by SetScale, MainScale and DisplayMethod.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media;
using System.Xml.Serialization;
using Arm4.Model;
using Cfg.IO;
using Cfg.Properties;
using Microsoft.Win32;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Класс содержит настройки пользовательского интерфейса + настройки, которые задаются пользователем, например при первом запуске программы
    /// </summary>
    public class BaseUserSettings : ViewModelBase
    {
        /// <summary>
        /// Возможные языки, на которые может быть переведено приложение ("ru", "en"...)
        /// </summary>
        [XmlIgnore]public string[] Langs => new[] { "ru", "en" };

        /// <summary>
        /// Текущий язык
        /// </summary>
        [XmlIgnore]
        public string Language
        {
            get
            {
                // The registry value is accepted only if it appears in Langs; an unknown value
                // such as "de" falls back to the first entry, "ru", as does a missing key.
                string result = GetRegistryValue("Language", Langs.First());
                return Langs.Contains(result) ? result : Langs.First();
            }
            set
            {
                SetRegistryValue("Language", value);
            }
        }

        /// <summary>
        /// Установленное значение трасштаба, указывает размер, с которым отображаются данные в различных таблицах.
        /// </summary>
        private double _mainScale;

        /// <summary>
        /// Отправлять ли статистику по использованию приложения
        /// </summary>
        [XmlIgnore]
        public bool IsSubmitStatistics
        {
            // Only the exact string "1" counts as true; a missing value reads as "0", so the
            // default is not to submit.
            get { return GetRegistryValue("SubmitStatistics", "0") == "1"; }
            set { SetRegistryValue("SubmitStatistics", value ? "1" : "0"); }
        }

        /// <summary>
        /// Путь к программе просмотра осциллограмм
        /// </summary>
        [XmlIgnore]
        public string OscViewer
        {
            get { return GetRegistryValue("OscViewerPath", string.Empty); }
            set { SetRegistryValue("OscViewerPath", value); }
        }

        /// <summary>
        /// Программа просмотра осциллограмм по умолчанию
        /// </summary>
        [XmlIgnore]
        public const string DefaultOscViewer = "RecViewer.exe";

        /// <summary>
        /// This is an ordinal, case-sensitive substring test, so a path ending in RecViewer.exe
        /// matches and one ending in recviewer.exe does not.
        /// </summary>
        public bool IsRecViewer2OscViewer => OscViewer.IndexOf(DefaultOscViewer, System.StringComparison.Ordinal) != -1;

        /// <summary>
        /// Редактор осциллограм WaveViewer 
        /// </summary>
        [XmlIgnore]
        public const string WavesOscViewer = "Waves.exe";
        /// <summary>
        /// Instance is null until Load has run, and code that binds to it, such as
        /// TemplateFactory.AttachScaleControl, needs it set first.
        /// </summary>
        [XmlIgnore]
        public static BaseUserSettings Instance { get; set; }

        [XmlIgnore]
        public string[] SignalNamesSource => new[] { Resources.Default, Resources.SignalNameDisplay_SourceDispatcher };

        /// <summary>
        /// These defaults are what Load falls back to when reading the file fails.
        /// </summary>
        public BaseUserSettings()
        {
            MainScale = 1;
            Theme = "Office2013";
            ExpandedMenuItems = new List<string>();
            EventLogPanelPinned = true;
            ExtendedFileFuncs = true;
        }

        public string Theme { get; set; }

        public bool ExtendedFileFuncs { get; set; }
        public List<string> ExpandedMenuItems { get; set; }

        /// <summary>
        /// Закреплена ли панель таймлайна
        /// </summary>
        public bool EventLogPanelPinned { get; set; }

        /// <summary>
        /// Load and Save both use this path, so they always read and write the same file.
        /// </summary>
        protected static string GetFileName()
        {
            return Path.Combine(Utility.GetAppDataPath(), "settings.xml");
        }

        public bool IsWavesOscViewer => OscViewer.IndexOf(WavesOscViewer, System.StringComparison.Ordinal) != -1;

        // Настройки по размеру
        public void SetScale(double newScale)
        {
            MainScale = newScale;
            OnPropertyChanged("MainScale");
        }
        /// <summary>
        /// Setting MainScale directly notifies only ScaleTransForm. SetScale also raises MainScale,
        /// which the bindings made by TemplateFactory.AttachScaleControl listen to.
        /// </summary>
        public double MainScale
        {
            get { return _mainScale; }
            set
            {
                _mainScale = value;
                OnPropertyChanged("ScaleTransForm");
            }
        }
        private int _displayMethod = 0;
        public int DisplayMethod
        {
            get { return _displayMethod; }
            set
            {
                _displayMethod = value;
                // The raised name is the property name, so bindings to DisplayMethod get notice.
                OnPropertyChanged("DisplayMethod");
            }
        }

        [XmlIgnore]
        public ScaleTransform ScaleTransForm
        {
            // Each get builds a new transform with the same factor on both axes; for example, 1.25
            // enlarges width and height by 25%.
            get { return new ScaleTransform(MainScale, MainScale); }
        }

        // Функции для работы с настройками в реестре Windows
        public static string GetRegistryValue(string name, string defaultValue)
        {
            // Values live under HKCU\Software\<AppName>. If either key is missing, the default
            // comes back, and a stored value is turned to text with ToString.
            var software = Registry.CurrentUser.OpenSubKey("Software");
            if (software != null)
            {
                var name1 = software.OpenSubKey(Utility.AppName);
                return name1 != null ? name1.GetValue(name, defaultValue).ToString() : defaultValue;
            }
            return defaultValue;
        }

        protected static void SetRegistryValue(string name, string value)
        {
            // The Software key is opened writable so CreateSubKey can create the application key
            // or open it if it already exists.
            var software = Registry.CurrentUser.OpenSubKey("Software", true);
            if (software != null)
            {
                var name1 = software.CreateSubKey(Utility.AppName);
                if (name1 != null)
                {
                    name1.SetValue(name, value);
                    name1.Close();
                }
                software.Close();
            }
        }

        public static void Load()
        {
            try
            {
                // Any failure, such as a missing or unreadable file, leaves Instance holding a
                // fresh object with the constructor defaults.
                Instance = (BaseUserSettings)Serializer.Load(typeof(BaseUserSettings), GetFileName());
            }
            catch (System.Exception)
            {
                Instance = new BaseUserSettings();
            }
        }

        public static void Save()
        {
            try
            {
                // The folder is created first so a first save on a new machine can write the file;
                // any exception during saving is swallowed.
                if (!Directory.Exists(Path.GetDirectoryName(GetFileName())))
                    Directory.CreateDirectory(Path.GetDirectoryName(GetFileName()));
                Serializer.Save(Instance, GetFileName());
            }
            catch (System.Exception)
            {
                // ignored
            }
        }
    }
}
