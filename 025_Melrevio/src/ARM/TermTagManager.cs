/*
 * Builds the tag list for one terminal and tracks which data groups must be read before an update
 * is reported as finished. The constructor stores the terminal and calls Initialize, which looks
 * up memory blocks by fixed index, hooks the emulator's command event, and calls CreateTags.
 * CreateTags picks one of two tag sets from IsADSP2191. While it builds the tags it clears bits in
 * WaitGroups for groups that have no data source. The calibration manager's status callbacks add
 * bits to Current and turn read and write results into update and write-complete notifications.
 */
using static Melrevio.ARM.Classes.CommFunc;
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.Common.Properties;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks;

namespace Melrevio.ARM
{
    public partial class TermTagManager: ISubscriber, ISubscriberWrite, IAnMeasuresSubscriber, IDisposable
    {
        #region Поля

        /// <summary>
        /// Fixed per-group client identifiers; every value below is distinct, so no two groups
        /// share one.
        /// </summary>
        private const int AnaloguesClientID = 2;
        private const int ProtectOutputsClientID = 4;
        private const int TestRelayDataClientID = 5;
        private const int IntegralsResetClientID = 6;
        private const int DigitalInputsClientID = 7;
        private const int TestBlockModeClientID = 8;
        private const int TestBlockBufferClientID = 9;
        private const int TestBlockBufferLedStateClientID = 10;
        private const int TestBlockBufferLedColorClientID = 11;
        private const int EmulLogicBufferClientID = 12;
        private const int HardwareBlocksBufferClientID = 14;
        private const int ImosClientID = 15;
        private const int InOutProtectClietnID = 16;
        private const int PrcClietnID = 17;
        private const int DiscreteMatrixOutClietnID = 18;
        private const int SSFClietnOpcID = 19;
        private const int SSFClietnID = 20;

        //Размер буфера тестовых блоков в словах
        private int _testBlockBufSizeInWords { get { return 1 + 2 * _ledWordsCount + _relayWordsCount + _virtualWordsCount; } }

        /// <summary>
        /// Set only in the constructor; HasSyncBlock null-checks it, but Initialize returns early
        /// when it or its Config is null, leaving every block field and AllTags unset.
        /// </summary>
        private readonly Terminal m_Terminal;

        /// <summary>
        /// Filled only when Config81 is present; otherwise it stays null.
        /// </summary>
        private List<CZGReceptCircuit> receptList;

        /// <summary>
        /// Nineteen logic buffer descriptors; an entry's position here (0 to 18) becomes the
        /// address of its mask tag in CreateLogicEmulBufferMaskTags. Only the three entries with
        /// Enabled set (positions 2, 6 and 16) reach the returned tag list; all nineteen go into
        /// LogicEmulBufferMaskTags.
        /// </summary>
        private readonly TermTagManager.ATBuffer[] LogicBuffersTags = new[]
                                                                      {
                                                                              new TermTagManager.ATBuffer(false) { Name = "Входы логики" } 
                                                                            , new TermTagManager.ATBuffer(false) { Name = "Приемные цепи" }
                                                                            , new TermTagManager.ATBuffer(false) { Name = "В/в защит", Enabled = true }
                                                                            , new TermTagManager.ATBuffer(false) { Name = "Выходы логики" }
                                                                            , new TermTagManager.ATBuffer(false) { Name = "Уставки логики" }
                                                                            , new TermTagManager.ATBuffer(false) { Name = "Выходы измерительных органов" }
                                                                            , new TermTagManager.ATBuffer(true) { Name = "Временные переменные логики", Enabled = true }
                                                                            , new TermTagManager.ATBuffer(false) { Name = "Выходы матрицы" }
                                                                            , new TermTagManager.ATBuffer(false) { Name = "Буфер служебных сигналов DSP" }
                                                                            , new TermTagManager.ATBuffer(false) { Name = "Буфер логических констант" }
                                                                            , new TermTagManager.ATBuffer(false) { Name = "Буфер событий клавиатуры" }
                                                                            , new TermTagManager.ATBuffer(false) { Name = "Буфер логики, сохраняемый в RAM" }
                                                                            , new TermTagManager.ATBuffer(false) { Name = "Буфер управления выключателями" }
                                                                            , new TermTagManager.ATBuffer(false) { Name = "Буфер флагов достоверности данных от блоков виртуальных дискретных входов" }
                                                                            , new TermTagManager.ATBuffer(false) { Name = "Выходы матр. доступа" }
                                                                            , new TermTagManager.ATBuffer(false) { Name = "Результаты вычислений ИО в КП" }
                                                                            , new TermTagManager.ATBuffer(true) { Name = "Временные переменные гибкой логики битовые и не битовые", Enabled = true }
                                                                            , new TermTagManager.ATBuffer(false) { Name = "Выходы матрицы доступа" }
                                                                            , new TermTagManager.ATBuffer(false) { Name = "Буфер результатов вычислений ИО в КП" }
                                                                      };

