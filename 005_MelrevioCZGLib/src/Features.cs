/*
 * Collects the library's shared constants: size and count limits, grid colours and fonts, number
 * format strings, file extensions and file dialog filters, regex patterns, default paths and
 * network values, plus password properties that forward to the common library. Apart from the four
 * properties and the nested enum, every member is a const or a readonly field set when the class
 * is first used. Static initializers run top to bottom, so a field built from another, such as the
 * extended-block pattern built from NamePostfixExtendedBlock, needs its source declared earlier;
 * with that order the pattern ^.+_Extended\d+$ matches Input_Extended2 but not Input_Extended. If
 * any initializer throws, for example a resource or font lookup, every later access to Features
 * fails with TypeInitializationException.
 */
namespace Melrevio.CZGLib {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.IO.Ports;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using System.Xml.Linq;

    using Melrevio.CZGLib.CZG.Version;

    using Microsoft.Win32;

    public static class Features {
        /// <summary>
        /// Declared const, like the three below it, so the value is copied into calling assemblies
        /// at compile time and changing it needs them rebuilt, whereas the static readonly fields
        /// are read at run time. Computed as 1024 * 1024 * 1024 = 1,073,741,824 bytes, and the cast
        /// makes the product a long.
        /// </summary>
        public const long MinimumStorageSize = (1024 * 1024) * (long)(1024);
        public const int MaxPathLength = 248;
        public const string LogFileExtension = ".log";
        public const string LzgFileExtension = ".lzg";

        // Множество сегментов ПО.
        public static bool CRC {
            // Plain auto-property shared by the whole process; it stays false until some code sets
            // it.
            get;
            set;
        }

        // Пароль на открытие настроек.
        public static string ConfPass {
            // Reads and writes pass straight through to the common library's static, so both
            // assemblies always see one value and this class keeps no copy of its own.
            get { return Melrevio.Common.Common.ConfPass; }
            set { Melrevio.Common.Common.ConfPass = value; }
        }

        // !Пароль, зашитый для ускоренного открытия.
        public static string CorePass {
            get { return Melrevio.Common.Common.CorePass; }
            set { Melrevio.Common.Common.CorePass = value; }
        }

        // Пароль на БД.
        public static string DBPass {
            get { return Melrevio.Common.Common.DBPass; }
            set { Melrevio.Common.Common.DBPass = value; }
        }

        /// <summary>
        /// Parsed once through CZGVersion's explicit string conversion while Features initializes;
        /// if that conversion throws, the class as a whole becomes unusable.
        /// </summary>
        public static readonly CZGVersion LastSupportedCoreVersion = (CZGVersion)"7.1.0.9";

        public static readonly CZGVersion CalcBlockSupportedVersion = (CZGVersion)"4.5.1.3";

        public static readonly CZGVersion ControlECKByIEC61850Supported = (CZGVersion)"4.5.1.1";

        public static readonly int MaxServerCount = 50;
        public static readonly int MaxStrLengthUdpRequest = 256;

        public static readonly int MaxTerminalCount = 256;
        public static readonly int MinTerminalAddress = 1;
        public static readonly int MaxTerminalAddress = 247;
        /// <summary>
        /// SystemColors.Control and ControlText follow the Windows colour scheme, unlike the fixed
        /// named colours used for the other cell states below.
        /// </summary>
        public static readonly Color ReadOnlyCellBackColor = SystemColors.Control;
        public static readonly Color ReadOnlyCellForeColor = SystemColors.ControlText;
        public static readonly Color ReadWriteCellBackColor = Color.White;
        public static readonly Color ChangedCellForeColor = Color.Red;
        public static readonly Color ChangedCellBackColor = Color.LightPink;
        public static readonly Color NotEnabledBackColor = Color.LightGray;
        public static readonly Color NotEnabledForeColor = Color.Gray;

        public static readonly int FormatDoubleDigit = 6;
        /// <summary>
        /// Standard .NET numeric format strings: N with a digit count adds group separators and
        /// that many decimals, so 1234.5 with N2 gives 1,234.50 under en-US, while N0 rounds it to
        /// a whole number.
        /// </summary>
        public static readonly string IntegerParameterFormat = "N0";
        public static readonly string DoubleParameterFormatN1 = "N1";
        public static readonly string DoubleParameterFormatN2 = "N2";
        public static readonly string DoubleParameterFormatN3 = "N3";
        public static readonly string DoubleParameterFormatN4 = "N4";
        public static readonly string DoubleParameterFormatN6 = "N6";
        /// <summary>
        /// E without a precision uses six decimals, so 1234.5 becomes 1.234500E+003.
        /// </summary>
        public static readonly string ExpParameterFormatE3 = "E";
        public static readonly int DoubleParameterPrecision = 4;
        /// <summary>
        /// One step equals 10 to the power of minus four, matching the four decimals of
        /// DoubleParameterPrecision.
        /// </summary>
        public static readonly double SettingValueStep = 0.0001;

