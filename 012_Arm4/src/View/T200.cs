/*
 * Models one connected or offline protection terminal: it downloads the terminal's ini, version,
 * configuration archive and library files, unpacks the archive into a temporary folder, and builds
 * a CzgConfig2 and its logic schemes from it. Most members derive paths, version flags and menu
 * states from Config, so LoadConfiguration or OpenConfiguration must have run before they are
 * used. Writing runs the other way: the edited configuration is saved and packed back into its
 * archive, uploaded under C:\tmp, renamed into place, and then a command word in the terminal
 * memory map is written and polled until it reports a result. Static helpers unzip an offline
 * folder, pick the right archive and create a terminal through OpenOfflineConfiguration.
 * Authorization, password checks, report menu items, and collection of security log and diagnostic
 * files complete the terminal's services.
 */
using static Melrevio.Common.Types;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Arm4.Model;
using Arm4.View.Classes;
using Arm4.View.Settings;
using Cfg.IO;
using Cfg.Modbus;
using Cfg.Properties;
using Syrotec.AltFXtension;
using Melrevio.Archiver;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Hdr;
using Melrevio.CZGLib.CZG2.Inf;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.IEC61850Model;
using Melrevio.CZGLib.LIB61850;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.DigitalInterfaceUnit;
using Melrevio.CZGLib.LZG2.Memory;
using Melrevio.CzgServices.DocxGenerator;
using Melrevio.CzgServices.Reports;
using Melrevio.CzgServices.Reports_v6;
using Melrevio.CzgServices.Reports_v6.ModbusDataDescription;
using Melrevio.CzgServices.Reports_v6.Protocol104DataReport;
using Melrevio.Switch;
using IEC61850TreeModel.Classes;
using Ionic.Zip;

namespace Arm4.View
{
    /// <summary>
    /// Overrides TerminalBase's hooks for loading and writing configurations, authorization and
    /// password confirmation with behaviour for this terminal family; one instance keeps one
    /// Config, one MemoryMap and one set of downloaded file copies.
    /// </summary>
    internal class T200 : TerminalBase
    {
        /// <summary>
        /// Assigned by OpenConfiguration, or by InitDesignMode as an empty configuration, and
        /// disposed and set to null in OnUninitializing; members that reach it with plain member
        /// access throw while it is null.
        /// </summary>
        public CzgConfig2 Config { get; protected set; }
        public bool Cfg04 => Config?.CzgVersion >= (CZGVersion)"4.5.0.4";
        public bool Cfg05 => Config?.CzgVersion >= (CZGVersion)"4.5.0.5";
        public bool Cfg06 => Config?.CzgVersion >= (CZGVersion)"4.5.0.6";
        public bool Cfg07 => Config?.CzgVersion >= (CZGVersion)"4.5.0.7";
        public bool Cfg08 => Config?.CzgVersion >= (CZGVersion)"4.5.0.8";
        public bool Cfg7109And8002 => Config?.CzgVersion >= (CZGVersion)"4.5.0.9" && Config?.CzgVersion != (CZGVersion)"5.0.0.0" && Config?.CzgVersion != (CZGVersion)"5.0.0.1";
        public bool Cfg8001Or8002 => Config?.CzgVersion == (CZGVersion)"5.0.0.1" || Config?.CzgVersion == (CZGVersion)"5.0.0.2";
        public bool Cfg300 => Config?.CzgVersion >= (CZGVersion)"5.0.0.0";
        public bool Cfg11AndNot8000 => Config?.CzgVersion >= (CZGVersion)"4.5.1.1" && !Cfg300;
        /// <summary>
        /// These four flags delegate to Config's own version predicates and fall back to false
        /// through the null-coalescing operator when no configuration is loaded.
        /// </summary>
        public bool Cfg11And8003 => Config?.Is4511Or5003 ?? false;
        public bool Cfg10And8003 => Config?.Is4510Or5003 ?? false;
        public bool Cfg12AndNot8000 => Config?.Is4512Not5000 ?? false;
        public bool Cfg12And8003 => Config?.Is4512Or5003 ?? false;

        public bool HasAddNodes61850 => Config != null &&
                                        new[] { "4.5.0.7", "4.5.0.8", "5.0.0.0", "5.0.0.1" }.Contains(Config.CzgVersion.ToString());

        public bool Cfg08AndDisabledInterface => Config?.CzgVersion <= (CZGVersion)"4.5.0.8" && !WriteEnabled;

        /// <summary>
        /// Root of every terminal-side path built by the properties below; the terminal file system
        /// is addressed with drive-letter paths over the connection.
        /// </summary>
        public readonly string LocalDisk = @"C:\";

        /// <summary>
        /// Describes the terminal memory blocks; Init must succeed before any block read, which
        /// LoadConfiguration and Authorization both ensure, and InitSubbuffers needs the loaded
        /// Config, so it runs after OpenConfiguration.
        /// </summary>
        public readonly MemoryMap MemoryMap = new MemoryMap();

        /// <summary>
        /// Filled by LoadConfiguration from the ConfigDescription and ProtectDescription memory
        /// blocks before the configuration archive is opened.
        /// </summary>
        public readonly ConfigDescriptionBuffer ConfigDescription = new ConfigDescriptionBuffer();

        /// <summary>
        /// Created once in the constructor with this terminal and used to read and write the pcap
        /// recording block in StartRecordingPcapAction.
        /// </summary>
        public readonly T200Buffer T200Buffer;

        /// <summary>
        /// Last result code delivered through ProtectedSessionFeedback; CheckAuthorization resets
        /// it to Ok before pushing the callback and reads it after the authorization work ends.
        /// </summary>
        private ClientMsgResultCodes _code;

        public ShIniFile ShIniFile { get; private set; }
        /// <summary>
        /// Rebuilt from the downloaded version.ini whenever LoadConfiguration receives a fresh copy
        /// or none exists yet.
        /// </summary>
        public VersionFile VersionFile { get; private set; }

        public LogicScheme HardLogicScheme { get; set; }

        /// <summary>
        /// Holds the flexible logic, either loaded from its own file or filled with elements taken
        /// out of the hard scheme; it is bound to Config's logic elements and follows their
        /// renames.
        /// </summary>
        public LogicScheme FlexLogicScheme { get; set; }

        /// <summary>
        /// Created whenever the configuration supports slow logic and names a scheme file, even if
        /// that file is missing from the archive, so it can be empty but bound.
        /// </summary>
        public LogicScheme SlowLogicScheme { get; set; }

        public override bool UseSettingGroups
            => Config != null && (!Cfg07 && ShIniFile?.SettingsGroups?.Any() == true || Cfg07 && Config.SettingSuiteList.Count > 1);

        /// <summary>
        /// Zero-based index of the active group taken from the same source UseSettingGroups uses;
        /// LoadSettingsGroups and SaveSettingsGroups compare it with loop indexes starting at zero.
        /// </summary>
        public int ActiveGroup
        {
            get { return Cfg07 ? Config.SettingSuiteList.ActiveSettingsIndex : ShIniFile.ActiveSettingsGroup; }
        }

        public override string ActiveSettingGroupName
        {
            // Uses null-conditional access on both branches, so a missing active suite or a
            // missing sh.ini gives null rather than an exception.
            get { return Cfg07 ? Config.SettingSuiteList.ActiveSettings?.Name : ShIniFile?.ActiveSettingGroupTitle; }
        }

        /// <summary>
        /// Set only by LoadConfiguration when HasAddNodes61850 holds and lib61850.xml downloads
        /// successfully; otherwise it keeps its earlier value.
        /// </summary>
        public Lib61850 Lib61850 { get; private set; }

        public ArmIdentificator ArmIdentificator { get; private set; }

        /// <summary>
        /// While false DetectChangedConfiguration returns false without contacting the terminal.
        /// </summary>
        public bool EnabledCheckConfigurationChanged { get; set; }

        /// <summary>
        /// Keeps only the file name of the local archive path: a ConfigFileName of D:\data\term.arh
        /// gives C:\term.arh.
        /// </summary>
        public string FullConfigName => LocalDisk + Path.GetFileName(ConfigFileName);

        public string FullLzgName => LocalDisk + "shlib.lzg";

        public string FullSpecLzgName => LocalDisk + "work\\spec.lzg";

        /// <summary>
        /// Built from the configuration file named in the connection description: term.czg gives
        /// C:\term_rsx.xml.
        /// </summary>
        public string FullRsxXmlName => LocalDisk + Path.GetFileNameWithoutExtension(Connection.Description.ConfigFile) + "_rsx.xml";

        public string FullLzgXmlName => LocalDisk + "shlib.xml";

        public string FullLib61850Name => LocalDisk + "lib61850.xml";

        public string FullMeasurementLoggerPath => LocalDisk + "reg_meas";

        public string OpControlBoolFilePath => LocalDisk + "OCSBoolBuf";

        public string OpControlFloatFilePath => LocalDisk + "OCSFloatBuf";

        /// <summary>
        /// Null without a connection. With the registrator journal enabled the extension is dropped
        /// and RegMainFile appended under C:\Oscill\; otherwise only the extension changes to
        /// RegFileExtension, so term.czg gives C:\Oscill\term plus that extension.
        /// </summary>
        public string FullRegName => Connection == null
            ? null
            : (Config?.IsRegJournalEnabled() == true
               ? (LocalDisk + "Oscill\\" + Path.GetFileNameWithoutExtension(Connection.Description.ConfigFile) + Melrevio.CZGLib.Features.RegMainFile)
               : (LocalDisk + "Oscill\\" + Path.ChangeExtension(Connection.Description.ConfigFile, Melrevio.CZGLib.Features.RegFileExtension)));

        /// <summary>
        /// Lists one registrator journal file per configured journal, numbered from 1; the list
        /// goes into GetTerminalFileListForArchive.
        /// </summary>
        public List<string> RegistarJournalsFiles
        {
            get
            {
                var journalFiles = new List<string>();

                // Only a configuration that reports the journal as disabled takes this early empty
                // result.
                if (Config?.IsRegJournalEnabled() == false)
                {
                    return journalFiles;
                }

                // With CountJournal 3 and config file term.czg the loop yields C:\Oscill\term_1,
                // term_2 and term_3, each followed by RegFileExtension.
                for (var i = 1; i <= Config.RegistratorParameters.CountJournal; i++)
                {
                    journalFiles.Add(LocalDisk + "Oscill\\" + Path.GetFileNameWithoutExtension(Connection.Description.ConfigFile) + string.Format(@"_{0}", i) + Melrevio.CZGLib.Features.RegFileExtension);
                }

                return journalFiles;
            }
        }

        public string LogicFileName => LocalDisk + Config.Project.LogicFileName;

        public string FullModelName => LocalDisk + Config.Project.Iec61850ModelFileName;

        public string FlexLogicFileName => LocalDisk + Config.Project.FlexLogicFileName;

        public string IniFileName => Cfg300 ? @"C:\boot\sh.ini" : @"C:\sh.ini";

        /// <summary>
        /// Replaces the configuration file's extension with .rsw under C:\switch\, so term.czg
        /// gives C:\switch\term.rsw.
        /// </summary>
        public string FullSwitchRegName => LocalDisk + @"switch\" + Path.ChangeExtension(Connection.Description.ConfigFile, ".rsw");

        /// <summary>
        /// Picks the CID file name from the 61850 additional parameters: position 10 selects naming
        /// by the first IED and position 5 holds the default base name.
        /// </summary>
        public string FullCidName
        {
            get
            {
                var adParList = Config?.EthernetProtocols?.Iec61850?.AdditionalParameters;
                bool val;
                // Taken only for the new 61850 protocol when an eleventh parameter exists and its
                // text parses as true; for example a first IED named IED1 gives C:\IED1.cid, and
                // no IEDs give an empty string.
                if (adParList != null && Config.IsNew61850Protocol() && adParList.Count > 10 && bool.TryParse(adParList[10].Value.ToString(), out val) && val)
                {
                    return Config.IEDContainer?.DevContainer?.IEDs?.Any() == true
                        ? LocalDisk + string.Format(@"{0}.cid", Config.IEDContainer.DevContainer.IEDs.First().Name)
                        : string.Empty;
                }
                // Falls back to the sixth parameter's value: a value Bay1 gives C:\Bay1.cid; with
                // six or fewer... fewer than six parameters the result is an empty string.
                return adParList?.Count > 5
                    ? LocalDisk + string.Format(@"{0}.cid", adParList[5].Value)
                    : string.Empty;
            }
        }

        /// <summary>
        /// Uses the same sixth parameter as FullCidName with the .icd extension, and is empty when
        /// fewer than six parameters exist.
        /// </summary>
        public string FullIcdName =>
            Config?.EthernetProtocols?.Iec61850?.AdditionalParameters != null && Config.EthernetProtocols.Iec61850.AdditionalParameters.Count > 5
                ? LocalDisk + string.Format(@"{0}.icd", Config.EthernetProtocols.Iec61850.AdditionalParameters[5].Value)
                : string.Empty;

        /// <summary>
        /// Older security log names put a dot before the index, the newer template an underscore;
        /// GetSecurityLogFiles fills both with indexes below SecurityLogFileMaxCount.
        /// </summary>
        public string SecurityLogFileNameTemplate => "security_log.{0}";

        public string SecurityLogFileNameTemplateNew => "security_log_{0}";

        public string SecurityLogFolder => LocalDisk + "SEC_LOG\\";

        public string LogFolder => LocalDisk + "LOG\\";

        /// <summary>
        /// GetSecurityLogFiles builds candidate names for indexes 0 through 19.
        /// </summary>
        public int SecurityLogFileMaxCount => 20;

        /// <summary>
        /// Passed to the access buffer's expiration check after a successful login as the warning
        /// window in days.
        /// </summary>
        public int ExpirationLimitDayCount => 5;