        /// <summary>
        /// Starts empty rather than null, so callers can enumerate it before anything is added.
        /// </summary>
        private List<CzgDigitalBlock> digitalOutputBlockList = new List<CzgDigitalBlock>();

        /// <summary>
        /// LED word count feeding _testBlockBufSizeInWords as 1 + 2*led + relay + virtual; with 3
        /// LED, 2 relay and 1 virtual word that is 1 + 6 + 2 + 1 = 10 words.
        /// </summary>
        private int _ledWordsCount = 0;

        /// <summary>
        /// The relay and virtual counts also start at zero, so the test block buffer size is 1 word
        /// until these are set.
        /// </summary>
        private int _relayWordsCount = 0;
        private int _virtualWordsCount = 0;

        // Блок аналоговых данных от контроллера.
        private LZGMemoryBlock lzgMemoryBlockAnaloguesData = null;
        // Блок ВЗ от контроллера.
        private LZGMemoryBlock lzgMemoryBlockDC = null;
        // Блок с выходами ОПЦ от контроллера.
        private LZGMemoryBlock lzgMemoryBlockOpcData = null;
        // Блок буфера тестовых блоков.
        private LZGMemoryBlock lzgMemoryBlockTestBlocks = null;
        // Блок параметров буфера эмуляции логики.
        private LZGMemoryBlock lzgMemoryBlockEmulLogicParams = null;
        // Блок с данными об осциллограмме.
        private LZGMemoryBlock lzgMemoryBlockOscill = null;
        // Блок с информацией о состоянии аппаратных блоков.
        private LZGMemoryBlock lzgMemoryBlockHardwareModules = null;
        // Блоки ИМОС.
        private LZGMemoryBlock lzgMemoryBlockImos = null;
        // Блоки с выходами
        private LZGMemoryBlock lzgMemoryBlockInOutProtect = null;
        // Блоки ПКС
        private LZGMemoryBlock lzgMemoryBlockPrc = null;
        // Блоки Матрицы выходов
        private LZGMemoryBlock lzgMemoryBlockMatrixOut = null;
        // Блоки КП
        private LZGMemoryBlock lzgMemoryBlockSSF = null;


        //значение тегов АЦП
        public List <TermTagInfo<object>> AnalogueTags = new List<TermTagInfo<object>>();

        //список тегов
        public List<TermTagInfo<object>> AllTags;


        /// <summary>
        /// Appended to AllTags at the very end of CreateTags, after the branch, so it is present
        /// for both terminal kinds.
        /// </summary>
        public TermTagInfo<object> CPOUTPUTBUFFERTag;

        // ---- тэг указателя на обрабатываемый буфер выхода -----
        public TermTagInfo<object> CPOUTPUTOFFSETTag;

        //теги ВЗ
        public TermTagInfo<object> DIGINPUTALLWORKEDTag;

        /// <summary>
        /// Like the other control tags, appended once at the end of CreateTags regardless of
        /// IsADSP2191.
        /// </summary>
        public TermTagInfo<object> DIGINPUTSREADValueTag;
        public TermTagInfo<object> DIGINPUTWORKEDTag;

        /// <summary>
        /// Appended to the result of CreateTags alongside the other control tags after
        /// CreateControlTags runs.
        /// </summary>
        public TermTagInfo<object> IGRESETValueTag;

        /// <summary>
        /// Bit set of groups already reported as read; AdcManagerStatusChanged ORs CalibrationState
        /// into it before checking completion. It starts empty and is compared against what
        /// WaitGroups still expects.
        /// </summary>
        TagWaitGroups Current = TagWaitGroups.None;
        public List<TermTagInfo<object>> ImosTags = new List<TermTagInfo<object>>();

        /// <summary>
        /// Group tag lists start empty, so they can be enumerated before any group has been read.
        /// </summary>
        public List<TermTagInfo<object>> InOutProtectTags = new List<TermTagInfo<object>>();
        public List<TermTagInfo<object>> PrcTags = new List<TermTagInfo<object>>();
        public List<TermTagInfo<object>> MatrixOutTags = new List<TermTagInfo<object>>();
        public List<TermTagInfo<object>> SSFTags = new List<TermTagInfo<object>>();