        /// <summary>
        /// Ends with a backslash, so a file name can be appended to it directly.
        /// </summary>
        public static readonly string OscillPath = "C:\\OSCILL\\";
        /// <summary>
        /// These extensions include the leading dot, so they compare directly with what
        /// Path.GetExtension returns and can be appended to a base name as they are.
        /// </summary>
        public static readonly string CffFileExtension = ".cff";
        public static readonly string DatFileExtension = ".dat";
        public static readonly string DNumberFileExtension = ".d00";
        public static readonly string CfgFileExtension = ".cfg";
        public static readonly string InfFileExtension = ".inf";
        public static readonly string HdrFileExtension = ".hdr";
        public static readonly string DzgFileExtension = ".dzg";
        public static readonly string LsfFileExtension = ".lsf";
        public static readonly string CzgFileExtension = ".czg";
        public static readonly string ArhFileExtension = ".arh";
        public static readonly string XmlFileExtension = ".xml";
        public static readonly string ZipFileExtension = ".zip";
        public static readonly string BmpFileExtension = ".bmp";
        public static readonly string BakFileExtension = ".bak";
        public static readonly string TxtFileExtension = ".txt";
        public static readonly string IniFileExtension = ".ini";
        public static readonly string XlsxFileExtension = ".xlsx";
        public static readonly string HtmlFileExtension = ".html";
        public static readonly string OscFileExtension = ".OSC";
        public static readonly string PngFileExtension = ".png";
        public static readonly string JpgFileExtension = ".jpg";
        public static readonly string DocxFileExtension = ".docx";
        public static readonly string ConfigFileExtension = ".config";
        public static readonly string FlcFileExtension = ".flc";
        public static readonly string HFTFileExtension = ".hft";

        /// <summary>
        /// Wildcard search patterns; *.d* matches not only numbered files such as .d00 but also
        /// .dat and .dzg.
        /// </summary>
        public static readonly string AllDNumberFilter = "*.d*";
        /// <summary>
        /// Written without the leading dot, so code that builds a file name from it must add one.
        /// </summary>
        public static readonly string FlrFileExtension = "flr";
        public static readonly string AllTxtFilter = "*.txt";
        public static readonly string AllZipFilter = "*.zip";
        public static readonly string AllLzgFilter = "*.lzg";
        public static readonly string AllCzgFilter = "*.czg";
        public static readonly string AllBmpFilter = "*.bmp";
        public static readonly string AllXmlFilter = "*.xml";
        public static readonly string AllArhFilter = "*.arh";
        public static readonly string AllFlcFilter = "*.flc";
        /// <summary>
        /// Each String*Filter is a description|pattern pair in the form FileDialog.Filter expects,
        /// and the part before the bar is the text the user sees.
        /// </summary>
        public static readonly string StringZipFilter = "*.zip|*.zip";
        public static readonly string StringLogFilter = "*.log|*.log";
        public static readonly string StringArhFilter = "*.arh|*.arh";
        public static readonly string StringHftFilter = "*HFT|*.hft";
        public static readonly string StringLzgFilter = "*.lzg|*.lzg";
        public static readonly string StringTxtFilter = "*.txt|*.txt";
        public static readonly string StringXmlFilter = "*.xml|*.xml";
        public static readonly string StringCfgFilter = "*.cfg|*.cfg";
        public static readonly string StringExeFilter = "*.exe|*.exe";
        public static readonly string StringFlcFilter = "*.flc|*.flc";
        public static readonly string StringLicenseFilter = "License|*.lic";
        public static readonly string StringMdbFilter = "*.mdb|*.mdb";
        public static readonly string StringCzgFilter = "*.czg|*.czg";
        /// <summary>
        /// These filters come from the resource file and are read once during initialization, so
        /// later changes to the UI culture do not change their text.
        /// </summary>
        public static readonly string StringAllFilesFilter = Melrevio.CZGLib.Properties.Resources.Export_AllFilter;
        public static readonly string StringXlsxFilter = Melrevio.CZGLib.Properties.Resources.Export_XlsxFilter;
        public static readonly string StringHtmlFilter = Melrevio.CZGLib.Properties.Resources.Export_HtmlFilter;
        public static readonly string StringFullXmlFilter = Melrevio.CZGLib.Properties.Resources.ExportImport_XMLFilter;
        public static readonly string StringFullCsvFilter = Melrevio.CZGLib.Properties.Resources.CsvFilter;

        public static readonly string CidFileExtension = ".cid";

        public static readonly int MaxGroupsCount = 100;
        public static readonly int MaxPageSettingsCount = 10;
        public static readonly int MaxSignalNameLength = 127;
        public static readonly int MaxOpenFormsCount = 20;
        public static readonly int MaxControlSignalNameLength = 64;