        /// <summary>
        /// Paths of the offline registrator and switch files, set when an offline folder is opened;
        /// ImportOfflineTerminalsOfFolder may replace the registrator path with the journal main
        /// file.
        /// </summary>
        public string RegOfflineFileName { get; private set; }

        public List<string> RegJournalsOfflineFilesName { get; private set; }

        public string RswOfflineFileName { get; private set; }

        public override bool CanReAuthorization => HasUser && Config?.CzgVersion >= (CZGVersion)"4.4.0.2";

        /// <summary>
        /// Falls back to 600 seconds when no configuration is loaded, because the whole
        /// null-conditional chain then yields null.
        /// </summary>
        public override int LoginTimeoutInSeconds => Config?.Soft.LoginTimeoutInSeconds_Param.OldValue ?? 600;

        public override bool CanChangePassword => true;

        public bool IsUpdating { get; set; }

        /// <summary>
        /// Reads one word from a fixed offset past the SystemInfo block on every access, so each
        /// use costs a terminal round trip; it is true only when that word equals 1001. Read errors
        /// are logged and give false, as does an uninitialised memory map.
        /// </summary>
        public bool AclVersion
        {
            get
            {
                try
                {
                    if (MemoryMap.SystemInfo == null)
                        return false;

                    // The address is truncated to 16 bits for the read call, and only one word is
                    // requested.
                    var buf = Connection.Client.ReadMemory((ushort)(MemoryMap.SystemInfo.Address + 47), 1);

                    // One word yields two bytes, so shorter or missing data gives false instead of
                    // a parse error.
                    if (buf != null && buf.Length >= 2)
                        return BitConv.GetUInt16(buf, 0) == 1001;
                }
                catch (Exception ex)
                {
                    Logging.ErrorVisible(Resources.ErrorReadingAclVersion, ex);
                }

                return false;
            }
        }

        public string UniqueKey { get; set; }

        public string FlashCardTwflPath { get; set; }

        /// <summary>
        /// Looks up the configured interface whose Index equals the connection description's
        /// interface index; no match or no description gives false, while a null Config throws.
        /// </summary>
        public override bool WriteEnabled => Config.InterfaceList.FirstOrDefault(i => i.Index == TermDescription?.InterfaceIndex)?.ServiceEnable ?? false;

        /// <summary>
        /// Same interface lookup as WriteEnabled, reading the testing-service flag instead.
        /// </summary>
        public override bool WriteControlTestEnabled => Config.InterfaceList.FirstOrDefault(i => i.Index == TermDescription?.InterfaceIndex)?.ISTestingServiceEnabled ?? false;

        /// <summary>
        /// Configurations with the extended service function use the testing flag; all others use
        /// the plain service flag.
        /// </summary>
        public bool ADCServiceModeEnabled => Config.ExtendedServiceFunctionSupported() ? WriteControlTestEnabled : WriteEnabled;

        /// <summary>
        /// Delay value delivered with the last CantOpenSession feedback that carried an int;
        /// CheckAuthorization shows it in the retry message when it is positive.
        /// </summary>
        int _delayBeforeUnlock;

        /// <summary>
        /// A terminal with no connection: a configuration opened from a file, or the designer.
        /// </summary>
        public T200() : this(null)
        {
        }

        /// <summary>
        /// Reporting settings of the terminal (SDI report level, use of primary settings); null
        /// until they are known, which leaves importing settings allowed.
        /// </summary>
        public DerSettings Der { get; set; }

        /// <summary>
        /// True when the terminal's configuration is of CFG41 or later; without it settings are not
        /// imported while the menu is activated.
        /// </summary>
        public bool CFG41 { get; set; }

        /// <summary>
        /// A null connection is accepted; ImportOfflineTerminalsOfFolder and the parameterless
        /// constructor create offline terminals this way.
        /// </summary>
        public T200(TermConnection connection)
            : base(connection)
        {
            // Three default commands; LoadConfiguration may append a pcap command, and
            // UpdateCommandsProperties finds the time command by comparing its Action with
            // SetTimeAction.
            Commands = new List<DropDownItemViewModel>
            {
                new DropDownItemViewModel(Resources.StartOscillMenuItemText, false)
                {
                    ImageFile = "StartOscillImage.png",
                    Action = StartOscillAction
                },
                new DropDownItemViewModel(Resources.ResetAlarmMenuItem, false, "E_ResetMB")
                {
                    ImageFile = "alarm_bell.png",
                    Action = ResetErrorsAction
                },
                new DropDownItemViewModel(Resources.SetDateTimeMenuItem, false, "S_Time")
                {
                    ImageFile = "clock.png",
                    Action = SetTimeAction
                }
            };

            // The helper objects below receive this terminal, so they are created after the
            // command list and flags are set.
            HasStateBar = true;

            ArmIdentificator = new ArmIdentificator(this);

            // Assigned here because the field is readonly and can only be set during construction.
            T200Buffer = new T200Buffer(this);
        }

        /// <summary>
        /// Gives design-time views a non-null empty configuration so bindings on Config do not
        /// fail.
        /// </summary>
        public override void InitDesignMode()
        {
            Config = new CzgConfig2();
        }

        /// <summary>
        /// Reads the TWFL buffer and decodes a path string from its start; a failed read returns
        /// and keeps FlashCardTwflPath unchanged.
        /// </summary>
        public void ReadTwflBuffer()
        {
            var block = MemoryMap.TwflBuffer;

            if (!Connection.ReadMemoryIntoBlock(block))
                return;

            var path = BitConv.GetString(block.Data, 0);

            // A non-empty path no longer than Features.WordBitsCount characters is kept; a bare
            // name with neither ':' nor '.' becomes a drive, so "D" turns into "D:", while "D:\x"
            // stays as is. Empty or too long values fall back to Features.DefaultDisc.
            FlashCardTwflPath = !string.IsNullOrEmpty(path) && path.Length <= Features.WordBitsCount
                ? (!path.Contains(":") && !path.Contains(".") ? (path + ":") : path)
                : Features.DefaultDisc;
        }

        /// <summary>
        /// Downloads ini, version, archive and library files in turn, and records in loadConfig
        /// whether any of them arrived as a new copy; only then, or when nothing is loaded yet, is
        /// the configuration rebuilt.
        /// </summary>
        public override void LoadConfiguration()
        {
            var loadConfig = false;

            base.LoadConfiguration();

            // The core version from the connection description drives these choices because Config
            // may still be null here.
            var currentCoreVersion = (CZGVersion)Connection.Description.CoreVersion;
            var configShIni = currentCoreVersion >= (CZGVersion)"8.0.0.0" ? @"C:\boot\sh.ini" : @"C:\sh.ini";

            var destFileName = GetDataPath(configShIni);
            FileCompleteCode fileCompleteCode;
            // The download's return value is ignored; the ini object is rebuilt when none exists
            // or the completion code says a new file was transferred, and any other code, such as
            // FileInfoEqual, keeps the old object.
            Connection.DownloadFile(configShIni, destFileName, out fileCompleteCode);
            if (ShIniFile == null || fileCompleteCode == FileCompleteCode.FileOperationDone)
            {
                loadConfig = true;
                ShIniFile = new ShIniFile(destFileName);
            }

            var versionFileName = GetDataPath(@"C:\version.ini");
            Connection.DownloadFile(@"C:\version.ini", versionFileName, out fileCompleteCode);
            if (VersionFile == null || fileCompleteCode == FileCompleteCode.FileOperationDone)
            {
                loadConfig = true;
                VersionFile = new VersionFile(versionFileName);
            }

            // The C:\ path is the terminal-side source and the lowercased local data path the
            // target, despite the variable names; a failed download aborts the load with
            // FileUploadException.
            var destConfigFileName = @"C:\" + Connection.Description.ConfigFile;
            var srcConfigFileName = GetDataPath(Connection.Description.ConfigFile.ToLower(CultureInfo.CurrentCulture));
            if (!Connection.DownloadFile(destConfigFileName, srcConfigFileName, out fileCompleteCode))
                throw new FileUploadException(destConfigFileName);

            if (fileCompleteCode == FileCompleteCode.FileOperationDone)
                loadConfig = true;

            // LoadLzgFile reports FileInfoEqual when the local library already matches the
            // terminal's, so an unchanged library does not force a reload.
            if (!LoadLzgFile(currentCoreVersion, out fileCompleteCode))
                throw new FileUploadException(FullLzgName);

            if (fileCompleteCode == FileCompleteCode.FileOperationDone)
                loadConfig = true;

            if (currentCoreVersion >= (CZGVersion)"7.1.0.9" &&
                currentCoreVersion != (CZGVersion)"8.0.0.0" && currentCoreVersion != (CZGVersion)"8.0.0.1")
            {
                var lzgXmlFileName = GetDataPath(@"shlib.xml");

                if (!Connection.DownloadFile(FullLzgXmlName, lzgXmlFileName, out fileCompleteCode))
                    throw new FileUploadException(FullLzgXmlName);

                if (fileCompleteCode == FileCompleteCode.FileOperationDone)
                    loadConfig = true;
            }

            // Order matters here: the memory map must be initialised before the description blocks
            // are read, the descriptions are parsed before the archive opens, and the subbuffers
            // need the opened Config.
            if (Config == null || loadConfig)
            {
                if (!MemoryMap.Init(Connection.Client))
                    throw new InfoException(string.Format(Resources.ErrorInitMemMap0, Connection.Client.Address));

                if (!Connection.ReadMemoryIntoBlock(MemoryMap.ConfigDescription))
                    throw new InfoException(string.Format(Resources.ErrorReadMemoryIntoBlock0, Connection.Client.Address));

                if (!Connection.ReadMemoryIntoBlock(MemoryMap.ProtectDescription))
                    throw new InfoException(string.Format(Resources.ErrorReadProtectDescription0, Connection.Client.Address));

                // The protect description is passed through null-conditional access, so a map
                // without that block still initialises the description buffer.
                ConfigDescription.Init(MemoryMap.ConfigDescription.Data, MemoryMap.ProtectDescription?.Data);

                // The downloaded local archive is opened; OpenConfiguration deletes its unpacked
                // folder when done.
                OpenConfiguration(srcConfigFileName, true);

                MemoryMap.InitSubbuffers(Config);
            }

            // The TWFL path is refreshed on every load, even when the configuration was not
            // rebuilt.
            if (Config.VisibleOMPSupported())
                ReadTwflBuffer();

            if (UseSettingGroups)
            {
                if (Cfg07)
                {
                    SettingGroups = Config.SettingSuiteList
                                          .Select(sg => new DropDownItemViewModel(sg.Name, sg == Config.SettingSuiteList.ActiveSettings)).ToList();
                }
                else
                {
                    LoadSettingsGroups();

                    SettingGroups = ShIniFile.SettingsGroups
                                             .Select(sg => new DropDownItemViewModel(sg.Description, sg.Description == ActiveSettingGroupName)).ToList();
                }

                // Raised for all four properties because the group source may have changed along
                // with the configuration.
                OnPropertyChanged(nameof(UseSettingGroups));
                OnPropertyChanged(nameof(ActiveGroup));
                OnPropertyChanged(nameof(ActiveSettingGroupName));
                OnPropertyChanged(nameof(SettingGroups));
            }

            // Only the four versions in HasAddNodes61850 carry lib61850.xml; a failed download
            // leaves Lib61850 as it was and raises no error.
            if (HasAddNodes61850)
            {
                var curFileName = GetDataPath(@"lib61850.xml");
                if (Connection.DownloadFile(FullLib61850Name, curFileName))
                {
                    Lib61850 = new Lib61850(Config);
                    Lib61850.LoadFromFile(curFileName);
                }
            }

            // The pcap command is appended only when the configuration enables pcap recording.
            if (Config.Soft.RegistratorPcapSettings?.EnabledRegPcap == true)
                Commands.Add(new DropDownItemViewModel(Resources.StartRecordingPcap, false)
                {
                    ImageFile = "network-32.png",
                    Action = StartRecordingPcapAction
                });

            // AnalogInputs is recomputed from Signals on every load so it matches the freshly
            // loaded data sets.
            foreach (var dataSet in Config.Iec61850Settings.DataSets)
                dataSet.AnalogInputs = dataSet.Signals.Where(s => s.IsAnalog).ToList();

            if (Cfg11And8003)
            {
                Modes = new List<DropDownItemViewModel>();

                var signalList = Config.LZGConfig.ServiceList.ToList().Where(signal => signal.VisibleInArm && signal.TypeOfSignal).OrderBy(signal => signal.OrderOfSignal).ToList();

                // Only a culture named exactly "ru" counts, so "ru-RU" gets the short label; in
                // "ru" a signal X whose English name is Y is shown as " X (Y)".
                var isLangRus = Thread.CurrentThread.CurrentCulture.Name == "ru";

                signalList.ForEach(signal =>
                {
                    var name = isLangRus ? $" {signal.Name} ({signal.Name_Param.En})" : $" {signal.Name}";
                    Modes.Add(new DropDownItemViewModel(name, false, signal));
                });

                // The simulation mode block is read into memory for later use; a failed read is
                // not reported here.
                Connection.ReadMemoryIntoBlock(MemoryMap.SimulationMode);
            }
        }

        private bool LoadLzgFile(CZGVersion coreVersion, out FileCompleteCode fileCompleteCode)
        {
            var destLzgFileName = GetDataPath(Features.LzgFileName);

            if (coreVersion >= (CZGVersion)"7.1.0.2")
            {
                if (Connection.Client.IsFileExist(destLzgFileName, FullSpecLzgName))
                {
                    fileCompleteCode = FileCompleteCode.FileInfoEqual;
                    return true;
                }

                return Connection.DownloadFile(FullSpecLzgName, destLzgFileName, out fileCompleteCode, null, null, false);
            }

            if (Connection.Client.IsFileExist(destLzgFileName, FullLzgName))
            {
                fileCompleteCode = FileCompleteCode.FileInfoEqual;
                return true;
            }

            return Connection.DownloadFile(FullLzgName, destLzgFileName, out fileCompleteCode, null, null, false);
        }