        /// <summary>
        /// CreateTags copies this list and ProtectOutputTags with ToArray right after the protect
        /// tags are created, so entries added later do not reach AllTags.
        /// </summary>
        public List<TermTagInfo<object>> ProtectInputTags = new List<TermTagInfo<object>>();
        public List<TermTagInfo<object>> ProtectOutputTags = new List<TermTagInfo<object>>();

        //теги, которые относятся к параметрам защит(режимы работы, уставки и пр)
        public List<TermTagInfo<object>> ProtectTags = new List<TermTagInfo<object>>();

        //светодиоды удаленных блоков
        public List<TermTagInfo<object>> LedBitTags = new List<TermTagInfo<object>>();

        //реле удаленных блоков
        public List<TermTagInfo<object>> RelayBitTags = new List<TermTagInfo<object>>();

        //флаг достоверности логики при флаге эмуляции, обрабатываемом терминалом
        public TermTagInfo<object> LOGICBUFFEREMULFLAGTag;

        //Теги буфера масок для всей логики при флаге эмуляции, обрабатываемом в контроллере
        public List<TermTagInfo<object>> LogicEmulBufferMaskTags = new List<TermTagInfo<object>>();

        // Флаг обработки эмуляции в контроллере
        public TermTagInfo<object> LogicEmulationFlagTag;

        //запрет осциллографирования
        public TermTagInfo<object> BLOCKOSCILLOGRAPHYFLAGTag;

        /// <summary>
        /// Nested list; in CreateTags the hardware configuration tags are flattened with SelectMany
        /// before they enter the result.
        /// </summary>
        public List<List<TermTagInfo<object>>> HardwareModulesTags = new List<List<TermTagInfo<object>>>();

        private bool hardwareConfigurtionOfBlocksReaded = false;

        //теги температуры процессора и платы
        public TermTagInfo<object> PROCTEMPTag,
                                   BOARDTEMPTag;
        /// <summary>
        /// Created empty so that it is never null, even on the path where
        /// CreateFuncBlockSettingTags is not called.
        /// </summary>
        public List<TermTagInfo<object>> FunctionalBlockSettingTags = new List<TermTagInfo<object>>();

        public List<TermTagInfo<object>> SmvPropertiesTags = new List<TermTagInfo<object>>();
        public List<TermTagInfo<object>> DspStatesTags = new List<TermTagInfo<object>>();
        public List<TermTagInfo<object>> SSFStatesTags = new List<TermTagInfo<object>>();
        public List<TermTagInfo<object>> SwitchResTags = new List<TermTagInfo<object>>();
        public List<TermTagInfo<object>> SettingGroupTags = new List<TermTagInfo<object>>();
        public List<TermTagInfo<object>> LogicTags = new List<TermTagInfo<object>>();
        public List<TermTagInfo<object>> MatrixBreakTags = new List<TermTagInfo<object>>();

        /// <summary>
        /// The field initializer runs before the constructor body, and the constructor shown then
        /// overwrites this value with the terminal's own encoding.
        /// </summary>
        private readonly Classes.CommFunc.TermEncoding TerminalEncoding = new Classes.CommFunc.TermEncoding(System.Text.Encoding.GetEncoding(866));

        public TermTagInfo<object> FREESPACETag;

        public TermTagInfo<object> HardwareSyncPPSTag,
                                   HardwareSyncPPSSourceTag,
                                   HardwareSyncIrigBTag;

        /// <summary>
        /// This property and the other availability properties just read whether Initialize found
        /// the block, and CreateTags uses them to either add tags or drop a wait bit.
        /// </summary>
        public bool HasTestBlockBuffer { get { return lzgMemoryBlockTestBlocks != null; } }

        public bool HasEmulLogicParamsBuffer { get { return lzgMemoryBlockEmulLogicParams != null; } }

        public TermTagInfo<object> LastOscillFileNameTag;
        public TermTagInfo<object> LoadLastOscillTag;
        public TermTagInfo<object> ClearOscillTag;

        public bool OscillBufferEnabled { get { return lzgMemoryBlockOscill != null; } }

        public TermTagInfo<object> OscillFolderPathTag;

        public bool HardwareConfigBufferEnabled { get { return lzgMemoryBlockHardwareModules != null; } }

        /// <summary>
        /// Null-safe chain: any missing link from terminal to SyncBlock yields false, which
        /// suppresses the IRIG-B tag.
        /// </summary>
        public bool HasSyncBlock { get {
            return m_Terminal != null
                && m_Terminal.Config91 != null
                && m_Terminal.Config91.BlockList != null
                && m_Terminal.Config91.BlockList.SyncBlock != null; } }

