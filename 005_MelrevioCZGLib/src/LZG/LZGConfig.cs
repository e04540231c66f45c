/*
 * Loads a library configuration from ETAL text, taken from a file or a string, into header version
 * data and a fixed set of component lists. Create must run first: CreateComponents builds the
 * components and assigns them to the properties that Load then reads, and the header is read
 * before any component. A configuration can be loaded only once. Static helpers scan the raw file
 * text with regular expressions to get the lzg, adv and core versions from the [LIB] section
 * without a full parse, and Load uses this scan to decide whether to attach external XML
 * resources.
 */
namespace Melrevio.CZGLib.LZG
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Text.RegularExpressions;
	using Melrevio.CZGLib.LZG.Memory;
	using Melrevio.CZGLib.CZG.Version;
	using System.IO;
	using Properties;
	using Protects;
	using Registrator;
	using Melrevio.CZGLib.ETAL;
	using Melrevio.CZGLib.CZG;
	using Melrevio.CZGLib.LZG.Units;


    /// <summary>
    /// Класс предназначен для работы с конфигурацией ".LZG", совмещенного с заголовком ".CZG"
    /// </summary>    
	[Serializable]
	public class LZGConfig : LzgObject
	{
        /// <summary>
        /// Set only after a load finishes, so both public load methods refuse a second call. A load
        /// that threw leaves this false.
        /// </summary>
        private bool m_Loaded = false;

        /// <summary>
        /// Excluded from serialization; the getter creates it again when it is needed.
        /// </summary>
        [NonSerialized]
        private ProtectsWithPointSettingsManager m_ProtectsWithPointSettings;

        /// <summary>
        /// Holds every component registered by Create, in the order CreateComponents returns them.
        /// </summary>
        private readonly List<ILzgComponent> _components = new List<ILzgComponent>();

        public LZGConfig()
        {
            FileName = string.Empty;
        }

	    private void RegisterComponent(ILzgComponent lzgComponent)
		{
			_components.Add(lzgComponent);
		}

		private void RegisterComponents(IEnumerable<ILzgComponent> components)
		{
			foreach (var component in components)
				RegisterComponent(component);
		}

        /// <summary>
        /// Builds the library version from parameters 0–3 of the ver element in the LIB section,
        /// each 0 when missing.
        /// </summary>
        private static CZGVersion GetLzgFileVersion(IETALReader lzgReader)
		{
            var version0 = lzgReader.ReadElementParameterAsInt("LIB", "ver", 0, 0);
            var version1 = lzgReader.ReadElementParameterAsInt("LIB", "ver", 1, 0);
            var version2 = lzgReader.ReadElementParameterAsInt("LIB", "ver", 2, 0);
            var version3 = lzgReader.ReadElementParameterAsInt("LIB", "ver", 3, 0);
            return new CZGVersion(version0, version1, version2, version3);
		}

        public string FileName
        {
            get;
            private set;
        }
        
        /// <summary>Менеджер защит, чьи уставки могут назначатся на сенсоры цепей и дискретных сигналов.</summary>
		public ProtectsWithPointSettingsManager ProtectsWithPointSettings
		{
			get
			{
                // Built once from whatever LZGVersion holds at first access, then cached. Reading
                // this property before the header has loaded ties the manager to that earlier
                // version.
                if (m_ProtectsWithPointSettings == null)
                    m_ProtectsWithPointSettings = new ProtectsWithPointSettingsManager(LZGVersion);
                return m_ProtectsWithPointSettings;
			}
		}

        /// <summary>
        /// Получает версию библиотеки.
        /// </summary>
        public CZGVersion LZGVersion
        {
            get;
            internal set;
        }

        /// <summary>
        /// Номер ревизии библиотеки ремонтного обслуживания.
        /// </summary>
        public int Revision { get; set; }

        /// <summary>
        /// Номер сборки библиотеки ремонтного обслуживания.
        /// </summary>
        public int LzgBuildNumber { get; set; }

        public CZGVersion DSPVersion
        {
            get;
            private set;
        }

        public CZGVersion ADVVersion
        {
            get;
            private set;
        }

        /// <summary>
        /// Версия ядра, определенная в lzg-файле
        /// </summary>
        public CZGVersion VerCore { get; internal set; }
        /// <summary>
        /// Версия библиотеки IEC61850, определенная в lzg-файле
        /// </summary>
        public CZGVersion VerLibrary61850 { get; internal set; }
        /// <summary>
        /// Целочисленная версия файловой системы, принятая по умолчанию для созданной конфигурации
        /// </summary>
        public int VerFsDefault { get; internal set; }
        /// <summary>
        /// Целочисленная версия конфигурационного файла *.nescos, поддерживаемая созданной конфигурацией
        /// </summary>
        public int VerConfDefault { get; internal set; }
        /// <summary>
        /// Описание версии файловой системы *.nescos, поддерживаемой созданной конфигурацией, по-русски
        /// </summary>
        public string VerFsDescriptionRuDefault { get; internal set; }
        /// <summary>
        /// Описание версии файловой системы *.nescos, поддерживаемой созданной конфигурацией, по-английски
        /// </summary>
        public string VerFsDescriptionEnDefault { get; internal set; }


        public double R
        {
            get;
            private set;
        }

        public double C
        {
            get;
            private set;
        }

        /// <summary>
        /// Размер файла lzg, byte
        /// </summary>
        public long LzgFileSize
        {
            get;
            private set;
        }

        #region Components

        public LZGBlockList BlockList
        {
            get;
            protected set;
        }

        public LZGSensorList SensorList
        {
            get;
            protected set;
        }

        public LZGChainFunctionList ChainFunctionList
        {
            get;
            protected set;
        }

        public LZGVectorFunctionList VectorFunctionList
        {
            get;
            protected set;
        }

        public LZGProtectList ProtectList
        {
            get;
            protected set;
        }

        public LZGARMCodeLibMap ARMCodeLibMap
        {
            get;
            protected set;
        }

        public LZGCodeLibMap CodeLibMap
        {
            get;
            protected set;
        }

        public LZGDSPSysAddressSpace DSPSysAddressMap
        {
            get;
            protected set;
        }

        public LZGModBusCodeLibMap ModBusCodeLibMap
        {
            get;
            protected set;
        }

        public LZGUnitList UnitList
        {
            get;
            protected set;
        }

        public LZG2.LzgHardwareInterfaceList HardwareInterfaceList
        {
            get; protected set;
        }

        public LZGInterfaceList InterfaceList
        {
            get;
            protected set;
		}

        public LZGRegistrator Registrator
        {
            get;
            protected set;
        }

       
        public LZGRegistratorParameters RegistratorDefaultNamesJournals
        {
            get;
            protected set;
        }

		public LibProtectList LibProtectList
        {
            get;
            protected set;
        }

        public LzgSensorAnalogInputCollectionList SensorAnalogInputCollectionList
        {
            get;
            protected set;
        }

        public LzgCabinetElementList CabinetElementList
        {
            get;
            protected set;
        }

        /// <summary>
        /// Получает свойство <see cref="LzgSsfList"/> для получения объекта процедур логики.
        /// </summary>
        public LzgSsfList SsfList
        {
            get;
            protected set;
        }

        #endregion Components

        // @Название:   LZGConfig.CreateComponents
        // @Назначение: Создает компоненты. Переопределяя метод можно задать другие компоненты для использования.         
        // @Входы:      Перегрузка метода не имеет параметров.						            
        // @Выходы:     Перегрузка метода не возвращает значения.							
        // @Назначение:
        // Создает список из компонентов. Переопределяя метод можно задать другие компоненты для использования.

        protected virtual IEnumerable<ILzgComponent> CreateComponents()
        {
            // Each property is assigned inside the array initializer, so building the array also
            // fills the properties that Load uses. An override must therefore set every property
            // that Load reads. ModBusCodeLibMap, HardwareInterfaceList and
            // RegistratorDefaultNamesJournals are not assigned here and stay null unless something
            // else sets them.
            return new ILzgComponent[]
                       {
                           BlockList = new LZGBlockList(this),
                           SensorList = new LZGSensorList(this),
                           ChainFunctionList = new LZGChainFunctionList(this),
                           VectorFunctionList = new LZGVectorFunctionList(this),
                           ProtectList = new LZGProtectList(this),
                           ARMCodeLibMap = new LZGARMCodeLibMap(this),
                           CodeLibMap = new LZGCodeLibMap(this),
                           DSPSysAddressMap = new LZGDSPSysAddressSpace(this),
                           UnitList = new LZGUnitList(this),
                           InterfaceList = new LZGInterfaceList(this),
                           Registrator = new LZGRegistrator(this),
                           LibProtectList = new LibProtectList(this),
                           SensorAnalogInputCollectionList = new LzgSensorAnalogInputCollectionList(this),
                           CabinetElementList = new LzgCabinetElementList(this),
                           SsfList = new LzgSsfList(this)
                       };
        }

        public void Create()
		{
			// Registers whatever CreateComponents returns; each call builds a new set, registers
			// it and reassigns the component properties.
			RegisterComponents(CreateComponents());
		}

        /// <summary>
        /// Загрузка из строки
        /// </summary>
        /// <param name="str">Строка, содержащая данные</param>
        public void LoadString(string str)
        {
            if (m_Loaded)
                throw new InvalidOperationException("The LzgConfig already has been loaded.");

            // The components must exist before the parsed text is loaded into them.
            Create();
            Load(ETALReader.LoadString(str));
            m_Loaded = true;
        }

        /// <summary>
        /// Загрузка из файла
        /// </summary>
        /// <param name="lzgFileName">файл</param>
        /// <param name="mayloadXmlResources">Признак необходимости загрузки ресурсов lzg-файла из внешнего источника</param>
        public void Load(string lzgFileName, bool mayloadXmlResources = true, string coreFileName = "")
        {
            if (m_Loaded)
                throw new InvalidOperationException("The LzgConfig already has been loaded.");

            // FileName and LzgFileSize are assigned only after this existence check, so a missing
            // file leaves them unchanged.
            if (!File.Exists(lzgFileName))
                throw new FileNotFoundException(Resources.LZGConfig_Load_Не_найден_файл_библиотеки, lzgFileName);

            FileName = lzgFileName;
            LzgFileSize = new FileInfo(lzgFileName).Length;
            Create();
            var lzgLoader = new ETALReader(lzgFileName);
            // This version comes from a regex scan of the raw file text, not from the parsed
            // reader.
            var lzgVersion = GetLzgFileVersion(lzgFileName);
            if (lzgVersion >= new CZGVersion("4.1.0.9") && lzgVersion != new CZGVersion("5.0.0.0") && lzgVersion != new CZGVersion("5.0.0.1") && mayloadXmlResources) //проверка наличия того, что lzg - версии 4 (у которой ресурсы храняться во внешних файлах)
            {
                // The file shlib.xml must be in the same directory as the lzg file.
                var rsxPath = Path.Combine(Path.GetDirectoryName(lzgFileName), "shlib.xml");
                if (!File.Exists(rsxPath))
                {
                    // When a core file name is given, the message names that file and the resource
                    // file name; otherwise it gives the full expected path.
                    var errMsg = !String.IsNullOrEmpty(coreFileName)
                                     ? String.Format(CultureInfo.CurrentCulture,
                                                     Resources.CzgConfigBase_Load_NoFoundRsxInArhError, coreFileName,
                                                     Path.GetFileName(rsxPath))
                                     : String.Format(CultureInfo.CurrentCulture,
                                                     Resources.CzgConfigBase_Load_RsxNotFoundError, rsxPath);


                    throw new FileNotFoundException(errMsg);
                }

                // The resources are added to the same reader that Load then reads from.
                lzgLoader.LoadResources(rsxPath);
            }
            Load(lzgLoader);
            m_Loaded = true;
        }
        
		protected virtual void Load(IETALReader lzgLoader)
		{			
			// The header is read first, so LZGVersion and the other version data are set before
			// any component loads.
			LoadLzgHeader(lzgLoader);
			// CreateComponents ->
			CodeLibMap.Load(lzgLoader);
			ARMCodeLibMap.Load(lzgLoader);
			DSPSysAddressMap.Load(lzgLoader);

			UnitList.Load(lzgLoader);			
			InterfaceList.Load(lzgLoader);
			Registrator.Load(lzgLoader);

			ChainFunctionList.Load(lzgLoader);
			VectorFunctionList.Load(lzgLoader);
		    SensorAnalogInputCollectionList.Load(lzgLoader);
            SensorList.Load(lzgLoader);
			BlockList.Load(lzgLoader);
			ProtectList.Load(lzgLoader);
			LibProtectList.Load(lzgLoader);

            CabinetElementList.Load(lzgLoader);
            SsfList.Load(lzgLoader);
			// CreateComponents <-
		}

        /// <summary>
        /// Загрузка заголовка lzg-файла
        /// </summary>
        public void LoadLzgHeader(IETALReader lzgLoader)
		{
            LZGVersion = GetLzgFileVersion(lzgLoader);
            // The revision is read as text from parameter 4 of ver, with "0" as the default.
            var rev = lzgLoader.ReadElementParameterAsString("LIB", "ver", 4, "0");

		    // Only the digits are kept: "r12a" gives "12" and so revision 12, and "1.2" also gives
		    // 12 because separate runs of digits are joined. Text with no digits, or with too many
		    // digits for an int, makes TryParse fail, and the revision becomes 0.
		    var drev = new string(rev.Where(char.IsDigit).ToArray());
            int num;
            int.TryParse(drev, out num);
            Revision = num;
            LzgBuildNumber = lzgLoader.ReadElementParameterAsInt("LIB", "build", 0, 0);
            // These string values become CZGVersion through that type's conversion from string;
            // the given defaults apply when the element is missing.
            DSPVersion = lzgLoader.ReadElementParameterAsString("LIB", "dsp", 0, "0.0.0.0");
            ADVVersion = lzgLoader.ReadElementParameterAsString("LIB", "adv", 0, "0.0.0.0");

            VerCore = lzgLoader.ReadElementParameterAsString("LIB", "core", 0, "");
            VerLibrary61850 = lzgLoader.ReadElementParameterAsString("LIB", "lib61850", 0, "");
            if (VerCore == "0.0.0.0")
            {
                VerCore = lzgLoader.ReadElementParameterAsString("Limits", "Version_VerCore_0", 0, "0.0.0.0");
            }
            // The default filesystem and configuration values come from the Limits section, with 0
            // or an empty string when an entry is absent.
            VerFsDefault = lzgLoader.ReadElementParameterAsInt("Limits", "Version_VerFS_0", 0, 0);
            VerConfDefault = lzgLoader.ReadElementParameterAsInt("Limits", "Version_VerConf_0", 0, 0);
            VerFsDescriptionRuDefault = lzgLoader.ReadElementParameterAsString("Limits", "Version_VerFS_1", 0, string.Empty);
            VerFsDescriptionEnDefault = lzgLoader.ReadElementParameterAsString("Limits", "Version_VerFS_2", 0, string.Empty);

            // R and C are parameters 0 and 1 of the adc element, each 0 when missing.
            R = lzgLoader.ReadElementParameterAsDouble("LIB", "adc", 0, 0);
			C = lzgLoader.ReadElementParameterAsDouble("LIB", "adc", 1, 0);
		}

        /// <summary>
        /// Получает версию библиотеки из lzg-файла.
        /// </summary>
        public static CZGVersion GetLzgFileVersion(string lzgFileName)
        {
            // Checks the argument and that the file exists, then takes only the lzg version from
            // the regex scan.
            if (lzgFileName == null)
                throw new ArgumentNullException("lzgFileName");
            if (!File.Exists(lzgFileName))
                throw new FileNotFoundException(Resources.LZGConfig_Load_Не_найден_файл_библиотеки, lzgFileName);

            return ExtractVersionsFromLzgFile(lzgFileName).LzgVersion;
        }

        /// <summary>
        /// Получает <see cref="LzgFileVersions"/> из lzg-файла.
        /// </summary>
        public static LzgFileVersions ExtractVersionsFromLzgFile(Stream stream)
        {
            // Scans one reader in two passes: first it skips lines up to a [LIB] header, then it
            // reads that section until all three versions are found, another section header
            // starts, or the text ends. A version that is not found keeps the default value of its
            // LzgFileVersions property.
            var lzgFileVersions = new LzgFileVersions();

            var lzgVersionRead = false;
            var advVersionRead = false;
            var coreVersionRead = false;

            // Disposing the StreamReader also closes the stream passed in, so the caller cannot
            // use that stream after this call.
            using (var sr = new StreamReader(stream))
            {
                //searching [LIB] section
                while (true)
                {
                    string readLine = sr.ReadLine();
                    // Header matching ignores case and leading whitespace. If there is no [LIB]
                    // line, the reader reaches the end of the text, and the next loop stops on its
                    // first read.
                    if (readLine == null || Regex.Match(readLine, @"^\s*\[LIB\]", RegexOptions.IgnoreCase).Success)
                        break;
                }

                //searching lzg, adv and core versions
                while (!(lzgVersionRead && advVersionRead && coreVersionRead))
                {
                    string readLine = sr.ReadLine();
                    // Any bracketed word header, such as [Limits], ends the LIB section.
                    if (readLine == null || Regex.Match(readLine, @"^\s*\[\w+\]", RegexOptions.IgnoreCase).Success)
                        break;

                    //searching lzg version
                    if (!lzgVersionRead)
                    {
                        // Only the ver line uses semicolons, which are turned into dots: "ver =
                        // 4;1;0;9" gives 4.1.0.9. The first matching line wins, because the flag
                        // skips later matches.
                        Match matchVerLine = Regex.Match(readLine, @"^\s*ver\s*=\s*(?<version>\d+;\d+;\d+;\d+)", RegexOptions.IgnoreCase);
                        if (matchVerLine.Success)
                        {
                            lzgFileVersions.LzgVersion = matchVerLine.Groups["version"].Value.Replace(';', '.');
                            lzgVersionRead = true;
                        }
                    }
                    //searching adv version
                    if (!advVersionRead)
                    {
                        // The adv and core values must already be four dotted numbers; a value in
                        // any other form does not match and leaves that version unset.
                        Match matchAdvLine =
                            Regex.Match(readLine, @"^\s*adv\s*=\s*(?<version>\d+\.\d+\.\d+\.\d+)", RegexOptions.IgnoreCase);
                        if (matchAdvLine.Success)
                        {
                            lzgFileVersions.AdvVersion = matchAdvLine.Groups["version"].Value;
                            advVersionRead = true;
                        }
                    }
                    //searching core version
                    if (!coreVersionRead)
                    {
                        Match matchAdvLine =
                            Regex.Match(readLine, @"^\s*core\s*=\s*(?<version>\d+\.\d+\.\d+\.\d+)", RegexOptions.IgnoreCase);
                        if (matchAdvLine.Success)
                        {
                            lzgFileVersions.CoreVersion = matchAdvLine.Groups["version"].Value;
                            coreVersionRead = true;
                        }
                    }
                }
            }
            return lzgFileVersions;
        }

        /// <summary>
        /// Получает <see cref="LzgFileVersions"/> из lzg-файла.
        /// </summary>
        /// <param name="lzgFilePath">Файл lzg.</param>
        public static LzgFileVersions ExtractVersionsFromLzgFile(string lzgFilePath)
        {
            if (lzgFilePath == null)
                throw new ArgumentNullException("lzgFilePath");
            if (!File.Exists(lzgFilePath))
                throw new FileNotFoundException();

            // The file is opened for reading and released after the scan, even when the scan
            // throws.
            using (var stream = File.OpenRead(lzgFilePath))
            {
                return ExtractVersionsFromLzgFile(stream);
            }
        }
    }

    /// <summary>
    /// Инкапсулирует версии ПО lzg-файла и загрузчика.
    /// </summary>
    [Serializable]
    public class LzgFileVersions
    {       
        /// <summary>Получает или задает версию библиотеки(lzg-файла).</summary>            
        public CZGVersion LzgVersion { get; set; }
        
        /// <summary>Получает или задает версию загрузчика(adv-файла).</summary>                        
        public CZGVersion AdvVersion { get; set; }

        /// <summary>Получает или задает версию прошивки core-файла.</summary>                        
        public CZGVersion CoreVersion { get; set; }
    }
}
