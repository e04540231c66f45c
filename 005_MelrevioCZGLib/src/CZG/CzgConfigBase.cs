/*
 * Holds a device configuration built from an LZG description plus a set of registered components,
 * and reads and writes it as a czg file or as an arh archive with an optional rsx resource entry.
 * A caller first runs Create, which attaches the LZG config, builds the components and the
 * integrity manager, or runs Load, which calls Create and then fills the components through a
 * version-specific load algorithm. Save, AutoSave and the SaveTo overloads all push the components
 * through a version-specific save algorithm into a CZGWriter. The CZG version stored in Versions
 * drives the choice of algorithm, config type, resource format and archive version. Static helpers
 * read single header parameters from a file without building a config.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.IEC61850Model;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using Irony.Parsing;
using NLog;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Представляет программную конфигурацию устройства.
    /// </summary>
    [Serializable]
    public abstract class CzgConfigBase : CZGObject, ICzgConfig, IDisposable
    {
        /// <summary>
        /// Static hook shared by every config; GetHostAppType calls it when it is set and otherwise
        /// reports 0 for both the type and the license.
        /// </summary>
        public delegate int HostAppTypeGetterDelegate(CzgConfigBase cfg, out int license);
        public static HostAppTypeGetterDelegate GetHostAppTypeDelegate = null;
        
        /// <summary>
        /// Registered components in registration order, kept free of duplicates; Components exposes
        /// a read-only wrapper over this same list, so later registrations show through it.
        /// </summary>
        private readonly List<ICzgComponent> _components = new List<ICzgComponent>();

        private bool _disposed;

        private string _fileName;            // полное имя файла с конфигурацией (в арх. или обычном)
        private CzgConfigType _configType;   // тип конфигурации
        /// <summary>
        /// Backing list for LogicData; the property hands out an array copy, so callers cannot
        /// change this list through what they read.
        /// </summary>
        private readonly List<ushort> _logicData = new List<ushort>();
        private readonly List<ushort> _logic8Data = new List<ushort>();

        protected bool _created;
        protected bool _loaded;
        /// <summary>
        /// Document captured at the end of Load and passed to every CZGWriter, so saves are built
        /// on top of the loaded file; it stays null for a config that was only created.
        /// </summary>
        private ETALDocument _loadedCzgFile;
        private LZGConfig _lzgConfig;
        [NonSerialized] private Logger _logger;
        [NonSerialized] private ICzgConfigIntegrityManager _integrityManager;
        [NonSerialized]
        public string SaveAsFileNamePath;

        /// <summary>
        /// Returned by WorkingFrequency for any config that is not a CzgConfig2.
        /// </summary>
        private LzgWorkingFrequency _defaultWorkingFrequency = new LzgWorkingFrequency(1200, 24, false);

        private Version.CZGVersionsList _versions;


        /// <summary>
        /// Starts empty; nothing in this class adds to it, so anything filling it lies outside this
        /// class.
        /// </summary>
        public List<string> LoadErrorsList { get; set; } = new List<string>();


        protected abstract LZGConfig CreateLzgConfig();

        protected abstract ICzgConfigIntegrityManager CreateConfigIntegrityManager();

        public abstract Dictionary<string, string> GetClientReport();

        public CZGVersionsList Versions
        {
            get { return _versions; }
            protected set { _versions = value; }
        }

        public CZGProject Project { get; protected set; }
        public CZGClient Client { get; protected set; }
        public CZGUser User { get; protected set; }
        public CZGSwitchList SwitchList { get; protected set; }
        public CZGSwitchPhaseList SwitchPhaseList { get; protected set; }

        /// <summary>
        /// Регистрация компонентов
        /// </summary>
        /// <param name="components"></param>
        protected void RegisterComponents(params CZGComponent[] components)
        {
            foreach (CZGComponent c in components)
            {
                if (c == null) continue;

                if (!this._components.Contains(c))
                {
                    this._components.Add(c);
                    RegisterChildEntities(c);
                }
            }
        }

        /// <summary>
        /// Replaces the Versions list made by the constructor with a new one that is registered as
        /// a component; OldAdvVersion keeps the value read from the constructor's list.
        /// </summary>
        protected virtual void CreateComponents()
        {
            RegisterComponents(
                Versions = new CZGVersionsList(this),
                Project = new CZGProject(this),
                Client = new CZGClient(this),
                User = new CZGUser(this),
                SwitchList = new CZGSwitchList(this),
                SwitchPhaseList = new CZGSwitchPhaseList(this)
                );
        }

      public override void ClearAll()
      {
        // Each component is cast to CZGObject before its ClearAll is called.
        foreach (var c in _components.Cast<CZGObject>()) c.ClearAll();        
      }

        public long CzgFileSizeForMaxOscillCount
        {
            get;
            set;
        }
        public ReadOnlyCollection<ICzgComponent> Components { get; private set; }

        public LZGConfig LZGConfig
        {
            get
            {
                return this._lzgConfig;
            }
            private set
            {
                _lzgConfig = value;
            }
        }

      public string FileName
      {
          get { return _fileName; }
          set
          {
              // Assigning the same string does nothing, so Name is not reset and FileNameChanged
              // is not raised.
              if (_fileName == value) return;
              _fileName = value;
              Name = Path.GetFileName(_fileName);
              this.OnFileNameChanged();
          }
      }

      public bool CanHasSlowLogic => CzgVersion >= "4.5.1.1";

        /// <summary>
        /// Возвращает имя файла конфигурации без пути.
        /// </summary>
        public string CzgFileName { get; private set; }

        public EventHandler OnConfigChanged = null;


        public virtual CzgConfigLanguage ConfigLanguage { get; set; }

        public CzgConfigType ConfigType
        {
            get { return _configType; }
            set { _configType = value; }
        }

        public IList<ushort> LogicData
        {
            // Returns a fresh array each time; the setter clears the list and copies the new items
            // in, so a null value makes AddRange throw after the old data is already cleared.
            get { return this._logicData.ToArray(); }
            set
            {
                this._logicData.Clear();
                this._logicData.AddRange(value);
            }
        }

        public IList<ushort> Logic8Data
        {
            // Same copy-in, copy-out rule as LogicData.
            get { return this._logic8Data.ToArray(); }
            set
            {
                this._logic8Data.Clear();
                this._logic8Data.AddRange(value);
            }
        }

        public Logger Logger
        {
            get
            {
              return _logger;
            }
            set
            {
                this._logger = value;
            }
        }

        public ICzgConfigIntegrityManager IntegrityManager
        {
            get
            {
                return this._integrityManager;
            }
            private set
            {
                this._integrityManager = value;
            }
        }



        /// <summary>
        /// Each version property reads or writes one slot of Versions by CZGVersionType, so it sees
        /// whichever list Versions holds at that moment.
        /// </summary>
        public CZGVersion CzgVersion
        {
            get { return Versions[CZGVersionType.CZG]; }
            set { Versions[CZGVersionType.CZG] = value; }
        }

        public CZGVersion LzgVersion
        {
            get { return Versions[CZGVersionType.LZG]; }
            set { Versions[CZGVersionType.LZG] = value; }
        }

        public CZGVersion DzgVersion
        {
            get { return Versions[CZGVersionType.DZG]; }
            set { Versions[CZGVersionType.DZG] = value; }
        }

        public CZGVersion AdvVersion
        {
            get { return Versions[CZGVersionType.ADV]; }
            set { Versions[CZGVersionType.ADV] = value; }
        }

        public CZGVersion OldAdvVersion { get; set; }

        public CZGVersion DspVersion
        {
            get { return Versions[CZGVersionType.DSP]; }
            set { Versions[CZGVersionType.DSP] = value; }
        }

        public CZGVersion VerCore
        {
            get { return Versions[CZGVersionType.VerCore]; }
            set { Versions[CZGVersionType.VerCore] = value; }
        }

        public CZGVersion RegVersion
        {
            get { return Versions[CZGVersionType.Reg]; }
            set { Versions[CZGVersionType.Reg] = value; }
        }

        /// <summary>
        /// Code page 65001 is UTF-8; a missing encoding counts as not UTF-8.
        /// </summary>
        public bool IsUtf8 => Versions.CzgEncoding != null && Versions.CzgEncoding.CodePage == 65001;
        /// <summary>
        /// UTF-8 files separate values with '|', all others with '≡'.
        /// </summary>
        public char ValueSeparator => (IsUtf8 ? '|' : '≡');

        public LzgWorkingFrequency WorkingFrequency
        {
            get
            {
                var config2 = this as CzgConfig2;
                // A CzgConfig2 takes the frequency from its Soft component; every other config
                // gets the fixed default.
                return config2 != null ? config2.Soft.WorkingFrequency : _defaultWorkingFrequency;
            }
        }

        public string MnemoElementsDirectory { get; set; }

        public bool IsConverting { get; set; }

        public bool IsArm { get; set; }

        protected CzgConfigBase()
        {
            // The read-only wrapper is made once here and follows _components for the life of the
            // object.
            Components = _components.AsReadOnly();
            _configType = CzgConfigType.v03_Cf_Target_FreqIndependent;
            ConfigLanguage = CzgConfigLanguage.Russian;
            _fileName = string.Empty;
            Name = string.Empty;
            Versions = new CZGVersionsList(this);
            OldAdvVersion = Versions[CZGVersionType.ADV];
        }

        public static int GetHostAppType(CzgConfigBase cfg, out int license)
        {
            var del = GetHostAppTypeDelegate;
            if (del != null) return del(cfg, out license);
            else
            {
                license = 0;
                return 0;
            }
        }

        /// <summary>
        /// Same as the overload above, but the license value is dropped.
        /// </summary>
        public static int GetHostAppType(CzgConfigBase cfg)
        {
            int license;


            var del = GetHostAppTypeDelegate;
            if (del != null) return del(cfg, out license);
            else return 0;
        }

        /// <summary>
        /// An empty or null LZG file name returns without creating anything, so _created stays
        /// false and a later Create may still run.
        /// </summary>
        public void Create(string lzgFileName = "", bool loadXmlResources = true)
        {
            if (_created) throw new InvalidOperationException("Config has been alrealy created");

            if (string.IsNullOrEmpty(lzgFileName)) return;
            var lzgConfig = CreateLzgConfig();
            lzgConfig.Load(lzgFileName, loadXmlResources, "");
            this.Create(lzgConfig);
        }

        /// <summary>
        /// The order matters: the LZG config must be set before CreateComponents builds components
        /// on it, and the integrity manager is attached only once the components exist.
        /// </summary>
        public void Create(LZGConfig lzgConfig)
        {
            if (_created) throw new InvalidOperationException("Config has been alrealy created");

            if (lzgConfig == null) throw new ArgumentNullException("lzgConfig");
            this.LZGConfig = lzgConfig;
            CreateComponents();
            IntegrityManager = CreateConfigIntegrityManager();
            this.IntegrityManager.AttachToConfig(this);
            this.ConfigState = CzgConfigState.Work;
            _created = true;
        }

        public static CZGVersion GetConfigCzgVersion(string czgFileName)
        {
          return CzgFileReaderCache.ReadParameter(czgFileName, reader =>
            reader.ReadElementParameterAsString("Version", "Ver", 0, CZGVersion.Null), "0.0.0.0");
        }

        public static CZGVersion GetConfigLzgVersion(string czgFileName)
        {
          return CzgFileReaderCache.ReadParameter(czgFileName, reader =>
               reader.ReadElementParameterAsString("Version", "VerLzg", 0, CZGVersion.Null), "0.0.0.0");
        }

        public static CZGVersion GetConfigAdvVersion(string czgFileName)
        {
          return CzgFileReaderCache.ReadParameter(czgFileName, reader =>
               reader.ReadElementParameterAsString("Version", "VerADV", 0, CZGVersion.Null), "0.0.0.0");
        }

        /// <summary>
        /// The file-name readers below read parameters of the "Project" element, with null as the
        /// fallback.
        /// </summary>
        public static string GetDzgFileName(string czgFileName)
        {
          return CzgFileReaderCache.ReadParameter(czgFileName,reader =>
            reader.ReadElementParameterAsString("Project", "FileNameDat", 0, string.Empty), null);
        }

        public static string GetLogicFileName(string czgFileName)
        {
          return CzgFileReaderCache.ReadParameter(czgFileName,reader =>
             reader.ReadElementParameterAsString("Project", "FileNameLog", 0, string.Empty), null);
        }

        public static string GetLogicSchemeFileName(string czgFileName)
        {
          return CzgFileReaderCache.ReadParameter(czgFileName,reader =>
              reader.ReadElementParameterAsString("Project", "FileNameSchemeLog", 0, string.Empty), null);
        }

        public static string GetFlexFileName(string czgFileName)
        {
          return CzgFileReaderCache.ReadParameter(czgFileName,reader =>
             reader.ReadElementParameterAsString("Project", "FileNameFlexLog", 0, string.Empty), null);
        }

        public static string GetModel61850FileName(string czgFileName)
        {
          return CzgFileReaderCache.ReadParameter(czgFileName,reader =>
            reader.ReadElementParameterAsString("Project", "FileNameModel61850", 0, string.Empty), null);
        }

        public static CzgConfigType GetCzgFileConfigType(string filePath)
        {
            if (filePath == null) throw new ArgumentNullException("filePath");
            if (!File.Exists(filePath)) throw new FileNotFoundException();
            var czgVser = GetConfigCzgVersion(filePath);
            // Maps the CZG version to the config types that support it; one type settles the
            // answer, and the pair v01_Cf_mb_DOS plus v02_Cf_Target_Old_50Hz is told apart by the
            // LZG version.
            IList<CzgConfigType> types = CZGVersionsRegistry.GetConfigTypesSupportingCzgVersion(czgVser);
            
            if (types.Count == 0)
            {
                throw new CzgException("Czg-version is not supported.");
            }

            if (types.Count == 1)
            {
                return types[0];
            }
            else if (types.Count == 2 && types.Contains(CzgConfigType.v01_Cf_mb_DOS) && types.Contains(CzgConfigType.v02_Cf_Target_Old_50Hz))
            {
                // КТЦЖ, КТЦЖ-3, КТЦЖ-5
                var lzgVersion = GetConfigLzgVersion(filePath);
                // Only in this ambiguous case is the file opened a second time, to read VerLzg.
                return LZGFilesCollectionManager.GetLzgConfigType(lzgVersion);
            }
            else
            {
                // не может быть.
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Same decision as GetCzgFileConfigType, but both versions are supplied by the caller, so
        /// no file is read.
        /// </summary>
        public static CzgConfigType GetCzgConfigType(CZGVersion verCzg, CZGVersion verLzg)
        {
            var types = CZGVersionsRegistry.GetConfigTypesSupportingCzgVersion(verCzg);

            if (types.Count == 0)
            {
                throw new CzgException("Czg-version is not supported.");
            }

            if (types.Count == 1)
            {
                return types[0];
            }
            else if (types.Count == 2 && types.Contains(CzgConfigType.v01_Cf_mb_DOS) && types.Contains(CzgConfigType.v02_Cf_Target_Old_50Hz))
            {
                // КТЦЖ, КТЦЖ-3, КТЦЖ-5
                var lzgVersion = verLzg;
                return LZGFilesCollectionManager.GetLzgConfigType(lzgVersion);
            }
            else
            {
                // не может быть.
                throw new InvalidOperationException();
            }
        }

        public static CzgConfigLanguage GetConfigLanguage(string filePath)
        {
            if (filePath == null) throw new ArgumentNullException("filePath");
            if (!File.Exists(filePath)) throw new FileNotFoundException();

          string language = CzgFileReaderCache.ReadParameter(filePath,
            reader => reader.ReadElementParameterAsString("Soft", "Language", 0, string.Empty), string.Empty);
            // Codes other than "ru", "en" and "es", including a missing parameter read as an empty
            // string, map to None.
            switch (language)
            {
                case "ru":
                    return CzgConfigLanguage.Russian;
                case "en":
                    return CzgConfigLanguage.English;
                case "es":
                    return CzgConfigLanguage.Spanish;
                default:
                    return CzgConfigLanguage.None;
            }
        }

        public CzgMemento GetMemento()
        {
            // Gives back null when the base memento is not a CzgMemento.
            return base.GetMemento() as CzgMemento;
        }

        public void RestoreFromMemento(CzgMemento memento)
        {
            base.RestoreFromMemento(memento);
            // Listeners are told only after the base state has been restored.
            OnRestoredFromMemento();
        }

        public virtual void AcceptChanges()
        {
            base.AcceptChanges();
        }

        public virtual void DeclineChanges()
        {
            base.DeclineChanges();
        }

        /// <summary>
        /// These three return empty sequences here so a derived config can override only the ones
        /// it supports.
        /// </summary>
        public virtual IEnumerable<ICzgProtectInputBinding> GetInputAnalogMeasurements()
        {
          return new ICzgProtectInputBinding[0];
        }

        public virtual IEnumerable<ICzgImos> GetMatrixInputs()
        {
          return new ICzgImos[0];
        }

        public virtual IEnumerable<InGoosePacketDataEntry> GetDpsInGoose()
        {
          return new InGoosePacketDataEntry[0];
        }

        public void Load(string lzgFileName = "", string projectFileName = "",
            bool loadXmlResources = true)
        {
            // Guarded by _loaded, which SetLoaded can reset to allow another load.
            if (_loaded) throw new InvalidOperationException("Config has been alrealy loaded.");

            // Both names are required; if either is empty the call returns before Create, leaving
            // the config neither created nor loaded.
            if (string.IsNullOrEmpty(lzgFileName) || string.IsNullOrEmpty(projectFileName)) return;
            // Setting FileName here, before the load, raises FileNameChanged and sets Name only
            // when the extension matches exactly; the later test ignores case.
            if (Path.GetExtension(projectFileName) == Features.ArhFileExtension) FileName = projectFileName;

            Create(lzgFileName, loadXmlResources);
            string projectFileExtension = Path.GetExtension(projectFileName);

            ETALReader czgLoader;
            // Archive branch: the first entry matching AllCzgFilter is the config, and its size
            // and entry name are recorded before it is read.
            if (string.Compare(projectFileExtension, Features.ArhFileExtension, StringComparison.OrdinalIgnoreCase) == 0)
            {
                using (var arh = new ArhFile(projectFileName, ArhVersion.None))
                {
                    string czgFileNameInArh = arh.GetFiles(Features.AllCzgFilter).FirstOrDefault();
                    if (czgFileNameInArh == null)
                    {
                        throw new FileNotFoundException(string.Format(CultureInfo.CurrentCulture,
                            Properties.Resources.CzgConfigBase_Load_В_архиве__0__не_найден_файл_конфигурации_,
                            projectFileName));
                    }

                    CzgFileSizeForMaxOscillCount = arh.GetFileSize(czgFileNameInArh);
                    CzgFileName = czgFileNameInArh;
                    using (var czgStream = arh.OpenFile(czgFileNameInArh, FileMode.Open, FileAccess.Read))
                    {
                        czgLoader = new ETALReader(czgStream);
                        czgStream.Close();
                    }

                    var czgVer = (CZGVersion)czgLoader.ReadElementParameterAsString(
              "Version", "Ver", 0, CZGVersion.Null);
                    if (czgVer >= (CZGVersion)"4.5.0.9" && czgVer != (CZGVersion)"5.0.0.0" && czgVer != (CZGVersion)"5.0.0.1" && loadXmlResources)
                    {
                        // The resource entry shares the czg entry's base name, for example
                        // "cfg.czg" looks for "cfg" followed by Rsx_Xml.
                        string czgFileNameWithoutExtension = Path.GetFileNameWithoutExtension(czgFileNameInArh);
                        string rsxFileNameInArh = czgFileNameWithoutExtension + Features.Rsx_Xml;
                        string rsxFileName =
                            arh.GetFiles(rsxFileNameInArh).FirstOrDefault();
                        // A missing resource entry is only logged; the load goes on without
                        // resources.
                        if (rsxFileName == null)
                            CzgEntity.Log.Info(Properties.Resources.CzgConfigBase_Load_NoFoundRsxInArhError,
                                projectFileName, rsxFileNameInArh);
                        else
                        {
                            using (var rsxStream = arh.OpenFile(rsxFileName, FileMode.Open, FileAccess.Read))
                            {
                                czgLoader.LoadResources(rsxStream);
                            }
                        }
                    }

                }
            }
            else
            {
                // Plain-file branch: the resource file is looked for next to the czg file with the
                // same base name.
                CzgFileSizeForMaxOscillCount = new FileInfo(projectFileName).Length;
                czgLoader = new ETALReader(projectFileName);
                CZGVersion czgVerFileName = (CZGVersion)czgLoader.ReadElementParameterAsString("Version", "Ver", 0, CZGVersion.Null);
                if (czgVerFileName >= (CZGVersion)"4.5.0.9" && czgVerFileName != (CZGVersion)"5.0.0.0" && czgVerFileName != (CZGVersion)"5.0.0.1" && loadXmlResources)
                {
                    string rsxFileName = Path.Combine(Path.GetDirectoryName(projectFileName), Path.GetFileNameWithoutExtension(projectFileName) + Features.Rsx_Xml);
                    if (File.Exists(rsxFileName))
                        czgLoader.LoadResources(rsxFileName);
                    else CzgEntity.Log.Info(Properties.Resources.CzgConfigBase_Load_RsxNotFoundError, rsxFileName);
                }

                CzgFileName = Path.GetFileName(projectFileName);

            }

            // LoadFrom may pick a supported config type itself; the line after it then sets
            // ConfigType again from the loaded CZG and LZG versions.
            LoadFrom(czgLoader);

            ConfigType = GetCzgConfigType(CzgVersion, LzgVersion);

           
            // Written to the field directly, so the full path is stored without changing Name or
            // raising FileNameChanged.
            _fileName = Path.GetFullPath(projectFileName);
            _loadedCzgFile = czgLoader.CzgFile;
            _loaded = true;
        }

        private void LoadFrom(IETALReader czgLoader)
        {
            if (czgLoader == null) throw new ArgumentNullException("czgLoader");

            // The load algorithm is chosen by the version stored in the file, not by the version
            // already in Versions.
            var czgVer = (CZGVersion)czgLoader.ReadElementParameterAsString("Version", "Ver", 0, "");
            var loadAlgorithm = CzgConfigLoadAlgorithmRepository.GetAlgorithm(czgVer);
            if (loadAlgorithm == null)
                throw new CzgLoadException(Properties.Resources.CzgConfigBase_LoadFrom_Не_найден_алгоритм_загрузки_конфигурации_для_версии_ + czgVer);
            this.OnBeforeLoad();
            loadAlgorithm.Logger = this.Logger;
            // State is Loading only while the algorithm runs; AcceptChanges then makes the loaded
            // values the baseline before the state goes back to Work.
            this.ConfigState = CzgConfigState.Loading;
            loadAlgorithm.Load(czgLoader, this);
            AcceptChanges();
            this.ConfigState = CzgConfigState.Work;
            var supportedConfigTypes = CZGVersionsRegistry.GetConfigTypesSupportingCzgVersion(this.Versions[CZGVersionType.CZG]);
            // If the current type does not fit the loaded CZG version, the first supported type is
            // taken, and an empty list means the version cannot be loaded.
            if (!supportedConfigTypes.Contains(_configType))
            {
                if (supportedConfigTypes.Count == 0)
                    throw new CzgLoadException(Properties.Resources.CzgConfigBase_LoadFrom_Версия_файла_не_поддерживается_);
                _configType = supportedConfigTypes[0];
            }
            this.OnLoadComplete();
        }

        protected virtual void OnBeforeLoad()
        {
        }

        protected virtual void OnLoadComplete()
        {
        }

        /// <summary>
        /// Загружает CzgStream из arh/czg-файла
        /// </summary>
        /// <param name="czgProjectFile"></param>
        /// <returns></returns>
        internal static ETALReader ReadCzgFile(string czgProjectFile)
        {
            // Unlike Load, an archive without a czg entry gives null here instead of an exception,
            // and no resources are read.
            if (string.Compare(Path.GetExtension(czgProjectFile), Features.ArhFileExtension, true) == 0)
            {
                using (var arh = new ArhFile(czgProjectFile, ArhVersion.None))
                {
                    string czgFileNameInArh = arh.GetFiles(Features.AllCzgFilter).FirstOrDefault();
                    if (czgFileNameInArh == null) return null;
                    using (var czgStream = arh.OpenFile(czgFileNameInArh, FileMode.Open, FileAccess.Read))
                    {
                        // The reader is built while the entry stream is still open.
                        ETALReader czgLoader = new ETALReader(czgStream);
                        czgStream.Close();
                        return czgLoader;
                    }

                }
            }
            return new ETALReader(czgProjectFile);
        }

        public IEDContainer ReadCid(string arhFileName)
        {
            // если архив
            if (string.Compare(Path.GetExtension(arhFileName), Features.ArhFileExtension, true) == 0)
            {
                using (var arh = new ArhFile(arhFileName, ArhVersion.None))
                {
                    var czgFileNameInArh = arh.GetFiles(Features.AllCzgFilter).FirstOrDefault();
						        var modelFileNameInArh = arh.GetFiles(Path.GetFileNameWithoutExtension(czgFileNameInArh) + Features.CidXml).FirstOrDefault();
                    if (modelFileNameInArh == null) return null;
					        return new IEDContainer(this, arh.GetFileName(modelFileNameInArh),false);
                }
            }
            else return null;
        }

        /// <summary>
        /// Сохраняет конфигурацию в файл.
        /// </summary>
        /// <param name="fileName">Полный путь до файла.</param>
        /// <param name="acceptChange">Флаг - говорит о том, что после сохранения нужно вызывать метод acceptchanges - если true то вызывается.</param>
        public void Save(string fileName, bool acceptChange = true, bool isFullCzgFormat = true)
        {
            // A null name is ignored; nothing is written and no events fire.
            if (fileName == null) return;
            var saver = new CZGWriter(this.CzgVersion, this._loadedCzgFile, this.Versions.CzgEncoding);
            SaveTo(saver);
            //новый формат записи ресурсов
            var isNewRsxFormat = CzgVersion >= (CZGVersion)"4.5.0.9" && CzgVersion != (CZGVersion)"5.0.0.0" && CzgVersion != (CZGVersion)"5.0.0.1";
            var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
            var resourcesRsxFileName = fileNameWithoutExtension + Features.Rsx_Xml;


            
            // Into an archive the czg entry is named after the archive, for example "site.arh"
            // gets "site" plus CzgFileExtension, and the rsx entry goes into the same archive.
            if (string.Compare(Path.GetExtension(fileName),
                    Features.ArhFileExtension, true, CultureInfo.CurrentCulture) == 0)
            {
                CzgFileName = fileNameWithoutExtension + Features.CzgFileExtension;
                saver.SaveAsArh(fileName, this.CzgFileName, GetPreferredArhVersion(), isFullCzgFormat);
                if (isNewRsxFormat) saver.SaveResourcesToArh(fileName, resourcesRsxFileName, GetPreferredArhVersion());
            }
            else
            {
                saver.Save(fileName, isFullCzgFormat);
                this.CzgFileName = Path.GetFileName(fileName);

                // For a plain czg file the resources still go into an archive: the czg path with
                // ArhFileExtension, for example "dir/site.czg" puts them into "dir/site.arh".
                string arhFileName = Path.ChangeExtension(fileName, Features.ArhFileExtension);
                if (isNewRsxFormat)
                {
                    resourcesRsxFileName = Path.Combine(Path.GetDirectoryName(fileName), resourcesRsxFileName);
                    saver.SaveResourcesToArh(arhFileName, resourcesRsxFileName, GetPreferredArhVersion());
                }
            }
            // Setting FileName after writing raises FileNameChanged only when the name really
            // changed; Saved is raised next, then changes are accepted unless acceptChange is
            // false.
            this.FileName = fileName;
            this.OnSaved();
            if (acceptChange) ((ICZGChangable)this).AcceptChanges();
        }

        /// <summary>
        /// Writes the same content as Save but leaves FileName, CzgFileName, events and change
        /// tracking untouched, so the config still shows unsaved changes.
        /// </summary>
        public void AutoSave(string fileName)
        {
            if (fileName == null) return;

            var saver = new CZGWriter(this.CzgVersion, this._loadedCzgFile, this.Versions.CzgEncoding);
            SaveTo(saver);

            if (string.Compare(Path.GetExtension(fileName),
                Features.ArhFileExtension, true, CultureInfo.CurrentCulture) == 0)
            {
                //имя файла без расширения
                var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);

                /* Автосохранение на ws сохраняет файлы в автобекапном формате:
                 * arh-файл
                 * czg-файл
                 * rsx-файл
                 */
                var noIndexName = Regex.Replace(fileNameWithoutExtension, @"_\d+$", "");
                var resourcesCzgFileName = noIndexName + Features.CzgFileExtension;

                saver.SaveAsArh(fileName, resourcesCzgFileName, GetPreferredArhVersion(), true);
                var isNewRsxFormat = CzgVersion >= (CZGVersion)"4.5.0.9" && CzgVersion != (CZGVersion)"5.0.0.0" && CzgVersion != (CZGVersion)"5.0.0.1";
                if (isNewRsxFormat)
                {
                    // Here the rsx name follows the czg entry: the base name without the index
                    // suffix, with Rsx_Xml appended.
                    string resourcesRsxFileName = noIndexName + Features.Rsx_Xml;
                    saver.SaveResourcesToArh(fileName, resourcesRsxFileName, GetPreferredArhVersion());
                }
            }
            else
            {
                // For a plain file the full format is always written and no resources are saved.
                saver.Save(fileName, true);
            }
        }


      public ArhVersion GetPreferredArhVersion()
        {
          if (CzgVersion >= (CZGVersion)"4.5.0.9" && CzgVersion != (CZGVersion)"5.0.0.0" && CzgVersion != (CZGVersion)"5.0.0.1") return ArhVersion.V1102;
            return CzgVersion >= "4.4.0.1" ? ArhVersion.V1022 : CzgVersion >= "4.3.0.0" ? ArhVersion.V1001 : ArhVersion.V0999;
        }

        /// <summary>
        /// Writes a plain czg stream in full format, replacing any existing file, and writes
        /// resources to a separate file only when a name is given; FileName and events are left
        /// alone.
        /// </summary>
        internal void SaveTo(string czgFileName, string rsxFileName = null)
        {
            var saver = new CZGWriter(this.CzgVersion, this._loadedCzgFile, this.Versions.CzgEncoding);
            SaveTo(saver);
            using (var fs = new FileStream(czgFileName, FileMode.Create))
            {
                saver.Save(fs, true);
            }
            if(!string.IsNullOrEmpty(rsxFileName))
            {
                using (var fs = new FileStream(rsxFileName, FileMode.Create))
                {
                    saver.SaveResources(fs);
                }
            }
        }

        /// <summary>
        /// Unlike Save, this defaults to the short format and replaces any existing file at the
        /// target path.
        /// </summary>
        public void SaveCzgTo(string dstFilePath, bool isFullFormat = false)
        {
            var saver = new CZGWriter(this.CzgVersion, this._loadedCzgFile, this.Versions.CzgEncoding);
            SaveTo(saver);
            using (var fs = new FileStream(dstFilePath, FileMode.Create))
            {
                saver.Save(fs, isFullFormat);
            }
        }

        private void SaveTo(IETALWriter etalSaver)
        {
            // The save algorithm is chosen by the version currently in Versions, so changing
            // CzgVersion changes both the algorithm and the output format.
            var saveAlgorithm = CzgConfigSaveAlgorithmRepository.GetAlgorithm(CzgVersion);
            if (saveAlgorithm == null)
                throw new CzgSaveException(Properties.Resources.CzgConfigBase_SaveTo_Не_найден_алгоритм_сохранения_конфигурации_версии_для_ + CzgVersion);

            // The hooks wrap only the algorithm call; if the algorithm throws, OnAfterSave is not
            // called.
            OnBeforeSave();

            saveAlgorithm.Save(etalSaver, this);
            OnAfterSave();

        }

        protected virtual void OnBeforeSave()
        {
        }

        protected virtual void OnAfterSave()
        {
        }

        /// <summary>
        /// Set to Loading during LoadFrom and to Work after Create and after a load.
        /// </summary>
        internal CzgConfigState ConfigState
      {
        get; set;
      }

        /// <summary>
        /// Возникает при сохранении конфигурации.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgEventArgs> Saved;
        protected virtual void OnSaved()
        {
            if (Saved != null)
            {
                Saved(this, new CzgEventArgs());
            }
        }

        /// <summary>
        /// Возникает при изменении свойства <see cref="CzgConfigBase.FileName"/>.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgEventArgs> FileNameChanged;
        protected virtual void OnFileNameChanged()
        {
            if (FileNameChanged != null)
            {
                FileNameChanged(this, new CzgEventArgs());
            }
        }

        /// <summary>
        /// Возникает при восстановлении конфигурации из CzgMemento.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgEventArgs> RestoredFromMemento;
        protected virtual void OnRestoredFromMemento()
        {
            if (RestoredFromMemento != null)
            {
                RestoredFromMemento(this, new CzgEventArgs());
            }
        }

        [field: NonSerialized]
        public event EventHandler<CzgEventArgs> LogicSaved;
        protected virtual void OnLogicSaved()
        {
            if (this.LogicSaved != null)
            {
                LogicSaved(this, new CzgEventArgs());
            }
        }

        /// <summary>
        /// Returns the first registered component assignable to TComponent, in registration order,
        /// or the default value when none is found.
        /// </summary>
        public TComponent GetComponent<TComponent>()
        {
            return _components.OfType<TComponent>().FirstOrDefault();
        }

        /// <summary>
        /// Clearing the flag lets Load run again on the same instance; Create's guard is separate
        /// and is not reset here.
        /// </summary>
        public void SetLoaded(bool value)
        {
            this._loaded = value;
        }

        #region Dispose pattern

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposing flag is not read, so the finalizer path clears components and the reader
        /// cache just as an explicit Dispose does.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // This runs on every call, including repeated ones and the one from the finalizer,
            // because it comes before the disposed check.
            // ClearCurrentGrammar is internal in the served Irony 1.5.3.
            typeof(Grammar).GetMethod("ClearCurrentGrammar", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)?.Invoke(null, null);


            // Later calls stop here after the first full clean-up.
            if (_disposed) return;
            OnConfigChanged = null;
            ClearAll();
            // CzgFileReaderCache is reached through the type rather than through this instance, so
            // the clear is not tied to this config.
            CzgFileReaderCache.Clear();
            _disposed = true;
        }

        ~CzgConfigBase()
        {
            Dispose(false);
        }

        #endregion

        /// <summary>
        /// Built on first read and kept for the life of the config.
        /// </summary>
        private CzgConfigurationSettings _configurationSettings;
        /// <summary>Настройки конфигурации для отчётов по уставкам (клиент конфигурации и среда).</summary>
        public CzgConfigurationSettings ConfigurationSettings => _configurationSettings ?? (_configurationSettings = new CzgConfigurationSettings(this));
    }
}