        public TermTagInfo<object> ProgramAssemblyVersionTag;

        /// <summary>
        /// Added to the tag list once per CreateTags call, after the branch, together with the
        /// other control tags.
        /// </summary>
        public TermTagInfo<object> SWFLAGTag;

        public TermTagInfo<object> TESTBLOCKMODETag,
                                   StartOscillRecordTag;
        public TermTagInfo<object> ActiveGroupSettingsTag;

        public CalibrationAdcManager calibrationAdcManager;

        private bool deleteAfterUpdateOsc;

        /// <summary>
        /// Raised through OnUpdateComplete, for example when the calibration manager reports a
        /// buffer read error.
        /// </summary>
        public event UpdateTagsEventHandler UpdateCompleteHandler = null;
        public event WriteTagsEventHandler WriteSettingsCompleteHandler = null;

        /// <summary>
        /// Counts the delegates attached to UpdateCompleteHandler, giving 0 when none are attached;
        /// two subscribers give 2.
        /// </summary>
        public int CountEventHandlers { get { if (UpdateCompleteHandler != null) return UpdateCompleteHandler.GetInvocationList().Length; else return 0; } }
        #endregion

        #region Константы
        //имена групп тегов
        private const string ProtectGroupName = "Protect";
        /// <summary>
        /// Group name prefixes; they begin the dotted names of the tags in their group.
        /// </summary>
        private const string LogicGroupName = "Logic";
        private const string MatrixBreakGroupName = "MatrixBreak";

        /// <summary>
        /// имя тега 'питание защиты по уставкам' без адреса и номера защиты
        /// </summary>
        private const string ProtectSettingIsNominalName = "IsNominal";

        //имена тегов
        private const string AnalogueGroupName = "Analogue",
                             CalcMeasureName = "CalcMeasure",
                             AnalogueValueTagName = "Value",
                             AnalogueAngleTagName = "Angle",
                             AnalogueNominalTagName = "Nominal",
                             AnalogueAvgFreqTagName = "AvgFreq";
        private const string DiscreteGroupName = "Discrete",
                             DiscreteDspErrorGroupName = "DSPError",
                             DiscreteIMOSGroupName = "IMOS",
                             DiscreteSSFGroupName = "SSF",
                             DiscretePrcGroupName = "Prc",
                             DiscreteInOutProtectGroupName = "InOutProtect",
                             DiscreteMatrixOutGroupName = "MatrixOut",
                             BlockBitName = "TestBlock",
                             LedName = "LED",
                             AutotestParametersBufferName = "AutotestParameters",
                             EmulLogicMaskName = "LogicBufferMask",
                             ProtectOnOffName = "On",
                             LogicBufferOn = "Режим вкл.",
                             BlockOscillographyName = "Запрет пуска осцил.",
                             LogicBufferName = "LogicBuffer",
                             ProcTemperatureName = "ProcTemperature",
                             BoardTemperatureName = "BoardTemperature",
                             FreeFlashSpaceName = "FreeCFSpace",
                             ProgramAssemblyVersionName = "ProgramAssemblyVersion";
        private const string SysInfoFolder = "SysInfo";
        private const string FunctionalBlocksTagName = "FunctionalBlockSetting";
        /// <summary>
        /// Tag names are built as "{group}.[{item}]", so HardwareSyncTagName with PPSFLAG gives
        /// HardwareSync.[PPSFLAG].
        /// </summary>
        private const string HardwareSyncTagName = "HardwareSync";

        //имена для удаленных блоков на хосте
        private const string OscillographyName = "Oscillography";
        private const string EmulationLogicBufferName = "EmulationLogicParameters";
        private const string EmuLogicStart = "Эмуляция логики включена";
        /// <summary>
        /// Used as the Range text of the discrete on/off tags built for the emulation parameter
        /// buffer.
        /// </summary>
        private const string TrueOrFalseCaption = "True or False";

        /// <summary>
        /// Names used to build tag names for the hardware module buffer.
        /// </summary>
        private const string HardwareModuleName = "HardwareBlocks";
        private const string HardwareModuleBlockName = "Block";
        private const string HardwareModuleNameName = "Name";
        private const string HardwareModuleTypeName = "Type";
        private const string HardwareModuleBarCodeName = "BarCode";
        private const string HardwareModuleCodeName = "Code";
        private const string HardwareModuleGroupNoName = "Group/No";
        private const string HardwareModuleVersionSpecifName = "Version/Specif";
        private const string HardwareModuleCardVersionName = "CardVersion";
        private const string HardwareModuleLoaderVersionName = "LoaderVersion";
        private const string HardwareModuleVersionAKUnitName = "VersionAKUnit";

