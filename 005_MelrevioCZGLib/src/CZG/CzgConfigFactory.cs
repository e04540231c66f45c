namespace Melrevio.CZGLib.CZG
{
	#region using
	using System;
    using System.Globalization;
    using System.IO;
	using System.Reflection;

	using NLog;

	using Melrevio.CZGLib.CZG.Version;
	using Melrevio.CZGLib.CZG2;
	using Melrevio.CZGLib.DZG;
	using Melrevio.CZGLib.LZG;
    #endregion

	/// <summary>
	/// Фабрика конфигурации.
	/// </summary>
	public sealed class CzgConfigFactory
    {
		/// <summary>
		/// One corrector is shared by all factory instances; each call sets its Logger before
		/// correcting, so the last caller's logger wins.
		/// </summary>
		private static readonly CzgConfigCorrector _configCorrector = new CzgConfigCorrector();
		
        /// <summary>
        /// Коллекция конфигурационных файлов.
        /// </summary>
	    private readonly LZGFilesCollectionManager _lzgConfigCollectionManager;

	    private readonly CzgConfigByLzgConverter _czgConfigByLzgConverter;
		
        public Logger Logger { get; set; }

        #region Properties

        /// <summary>
        /// The default lzg collection is the LZG folder beside this assembly, used when no path is
        /// given to the constructor.
        /// </summary>
        private static string DefaultLzgCollectionPath =>
            Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "LZG");

        internal bool CorrectionSupressed { get; set; }

		#endregion

		#region Constructors

		/// <summary>
		/// Конструктор для создания фабрики конфигурации.
		/// </summary>
		public CzgConfigFactory()
			: this(null)
		{}

		public CzgConfigFactory(string lzgCollectionPath)
		{
            // A null path falls back to the default folder; an empty string is passed on as given.
            _lzgConfigCollectionManager = lzgCollectionPath != null
                ? new LZGFilesCollectionManager(lzgCollectionPath)
                : new LZGFilesCollectionManager(DefaultLzgCollectionPath);
			
		    _czgConfigByLzgConverter = new CzgConfigByLzgConverter(_lzgConfigCollectionManager);
		}
		#endregion




        #region Private methods

        /// <summary>
        /// Types up to v05 (CZG 3.x to 4.0.5.x) map to CZGConfig; v06 and later (4.1 and up) map
        /// to CzgConfig2; any other value throws ArgumentException.
        /// </summary>
        private static CzgConfigBase CreateCzgConfigInstance(CzgConfigType configType)
		{
			// Пытаемся создать заготовку новой конфигурации указанного типа:
			switch (configType)
			{
				case CzgConfigType.v01_Cf_mb_DOS:
				case CzgConfigType.v02_Cf_Target_Old_50Hz:
				case CzgConfigType.v03_Cf_Target_FreqIndependent:
				case CzgConfigType.v04_Cf_Target_FreqIndependent:
				case CzgConfigType.v05_Cf_Target_FreqIndependent:
                    return new CZGConfig();
				case CzgConfigType.v06_Cf_Target_FreqIndependent:
				case CzgConfigType.v07_Cf_Target_FreqIndependent:
				case CzgConfigType.v08_M300_Platform:
					return new CzgConfig2();
				default:
					throw new ArgumentException("Unknown config type.", "configType");
			}
		}

		/// <summary>
		/// Возвращает путь к dzg-файлу.
		/// </summary>
		/// <param name="czgConfig">Конфигурация, из которой необходимо получить путь к dzg-файлу.</param>
		/// <returns>Полный путь к dzg-файлу.</returns>
		private static string GetDzgFilePath(CzgConfigBase czgConfig)
		{
			// The dzg file is expected in the same directory as the czg file, under the name
			// stored in the project.
			return Path.GetDirectoryName(czgConfig.FileName) + Path.DirectorySeparatorChar + czgConfig.Project.DZGFileName;
		}

		/// <summary>
		/// Загружает dzg-файл.
		/// </summary>
		/// <param name="czgConfig">Конфигурация.</param>
		private static void LoadDzgFile(CZGConfig czgConfig)
		{
			string dzgFile = GetDzgFilePath(czgConfig);

			// A missing dzg file fails the whole open with FileNotFoundException instead of
			// loading without it.
			if (!File.Exists(dzgFile))
				throw new FileNotFoundException();

			DZGLoader.Load(dzgFile, czgConfig);
		}
		#endregion

        #region Методы
        /// <summary>
        /// Создает новый объект конфигурации задуказанному типу.
        /// </summary>
        /// <param name="configType">Тип создаваемой конфигурации.</param>
        /// <param name="advVersion">Версия программного обеспечения Авто-динамика.</param>
        /// <param name="configLanguage">Язык конфигурации.</param>
        /// <param name="lzgPath">Путь к lzg-файлу с настроечными данными.</param>
        /// <returns>Объект конфигурации Авто-динамика.</returns>
        public ICzgConfig Create(CzgConfigType configType, CZGVersion advVersion, CzgConfigLanguage configLanguage, string lzgPath)
        {
            // Пытаемся создать заготовку новой конфигурации указанного типа:
            CzgConfigBase config = CreateCzgConfigInstance(configType);
            config.Logger = Logger;

            config.ConfigType = configType;
            config.ConfigLanguage = configLanguage;

            // An empty or null lzgPath means the newest lzg file for the given adv version and
            // language is looked up.
            string lzgFilePath = string.IsNullOrEmpty(lzgPath)
                ? _lzgConfigCollectionManager.GetLatestLzgFilePathByAdv(advVersion, configLanguage)
                : lzgPath;

            if (lzgFilePath == null)
                throw new FileNotFoundException("Lzg-file for adv not found.");

            // Инициализируем заготовку:
            config.Create(lzgFilePath, true);

            var czgVersion = CZGVersionsRegistry.GetCzgVersionForAdv(advVersion);
            // Creation stops if the registry has no czg version for the adv version, after the lzg
            // file has already been read into the blank config.
            if (czgVersion == CZGVersion.Null) throw new ArgumentNullException(nameof(czgVersion), "Czg-version for adv not found.");

            config.CzgVersion = czgVersion;
            // The czg version is set before UpdateVersions and initialisation so both see the
            // target version.
            CZGVersionsRegistry.UpdateVersions(config);

            // Производим инициализацию новой конфигурации:
            CzgConfigInitializer.InitializeConfig(config, czgVersion);
            
            _configCorrector.Logger = Logger;
            // Correction runs before the config is marked loaded, so changes made by the corrector
            // happen during the loading state.
            _configCorrector.Correct(config);

            config.SetLoaded(true);

            return config;
        }


        /// <summary>
        /// Считывает конфигурационный файл.
        /// </summary>
        /// <param name="czgFileName">Имя конфигурационного файла.</param>
        /// <param name="configLanguage">Язык конфигурации.</param>
        /// <param name="loadDzg">Указывает, следует ли загружать dzg-файл.</param>
        /// <param name="lzgFilePath">Путь к lzg-файлу с настроечными данными.</param>
        /// <param name="mnemoDirectory">Путь к директории с файлами мнемосхемы.</param>
        /// <returns>Объект файла конфигурации.</returns>
        /// <exception cref="ArgumentNullException">
        /// Не задана переменная пути к конфигурационному файлу.
        /// </exception>
        /// <exception cref="IOException">
        /// Произошла ошибка ввода-вывода, которая не связана с исключениями FileNotFoundException и DirectoryNotFoundException.
        /// </exception>
        /// <exception cref="UnauthorizedAccessException">
        /// Вызывающий объект не обладает требуемым разрешением.
        /// </exception>
        /// <exception cref="FileLoadException">
        /// Конфигурационный файл не был загружен.
        /// </exception>
        public ICzgConfig Open(string czgFileName, CzgConfigLanguage configLanguage, bool loadDzg = false, string lzgFilePath = null, string mnemoDirectory = "")
		{
			if (czgFileName == null) throw new ArgumentNullException("czgFileName");
			// Checked before the type is taken from the file extension, so a missing file never
			// reaches CreateCzgConfigInstance.
			if (!File.Exists(czgFileName)) throw new FileNotFoundException();

			// По расширению конфигурационного файла определяем его тип:
			CzgConfigType configType = CzgConfigBase.GetCzgFileConfigType(czgFileName);

			// Пытаемся создать заготовку новой конфигурации указанного типа:
			CzgConfigBase config = CreateCzgConfigInstance(configType);
			config.Logger = Logger;
			config.ConfigType = configType;
			config.ConfigLanguage = configLanguage;

		    config.FileName = czgFileName;
		    config.MnemoElementsDirectory = mnemoDirectory;

		    // Получаем версии ПО ADV-Dyn, которое соответствует запрошенной конфигурации:
			var lzgVersion = CzgConfigBase.GetConfigLzgVersion(czgFileName);
		    // Files without a stored lzg version fall back to the lzg version the registry maps to
		    // the file's czg version.
		    if (lzgVersion == CZGVersion.Null)
		    {
		        var czgVersion = CzgConfigBase.GetConfigCzgVersion(czgFileName);
                lzgVersion = CZGVersionsRegistry.GetLzgVersionForCzg(czgVersion);
		    }

		    // Инициализируем заготовку из конфигурационного файла:
		    var czgConfig2 = config as CzgConfig2;

		    string lzgFile = string.IsNullOrEmpty(lzgFilePath)
		                         ? _lzgConfigCollectionManager.GetLzgFilePath(lzgVersion, configLanguage)
		                         : lzgFilePath;
			config.Load(lzgFile, czgFileName, true);

            #region Загрузка DZG-файла
            // The dzg file is loaded only for CZGConfig; CzgConfig2 file types skip it.
            if (loadDzg && config is CZGConfig)
				LoadDzgFile((CZGConfig)config);
            #endregion

            // When correction is suppressed the config is returned exactly as loaded.
            if (!CorrectionSupressed)
            {
                _configCorrector.Logger = Logger;
                _configCorrector.Correct(config);
            }

            // The data model and MMS client are loaded only for CzgConfig2, and only after
            // correction.
            if (czgConfig2 != null)
                czgConfig2.LoadDataModelAndMmsClient(czgFileName);

            return config;
	    }

        /// <summary>
        /// Открывает конфигурационный файл.
        /// </summary>
        /// <param name="lzgFileName">Путь к lzg-файлу.</param>
        /// <param name="czgFileName">Путь к czg-файлу.</param>
        /// <param name="mnemoDirectory">Путь к директории с файлами мнемосхемы.</param>
        /// <returns>Объект конфигурации Авто-динамика.</returns>
        public static CzgConfigBase Open(string lzgFileName, string czgFileName,
            string srcConfigFileName = "", string mnemoDirectory = "", bool isPreloadCalcMeasuring = true, bool isConverting = false)
        {
            // Unlike the instance Open, this overload takes the lzg file directly, uses its own
            // class logger and never runs the corrector or loads a dzg file.
            if (lzgFileName == null) throw new ArgumentNullException(nameof(lzgFileName));
            if (czgFileName == null) throw new ArgumentNullException(nameof(czgFileName));
            if ((!File.Exists(lzgFileName)) || (!File.Exists(czgFileName))) throw new FileNotFoundException();

            // По расширению конфигурационного файла определяем его тип:
            CzgConfigType configType = CzgConfigBase.GetCzgFileConfigType(czgFileName);

            // Пытаемся создать заготовку новой конфигурации указанного типа:
            CzgConfigBase config = CreateCzgConfigInstance(configType);
            config.IsConverting = isConverting;
            config.Logger = LogManager.GetCurrentClassLogger();
            // FileName is set only when a source name is given, so the loaded config can report a
            // path other than the file it was read from.
            if (!string.IsNullOrEmpty(srcConfigFileName)) config.FileName = srcConfigFileName;
            config.MnemoElementsDirectory = mnemoDirectory;

            var czgConfig2 = config as CzgConfig2;
            // The preload flag must be set before Load, because Load is where it is consulted.
            if (czgConfig2 != null)
                czgConfig2.IsPreloadCalcMeasuring = isPreloadCalcMeasuring;

            // Инициализируем заготовку из конфигурационного файла:
            config.Load(lzgFileName, czgFileName, true);

            return config;
        }

        /// <summary>
        /// Производит интеллектуальное считывание конфигурационный файл.
        /// </summary>
        /// <param name="czgFileName">Имя конфигурационного файла.</param>
        /// <param name="configLanguage">Язык конфигурации.</param>
        /// <param name="loadDzg">Указывает, следует ли загружать dzg-файл.</param>
        /// <param name="lzgPath">Путь к lzg-файлу с настроечными данными.</param>
        /// <param name="mnemoDirectory">Путь к директории с файлами мнемосхемы.</param>
        public ICzgConfig OpenWithLatestLzg(string czgFileName, CzgConfigLanguage configLanguage, bool loadDzg = false, string lzgPath = null, string mnemoDirectory = "")
        {
            // Загружаем конфигурацию:
            ICzgConfig config = Open(czgFileName, configLanguage, loadDzg, lzgPath, mnemoDirectory);

            // Получаем актуальный lzg-файл:
            string lzgFilePath = string.IsNullOrEmpty(lzgPath)
                ? _lzgConfigCollectionManager.GetLatestLzgFilePathByAdv(config.AdvVersion, configLanguage)
                : lzgPath;

            // Если версия конфигурационного файла ниже версии lzg-файла, то выполняем конвертирование из старого в новый:
            if (lzgFilePath != null && config.LzgVersion < LZGConfig.GetLzgFileVersion(lzgFilePath))
            {
                // Conversion gives a new config object, so the logger is set again and correction
                // always runs, whatever CorrectionSupressed says.
                config = _czgConfigByLzgConverter.Convert(config, lzgFilePath);
                config.Logger = Logger;
                _configCorrector.Correct(config);
            }

            return config;
        }

        /// <summary>
        /// Производит интеллектуальное считывание конфигурационный файл.
        /// </summary>
        /// <param name="czgFileName">Путь к конфигурационному файлу.</param>
        /// <param name="configLanguage">Язык конфигурации.</param>
        /// <param name="dstConfigType">Тип конфигурации.</param>
        /// <param name="dstAdvVersion">Версия adv-dyn.</param>
        /// <param name="loadDzg">Указывает, следует ли загружать dzg-файл.</param>
        /// <param name="lzgPath">Путь к lzg-файлу с настроечными данными.</param>
        /// <param name="mnemoDirectory">Путь к директории с файлами мнемосхемы.</param>
        /// <param name="config">Объект конфигурации.</param>
        /// <param name="oldConfig">Объект конфигурации, конвертированный из старой версии czg.</param>
        public void OpenWithUpgrading(string czgFileName, CzgConfigLanguage configLanguage, CzgConfigType dstConfigType, CZGVersion dstAdvVersion, bool loadDzg, string lzgPath, string mnemoDirectory, out ICzgConfig config, out ICzgConfig oldConfig)
        {
            // Загружаем конфигурацию:
            config = OpenWithLatestLzg(czgFileName, configLanguage, loadDzg, lzgPath, mnemoDirectory);

            // If no czg version exists for the target adv this may be CZGVersion.Null, which
            // compares lower than any real version and leaves only the adv check to trigger
            // conversion.
            var dstCzgVersion = CZGVersionsRegistry.GetCzgVersionForAdv(dstAdvVersion);

            // The target lzg file is looked up in the language of the opened config, not the
            // language the caller asked for.
            string dstLzgFilePath = _lzgConfigCollectionManager.GetLatestLzgFilePathByAdv(dstAdvVersion, config.ConfigLanguage);
            if (dstLzgFilePath == null)
            {
                throw new FileNotFoundException(string.Format(CultureInfo.CurrentCulture,
                                                              Properties.Resources.
                                                                  CzgConfigFactory_OpenWithUpgrading_Не_найден_lzg_файл_для_указанной_версии_ADV__0__,
                                                              dstAdvVersion));
            }

            // Если версия конфигурационного файла ниже версии lzg-файла, то выполняем конвертирование из старого в новый:
            oldConfig = config;
            // oldConfig stays the loaded object; config is replaced only when either version is
            // below the target, otherwise both outputs are the same object.
            if (oldConfig.CzgVersion < dstCzgVersion || oldConfig.AdvVersion < dstAdvVersion)
            {
                CZGConfigConverter.Logger = Logger;
                config = CZGConfigConverter.Convert(oldConfig, dstCzgVersion, dstConfigType, dstLzgFilePath, _lzgConfigCollectionManager, _czgConfigByLzgConverter);
                config.Logger = Logger;
            }

            _configCorrector.Logger = Logger;
            if (!CorrectionSupressed) _configCorrector.Correct(config);
        }

        /// <summary>
        /// Passes true as the second argument, unlike the other correction calls, and honours
        /// CorrectionSupressed.
        /// </summary>
        public void LateCorrect(ICzgConfig czgConfigs)
	    {
            if (!CorrectionSupressed) _configCorrector.Correct(czgConfigs, true);
	    }
        #endregion
    }
}