        /// <summary>
        /// Only the report menu is built here; report actions read Config when invoked, but the
        /// 61850 report item is added only if Config is already set when this runs.
        /// </summary>
        public override void LoadConfigurationBefore()
        {
            CreateReports();
        }

        public void CorrectEquipmentImosSettings()
        {
            if (Config.CzgVersion < (CZGVersion)"4.5.0.8")
                return;

            foreach (var imos in Config.Matrix.ImosList)
            {
                if (!Config.InfEquipmentImosSettingList.Any(e => e.Imos != null && e.Imos.Equals(imos)))
                    Config.InfEquipmentImosSettingList.Insert(imos.Index, new Melrevio.CZGLib.CZG2.Inf.EquipmentImosSetting(Config.InfEquipmentImosSettingList, imos));
                if (!Config.HdrEquipmentImosSettingList.Any(e => e.Imos != null && e.Imos.Equals(imos)))
                    Config.HdrEquipmentImosSettingList.Insert(imos.Index, new Melrevio.CZGLib.CZG2.Hdr.EquipmentImosSetting(Config.HdrEquipmentImosSettingList, imos));
            }
        }

        /// <summary>
        /// The main archive holds the active group's values at slot 0; with three groups and active
        /// group 1, slot 0 is copied to slot 1, then term_1 fills slot 0 and term_3 fills slot 2.
        /// Any failure resets the active group to 0 and is logged, not rethrown.
        /// </summary>
        void LoadSettingsGroups()
        {
            try
            {
                if (ActiveGroup > 0)
                    CopySettingsGroup(Config, 0, Config, ActiveGroup);

                for (var i = 0; i < ShIniFile.SettingsGroups.Count; i++)
                {
                    if (i == ActiveGroup)
                        continue;

                    // Every dot in the name receives the suffix, so term.arh for group index 1
                    // becomes term_2.arh, and a name with two dots gets the suffix twice.
                    var fileName = Connection.Description.ConfigFile.Replace(".", $"_{i + 1}.").ToLower(CultureInfo.CurrentCulture);
                    var destFileName = GetDataPath(fileName);
                    if (!Connection.DownloadFile(@"C:\" + fileName, destFileName))
                        throw new InfoException(string.Format(Resources.FileUploadError, fileName));

                    string[] arhfiles;
                    string unpackedPath;
                    // Each group archive stores its values at slot 0, which is copied into slot i
                    // of the main configuration.
                    CopySettingsGroup(LoadConfigFromArh(destFileName, null, out arhfiles, out unpackedPath), 0, Config, i);

                    // The unpacked folder of that group's archive is deleted once its values are
                    // copied.
                    Directory.Delete(Path.GetDirectoryName(arhfiles.First()), true);
                }

                // Marks the merged group values as unchanged so they are not treated as user
                // edits.
                Config.AcceptChanges();
            }
            catch (Exception e)
            {
                ShIniFile.ActiveSettingsGroup = 0;

                Logging.ErrorVisible(Resources.ErrorReadSettingsGroup, e);
            }
        }

        /// <summary>
        /// Copies one group's values from source slot srcIndex to destination slot dstIndex:
        /// protection enable flags, each protection setting's value and nominal value, logic
        /// element settings and calculated measuring settings. Items are matched by Index, settings
        /// by position, so both configurations must share the same structure; source and
        /// destination may be the same object.
        /// </summary>
        private static void CopySettingsGroup(CzgConfig2 source, int srcIndex, CzgConfig2 destination, int dstIndex)
        {
            foreach (var czgProtect in destination.ProtectList)
            {
                var czgProtect2 = source.ProtectList[czgProtect.Index];

                czgProtect.ProtectEnabled_Param.SetValue(dstIndex, czgProtect2.ProtectEnabled_Param.GetValue(srcIndex));
                for (int i = 0; i < czgProtect.Settings.Count; i++)
                {
                    czgProtect.Settings[i].Value_Param.SetValue(dstIndex, czgProtect2.Settings[i].Value_Param.GetValue(srcIndex));
                    czgProtect.Settings[i].NominalValue_Param.SetValue(dstIndex, czgProtect2.Settings[i].NominalValue_Param.GetValue(srcIndex));
                }
            }

            foreach (var item in destination.LogicElements.Where(e => e.SettingValue_Param != null))
                item.SettingValue_Param.SetValue(dstIndex, source.LogicElements[item.Index].SettingValue_Param.GetValue(srcIndex));

            foreach (var cms in destination.CalculatedMeasuringSettingList)
                cms.Value_Param.SetValue(dstIndex, source.CalculatedMeasuringSettingList[cms.Index].Value_Param.GetValue(srcIndex));
        }

        /// <summary>
        /// Unpacks the archive, loads Config, the hard, flexible and slow logic schemes, and
        /// per-version extras; ConfigFileName is set to the archive path so later saves pack back
        /// into it.
        /// </summary>
        public void OpenConfiguration(string arhFileName, bool connected, string lzgFileName = null)
        {
            string[] arhfiles;
            string unpackedPath;

            Config = LoadConfigFromArh(arhFileName, lzgFileName, out arhfiles, out unpackedPath);

            var len = Config.CzgVersion >= (CZGVersion)"5.0.0.0" ? 32 : 16;

            ConfigFileName = arhFileName;

            if (!string.IsNullOrEmpty(Config.Project.LogicFileName))
            {
                var logicFileName = Path.Combine(unpackedPath,
                    Config.CzgVersion >= (CZGVersion)"4.5.0.8" ?
                    Config.Project.LogicFile.SchemeFileName :
                    Config.Project.LogicFile.HardFileName);

                HardLogicScheme = new LogicScheme(this, false);
                HardLogicScheme.Load(logicFileName, len);
            }

            if (Config.UseFlexLogic && !string.IsNullOrEmpty(Config.Project.FlexLogicFileName))
            {
                // The flexible logic file is found by a case-insensitive suffix match among the
                // unpacked files; First throws if none matches.
                var flexLogicFileName = arhfiles.First(f => f.EndsWith(Config.Project.FlexLogicFileName, true, CultureInfo.InvariantCulture));

                FlexLogicScheme = new LogicScheme(this, false);
                FlexLogicScheme.Load(flexLogicFileName, len);
                // Renaming a logic element in Config then reaches the flexible scheme through this
                // subscription.
                Config.LogicElements.ElementNameChanged += FlexLogicScheme.LogicElementFsNameChanged;
            }

            if (HardLogicScheme != null && Config.CzgVersion >= (CZGVersion)"4.5.0.8")
            {
                var flexLogicContainer = HardLogicScheme.Elements.FirstOrDefault(e => e.Type == "FlexLogicContainer");
                if (flexLogicContainer != null)
                    FlexLogicScheme?.Elements.AddRange(HardLogicScheme.Elements.Where(e => e.IsFlex || (e.Parent?.IsFlex ?? false)));
                HardLogicScheme.Elements.RemoveAll(e => e.IsFlex || (e.Parent?.IsFlex ?? false));
            }

            // Binding runs after the elements were moved, so elements taken from the hard scheme
            // are bound as well.
            FlexLogicScheme?.BindingWithCzgLogicElements(Config);

            if (Config.SlowLogicSupported() && !string.IsNullOrEmpty(Config.Project.SlowLogicSchemeFileName))
            {
                var destLogicFileName = Path.Combine(unpackedPath, Config.Project.SlowLogicSchemeFileName);

                SlowLogicScheme = new LogicScheme(this, true);
                if (!File.Exists(destLogicFileName))
                    Logging.InfoVisible(string.Format(Resources.FileNotFoundInArchive0, destLogicFileName));
                else
                    SlowLogicScheme.Load(destLogicFileName, len);        
                // Binding runs even when the file was missing, leaving an empty scheme tied to the
                // configuration.
                SlowLogicScheme.BindingWithCzgLogicElements(Config);
            }

            // Any configuration with more than one suite gets a group menu here, including offline
            // ones opened without LoadConfiguration.
            if (Config.SettingSuiteList.Count > 1)
            {
                SettingGroups = Config.SettingSuiteList.Select(sg => new DropDownItemViewModel(sg.Name, sg == Config.SettingSuiteList.ActiveSettings)).ToList();

                OnPropertyChanged(nameof(UseSettingGroups));
                OnPropertyChanged(nameof(ActiveGroup));
                OnPropertyChanged(nameof(ActiveSettingGroupName));
                OnPropertyChanged(nameof(SettingGroups));
            }

            if (Cfg7109And8002 && !Cfg300)
                Config.UpdateInterfacesPresence();

            if (Config.VisibleOMPSupported())
            {
                Config.WaveFaultLocationParameters.UpdateImosOscillographyEnabled(true);
                Config.WaveFaultLocationParameters.UpdateChainOscillographyEnabled();
            }

            // For each line interface signal n, counted from zero, one receive and one transmit
            // test command are added with the label number n + 1; with 4 signals the labels run
            // from 1 to 4.
            if (Config.DIUSupported() && Config.BlockList.LineInterfaceBlock != null)
                Enumerable.Range(0, Config.BlockList.LineInterfaceBlock.SignalsCount).Each(n =>
                {
                    Config.BlockList.LineInterfaceBlock.ReceiverCommands.Add(new LzgLineInterfaceTestCommand(string.Format(CultureInfo.CurrentCulture, Melrevio.CZGLib.Properties.Resources.UpaskReciever_RecieveCmd, (n + 1)), n));
                    Config.BlockList.LineInterfaceBlock.TransmitterCommands.Add(new LzgLineInterfaceTestCommand(string.Format(CultureInfo.CurrentCulture, Melrevio.CZGLib.Properties.Resources.UpaskTransmitter_SendCmd, (n + 1)), n));
                    Config.UpaskDigitalSettings.Transmitter.Signals.SetRegistrationLinkSignal();
                });

            // The unpacked folder is removed only after every scheme has been read from it;
            // PackingConfig recreates it from the archive when saving.
            Directory.Delete(Path.GetDirectoryName(arhfiles.First()), true);

            arhfiles = null;
        }

        /// <summary>
        /// Disposes the configuration and releases the hard and flexible schemes after the base
        /// class has finished its own teardown.
        /// </summary>
        public override void OnUninitializing(bool isConnectionDispose = true)
        {
            base.OnUninitializing(isConnectionDispose);

            if (Config != null)
            {
                Config.Dispose();
                Config = null;
            }

            HardLogicScheme?.OnUninitializing();
            HardLogicScheme = null;

            FlexLogicScheme?.OnUninitializing();
            FlexLogicScheme = null;
        }

        /// <summary>
        /// File.Exists returns false for null, so omitting the ini path keeps the current
        /// ShIniFile.
        /// </summary>
        public void OpenOfflineConfiguration(string arhFileName, string lzgFileName, string shIniFileName = null, string regFileName = null, string rswFileName = null)
        {
            OpenConfiguration(arhFileName, false, lzgFileName);

            if (File.Exists(shIniFileName))
                ShIniFile = new ShIniFile(shIniFileName);

            RegOfflineFileName = regFileName;

            RswOfflineFileName = rswFileName;
        }

        /// <summary>
        /// The library defaults to Features.LzgFileName next to the archive and must exist. The
        /// archive is unpacked into a fresh random temporary folder, and the first file ending in
        /// the configuration extension is loaded; callers delete the folder through the returned
        /// file list.
        /// </summary>
        private static CzgConfig2 LoadConfigFromArh(string arhFileName, string lzgFileName, out string[] arhfiles, out string unpackedPath)
        {
            var destLzgFileName = lzgFileName ?? Path.Combine(Path.GetDirectoryName(arhFileName), Features.LzgFileName);

            if (!File.Exists(destLzgFileName))
                throw new InfoException(string.Format(Resources.FileNotFound0, destLzgFileName));

            // A random name makes a clash unlikely; an existing folder with that name is still
            // cleared before use.
            var tempFolderName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            unpackedPath = tempFolderName + Path.DirectorySeparatorChar;
            if (Directory.Exists(unpackedPath))
                Directory.Delete(unpackedPath, true);
            Directory.CreateDirectory(unpackedPath);

            arhfiles = ArhFile.UnPack(arhFileName, unpackedPath, ArhPasswordType.Compressed);
            if (arhfiles == null)
                throw new InfoException(string.Format(Resources.ErrorUnpackingArchive0, Path.GetFileName(arhFileName)));

            var configFileName = arhfiles.FirstOrDefault(f => f.EndsWith(Features.CzgFileExtension, true, CultureInfo.InvariantCulture));
            if (configFileName == null)
                throw new InfoException(string.Format(Resources.FileNotFoundInArchive0, Features.CzgFileExtension));

            var newConfig = new CzgConfig2
            {
                IsArm = true,
                IsPreloadCalcMeasuring = IsPreloadCalcMeasuring,
                FileName = configFileName
            };
            try
            {
                newConfig.Load(destLzgFileName, configFileName, true);
                newConfig.LoadDataModelAndMmsClient(arhFileName);
                if (!newConfig.ManufacterInformationList.Any())
                    newConfig.UpdateManufacture();

                // In electronic-key switching mode each suite's key index is resolved against the
                // key list; an index of -1, or one equal to the list count, leaves SourceSignalEck
                // null.
                if (newConfig.SettingSuiteList.SwitchGroupSource == CzgSwitchGroupSourceMode.ECK)
                {
                    foreach (var g in newConfig.SettingSuiteList)
                    {
                        var index = g.ElectronicKeySettingIndex;
                        g.SourceSignalEck = index >= 0 && index < newConfig.ElectronicKeysSettings.ElectronicKeyList.Count ? newConfig.ElectronicKeysSettings.ElectronicKeyList[index] : null;
                    }
                }
            }
            catch (Exception ex)
            {
                newConfig.Dispose();
                newConfig = null;
                // The partly loaded configuration is disposed, then the original exception is
                // rethrown with its stack trace intact; the unpacked folder is left in place.
                ExceptionDispatchInfo.Capture(ex).Throw();
            }

            return newConfig;
        }

        /// <summary>
        /// Reads Ver, VerLzg and VerADV from the Version section of the archive's configuration
        /// file; all three outputs start as null and the first one that fails to parse makes the
        /// result false. The temporary unpack folder is deleted in the finally block on every path.
        /// </summary>
        public static bool ParseArhFileVersions(string filename, out CZGVersion czgVersion, out CZGVersion lzgVersion, out CZGVersion advVersion)
        {
            czgVersion = null;
            lzgVersion = null;
            advVersion = null;

            var tempFolderName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var unpackedPath = tempFolderName + Path.DirectorySeparatorChar;
            if (Directory.Exists(unpackedPath))
                Directory.Delete(unpackedPath, true);
            Directory.CreateDirectory(unpackedPath);
            try
            {
                var resArhfiles = ArhFile.UnPack(filename, unpackedPath, ArhPasswordType.Compressed);

                var configFileName = resArhfiles.FirstOrDefault(f => f.EndsWith(Features.CzgFileExtension, true, CultureInfo.InvariantCulture));
                // A null name from FirstOrDefault also fails this test, so an archive without a
                // configuration file gives false.
                if (!File.Exists(configFileName))
                    return false;

                var etalDoc = new ETALDocument(configFileName);

                var section = etalDoc.GetSection("Version");
                var strVer = ShIniFile.GetStringParameterValue(section, "Ver");
                var strVerLzg = ShIniFile.GetStringParameterValue(section, "VerLzg");
                var strVerAdv = ShIniFile.GetStringParameterValue(section, "VerADV");

                if (!CZGVersion.TryParse(strVer, out czgVersion))
                    return false;

                if (!CZGVersion.TryParse(strVerLzg, out lzgVersion))
                    return false;

                if (!CZGVersion.TryParse(strVerAdv, out advVersion))
                    return false;

                return true;
            }
            finally
            {
                Utility.DeleteRecursiveFolder(unpackedPath, true);
            }
        }

        /// <summary>
        /// Only the ADV version is used: the LZG folder beside the executing assembly is searched
        /// for the latest Russian-language library matching it. Any failure gives an empty string.
        /// </summary>
        public static string FindLibraryLzgFileName(string filename)
        {
            try
            {
                CZGVersion czgVersion;
                CZGVersion lzgVersion;
                CZGVersion advVersion;
                if (!ParseArhFileVersions(filename, out lzgVersion, out czgVersion, out advVersion))
                    return String.Empty;

                var fm = new LZGFilesCollectionManager(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "LZG"));
                var libLzgFileName = fm.GetLatestLzgFilePathByAdv(advVersion, CzgConfigLanguage.Russian);
                return libLzgFileName;
            }
            catch
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Offline save: packing runs with ifOffline set, so setting group archives are not
        /// uploaded; the archive at ConfigFileName must already exist.
        /// </summary>
        public override void SaveConfigFile()
        {
            if (!File.Exists(ConfigFileName))
                throw new InfoException(Resources.SaveConfigError);

            string unpackedPath;
            PackingConfig(out unpackedPath, true);
        }

        /// <summary>
        /// Mirror of LoadSettingsGroups, with slot count used as a spare. With 3 groups and active
        /// 0, slot 0 goes to slot 3, slots 1 and 2 in turn go to slot 0 and are saved as _2 and _3,
        /// and slot 3 then returns to slot 0. With active 1, slot 0 is saved as _1, slot 2 as _3,
        /// and slot 1 finally returns to slot 0.
        /// </summary>
        void SaveSettingsGroups()
        {
            var lastGroupIndex = ShIniFile.SettingsGroups.Count;
            if (ActiveGroup == 0)
                CopySettingsGroup(Config, ActiveGroup, Config, lastGroupIndex);

            for (var i = 0; i < ShIniFile.SettingsGroups.Count; i++)
            {
                if (i == ActiveGroup)
                    continue;

                // The group archive is written beside the main archive, with the same dot
                // replacement as LoadSettingsGroups, so group index 2 of term.arh becomes
                // term_3.arh.
                var fileName = Path.Combine(Path.GetDirectoryName(ConfigFileName), Path.GetFileName(ConfigFileName).Replace(".", $"_{i + 1}.").ToLower(CultureInfo.CurrentCulture));

                //Ставка на запись группы с номером 1
                if (i > 0)
                    CopySettingsGroup(Config, i, Config, 0);

                // The unpacked configuration file is overwritten for each group before being
                // packed under the group's name.
                Config.Save(Config.FileName, true, true);

                if (!ArhFile.PackConf(Config, fileName, Path.GetDirectoryName(Config.FileName)))
                    throw new InfoException(string.Format(Resources.ErrorPackingConfigFile0, i));

                // The file is uploaded under C:\tmp and then renamed, so the final name is only
                // written after a successful upload; a failure of either step throws with the
                // group index.
                var tmpFileName = @"C:\tmp\" + Path.GetFileName(fileName);
                var destFileName = @"C:\" + Path.GetFileName(fileName);
                if (!Connection.UploadFile(fileName, tmpFileName))
                    throw new InfoException(string.Format(Resources.ErrorUploadConfigFileToTerminal0, i));
                if (!Connection.Client.RenameFile(tmpFileName, destFileName))
                    throw new InfoException(string.Format(Resources.ErrorUploadConfigFileToTerminal0, i));
            }

            // Restores slot 0 to the active group's values, or to the spare copy when group 0 is
            // active.
            CopySettingsGroup(Config, ActiveGroup > 0 ? ActiveGroup : lastGroupIndex, Config, 0);
        }

        /// <summary>
        /// Uploads the archive, renames it into C:\config\, writes 1 to the settings command word
        /// and polls every 2 seconds. Status 1 means still running and restarts the inactivity
        /// timer, any other value ends the wait, and only 2 is success. For example, 1 for ten
        /// seconds then 2 returns normally after about twelve.
        /// </summary>
        public override void WriteSettings(string fileName, int timeout)
        {
            var tmpFileName = @"C:\tmp\" + Path.GetFileName(fileName);
            var destFileName = @"C:\config\" + Connection.Description.ConfigFile;
            if (!Connection.UploadFile(fileName, tmpFileName))
                throw new InfoException(Resources.ErrorUploadConfigFileToTerminal);

            if (!Connection.Client.RenameFile(tmpFileName, destFileName))
                throw new InfoException(Resources.ErrorUploadConfigFileToTerminal);

            var commandAddr = MemoryMap.WriteSettingsCmd.Address;
            // Writing 1 starts the terminal-side apply; the same word is then read back for the
            // status.
            if (!Connection.Client.WriteWord(commandAddr, 1))
                throw new InfoException(Resources.ErrorWriteCofigWriteCommand);

            var responseTimeout = TimeSpan.FromSeconds(300);
            var responseTimeWatcher = new Stopwatch();
            responseTimeWatcher.Start();

            var commandExecutionTimeout = TimeSpan.FromSeconds(timeout);
            var watcher = new Stopwatch();
            watcher.Start();
            var status = 0;

            while (watcher.Elapsed < commandExecutionTimeout)
            {
                // A dropped connection returns normally without checking the status.
                if (!Connection.Client.Connected)
                    return;

                Thread.Sleep(2000);

                var data = Connection.Client.ReadMemory((ushort)commandAddr, 1);

                // A failed read does not restart the timer, so timeout seconds of unreadable
                // status end the loop with the last value read.
                if (data == null)
                    continue;

                status = BitConv.GetInt16(data, 0);

                if (status != 1)
                    break;

                watcher.Restart();

                // Status 1 can keep the loop alive indefinitely, so this second watch caps the
                // total wait at 300 seconds.
                if (responseTimeWatcher.Elapsed > responseTimeout)
                    throw new InfoException(Resources.MaxWaitTimeForApplySettings);
            }

            watcher.Stop();
            responseTimeWatcher.Stop();

            // The error text includes the status name, which is that of 0 when no status was ever
            // read.
            if (status != 2)
                throw new InfoException(Resources.ErrorApplyingConfig + Environment.NewLine + StatusWriteSettings.GetNameByCode(status));
        }

        /// <summary>
        /// Packs the edited configuration and applies it; the timeout is the library limit
        /// TimeWaitApplayingSettings when present, otherwise 120 seconds. Any exception, including
        /// a non-numeric limit, is wrapped into an InfoException with its message.
        /// </summary>
        public override void WriteSettings()
        {
            try
            {
                string unpackedPath;
                PackingConfig(out unpackedPath);

                var timeoutLimit = Config.LZGConfig.LimitsList[nameof(Melrevio.CZGLib.Properties.Resources.TimeWaitApplayingSettings)];
                var timeout = timeoutLimit != null ? int.Parse(timeoutLimit.DefaultValue) : 120;
                WriteSettings(ConfigFileName, timeout);

                // The unpacked folder is deleted only when writing succeeded.
                Directory.Delete(unpackedPath, true);
            }
            catch (Exception ex)
            {
                throw new InfoException(string.Format(Resources.MainWindow_SettingsNotRecorded, ex.Message));
            }
        }

        /// <summary>
        /// Stamps the owner record with the logged-in user's name when there is one, and always
        /// with the application's name and version.
        /// </summary>
        void SignConfig()
        {
            if (User != null)
                Config.User.OwnerUser.UserName = User.Name;
            Config.User.OwnerUser.AppName = Application.ProductName;
            Config.User.OwnerUser.AppVersion = Application.ProductVersion;
        }

        /// <summary>
        /// The unpacked folder is the directory of Config.FileName; OpenConfiguration deleted it,
        /// so it is usually recreated here by unpacking ConfigFileName again before saving.
        /// </summary>
        private void PackingConfig(out string unpackedPath, bool ifOffline = false)
        {
            unpackedPath = Path.GetDirectoryName(Config.FileName);
            if (unpackedPath == null)
                throw new ArgumentNullException(nameof(unpackedPath));
            if (!Directory.Exists(unpackedPath))
            {
                Directory.CreateDirectory(unpackedPath);
                ArhFile.UnPack(ConfigFileName, unpackedPath, ArhPasswordType.Compressed);
            }

            // The settings version counter rises on every pack attempt, before anything can fail.
            ++Config.Client.VerConfSetting;

            if (!ifOffline)
                if (UseSettingGroups && !Cfg07)
                    SaveSettingsGroups();

            SignConfig();

            // The third argument is true only when the user settings exist and SaveCzgCompressed
            // is explicitly false.
            Config.Save(Config.FileName, true, Arm4UserSettings.Inst?.SaveCzgCompressed == false);

            if (Cfg07)
            {
                using (var fst = File.Open(Path.Combine(unpackedPath, Config.Project.Iec61850ModelFileName), FileMode.Create, FileAccess.Write))
                {
                    Config.Iec61850Settings.AdditionalNodes.Save(fst);
                }
            }

            // The first file named *_ plus TwflXmlFile anywhere under the folder is overwritten
            // with the wave fault parameters and moved into the OMP folder.
            if (Config.VisibleOMPSupported())
            {
                var ompFolderFilePath = Path.Combine(unpackedPath, Features.FolderNameOmp);
                if (!Directory.Exists(ompFolderFilePath)) 
                    Directory.CreateDirectory(ompFolderFilePath);   
                    
                var xmlFile = Directory.GetFiles(unpackedPath, "*_" + Features.TwflXmlFile, SearchOption.AllDirectories).FirstOrDefault(); // определяем файл с именем по умолчанию
                if (File.Exists(xmlFile))
                {
                    using (var fst = File.Open(xmlFile, FileMode.Create, FileAccess.Write))
                    {
                        Config.WaveFaultLocationParameters.Save(fst);
                    }
                    File.Move(xmlFile, Path.Combine(ompFolderFilePath, Path.GetFileName(xmlFile)));

                    // Collects the FLC files named by the line parameters; FLC files in the folder
                    // that none of them name are deleted, and the named ones that exist are copied
                    // over.
                    var chainOscillographyEnabledFlcFiles =
                        Config.WaveFaultLocationParameters.ParametersLines.SelectMany(x => x.FileNameConfigFlc.Where(z => !string.IsNullOrEmpty(z))).ToList();
                    var flcFilesInFolder = Directory.GetFiles(ompFolderFilePath).Where(x => x.Contains(Features.FlcFileExtension));

                    foreach (var file in flcFilesInFolder)
                    {
                        // The file names are compared case-sensitively.
                        if (!chainOscillographyEnabledFlcFiles.Any(z => Path.GetFileName(z).Equals(Path.GetFileName(file))))
                            File.Delete(file);
                    }

                    foreach (var file in chainOscillographyEnabledFlcFiles.Where(File.Exists))
                        File.Copy(file, Path.Combine(ompFolderFilePath, Path.GetFileName(file)), true);
                }
            }

            // Packs the whole unpacked folder back into the archive at ConfigFileName.
            if (!ArhFile.PackConf(Config, ConfigFileName, unpackedPath))
                throw new InfoException(Resources.ErrorPackingConfigFile);
        }

        /// <summary>
        /// Runs the verifier under a progress window; a null result gives false and no messages
        /// give true. Otherwise the user reviews the messages and, on confirmation, every message
        /// marked Resolve applies its resolution to Config before true is returned.
        /// </summary>
        public bool VerifyConfig(string title = @"")
        {
            CzgConfigVerificationResult msgList = null;

            ProgressView.Execute(Resources.VerifyConfigProgress, () =>
            {
                var verifier = new CzgConfigVerifier();
                msgList = verifier.VerifyForArm(Config);
            }, false, false);

            if (msgList == null)
                return false;

            var messages = msgList.Messages.Select(m => new VerificationMessage(m)).ToList();

            if (!messages.Any())
                return true;

            var res = DialogService.ShowConfigVerifyView(title, messages);

            if (res != true)
                return false;

            foreach (var m in messages.Where(m => m.Resolve))
                m.DoResolve(Config);

            return true;
        }

        /// <summary>
        /// The group is found by its sh.ini description, and its zero-based position is written to
        /// the change command word; an unknown description returns false at once.
        /// </summary>
        public bool ChangeSettingsGroup(string sGroup)
        {
            var groupIndex = ShIniFile.SettingsGroups.Select(s => s.Description).ToList().IndexOf(sGroup);
            if (groupIndex < 0)
                return false;

            var cmdAddr = MemoryMap.ChangeSettingsGroupCmd.Address;
            if (!Connection.Client.WriteWord(cmdAddr, groupIndex))
            {
                Message.Error(Resources.ErrorWritingCommandToChangeTheSettingGroup);
                return false;
            }

            var timeoutLimit = TimeSpan.FromSeconds(120);
            var watcher = new Stopwatch();
            watcher.Start();
            uint status = 0;

            // Polls once per second for at most 120 seconds without restarting the timer; status 1
            // means in progress, 2 success, and any other value or a timeout shows an error and
            // returns false.
            while (watcher.Elapsed < timeoutLimit)
            {
                Thread.Sleep(1000);

                var data = Connection.Client.ReadMemory((ushort)cmdAddr, 1);

                if (data == null)
                    continue;

                status = BitConv.GetUInt16(data, 0);

                if (status != 1)
                    break;
            }

            watcher.Stop();

            if (status != 2)
            {
                Message.Error(Resources.ErrorChangeSettingGroup);
                return false;
            }

            return true;
        }

        public bool DetectChangedActiveGroup()
        {
            if (!Cfg07 || !UseSettingGroups || Config.SettingSuiteList == null || IsUpdating)
                return false;

            if (Connection?.Client?.IsPresent() != true)
                return false;

            if (!Connection.ReadMemoryIntoBlock(MemoryMap.SettingsGroups) || MemoryMap.SettingsGroups.Data.Length < 2)
                return false;

            // The position of the lowest set bit of the 16-bit word is the active index: word
            // 0x0004 gives index 2, which differs from a stored index 0 and returns true after
            // logging the bits; a zero word gives -1 and false.
            var bitArrayVal = BitConverter.ToUInt16(MemoryMap.SettingsGroups.Data, 0);
            var bitArray = new BitArray(new int[] { bitArrayVal });

            var index = bitArray.OfType<bool>().ToList().IndexOf(true);

            if (index != -1 && Config.SettingSuiteList.ActiveSettingsIndex != index)
            {
                Logging.TraceAppMethod($"ActiveSettingsIndex = {Config.SettingSuiteList.ActiveSettingsIndex}" +
                                       $" MemoryMap.SettingsGroups bitArray = {string.Join(" ", bitArray.OfType<bool>().Select(b => b ? "1" : "0").ToArray())}");
                return true;
            }

            return false;
        }

        /// <summary>
        /// Asks the client whether the terminal's copy of the archive differs from the local data
        /// copy; it is checked only with a loaded configuration, the flag enabled and a present
        /// client.
        /// </summary>
        public bool DetectChangedConfiguration()
        {
            if (Config == null || !EnabledCheckConfigurationChanged)
                return false;

            if (Connection?.Client?.IsPresent() != true)
                return false;

            if (Connection.Client.IsHardModifyFile(GetDataPath(ConfigFileName), @"C:\" + Path.GetFileName(ConfigFileName)))
            {
                return true;
            }

            return false;
        }

        public bool StartOscill()
        {
            // Writing 1 to the oscillograph start word triggers a recording; the result is the
            // write's success.
            return Connection.Client.WriteWord(MemoryMap.OscStartAndState.Address, 1);
        }

        public bool ResetErrors()
        {
            //сброс выводов пун
            if (Config.Client.IsDigitalInterfaceUnit)
            {
                // For a digital interface unit the mode word is pulsed to 128 and back to 0 with a
                // 100 ms gap, and neither write result is checked; only the final reset write
                // decides the result.
                Connection.Client.WriteWord(MemoryMap.LineInterfaceTerminalModeState.Address, 128);
                Thread.Sleep(100);
                Connection.Client.WriteWord(MemoryMap.LineInterfaceTerminalModeState.Address, 0);
            }

            return Connection.Client.WriteWord(MemoryMap.ResetErrors.Address, 1);
        }

        void StartOscillAction()
        {
            if (StartOscill())
                Message.Info(Resources.StartOscillSuccess);
            else
                Message.Error(Resources.CommandExecuteError);
        }

        void ResetErrorsAction()
        {
            if(ResetErrors())
                Message.Info(Resources.ResetErrorsSuccess);
            else
                Message.Error(Resources.CommandExecuteError);
        }

        /// <summary>
        /// Reads the DSP sample counter as a 64-bit value and converts it to a time with the
        /// working frequency, then lets the user edit the "G" text; the entered time is parsed in
        /// the current culture.
        /// </summary>
        void SetTimeAction()
        {
            if (!Connection.ReadMemoryIntoBlock(MemoryMap.DspTime))
                return;

            var timeInt = BitConverter.ToInt64(MemoryMap.DspTime.Data, 0);
            var dt = Melrevio.UUtils.DspHelper.SamplesDsp2Time(timeInt, 0, Config.WorkingFrequency.Frequency);

            var dtValue = dt.ToString("G");

            var res = DialogService.ShowRenameDialog(Resources.SetTimeWindowTitle, Resources.ValueLabel, ref dtValue);
            if (res != true)
                return;

            try
            {
                // The configured correction is subtracted before writing: with a correction of 3
                // hours, an entered 12:00 is written as 09:00.
                var newTime = DateTime.Parse(dtValue).AddHours(-Config.Soft.SoftTimeSyncSettings.TimeCorrectionInHour);

                Message.Info(WriteTime(newTime) ? Resources.CommandCompletedSuccess : Resources.CommandExecutionError);
            }
            catch (Exception e)
            {
                Message.Error(e);
            }
        }

        /// <summary>
        /// Packs the time in BCD, tens in the high nibble and units in the low; minute 47 becomes
        /// 0x47. The year field holds the year minus 2000, and the milliseconds go in as a 16-bit
        /// value split low byte at 6 and high byte at 7, so 1234 ms (0x04D2) gives 0xD2 and 0x04.
        /// </summary>
        bool WriteTime(DateTime dt)
        {
            var time = new byte[8];

            //00 “секунды” (0-59)
            //01 “минуты” (0-59)
            //02 “часы” (0-23)
            //03 “дата” (1-31)
            //04 “месяц” (1-12)
            //05 “год” (0-99)
            //06 миллисекунды младшие
            //07 миллисекунды старшие

            time[1] = (byte)((dt.Minute / 10 << 4) | (dt.Minute % 10)); //0 минуты
            time[0] = (byte)((dt.Second / 10 << 4) | (dt.Second % 10)); //0 секунды
            time[3] = (byte)((dt.Day / 10 << 4) | (dt.Day % 10)); //день
            time[2] = (byte)((dt.Hour / 10 << 4) | (dt.Hour % 10)); //часы
            time[5] = (byte)(((dt.Year - 2000) / 10 << 4) | ((dt.Year - 2000) % 10)); //год
            time[4] = (byte)((dt.Month / 10 << 4) | (dt.Month % 10)); //месяц
            time[7] = BitConverter.GetBytes((ushort)dt.Millisecond)[1];//мс МС
            time[6] = BitConverter.GetBytes((ushort)dt.Millisecond)[0];//мс мс

            return Connection.WriteMemoryLaddr(MemoryMap.SyncTime.Address, time);
        }

        /// <summary>
        /// The int is cast to char, keeping its low 16 bits, and written as two bytes, low byte
        /// first on little-endian hosts: 5 becomes 0x05, 0x00.
        /// </summary>
        public bool WriteTerminalMode(int numCommand)
        {
            List<byte> writeList = new List<byte>();
            writeList.AddRange(BitConverter.GetBytes((char)numCommand));
            return Connection.WriteMemoryLaddr(MemoryMap.ServiceSignalChange.Address, writeList.ToArray());
        }

        /// <summary>
        /// Uses the same two-byte encoding as WriteTerminalMode, aimed at the simulation mode
        /// block.
        /// </summary>
        public bool WriteSimulationMode(int value)
        {
            List<byte> writeList = new List<byte>();
            writeList.AddRange(BitConverter.GetBytes((char)value));
            return Connection.WriteMemoryLaddr(MemoryMap.SimulationMode.Address, writeList.ToArray());
        }

        /// <summary>
        /// A failed read throws; NotReady and Alarm only show the state, Ready writes the Launch
        /// value, and any other state does nothing.
        /// </summary>
        private void StartRecordingPcapAction()
        {
            if (!T200Buffer.ReadMemoryBlock(MemoryMap.StartRecordingPcap))
                throw new InfoException(Resources.ErrorBufferRead);

            var stateStartPcap = StartRecordingPcapBuffer.ReadState(MemoryMap.StartRecordingPcap.Data);

            switch (stateStartPcap)
            {
                case NetLogPcapStates.NotReady:
                case NetLogPcapStates.Alarm:
                    Message.Info($"{Resources.State}: {StartRecordingPcapBuffer.GetName(stateStartPcap)}");
                    break;
                case NetLogPcapStates.Ready:
                    if (T200Buffer.WriteWord(MemoryMap.StartRecordingPcap, (int)StartRecordingPcapStates.Launch))
                    {
                        Message.Info(Resources.StartPcapSuccess);
                    }
                    else
                    {
                        Message.Error(Resources.CommandExecuteError);
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds the report menu; each action shows its own dialog and progress window and reads
        /// Config only when invoked.
        /// </summary>
        void CreateReports()
        {
            Reports = new List<DropDownItemViewModel>();
            Reports.Add(new DropDownItemViewModel(Resources.T200_SettingsReport, false)
            {
                ImageFile = "txt_file.png",
                Action = () =>
                {
                    using (var saveUstavkaTxtReportFileDialog = new SaveFileDialog())
                    {
                        saveUstavkaTxtReportFileDialog.FileOk += ExtendedPath.OpenSaveDialogFileOk;
                        saveUstavkaTxtReportFileDialog.Filter = Resources.T200_GenerateSettingsReport;
                        saveUstavkaTxtReportFileDialog.DefaultExt = "txt";
                        saveUstavkaTxtReportFileDialog.FileName = GetReportSettingsFileName(Config);
                        if (DialogService.ShowDialog(saveUstavkaTxtReportFileDialog) == DialogResult.OK)
                        {
                            var res = false;

                            // FilterIndex is one-based: filters 1 and 2 write the text report,
                            // filter 3 the DOCX report.
                            if (saveUstavkaTxtReportFileDialog.FilterIndex < 3)
                                res = ProgressView.Execute(string.Concat(Resources.T200_SettingReportGeneration, " ", "txt"), () => CreateSettingTxtReport(saveUstavkaTxtReportFileDialog.FileName), false, false);
                            else if (saveUstavkaTxtReportFileDialog.FilterIndex == 3)
                            {
                                var startIndex = 0;
                                var range = Config.SettingSuiteList.Count;

                                if (Config.CzgVersion >= (CZGVersion)"4.5.0.7" && Config.SettingSuiteList.Count > Features.MaxPageSettingsCount &&
                                    !Message.Question(string.Format(Resources.T200_GenerateReportSettingGroups, range)))
                                {
                                    startIndex = Config.SettingSuiteList.ActiveSettingsIndex;
                                    range = 1;
                                }

                                var rangeConfig = Enumerable.Range(startIndex, range);
                                res = ProgressView.Execute(string.Concat(Resources.T200_SettingReportGeneration, " ", "docx"), () => CreateSettingDocXReport(saveUstavkaTxtReportFileDialog.FileName, rangeConfig), false, false);
                            }

                            if (res)
                                Message.Info(Resources.T200_CreateReports_Settings_report_saved);
                        }
                    }
                }
            });

            // The spreadsheet and DOCX reports below are offered only when Common.IsWineSystem is
            // false.
            if (!Melrevio.Common.Common.IsWineSystem)
            {
                Reports.Add(new DropDownItemViewModel(Resources.ConfigSettingsExcel, false)
                {
                    ImageFile = "excel_file.png",
                    Action = () =>
                    {
                        // Each spreadsheet report first checks that the spreadsheet application is
                        // available and stops with an error otherwise.
                        if (!ExcelReportGenerator.HasExcelApplication)
                        {
                            Message.Error(Resources.ErrorNotFoundExcel);
                            return;
                        }
                        var rptGen = new CZGConfigSettingsExcelReportGenerator();

                        ProgressView.Execute(string.Concat(Resources.T200_SettingReportGeneration, " ", "Excel"), () =>
                        {
                            rptGen.GenerateReport(Config);
                        }, true, false);
                    }
                });

                Reports.Add(new DropDownItemViewModel(Resources.ModbusDataDescription, false)
                {
                    ImageFile = "excel_file.png",
                    Action = () =>
                    {
                        if (!ExcelReportGenerator.HasExcelApplication)
                        {
                            Message.Error(Resources.ErrorNotFoundExcel);
                            return;
                        }

                        var rptGen = new ModbusDataDescriptionReportGenerator();
                        ProgressView.Execute(Resources.ModbusDataDescriptionProgress, () =>
                        {
                            rptGen.GenerateReport(Config);
                        }, true, false);
                    }
                });

                Reports.Add(new DropDownItemViewModel(Resources.OPCDataReport, false)
                {
                    ImageFile = "excel_file.png",
                    Action = () =>
                    {
                        if (!ExcelReportGenerator.HasExcelApplication)
                        {
                            Message.Error(Resources.ErrorNotFoundExcel);
                            return;
                        }
                        var rptGen = new OPCDataReportGenerator();

                        ProgressView.Execute(Resources.OPCDataReportProgress, () =>
                        {
                            rptGen.GenerateReport(Config);
                        }, true, false);
                    }
                });

                Reports.Add(new DropDownItemViewModel(string.Format(Resources.ReportProtocolData, Resources.IEC60870_5_103), false)
                {
                    ImageFile = "excel_file.png",
                    Action = () =>
                    {
                        if (!ExcelReportGenerator.HasExcelApplication)
                        {
                            Message.Error(Resources.ErrorNotFoundExcel);
                            return;
                        }
                        var rptGen = new Protocol103DataExcelReportGenerator();
                        ProgressView.Execute(Resources.Report103ProtocolDataProgress, () =>
                        {
                            rptGen.GenerateReport(Config);
                        }, true, false);
                    }
                });

                Reports.Add(new DropDownItemViewModel(string.Format(Resources.ReportProtocolData, Resources.IEC60870_5_104), false)
                {
                    ImageFile = "excel_file.png",
                    Action = () =>
                    {
                        // When either the 104 client list or the 104 command list is null the
                        // spreadsheet report is produced; with both present the user saves an XML
                        // report instead.
                        if (Config.Iec104ClientList == null || Config.Iec104CommandList == null) 
                        {
                            if (!ExcelReportGenerator.HasExcelApplication)
                            {
                                Message.Error(Resources.ErrorNotFoundExcel);
                                return;
                            }
                            var rptGen = new Protocol104ReportGenerator();
                            ProgressView.Execute(Resources.Report104ProtocolDataProgress, () =>
                            {
                                rptGen.GenerateReport(Config);
                            }, true, false);
                            return;
                        }

                        using (var d = new SaveFileDialog())
                        {
                            d.FileOk += ExtendedPath.OpenSaveDialogFileOk;
                            d.FileName = string.Format(Resources.ReportProtocolData, (Resources.IEC60870_5_104+".xml"));
                            d.Filter = Resources.DialogFilerXML;
                            if (DialogService.ShowDialog(d) != DialogResult.OK)
                                return;

                            var rptGen = new Protocol104DataXmlReportGenerator();
                            rptGen.SetFileName(d.FileName);

                            ProgressView.Execute(Resources.Report104ProtocolDataProgress, () => rptGen.GenerateReport(Config), true, false);
                        }
                    }
                });
            }

            // The IED name is null when there are five or fewer parameters or the list is null.
            var iedName = Config?.EthernetProtocols?.Iec61850?.AdditionalParameters?.ElementAtOrDefault(5)?.Value ?? null;
            var reportName = string.Format(Resources.ReportProtocolData, "61850-8-1");

            if (IConnection != null && iedName != null && Config.CzgVersion >= (CZGVersion)"4.5.0.6")
            {
                Reports.Add(new DropDownItemViewModel(reportName, false)
                {
                    ImageFile = "txt_file.png",
                    Action = () =>
                    {
                        try
                        {
                            var srcFileName = @"C:\" + $@"{iedName}_signal.xml";
                            using (var d = new SaveFileDialog())
                            {
                                d.FileOk += ExtendedPath.OpenSaveDialogFileOk;
                                d.FileName = Path.GetFileName(srcFileName);
                                d.Filter = Resources.DialogFilerXML;
                                if (DialogService.ShowDialog(d) == DialogResult.OK)
                                {
                                    if (!Connection.DownloadFile(srcFileName, d.FileName))
                                        throw new InfoException(string.Format(Resources.FileUploadError, srcFileName));
                                    Utility.ExploreFileInFolder(d.FileName);
                                    Message.Info(Resources.T200_CreateReports_Data_for_protocol_61850_8_1_saved);
                                }
                            }
                        }
                        catch (Exception)
                        {
                            Message.Error(string.Format(Resources.ReportGenerationError, reportName));
                        }
                    }
                });
            }

            if (!Melrevio.Common.Common.IsWineSystem)
            {
                Reports.Add(new DropDownItemViewModel(Resources.T200_SheetOfSetpoints, false)
                {
                    ImageFile = "word_file.png",
                    Action = () =>
                    {
                        try
                        {
                            var rptGen = new SettingBlankDocXReportGenerator(Config);
                            using (var d = new SaveFileDialog())
                            {
                                d.FileOk += ExtendedPath.OpenSaveDialogFileOk;
                                d.FileName = rptGen.GetFileName(Config);
                                d.Filter = Resources.DialogFilerDocX;
                                d.FilterIndex = 2;
                                if (DialogService.ShowDialog(d) == DialogResult.OK)
                                {
                                    rptGen.SaveFileName = d.FileName;
                                    // The success message appears only when the progress window
                                    // reports that generation succeeded.
                                    if (ProgressView.Execute(Resources.T200_SheetOfSetpoints, () => rptGen.GenerateReport(Config), true, true))
                                        Message.Info(Resources.T200_CreateReports_The_settings_form_has_been_saved);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Message.Error(string.Format(Resources.ErrorSavingFile, e.Message));
                        }
                    }
                });
            }

            Reports.Add(new DropDownItemViewModel(Resources.T200_ModbusXmlFormat, false)
            {
                ImageFile = "xml_file.png",
                Action = () =>
                {
                    try
                    {
                        // The default name comes from GetDefaultCaption with "_modbus.xml" added;
                        // a failed generation deletes any partly written file.
                        var defaultPath = GetDefaultCaption(Config) + "_modbus" + ".xml";
                        using (var sd = new SaveFileDialog())
                        {
                            sd.FileOk += ExtendedPath.OpenSaveDialogFileOk;
                            sd.FileName = Path.GetFileName(defaultPath);
                            sd.Filter = Resources.DialogFilerXML;
                            sd.FilterIndex = 2;
                            if (DialogService.ShowDialog(sd) == DialogResult.OK)
                            {
                                if (ProgressView.Execute(Resources.T200_ModbusXmlFormat, () =>
                                {
                                    var rptGen = new ModbusReportXml();
                                    var doc = rptGen.CreateReport(Config);
                                    doc.Save(sd.FileName);
                                }, true, false))
                                {
                                    Utility.ExploreFileInFolder(sd.FileName);
                                    Message.Info(Resources.T200_CreateReports_Modbus_parameters_in_xml_format_are_saved);
                                }
                                else if (File.Exists(sd.FileName))
                                    File.Delete(sd.FileName);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Message.Error(e.Message);
                    }
                }
            });
        }

        public void ExportSCLFile()
        {
            var tempFolderName = Utility.CreateTempFolder();
            try
            {
                var iecPrototocls = Config.EthernetProtocols.Iec61850;
                var isExportForceCidFile = iecPrototocls?.AdditionalParameters.FirstOrDefault(param => param.Name == (Config.Is5003 ? "EthernetProtocols_61850_12" : "EthernetProtocols_61850_10"));
                var isExportForceCidFileValue = isExportForceCidFile != null && (bool)isExportForceCidFile.Value;
                var srcFileName = isExportForceCidFileValue
                    ? (Config.IEDContainer?.DevContainer?.IEDs?.Any() == true ? LocalDisk + Config.IEDContainer.DevContainer.IEDs.First().Name + ".cid" : String.Empty)
                    : Config.CzgVersion >= (CZGVersion)"4.5.0.6" ? FullCidName : FullIcdName;
                var tempFileName = Path.Combine(tempFolderName, Path.GetFileName(srcFileName));

                if (ProgressView.LoadFile(Connection, srcFileName, tempFileName, false, true))
                {
                    using (var d = new SaveFileDialog())
                    {
                        d.Filter = Resources.FileCidIcd;
                        d.FileName = Path.GetFileName(srcFileName);
                        if (DialogService.ShowDialog(d) == DialogResult.OK)
                        {
                            Utility.MoveTempFileWithCheckFreeSpace(tempFileName, d.FileName);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Message.Error(string.Format(Resources.ExportSCLFileError, e.Message));
            }
            finally
            {
                Utility.DeleteRecursiveFolder(tempFolderName, true);
            }
        }

        /// <summary>
        /// Invalid characters are removed from the file name only. System info and hardware
        /// configuration are read only with a connection and are otherwise left empty or null; any
        /// failure deletes the base report file and rethrows as InfoException.
        /// </summary>
        public void CreateSettingTxtReport(string rptFileName, List<string> reportsNames = null)
        {
            var path = Path.Combine(Path.GetDirectoryName(rptFileName), ExtendedPath.RemoveInvalidFileNameChars(Path.GetFileName(rptFileName)));
            try
            {
                SystemInfo systemInfo = null;
                if (IConnection != null && Connection.ReadMemoryIntoBlock(MemoryMap.SystemInfo))
                {
                    systemInfo = new SystemInfo();
                    systemInfo.Parse(MemoryMap.SystemInfo.Data, Config);
                }

                IList<BlockHardwareConfigurationData> blockHardwareConfigurationDataList = null;
                var cm = MemoryMap.HardwareConfig;

                if (IConnection != null && Connection.ReadMemoryIntoBlock(cm))
                    blockHardwareConfigurationDataList = Melrevio.CZGLib.LZG2.Memory.TerminalCodeMemoryDataParser.GetHardwareConfigurationOfBlocks(cm.Data);

                var rptGen = new CzgConfigSettingsTxtReportgenerator
                {
                    Data = systemInfo != null ? systemInfo.Data : new List<TermFileVersionInfo>(),
                    DspIdleTimes91 = СreateDspIdleTimesList(),
                    ActiveSetting = Config.SettingSuiteList.ActiveSettingsIndex + 1,
                    SystemInfo = systemInfo?.CreateSystemInformationList(),
                    ServVersion = Application.ProductVersion,
                    BlockHardwareConfigurationDataList = blockHardwareConfigurationDataList,
                    IsLzgMemoryBlockDspIdleTimes = MemoryMap[86] != null
                };

                if (Config.CzgVersion < (CZGVersion)"4.5.0.7" || Config.SettingSuiteList.Count == 1)
                    rptGen.GenerateReport2(Config, path, true, 0);
                else
                {
                    var dir = Path.GetDirectoryName(path);
                    var fileName = Path.GetFileNameWithoutExtension(path);
                    var ext = Path.GetExtension(path);
                    for (var i = 0; i < Config.SettingSuiteList.Count; i++)
                    {
                        var suiteName = ExtendedPath.RemoveInvalidFileNameChars(Config.SettingSuiteList[i].Name).Trim();
                        // A report rep.txt with an active suite named Group 1 gives rep_Group 1
                        // followed by Resources._active and .txt; reportsNames, when given,
                        // collects each created path.
                        var reportFile = Path.Combine(dir, fileName + "_" + suiteName + (i == Config.SettingSuiteList.ActiveSettingsIndex ? Resources._active : "") + ext);
                        rptGen.GenerateReport2(Config, reportFile, true, i);
                        if (!File.Exists(reportFile))
                            return;

                        reportsNames?.Add(reportFile);
                    }
                }
            }
            catch (Exception ex)
            {
                Utility.DeleteFile(path);
                throw new InfoException(string.Format(Resources.ErrorSavingFile, ex.Message));
            }
        }

        /// <summary>
        /// Like CreateSettingTxtReport but writes DOCX and covers only the suite indexes in range;
        /// memory is read without checking IConnection, and missing system info leaves Data null.
        /// </summary>
        public void CreateSettingDocXReport(string rptFileName, IEnumerable<int> range)
        {
            SystemInfo systemInfo = null;
            try
            {
                if (Connection.ReadMemoryIntoBlock(MemoryMap.SystemInfo))
                {
                    systemInfo = new SystemInfo();
                    systemInfo.Parse(MemoryMap.SystemInfo.Data, Config);
                }

                IList<BlockHardwareConfigurationData> blockHardwareConfigurationDataList = null;
                var cm = MemoryMap.HardwareConfig;

                if (Connection.ReadMemoryIntoBlock(cm))
                    blockHardwareConfigurationDataList = Melrevio.CZGLib.LZG2.Memory.TerminalCodeMemoryDataParser.GetHardwareConfigurationOfBlocks(cm.Data);

                var rptGen = new DocxSettingReportCreator(Config)
                {
                    Data = systemInfo != null ? systemInfo.Data : null,
                    SystemInfo = systemInfo?.CreateSystemInformationList(),
                    DspIdleTimes91 = СreateDspIdleTimesList(),
                    ActiveSetting = Config.SettingSuiteList.ActiveSettingsIndex + 1,
                    ServVersion = Application.ProductVersion,
                    BlockHardwareConfigurationDataList = blockHardwareConfigurationDataList
                };

                if (!Config.Is4507OrHigher() || Config.SettingSuiteList.Count == 1)
                {
                    rptGen.Create(rptFileName, 0);
                    return;
                }

                var dir = Path.GetDirectoryName(rptFileName);
                var fileName = Path.GetFileNameWithoutExtension(rptFileName);
                var ext = Path.GetExtension(rptFileName);

                foreach (var i in range)
                {
                    var reportFile = fileName + "_" + ExtendedPath.RemoveInvalidFileNameChars(Config.SettingSuiteList[i].Name).Trim() + (i == Config.SettingSuiteList.ActiveSettingsIndex ? Resources._active : String.Empty) + ext;

                    rptGen.Create(Path.Combine(dir, reportFile), i);

                    if (!File.Exists(Path.Combine(dir, reportFile)))
                        return;
                }
            }
            catch (Exception ex)
            {
                Utility.DeleteFile(rptFileName);
                throw new InfoException(string.Format(Resources.ErrorSavingFile, ex.Message));
            }
        }

        /// <summary>
        /// The first word of the diagnostic block gives its size in words; the remaining size minus
        /// one words are then read from offset 1, decoded as ASCII and saved under a timestamped
        /// name in directory. fileName stays empty when nothing was written.
        /// </summary>
        public void CreateDiagnosticRtTarget(string directory, out string fileName)
        {
            fileName = string.Empty;

            if (Connection.ReadMemoryWithSize(MemoryMap.DiagnosticRSTarget, 1))
            {
                if (MemoryMap.DiagnosticRSTarget.Data.Length == 0)
                    return;
                var sizeRegText = BitConverter.ToUInt16(MemoryMap.DiagnosticRSTarget.Data.ToArray(), 0);

                if (Connection.ReadMemoryWithOffsetAndSize(MemoryMap.DiagnosticRSTarget, 1, sizeRegText - 1))
                {
                    var converter = new ASCIIEncoding();
                    var text = converter.GetString(MemoryMap.DiagnosticRSTarget.Data.ToArray());

                    fileName = Path.Combine(directory, Resources.DiagnosticsSpace + DateTime.Now.ToString(@"yyyy-MM-dd--HH-mm-ss") + @".txt");
                    File.WriteAllText(fileName, text);
                }
            }
        }

        /// <summary>
        /// Returns one idle value per sample of the working frequency, or null when either block
        /// read fails.
        /// </summary>
        public List<double> СreateDspIdleTimesList()
        {
            if (IConnection != null && Connection.ReadMemoryIntoBlock(MemoryMap.DspIdleTime))
            {
                var numIntTest = Config.WorkingFrequency.CountSamples;
                var listDspIdleTimes = new string[numIntTest];
                double fPresc = 0;

                if (!Cfg300)
                {
                    if (!Connection.ReadMemoryIntoBlock(MemoryMap.InterruptsTime))
                        return null;

                    var factorCountInterruptsInTems = !Cfg04 ? 2 : BitConverter.ToUInt16(MemoryMap.InterruptsTime.Data, 2);
                    var countTestDelaysInPeriod = BitConverter.ToUInt16(MemoryMap.InterruptsTime.Data, Cfg04 ? 4 : 2);
                    fPresc = 1.0 * factorCountInterruptsInTems / countTestDelaysInPeriod;
                }

                for (var i = 0; i < numIntTest; i++)
                {
                    if (Cfg300)
                    {
                        listDspIdleTimes[i] = BitConverter.ToInt32(MemoryMap.DspIdleTime.Data, (i << 2)).ToString();
                    }
                    else
                    {
                        var iVal = BitConverter.ToUInt16(MemoryMap.DspIdleTime.Data, i << 1);
                        // Older entries are 16-bit values at offset i times 2 multiplied by the
                        // prescale and rounded to one decimal: raw 157 with prescale 0.1 gives
                        // 15.7. Formatting and parsing both use the current culture.
                        listDspIdleTimes[i] = string.Format("{0:F1}", iVal * fPresc);
                    }
                }

                return listDspIdleTimes.Select(v => double.Parse(v)).ToList();
            }
            else return null;
        }

        /// <summary>
        /// Joins the report prefix, delivery name, terminal name, an optional half-set suffix and a
        /// timestamp, turning slashes into '-' and removing invalid characters; null when the
        /// configuration or its client is missing.
        /// </summary>
        public string GetReportSettingsFileName(CzgConfig2 config)
        {
            if (config == null || config.Client == null)
                return null;

            var strHalf = config.Client.Half != EHalf.Unique ? string.Format(Resources.T200_TerminalSystem, ((int)config.Client.Half).ToString("00")) : string.Empty;
            return Utility.RemoveInvalidFileNameChars(Resources.T200_SettingsReport + config.Client.DeliveryName.Replace('/', '-') + "_" + config.Client.Name.Replace('/', '-') + strHalf + DateTime.Now.ToString("_yyyy-MM-dd--HH-mm-ss"));
        }

        public string GetDefaultCaption(CzgConfig2 config)
        {
            if (config == null || config.Client == null || config.Soft == null)
                return String.Empty;

            // The network address is padded to three digits in parentheses: address 7 gives
            // "(007)".
            var defaultPath = "(" + config.Soft.TerminalNetworkSettings.NetworkAddress.ToString().PadLeft(3, '0') + ")";
            defaultPath += "_" + config.Client.ProtectObject + "_" + config.Client.Name + "_" + config.Client.Num;

            // SelectedPots 0 and 1 give _COM1 and _COM2, 2 gives _ServicePort, and any higher
            // value _Ethernet.
            if (config.Soft.TerminalNetworkSettings.TcpIpSettings.SelectedPots < 2)
                defaultPath += "_COM" + (config.Soft.TerminalNetworkSettings.TcpIpSettings.SelectedPots + 1);
            else if (config.Soft.TerminalNetworkSettings.TcpIpSettings.SelectedPots == 2)
                defaultPath += "_ServicePort";
            else
                defaultPath += "_Ethernet";

            if (config.Client.Half != EHalf.Unique)
                defaultPath += string.Format(Resources.T200_TerminalSystem, ((int)config.Client.Half).ToString("00"));

            return defaultPath;
        }

        /// <summary>
        /// Распаковка оффлайн архива
        /// </summary>
        /// <param name="zipFileName">Имя архива</param>
        /// <returns>bool</returns>
        public static bool UnZipOfflineTerminal(string zipFileName, out string unpackedPath)
        {
            // The folder under the application data path named after the zip file is cleared, then
            // filled with every entry, decoding entry names with code page 866; errors are shown
            // to the user and give false.
            unpackedPath = Path.Combine(Utility.GetAppDataPath(), "OfflineArchives", Path.GetFileNameWithoutExtension(zipFileName));
            try
            {
                if (Directory.Exists(unpackedPath))
                    Directory.Delete(unpackedPath, true);

                Directory.CreateDirectory(unpackedPath);
                using (var unZip = new ZipFile(zipFileName, Encoding.GetEncoding(866)))
                {
                    unZip.ExtractAll(unpackedPath, ExtractExistingFileAction.OverwriteSilently);
                }

                return true;
            }
            catch (Exception e)
            {
                Message.Error($"{Resources.ErrorUnpackingArchive}: {e.Message}", e);
                return false;
            }
        }

        /// <summary>
        /// Requires the library file at the top level of the folder; the registrator and switch
        /// files are looked up through SearchFileInOfflineFolder, and sh.ini is optional. Any
        /// failure is wrapped into one InfoException.
        /// </summary>
        public static T200 ImportOfflineTerminalsOfFolder(string folder, string arhFileName)
        {
            try
            {
                var fl = new DirectoryInfo(folder);
                var lzgFileName = fl.GetFiles(Features.LzgFileName).FirstOrDefault()?.FullName;
                if (lzgFileName == null)
                    throw new InfoException(string.Format(Resources.FileNotFoundInArchive0, Features.LzgFileName));

                //поиск регистратора
                var regFileName = SearchFileInOfflineFolder(folder, Path.GetFileNameWithoutExtension(arhFileName) + Features.RegFileExtension);

                //поиск файла переключателя
                var rswFileName = SearchFileInOfflineFolder(folder, Path.GetFileNameWithoutExtension(arhFileName) + Features.RswFileExtension);

                //поиск файла sh.ini
                var shIniFileName = fl.GetFiles("sh.ini").FirstOrDefault()?.FullName;

                var term = new T200(null);
                term.OpenOfflineConfiguration(arhFileName, lzgFileName, shIniFileName, regFileName, rswFileName);

                // With the journal enabled the main registrator file replaces the plain one, and
                // journal files with indexes 0 through 4 are tried, keeping only those found.
                if (term.Config.IsRegJournalEnabled())
                {
                    term.RegOfflineFileName = SearchFileInOfflineFolder(folder, Path.GetFileNameWithoutExtension(arhFileName) + Features.RegMainFile);
                    term.RegJournalsOfflineFilesName = new List<string>();
                    for (var i = 0; i < 5; i++)
                    {
                        var fileName = SearchFileInOfflineFolder(folder, Path.GetFileNameWithoutExtension(arhFileName) + string.Format(@"_{0}", i) + Features.RegFileExtension);
                        if (!string.IsNullOrEmpty(fileName))
                            term.RegJournalsOfflineFilesName.Add(fileName);
                    }
                }

                return term;
            }
            catch (Exception e)
            {
                throw new InfoException(string.Format(Resources.ErrorOpeningArchiveForOfflineViewing0, e.Message), e);
            }
        }

        public static string SearchFileInOfflineFolder(string folder, string searchFileName)
        {
            //Поиск по папке ToMail. В этом случае исключается возможность открытия файлов не того терминала.
            var smtpFolder = Path.Combine(folder, @"ToMail");
            if (Directory.Exists(smtpFolder))
            {
                var ssl = new DirectoryInfo(smtpFolder);
                var fileName = ssl.GetFiles(searchFileName).FirstOrDefault()?.FullName;
                if (!string.IsNullOrWhiteSpace(fileName))
                    return fileName;
            }
            //Поиск в корневой папке распакованного оффлайн архива. В этом случае будет открыт первой найденный файл.
            //Например, у стойки два терминала. Ранее, когда к машине подключаешься по smtp, - там есть только его файлы.
            //А когда открываешь его с консоли управления, там и его файлы, и папка с файлами второго терминала.
            //В этом случае будет открыт первых найденный файл, и он не будет соответствовать данному терминалу.
            //И в результате этого появится расхождение конфигураций.
            var fl = new DirectoryInfo(folder);
            // Gives null when neither the ToMail folder nor the root folder holds the file.
            return fl.GetFiles(searchFileName).FirstOrDefault()?.FullName;
        }

        /// <summary>
        /// Chooses the archive to open from an offline folder and may rename files and update
        /// sh.ini; errors are shown and give false.
        /// </summary>
        public static bool LocationArhFileOfOfflineTerminalFolder(string folder, out string arhFileName)
        {
            arhFileName = null;
            try
            {
                var di = new DirectoryInfo(folder);

                var files = di.GetFiles("*.arh");
                if (files.Length == 0)
                    throw new InfoException(Resources.ConfNoFoundInArhcive);

                //Если есть только 1 файл и это конфигурация версии 4.5.0.7 и выше - используем ее
                if (files.Length == 1 && ParseArhFileVersions(files[0].FullName, out var czgVersion, out var lzgVersion, out var advVersion) && czgVersion >= (CZGVersion)"4.5.0.7")
                {
                    arhFileName = files[0].FullName;
                    return true;
                }

                var shIni = di.GetFiles("sh.ini").FirstOrDefault();
                if (shIni != null)
                {
                    var shIniFile = new ShIniFile(shIni.FullName);
                    if (shIniFile.SettingsGroups.Count != 0)
                    {
                        //В файле sh.ini прописаны группы уставок
                        //Проверяем на совместимость
                        if (shIniFile.SettingsGroups.Count != files.Length)
                            throw new InfoException(Resources.TheNumberOfConfTheArchiveInShIni);

                        var items = shIniFile.SettingsGroups.Select((s, i) => $"{i + 1}: {s.Description}").ToList();
                        if (DialogService.ShowComboBoxDialog(Resources.SelectSettingGroup, items, out var index) != true)
                            return false;

                        var sList = shIniFile.SettingsGroups.Select(s => Path.GetFileNameWithoutExtension(s.FileName)).ToList();
                        // The archive whose name is not among the group files is the active one,
                        // since LoadSettingsGroups never stores the active group separately.
                        var arhFile = files.FirstOrDefault(f => !sList.Contains(Path.GetFileNameWithoutExtension(f.FullName)));
                        if (arhFile == null)
                            throw new InfoException(Resources.ErrorConfDescribedInShIniIsNotFound);

                        //Если выбрали не активную группу, то запакуем конфигурацию активной группы под активным именем, а выбранной группе присвоим активное имя
                        if (index != shIniFile.ActiveSettingsGroup)
                        {
                            File.Move(arhFile.FullName, Path.Combine(Path.GetDirectoryName(arhFile.FullName), sList[shIniFile.ActiveSettingsGroup] + Features.ArhFileExtension));
                            File.Move(Path.Combine(Path.GetDirectoryName(arhFile.FullName), sList[index] + Features.ArhFileExtension), arhFile.FullName);
                        }

                        // sh.ini stores the active group one-based, hence index + 1.
                        ShIniFile.ChangeActiveSettingsGroup(shIni.FullName, index + 1);

                        arhFileName = arhFile.FullName;
                        return true;
                    }

                    // Without groups the archive named like sh.ini's configuration file with .czg
                    // replaced by .arh is chosen, comparing in lowercase; otherwise the first
                    // archive found is used.
                    if (!string.IsNullOrEmpty(shIniFile.CzgFileName))
                    {
                        var resIndex = files.Select(f => Path.GetFileName(f.Name).ToLower()).ToList().IndexOf(shIniFile.CzgFileName.ToLower().Replace(".czg", ".arh"));
                        if (resIndex != -1)
                        {
                            arhFileName = files[resIndex].FullName;
                            return true;
                        }
                    }
                }

                arhFileName = files[0].FullName;
                return true;
            }
            catch (Exception ex)
            {
                Message.Error(string.Format(Resources.ErrorOpeningArchiveForOfflineViewing0, ex.Message), ex);
                return false;
            }
        }

        /// <summary>
        /// Lists the terminal paths to gather into an archive. Offline mode leaves out files that
        /// exist only on a live terminal and skips listing the terminal's folders.
        /// </summary>
        public TerminalFiles GetTerminalFileListForArchive(bool offlineMode = false)
        {
            TerminalFiles result = new TerminalFiles();

            result.Add(FullLzgName);
            result.Add(FullRegName);
            result.AddRange(RegistarJournalsFiles);
            result.Add(LogicFileName);
            result.Add(IniFileName);

            if (!string.IsNullOrEmpty(Config.Project.FlexLogicFileName))
                result.Add(FlexLogicFileName);

            if (Cfg07)
            {
                result.Add(FullConfigName);
                result.Add(FullModelName);
                result.Add(FullLib61850Name);
            }
            else
                result.AddRange(ShIniFile.SettingsGroups.Select(settingSet => $@"C:\{Path.GetFileNameWithoutExtension(settingSet.FileName)}.arh"));

            if (Cfg7109And8002)
            {
                result.Add(FullRsxXmlName);
                result.Add(FullLzgXmlName);
            }

            result.Add(FullSwitchRegName, true);

            if (!offlineMode)
            {
                result.Add(LocalDisk + Config.CzgFileName);
                result.Add(Path.ChangeExtension(FullConfigName, ".ar_"), true);
                result.Add(Path.ChangeExtension(FullRegName, ".dsc"));
                result.Add(LocalDisk + "TdspNow.map");
                result.Add(LocalDisk + "Ust_DSP.lst");
                if (Cfg04)
                    result.Add(LocalDisk + "TConfPrm.lst");

                if (Cfg06)
                {
                    result.Add(FullCidName, true);
                }

                // From the root folder only .xml (any case), .dir and .txt names are kept, and
                // each gets the C:\ prefix.
                var fileList = Connection.Client.GetFilesList(@"C:\");
                if (fileList != null && fileList.Any())
                {
                    //Выбираем только нужные файлы для сбора диагностической информации
                    fileList = fileList.Where(f => f.EndsWith(Features.XmlFileExtension, StringComparison.InvariantCultureIgnoreCase) || f.EndsWith(".dir") || f.EndsWith(".txt")).ToList();
                    for (var ind = 0; ind < fileList.Count; ind++)
                        fileList[ind] = @"C:\" + fileList[ind];
                    result.AddRange(fileList);
                }

                //Добавляем файлы журнала работы терминала
                fileList = Connection.Client.GetFilesList(@"C:\LOG");
                if (fileList != null && fileList.Any())
                {
                    for (var ind = 0; ind < fileList.Count; ind++)
                        fileList[ind] = @"C:\LOG\" + fileList[ind];
                    result.AddRange(fileList);
                }
            }

            return result;
        }

        /// <summary>
        /// Callback pushed on the client during authorization; it records the code and, for
        /// CantOpenSession with an int payload, the delay shown to the user.
        /// </summary>
        void ProtectedSessionFeedback(ClientMsgResultCodes code, object o)
        {
            Logging.TraceAppMethod($"code = {code.ToString()}, o={o}");
            _code = code;
            if (code == ClientMsgResultCodes.CantOpenSession && o is int i)
                _delayBeforeUnlock = i;
        }

        /// <summary>
        /// The memory map is initialised with the connection's protect level before anything else;
        /// the password is hashed when AclVersion is true, and the login is trimmed inside the
        /// call, so CheckAuthorization also gets the trimmed value.
        /// </summary>
        public override bool Authorization(AuthorizationResult authRes, string login, string password, out string message)
        {
            message = string.Empty;
            var successMemoryInit = false;

            ProgressView.Execute(Resources.AuthenticationProgress, () =>
            {
                successMemoryInit = MemoryMap.Init(Connection.Client, Connection.Description.ProtectLevel);
            }, false, true);

            if (!successMemoryInit)
            {
                message = Resources.ErrorInitMemMap;
                return false;
            }

            var aclBuffer = new AclBuffer(MemoryMap.AclBuffer, this);

            password = AclVersion ? TermPassword.GetPasswordHash(password) : password;

            Connection.Client.InitProtectMaster(login = login.Trim(), password, Connection.Description.ProtectLevel);

            var success = CheckAuthorization(authRes, aclBuffer, login, password, out message);
            if (!success)
                ActionTerminalLog.Write(Resources.MainWindow_UnsuccessfulAttemptToEnterLoginPassword);

            OnPropertyChanged(nameof(HasConnectionProtect));
            return success;
        }

        /// <summary>
        /// Chooses between authorization by the access buffer and loading users to compare locally,
        /// captures terminal result codes through the feedback callback, and then translates them
        /// into messages.
        /// </summary>
        private bool CheckAuthorization(AuthorizationResult authRes, AclBuffer aclBuffer, string login, string password, out string msg)
        {
            msg = string.Empty;

            _code = ClientMsgResultCodes.Ok;
            Connection.Client.PushFeedbackFunc(ProtectedSessionFeedback);

            var cVers = CZGVersionsRegistry.GetCzgVersionForCore((CZGVersion)Connection.Description.CoreVersion);
            var hasGetCountPartPermissionFunc = cVers <= (CZGVersion)"4.5.0.9" ?
                AclVersion :
                (Connection.Description.ProtectLevel != ModbusProtectLevel.None
                || (cVers > (CZGVersion)"4.5.0.9" && cVers != (CZGVersion)"5.0.0.0" && cVers != (CZGVersion)"5.0.0.1"));

            var successUserDataLoad = false;

            ProgressView.Execute(Resources.AuthenticationProgress, () =>
            {
                if (hasGetCountPartPermissionFunc)
                {
                    UserTerminal user;
                    successUserDataLoad = aclBuffer.Authorization(login, password, Connection.Description.ProtectLevel, out user);

                    if (successUserDataLoad)
                        User = user;
                }
                else
                {
                    successUserDataLoad = aclBuffer.LoadUsers(login);
                }
            }, false, true);

            // The callback is removed right after the work finishes, so later client messages no
            // longer change _code.
            Connection.Client.PopFeedbackFunc();

            // Terminal result codes take precedence over the load flag; any other code falls
            // through to the checks below.
            switch (_code)
            {
                case ClientMsgResultCodes.CantOpenSession:
                    var errMsg = _delayBeforeUnlock > 0 ? Resources.ErrorAuthentication + Environment.NewLine
                                    + string.Format(CultureInfo.CurrentCulture, Resources.T200_Authorization_TryAgainLater, _delayBeforeUnlock) : Resources.ErrorAuthentication;
                    msg = errMsg; return false;
                case ClientMsgResultCodes.UserNameIncorrect: msg = Resources.InvalidUsername; return false;
                case ClientMsgResultCodes.ReachedLimitConnections: msg = string.Format(Resources.ErrorActiveUserSessionLimit0, login); return false;
                case ClientMsgResultCodes.ReachedLimitNumberUsers: msg = Resources.ReachedLimitNumberUsersInTerminal; return false;
            }

            if (!successUserDataLoad)
            {
                msg = Resources.ErrorAuthentication;
                return false;
            }

            // In the local path the login and the possibly hashed password must match a loaded
            // user exactly; an empty user list closes the session with AmcClose first.
            if (!hasGetCountPartPermissionFunc)
            {
                if (!aclBuffer.Users.Any())
                {
                    aclBuffer.AmcClose(false);
                    msg = Resources.ErrorAuthentication;
                    return false;
                }
                User = aclBuffer.Users.FirstOrDefault(user => user.Name == login && user.Password == password);
                if (User == null)
                {
                    Logging.InfoVisible(Resources.MainWindow_WrongLoginOrPassword);
                    msg = Resources.MainWindow_WrongLoginOrPassword;
                    return false;
                }
            }

            if (aclBuffer.HasPasswordExpiration)
            {
                aclBuffer.CheckWarningPasswordExpiration(authRes, login, ExpirationLimitDayCount);
            }

            ActionTerminalLog.Write(string.Format(Resources.UserAdministrationView_EntryUser, login));
            authRes.AclBuffer = aclBuffer;
            return true;
        }

        /// <summary>
        /// The entered password is hashed the same way as in Authorization and compared with the
        /// logged-in user's stored password; each mismatch is written to the terminal action log,
        /// and the result is true only when the dialog returns true.
        /// </summary>
        protected override bool CheckPassword(string message)
        {
            return DialogService.ShowWriteConfirmView(message, null, new UserDataValidation(
                (string a, string password, out string errorMessage) =>
                 {
                     errorMessage = string.Empty;
                     password = AclVersion ? TermPassword.GetPasswordHash(password) : password;
                     if(password != User.Password)
                     {
                         errorMessage = Resources.WrongPassword;
                         ActionTerminalLog.Write(Resources.T200_UnsuccessfulAttemptToConfirmPassword);
                     }

                     return password == User.Password;
                 }), false, true, true, this) == true;
        }

        /// <summary>
        /// Same validation as CheckPassword in the dialog that also shows a description and its
        /// password text.
        /// </summary>
        protected override bool CheckRichDescPassword(string message, string desc, string descPass)
        {
            return DialogService.ShowPasswordCheckWindow(message, null, desc, descPass, new UserDataValidation(
                (string a, string password, out string errorMessage) =>
                {
                    errorMessage = string.Empty;
                    password = AclVersion ? TermPassword.GetPasswordHash(password) : password;
                    if (password != User.Password)
                    {
                        errorMessage = Resources.WrongPassword;
                        ActionTerminalLog.Write(Resources.T200_UnsuccessfulAttemptToConfirmPassword);
                    }

                    return password == User.Password;
                }), false, true, true, this) == true;
        }

        /// <summary>
        /// Builds candidate names for indexes 0 to 19 in the dotted form with and without
        /// Features.ArhFileExtension and in the underscore form with it. Only names in the terminal
        /// folder that match exactly, with case, are kept, in the terminal's order and with the
        /// folder prefix; a null listing gives an empty list.
        /// </summary>
        public List<string> GetSecurityLogFiles()
        {
            List<string> listWithNecessaryFiles = new List<string>();
            List<string> neededFilesNames = new List<string>();

            for (int i = 0; i < SecurityLogFileMaxCount; i++)
            {
                neededFilesNames.Add(string.Format(SecurityLogFileNameTemplate, i));
                neededFilesNames.Add(string.Format(SecurityLogFileNameTemplate, $"{i}{Features.ArhFileExtension}"));
                neededFilesNames.Add(string.Format(SecurityLogFileNameTemplateNew, $"{i}{Features.ArhFileExtension}"));
            }

            var allCurrentFilesNames = Connection.Client.GetFilesList(SecurityLogFolder);

            if (allCurrentFilesNames==null)
                return listWithNecessaryFiles;
            
            listWithNecessaryFiles = allCurrentFilesNames.Intersect(neededFilesNames).Select(f => Path.Combine(SecurityLogFolder, f)).ToList();
            return listWithNecessaryFiles;
        }

        /// <summary>
        /// скачиваются файлы с переданными именами и распаковывается архив
        /// </summary>
        public void DownloadAndUnpackingSecurityLogFiles(List<string> securityLogFiles, string folderPath)
        {
            string[] Files;
            try
            {
                foreach (var securityLogFile in securityLogFiles)
                {
                    // Each file is downloaded into folderPath under its own name; the first
                    // failure stops everything with an InfoException.
                    if (!Connection.DownloadFile(securityLogFile, Path.Combine(folderPath, Path.GetFileName(securityLogFile))))
                        throw new InfoException(Resources.ErrorLoadSecurityLog);
                }

                Files = Directory.GetFiles(folderPath);

                // Every archive file in the folder is unpacked, including ones that were already
                // there, comparing the extension case-sensitively.
                foreach (var arhFile in Files.Where(f => String.Equals(Path.GetExtension(f), Features.ArhFileExtension, StringComparison.InvariantCulture)))
                {
                    var unpackedPath = Utility.CreateTempFolder();

                    try
                    {
                        ArhFile.UnPack(arhFile, unpackedPath, ArhPasswordType.Compressed);
                        var unpackedFiles = Directory.GetFiles(unpackedPath);

                        foreach (var unpackedFile in unpackedFiles)
                        {
                            var fileName = Path.GetFileName(unpackedFile);
                            // An unpacked file is moved only when the name left after removing the
                            // archive extension text exists in the temporary folder and no file
                            // with that name is in the target yet, so existing logs are never
                            // overwritten.
                            var unpackedTxtFile = Path.Combine(unpackedPath, fileName.Replace(Features.ArhFileExtension, String.Empty));
                            var logFile = Path.Combine(folderPath, Path.GetFileName(unpackedTxtFile));

                            if (File.Exists(unpackedTxtFile) && !File.Exists(logFile))
                            {
                                File.Move(unpackedTxtFile, logFile);
                            }
                        }
                    }
                    finally
                    {
                        // The downloaded archive and its temporary folder are removed whether
                        // unpacking succeeded or not.
                        Utility.DeleteFile(arhFile);
                        Utility.DeleteRecursiveFolder(unpackedPath, true);
                    }
                }
            }
            catch (InfoException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new InfoException(Resources.ErrorUnpackingSecurityLogFiles, ex);
            }
        }

        public void UpdateCommandsProperties()
        {
            // Delegates built from the same method group on the same instance compare equal, which
            // is how the time command is found.
            var setTimeCommand = Commands.FirstOrDefault(c => c.Action == SetTimeAction);
            if (setTimeCommand != null)
                setTimeCommand.IsEnabled = Config.InterfaceList.SyncInterface?.IsEthernet == true && Config.EthernetProtocols.ProgramSyncProtocol?.IsModbusTCP == true;
        }
    }
}