        //имена для новых тегов
        private const string SmvPropertiesName = "Cвойства полупотоков Smv";
        /// <summary>
        /// Display names for the newer tag groups.
        /// </summary>
        private const string DspStatesName = "События ФП";
        private const string SSFStatesName = "События КП";
        private const string SwitchResName = "Ресурс выключателя";
        private const string SettingGroupName = "Активная группа уставок";
        private const string ActiveSettingsGroup = "Active settings group";
        private const string GroupSettingsUnit = "SettingsGroups";

        /// <summary>
        /// Positions in LogicBuffersTags: 2 is "В/в защит", 6 and 16 are the two temporary-variable
        /// buffers, 1 is the receive circuits, 8 the DSP service buffer, 10 keyboard events, 12
        /// switch control, 13 the virtual input validity flags and 14 the access matrix outputs.
        /// </summary>
        private const int InOutProtectBufferIndex = 2;
        private const int VXNBufferIndex = 6;
        private const int VXNFlexBufferIndex = 16;
        private const int RecCircBufferIndex = 1;
        private const int EmulBufferIndex = 0;
        private const int ServiceIndex = 8;
        private const int VirtualBufferReadyToWriteIndex = 13;
        private const int KeybdEventsIndex = 10;
        private const int SwitchesIndex = 12;
        private const int PermissionsMatrixIndex = 14;
        #endregion

        #region Конструкторы

        /// <summary>
        /// WaitGroups starts with every group expected, and CreateTags only clears bits from it,
        /// never sets them. WaitGroups100 and status keep their initial values in the code shown
        /// here.
        /// </summary>
        private TagWaitGroups WaitGroups = TagWaitGroups.All;
        private TagWaitGroups WaitGroups100 = TagWaitGroups.All100;
        private UpdateStatusCode status = UpdateStatusCode.Ok;

        /// <summary>
        /// Replaces the default encoding with the terminal's before Initialize, so every tag
        /// created afterwards uses the terminal's encoding.
        /// </summary>
        public TermTagManager(Terminal terminal)
        {
            m_Terminal = terminal;
            TerminalEncoding = new Classes.CommFunc.TermEncoding(terminal.Encoding);

            Initialize();
        }

        /// <summary>
        /// Looks up memory blocks by fixed index, guarding the higher indices with CountBlocks. For
        /// a map of 50 blocks, analogue data comes from block 18, the oscillogram block 9 is used,
        /// and the test, emulation, hardware and SSF blocks stay null. A guard such as CountBlocks
        /// &gt; 109 means index 109 is read only when there are at least 110 blocks.
        /// </summary>
        private void Initialize()
        {
            if (m_Terminal == null || m_Terminal.Config == null)
                return;

            lzgMemoryBlockDC = m_Terminal.MemMapManager[4];
            lzgMemoryBlockOpcData = m_Terminal.MemMapManager[36];
            lzgMemoryBlockImos = m_Terminal.MemMapManager[5];
            lzgMemoryBlockInOutProtect = m_Terminal.MemMapManager[1];
            lzgMemoryBlockPrc = m_Terminal.MemMapManager[22];
            lzgMemoryBlockMatrixOut = m_Terminal.MemMapManager[13];
            // Maps larger than 60 blocks take analogue data from block 60; smaller maps fall back
            // to block 18.
            lzgMemoryBlockAnaloguesData = m_Terminal.MemMapManager.CountBlocks > 60 ? m_Terminal.MemMapManager[60] : m_Terminal.MemMapManager[18];
            lzgMemoryBlockTestBlocks = m_Terminal.MemMapManager.CountBlocks > 109 ? m_Terminal.MemMapManager[109] : null;
            lzgMemoryBlockEmulLogicParams = m_Terminal.MemMapManager.CountBlocks > 138 ? m_Terminal.MemMapManager[138] : null;
            lzgMemoryBlockOscill = m_Terminal.MemMapManager.CountBlocks > 9 ? m_Terminal.MemMapManager[9] : null;
            lzgMemoryBlockHardwareModules = m_Terminal.MemMapManager.CountBlocks > 95 ? m_Terminal.MemMapManager[95] : null;
            // Without Config81, receptList remains null rather than empty.
            if (m_Terminal.Config81 !=null)
            receptList = m_Terminal.Config81.BlockList.ReceptCircuits.ToList();


            if (m_Terminal.Emulator != null)
            {
                // Removing the handler before adding it means repeated Initialize calls leave one
                // subscription, not one per call.
                m_Terminal.Emulator.EmulatorCommandHandler -= new EmulatorCommandEventHandler(Emulator_EmulatorCommandHandler);
                m_Terminal.Emulator.EmulatorCommandHandler += new EmulatorCommandEventHandler(Emulator_EmulatorCommandHandler);
            }

            // The SSF block is resolved before CreateTags, because tag creation reads these block
            // fields through the Has... properties.
            lzgMemoryBlockSSF = m_Terminal.MemMapManager.CountBlocks > 150 ? m_Terminal.MemMapManager[150] : null;
            // Must run last, after every block field is set, because CreateTags decides which
            // groups exist from them.
            AllTags = CreateTags();

        }

