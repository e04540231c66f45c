/*
 * Represents one terminal in the workstation: it holds the loaded configuration, builds remote
 * paths on the terminal drive (HDD[0]) and local paths in FullTerminalDir, and drives the file
 * exchange with the terminal. Timers and wait objects queue tasks on fileManager, and Handle and
 * HandleError process their results. Config files set bits in Current until it equals WaitObjects,
 * and then InternalAfterLoadConfig loads the configuration and creates MemMapManager. Its loaded
 * event binds the managers and raises the after-load event. A later download of the same files
 * takes the update path in ConfigFilesWaitObject_WaitCompleteHandler, which replaces Config in
 * place and rebinds the same managers.
 */
using Syrotec.AltFXtension;
namespace Melrevio.ARMLib.Terminals.TerminalE3
{
    using static Melrevio.ARM.OpcDriverSettingManager;
    using Melrevio.ARM;
    using Melrevio.ARM.Classes;
    using Melrevio.ARM.Diagnostic;
    using Melrevio.ARM.OscillFS;
    using Melrevio.ARM.Registrator;
    using Melrevio.ARM.TerminalStatus;
    using Melrevio.ARMLib.Classes;
    using Melrevio.ARMLib.Data;
    using Melrevio.ARMLib.Debug;
    using Melrevio.ARMLib.Discretes;
    using Melrevio.ARMLib.Discretes.BlockStates;
    using Melrevio.ARMLib.Discretes.OpcData;
    using Melrevio.ARMLib.FileManager;
    using Melrevio.ARMLib.MemoryMap;
    using Melrevio.ARMLib.ShIni;
    using Melrevio.ARMLib.Switch;
    using Melrevio.Archiver;
    using Melrevio.Common;
    using Common = Melrevio.Common;
    using Melrevio.Common.Controls;
    using static Melrevio.Common.Types;
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG.Version;
    using Melrevio.CZGLib.CZG2;
    using Melrevio.CZGLib.CZG2.Blocks;
    using Melrevio.CZGLib.CZG2.Chains;
    using Melrevio.CZGLib.CZG2.Iec61850;
    using Melrevio.CZGLib.CZG2.Matrix;
    using Melrevio.CZGLib.CZG2.Protects;
    using Melrevio.CZGLib.CZGFileIO;
    using Melrevio.CZGLib.CzgVerification;
    using Melrevio.CZGLib.IEC61850Model;
    using Melrevio.CZGLib.LZG;
    using Melrevio.CZGLib.LZG.Memory;
    using Melrevio.CZGLib.LZG2.Blocks;
    using Melrevio.Licensing;
    using Melrevio.UUtils;
    using IEC61850TreeModel.Classes.IEC61850Project;
    using Ionic.Zip;
    using NLog;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net.Sockets;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Also a memory-write subscriber, so writes that MemoryWriter performs for it (the indication
    /// reset) report back through the Handle and HandleError overloads that take a byte list and a
    /// client id.
    /// </summary>
    public class Terminal : BaseTerminal, Melrevio.ARMLib.MemoryMap.ISubscriberWrite
    {
        #region Nested Types

        /// <summary>
        /// Bit flags reported for the receiver; the text shown in the state tree comes from
        /// ReceiverStatesMap, which holds only single flags.
        /// </summary>
        [Flags]
        public enum ReceiverStates
        {
            /// <summary>
            /// Each member is one bit. A value combining several bits, such as Work | Test (0x9),
            /// has no entry in the map, so SetTerminalState logs the lookup failure and leaves the
            /// shown text unchanged.
            /// </summary>
            Work = 0x1,
            Out = 0x2,
            Ready = 0x4,
            Test = 0x8,
            Defect = 0x80,
        }

        /// <summary>
        /// Transmitter counterpart of ReceiverStates, with no Ready bit; Test here is 0x4, not 0x8,
        /// so the two enums cannot be cast into each other.
        /// </summary>
        [Flags]
        public enum TransmitterStates
        {
            Work = 0x1,
            Out = 0x2,
            Test = 0x4,
            Defect = 0x80,
        }

        #endregion Nested Types

        /// <summary>
        /// Signalled whenever ReportWaitObject is set to null and reset when it is set to an
        /// object, so other threads can wait until no report wait object is present; it starts
        /// unsignalled until the first assignment.
        /// </summary>
        public readonly ManualResetEventSlim ReportWaitObjectIsNullEvent = new ManualResetEventSlim(false);

        // текущие состояния осциллографа
        private readonly string[] OscillStates = new string[] { Common.Properties.Resources.Melrevio_ARM_OscStateReady, Common.Properties.Resources.Melrevio_ARM_OscStateWrite, Common.Properties.Resources.Melrevio_ARM_OscStateSave };
        /// <summary>
        /// Maps each status kind to the child TreeNode whose Text SetTerminalState rewrites;
        /// CreateTermStateTreeNode and DisplayActiveGroupSettings fill it, and a kind that was
        /// never added makes the indexer in SetTerminalState throw.
        /// </summary>
        private readonly Dictionary<TermStates, TreeNode> m_TermStates = new Dictionary<TermStates, TreeNode>();

        private readonly NLog.Logger _log = NLog.LogManager.GetLogger("Melrevio.ARM");

        /// <summary>
        /// Lookup from an exact ReceiverStates value to its display text; combined flag values are
        /// not keys.
        /// </summary>
        private Dictionary<ReceiverStates, string> ReceiverStatesMap = new Dictionary<ReceiverStates, string>
        {
            { ReceiverStates.Work, Common.Properties.Resources.TerminalStates_Work },
            { ReceiverStates.Out, Common.Properties.Resources.TerminalStatesOut },
            { ReceiverStates.Ready, Common.Properties.Resources.TerminalStatesReady },
            { ReceiverStates.Test, Common.Properties.Resources.TerminalStatesTest },
            { ReceiverStates.Defect, Common.Properties.Resources.TerminalStatesDefect },
        };

        /// <summary>
        /// Same lookup for the transmitter; the field name is used as it stands by
        /// SetTerminalState.
        /// </summary>
        private Dictionary<TransmitterStates, string> TransitterStatesMap = new Dictionary<TransmitterStates, string>
        {
            { TransmitterStates.Work, Common.Properties.Resources.TerminalStates_Work },
            { TransmitterStates.Out, Common.Properties.Resources.TerminalStatesOut },
            { TransmitterStates.Test, Common.Properties.Resources.TerminalStatesTest },
            { TransmitterStates.Defect, Common.Properties.Resources.TerminalStatesDefect },
        };

        /// <summary>
        /// Compared with the private AclVersion constant (1001) by IsAclVersion; nothing in this
        /// class assigns it.
        /// </summary>
        public ushort aclVersion;

        public RefreshMenuElements RefreshMenuElements;
        public string DownloadFileList = string.Empty;
        public string FullLogName = string.Empty;
        public string FullLsfName = string.Empty;
        public string FullXmlName = string.Empty;
        /// <summary>
        /// Drive prefix on the terminal side; every remote path property below is built by
        /// concatenating HDD[0] with a relative name, so the entry must end with a separator.
        /// </summary>
        public string[] HDD = new string[] { "C:\\" };
        public string FullModelName = string.Empty;

        public const string MnemoFileName = "mnemo.bmp";
        public const string Lib61850FileName = "lib61850.xml";

        /// <summary>
        /// Messages for the UI, filled by AddMessage and drained by GetMessages; every access locks
        /// the queue itself because producers and the consumer may run on different threads.
        /// </summary>
        private Queue<string> MsgQueue = new Queue<string>();
        public string ServerConfFileName = "mbconf";
        /// <summary>
        /// Copied into CzgConfig2.IsPreloadCalcMeasuring before Config.Load in
        /// InternalAfterLoadConfig, so changing it only affects the next initial load, not the
        /// update path.
        /// </summary>
        public bool IsPreLoadCalcMeasuring
        {
            get;
            set;
        } = true;

        public bool ReportGenerating = false;
        public bool SettingsUpdating = false;
        public bool SettingsUpdateComplete = false;

        /// <summary>
        /// Value that aclVersion must equal for IsAclVersion to be true.
        /// </summary>
        private const int AclVersion = 1001;

        /// <summary>
        /// Backing field for IndexFileWriting, which keeps it in a cycle that restarts at 1 after
        /// 3.
        /// </summary>
        private int indexFileWriting = 1;

        /// <summary>
        /// Per sensor block, then per output, the ADC values taken by SaveAndResetADCSettings
        /// before it reverts the outputs; RestoreADCSettings reads them back with the same
        /// [block][output] indexing.
        /// </summary>
        public List<List<double>> PreciseAdcChannelCoeffCopy = new List<List<double>>();
        public List<List<int>> PreciseAdcChannelZeroOffsetCopy = new List<List<int>>();
        public List<List<double>> RoughAdcChannelCoeffCopy = new List<List<double>>();
        public List<List<int>> RoughAdcChannelZeroOffsetCopy = new List<List<int>>();

        /// <summary>
        /// Snapshot lists filled by SaveADCSettings; unlike the Copy lists, nothing in this class
        /// reads them back.
        /// </summary>
        public List<List<double>> PreciseAdcChannelCoeffBakup = new List<List<double>>();
        public List<List<int>> PreciseAdcChannelZeroOffsetBakup = new List<List<int>>();
        public List<List<double>> RoughAdcChannelCoeffBakup = new List<List<double>>();
        public List<List<int>> RoughAdcChannelZeroOffsetBakup = new List<List<int>>();

        /// <summary>
        /// Used both as the value written to the reset block and as the client id that routes the
        /// write result to OnLedResetComplete.
        /// </summary>
        private const int ResetAsuID = 1;

        private ReportWaitObject _reportWaitObject;
        /// <summary>
        /// Setting this also drives ReportWaitObjectIsNullEvent, so assign through the property
        /// rather than the field to keep the event in step.
        /// </summary>
        public ReportWaitObject ReportWaitObject
        {
            get => _reportWaitObject;
            set
            {
                _reportWaitObject = value;
                // Null means no report is pending, which releases every thread blocked on the
                // event.
                if (_reportWaitObject == null)
                    ReportWaitObjectIsNullEvent.Set();
                else
                    ReportWaitObjectIsNullEvent.Reset();
            }
        }
        public List<ARMMenuInfo> TermForms = new List<ARMMenuInfo>();
        public AnMeasuresManager AnMeasuresManager;
        public AnMeasuresManagerSerie100 AnMeasuresManagerSerie100;
        public ArhControlObject ArhControlObject;
        public BlockStatesReader BlockStatesReader;
        public uint Buf;
        public DSPDiagnostic DSPDiagnostic;
        /// <summary>
        /// настройки терминала
        /// </summary>
        public CzgConfigBase Config { get; set; }
        /// <summary>
        /// Created once in the constructor; its ReInit queues the config downloads in
        /// ConfigFilesWaitObject_ConfigWaiterReInitHandler, and its completion runs
        /// ConfigFilesWaitObject_WaitCompleteHandler.
        /// </summary>
        public ConfigFilesWaitObject ConfigFilesWaitObject { get; private set; }
        public TerminalState TerminalState;

        public DateTime DSPTime;
        public Emulator Emulator;
        public FileReaderObject FileReaderObject;
        // отвечает за запись файлов из ПК на терминал в режиме online
        public FileWriterObject FileWriterObject;

        /// <summary>
        /// Task form ids that Handle and HandleError switch on: FindIcdId for the ICD/CID info
        /// request, and below SignalsId for a user-chosen download, GetAttributesShIniId for the
        /// periodic sh.ini check and GetAttributesShIniOnLoad for the info taken at load time. Any
        /// other id is treated as a configuration file.
        /// </summary>
        private const int FindIcdId = 1;
        /// <summary>
        /// True only when aclVersion equals 1001.
        /// </summary>
        public bool IsAclVersion { get => aclVersion == AclVersion; }

        public bool IsArchiveConfig;
        public bool AutoTestMode { get; set; }
        public MailMakerWaitObject MailMakerWaitObject;
        public MapMeasurements MapMeasurements;
        public MemMapManager MemMapManager;

        public TermMemReader MemoryReader;

        public TermMemWriter MemoryWriter;
        public OpcDataReader OpcDataReader;
        public OpcDriverSettingManager OpcDriverSettingManager;
        public OscillManager OscillManager;
        public bool DzgFileExistsInTerminal { get; set; }

        /// <summary>
        /// Task id for GetFileTo downloads; on success Handle opens Explorer with the saved file
        /// selected.
        /// </summary>
        private const int SignalsId = 3;
        private const int GetAttributesShIniId = 2;
        public const int GetAttributesShIniOnLoad = 4;

        public SettingsWriterObject SettingsWriterObject;
        public ShConfigFile ShConfigFile;
        public SwitchManager SwitchManager;

        /// <summary>
        /// The first timer re-requests the configuration periodically (StartConfigTimer); the
        /// second polls sh.ini attributes (DisplayActiveGroupSettings). Dispose stops both.
        /// </summary>
        private System.Threading.Timer _timerGetConfigMethod;
        private System.Threading.Timer timerCheckChangeShIni;
        /// <summary>
        /// Last known write time of sh.ini on the terminal; default(DateTime) means no time was
        /// recorded yet, and the first answer is stored without triggering a reload.
        /// </summary>
        private DateTime DateTimeChangeFileShIni;
        /// <summary>
        /// Set by MemMapManager_MemoryLoadedEvent when measurements are not read yet, so that
        /// MapMeasurements_ReadCompleteHandler raises the after-load event once, instead of the
        /// update event, and then clears it.
        /// </summary>
        private bool CanLoad;
        /// <summary>
        /// Active setting group seen on the previous DisplayActiveGroupSettings call; -1 until the
        /// sh.ini timer is first created.
        /// </summary>
        private int OldActiveSettingIndex = -1;
        private string _CzgFileName = string.Empty;

        public string IcdFilename;
        public AutoTestModeController AutoTestController;

        public TermDiagnostic TermDiagnostic;
        public TermOscillography TermOscillography;
        public TreeNode TermStateNode;
        public TermTagManager TermTagManager;

        public TerminalStatusPanel TerminalStatusPanel;
        public TestRelayManager TestRelayManager;

        /// <summary>
        /// Setting a different value pushes the language into Config91 through OnLanguageChange;
        /// setting the same value does nothing.
        /// </summary>
        public override CzgConfigLanguage Language
        {
            get
            {
                return _language;
            }
            set
            {
                if (_language != value)
                {
                    _language = value;
                    this.OnLanguageChange();
                }
            }
        }

        public int IndexFileWriting
        {
            get
            {
                return indexFileWriting;
            }
            set
            {
                // Values above 3 wrap to 1, so repeated increments give 1, 2, 3, 1, …; values of 3
                // or less, including zero or negatives, are stored unchanged.
                indexFileWriting = (value > 3) ? 1 : value;
            }
        }

        public bool LoadingConfigComplete
        {
            get
            {
                return _loadingConfigComplete;
            }
        }

        /// <summary>
        /// Setting the name also decides IsArchiveConfig from the extension, which selects the
        /// extraction branches in InternalAfterLoadConfig, the update handler and
        /// CreateSettingFile.
        /// </summary>
        public override string ConfigFileName
        {
            get
            {
                return _CzgFileName;
            }
            set
            {
                _CzgFileName = value;

                var ext = System.IO.Path.GetExtension(_CzgFileName);
                // Path.GetExtension returns null only for a null path, so assigning null leaves
                // IsArchiveConfig at its previous value.
                if (ext != null)
                    IsArchiveConfig = ext.Equals(CZGLib.Features.ArhFileExtension, StringComparison.OrdinalIgnoreCase);
            }
        }

        public bool CanWriteSettings
        {
            get
            {
                // Writing is allowed only online, outside emulation, with WriteEnabled set, no
                // settings write in progress and the ADC form closed; SettingsWriterObject must
                // already exist, and it is created when a configuration is loaded.
                return WriteEnabled && !Emulation && (WorkMode == TerminalWorkMode.Online) && !SettingsWriterObject.InProcess && !FormADCOpened;
            }
        }

        public bool IsADSP2191 { get; set; }

        public CZGConfig Config81 { get; set; }
        public CzgConfig2 Config91 { get; set; }

        /// <summary>
        /// Remote ICD path named after the sixth IEC 61850 additional parameter (index 5), whose
        /// Value is cast to string; with five or fewer parameters, or no Config91, the result is
        /// empty.
        /// </summary>
        public string FullIcdName
        {
            get
            {
                if (Config91?.EthernetProtocols?.Iec61850?.AdditionalParameters != null &&
                    Config91.EthernetProtocols.Iec61850.AdditionalParameters.Count > 5)
                    return HDD[0] + string.Format("{0}.icd", (string)Config91.EthernetProtocols.Iec61850.AdditionalParameters[5].Value);
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Picks the CID path in two ways: when the parameter named EthernetProtocols_61850_10
        /// holds true, the name comes from the first IED; otherwise it follows the same index-5
        /// rule as FullIcdName with a .cid extension.
        /// </summary>
        public string FullCidName
        {
            get
            {
                var iec61850_10ParamValue = Config91?.EthernetProtocols?.Iec61850?.AdditionalParameters
                    ?.FirstOrDefault(param => param.Name == "EthernetProtocols_61850_10")?.Value;
                // The parameter value is cast to bool, so it must be a boxed bool when present; a
                // missing parameter counts as false.
                var isCid = (iec61850_10ParamValue != null) && (bool) iec61850_10ParamValue;

                if (isCid)
                {
                    // In this branch the result is the IED name with the CID extension and no
                    // HDD[0] prefix; with no IED, Path.ChangeExtension gets null and returns null,
                    // so the result is empty.
                    var iedName = Config91?.IEDContainer?.DevContainer.IEDs.FirstOrDefault()?.Name;
                    return Path.ChangeExtension(iedName, CZGLib.Features.CidFileExtension) ?? string.Empty;
                }

                // Example: parameter 5 holding "IED1" gives HDD[0] + "IED1.cid".
                if (Config91?.EthernetProtocols?.Iec61850?.AdditionalParameters != null &&
                    Config91.EthernetProtocols.Iec61850.AdditionalParameters.Count > 5)
                    return HDD[0] + string.Format("{0}.cid", (string) Config91.EthernetProtocols.Iec61850.AdditionalParameters[5].Value);
                
                return string.Empty;

            }
        }



        /// <summary>
        /// Remote path of the signal XML, built from the index-5 parameter with a _Signal.xml
        /// suffix, for example "IED1" becoming HDD[0] + "IED1_Signal.xml"; it is empty when the
        /// parameter list is too short.
        /// </summary>
        public string FullIEDSignalXML
        {
            get
            {
                if (Config91 != null &&
                    Config91.EthernetProtocols != null &&
                    Config91.EthernetProtocols.Iec61850 != null &&
                    Config91.EthernetProtocols.Iec61850.AdditionalParameters != null &&
                    Config91.EthernetProtocols.Iec61850.AdditionalParameters.Count > 5)
                {
                    var ieDparam = Config91.EthernetProtocols.Iec61850.AdditionalParameters[5];
                    string IEName = (string)ieDparam.Value;
                    return HDD[0] + string.Format("{0}_Signal.xml", IEName);
                }
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Remote configuration path; this and the other Full… path properties depend on
        /// TerminalInfo.CZG_NAME_, so they throw while TerminalInfo is null.
        /// </summary>
        public string FullCzgName
        {
            get
            {
                return HDD[0] + TerminalInfo.CZG_NAME_;
            }
        }

        public string FullLzgName
        {
            get
            {
                // System.Version is used for the comparison, so a non-empty CVER_ must have two to
                // four numeric parts; otherwise the Version constructor throws from the getter.
                if (TerminalInfo != null && TerminalInfo.CVER_ != null && !(TerminalInfo.CVER_.Trim() == string.Empty)
                        && (new Version(TerminalInfo.CVER_) >= new Version("4.3.0.2")))
                    return HDD[0] + "work\\" + CZGLib.Features.SpecLzgFileName;
                else
                    return HDD[0] + CZGLib.Features.LzgFileName;
            }
        }

        public string FullRsxXmlName
        {
            get
            {
                return HDD[0] + System.IO.Path.GetFileNameWithoutExtension(TerminalInfo.CZG_NAME_) + CZGLib.Features.Rsx_Xml;
            }
        }

        public string FullLzgXmlName
        {
            get
            {
                return HDD[0] + "shlib.xml";
            }
        }

        /// <summary>
        /// Always the root LZG name, regardless of version; the mail file list uses it so that the
        /// archived copy does not depend on CVER_.
        /// </summary>
        public string FullLzgNameNoSpec
        {
            get
            {
                return HDD[0] + CZGLib.Features.LzgFileName;
            }
        }

        public string FullDzgName
        {
            get
            {
                // Same base name as the configuration with the DZG extension, for example
                // "term.czg" giving HDD[0] + "term" + DzgFileExtension.
                return HDD[0] + System.IO.Path.ChangeExtension(TerminalInfo.CZG_NAME_, CZGLib.Features.DzgFileExtension);
            }
        }

        public string GateLogFile
        {
            get { return "log\\gate_log.txt"; }
        }

        public string Line1LogFile
        {
            get { return "log\\line1_log.txt"; }
        }

        public string FullRegName
        {
            get
            {
                return HDD[0] + "Oscill\\" + System.IO.Path.ChangeExtension(TerminalInfo.CZG_NAME_, ".reg");
            }
        }

        public string FullRegDatName
        {
            get
            {
                return HDD[0] + "Oscill\\reg.dat";
            }
        }

        public string FullTreeDirName
        {
            get
            {
                return HDD[0] + "tree.dir";
            }
        }

        public string FullShIniName
        {
            get
            {
                return HDD[0] + "sh.ini";
            }
        }

        public string FullArhConfigName
        {
            get
            {
                return HDD[0] + TerminalInfo.CZG_NAME_;
            }
        }

        public string FullShName
        {
            get { return HDD[0] + "sh.exe"; }
        }

        public string FullMainPrjName
        {
            get { return HDD[0] + "main_prj.ldr"; }
        }

        public string FullShRtbName
        {
            get { return HDD[0] + "sh.rtb"; }
        }

        public string FullMainRunName
        {
            get { return HDD[0] + "main.run"; }
        }

        public string FullMainMapName
        {
            get { return HDD[0] + "main.map"; }
        }

        public string FullMnuName
        {
            get { return HDD[0] + "m.mnu"; }
        }

        public string FullMvnName
        {
            get { return HDD[0] + "m.mvn"; }
        }

        public string FullAdcBnmName
        {
            get { return HDD[0] + "adc.bnm"; }
        }

        public string FullLoadAdcRunName
        {
            get { return HDD[0] + "loadadc.run"; }
        }

        public string FullStartlcdName
        {
            get { return HDD[0] + "startlcd.exe"; }
        }

        public string FullCoreArhName
        {
            get { return HDD[0] + "core.arh"; }
        }

        public string UstDspName
        {
            get { return HDD[0] + "Ust_DSP.lst"; }
        }

        public string TdspNowName
        {
            get { return HDD[0] + "TdspNow.map"; }
        }

        public string TdConfMlName
        {
            get { return HDD[0] + "TdConfMl.txt"; }
        }

        public string TdBufwName
        {
            get { return HDD[0] + "TDBuf_W.txt"; }
        }

        public string TContPrmName
        {
            get { return HDD[0] + "TContPrm.lst"; }
        }

        public string TConfPrmName
        {
            get { return HDD[0] + "TConfPrm.lst"; }
        }

        public string FullSwitchRegName
        {
            get
            {
                return HDD[0] + "switch\\" + System.IO.Path.ChangeExtension(TerminalInfo.CZG_NAME_, ".rsw");
            }
        }

        /// <summary>
        /// The …ForSettingsWrite paths place the same file names under Config\ on the terminal;
        /// GetSettingsFilePathForSettingsWrite chooses between them by configuration version.
        /// </summary>
        public string FullCzgNameForSettingsWrite
        {
            get
            {
                return HDD[0] + "Config\\" + TerminalInfo.CZG_NAME_;
            }
        }

        public string FullDzgNameForSettingsWrite
        {
            get
            {
                return HDD[0] + "Config\\" + System.IO.Path.ChangeExtension(TerminalInfo.CZG_NAME_, CZGLib.Features.DzgFileExtension);
            }
        }

        public string FullBlockProgrammConfigName
        {
            get
            {
                return HDD[0] + "BlockProgrammConfig.txt";
            }
        }

        public string FullLib61850Name
        {
            get
            {
                return HDD[0] + Lib61850FileName;
            }
        }

        public string FullOscillName
        {
            get
            {
                return HDD[0] + "oscill\\" + System.IO.Path.ChangeExtension(TerminalInfo.CZG_NAME_, ".dsc");
            }
        }

        /// <summary>
        /// Opens the local configuration archive on each read and, if an entry with the MMS
        /// extension exists, returns that entry's file name under HDD[0]; otherwise it returns an
        /// empty string. It needs FullLocalCzgName to be a readable archive.
        /// </summary>
        public string FullMmsXmlName
        {
            get
            {
                using (ArhFile arh = new ArhFile(FullLocalCzgName, ArhVersion.Arh3x2_NoSalt))
                {
                    string fileName = arh.GetFiles("*" + CZGLib.Features.MmsFileExtension).FirstOrDefault();
                    return fileName != null ? HDD[0] + Path.GetFileName(fileName) : string.Empty;
                }
            }
        }

        public string FullBakConfigName
        {
            get { return Path.ChangeExtension(FullCzgName, ".ar_"); }
        }

        /// <summary>
        /// Local counterpart of FullCzgName: the downloaded configuration in FullTerminalDir, which
        /// the ConfigFilesWaitObject tasks fill and the load paths read.
        /// </summary>
        public string FullLocalCzgName
        {
            get
            {
                return this.FullTerminalDir + TerminalInfo.CZG_NAME_;
            }
        }

        public string FullLocalLzgName
        {
            get
            {
                return FullTerminalDir + CZGLib.Features.LzgFileName;
            }
        }

        public string FullLocalRsxXmlName
        {
            get
            {
                return this.FullTerminalDir + System.IO.Path.GetFileNameWithoutExtension(TerminalInfo.CZG_NAME_) + CZGLib.Features.Rsx_Xml;
            }
        }

        public string FullLocalLzgXmlName
        {
            get
            {
                return this.FullTerminalDir + "shlib.xml";
            }
        }

        public string FullLocalDzgName
        {
            get
            {
                return this.FullTerminalDir + System.IO.Path.ChangeExtension(TerminalInfo.CZG_NAME_, CZGLib.Features.DzgFileExtension);
            }
        }

        public string FullLocalRegName
        {
            get
            {
                return this.FullTerminalDir + System.IO.Path.ChangeExtension(TerminalInfo.CZG_NAME_, ".reg");
            }
        }

        public string FullLocalRegDatName
        {
            get
            {
                return this.FullTerminalDir + "reg.dat";
            }
        }

        public string FullLocalTreeDirName
        {
            get
            {
                return this.FullTerminalDir + "tree.dir";
            }
        }

        public string FullLocalShIniName
        {
            get
            {
                return this.FullTerminalDir + "sh.ini";
            }
        }

        public string FullLocalTempOscDir
        {
            get { return this.FullTerminalDir + "OscTemp\\"; }
        }

        public string FullLocalLib61850Name
        {
            get
            {
                return this.FullTerminalDir + Lib61850FileName;
            }
        }

        /// <summary>
        /// Checks the local archive for an MMS entry like FullMmsXmlName, but the returned local
        /// path is built from CZG_NAME_ plus the MMS extension, not from the entry's own name.
        /// </summary>
        public string FullLocalMmsXmlName
        {
            get
            {
                using (ArhFile arh = new ArhFile(FullLocalCzgName, ArhVersion.Arh3x2_NoSalt))
                {
                    string fileName = arh.GetFiles("*" + CZGLib.Features.MmsFileExtension).FirstOrDefault();
                    return fileName != null ? FullTerminalDir + System.IO.Path.GetFileNameWithoutExtension(TerminalInfo.CZG_NAME_) + CZGLib.Features.MmsFileExtension : string.Empty;
                }
            }
        }

        /// <summary>
        /// Local CID path built from the configuration base name plus CidXml; CreateSettingFile
        /// copies it only when the file exists.
        /// </summary>
        public string FullLocalCidName => Path.Combine(FullTerminalDir, Path.GetFileNameWithoutExtension(TerminalInfo.CZG_NAME_) + CZGLib.Features.CidXml);

        public bool IsUpdateConfigState => _isUpdateConfigState;

        /// <summary>
        /// The setter clears LoadingConfigComplete for the duration of the change and sets it again
        /// at the end, so readers see false while the status form is being opened or closed.
        /// </summary>
        public override bool LoadingConfig
        {
            get
            {
                return base.LoadingConfig;
            }

            set
            {
                _loadingConfigComplete = false;
                base.LoadingConfig = value;
                if (_loadingConfig)
                {
                    var terminalCaption = GetCaption();
                    // The caption is cut to 25 characters with "..." appended; a 30-character
                    // caption shows its first 25 characters followed by the dots.
                    this.StatusFormManager.CreateForm(900, Properties.Resources.Terminal_LoadingConfig + terminalCaption.Substring(0, Math.Min(25, terminalCaption.Length)) + (terminalCaption.Length > 25 ? "..." : ""));
                }
                else
                {
                    this.StatusFormManager.CloseForm();
                }
                _loadingConfigComplete = true;
            }
        }

        /// <summary>
        /// Backed by the public CurrentControlMode_Param field, so assigning that field directly
        /// skips both the tree update and the UpdateECKForm callback.
        /// </summary>
        public CzgControlModelMode CurrentControlMode
        {
            get { return CurrentControlMode_Param; }
            set
            {
                // The tree text is refreshed before the change test, so it is rewritten even when
                // the value is unchanged; this needs the ControlMode node from
                // CreateTermStateTreeNode, otherwise the dictionary indexer in SetTerminalState
                // throws. In DebugSh mode SetTerminalState returns at once.
                SetTerminalState(TermStates.ControlMode, value);

                // UpdateECKForm runs only on a real change, for example from Local to Remote.
                if (CurrentControlMode_Param == value) return;

                var before = CurrentControlMode_Param;

                CurrentControlMode_Param = value;

                if (before != CurrentControlMode_Param)
                {
                    if (UpdateECKForm != null)
                    {
                        UpdateECKForm();
                    }
                }
            }
        }

        /// <summary>
        /// After the base name changes, the status panel is asked to redraw its caption when it
        /// exists.
        /// </summary>
        public override string UserTerminalName
        {
            get { return base.UserTerminalName; }
            set
            {
                base.UserTerminalName = value;

                if (TerminalStatusPanel != null)
                    TerminalStatusPanel.UpdateName();
            }
        }

        public TCPConnection TcpConnection { get; set; }
        
        public event VerifyEventHandler VerifyHandler;
        public event UpdateConfigEventHandler UpdateConfigHandler = null;
        public event DayDspTimeChangeEventHandler DayDspTimeChangeHandler = null;
        public event EventHandler MailCompleteFilesHandler = null;
        public event EventHandler UpdateConfigCompleteHandler = null;
        public event EventHandler ErrorUpdateConfigCompleteHandler = null;
        public event FindIcdCompleteEventHandler FindIcdCompleteHandler;
        public event GetAttributesShIniCompleteEventHandler GetAttributesShIniCompleteHandler;
        public event EventHandler<BeginUpdateConfigEventArgs> BeginUpdateConfigHandler = null;
        public event EventHandler MsgNotifyHandler = null;
        public event LedResetCompleteEventHandler LedResetCompleteHandler;

        public bool CanWriteUIFlag = true;
        public CzgControlModelMode CurrentControlMode_Param = CzgControlModelMode.Undefined;
        public delegate void UpdateGroupSettingsHandler();
        public delegate void UpdateECKStateHandler();
        public UpdateECKStateHandler UpdateECKState;
        public UpdateECKStateHandler UpdateECKForm;
        public UpdateGroupSettingsHandler UpdateGroupSettings;
        public List<bool> EckStateDataList = new List<bool>();


        /// <summary>
        /// Builds the helper objects and subscribes to their events in the order later code
        /// expects: memory reader and writer first, then the wait objects whose handlers queue file
        /// tasks, then the managers that receive the terminal once a configuration is loaded.
        /// </summary>
        public Terminal(TCPConnection connection, TerminalHostApp hostapp, CzgConfigLanguage language)
            : base(connection, hostapp, language)
        {
            TcpConnection = connection;

            // MemoryReader and MemoryWriter are used by the status panel, ResetSignalisation and
            // the managers, so they exist before any of them.
            MemoryReader = new TermMemReader(this);
            MemoryWriter = new TermMemWriter(this);

            this.DzgFileExistsInTerminal = true;

            this.Mode = TerminalMode.Init;

            this.TerminalStatusPeriod = 3000;

            this.ConfigFilesWaitObject = new ConfigFilesWaitObject(this);
            // These two subscriptions connect the config download cycle: ReInit on the wait object
            // calls back to queue files, and completion loads or updates the configuration.
            this.ConfigFilesWaitObject.WaitCompleteHandler += new WaitComplete(ConfigFilesWaitObject_WaitCompleteHandler);
            this.ConfigFilesWaitObject.ConfigWaiterReInitHandler += new MailMakerWaitObject.ConfigWaiterReInit(ConfigFilesWaitObject_ConfigWaiterReInitHandler);

            this.MailMakerWaitObject = new MailMakerWaitObject(this);
            this.MailMakerWaitObject.ConfigWaiterReInitHandler += new MailMakerWaitObject.ConfigWaiterReInit(MailMakerWaitObject_ConfigWaiterReInitHandler);
            this.MailMakerWaitObject.WaitCompleteHandler += new MailMakerWaitObject.WaitComplete(MailMakerWaitObject_WaitCompleteHandler);

            this.FileWriterObject = new FileWriterObject(this);
            this.FileWriterObject.NewFileWriterTaskHandler += new NewFileReadWriterTaskEventHandler(FileWriterObject_NewFileWriterTaskHandler);
            this.FileWriterObject.WaitCompleteHandler += new WaitComplete(FileWriterObject_WaitCompleteHandler);

            this.FileReaderObject = new FileReaderObject(this);
            this.FileReaderObject.NewFileReaderTaskHandler += new NewFileReadWriterTaskEventHandler(FileReaderObject_NewFileReaderTaskHandler);
            // The reader's completion reuses the writer's empty completion handler.
            this.FileReaderObject.WaitCompleteHandler += new WaitComplete(FileWriterObject_WaitCompleteHandler);

            this.TerminalStatusPanel = new TerminalStatusPanel(this);
            this.TerminalStatusPanel.LEDs = ServiceLEDType.All;
            this.TerminalStatusPanel.StartReadStatusHandler += new EventHandler(TerminalStatusPanel_StartReadStatusHandler);
            this.TerminalStatusPanel.StopReadStatusHandler += new EventHandler(TerminalStatusPanel_StopReadStatusHandler);

            // Both managers start without a terminal; they are bound later in
            // MemMapManager_MemoryLoadedEvent or in the update path.
            OscillManager = new OscillManager(null);
            SwitchManager = new SwitchManager(null);

            ArhControlObject = new ArhControlObject(this);

            AnMeasuresManager = new AnMeasuresManager(this);

            AnMeasuresManagerSerie100 = new AnMeasuresManagerSerie100(this);

            this.TerminalState = new TerminalState(this);

            MemMapManager = new MemMapManager(this);

            // A null connection keeps the default server configuration file name.
            if (connection != null)
            {
                if (new CZGVersion(3, 0, 0, 0) <= connection.ServVersion)
                    ServerConfFileName = "GateSettings.xml";
            }
            ADCCalculated = false;
        }

        public bool ADCCalculated { get; set; }

        private void OnLanguageChange()
        {
            if (Config91 != null)
                Config91.ConfigLanguage = Language;
        }

        public bool IsCurrentInterfaceDisabled
        {
            get; private set;
        }

        public bool SetWriteEnable
        {
            get; private set;
        }

        /// <summary>
        /// Finds the configured interface at index TerminalInfo.PORT_TYPE and records whether
        /// service writes are enabled on it and whether its Modbus protocol is off. With no
        /// Config91, no TerminalInfo or too few interfaces, both flags become false.
        /// </summary>
        public void UpdateIsCurrentInterfaceDisabledAndWriteEnable()
        {
            var cfg91 = Config91;
            if (cfg91 != null && TerminalInfo != null && cfg91.InterfaceList.Count > TerminalInfo.PORT_TYPE)
            {
                var configIface = cfg91.InterfaceList[TerminalInfo.PORT_TYPE];
                var isProtocolForCurrIfaceDisabled = false;
                // For Ethernet, the flag takes the Enabled value of the first Modbus TCP protocol,
                // or false when there is none.
                if (configIface.IsEthernet)
                    isProtocolForCurrIfaceDisabled =
                        cfg91.EthernetProtocols.Where(x => (x as CzgEthernetProtocol).IsModbusTCP).FirstOrDefault()?.Enabled ?? false;
                else
                {
                    isProtocolForCurrIfaceDisabled = cfg91.CzgVersion >= "4.4.0.0"
                        ? cfg91.SerialProtocols.Where(x => x.LzgProgramProtocol.IsModbusRTU).FirstOrDefault()?.Enabled ?? false
                        : true;
                }

                SetWriteEnable = configIface.ServiceEnable;
                // The local variable holds whether the protocol is enabled; the property stores
                // its negation.
                IsCurrentInterfaceDisabled = !isProtocolForCurrIfaceDisabled;
            }
            else
            {
                SetWriteEnable = IsCurrentInterfaceDisabled = false;
            }
        }

        /// <summary>
        /// Captures the current value of the four ADC parameters of every output of every sensor
        /// block into the Copy lists, then sets each output back to the parameter's OldValue. The
        /// lists are cleared first, so only the latest call can be restored.
        /// </summary>
        public void SaveAndResetADCSettings()
        {
            // The ADC work is done only when the memory map has more than 93 blocks; with fewer,
            // all four ADC methods leave everything unchanged.
            if (MemMapManager.CountBlocks > 93)
            {
                IList<CzgBlock2> sensorBlocks = Config91.BlockList.GetBlocksOfType(LzgBlockType2.Module_AnalogInput).ToList();
                PreciseAdcChannelCoeffCopy.Clear();
                PreciseAdcChannelZeroOffsetCopy.Clear();
                RoughAdcChannelCoeffCopy.Clear();
                RoughAdcChannelZeroOffsetCopy.Clear();
                foreach (var blockSensor in sensorBlocks.OfType<CzgSensorBlock2>())
                {
                    List<double> _precise = new List<double>();
                    List<int> _preciserOffsets = new List<int>();
                    List<double> _rouch = new List<double>();
                    List<int> _rouchOffsets = new List<int>();
                    foreach (var output in blockSensor.Outputs)
                    {
                        _precise.Add(output.PreciseAdcChannelCoeff_Param.Value);
                        _preciserOffsets.Add(output.PreciseAdcChannelZeroOffset_Param.Value);
                        _rouch.Add(output.RoughAdcChannelCoeff_Param.Value);
                        _rouchOffsets.Add(output.RoughAdcChannelZeroOffset_Param.Value);

                        // Reverting happens in the same pass that stores Value, so each output's
                        // values are saved before they are replaced.
                        output.PreciseAdcChannelCoeff = output.PreciseAdcChannelCoeff_Param.OldValue;
                        output.PreciseAdcChannelZeroOffset = output.PreciseAdcChannelZeroOffset_Param.OldValue;
                        output.RoughAdcChannelCoeff = output.RoughAdcChannelCoeff_Param.OldValue;
                        output.RoughAdcChannelZeroOffset = output.RoughAdcChannelZeroOffset_Param.OldValue;
                    }

                    PreciseAdcChannelCoeffCopy.Add(_precise);
                    PreciseAdcChannelZeroOffsetCopy.Add(_preciserOffsets);
                    RoughAdcChannelCoeffCopy.Add(_rouch);
                    RoughAdcChannelZeroOffsetCopy.Add(_rouchOffsets);
                }
            }
        }

        /// <summary>
        /// Same traversal as SaveAndResetADCSettings, but it only records values into the Bakup
        /// lists and changes no output.
        /// </summary>
        public void SaveADCSettings()
        {
            if (MemMapManager.CountBlocks > 93)
            {
                IList<CzgBlock2> sensorBlocks = Config91.BlockList.GetBlocksOfType(LzgBlockType2.Module_AnalogInput).ToList();
                PreciseAdcChannelCoeffBakup.Clear();
                PreciseAdcChannelZeroOffsetBakup.Clear();
                RoughAdcChannelCoeffBakup.Clear();
                RoughAdcChannelZeroOffsetBakup.Clear();
                foreach (var blockSensor in sensorBlocks.OfType<CzgSensorBlock2>())
                {
                    List<double> _precise = new List<double>();
                    List<int> _preciserOffsets = new List<int>();
                    List<double> _rouch = new List<double>();
                    List<int> _rouchOffsets = new List<int>();
                    foreach (var output in blockSensor.Outputs)
                    {
                        _precise.Add(output.PreciseAdcChannelCoeff_Param.Value);
                        _preciserOffsets.Add(output.PreciseAdcChannelZeroOffset_Param.Value);
                        _rouch.Add(output.RoughAdcChannelCoeff_Param.Value);
                        _rouchOffsets.Add(output.RoughAdcChannelZeroOffset_Param.Value);
                    }
                    PreciseAdcChannelCoeffBakup.Add(_precise);
                    PreciseAdcChannelZeroOffsetBakup.Add(_preciserOffsets);
                    RoughAdcChannelCoeffBakup.Add(_rouch);
                    RoughAdcChannelZeroOffsetBakup.Add(_rouchOffsets);
                }
            }
        }

        /// <summary>
        /// Sets every sensor output back to the OldValue of its four ADC parameters without saving
        /// anything first.
        /// </summary>
        public void RestoreADCOldSettings()
        {
            if (this.MemMapManager.CountBlocks > 93)
            {
                IList<CzgBlock2> sensorBlocks = Config91.BlockList.GetBlocksOfType(LzgBlockType2.Module_AnalogInput).ToList();
                foreach (var blockSensor in sensorBlocks.OfType<CzgSensorBlock2>())
                {
                    foreach (var output in blockSensor.Outputs)
                    {
                        output.PreciseAdcChannelCoeff = output.PreciseAdcChannelCoeff_Param.OldValue;
                        output.PreciseAdcChannelZeroOffset = output.PreciseAdcChannelZeroOffset_Param.OldValue;
                        output.RoughAdcChannelCoeff = output.RoughAdcChannelCoeff_Param.OldValue;
                        output.RoughAdcChannelZeroOffset = output.RoughAdcChannelZeroOffset_Param.OldValue;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the values saved by SaveAndResetADCSettings back into the outputs by position.
        /// The block and output layout must match what was saved; an extra block or output makes
        /// the list indexer throw.
        /// </summary>
        public void RestoreADCSettings()
        {
            if (this.MemMapManager.CountBlocks > 93)
            {
                IList<CzgBlock2> sensorBlocks = Config91.BlockList.GetBlocksOfType(LzgBlockType2.Module_AnalogInput).ToList();
                int blocks_counter = 0;
                foreach (var blockSensor in sensorBlocks.OfType<CzgSensorBlock2>())
                {
                    int outputs_counter = 0;
                    foreach (var output in blockSensor.Outputs)
                    {
                        // Example: the third output of the second sensor block reads element
                        // [1][2] of each Copy list.
                        output.PreciseAdcChannelCoeff = PreciseAdcChannelCoeffCopy[blocks_counter][outputs_counter];
                        output.PreciseAdcChannelZeroOffset = PreciseAdcChannelZeroOffsetCopy[blocks_counter][outputs_counter];
                        output.RoughAdcChannelCoeff = RoughAdcChannelCoeffCopy[blocks_counter][outputs_counter];
                        output.RoughAdcChannelZeroOffset = RoughAdcChannelZeroOffsetCopy[blocks_counter][outputs_counter];
                        outputs_counter++;
                    }
                    blocks_counter++;
                }
            }
        }

        void OnNotify(EventArgs e)
        {
            MsgNotifyHandler?.Invoke(this, e);
        }

        /// <summary>
        /// The message is queued under the lock and listeners are notified after the lock is
        /// released, so a handler that calls GetMessages does not run while the lock is still held.
        /// </summary>
        public void AddMessage(string msg)
        {
            lock (MsgQueue)
            {
                MsgQueue.Enqueue(msg);
            }
            OnNotify(EventArgs.Empty);
        }

        /// <summary>
        /// Drains the whole queue in one locked pass and returns the messages oldest first; an
        /// empty queue gives an empty list.
        /// </summary>
        public List<string> GetMessages()
        {
            List<string> msglist = new List<string>();
            lock (MsgQueue)
            {
                while (MsgQueue.Count > 0)
                    msglist.Add(MsgQueue.Dequeue());
            }
            return msglist;
        }

        /// <summary>
        /// Creates the periodic config check only once; later calls only write the debug message.
        /// </summary>
        public void StartConfigTimer()
        {
            DebugManager.AppendDebugMessageWithLevel(string.Format(Properties.Resources.Terminal_StartConfigTimer, GetCaption()), DebugLevel.SystemMessage);
            // The first tick comes after 10 seconds, then every ConfigUpdatePeriod seconds, for
            // example 60 giving a period of 60000 ms.
            if (_timerGetConfigMethod == null)
                _timerGetConfigMethod = new System.Threading.Timer(
                    TimerGetConfigMethod, null, 10000, ConfigUpdatePeriod * 1000);
        }

        /// <summary>
        /// Runs on a thread-pool thread and only calls ReInit. It skips the tick unless the
        /// terminal is online, no settings write is running (or no configuration is loaded yet),
        /// and no ADC, software-update or report work is in progress.
        /// </summary>
        private void TimerGetConfigMethod(Object stateInfo)
        {
            if (WorkMode == TerminalWorkMode.Online && ((SettingsWriterObject != null && !SettingsWriterObject.InProcess) || Config == null)
                && !FormADCOpened && !FormUpdateSoftwareOpened && !ReportGenerating)
                ConfigFilesWaitObject.ReInit();
        }

        /// <summary>
        /// Stops the periodic status read registered for the panel.
        /// </summary>
        private void TerminalStatusPanel_StopReadStatusHandler(object sender, EventArgs e)
        {
            MemoryReader.ExplicitRemove(TerminalStatusPanel);
        }

        /// <summary>
        /// Registers a periodic memory read for the status panel, with the region chosen by
        /// configuration version. Nothing is registered when the panel is disabled, the sender is
        /// not a panel, or no configuration is loaded.
        /// </summary>
        private void TerminalStatusPanel_StartReadStatusHandler(object sender, EventArgs e)
        {
            if (TerminalStatusPanel.PanelEnabled)
            {
                TerminalStatusPanel terminalStatus = sender as TerminalStatusPanel;

                if (terminalStatus == null)
                    return;

                if (terminalStatus.Terminal.Config != null)
                {
                    if (terminalStatus.Terminal.Config.Versions[CZGVersionType.CZG] < new CZGVersion("4.1.0.0"))
                        MemoryReader.Add(new MemReaderInfo(MemMapManager.OPCServerOutMatrBlockAddress, MemMapManager.OPCServerOutMatrSize + MemMapManager.OPCServerPSWSize, TerminalStatusPeriod, null), TerminalStatusPanel, 0);
                    else if (terminalStatus.Terminal.Config.Versions[CZGVersionType.CZG] < new CZGVersion("4.5.0.8"))
                        MemoryReader.Add(new MemReaderInfo(MemMapManager.OPCServerPSWBlockAddress, MemMapManager.OPCServerPSWSize,
                            TerminalStatusPeriod), TerminalStatusPanel, 1);
                    else
                        MemoryReader.Add(new MemReaderInfo(MemMapManager[(int) MemoryMap.BlockKind.ServerService].Address,
                            MemMapManager[(int)MemoryMap.BlockKind.ServerService].Size,
                            TerminalStatusPeriod), TerminalStatusPanel, 1);
                }
            }
        }

        /// <summary>
        /// Intentionally empty; both file objects complete without extra work here.
        /// </summary>
        private void FileWriterObject_WaitCompleteHandler(object sender)
        {
        }

        /// <summary>
        /// Forwards each queued element of FileWriterObject to fileManager as a send task, with the
        /// writer as wait object.
        /// </summary>
        private void FileWriterObject_NewFileWriterTaskHandler(object sender, NewFileReadWriterTaskEventArgs e)
        {
            {
                fileManager.AddTask((int)ProtocolAddressIn.GateFormPSelFile, 0, FileOperationType.Send, e.Element.SourceFile, e.Element.DestFile, sender as IFileWaitObject, null);
            }
        }

        /// <summary>
        /// Forwards each element of FileReaderObject to fileManager as a receive task, with the
        /// reader as wait object.
        /// </summary>
        private void FileReaderObject_NewFileReaderTaskHandler(object sender, NewFileReadWriterTaskEventArgs e)
        {
            {
                fileManager.AddTask((int)ProtocolAddressIn.GateFormPRecFile, 0, FileOperationType.Recieve, e.Element.SourceFile, e.Element.DestFile, sender as IFileWaitObject, null);
            }
        }

        /// <summary>
        /// Raised when every mail file has arrived; it only re-raises MailCompleteFilesHandler.
        /// </summary>
        private void MailMakerWaitObject_WaitCompleteHandler(object sender)
        {
            OnMailCompleteFiles(EventArgs.Empty);
        }

        /// <summary>
        /// Queues every file that goes into the mail folder, with the list chosen by configuration
        /// and terminal version; all tasks share the sender as wait object. Exceptions are logged
        /// and not rethrown, so a failure leaves the list partly queued.
        /// </summary>
        private void MailMakerWaitObject_ConfigWaiterReInitHandler(object sender)
        {
            try
            {
                DebugManager.AppendDebugMessageWithLevel(Common.Properties.Resources.Melrevio_ARM_Terminal_RequestMailFiles, DebugLevel.FileOperationMessage);
                if (fileManager != null)
                {
                    string fileMailPath = FullTerminalTempMailDir;
                    IFileWaitObject waitObject = sender as IFileWaitObject;
                    // With no configuration the version is built from an empty string, and every
                    // branch that tests cfgVersion also requires Config to be non-null.
                    CZGVersion cfgVersion = Config != null ?
                        Config.Versions[CZGVersionType.CZG] : string.Empty;

                    fileManager.AddTask((int)ProtocolAddressIn.GateTerminalFile, 0, FileOperationType.Recieve, FullCzgName, fileMailPath + System.IO.Path.GetFileName(FullCzgName), waitObject);
                    fileManager.AddTask((int)ProtocolAddressIn.GateTerminalFile, 0, FileOperationType.Recieve, FullLzgNameNoSpec, fileMailPath + System.IO.Path.GetFileName(FullLzgNameNoSpec), waitObject);

                    // The DZG file is fetched only for configurations up to 4.0.2.0.
                    if (Config != null && cfgVersion <= new CZGVersion("4.0.2.0"))
                        fileManager.AddTask((int)ProtocolAddressIn.GateTerminalFile, 0, FileOperationType.Recieve, FullDzgName, fileMailPath + System.IO.Path.GetFileName(FullDzgName), waitObject);

                    fileManager.AddTask((int)ProtocolAddressIn.GateTerminalFile, 0, FileOperationType.Recieve, FullTreeDirName, fileMailPath + System.IO.Path.GetFileName(FullTreeDirName), waitObject);
                    fileManager.AddTask((int)ProtocolAddressIn.GateTerminalFile, 0, FileOperationType.Recieve, FullRegName, fileMailPath + System.IO.Path.GetFileName(FullRegName), waitObject);

                    if ((Config != null && cfgVersion >= new CZGVersion("4.1.0.0")) ||
                        (TerminalInfo.CVER_ != null && (CZGVersion)TerminalInfo.CVER_ >= new CZGVersion(7, 1, 0, 0)))
                    {
                        fileManager.AddTask((int)ProtocolAddressIn.GateTerminalFile, 0, FileOperationType.Recieve, FullBlockProgrammConfigName,
                            fileMailPath + System.IO.Path.GetFileName(FullBlockProgrammConfigName), waitObject);
                        fileManager.AddTask((int)ProtocolAddressIn.GateTerminalFile, 0, FileOperationType.Recieve, UstDspName, fileMailPath + System.IO.Path.GetFileName(UstDspName), waitObject);
                        fileManager.AddTask((int)ProtocolAddressIn.GateTerminalFile, 0, FileOperationType.Recieve, TdspNowName, fileMailPath + System.IO.Path.GetFileName(TdspNowName), waitObject);
                        fileManager.AddTask((int)ProtocolAddressIn.GateTerminalFile, 0, FileOperationType.Recieve, TdConfMlName, fileMailPath + System.IO.Path.GetFileName(TdConfMlName), waitObject);
                        fileManager.AddTask((int)ProtocolAddressIn.GateTerminalFile, 0, FileOperationType.Recieve, TdBufwName, fileMailPath + System.IO.Path.GetFileName(TdBufwName), waitObject);

                        if (Config != null && cfgVersion < new CZGVersion("4.1.0.0"))
                            fileManager.AddTask((int)ProtocolAddressIn.GateTerminalFile, 0, FileOperationType.Recieve, TContPrmName, fileMailPath + System.IO.Path.GetFileName(TContPrmName), waitObject);

                        fileManager.AddTask((int)ProtocolAddressIn.GateTerminalFile, 0, FileOperationType.Recieve, FullBakConfigName, fileMailPath + System.IO.Path.GetFileName(FullBakConfigName), waitObject);

                        fileManager.AddTask((int)ProtocolAddressIn.GateTerminalFile, 0, FileOperationType.Recieve, FullOscillName, fileMailPath + System.IO.Path.GetFileName(FullOscillName), waitObject);

                    }

                    if ((Config != null && cfgVersion >= new CZGVersion("4.5.0.4"))
                        || (TerminalInfo.CVER_ != null
                        && (CZGVersion)TerminalInfo.CVER_ >= new CZGVersion(7, 1, 0, 4)))
                    {
                        fileManager.AddTask((int)ProtocolAddressIn.GateTerminalFile, 0, FileOperationType.Recieve, TConfPrmName, fileMailPath + System.IO.Path.GetFileName(TConfPrmName), waitObject);
                    }

                    if (Config != null
                        && cfgVersion >= new CZGVersion("4.5.0.9")
                        && cfgVersion != new CZGVersion("5.0.0.0")
                        && cfgVersion != new CZGVersion("5.0.0.1"))
                    {
                        fileManager.AddTask((int)ProtocolAddressIn.GateTerminalFile, 0, FileOperationType.Recieve, FullRsxXmlName, fileMailPath + System.IO.Path.GetFileName(FullRsxXmlName), waitObject);  // rsx
                        fileManager.AddTask((int)ProtocolAddressIn.GateTerminalFile, 0, FileOperationType.Recieve, FullLzgXmlName, fileMailPath + System.IO.Path.GetFileName(FullLzgXmlName), waitObject);  // lzg
                    }

                    // reg.dat is part of the mail only for the oldest registrator format.
                    if (Registrator != null && Registrator.Version == RegVersion.REG_1_0_0_0)
                        fileManager.AddTask((int)ProtocolAddressIn.GateTerminalFile, 0, FileOperationType.Recieve, FullRegDatName, fileMailPath + System.IO.Path.GetFileName(FullRegDatName), waitObject);

                    if (!String.IsNullOrEmpty(FullLogName))
                        fileManager.AddTask((int)ProtocolAddressIn.GateTerminalFile, 0, FileOperationType.Recieve, FullLogName, fileMailPath + System.IO.Path.GetFileName(FullLogName), waitObject);
                    if (!String.IsNullOrEmpty(FullLsfName))
                        fileManager.AddTask((int)ProtocolAddressIn.GateTerminalFile, 0, FileOperationType.Recieve, FullLsfName, fileMailPath + System.IO.Path.GetFileName(FullLsfName), waitObject);

                    if (!String.IsNullOrEmpty(FullSwitchRegName))
                        fileManager.AddTask((int)ProtocolAddressIn.GateTerminalFile, 0, FileOperationType.Recieve, FullSwitchRegName, fileMailPath + System.IO.Path.GetFileName(FullSwitchRegName), waitObject);

                    // Server-side files use RecieveFromServ and the DIR_ETC directory instead of
                    // the terminal drive.
                    if (!String.IsNullOrEmpty(ServerConfFileName))
                        fileManager.AddTask((int)ProtocolAddressIn.GateTerminalFile, 0, FileOperationType.RecieveFromServ, ServerConfFileName, fileMailPath + System.IO.Path.GetFileName(ServerConfFileName), waitObject, DIR.DIR_ETC);  // conf

                    // The gate and line logs keep their log\ subfolder inside the mail folder,
                    // unlike the other files, which are stored by file name only.
                    fileManager.AddTask((int)ProtocolAddressIn.GateTerminalFile, 0, FileOperationType.RecieveFromServ, GateLogFile, fileMailPath + GateLogFile, waitObject, DIR.DIR_ETC);
                    fileManager.AddTask((int)ProtocolAddressIn.GateTerminalFile, 0, FileOperationType.RecieveFromServ, Line1LogFile, fileMailPath + Line1LogFile, waitObject, DIR.DIR_ETC);

                    // ICD file
                    if (Config91?.EthernetProtocols != null && Config91.EthernetProtocols.Iec61850IsPresent)
                    {
                        fileManager.AddTask((int) ProtocolAddressIn.GateTerminalFile, 0, FileOperationType.Recieve,
                            FullIcdName, fileMailPath + System.IO.Path.GetFileName(FullIcdName), waitObject);

                        if (Config91.CzgVersion >= "4.5.0.6")
                            fileManager.AddTask((int) ProtocolAddressIn.GateTerminalFile, 0, FileOperationType.Recieve,
                                FullCidName, fileMailPath + System.IO.Path.GetFileName(FullCidName), waitObject);
                    }
                }

                DebugManager.AppendDebugMessageWithLevel(Common.Properties.Resources.Melrevio_ARM_Terminal_RequestMailFilesSucc, DebugLevel.FileOperationMessage);
            }
            catch (Exception ex)
            {
                DebugManager.AppendDebugMessageWithLevel(Common.Properties.Resources.Melrevio_ARM_Terminal_RequestMailFilesErr, ex, DebugLevel.FileOperationMessage);
            }
        }

        /// <summary>
        /// Queues the downloads that make up a configuration load: CZG and LZG always, DZG for old
        /// or unknown terminal versions, RSX and LZG XML for new ones, then tree.dir and sh.ini.
        /// Handle later marks each arrival in Current.
        /// </summary>
        private void ConfigFilesWaitObject_ConfigWaiterReInitHandler(object sender)
        {
            try
            {
                DebugManager.AppendDebugMessageWithLevel(Common.Properties.Resources.Melrevio_ARM_Debug_GetConfigRequest, DebugLevel.FileOperationMessage);
                if (fileManager != null)
                {
                    IFileWaitObject waitObject = sender as IFileWaitObject;
                    // Each task copies a remote file to its local counterpart in FullTerminalDir,
                    // which the load code reads afterwards.
                    fileManager.AddTask((int)ProtocolAddressIn.GateTerminalFile, 0, FileOperationType.Recieve, FullCzgName, FullLocalCzgName, waitObject);
                    fileManager.AddTask((int)ProtocolAddressIn.GateTerminalFile, 0, FileOperationType.Recieve, FullLzgName, FullLocalLzgName, waitObject);

                    // The version is parsed from the terminal's CVER_; when parsing fails the DZG
                    // file is requested as if the version were old.
                    CZGVersion version = null;
                    if (fileManager.Terminal_?.TerminalInfo !=null && 
                        CZGVersion.TryParse(fileManager.Terminal_.TerminalInfo.CVER_,out version) && 
                        version >= "4.0.3.0")
                    {
                        //nothing
                    }
                    else
                    {
                        fileManager.AddTask((int)ProtocolAddressIn.GateTerminalFile, 0, FileOperationType.Recieve, FullDzgName, FullLocalDzgName, waitObject);
                    }
                    if (version >= "7.1.0.9" && version != "8.0.0.0" && version != "8.0.0.1")
                    {
                        //Check may be RSX file exists at archive path
                        var fileRsxXmlNameInArh = fileManager.Terminal_?.TerminalInfo != null ?
                            System.IO.Path.Combine(fileManager.Terminal_.TerminalInfo.FullNetDirectoryName, System.IO.Path.GetFileName(FullRsxXmlName)) : string.Empty;
                        // When an RSX copy already sits in the terminal's archive folder, only
                        // file info is requested, and CheckRsxFileName later compares it to decide
                        // whether a download is needed.
                        if (System.IO.File.Exists(fileRsxXmlNameInArh))
                        {
                            var fileinfo = new System.IO.FileInfo(fileRsxXmlNameInArh);
                            // The read-only attribute of the archived copy is cleared before its
                            // info is requested.
                            fileinfo.Attributes &= ~FileAttributes.ReadOnly;
                            fileManager.AddTask((int)ProtocolAddressIn.RsxFileInfo, 0, FileOperationType.FileInfoOnly, FullRsxXmlName, FullRsxXmlName, waitObject);
                        }
                        else
                            fileManager.AddTask((int)ProtocolAddressIn.RsxFileInfo, 0, FileOperationType.Recieve, FullRsxXmlName, FullLocalRsxXmlName, waitObject);  // rsx
                        fileManager.AddTask((int)ProtocolAddressIn.RsxFileInfo, 0, FileOperationType.Recieve, FullLzgXmlName, FullLocalLzgXmlName, waitObject);  // lzg
                    }

                    // tree.dir and sh.ini are requested for every version.
                    fileManager.AddTask((int)ProtocolAddressIn.GateTerminalFile, 0, FileOperationType.Recieve, FullTreeDirName, FullLocalTreeDirName, waitObject);
                    fileManager.AddTask((int)ProtocolAddressIn.GateTerminalFile, 0, FileOperationType.Recieve, FullShIniName, FullLocalShIniName, waitObject);
                }
            }
            catch (Exception ex)
            {
                DebugManager.AppendDebugMessageWithLevel(Common.Properties.Resources.Melrevio_ARM_Debug_GetConfigRequestError, ex, DebugLevel.FileOperationMessage);
            }
        }

        /// <summary>
        /// Public so other code can signal that an update finished; it only raises
        /// UpdateConfigCompleteHandler.
        /// </summary>
        public void OnUpdateConfigComplete(EventArgs e)
        {
            UpdateConfigCompleteHandler?.Invoke(this, e);
        }

        private void OnErrorUpdateConfigComplete(EventArgs e)
        {
            ErrorUpdateConfigCompleteHandler?.Invoke(this, e);
        }

        private void OnBeginUpdateConfig(BeginUpdateConfigEventArgs e)
        {
            BeginUpdateConfigHandler?.Invoke(this, e);
        }

        /// <summary>
        /// Runs when all config files have arrived. An error in the wait object raises the error
        /// event and stops. With no configuration loaded it performs the first load through
        /// InternalAfterLoadConfig; otherwise it rebuilds Config and every dependent object in
        /// place while IsUpdateConfigState reads true.
        /// </summary>
        private void ConfigFilesWaitObject_WaitCompleteHandler(object sender)
        {
            // A sender that is not a ConfigFilesWaitObject counts as success.
            if ((sender as ConfigFilesWaitObject)?.IsError == true)
            {
                OnErrorUpdateConfigComplete(EventArgs.Empty);
                return;
            }

            //	если конфиг не был ранее открыт
            if (Config == null)
            {
                DebugManager.AppendDebugMessageWithLevel(
                    String.Format(Properties.Resources.Terminal_ConfigFilesWaitObject_WaitCompleteHandler_Msg1, Common.Properties.Resources.Melrevio_ARM_ConfigLoading, FullLocalCzgName), DebugLevel.ConfigMessage);

                InternalAfterLoadConfig(new AfterLoadConfigHandlerEventArgs());
            }
            else
            // конфиг уже был открыт
            {
                // Listeners hear about the update before the old configuration is disposed.
                OnBeginUpdateConfig(new BeginUpdateConfigEventArgs(this));

                //	обновляем конфиг
                DebugManager.AppendDebugMessageWithLevel(String.Format(Melrevio.Common.Properties.Resources.E3SettingsImpExp_Update, Common.Properties.Resources.Melrevio_ARM_ConfigLoading + " " + FullLocalCzgName), DebugLevel.ConfigMessage);
                try
                {
                    try
                    {
                        // Reset in the finally block, so the flag cannot stay set after a failed
                        // update.
                        _isUpdateConfigState = true;
                        string fileLocation = FullLocalCzgName;

                        // Archive configurations are unpacked next to the downloaded file first. i
                        // counts failed unpack runs and j counts runs that succeeded without
                        // producing the expected CZG file; the loop repeats while that file is
                        // missing and both counters are under 3.
                        if (IsArchiveConfig)
                        {
                            int i = 0, j = 0;
                            int exitCode = -1;
                            string errorDescription;
                            do
                            {
                                // The command carries the archive path, its directory and
                                // ConfPass; it is formatted with the invariant culture.
                                string commandLine = string.Format(CultureInfo.InvariantCulture, "-n \"{0}\" -xt \"{1}\" -p {2}",
                                    FullLocalCzgName, Path.GetDirectoryName(FullLocalCzgName), CZGLib.Features.ConfPass);

                                exitCode = ArhHelper.SendCommandLine(commandLine, out errorDescription);

                                // After a successful run the expected file is the configuration
                                // base name with the CZG extension in the same directory.
                                if (exitCode == 0)
                                {
                                    //try to extract and set new filename
                                    fileLocation = Path.GetDirectoryName(fileLocation) + Path.DirectorySeparatorChar + Path.ChangeExtension(TerminalInfo.CZG_NAME_, CZGLib.Features.CzgFileExtension);
                                    DebugManager.AppendDebugMessageWithLevel(string.Format(Properties.Resources.Terminal_FileNotFound, fileLocation), DebugLevel.ConfigMessage);
                                    if (!File.Exists(fileLocation))
                                        j++;
                                }
                                else
                                {
                                    i++;
                                }
                            } while (!File.Exists(fileLocation) && i < 3 && j < 3);

                            // Three failed runs raise an ARMException that includes the exit code
                            // and the archiver's error text; three runs without the CZG file raise
                            // a different one.
                            if (i >= 3)
                            {
                                throw new ARMException(string.Format("{0}:{1} {2} ExitCode={3}, errorDescription={4}", Common.Properties.Resources.Melrevio_ARM_ArhExtractError, fileLocation, File.GetLastWriteTime(fileLocation).ToString("dd.MM.yyyy HH:mm:ss"), exitCode, errorDescription));
                            }
                            if (j >= 3)
                            {
                                throw new ARMException(string.Format(Properties.Resources.CzgFileNameIsNotUnpacked, fileLocation));
                            }
                        }

                        ((Melrevio.CZGLib.CZG.CzgConfigBase)Config).ClearAll();
                        // The old configuration is cleared and disposed before the new one loads,
                        // so a failure from here on leaves Config null and the exception is
                        // rethrown.
                        Config.Dispose();
                        Config = null;

                        Config = CommFunc.GetCZGConfig(fileLocation);
                        Config.FileName = fileLocation;
                        // The LZG file is loaded together with the unpacked configuration file.
                        Config.Load(FullLocalLzgName, fileLocation, true);

                        // Only CzgConfig2 instances load the data model and MMS client, and they
                        // read them from the archive path, not the unpacked file.
                        var config91 = Config as CzgConfig2;
                        if (config91 != null)
                            config91.LoadDataModelAndMmsClient(FullLocalCzgName);

                        // InitializeConfig has to run before the code below, because it sets
                        // IsADSP2191, Config81 and Config91, which the rest of the update reads.
                        InitializeConfig();

                        // A logic file with a .log extension also defines the LSF name; any other
                        // extension is stored as the XML name.
                        var logFile = HDD[0] + Config.Project.LogicFileName;
                        if (System.IO.Path.GetExtension(logFile).ToLower() == ".log")
                        {
                            FullLogName = logFile;
                            FullLsfName = Path.ChangeExtension(FullLogName, CZGLib.Features.LsfFileExtension);
                        }
                        else
                            FullXmlName = logFile;

                        FullModelName = HDD[0] + Config.Project.Iec61850ModelFileName;

                        if (Config.Versions.GetVersion(CZGVersionType.CZG) < new CZGVersion("4.0.3.0"))
                        {
                            //		если есть своя уставка
                            if (System.IO.File.Exists(FullLocalDzgName))
                                ((Melrevio.CZGLib.CZG.CZGConfig)Config).LoadDZG(FullLocalDzgName);
                        }

                        // Changes made while loading are accepted so that the fresh configuration
                        // starts unmodified.
                        Config.AcceptChanges();


                        // The state tree is rebuilt because the set of status nodes depends on the
                        // new configuration.
                        CreateTermStateTreeNode(Config);

                        OnLanguageChange();

                        this.Registrator = null;
                        var programVersion = Config.Versions.GetVersion(CZGVersionType.Reg);

                        if (programVersion >= "3.0.2.2")
                            this.Registrator = new Melrevio.ARM.Registrator.Registrator_3_0_2_2();
                        else
                            if (programVersion >= new CZGVersion("3.0.0.1"))
                            this.Registrator = new Melrevio.ARM.Registrator.Registrator_3_0_0_1();

                        else
                                if (programVersion == new CZGVersion("3.0.0.0"))
                            this.Registrator = new Melrevio.ARM.Registrator.Registrator_3_0_0_0();
                        else
                                    if (programVersion == new CZGVersion("2.0.0.0"))
                            this.Registrator = new Melrevio.ARM.Registrator.Registrator_2_0_0_0();
                                    else
                            this.Registrator = new Melrevio.ARM.Registrator.Registrator_1_0_0_0();

                        // Every branch assigns a registrator, so the terminal can be set without a
                        // null check.
                        this.Registrator.Terminal = this;

                        if (Config91?.CzgVersion >= "4.5.0.7")
                            Config91.Iec61850Settings.AdditionalNodes.Lib61850PathInArm = FullLocalLib61850Name;

                        // Rebinding runs only when the memory map is already initialized;
                        // otherwise MemMapManager_MemoryLoadedEvent does this binding when the map
                        // loads.
                        if (MemMapManager != null && MemMapManager.MemMapInitialized)
                        {
                            // Each manager's Terminal is set to null and then back to this, so the
                            // assignment is a change from null even though the terminal object is
                            // the same.
                            SwitchManager.Terminal = null;
                            SwitchManager.Terminal = this;

                            if (TerminalStatusPanel != null)
                            {
                                TerminalStatusPanel.Terminal = null;
                                TerminalStatusPanel.Terminal = this;
                            }

                            OscillManager.Terminal = null;
                            OscillManager.Terminal = this;

                            AnMeasuresManager.Terminal = null;
                            AnMeasuresManager.Terminal = this;

                            AnMeasuresManagerSerie100.Terminal = null;
                            AnMeasuresManagerSerie100.Terminal = this;

                            // MapMeasurements is disposed and recreated, and Read starts; its
                            // completion raises the update events when CanLoad is false.
                            // MapMeasurements must already exist here, since it is disposed
                            // without a null check.
                            MapMeasurements.Dispose();
                            MapMeasurements = null;
                            MapMeasurements = new MapMeasurements(this);
                            MapMeasurements.ReadCompleteHandler += MapMeasurements_ReadCompleteHandler;
                            MapMeasurements.Read();

                            // The old readers are disposed before new ones are created against the
                            // new configuration.
                            if (BlockStatesReader != null)
                                BlockStatesReader.Dispose();
                            BlockStatesReader = null;
                            BlockStatesReader = new BlockStatesReader(this);

                            if (OpcDataReader != null)
                                OpcDataReader.Dispose();
                            OpcDataReader = null;
                            OpcDataReader = new OpcDataReader(this);

                            TestRelayManager = null;
                            TestRelayManager = new TestRelayManager(this);

                            AutoTestController = null;
                            AutoTestController = new AutoTestModeController(this);
                        }

                        // A new settings writer is built for the new configuration and its two
                        // handlers are attached; the old object is dropped without unsubscribing.
                        SettingsWriterObject = null;
                        SettingsWriterObject = new SettingsWriterObject(this);
                        SettingsWriterObject.WriteSettingsHandler += new SettingsWriterEventHandler(SettingsWriterObject_WriteSettingsHandler);
                        SettingsWriterObject.WaitCompleteHandler += new SettingsWriteCompleteEventHandler(SettingsWriterObject_WaitCompleteHandler);

                        TermDiagnostic = null;
                        TermDiagnostic = new TermDiagnostic(this);

                        // WriteEnabled is recomputed from the new interface list.
                        SetWritingEnabled();

                        OpcDriverSettingManager = null;
                        OpcDriverSettingManager = new OpcDriverSettingManager(this);

                        ShConfigFile = null;
                        ShConfigFile = new ShConfigFile(this, FullLocalShIniName);

                        // Needs the new ShConfigFile, so it comes after ShConfigFile is recreated.
                        DisplayActiveGroupSettings();

                        // For older configurations the update events are raised here; for
                        // IsADSP2191 configurations MapMeasurements_ReadCompleteHandler raises
                        // them once measurements have been read.
                        if (!IsADSP2191)
                        {
                            OnUpdateConfigEvent(new UpdateConfigEventHandlerArgs(Config));

                            OnUpdateConfigComplete(EventArgs.Empty);
                        }

                        DebugManager.AppendDebugMessageWithLevel(String.Format(Melrevio.Common.Properties.Resources.E3SettingsImpExp_Update,
                            Melrevio.Common.Properties.Resources.Melrevio_ARM_ConfigLoadSuccess), DebugLevel.ConfigMessage);
                    }
                    catch (Exception ex)
                    {
                        DebugManager.AppendDebugMessageWithLevel(String.Format(Melrevio.Common.Properties.Resources.E3SettingsImpExp_Update, Common.Properties.Resources.Melrevio_ARM_ConfigLoadError), ex, DebugLevel.ConfigMessage);
                        throw;
                    }
                }
                finally
                {
                    _isUpdateConfigState = false;
                }
            }
        }

        private bool _loadingConfigComplete = false;
        private CzgConfigLanguage _language = CzgConfigLanguage.Russian;
        private bool _isUpdateConfigState = false;

        /// <summary>
        /// Derives the typed views of Config and fills empty terminal identity fields from the
        /// configuration's client data.
        /// </summary>
        private void InitializeConfig()
        {
            IsADSP2191 = (Config != null && Config.CzgVersion >= "4.1.0.0");
            Config81 = IsADSP2191 ? null : Config as CZGConfig;
            Config91 = IsADSP2191 ? Config as CzgConfig2 : null;

            // Identity is copied only when TerminalInfo.NAME_ is empty, so a name already set is
            // kept; cubicle name and number are copied only from 4.5.0.7.
            if (Config != null && TerminalInfo != null && string.IsNullOrEmpty(TerminalInfo.NAME_))
            {
                TerminalInfo.NAME_ = Config.Client.Name;
                TerminalInfo.PROTECT_OBJ_ = Config.Client.ProtectObject;
                TerminalInfo.NUM_ = (ushort)Config.Client.Num;
                TerminalInfo.HALF_ = (byte)Config.Client.Half;
                if (Config.CzgVersion >= "4.5.0.7")
                {
                    TerminalInfo.CUBICLE_NAME_ = Config.Client.CubicleName;
                    TerminalInfo.CUBICLE_NUM_ = (ushort)Config.Client.UniqueNum;
                }

                //	загрузка пользовательских имен
                Core.LoadUserTerminalName(this);
            }
            // The remaining step applies only to Config91.
            if (Config91 == null) return;

            // Each data set's AnalogInputs list is rebuilt from its signals whose IsAnalog is set.
            Config91.Iec61850Settings.DataSets.Each(ds =>
                        ds.AnalogInputs = ds.Signals.Where(s => s.IsAnalog).ToList());
        }


        /// <summary>
        /// Raised when MapMeasurements finishes reading. It refreshes or creates the tag manager,
        /// then either finishes a pending first load (CanLoad) or reports a configuration update.
        /// </summary>
        private void MapMeasurements_ReadCompleteHandler(object sender, EventArgs e)
        {
            if (TermTagManager != null)
                TermTagManager.UpdateSettings();
            else if (Config.Versions[CZGVersionType.CZG] >= new CZGVersion("4.0.2.0") && HostApp == TerminalHostApp.TestSuiteDriver)
                TermTagManager = new TermTagManager(this);

            // CanLoad is consumed once, so later reads report updates instead of a second load.
            if (CanLoad)
            {
                OnAfterLoadConfigEventHandler(new AfterLoadConfigHandlerEventArgs());
                CanLoad = false;
            }
            else
            {
                // For IsADSP2191 configurations this is where the update-complete event comes
                // from; older configurations raise it in the update handler itself.
                OnUpdateConfigEvent(new UpdateConfigEventHandlerArgs(Config));

                if (IsADSP2191)
                    OnUpdateConfigComplete(EventArgs.Empty);
            }
        }

        /// <summary>
        /// First-time load: unpacks an archive if needed, loads the configuration and LZG, builds
        /// the registrator and writers, and creates a new MemMapManager whose loaded event
        /// completes the start-up. On any exception the terminal enters IncorrectConfiguration with
        /// writing enabled and the after-load event is raised at once. Mode is always set to Ready
        /// at the end.
        /// </summary>
        internal override void InternalAfterLoadConfig(AfterLoadConfigHandlerEventArgs e)
        {
            //	обновляем конфиг
            DebugManager.AppendDebugMessageWithLevel($"{Common.Properties.Resources.Melrevio_ARM_ConfigLoading}:{FullLocalCzgName}", DebugLevel.ConfigMessage);
            try
            {
                // The local configuration path is FullTerminalDir combined with ConfigFileName.
                string fileLocation = System.IO.Path.Combine(FullTerminalDir,ConfigFileName);

                // Unlike the update path, only one unpack attempt is made, run in terminalDir: a
                // failed run, or a run that does not leave the CZG file, throws at once.
                if (IsArchiveConfig)
                {
                    int i = 0;
                    int j = 0;
                    int exitCode = -1;
                    string errorDescription;
                    string commandLine = $"-n \"{ConfigFileName}\" -x -p {CZGLib.Features.ConfPass}";
                    exitCode = ArhHelper.SendCommandLine(commandLine, out errorDescription, terminalDir);
                    if (exitCode == 0)
                    {
                        //try to extract and set new filename
                        fileLocation = Path.GetDirectoryName(fileLocation) + Path.DirectorySeparatorChar + Path.ChangeExtension(TerminalInfo.CZG_NAME_, CZGLib.Features.CzgFileExtension);
                        if (!File.Exists(fileLocation))
                            j++;
                    }
                    else
                    {
                        i++;
                    }

                    if (i >= 1)
                    {
                        throw new ARMException($"{Common.Properties.Resources.Melrevio_ARM_ArhExtractError}:{fileLocation} {File.GetLastWriteTime(fileLocation).ToString("dd.MM.yyyy HH:mm:ss")} ExitCode={exitCode}, errorDescription={errorDescription}");
                    }
                    if (j >= 1)
                    {
                        throw new ARMException(string.Format(Properties.Resources.CzgFileNameIsNotUnpacked, fileLocation));
                    }
                }

                // Config is replaced without disposing a previous value; this path expects no
                // configuration to be loaded yet.
                Config = CommFunc.GetCZGConfig(fileLocation);
                Config.FileName = fileLocation;

                CzgConfig2 config91 = Config as CzgConfig2;
                // The pre-load flag must be set before Load for it to take effect.
                if (config91 != null) config91.IsPreloadCalcMeasuring = IsPreLoadCalcMeasuring;
                Config.Load(FullLocalLzgName, fileLocation, true);
                InitializeConfig();

                // Here the data model and MMS client load after InitializeConfig, which is the
                // reverse of the update path; both read the archive path.
                if (config91 != null) config91.LoadDataModelAndMmsClient(FullLocalCzgName);

                // Same log/LSF/XML naming rule as the update path.
                var logFile = HDD[0] + Config.Project.LogicFileName;
                if (System.IO.Path.GetExtension(logFile).ToLower() == ".log")
                {
                    FullLogName = logFile;
                    FullLsfName = Path.ChangeExtension(FullLogName, CZGLib.Features.LsfFileExtension);
                }
                else
                    FullXmlName = logFile;

                FullModelName = HDD[0] + Config.Project.Iec61850ModelFileName;

                if (Config.Versions.GetVersion(CZGVersionType.CZG) < new CZGVersion("4.0.3.0"))
                {
                    //		если есть своя уставка
                    if (System.IO.File.Exists(FullLocalDzgName))
                        ((Melrevio.CZGLib.CZG.CZGConfig)Config).LoadDZG(FullLocalDzgName);
                }

                Config.AcceptChanges();
                OnLanguageChange();

                // Same registrator choice as the update path: the highest matching Reg version
                // threshold wins and unknown versions get Registrator_1_0_0_0.
                var programVersion = Config.Versions.GetVersion(CZGVersionType.Reg);
                if (programVersion >= "3.0.2.2")
                    this.Registrator = new Melrevio.ARM.Registrator.Registrator_3_0_2_2();
                else if (programVersion >= new CZGVersion("3.0.0.1"))
                    this.Registrator = new Melrevio.ARM.Registrator.Registrator_3_0_0_1();
                else if (programVersion == new CZGVersion("3.0.0.0"))
                    this.Registrator = new Melrevio.ARM.Registrator.Registrator_3_0_0_0();
                else if (programVersion == new CZGVersion("2.0.0.0"))
                    this.Registrator = new Melrevio.ARM.Registrator.Registrator_2_0_0_0();
                else
                    this.Registrator = new Melrevio.ARM.Registrator.Registrator_1_0_0_0();


                this.Registrator.Terminal = this;

                // The tree and WriteEnabled depend on Config91, so they follow InitializeConfig.
                CreateTermStateTreeNode(Config);
                SetWritingEnabled();
                SettingsWriterObject = new SettingsWriterObject(this);
                SettingsWriterObject.WriteSettingsHandler += new SettingsWriterEventHandler(SettingsWriterObject_WriteSettingsHandler);
                SettingsWriterObject.WaitCompleteHandler += new SettingsWriteCompleteEventHandler(SettingsWriterObject_WaitCompleteHandler);

                // The subscription comes before Terminal is assigned, so the loaded event cannot
                // be missed if assigning the terminal starts loading.
                MemMapManager = new MemMapManager();
                MemMapManager.MemoryLoadedEvent += new EventHandler(MemMapManager_MemoryLoadedEvent);
                MemMapManager.Terminal = this;

                TermDiagnostic = new TermDiagnostic(this);
                this.MailMakerWaitObject.Terminal = this;
                OpcDriverSettingManager = new OpcDriverSettingManager(this);
                MapMeasurements = new MapMeasurements(this);
                MapMeasurements.ReadCompleteHandler += MapMeasurements_ReadCompleteHandler;

                // sh.ini has to be parsed before DisplayActiveGroupSettings reads its active
                // index.
                ShConfigFile = new ShConfigFile(this, FullLocalShIniName);
                DisplayActiveGroupSettings();

                if (Config91 != null && Config91.CzgVersion >= "4.5.0.7")
                    Config91.Iec61850Settings.AdditionalNodes.Lib61850PathInArm = FullLocalLib61850Name;

                //		сообщение пользователю
                DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_ConfigLoadSuccess, DebugLevel.ConfigMessage);
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown; the terminal stays usable in
                // IncorrectConfiguration, and WriteEnabled is set so it can still be written to.
                DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_ConfigLoadError, ex, DebugLevel.ConfigMessage);
                WriteEnabled = true;
                _workMode = TerminalWorkMode.IncorrectConfiguration;
                OnAfterLoadConfigEventHandler(e);
            }

            // Offline and DebugSh terminals with an IsADSP2191 configuration raise the after-load
            // event here directly.
            if ((_workMode == TerminalWorkMode.Offline || _workMode == TerminalWorkMode.DebugSh) && IsADSP2191)
                OnAfterLoadConfigEventHandler(e);

            Mode = TerminalMode.Ready;
        }

        /// <summary>
        /// Decides WriteEnabled from the service flag of the interface at TerminalInfo.PORT_TYPE
        /// and, for some versions, from the Modbus protocol. An empty interface list enables
        /// writing; a list that is non-empty but too short leaves WriteEnabled unchanged.
        /// </summary>
        void SetWritingEnabled()
        {
            if (IsADSP2191)
            {
                var config = Config as CzgConfig2;

                if (config != null)
                {
                    if (config.InterfaceList.Count > TerminalInfo.PORT_TYPE)
                    {
                        var com = config.InterfaceList[TerminalInfo.PORT_TYPE];

                        bool srv = com.ServiceEnable;
                        bool protocol = false;
                        // On Ethernet the first Modbus TCP protocol must exist and allow writing.
                        if (com.IsEthernet)
                        {
                            var modbus = config.EthernetProtocols.Where(x => x.IsModbusTCP).FirstOrDefault();
                            protocol = modbus != null && modbus.WriteEnabled;
                        }
                        else
                        {
                            if (config.CzgVersion >= "4.4.0.0")
                            {
                                var _modbus = config.SerialProtocols.Where(x => x.LzgProgramProtocol.IsModbusRTU).FirstOrDefault();
                                protocol = _modbus?.WriteEnabled == true;
                            }
                            else
                            {
                                protocol = true;
                            }
                        }

                        // The service port (PORT_TYPE 2) counts as protocol-enabled from 4.4.0.0.
                        if (TerminalInfo.PORT_TYPE == 2 && config.CzgVersion >= "4.4.0.0")
                            protocol = true;

                        WriteEnabled = srv && ((config.CzgVersion >= new CZGVersion("4.5.0.2")) ? true : protocol);
                    }
                    else
                    if (config.InterfaceList.Count == 0)
                    {
                        // A configuration without interfaces leaves nothing to check, so writing
                        // is allowed.
                        WriteEnabled = true;
                    }
                }
            }
            else
            {
                // Old configurations use only the service flag of the interface.
                var config = Config as CZGConfig;
                if ((config != null && config.InterfaceList.Count > TerminalInfo.PORT_TYPE))
                    WriteEnabled = config.InterfaceList[TerminalInfo.PORT_TYPE].ServiceEnable;
                else
                if ((config != null && config.InterfaceList.Count == 0))
                {
                    WriteEnabled = true;
                }
            }
        }

        private void MemMapManager_MemoryLoadedEvent(object sender, EventArgs e)
        {
            MemMapManager mgr = (MemMapManager)sender;

            // As in InternalAfterLoadConfig's error path, writing is enabled and the after-load
            // event still fires, so listeners always hear about the outcome.
            if (mgr.ErrorMap)
            {
                WriteEnabled = true;
                _workMode = TerminalWorkMode.IncorrectConfiguration;
                OnAfterLoadConfigEventHandler(new AfterLoadConfigHandlerEventArgs());
            }
            else
            {
                // Managers receive the terminal only now, because they read memory addresses from
                // the loaded map.
                SwitchManager.Terminal = this;
                SwitchManager.RefreshSwitches();

                OscillManager.Terminal = this;

                Registrator.Terminal = this;

                AnMeasuresManager.Terminal = this;

                AnMeasuresManagerSerie100.Terminal = this;

                TerminalState.Terminal = this;
                // The state polling starts after TerminalState has its terminal.
                this.TerminalState.Run();

                if (Config.Versions[CZGVersionType.CZG] >= new CZGVersion("4.1.0.0"))
                {
                    if (MapMeasurements != null)
                    {
                        MapMeasurements.Terminal = this;
                        MapMeasurements.Read();
                    }

                    Emulator = new Emulator(this);

                    DSPDiagnostic = new DSPDiagnostic(this);

                    AutoTestController = new AutoTestModeController(this);
                }
                else
                {
                    if (Config.Versions[CZGVersionType.CZG] >= new CZGVersion("4.0.2.0")
                        && (TermTagManager == null && HostApp == TerminalHostApp.TestSuiteDriver))
                        TermTagManager = new TermTagManager(this);
                }

                // These objects are created for every version once the map is valid.
                TestRelayManager = new TestRelayManager(this);

                TermOscillography = new TermOscillography(this);

                BlockStatesReader = new BlockStatesReader(this);
                OpcDataReader = new OpcDataReader(this);

                if (TerminalStatusPanel != null)
                    TerminalStatusPanel.Terminal = this;

                //Добавление для ускорения формирования меню
                if (Config.Versions[CZGVersionType.CZG] < new CZGVersion("4.1.0.0") || MapMeasurements.IsReaded)
                    OnAfterLoadConfigEventHandler(new AfterLoadConfigHandlerEventArgs());
                else
                    CanLoad = true;
            }
        }

        /// <summary>
        /// Raises UpdateConfigHandler with the configuration that was just loaded.
        /// </summary>
        private void OnUpdateConfigEvent(UpdateConfigEventHandlerArgs e)
        {
            UpdateConfigHandler?.Invoke(this, e);
        }


        /// <summary>
        /// Raises MailCompleteFilesHandler once the mail file set is complete.
        /// </summary>
        private void OnMailCompleteFiles(EventArgs e)
        {
            MailCompleteFilesHandler?.Invoke(this, e);
        }

        #region Object members
        /// <summary>
        /// сравниваем 2 объекта	
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(Object obj)
        {
            // Two different Terminal objects are equal when their TerminalInfo checksums match;
            // TerminalInfo must be set on both.
            if (obj == null || !(obj is Terminal))
                return false;
            else
                if (obj == this)
                return true;
            else
            {
                Terminal term = obj as Terminal;
                return term.TerminalInfo.CheckSum == TerminalInfo.CheckSum;
            }
        }

        /// <summary>
        /// Keeps the base hash, so two terminals that Equals treats as equal can still hash
        /// differently.
        /// </summary>
        public override int GetHashCode()
        { return base.GetHashCode(); }
        #endregion

        /// <summary>
        /// Rebuilds the status tree and points m_TermStates at its value nodes. Fixed entries come
        /// first (oscillograph, DSP idle time, time, free space); temperatures, amplifiers,
        /// receiver/transmitter and control mode are added only when Config91 has them.
        /// </summary>
        private void CreateTermStateTreeNode(CzgConfigBase config)
        {
            // создаем ключ верхнего уровня
            // сначало удаляем старый
            string nodeText;
            // The previous root is detached from its parent tree before the new one is built.
            if (this.TermStateNode != null)
                this.TermStateNode.Remove();

            // Without a configuration the root text is "Terminal" plus the terminal id; otherwise
            // it is the caption.
            if (config == null)
                nodeText = "Terminal" + TerminalInfo.TERM_ID_;
            else
                nodeText = this.ToString();

            TermStateNode = new System.Windows.Forms.TreeNode(nodeText);
            TermStateNode.Tag = this;
            System.Windows.Forms.TreeNode tempNode;
            System.Windows.Forms.TreeNode tempNode2;
            // состояние осцилографа
            tempNode = TermStateNode.Nodes.Add(Melrevio.Common.Properties.Resources.Melrevio_ARM_OscillographStatus);
            // Each status kind gets a parent node with a caption and one child whose Text is
            // updated later; the child starts with a placeholder such as the first oscillograph
            // state, "0%" or "00:00:00".
            tempNode2 = tempNode.Nodes.Add(OscillStates[0]);
            // An existing key is removed before Add, because Dictionary.Add throws on a duplicate
            // key and the tree is rebuilt on every load and update.
            if (m_TermStates.ContainsKey(TermStates.Oscill))
                m_TermStates.Remove(TermStates.Oscill);
            m_TermStates.Add(TermStates.Oscill, tempNode2);
            // DSPIdleTime - остановка ДСП для выполнения других командов
            tempNode = TermStateNode.Nodes.Add(Melrevio.Common.Properties.Resources.Melrevio_ARM_DSPIdleTime);
            if (m_TermStates.ContainsKey(TermStates.MinDSPTime))
                m_TermStates.Remove(TermStates.MinDSPTime);
            tempNode2 = tempNode.Nodes.Add("0%");
            m_TermStates.Add(TermStates.MinDSPTime, tempNode2);

            tempNode = TermStateNode.Nodes.Add(Melrevio.Common.Properties.Resources.Melrevio_ARM_TerminalTime);

            if (m_TermStates.ContainsKey(TermStates.Time))
                m_TermStates.Remove(TermStates.Time);
            tempNode2 = tempNode.Nodes.Add("00:00:00");
            m_TermStates.Add(TermStates.Time, tempNode2);

            // Temperature nodes appear only for sensors the configuration declares, which is also
            // checked again in SetTerminalState.
            if (Config91 != null)
            {
                if (Config91.HasCPUTempSensor)
                {
                    tempNode = TermStateNode.Nodes.Add(ARMLib.Properties.Resources.CpuTemperature);
                    if (m_TermStates.ContainsKey(TermStates.CPUTemp))
                        m_TermStates.Remove(TermStates.CPUTemp);
                    tempNode2 = tempNode.Nodes.Add("0" + ARMLib.Properties.Resources.Celsiy);
                    m_TermStates.Add(TermStates.CPUTemp, tempNode2);
                }
                if (Config91.HasBoardTempSensor)
                {
                    tempNode = TermStateNode.Nodes.Add(ARMLib.Properties.Resources.BoardTemperature);
                    if (m_TermStates.ContainsKey(TermStates.BoardTemp))
                        m_TermStates.Remove(TermStates.BoardTemp);
                    tempNode2 = tempNode.Nodes.Add("0" + ARMLib.Properties.Resources.Celsiy);
                    m_TermStates.Add(TermStates.BoardTemp, tempNode2);
                }

                if (Config91.BlockList != null)
                {
                    var blocks = Config91.BlockList.PowerAmplifierBlock;
                    var state = TermStates.AmplifierTemp;

                    // The first amplifier block uses AmplifierTemp and every later block uses
                    // TwoAmplifierTemp. With three blocks, the third replaces the second in the
                    // dictionary, so the second node keeps its "status" text.
                    Enumerable.Range(0, blocks.Count).Each(cnt =>
                    {
                        tempNode = TermStateNode.Nodes.Add(string.Format(Properties.Resources.Terminal_CreateTermStateTreeNode_AmplifierTemperature, blocks[cnt].Name));
                        if (m_TermStates.ContainsKey(state))
                            m_TermStates.Remove(state);
                        tempNode2 = tempNode.Nodes.Add("status");
                        m_TermStates.Add(state, tempNode2);
                        state = TermStates.TwoAmplifierTemp;
                    });

                }

            }

            // Free flash space is shown for every version.
            tempNode = TermStateNode.Nodes.Add(ARMLib.Properties.Resources.FreeCFSpace);
            if (m_TermStates.ContainsKey(TermStates.FreeMemSpace))
                m_TermStates.Remove(TermStates.FreeMemSpace);
            tempNode2 = tempNode.Nodes.Add("0" + ARMLib.Properties.Resources.MBytes);
            m_TermStates.Add(TermStates.FreeMemSpace, tempNode2);

            if (Config91 != null)
            {
                if (Config91.BlockList != null && Config91.BlockList.TransceiverBlock != null)
                {
                    // The transceiver function is a bit set; receiver and transmitter nodes are
                    // added independently, so a block with both functions gets both nodes.
                    if ((Config91.BlockList.TransceiverBlock.Function & UPASKFunction.Receiver) != 0)
                    {
                        tempNode = TermStateNode.Nodes.Add(Properties.Resources.Terminal_CreateTermStateTreeNode_RecieverState);
                        if (m_TermStates.ContainsKey(TermStates.ReceiverState))
                            m_TermStates.Remove(TermStates.ReceiverState);
                        tempNode2 = tempNode.Nodes.Add("status");
                        m_TermStates.Add(TermStates.ReceiverState, tempNode2);
                    }
                    if ((Config91.BlockList.TransceiverBlock.Function & UPASKFunction.Transmitter) != 0)
                    {
                        tempNode = TermStateNode.Nodes.Add(Properties.Resources.Terminal_CreateTermStateTreeNode_TransmitterState);
                        if (m_TermStates.ContainsKey(TermStates.TransmitterSate))
                            m_TermStates.Remove(TermStates.TransmitterSate);
                        tempNode2 = tempNode.Nodes.Add("status");
                        m_TermStates.Add(TermStates.TransmitterSate, tempNode2);
                    }
                }

                if (Config91.CzgVersion >= "4.5.0.7")
                {
                    if (Config91.ControlModeSource.ControlMode != CzgControlSourceMode.Undefined)
                    {
                        tempNode = TermStateNode.Nodes.Add(Properties.Resources.Terminal_ManagementMode);
                        if (m_TermStates.ContainsKey(TermStates.ControlMode))
                            m_TermStates.Remove(TermStates.ControlMode);
                        tempNode2 = tempNode.Nodes.Add(String.Empty);
                        m_TermStates.Add(TermStates.ControlMode, tempNode2);
                    }
                }
            }

            // The whole tree is expanded so that the values are visible without clicking.
            TermStateNode.ExpandAll();
        }

        private void DisplayActiveGroupSettings()
        {
            // если больше одой уставки 
            if (Config != null && Config.CzgVersion < "4.5.0.7" && ShConfigFile.ActiveSettingIndex != 0 &&
                ShConfigFile.SettingSetList != null && ShConfigFile.SettingSetList.Count > 1)
            {
                TreeNode tempNode = TermStateNode.Nodes.Add(Properties.Resources.ActiveGroupSettings);
                tempNode.Expand();

                if (m_TermStates.ContainsKey(TermStates.ActiveGroupSettings))
                    m_TermStates.Remove(TermStates.ActiveGroupSettings);
                TreeNode tempNode2 = tempNode.Nodes.Add(ShConfigFile.ActiveSettingIndex.ToString());
                m_TermStates.Add(TermStates.ActiveGroupSettings, tempNode2);

                // The timer first fires after 10 seconds and then every CheckChangeShIniPeriod
                // milliseconds; it is created only once.
                if (timerCheckChangeShIni == null)
                {
                    timerCheckChangeShIni = new System.Threading.Timer(TimerCheckChangeShIniMethod,
                        null, 10000, CheckChangeShIniPeriod);
                    OldActiveSettingIndex = ShConfigFile.ActiveSettingIndex;
                }
                else
                {
                    //если сменилась уставка
                    if (OldActiveSettingIndex != ShConfigFile.ActiveSettingIndex)
                    {
                        string messageText = string.Format(Melrevio.Common.Properties.Resources.Melrevio_ARM_ChageActiveGroupSettings, GetCaption());
                        string infoText = Common.Properties.Resources.Melrevio_Common_InfoText;
                        // The message box runs on its own low-priority thread with the caller's UI
                        // culture, so the load path is not blocked waiting for the user.
                        new Thread(() => MessageBox.Show(messageText, infoText, MessageBoxButtons.OK, MessageBoxIcon.Information))
                        {Priority = ThreadPriority.Lowest, CurrentUICulture = Thread.CurrentThread.CurrentUICulture}.Start();
                        OldActiveSettingIndex = ShConfigFile.ActiveSettingIndex;
                    }
                }
            }
        }

        /// <summary>
        /// Timer callback that queues the sh.ini attribute request.
        /// </summary>
        private void TimerCheckChangeShIniMethod(Object obj)
        {
            GetAttributesFileShIni();
        }

        /// <summary>
        /// Passes the outcome of a settings write to the tag manager, when there is one, as Ok or
        /// Error.
        /// </summary>
        void SettingsWriterObject_WaitCompleteHandler(object sender, SettingsWriterOperationEventArgs e)
        {
            if (TermTagManager != null)
            {
                TermTagManager.WriteSettingsComplete(e.Status == SettingsWriterOperation.Success ? SettingsWriteStatusCode.Ok : SettingsWriteStatusCode.Error);
            }
        }

        /// <summary>
        /// Sends the prepared settings file to the terminal as a send task with the settings writer
        /// as wait object.
        /// </summary>
        private void SettingsWriterObject_WriteSettingsHandler(object sender, SettingsWriterEventArgs e)
        {
            //Размер области конфигурационных уставок
            int sizeOfLargeBlock = IsADSP2191 ? (int)Math.Ceiling(Config91.Matrix.Count * 1.0d / 16) : (int)Math.Ceiling(Config81.Matrix.Count * 1.0d / 16);

            // The logged size is the matrix count divided by 16 and rounded up, for example 33
            // entries giving 3, compared with the size of the AllConfigurationWriting block; the
            // log line is written only when that block exists.
            if (MemMapManager[(int)MemoryMap.BlockKind.AllConfigurationWriting] != null)
                DebugManager.AppendDebugMessageWithLevel(String.Format(Melrevio.ARMLib.Properties.Resources.Terminal_SettingsWriterObject_WriteSettingsHandler, sizeOfLargeBlock,
                    MemMapManager[(int)MemoryMap.BlockKind.AllConfigurationWriting].Size), DebugLevel.ConfigMessage);

            fileManager.AddTask((int)ProtocolAddressIn.GateFormPSetnStat, 0, FileOperationType.Send, e.SourceFileName, e.DestFileName, sender as IFileWaitObject);
        }

        /// <summary>
        /// Failed file tasks for the ICD/CID info and sh.ini attribute requests are turned into
        /// their completion events with the error flag set; other failures are ignored here.
        /// </summary>
        public override void HandleError(Object filetask_)
        {
            FileTask task = filetask_ as FileTask;
            if (task == null) return;
            //проверяем есть ли sh.ini
            if (task.FormID == FindIcdId)
                OnFindIcdComplete(new FindIcdCompleteEventArgs(true, task.SourceFileName));
            // Listeners learn of the failure through the same event as success, so they always get
            // one answer.
            if (task.FormID == GetAttributesShIniId)
            {
                OnGetAttributesShIniComplete(new GetAttributesShIniCompleteEventArgs(true));
            }
        }

        private void OnFindIcdComplete(FindIcdCompleteEventArgs e)
        {
            FindIcdCompleteHandler?.Invoke(this, e);
        }

        private void OnGetAttributesShIniComplete(GetAttributesShIniCompleteEventArgs e)
        {
            GetAttributesShIniCompleteHandler?.Invoke(this, e);
        }

        /// <summary>
        /// For an RSX info-only task, compares the terminal's date and size with the archived copy;
        /// when both match, the copy is used locally and RSX is dropped from waitObjects, otherwise
        /// a real download is queued. For an actual download the RSX bit is simply added to
        /// current.
        /// </summary>
        public void CheckRsxFileName(FileTask filetask, int task, ref WaitFiles current, ref WaitFiles waitObjects)
        {
            //если получали инфо
            if (filetask.FileOperation == FileOperationType.FileInfoOnly)
            {
                // Without a terminal in fileManager or its TerminalInfo, an info result is ignored
                // and neither bit changes.
                if (fileManager.Terminal_ != null && fileManager.Terminal_.TerminalInfo != null)
                {
                    var fileRsxXmlNameInArh = System.IO.Path.Combine(fileManager.Terminal_.TerminalInfo.FullNetDirectoryName, System.IO.Path.GetFileName(FullRsxXmlName));

                    //проверяем заключение архива по rsx
                    var param = filetask.ParamForWaitObject as FileInfoObject;
                    var fileinfo = new System.IO.FileInfo(fileRsxXmlNameInArh);

                    // Sizes are compared as int, so the local length is cast to int first.
                    if (param != null && param.Date.Equals(fileinfo.LastWriteTime) && param.Size.Equals((int)fileinfo.Length))
                    {
                        waitObjects = waitObjects & ~WaitFiles.RsxXmlFile;
                        System.IO.File.Copy(fileRsxXmlNameInArh, FullLocalRsxXmlName, true);
                    }
                    else
                    {
                        //получаем rsx
                        IFileWaitObject configWaiterObject = ConfigFilesWaitObject as IFileWaitObject;
                        // The new download uses ConfigFilesWaitObject as its wait object, so its
                        // arrival comes back through Handle and then sets the RSX bit.
                        fileManager.AddTask(task, 0, FileOperationType.Recieve, FullRsxXmlName, FullLocalRsxXmlName, configWaiterObject);  // rsx
                    }
                }
            }
            else
                current = current | WaitFiles.RsxXmlFile;
        }

        /// <summary>
        /// Dispatches completed file tasks by FormID. Config-file results set bits in Current; when
        /// Current equals WaitObjects, Current is cleared and InternalAfterLoadConfig runs, so the
        /// load starts only after the last expected file.
        /// </summary>
        public override void Handle(Object filetask_)
        {
            FileTask task = filetask_ as FileTask;
            if (task == null) return;

            // The event's error flag is true unless the task reached Done.
            if (task.FormID == FindIcdId)
            {
                OnFindIcdComplete(new FindIcdCompleteEventArgs(task.State != FileState.Done, task.SourceFileName));
            }
            else if (task.FormID == SignalsId)
            {
                // On success Explorer opens with the saved file selected; a failure to start it is
                // only logged.
                if (task.State == FileState.Done)
                {
                    try
                    {
                        System.Diagnostics.Process.Start("explorer.exe", "/select, \"" + task.DestFileName + "\"");
                    }
                    catch (Exception ex)
                    {
                        _log.Info(ex.Message);
                    }
                }
                else
                {
                    // The error box is shown on a new thread with the current UI culture, so the
                    // file-task thread is not blocked.
                    new System.Threading.Thread(() => Common.Common.ShowError(ARMLib.Properties.Resources.Terminal_FileGettingError))
                    {CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture}.Start();
                }
            }
            else if ((task.FormID == GetAttributesShIniId))
            {
                // Results without a FileInfoObject raise no event.
                FileInfoObject param = task.ParamForWaitObject as FileInfoObject;
                if (param != null)
                {
                    OnGetAttributesShIniComplete(new GetAttributesShIniCompleteEventArgs(task.State != FileState.Done, param.Date));
                }
            }
            else if (task.FormID == GetAttributesShIniOnLoad)
            {
                // The write time at load is stored only when the info request succeeded.
                FileInfoObject param = task.ParamForWaitObject as FileInfoObject;
                if (param != null && task.State == FileState.Done)
                    DateTimeChangeFileShIni = param.Date;
            }
            else
            {
                // A config-file task counts as delivered when it is Done, or when it failed only
                // with FileInfoError; any other failure throws an ARMException from Handle.
                if(task.State == FileState.Done || (task.State == FileState.Error && task.ErrorCode == FileErrorCode.FileInfoError))
                {
                // Each remote name is matched against the properties that built the request, so
                // those paths must stay unchanged between request and result.
                if (task.SourceFileName == FullCzgName)
                    Current |= WaitFiles.CzgFile;
                if (task.SourceFileName == FullLzgName)
                {
                    // A full LZG download sets its bit; an info-only result instead compares date
                    // and size with the archived special LZG, and on a match copies it locally and
                    // drops LZG from the expected set.
                    if (task.FileOperation != FileOperationType.FileInfoOnly)
                        Current |= WaitFiles.LzgFile;
                    else
                    {
                        if (fileManager.Terminal_ != null && fileManager.Terminal_.TerminalInfo != null)
                        {
                            var param = task.ParamForWaitObject as FileInfoObject;
                            var fileSpecLzgNameInArh = fileManager.Terminal_.TerminalInfo.FullSpecLzgFileName;
                            var fileinfo = new System.IO.FileInfo(fileSpecLzgNameInArh);
                            //проверяем заключение архива по lzg
                            if (param != null && param.Date.Equals(fileinfo.LastWriteTime) && param.Size.Equals((int)fileinfo.Length))
                            {                                
                                System.IO.File.Copy(fileSpecLzgNameInArh, FullLocalLzgName, true);
                                WaitObjects &= ~WaitFiles.LzgFile;
                            }
                        }                        
                    }
                }

                if (fileManager.Terminal_ != null && fileManager.Terminal_.TerminalInfo != null &&
                    ((CZGVersion.TryParse(fileManager.Terminal_.TerminalInfo.CVER_, out var cfgVersion) && cfgVersion >= "4.0.3.0")
                    || string.IsNullOrWhiteSpace(fileManager.Terminal_.TerminalInfo.CVER_)))

                        Current |= WaitFiles.DzgFile;
                    else if (task.SourceFileName == FullDzgName && DzgFileExistsInTerminal)
                    {
                        DzgFileExistsInTerminal = task.State == FileState.Done;
                        if (DzgFileExistsInTerminal)
                            Current |= WaitFiles.DzgFile;
                        else
                            WaitObjects &= ~WaitFiles.DzgFile;
                    }
                // RSX results go through CheckRsxFileName; the other files each set their own bit.
                if (task.SourceFileName == FullRsxXmlName)  // rsx
                    CheckRsxFileName(task, (int)ProtocolAddressIn.GateTerminalFile, ref Current, ref WaitObjects);
                else
                        if (task.SourceFileName == FullLzgXmlName)  // lzg
                    Current |= WaitFiles.LzgXmlFile;
                else
                            if (task.SourceFileName == FullRegName)
                    Current |= WaitFiles.RegFile;
                else
                                if (task.SourceFileName == FullRegDatName)
                    Current |= WaitFiles.RegDatFile;
                else
                                    if (task.SourceFileName == FullTreeDirName)
                    Current |= WaitFiles.TreeDirFile;
                else
                                        if (task.SourceFileName == FullShIniName)
                    Current |= WaitFiles.ShIniFile;
                }
                else
                {
                    throw new ARMException(Properties.Resources.Terminal_Handle_Error);
                }
                // Equality means every expected file, minus any dropped from WaitObjects, has
                // arrived.
                if (Current == WaitObjects)
                {
                    // Current is cleared before loading, so the next download cycle starts from an
                    // empty set.
                    Current = WaitFiles.None;

                    InternalAfterLoadConfig(new AfterLoadConfigHandlerEventArgs());
                }
            }
        }

        /// <summary>
        /// Function for create caption of terminal
        /// </summary>
        /// <returns></returns>
        public override string GetDefaultCaption()
        {
            // Builds a caption from the terminal id, protected object, name, number and port, plus
            // an optional settings file name and half marker. Example: id 7, object "L1", name
            // "T", number 2 on PORT_TYPE 1 gives "(007)_L1_T_2_COM2".
            if (TerminalInfo == null)
                return @"Unknow_terminal";

            // Terminals with an unformatted folder use the folder name as their caption.
            if (TerminalInfo.TermFolderNotFormated)
                return Path.GetFileName(TerminalInfo.FolderName);

            // The id is padded to three digits: 7 gives "007" and 1234 stays "1234".
            string ret = "(" + TerminalInfo.TERM_ID_.ToString().PadLeft(3, '0') + ")";

            string protectObj = TerminalInfo.PROTECT_OBJ_;
            string name = TerminalInfo.NAME_;
            int num = TerminalInfo.NUM_;
            EHalf half = (EHalf)TerminalInfo.HALF_;

            var ncsFilename = string.Empty;

            // A loaded configuration's client data overrides the values in TerminalInfo.
            if (Config != null && Config.Client != null)
            {
                protectObj = Config.Client.ProtectObject;
                name = Config.Client.Name;
                num = Config.Client.Num;
                half = Config.Client.Half;
                // The first *.ncs file next to the configuration, if any, adds "_Settings" plus
                // its base name to the caption.
                if (!string.IsNullOrEmpty(Config.FileName) && Directory.Exists(Path.GetDirectoryName(Config.FileName)))
                {
                    var ncsFile = new DirectoryInfo(Path.GetDirectoryName(Config.FileName)).GetFiles("*.ncs").FirstOrDefault();
                    if (ncsFile != null) ncsFilename = Path.GetFileNameWithoutExtension(ncsFile.FullName);
                }
            }

            // PORT_TYPE 0 and 1 map to COM1 and COM2, 2 to the service port and any higher value
            // to Ethernet.
            if (TerminalInfo.PORT_TYPE < 2)
                ret += "_" + protectObj + "_" + name + "_" + num + "_COM" + (TerminalInfo.PORT_TYPE + 1);
            else
            if (TerminalInfo.PORT_TYPE == 2)
                ret += "_" + protectObj + "_" + name + "_" + num + "_ServicePort";
            else
                ret += "_" + protectObj + "_" + name + "_" + num + "_Ethernet";
            if (!string.IsNullOrEmpty(ncsFilename)) ret = string.Concat(ret, "_Settings", ncsFilename);
            // Only the Top half adds a suffix, formatted with the half's numeric value as two
            // digits.
            switch(half)
            {
                case EHalf.Top: ret += String.Format(Common.Properties.Resources.Melrevio_ARM_TerminalSystem__0_, String.Format("{0:00}", (int)half));
                    break;
            }
            return ret;
        }

        /// <summary>
        /// The caption doubles as the display text, including the root of the status tree.
        /// </summary>
        public override string ToString()
        {
            return GetCaption();
        }

        /// <summary>
        /// Writes one status value into its tree node. The value must be boxed in the type each
        /// case casts to (int, DateTime, UInt32, float, long or the enum), and the node must exist
        /// in m_TermStates; nothing is done in DebugSh mode.
        /// </summary>
        public void SetTerminalState(TermStates state, object value)
        {
            if (WorkMode == TerminalWorkMode.DebugSh) return;
            switch (state)
            {
                case TermStates.Oscill:
                    {
                        // Only indexes below the number of oscillograph states, which is three,
                        // change the text.
                        if (OscillStates.Length > (int)value)
                            m_TermStates[state].Text = OscillStates[(int)value];
                    }
                    break;
                case TermStates.Terminal:
                    {

                    }
                    break;
                case TermStates.MinDSPTime:
                    {
                        // The value is multiplied by 0.03125 and divided by the working period
                        // times 10E+5. Example: at 50 Hz the divisor is 0.02 × 1,000,000 = 20000,
                        // so a value of 64000 gives 64000 × 0.03125 = 2000, and 2000 / 20000 × 100
                        // shows "10.0%".
                        m_TermStates[state].Text = String.Format("{0:F1}%", (Convert.ToDouble(value) * 0.03125 / ((1.0d / Config.WorkingFrequency.Frequency) * 10E+5) * 100));
                    }
                    break;
                case TermStates.Time:
                    {
                        //Condition for update terminal info
                        DateTime previousDSPTime = DSPTime;
                        // A default DateTime stands for "no time received yet", so the first real
                        // time raises UpdateConfigCompleteHandler once, with null event arguments.
                        DateTime currentTerminalTime = new DateTime();

                        DSPTime = (DateTime)value;
                        m_TermStates[state].Text = DSPTime.ToString();

                        if (previousDSPTime == currentTerminalTime && DSPTime != currentTerminalTime)
                        {
                            UpdateConfigCompleteHandler?.Invoke(this, null);
                        }

                        // A change of calendar day raises DayDspTimeChangeHandler; the first time
                        // received also counts unless it falls on day 1, the day of the default
                        // DateTime.
                        if (previousDSPTime.Day != DSPTime.Day && DayDspTimeChangeHandler != null)
                            DayDspTimeChangeHandler(this);

                    }
                    break;
                case TermStates.CPUTemp:
                    {
                        // The CPU value is a UInt32 and the board value a float; each is shown
                        // only when the configuration has that sensor.
                        if (Config91 != null && Config91.HasCPUTempSensor)
                            m_TermStates[state].Text = String.Format("{0:F1}", (UInt32)value) + ARMLib.Properties.Resources.Celsiy;
                    }
                    break;
                case TermStates.BoardTemp:
                    {
                        if (Config91 != null && Config91.HasBoardTempSensor)
                            m_TermStates[state].Text = String.Format("{0:F1}", (float)value) + ARMLib.Properties.Resources.Celsiy;
                    }
                    break;
                case TermStates.FreeMemSpace:
                    {
                        // Bytes are divided by 1048576 and shown with two decimals, for example
                        // 5242880 giving "5.00".
                        m_TermStates[state].Text = String.Format("{0:F2} {1}", ((long)value / 1048576.0), ARMLib.Properties.Resources.MBytes);
                    }
                    break;
                case TermStates.ReceiverState:
                    // Flag values without a map entry, such as combined bits, throw inside the
                    // try; the failure is logged and the previous text stays.
                    try
                    {
                        var receiverState = (ReceiverStates)value;
                        m_TermStates[state].Text = ReceiverStatesMap[receiverState];
                    }
                    catch (Exception e)
                    {
                        _log.Info(e.Message);
                    }
                    break;
                case TermStates.TransmitterSate:
                    try
                    {
                        var transmitterStates = (TransmitterStates)value;
                        m_TermStates[state].Text = TransitterStatesMap[transmitterStates];
                    }
                    catch (Exception e)
                    {
                        _log.Info(e.Message);
                    }
                    break;
                case TermStates.ControlMode:
                    // Any mode other than Local or Remote shows empty text.
                    var mode = (CzgControlModelMode)value;
                    m_TermStates[state].Text =
                        mode == CzgControlModelMode.Local ? Properties.Resources.Terminal_ManagementModeLocal :
                            mode == CzgControlModelMode.Remote ? Properties.Resources.Terminal_ManagementModeRemote
                                : string.Empty;
                    break;
                // Both amplifier kinds format a float temperature with one decimal.
                case TermStates.AmplifierTemp:
                case TermStates.TwoAmplifierTemp:
                    {
                        m_TermStates[state].Text = String.Format("{0:F1}", (float)value) + ARMLib.Properties.Resources.Celsiy;
                    }
                    break;
            }
        }

        /// <summary>
        /// Only the oscillograph, time and DSP idle texts can be read back; every other kind
        /// returns an empty string.
        /// </summary>
        public object GetTerminalState(TermStates state)
        {
            switch (state)
            {
                case TermStates.Oscill:
                case TermStates.Time:
                case TermStates.MinDSPTime:
                    {
                        return m_TermStates[state].Text;
                    }
            }
            return string.Empty;
        }

        /// <summary>
        /// Runs the workstation verifier and lets VerifyHandler subscribers look at the result; the
        /// return value is whatever VerifyResult holds after they ran.
        /// </summary>
        private bool Verify(CzgConfigBase config)
        {
            var verifier = new CzgConfigVerifier();
            var result = verifier.VerifyForArm(config);
            var evententry = new VerifyEventHandlerArgs(true, result, config);
            OnVerify(evententry);
            return evententry.VerifyResult;
        }

        private void OnVerify(VerifyEventHandlerArgs e)
        {
            VerifyHandler?.Invoke(this, e);
        }

        public string CreateSettingFile(UserRecord user, string app, bool acceptChange = true)
        {
            string resFile = Config.Versions.GetVersion(CZGVersionType.CZG) <= new CZGVersion("4.0.2.0") ?
                FullTerminalExchangeDir + System.IO.Path.GetFileName(FullDzgName) : FullTerminalExchangeDir + System.IO.Path.GetFileName(FullCzgName);

            try
            {
                // A .bak copy of the local configuration is made first, overwriting any earlier
                // backup.
                if (System.IO.File.Exists(FullLocalCzgName))
                {
                    System.IO.File.Copy(FullLocalCzgName, string.Format("{0}.bak", FullLocalCzgName), true);
                }

                if (Config.Versions.GetVersion(CZGVersionType.CZG) <= new CZGVersion("4.0.2.0"))
                    ((Melrevio.CZGLib.CZG.CZGConfig)Config).SaveDZG(resFile, Config.Versions.GetVersion(CZGVersionType.CZG), user.Name);
                else
                {
                    if (Config.CzgVersion >= "4.4.0.2")
                        Config.Client.VerConfSetting++;
                    Config.User.OwnerUser.AppName = app;
                    Config.User.OwnerUser.AppVersion = Application.ProductVersion;
                    Config.User.OwnerUser.UserName = user.Name;

                    // Verification comes after the stamping, so the verified configuration is
                    // exactly what gets saved.
                    if (!Verify(Config))
                        return null;

                    // Archive branch: the current archive is unpacked into the terminal folder,
                    // the new configuration and its companion files are collected in a
                    // NewConfFiles folder, and the archiver packs them into resFile.
                    if (IsArchiveConfig)
                    {
                        var parentDir = Path.GetDirectoryName(resFile);
                        var tempDir = $@"{parentDir}{Path.DirectorySeparatorChar}NewConfFiles{Path.DirectorySeparatorChar}";
                        var czgFileName = Path.ChangeExtension(FullLocalCzgName, CZGLib.Features.CzgFileExtension);
                        var lzgFile = FullTerminalDir + Path.GetFileName(FullXmlName);
                        var statFile = Config.CzgVersion >= "4.4.0.0" && Config91 != null && Config91.UseFlexLogic
                            ? FullTerminalDir + Path.GetFileName(Config91.Project.FlexLogicFileName)
                            : string.Empty;

                        var config2 = Config as CzgConfig2;
                        // MMS and CID files are included only when the configuration must carry
                        // the MMS client and the 61850 data model.
                        var mmsFile = config2 != null && config2.MustHaveMMSClientAnd61850DataModel() ? FullLocalMmsXmlName : string.Empty ;
                        var cidFile = config2 != null && config2.MustHaveMMSClientAnd61850DataModel() ? FullLocalCidName : string.Empty;
                        var rsx = Config.CzgVersion >= "4.5.0.9" &&
                                  Config.CzgVersion != new CZGVersion("5.0.0.0") &&
                                  Config.CzgVersion != new CZGVersion("5.0.0.1")
                            ? FullLocalRsxXmlName
                            : string.Empty;
                        var mnemoFile = FullTerminalDir + MnemoFileName;
                        var lcdDispFolderPath = System.IO.Path.Combine(FullTerminalDir, @"lcd_disp");
                        var logicSchemeFileName = Config.CzgVersion >= "4.5.0.8" && Config91 != null
                            ? FullTerminalDir + Path.GetFileName(Config91.Project.LogicSchemeFileName)
                            : string.Empty;

                        // lcd_disp is deleted before unpacking, so the folder afterwards holds
                        // only what the current archive contains.
                        Melrevio.Common.Common.DeleteRecursiveFolder(lcdDispFolderPath, true);

                        // An unpack failure is only logged; packing goes on with the local files
                        // that are already there.
                        string commandLine = $@"-n ""{TerminalInfo.CZG_NAME_}"" -x -p {CZGLib.Features.ConfPass}";
                        string error;
                        if (ArhHelper.SendCommandLine(commandLine, out error, terminalDir) != 0)
                            _log.Info(error);

                        // An old NewConfFiles folder is emptied; if it cannot be deleted, a fresh
                        // temporary folder under the exchange directory is used instead.
                        if (Directory.Exists(tempDir))
                        {
                            try
                            {
                                Directory.Delete(tempDir, true);
                                Directory.CreateDirectory(tempDir);
                            }
                            catch
                            {
                                tempDir = $@"{Common.Common.CreateTempDir(Path.GetDirectoryName(resFile))}{Path.DirectorySeparatorChar}";
                            }
                        }
                        else
                            Directory.CreateDirectory(tempDir);

                        // The configuration is saved as a CZG file beside the archive and then
                        // copied into the temporary folder.
                        Config.Save(czgFileName, acceptChange, true);

                        if (File.Exists(czgFileName))
                            File.Copy(czgFileName, tempDir + Path.GetFileName(czgFileName), true);

                        if (File.Exists(lzgFile))
                            File.Copy(lzgFile, tempDir + Path.GetFileName(lzgFile), true);

                        if (!string.IsNullOrEmpty(statFile))
                            File.Copy(statFile, tempDir + Path.GetFileName(statFile), true);

                        // Optional files are copied only when their path is set; CID, lzg and
                        // mnemo additionally need the file to exist.
                        if ((!string.IsNullOrEmpty(cidFile)) && File.Exists(cidFile))
                            File.Copy(cidFile, tempDir + Path.GetFileName(cidFile), true);

                        if (!string.IsNullOrEmpty(mmsFile))
                            File.Copy(mmsFile, tempDir + Path.GetFileName(mmsFile), true);

                        if (!string.IsNullOrEmpty(rsx))
                            File.Copy(rsx, tempDir + Path.GetFileName(rsx), true);

                        if (Config91 != null)
                        {
                            if (Config91.CzgVersion >= "4.5.0.7" &&
                                string.IsNullOrEmpty(Config91.Project.Iec61850ModelFileName))
                            {
                                Config91.Project.Iec61850ModelFileName =
                                    Path.GetFileNameWithoutExtension(czgFileName) + CZGLib.Features._61850_Xml;
                            }

                            if (File.Exists(mnemoFile))
                                File.Copy(mnemoFile, tempDir + Path.GetFileName(mnemoFile), true);

                            if (Directory.Exists(lcdDispFolderPath) && Config91.CzgVersion >= "4.4.0.0")
                                Melrevio.Common.Common.DirectoryCopy(lcdDispFolderPath,
                                    System.IO.Path.Combine(tempDir, @"lcd_disp"), true, false);

                            if (Config91.CzgVersion >= "4.5.0.7")
                            {
                                using (FileStream fs = File.Open(tempDir + Config91.Project.Iec61850ModelFileName,
                                    FileMode.Create, FileAccess.Write))
                                {
                                    Config91.Iec61850Settings.AdditionalNodes.Save(fs);
                                }
                            }
                        }
                        if (!string.IsNullOrEmpty(logicSchemeFileName)) File.Copy(logicSchemeFileName, tempDir + Path.GetFileName(logicSchemeFileName), true);

                        // The archive format follows the configuration's preferred version.
                        var preferedVersion = Config.GetPreferredArhVersion();
                        var version = ArhFile.GetArchiveVersion(preferedVersion);

                        try
                        {

                            string commandLine2;
                            if (Directory.Exists(lcdDispFolderPath) && Config91 != null && Config91.CzgVersion >= "4.4.0.0")
                            {

                                commandLine2 = string.Format("-n {0} {1} -p {3} -w \"{2} \" -f .", Path.GetFileName(resFile), version, tempDir, CZGLib.Features.ConfPass);

                            }
                            else if (File.Exists(mnemoFile) && Config91 != null)
                            {
                                commandLine2 = $"-n {Path.GetFileName(resFile)} {version} -p {CZGLib.Features.ConfPass} -f {Path.GetFileName(czgFileName)} {Path.GetFileName(lzgFile)} {MnemoFileName}";
                            }
                            else
                            {
                                commandLine2 = $"-n {Path.GetFileName(resFile)} {version} -p {CZGLib.Features.ConfPass} -f {Path.GetFileName(czgFileName)} {Path.GetFileName(lzgFile)}";
                            }

                            // The archiver runs in the temporary folder, so the listed names are
                            // relative to it; a non-zero result aborts with an ARMException.
                            var rc = ArhHelper.SendCommandLine(commandLine2, out error, tempDir);
                            if (rc != 0)
                                throw new ARMException(Common.Properties.Resources.Melrevio_ARM_CanntCreateConfArh);

                            // The finished archive is moved into resFile's location, and the
                            // temporary folder is then removed; a failure to remove it is only
                            // logged.
                            Melrevio.Common.Common.MoveFile(tempDir + Path.GetFileName(resFile), resFile);

                            if (Directory.Exists(tempDir))
                            {
                                try
                                {
                                    Melrevio.Common.Common.DeleteRecursiveFolder(tempDir, true);
                                }
                                catch (Exception ex)
                                {
                                    _log.Info(ex.Message);
                                }
                            }
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }
                    else
                        Config.Save(resFile, true, true);
                }
            }
            catch (Exception ex)
            {
                DebugManager.AppendDebugMessageWithLevel(ARMLib.Properties.Resources.Terminal_CreateSettingFile__Exception, ex, DebugLevel.ConfigMessage);
                throw new ARMException(string.Format(ARMLib.Properties.Resources.Terminal_CreateSettingFile_Error, ex.Message, ex.StackTrace));
            }

            return resFile;
        }

        public string GetSettingsFilePath()
        {
            return Config.Versions.GetVersion(CZGVersionType.CZG) <= new CZGVersion("4.0.2.0") ?
                FullDzgName : FullCzgName;
        }

        /// <summary>
        /// Same version choice, but for the Config\ copies used when writing settings.
        /// </summary>
        public string GetSettingsFilePathForSettingsWrite()
        {
            return Config.Versions.GetVersion(CZGVersionType.CZG) <= new CZGVersion("4.0.2.0") ?
                FullDzgNameForSettingsWrite : FullCzgNameForSettingsWrite;
        }

        /// <summary>
        /// Local source for a settings write: the DZG or CZG name, by the same version rule, in the
        /// exchange folder.
        /// </summary>
        public string GetSettingsWritingSourceFilePath()
        {
            string fileNameInExchange = Config.Versions.GetVersion(CZGVersionType.CZG) <= new CZGVersion("4.0.2.0") ?
                Path.ChangeExtension(TerminalInfo.CZG_NAME_, CZGLib.Features.DzgFileExtension) : TerminalInfo.CZG_NAME_;
            return System.IO.Path.Combine(FullTerminalExchangeDir, fileNameInExchange);
        }

        /// <summary>
        /// Asks the terminal to reset its indication by writing the value 1 (ResetAsuID) into the
        /// ResetServeIndication block.
        /// </summary>
        public void ResetSignalisation()
        {
            var memBlock = MemMapManager[(int)MemoryMap.BlockKind.ResetServeIndication];

            // Если блока нет, то это говорит о том, что функция сброса индикации не поддерживается
            if (memBlock == null)
            {
                Common.Common.ShowInfo(Melrevio.ARMLib.Properties.Resources.ResetSignalizationNotAvailable);
                return;
            }
            // The id is converted to bytes by Utils.ToByteArray as a ushort; the result returns
            // through Handle or HandleError with client id ResetAsuID.
            List<byte> data = new List<byte>();
            data.AddRange(Utils.ToByteArray((ushort)ResetAsuID));
            MemoryWriter.Add(new MemWriterInfo(memBlock.Address, memBlock.Size, data, 0, null), this, ResetAsuID);
        }

        private void OnLedResetComplete(LedResetCompleteEventArgs e)
        {
            LedResetCompleteHandler?.Invoke(this, e);
        }
        #region ISubscriberWrite Members

        /// <summary>
        /// A successful reset write raises LedResetCompleteHandler with the error flag false; other
        /// client ids are ignored.
        /// </summary>
        public void Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            switch (clientid)
            {
                case ResetAsuID:
                    {
                        DebugManager.AppendDebugMessageWithLevel(ARMLib.Properties.Resources.Terminal_Handle_AlarmReset, DebugLevel.ServerMessage);
                        OnLedResetComplete(new LedResetCompleteEventArgs(false));
                    }
                    break;
            }
        }

        /// <summary>
        /// A failed reset write raises the same event with the error flag true.
        /// </summary>
        public void HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            switch (clientid)
            {
                case ResetAsuID:
                    {
                        DebugManager.AppendDebugMessageWithLevel(ARMLib.Properties.Resources.Terminal_HandleError_AlarmResetError, DebugLevel.ServerMessage);
                        OnLedResetComplete(new LedResetCompleteEventArgs(true));
                    }
                    break;
            }
        }

        #endregion ISubscriberWrite Members

        /// <summary>
        /// Загрузка Icd файла
        /// </summary>
        public void FindIcdCidFile()
        {
            // Despite the name, only file info for FullCidName is requested; Handle and
            // HandleError report the outcome through FindIcdCompleteHandler, keyed by FindIcdId.
            var fileName = FullCidName;
            fileManager.AddTask(0, FindIcdId, FileOperationType.FileInfoOnly, fileName, fileName, this, null);
        }

        /// <summary>
        /// Загрузка файла для Signal.xml
        /// </summary>
        public void GetSignalXml()
        {
            // Offers to save the remote signal XML through GetFileTo.
            var fileName = FullIEDSignalXML;
            GetFileTo(fileName);
        }

        /// <summary>
        /// Asks the user for a destination and queues the download only on OK; the task id
        /// SignalsId makes Handle open Explorer once the file arrives.
        /// </summary>
        public void GetFileTo(string fn)
        {
            using (var saveFileDialog = new SaveFileDialog())
            {
                // The dialog's FileOk handler is attached before ShowDialog so it can check the
                // chosen name.
                saveFileDialog.FileOk += Melrevio.Common.Common.OpenSaveDialogFileOk;
                saveFileDialog.FileName = System.IO.Path.GetFileName(fn);
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    fileManager.AddTask(0, SignalsId, FileOperationType.Recieve, fn, saveFileDialog.FileName, this, null);
            }
        }

        /// <summary>
        /// Queues an info request for the remote sh.ini. The handler is removed and added again, so
        /// repeated timer ticks keep exactly one subscription.
        /// </summary>
        private void GetAttributesFileShIni()
        {
            GetAttributesShIniCompleteHandler -= new GetAttributesShIniCompleteEventHandler(Terminal_GetAttributesShIniCompleteHandler);
            GetAttributesShIniCompleteHandler += new GetAttributesShIniCompleteEventHandler(Terminal_GetAttributesShIniCompleteHandler);
            fileManager.AddTask(0, GetAttributesShIniId, FileOperationType.FileInfoOnly, FullShIniName, FullShIniName, this, null);
        }

        /// <summary>
        /// Compares the reported sh.ini write time with the stored one. The first answer is only
        /// recorded; a different later time is stored and triggers ReInit, which downloads the
        /// configuration files again. Error results are ignored.
        /// </summary>
        private void Terminal_GetAttributesShIniCompleteHandler(object sender, GetAttributesShIniCompleteEventArgs e)
        {
            if (!e.IsError)
            {
                //если поменялось время
                if (DateTimeChangeFileShIni.CompareTo(default(DateTime)) == 0) //если ничего не запрашивали данные с client при подчтянии конфига
                    DateTimeChangeFileShIni = e.DateTimeChange;
                else if (DateTimeChangeFileShIni != e.DateTimeChange)
                {
                    //сохраняем посл.время изменения
                    DateTimeChangeFileShIni = e.DateTimeChange;
                    //и перекачиваем файл sh.ini
                    ConfigFilesWaitObject.ReInit();
                }
            }
        }

        /// <summary>
        /// Builds the "current values" menu branch: one form per chain in the analog group and one
        /// per matrix entry in ImosList in the discrete group. Captions are fixed Russian strings.
        /// </summary>
        private ARMLib.Data.XmlGroup GetAnalogueGroup()
        {
            ARMLib.Data.XmlGroup result = new ARMLib.Data.XmlGroup("Текущие величины", 9);
            ARMLib.Data.XmlGroup analogGroup = new ARMLib.Data.XmlGroup("Текущие значения аналоговых входов", 9);

            result.XmlGroups.Add(analogGroup);

            // Each analog form is named by its chain group and chain, separated by a space.
            foreach (CzgChain2 chain in Config91.ChainList)
            {
                analogGroup.XmlForms.Add(new XmlForm(String.Format("{0} {1}", chain.ChainGroup.Name, chain.Name),
                    "", 9));
            }

            ARMLib.Data.XmlGroup imosGroup = new ARMLib.Data.XmlGroup("Текущие значения дискретных сигналов", 9);

            result.XmlGroups.Add(imosGroup);

            foreach (CzgImos2 imos in Config91.Matrix.ImosList)
            {
                imosGroup.XmlForms.Add(new XmlForm(imos.Name,
                    "", 9));
            }

            return result;
        }

        /// <summary>
        /// Builds the settings branch with one group per protection and one form per protection
        /// setting.
        /// </summary>
        private ARMLib.Data.XmlGroup GetSettingsGroup()
        {
            ARMLib.Data.XmlGroup result = new ARMLib.Data.XmlGroup("Регулируемые параметры", 9);

            foreach (CzgProtect2 protect in Config91.ProtectList)
            {
                ARMLib.Data.XmlGroup protectGrp = new ARMLib.Data.XmlGroup(protect.Name, 9);

                result.XmlGroups.Add(protectGrp);

                foreach (CzgProtectSetting2 setting in protect.Settings)
                {
                    protectGrp.XmlForms.Add(new XmlForm(setting.Name,
                        "", 9));
                }
            }
            return result;
        }




        /// <summary>
        /// Root menu with the caption, the current-values and settings branches, and forms for
        /// oscillography and the event recorder keyed by the XmlForms values; it needs Config91.
        /// </summary>
        public ARMLib.Data.XmlGroup GetMenu()
        {
            XmlGroup result = new XmlGroup(GetCaption(), 9);
            result.XmlGroups.Add(GetAnalogueGroup());
            result.XmlGroups.Add(GetSettingsGroup());
            result.XmlForms.Add(new XmlForm("Осциллограммы", (int)ARMLib.Data.XmlForms.Oscillography));
            result.XmlForms.Add(new XmlForm("Регистратор событий", (int)ARMLib.Data.XmlForms.RegEvent));
            return result;
        }

        /// <summary>
        /// Online terminals with a registrator take their groups from it; otherwise the base
        /// implementation decides.
        /// </summary>
        public override string[] GetGroups()
        {
            if (WorkMode == TerminalWorkMode.Online && this.Registrator != null)
                return this.Registrator.GetGroups();
            return base.GetGroups();
        }

        /// <summary>
        /// Stops the timers and state polling, detaches the handlers added in the constructor and
        /// disposes the tag manager and configurations before the base cleanup.
        /// </summary>
        public override void Dispose()
        {
            if (_timerGetConfigMethod != null)
            {
                _timerGetConfigMethod.Dispose();
                _timerGetConfigMethod = null;
            }
            if (timerCheckChangeShIni != null)
            {
                this.timerCheckChangeShIni.Dispose();
                this.timerCheckChangeShIni = null;
            }

            // TerminalState stops each of its polling loops before its main run is stopped.
            if(TerminalState != null)
            {
                this.TerminalState.StopMinDSPIdleTimeGetData();
                this.TerminalState.StopControlMovelImosGetData();
                this.TerminalState.StopControlMovelECK1GetData();
                this.TerminalState.StopActiveSettingGetData();
                this.TerminalState.Stop();
            }
            
            // Each unsubscription builds a new delegate for the same handler, which removes the
            // earlier subscription because delegates are compared by target and method.
            if (this.MailMakerWaitObject != null)
            {
                this.MailMakerWaitObject.ConfigWaiterReInitHandler -= new MailMakerWaitObject.ConfigWaiterReInit(MailMakerWaitObject_ConfigWaiterReInitHandler);
                this.MailMakerWaitObject.WaitCompleteHandler -= new MailMakerWaitObject.WaitComplete(MailMakerWaitObject_WaitCompleteHandler);
            }

            if (this.FileWriterObject != null)
            {
                FileWriterObject.NewFileWriterTaskHandler -= new NewFileReadWriterTaskEventHandler(FileWriterObject_NewFileWriterTaskHandler);
                FileWriterObject.WaitCompleteHandler -= new WaitComplete(FileWriterObject_WaitCompleteHandler);
            }

            if (this.FileReaderObject != null)
            {
                this.FileReaderObject.NewFileReaderTaskHandler -= new NewFileReadWriterTaskEventHandler(FileReaderObject_NewFileReaderTaskHandler);
                this.FileReaderObject.WaitCompleteHandler -= new WaitComplete(FileWriterObject_WaitCompleteHandler);
            }

            if (this.ConfigFilesWaitObject != null)
            {
                this.ConfigFilesWaitObject.WaitCompleteHandler -= new WaitComplete(ConfigFilesWaitObject_WaitCompleteHandler);
                this.ConfigFilesWaitObject.ConfigWaiterReInitHandler -= new MailMakerWaitObject.ConfigWaiterReInit(ConfigFilesWaitObject_ConfigWaiterReInitHandler);
            }

            if (this.TerminalStatusPanel != null)
            {
                this.TerminalStatusPanel.StartReadStatusHandler -= new EventHandler(TerminalStatusPanel_StartReadStatusHandler);
                this.TerminalStatusPanel.StopReadStatusHandler -= new EventHandler(TerminalStatusPanel_StopReadStatusHandler);
            }

            if (TermTagManager != null) TermTagManager.Dispose();

            // Config and Config91 can point to the same object; both are passed to
            // DisposeEvenIfNull and then set to null.
            ExtendedCzgConfigBase.DisposeEvenIfNull(Config);

            Config = null;
            ExtendedCzgConfigBase.DisposeEvenIfNull(Config91);
            Config91 = null;

            base.Dispose();
        }

        /// <summary>Какой отчёт по уставкам предлагать по умолчанию (сводный/полный).</summary>
        public static Melrevio.CzgServices.Reports.ConfigReportTypes DefaultConfigReportType { get; set; } = Melrevio.CzgServices.Reports.ConfigReportTypes.Full;

        /// <summary>Версия сервера терминала в режиме Online, иначе null.</summary>
        public string Version => WorkMode == TerminalWorkMode.Online && tcpConnection != null ? tcpConnection.ServVersion : null;

        /// <summary>Имя устройства без пользовательского названия.</summary>
        public string PureDeviceName => GetDefaultCaption();

        /// <summary>Папка файла конфигурации терминала.</summary>
        public string FullConfigDir => Path.GetDirectoryName(FullLocalConfigName);

        /// <summary>Имя конфигурации (имя её файла без расширения).</summary>
        public string ConfigurationName => Path.GetFileNameWithoutExtension(FullLocalConfigName);

        /// <summary>Настройки редактора уставок для этого терминала.</summary>
        public TerminalConfigEditor TerminalConfigEditor { get; } = new TerminalConfigEditor();

        /// <summary>Нужен ли экспорт уставок (пакета уставок) при отчёте.</summary>
        public bool NeedUstavkaExport() => TerminalConfigEditor.NeedUstavkaExport;

        /// <summary>Уровни функциональности рабочего места (FunctionalWSId).</summary>
        public enum TerminalFunctionalityId
        {
            /// <summary>
            /// The only member of this functionality enum.
            /// </summary>
            ExtSettingsSignal
        }
    }
}