        public static readonly int ImosDividerHeight = 14;
        public static readonly int MaxStrLength = 256;

        /// <summary> Лог листинг </summary>
        public static readonly List<string> LogList = new List<string>();

        public static readonly int MoveVectorPixel = 2;

        public static readonly int maxUdfCoeff = 10000;

        /// <summary> Группа администратора из неизменяемого пользователя </summary>
        public static readonly string AdminGroup = "g_administrator";

        public static readonly string LzgFileName = "Shlib.lzg";
        public static readonly string SpecLzgFileName = "spec.lzg";
        public static readonly string DefaultLicenseFileName = "License.lic";

        /// <summary> Разделяющий символ для тэга </summary>
        public static readonly string PathSeparationSymbol = "->";

        public static readonly int MaxTimeOut = 1000000;
        public static readonly int MinTimeOut = 100;

        public static readonly int MinFtpTimeOut = 5000;
        public static readonly string Rsx_Xml = "_rsx.xml";
        public static readonly string _61850_Xml = "_61850.xml";

        /// <summary> Количество бит в слове </summary>
        public static readonly int WordBitsCount = 16;

        public static readonly string RegFileExtension = ".reg";

        public static readonly string RegMainFile = "_main.reg";

        public static readonly string RswFileExtension = ".rsw";

        public static readonly string TwflXmlFile = "twfl.xml";

        public static readonly string FolderNameOmp = "omp_configs";

        public static readonly int DspFrequency500 = 500;

        public static readonly int DspFrequency600 = 600;

        public static readonly int DspFrequency1000 = 1000;

        public static readonly int DspFrequency1200 = 1200;

        public static readonly int DspFrequency2000 = 2000;

        public static readonly string MaskDefault = "255.255.255.0";

        public static readonly string GateWayDefault = "127.0.0.1";

        public static readonly string SlowLogicXmlFile = "slow_logic_scheme.xml";

        public static readonly int MaxParametersLineForWaveFault = 4;

        public static readonly int MaxParametersLineForOmpOrRas = 10;

        public static readonly string ImosNameEck = "PP";

        public static readonly string ImosNameConsoleEck = "RC";

        /// <summary> Время ожидания ответа терминала (в секундах) </summary>
        public static readonly int MaxTimeWaitTerminal = 50;

        public static readonly string FlrFilePath = "C:\\Results\\";

        public static readonly string DefaultDisc = "C:\\";

        public static readonly string ElectricityMeteringXmlFile = "_electricity_metering.xml";

        /// <summary> Имя типа объекта защиты для электроизмерений </summary>
        public static readonly string ElectricityMeteringProtectName = "b_EMet";

        /// <summary> Постфикс имени для дополнительного блока дискретной фиксации </summary>
        public static readonly string NamePostfixExtendedBlock = "Extended";

        public static readonly string EckPasswordValue = "***";

        public static readonly string UnknownValue = "•••";

        public static readonly string TdspNowMap = "TdspNow.map";
        /// <summary>
        /// A two-part extension: Path.GetExtension on a name ending in .mms.xml returns only .xml,
        /// so matching needs a suffix comparison; the same holds for CidXml.
        /// </summary>
        public static readonly string MmsFileExtension = ".mms.xml";
        public static readonly string CidXml = ".cid.xml";
        public static readonly string EmptyPathMmsClient = "???";
        public static readonly string AddPrefixPathMmsClient = "?";
        /// <summary>
        /// Both fields hold the same one-letter value, so code cannot tell them apart by value
        /// alone.
        /// </summary>
        public static readonly string LzgEmpty = "r";
        public static readonly string CzgReserve = "r";

        // кол-во сигналов в команде
        public static readonly int CommandSetSignalsCount = 16;

        // Регулярное выражение для поиска дополнительного блока дискретной фиксации
        public static readonly string PatternFindExtendedDigitalBlock = "^.+_" + NamePostfixExtendedBlock + "\\d+$";

        // Регулярные выражения для поиска недопустимых символов для имени файла
        public static readonly string PatternFileName = "[^a-zA-Z0-9_.-]";
        /// <summary>
        /// Anchored at ^ and $, so the whole string must match, not just part of it; only letters
        /// and digits are accepted, so colon or hyphen separators fail.
        /// </summary>
        public static readonly string PatternMacAddress = "^[a-zA-Z0-9]*$";
        /// <summary>
        /// _Dev1 and Dev match, but 1Dev fails because the first character must be a letter or an
        /// underscore.
        /// </summary>
        public static readonly string PatternIec61850DeviceName = "^[_a-zA-Z][_a-zA-Z0-9]*$";

        /// <summary>
        /// A match on any character other than a digit, '.' or '-' marks the text invalid; only the
        /// characters are checked here, not the number of octets or their ranges.
        /// </summary>
        public static readonly string PatternIpMaskGatewey = "[^0-9-.]";