        #endregion

        #region Создание тегов

        /// <summary>
        /// Returns a new list and, as side effects, clears WaitGroups bits, sets tag fields and may
        /// create the calibration manager. Since bits are only cleared, calling it again never
        /// restores a group once it has been dropped.
        /// </summary>
        public List<TermTagInfo<object>> CreateTags()
        {
            List<TermTagInfo<object>> tags = new List<TermTagInfo<object>>();

            // ADSP2191 terminals get the extended tag set; every optional source below either adds
            // its tags or removes its wait bit, keeping WaitGroups in step with what exists.
            if (m_Terminal.IsADSP2191)
            {
                // IMOS is never waited for on this path.
                WaitGroups &= ~TagWaitGroups.Imos;

                // The || short-circuits, so the calculated measuring list is read only when block
                // 64 exists; either condition drops CalcMeasure.
                if (m_Terminal.MemMapManager[64] == null
                 || !m_Terminal.Config91.CalculatedMeasuringList.Any())
                    WaitGroups &= ~TagWaitGroups.CalcMeasure;

                // Protect output and input lists are copied right after the protect tags are
                // created.
                tags.AddRange(CreateProtectTags2().ToArray());
                tags.AddRange(ProtectOutputTags.ToArray());
                tags.AddRange(ProtectInputTags.ToArray());
                tags.AddRange(CreateAnalogueTags2().ToArray());
                // With no analogue inputs or no protects described, the matching groups are no
                // longer waited for.
                if (!m_Terminal.MapMeasurements.AnaloguesDescription.AnalogueInputs.Any())
                    WaitGroups &= ~TagWaitGroups.Analogue;

                if (!m_Terminal.MapMeasurements.ProtectsDescription.Protects.Any())
                {
                    WaitGroups &= ~TagWaitGroups.ProtectVectors;
                }

                tags.AddRange(CreateDiscreteTags2().ToArray());
                tags.AddRange(CreateLogicTags2().ToArray());
                tags.AddRange(CreateMatrixBreakTags2().ToArray());
                tags.AddRange(CreateSystemInfoTags().ToArray());
                tags.AddRange(CreateSystemParamsTags().ToArray());
                tags.AddRange(CreateFuncBlockSettingTags());
                if (m_Terminal.Config91.CzgVersion >= (CZGVersion)"4.5.0.7")
                    tags.AddRange(CreateGroupSettingTags());

                // Without the oscillogram block there are no oscillogram tags and no wait for its
                // state.
                if (OscillBufferEnabled)
                    tags.AddRange(CreateOscillTags());
                else
                    WaitGroups &= ~TagWaitGroups.OscillBuffersState;

                // The test block tags depend on block 109 being present.
                if (!HasTestBlockBuffer)
                    WaitGroups &= ~TagWaitGroups.TestBlockState;
                else
                    tags.AddRange(CreateTestBlockTags());

                // Emulation parameter mask tags depend on block 138 being present.
                if (!HasEmulLogicParamsBuffer)
                {
                    WaitGroups &= ~TagWaitGroups.EmulLogicParamsState;
                }
                else
                {
                    tags.AddRange(CreateLogicEmulBufferMaskTags().ToArray());
                }

                // Both emulation tag groups need an emulator; without one, the emulation flag
                // state is not waited for.
                if (m_Terminal.Emulator != null)
                {
                    tags.AddRange(CreateEmulationLogicParameterTags().ToArray());
                    tags.AddRange(CreateLogicBuffersTags().ToArray());
                }
                else
                {
                    WaitGroups &= ~TagWaitGroups.EmulationLogicFlagState;
                }

                if (HardwareConfigBufferEnabled)
                {
                    // Hardware tags come back grouped and are flattened into the single list.
                    tags.AddRange(CreateHardwareConfigTags().SelectMany(x => x).ToArray());
                }
                else WaitGroups &= ~TagWaitGroups.HardwareModulesState;

                // The calibration manager's tags join the list, and its status events drive
                // AdcManagerStatusChanged.
                if (m_Terminal.Config.CzgVersion >= (CZGVersion)"4.5.0.7")
                {
                    calibrationAdcManager = new CalibrationAdcManager(m_Terminal);
                    calibrationAdcManager.AdcManagerStatusChanged += AdcManagerStatusChanged;
                    tags.AddRange(calibrationAdcManager.AllTags);
                }
                else WaitGroups &= ~TagWaitGroups.CalibrationState;
            }
            else
            {
                // On this path only ProtectVectors and CalcMeasure are cleared, so every other
                // group in WaitGroups stays expected.
                WaitGroups &= ~TagWaitGroups.ProtectVectors;
                WaitGroups &= ~TagWaitGroups.CalcMeasure;
                tags.AddRange(CreateProtectTags().ToArray());
                tags.AddRange(ProtectOutputTags.ToArray());
                tags.AddRange(ProtectInputTags.ToArray());

                tags.AddRange(CreateAnalogueTags().ToArray());
                tags.AddRange(CreateDiscreteTags().ToArray());
                tags.AddRange(CreateLogicTags().ToArray());
            }

            // Runs for both terminal kinds; the seven control tags that follow are always placed
            // at the end of the list.
            CreateControlTags();

            tags.Add(CPOUTPUTBUFFERTag);
            tags.Add(CPOUTPUTOFFSETTag);
            tags.Add(SWFLAGTag);
            tags.Add(IGRESETValueTag);
            tags.Add(DIGINPUTSREADValueTag);
            tags.Add(DIGINPUTWORKEDTag);
            tags.Add(DIGINPUTALLWORKEDTag);

            return tags;
        }

        /// <summary>
        /// Converts calibration manager status codes. A successful read marks CalibrationState as
        /// done and checks for completion, and a read error ends the update with
        /// AdcBufferReadingError. Write outcomes map to Ok, Error or AdcServiceBusy. Any other code
        /// is ignored because there is no default case.
        /// </summary>
        private void AdcManagerStatusChanged(AdcManagerStatusCode state)
        {
            switch (state)
            {
                case AdcManagerStatusCode.TagsReaded:
                    Current |= TagWaitGroups.CalibrationState;
                    CheckForComplited();
                    break;
                case AdcManagerStatusCode.TagsReadError:
                    OnUpdateComplete(new UpdateTagsEventArgs(UpdateStatusCode.AdcBufferReadingError));
                    break;
                case AdcManagerStatusCode.TagsWrited:
                    WriteSettingsComplete(SettingsWriteStatusCode.Ok);
                    break;
                case AdcManagerStatusCode.TagsWriteError:
                    WriteSettingsComplete(SettingsWriteStatusCode.Error);
                    break;
                case AdcManagerStatusCode.AdcServiceBusy:
                    WriteSettingsComplete(SettingsWriteStatusCode.AdcServiceBusy);
                    break;
            }
        }

        #region Создание системных тегов

        private List<TermTagInfo<object>> CreateSystemParamsTags()
        {
            List<TermTagInfo<object>> tags = new List<TermTagInfo<object>>();
            // The PPS flag and PPS source tags share this timestamp; the IRIG-B tag takes a fresh
            // one.
            DateTime now = DateTime.Now;
            {
                HardwareSyncPPSTag = new TermTagInfo<object>(string.Format("{0}.[{1}]", HardwareSyncTagName, "PPSFLAG"), 0, false)
                {
                    Category = (uint)TagCategory.tcConfig,
                    Date = now,
                    IsReadOnly = false,
                    MeasureUnit = string.Empty,
                    TagType = (int)TagTypes.Discrete
                };

                tags.Add(HardwareSyncPPSTag);
            }

            if (m_Terminal.Config91.CzgVersion >= (CZGVersion)"4.5.0.7")
            {
                // Only sources with SourceFlag false that the soft configuration reports as
                // available are offered, in list order, numbered from 1.
                var syncSourceList = m_Terminal.Config91.LZGConfig.SyncSourceList.Where(source => !source.SourceFlag && m_Terminal.Config91.Soft.CheckAvailabilitySyncSource(source)).ToList();
                {
                    // Value 0 means no source. With two sources named A and B, Range reads "0 -
                    // none, 1 - A, 2 - B", Maximum is 2 and Minimum is 0.
                    HardwareSyncPPSSourceTag = new TermTagInfo<object>(string.Format("{0}.[{1}]", HardwareSyncTagName, "PPS_Source"), 0, 0)
                    {
                        Category = (uint)TagCategory.tcConfig,
                        Date = now,
                        IsReadOnly = false,
                        MeasureUnit = string.Empty,
                        TagType = (int)TagTypes.Byte,
                        Range = "0 - none, " + string.Join(", ", syncSourceList.Select(x => string.Format("{0} - {1}", syncSourceList.IndexOf(x) + 1, x.Name)).ToArray()),
                        Maximum = syncSourceList.Count,
                        Minimum = 0,
                    };

                    tags.Add(HardwareSyncPPSSourceTag);
                }
            }
            // The IRIG-B flag exists only when the configuration has a sync block.
            if (HasSyncBlock)
            { 
                {
                    now = DateTime.Now;
                    HardwareSyncIrigBTag = new TermTagInfo<object>(string.Format("{0}.[{1}]", HardwareSyncTagName, "IRIGB_FLAG"), 0, false)
                    {
                        Category = (uint)TagCategory.tcConfig,
                        Date = now,
                        IsReadOnly = false,
                        MeasureUnit = string.Empty,
                        TagType = (int)TagTypes.Discrete
                    };

                    tags.Add(HardwareSyncIrigBTag);
                }
            }
            return tags;
        }