        // Недопустимые символы имени объекта защиты ЧЗЗ/ОМП/РАС
        public static readonly string PatternForbiddenProtectObjectValues = @"[\\/*?<>|"":]";

        // имя файла состояния буфера кэширования данных оперативного управления для логических сигналов или команд
        public static readonly string OperationalControlBoolBufferStateFile = "OCSBoolBufDef";

        // имя файла состояния буфера кэширования данных оперативного управления для уставок
        public static readonly string OperationalControlFloatBufferStateFile = "OCSFloatBufDef";

        public static readonly string AFileExtension = ".a";
        public static readonly string OFileExtension = ".o";

        /// <summary>
        /// A relative path with a backslash separator; where it resolves depends on the base
        /// directory callers combine it with.
        /// </summary>
        public static readonly string SclLibrary = "SclLibrary\\lib61850.xml";
        /// <summary>
        /// A string converts implicitly to XNamespace, so qualified element names are formed as
        /// SclNamespace + localName.
        /// </summary>
        public static readonly XNamespace SclNamespace = "http://www.iec.ch/61850/2003/SCL";

        /// <summary>
        /// Accepts printf-style formats with a width and zero decimals, such as %5.0f; %5.2f fails,
        /// and so does %.0f, because \d+ needs at least one digit before the dot.
        /// </summary>
        public static readonly Regex OutputFormat = new Regex(@"^%\d+\.0f$", RegexOptions.Compiled);

        /// <summary>
        /// Environment.SpecialFolder.ProgramFiles depends on process bitness, so a 32-bit process
        /// on 64-bit Windows gets the x86 folder; Application.CompanyName is read from the entry
        /// assembly when Features initializes.
        /// </summary>
        public static readonly string DefaultPathSybenorLocator = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles),
                                                                                    Application.CompanyName,
                                                                                    "SYBENOR-LOCATOR",
                                                                                    "SYBENOR-LOCATOR.exe");

        /// <summary>
        /// Built from DefaultDisc, which is declared earlier and so is already set; the x86 folder
        /// name is fixed here rather than asked from the system.
        /// </summary>
        public static readonly string DefaultPathx86SybenorLocatorViewer = System.IO.Path.Combine(DefaultDisc,
                                                                                 "Program Files (x86)",
                                                                                   Application.CompanyName,
                                                                                 "SYBENOR-LOCATOR",
                                                                                 "Sybenor.Locator.Viewer.exe");

        public static readonly string DefaultPathx86SybenorLocator = System.IO.Path.Combine(DefaultDisc,
                                                                                 "Program Files (x86)",
                                                                                   Application.CompanyName,
                                                                                 "SYBENOR-LOCATOR",
                                                                                 "SYBENOR-LOCATOR.exe");


        /// <summary>
        /// Each font is created once and shared by every user of Features, so disposing one in
        /// calling code would break all its other users.
        /// </summary>
        public static readonly Font TimesNewRoman8 = new Font(new FontFamily("Times New Roman"), 8);
        public static readonly Font TimesNewRoman10 = new Font(new FontFamily("Times New Roman"), 10);
        public static readonly Font TimesNewRoman12 = new Font(new FontFamily("Times New Roman"), 12);
        public static readonly Font TimesNewRoman14 = new Font(new FontFamily("Times New Roman"), 14);
        public static readonly Font SansSerif9 = new Font(new FontFamily("Microsoft Sans Serif"), 9);
        public static readonly Font TimesNewRoman12Bold = new Font(new FontFamily("Times New Roman"), 12, FontStyle.Bold);
        /// <summary>
        /// The standard long time pattern, so the output depends on the current culture, for
        /// example 14:05:09 under ru-RU.
        /// </summary>
        public static readonly string TimeFormat = "T";

        /// <summary>
        /// One millionth, a hundred times smaller than SettingValueStep.
        /// </summary>
        public static readonly double Tolerance = 1E-06;
        public static readonly int MinSize = 10;

        /// <summary>
        /// Composite format strings: string.Format with 3 puts 3 into the third octet, and
        /// EthernetInterfaceNameDefault with 1 gives Ethernet W1.
        /// </summary>
        public static readonly string IpDefault = @"192.168.{0}.101";
        public static readonly string EthernetInterfaceNameDefault = @"Ethernet W{0}";
        public static readonly string GateWayNetWorkDefault = "0.0.0.0";
        public static readonly string None = "none";

        // Functionality codes of the Pro KEU licence that 031's LogicElementsEditor2 compares with the client's FuncCode;
        // no value is shown anywhere, so they are negative: no function code a terminal reports is one of them.
        public enum CzgProKEUFuncCode2 {
            NAP_UIN = -13,
            MAI = -14
        }
    }
}