        #endregion

        #region Теги дискретных воздействий
        
        /// <summary>
        /// Создание тегов для буфера маски логики для всей логики от терминала
        /// </summary>
        private List<TermTagInfo<object>> CreateLogicEmulBufferMaskTags()
        {
            // The returned list holds only the tags meant for the tag list;
            // LogicEmulBufferMaskTags keeps every mask tag.
            List<TermTagInfo<object>> tags = new List<TermTagInfo<object>>();
            // Cleared first, so repeated calls rebuild the mask tags instead of appending
            // duplicates.
            LogicEmulBufferMaskTags.Clear();

            try
            {
                DateTime now;
                // Without the emulation parameter block, the method returns an empty list and
                // leaves LogicEmulBufferMaskTags empty.
                if (HasEmulLogicParamsBuffer)
                {
                    TermTagInfo<object> tag;

                    tag = new TermTagInfo<object>(
                            string.Format("{0}.[{1}]", AutotestParametersBufferName, LogicBufferOn), 0, false)
                    {
                        Category = (uint) TagCategory.tcLogic,
                        Date = DateTime.Now,
                        MeasureUnit = string.Empty,
                        Range = TrueOrFalseCaption,
                        TagType = (int) TagTypes.Discrete
                    };

                    // Stores the tag in its field and adds it in one step, so the flag can be
                    // reached directly as well as through the list.
                    tags.Add(LOGICBUFFEREMULFLAGTag = tag);

                    tag = new TermTagInfo<object>(
                            string.Format("{0}.[{1}]", AutotestParametersBufferName, BlockOscillographyName), 0, false)
                    {
                        Category = (uint) TagCategory.tcLogic,
                        Date = DateTime.Now,
                        MeasureUnit = string.Empty,
                        Range = TrueOrFalseCaption,
                        TagType = (int) TagTypes.Discrete
                    };

                    tags.Add(BLOCKOSCILLOGRAPHYFLAGTag = tag);

                    // Mask tag addresses follow buffer order, so "Входы логики" gets 0 and the
                    // last buffer gets 18.
                    Int32 index = 0;
                    foreach (TermTagManager.ATBuffer buf in LogicBuffersTags)
                    {
                        now = DateTime.Now;
                        // The buffer's NotNeededMask makes its mask tag read-only.
                        tag = new TermTagInfo<object>(
                                string.Format("{0}.{1}.[{2}]", AutotestParametersBufferName, EmulLogicMaskName,
                                    buf.Name), index++, false)
                        {
                            Category = (uint) TagCategory.tcConfig,
                            Date = now,
                            MeasureUnit = string.Empty,
                            Range = TrueOrFalseCaption,
                            TagType = (int) TagTypes.Discrete,
                            IsReadOnly = buf.NotNeededMask
                        };

                        // Every buffer gets a mask tag here, but only Enabled buffers enter the
                        // returned list. The result is 2 flags plus 3 masks, 5 tags in total.
                        LogicEmulBufferMaskTags.Add(tag);

                        if (buf.Enabled) tags.Add(tag);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure is logged with its message and stack trace instead of being thrown, so
                // tags created before the failure are still returned.
                DebugManager.AppendDebugMessageWithLevel(
                    string.Format(Resources.Melrevio_ARM_Error, ex.Message + Environment.NewLine + ex.StackTrace),
                    DebugLevel.TagDeviceDriverMessage);
            }

            // The caller receives whatever was built, possibly nothing, and is never handed null.
            return tags;
        }

        #endregion
        #endregion
    }
}
