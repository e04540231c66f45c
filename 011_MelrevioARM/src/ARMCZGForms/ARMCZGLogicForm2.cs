/*
 * Shows a terminal's logic scheme and keeps it fed with live buffer contents read from the
 * terminal's memory. Setting Term in Emulation or Status mode either loads a local archive at once
 * (offline) or queues a file receive, whose completion arrives in IFileWaitObject.Handle. That
 * handler loads the scheme and then calls InitializeConfig, which picks memory blocks from the
 * terminal's memory map by config version and subscribes each one to periodic reads under a client
 * ID. ISubscriber.Handle routes each reply by that ID into SetLogicData or the counter and step
 * setters, and UpdateConfig repeats the load and subscription when the configuration changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.ARM.Properties;
using Melrevio.ARMLib.FileManager;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.CZGForms;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.CZG2;
using Melrevio.ARMLib;
using LogicEditor.Graph.LogicElements;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.CZG;
using Features = Melrevio.CZGLib.Features;

namespace Melrevio.ARM.ARMCZGForms
{
    /// <summary>
    /// Adds terminal, file-wait, memory-subscriber and tool strip roles to the inherited LogicView2
    /// drawing. Term has to be assigned after LogMode, because the Term setter reads the mode to
    /// decide whether to load anything.
    /// </summary>
    public class ARMCZGLogicForm2 : LogicView2, ITerminalSupport, IFileWaitObject, ISubscriber, IToolStripMenuSupport
    {
        #region private property

        /// <summary>
        /// Client IDs passed to MemoryReader.Add and matched in ISubscriber.Handle. Several are
        /// also used only for their numeric value, as memory-map indices in InitializeConfig and as
        /// casts to LogicBufferType in Handle. Changing a value here therefore also moves those
        /// lookups.
        /// </summary>
        private const int InputID = 1;
        private const int OutputID = 2;
        private const int MatrixID = 3;
        private const int InputDTID = 4;
        private const int OutputDTID = 5;
        private const int PIOID = 6;
        private const int RecChainID = 7;
        private const int TempID = 8;
        private const int UserBufferID = 9;
        private const int ServiceBufferID = 10;
        private const int MeasureProtOutBufferID = 11;
        private const int KeyboardBufferID = 12;
        private const int CounterValuesID = 13;
        private const int MnemoSwitchesControlID = 14;
        private const int LogicBufferRAMID = 15;
        private const int VirtualBufferReadyID = 16;
        private const int ConstantsBufferID = 17;
        private const int AccessMatrixID = 18;
        private const int CalcResultsID = 19;
        private const int FlexLogicTemVarsID = 20;
        private const int FlexCounterValuesID = 21;
        private const int SmvInputPropertiesID = 22;
        private const int DspStatesID = 23;
        private const int SsfStatesID = 24;
        private const int TempHardID = 25;
        private const int TempFlexID = 26;
        private const int SwResID = 27;
        private const int LogicBufferRAMIDFlex = 28;
        private const int SettingGroupsBufferID = 29;
        private const int TrancieverBufferID = 30;
        private const int SwitchDevicesBufferID = 31;
        private const int InputSensorBufferID = 32;

        #region lzg memory block
        /// <summary>
        /// Blocks chosen in InitializeConfig from the terminal's memory map; a block left null is
        /// not subscribed.
        /// </summary>
        private LZGMemoryBlock lzgMemoryBlockCounterValues;
        private LZGMemoryBlock lzgMemoryBlockInOutProtect;
        private LZGMemoryBlock lzgMemoryBlockInput;
        private LZGMemoryBlock lzgMemoryBlockKeyboardBuffer;
        private LZGMemoryBlock lzgMemoryBlockLogicBufferRAM;
        private LZGMemoryBlock lzgMemoryBlockMatrix;
        private LZGMemoryBlock lzgMemoryBlockMeasureProtOutBuffer;
        private LZGMemoryBlock lzgMemoryBlockMnemoSwitchesControl;
        private LZGMemoryBlock lzgMemoryBlockOutput;
        private LZGMemoryBlock lzgMemoryBlockRecCirc;
        private LZGMemoryBlock lzgMemoryBlockServiceBuffer;
        private LZGMemoryBlock lzgMemoryBlockTmpLogic;
        private LZGMemoryBlock lzgMemoryBlockVXNBuffer;
        private LZGMemoryBlock lzgMemoryBlockVirtInputsReady;
        private LZGMemoryBlock lzgMemoryBlockConstants;
        private LZGMemoryBlock lzgMemoryBlockAccessMatrix;
        private LZGMemoryBlock lzgMemoryBlockCalcResults;
        private LZGMemoryBlock lzgMemoryBlockFlexLogicTmpVars;
        private LZGMemoryBlock lzgMemoryBlockFlexCounterValues;
        private LZGMemoryBlock lzgMemoryBlockActiveSettingsGroups;
        private LZGMemoryBlock lzgMemorySmvInputProperties;
        private LZGMemoryBlock lzgMemoryDspStates;
        private LZGMemoryBlock lzgMemorySsfStates;
        private LZGMemoryBlock lzgMemoryBlockTmpHardLogic;
        private LZGMemoryBlock lzgMemoryBlockTmpFlexLogic;
        private LZGMemoryBlock lzgMemoryBlockSwRes;
        private LZGMemoryBlock lzgMemoryBlockLogicBufferRAMFlex;
        private LZGMemoryBlock lzgMemoryBlockLogicBufferTranciever;
        private LZGMemoryBlock lzgMemoryBlockLogicBufferSwitchDevices;
        private LZGMemoryBlock lzgMemoryBlockInputDetectorState;
        #endregion

        private Terminal m_Term;
        #endregion

        /// <summary>
        /// Sets the form icon and turns the grid off; the terminal and mode are supplied later
        /// through properties.
        /// </summary>
        public ARMCZGLogicForm2()
        {
            this.Icon = Properties.Resources.ARMIcon;
            GridUsed = false;
        }

        #region enum

        #region public enum

        /// <summary>
        /// Only Emulation and Status make the Term setter load a scheme; None leaves the form idle.
        /// </summary>
        public enum LogicMode
        {
            None = 0,
            Emulation = 1,
            Status = 2,
        }

        #endregion

        #endregion

        #region property

        /// <summary>
        /// Read by the Term setter, so it must be set before Term for a load to start.
        /// </summary>
        private LogicMode m_Mode;
        public LogicMode LogMode
        {
            get { return m_Mode; }
            set { m_Mode = value; }
        }

        #endregion

        #region IFileWaitObject

        /// <summary>
        /// Called when a queued file task finishes. Only a task in the Done state whose source is
        /// the terminal's current XML file is handled; any other task is ignored. The scheme is
        /// loaded from the local archive and synced, and read-only emulation is started, before
        /// InitializeConfig subscribes to memory reads.
        /// </summary>
        void IFileWaitObject.Handle(object filetask_)
        {
            var item = (filetask_ as FileTask);
            if (item != null)
            {
                if (item.State == FileState.Done && item.SourceFileName == Term.FullXmlName)
                {
                    LoadFPSchemeFromArh(Term.FullLocalConfigName, Term.Config91.Project.LogicFile);
                    SyncFunctionalBlocks();
                    SyncSettingGroupsBuffer();
                    StartLogicReadOnlyEmulation();
                    InitializeConfig(Term, Term.Config91);
                    GridUsed = false;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// A failed file receive is only logged at Info level, and the scheme stays unloaded.
        /// </summary>
        void IFileWaitObject.HandleError(object filetask_)
        {
            DebugManager.AppendDebugMessageWithLevel(string.Format(Melrevio.Common.Properties.Resources.Melrevio_ARM_Error, Resources.ARMCZGLogicFormLogicFileNotReaded), DebugLevel.Info);
        }

        #endregion

        #region ISubscriber

        /// <summary>
        /// Receives memory reader replies. The first 4 bytes of each reply are skipped and the rest
        /// is dispatched by the client ID given to MemoryReader.Add; a 12-byte reply, for example,
        /// yields an 8-byte payload. A reply shorter than 4 bytes makes the array length negative,
        /// and the allocation throws.
        /// </summary>
        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            CzgConfig2 config = Term.Config91;

            byte[] tmpList = new byte[data.Count - 4];
            data.CopyTo(4, tmpList, 0, tmpList.Length);

            // With no current config the payload is dropped.
            if (config != null)
            {
                switch (clientid)
                {
                    // Plain buffers go to the LogicBufferType of the same name, at offset 0.
                    case InputID:
                        SetLogicData(LogicBufferType.Input, 0, tmpList);
                        break;

                    case OutputID:
                        SetLogicData(LogicBufferType.Output, 0, tmpList);
                        break;

                    case MatrixID:
                        SetLogicData(LogicBufferType.Matrix, 0, tmpList);
                        break;

                    case InputDTID:
                        SetLogicData(LogicBufferType.InputDT, 0, tmpList);
                        break;

                    case OutputDTID:
                        SetLogicData(LogicBufferType.OutputDT, 0, tmpList);
                        break;

                    case RecChainID:
                        SetLogicData(LogicBufferType.RecChain, 0, tmpList);
                        break;

                    case TempID:
                        SetLogicData(LogicBufferType.Temp, 0, tmpList);
                        break;

                    // From here several IDs are cast to LogicBufferType through the numeric value
                    // of another constant. TempHardID data goes to type 27, TempFlexID data to
                    // type 28 and SwResID data to type 26.
                    case TempHardID:
                        SetLogicData((LogicBufferType) SwResID, 0, tmpList);
                        break;

                    case TempFlexID:
                        SetLogicData((LogicBufferType) LogicBufferRAMIDFlex, 0, tmpList);
                        break;

                    case SwResID:
                        SetLogicData((LogicBufferType) TempFlexID, 0, tmpList);
                        break;

                    case PIOID:
                        SetLogicData(LogicBufferType.PIO, 0, tmpList);
                        break;
                    // The user buffer is written at offset 4 rather than 0.
                    case UserBufferID:
                        SetLogicData(LogicBufferType.User, 4, tmpList);
                        break;

                    // By the same value casts, MeasureProtOutBufferID (11) data goes to type 12
                    // and KeyboardBufferID (12) data to type 15.
                    case MeasureProtOutBufferID:
                        SetLogicData((LogicBufferType) KeyboardBufferID, 0, tmpList);
                        break;

                    case KeyboardBufferID:
                        SetLogicData((LogicBufferType) LogicBufferRAMID, 0, tmpList);
                        break;                    

                    // The literal 13 equals CounterValuesID. Values are taken from 4-byte slots,
                    // so a 16-byte payload gives 4 counters. The false flag marks these as the
                    // non-flexible counters, unlike the FlexCounterValuesID case, which passes
                    // true.
                    case 13:                                        
                        var data13 = new List<int>();
                        for (var i = 0; i < tmpList.Length / sizeof(Int32); i++)
                            data13.Add(BitConverter.ToInt16(tmpList, i * sizeof(Int32)));
                        SetCountersCurrentValues(data13, false);
                        break;

                    // MnemoSwitchesControlID (14) data goes to type 17.
                    case MnemoSwitchesControlID:
                        SetLogicData((LogicBufferType) ConstantsBufferID, 0, tmpList);
                        break;

                    // One payload feeds two consumers. It is stored as VirtualBufferReady and also
                    // decoded as 16-bit step values, two bytes each, so 6 bytes give 3 steps and
                    // an odd last byte is dropped. SetChromCurrentSteps gets false here and true
                    // in the flexible case below.
                    case LogicBufferRAMID:
                        SetLogicData(LogicBufferType.VirtualBufferReady, 0, tmpList);

                        var data15 = new List<int>();
                        for (var i = 0; i < tmpList.Length / sizeof(Int16); i++)
                            data15.Add(BitConverter.ToInt16(tmpList, i * sizeof(Int16)));
                        SetChromCurrentSteps(data15, false);
                        break;

                    // The flexible logic RAM payload is stored as type 29 and decoded into 16-bit
                    // steps the same way as the case above, with true passed for the flexible
                    // logic.
                    case LogicBufferRAMIDFlex:
                        SetLogicData((LogicBufferType) SettingGroupsBufferID, 0, tmpList);

                        var data28 = new List<int>();
                        for (var i = 0; i < tmpList.Length / sizeof(Int16); i++)
                            data28.Add(BitConverter.ToInt16(tmpList, i * sizeof(Int16)));
                        SetChromCurrentSteps(data28, true);
                        break;

                    // The remaining cases shift the target type in the same way. 16 goes to 18, 10
                    // to 13, 18 to 21, 19 to 22, 20 stays 20, 22 goes to 23, 23 to 24, 24 to 25
                    // and 29 to 30.
                    case VirtualBufferReadyID:
                        SetLogicData((LogicBufferType) AccessMatrixID, 0, tmpList);
                        break;

                    case ServiceBufferID:
                        SetLogicData((LogicBufferType) CounterValuesID, 0, tmpList);
                        break;

                    // Constants replies land in ServiceSignals, the same type that
                    // InitializeConfig fills with a fixed byte when no constants block exists.
                    case ConstantsBufferID:
                        SetLogicData(LogicBufferType.ServiceSignals, 0, tmpList);
                        break;

                    case AccessMatrixID:
                        SetLogicData((LogicBufferType) FlexCounterValuesID, 0, tmpList);
                        break;

                    case CalcResultsID:
                        SetLogicData((LogicBufferType) SmvInputPropertiesID, 0, tmpList);
                        break;

                    case FlexLogicTemVarsID:
                        SetLogicData((LogicBufferType) FlexLogicTemVarsID, 0, tmpList);
                        break;

                    // Flexible counter values use the same 4-byte slots as case 13, passed with
                    // true.
                    case FlexCounterValuesID:
                        var idata21 = new List<int>();
                        for (var i = 0; i < tmpList.Length / sizeof(Int32); i++)
                            idata21.Add(BitConverter.ToInt16(tmpList, i * sizeof(Int32)));
                        SetCountersCurrentValues(idata21, true);
                        break;

                    case SmvInputPropertiesID:
                        SetLogicData((LogicBufferType) DspStatesID, 0, tmpList);
                        break;

                    case DspStatesID:
                        SetLogicData((LogicBufferType) SsfStatesID, 0, tmpList);
                        break;

                    case SsfStatesID:
                        SetLogicData((LogicBufferType) TempHardID, 0, tmpList);
                        break;

                    case SettingGroupsBufferID:
                        SetLogicData((LogicBufferType) TrancieverBufferID, 0, tmpList);
                        break;

                    // The transceiver reply is cut into fixed slices, with ServiceBufferID (10)
                    // and the other constants serving as plain sizes and offsets. Bytes 0–9 go to
                    // the transmitter type, 10–19 to the receiver type, 20–23 to type 32, 24–27 to
                    // type 31, 66–75 to type 36 and 76–85 to type 37. ConstrainedCopy throws if
                    // the payload is shorter than 86 bytes.
                    case TrancieverBufferID:
                    {
                        var tmpDataBuffer = new byte[ServiceBufferID];
                        Array.ConstrainedCopy(tmpList, 0, tmpDataBuffer, 0, tmpDataBuffer.Length);
                        SetLogicData(LogicBufferType.TransmitterSignalsBuffer, 0, tmpDataBuffer);

                        var tmpDataBufferKm = new byte[ServiceBufferID];
                        Array.ConstrainedCopy(tmpList, ServiceBufferID, tmpDataBufferKm, 0, tmpDataBufferKm.Length);
                        SetLogicData(LogicBufferType.ReceiverSignalsBuffer, 0, tmpDataBufferKm);

                        var tmpDataBufferInputSensorBuffer = new byte[4];
                        Array.ConstrainedCopy(tmpList, FlexLogicTemVarsID, tmpDataBufferInputSensorBuffer, 0,
                            tmpDataBufferInputSensorBuffer.Length);
                        SetLogicData((LogicBufferType) InputSensorBufferID, 0, tmpDataBufferInputSensorBuffer);


                        var tmpDataBufferSwitchDevices = new byte[4];
                        Array.ConstrainedCopy(tmpList, SsfStatesID, tmpDataBufferSwitchDevices, 0,
                            tmpDataBufferSwitchDevices.Length);
                        SetLogicData((LogicBufferType) SwitchDevicesBufferID, 0, tmpDataBufferSwitchDevices);

                        var tmpDataBufferOpr = new byte[ServiceBufferID];
                        Array.ConstrainedCopy(tmpList, 66, tmpDataBufferOpr, 0, tmpDataBufferOpr.Length);
                        SetLogicData((LogicBufferType) 36, 0, tmpDataBufferOpr);

                        var tmpDataBufferExtOpr = new byte[ServiceBufferID];
                        Array.ConstrainedCopy(tmpList, 76, tmpDataBufferExtOpr, 0, tmpDataBufferExtOpr.Length);
                        SetLogicData((LogicBufferType) 37, 0, tmpDataBufferExtOpr);
                        break;
                    }

                    // The literals 31 and 32 equal SwitchDevicesBufferID and InputSensorBufferID,
                    // the client IDs registered in InitializeConfig. Their data goes to types 35
                    // and 63.
                    case 31:
                        SetLogicData((LogicBufferType) 35, 0, tmpList);
                        break;

                    case 32:
                        SetLogicData((LogicBufferType) 63, 0, tmpList);
                        break;

                    // Any other client ID is ignored.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// A failed read is only logged at Debug level; the buffer data shown before is not
        /// touched.
        /// </summary>
        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_ErrorReadLogicBuffer, DebugLevel.Debug);
        }

        #endregion


        #region ITerminalSupport

        /// <summary>
        /// The terminal is stored first, and then, in Emulation or Status mode, loading starts. An
        /// offline terminal is read from the local archive through LoadOffline. Otherwise a receive
        /// of the terminal's XML file into the terminal directory is queued with this form as the
        /// wait object, so IFileWaitObject.Handle continues once the file arrives. In None mode
        /// nothing is loaded.
        /// </summary>
        public Terminal Term
        {
            get { return m_Term; }
            set
            {
                m_Term = value;
                switch (m_Mode)
                {
                    case LogicMode.Emulation:
                    case LogicMode.Status:
                        {
                            if (Term.WorkMode == TerminalWorkMode.Offline)
                            {
                                LoadOffline();
                            }
                            else
                            {
                                Term.fileManager.AddTask(1, this.FormID, FileOperationType.Recieve, Term.FullXmlName,
                                                         Term.FullTerminalDir + Path.GetFileName(Term.FullXmlName), this, null, true);
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Clears the logic memory map and functions only when the notice concerns this form's own
        /// terminal.
        /// </summary>
        public override void BeginUpdateConfig(object terminal)
        {
            if (Term.Equals(terminal))
                ClearLogicMemoryMapAndFunctions();
        }

        /// <summary>
        /// Rebuilds the form for a new configuration. When the terminal already had a config, this
        /// form is passed to the memory reader's ExplicitRemove before InitializeConfig adds
        /// subscriptions again. The scheme is loaded from the archive named after the config file
        /// in the terminal directory, and blocks are synced and emulation started before
        /// subscribing.
        /// </summary>
        void ITerminalSupport.UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
        {
            if (terminal.Config != null)
                terminal.MemoryReader.ExplicitRemove(this);
            Initialize(newconfig);
            this.LoadFPSchemeFromArh(terminal.FullTerminalDir + Path.GetFileName(terminal.ConfigFileName));
            this.SyncFunctionalBlocks();
            this.StartLogicReadOnlyEmulation();
            InitializeConfig(terminal, newconfig as CzgConfig2);
            GridUsed = false;
            Invalidate();
        }

        #endregion

        #region IToolStripMenuSupport

        public event FormToolStateChangeEventHandler FormToolStateChangeHandler;

        /// <summary>
        /// Exposes the inherited element editor tool strip to the hosting window.
        /// </summary>
        public ToolStrip FormToolStrip
        {
            get { return toolStripElementEditor; }
        }

        /// <summary>
        /// Raises the event only when a handler is attached.
        /// </summary>
        public void OnFormToolStateChange(FormToolStateChangeEventArgs e)
        {
            if (FormToolStateChangeHandler != null) FormToolStateChangeHandler(this, e);
        }

        #endregion

        #region private function

        /// <summary>
        /// Loads the scheme without contacting the terminal. The archive path is the config file
        /// name with its extension swapped for the archive extension, placed in the terminal
        /// directory; a config named "unit.xml" gives the terminal directory plus "unit" and the
        /// archive extension. A missing archive shows an error with that path and leaves the scheme
        /// unloaded. This path never calls InitializeConfig, so no memory reads are subscribed
        /// offline.
        /// </summary>
        private void LoadOffline()
        {
            var path = Term.FullTerminalDir +
                       Path.GetFileName(Term.ConfigFileName.Replace(Path.GetExtension(Term.ConfigFileName), Features.ArhFileExtension));

            if (File.Exists(path))
            {
                LoadFPSchemeFromArh(path, Term.Config91.Project.LogicFile);
                SyncSmvInputPropertiesBuffer(false);
                SyncFunctionalBlocks();
                StartLogicReadOnlyEmulation();
                ResetColorsProgramLining(true);
                GridUsed = false;
                Invalidate();
            }
            else
            {
                Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_Main_FileNotFound, new string[] { path });
            }
        }

        /// <summary>
        /// Chooses memory blocks and subscribes them to periodic reads, all with the MeasurePeriod
        /// setting as the read period. Indices come from the terminal's memory map, and several are
        /// written as constants of this class used only for their value. MeasureProtOutBufferID,
        /// for example, gives index 11 and CounterValuesID gives index 13.
        /// </summary>
        private void InitializeConfig(Terminal terminal, CzgConfig2 config)
        {
            int period = Settings.Default.MeasurePeriod;
            #region memory block
            lzgMemoryBlockInput = terminal.MemMapManager[MeasureProtOutBufferID];
            lzgMemoryBlockOutput = terminal.MemMapManager[5];
            lzgMemoryBlockMatrix = terminal.MemMapManager[CounterValuesID];
            lzgMemoryBlockRecCirc = terminal.MemMapManager[SmvInputPropertiesID];
            lzgMemoryBlockTmpLogic = terminal.MemMapManager[KeyboardBufferID];
            lzgMemoryBlockInOutProtect = terminal.MemMapManager[1];
            lzgMemoryBlockVXNBuffer = terminal.MemMapManager[56];

            lzgMemoryBlockServiceBuffer = terminal.MemMapManager[0x42];
            lzgMemoryBlockMeasureProtOutBuffer = terminal.MemMapManager[DspStatesID];
            lzgMemoryBlockKeyboardBuffer = terminal.MemMapManager[0x44];
            lzgMemoryBlockCounterValues = terminal.MemMapManager[ConstantsBufferID];
            lzgMemoryBlockMnemoSwitchesControl = terminal.MemMapManager[0x59];
            lzgMemoryBlockLogicBufferRAM = terminal.MemMapManager[79];
            lzgMemoryBlockVirtInputsReady = terminal.MemMapManager[0x61];
            lzgMemoryBlockConstants = terminal.MemMapManager[0x68];
            // The settings groups index depends on CzgVersion, while the blocks below depend on
            // LzgVersion; both are compared against version strings.
            lzgMemoryBlockActiveSettingsGroups = terminal.MemMapManager[(terminal.Config91.CzgVersion >= "4.5.0.5") ? 0x8D : 0x8A];
            lzgMemoryBlockAccessMatrix = terminal.MemMapManager[0x6F];
            lzgMemoryBlockCalcResults = terminal.MemMapManager[0x71];
            lzgMemoryBlockFlexLogicTmpVars = terminal.MemMapManager[0x6B];
            lzgMemoryBlockFlexCounterValues = terminal.MemMapManager[LogicBufferRAMID];
            lzgMemorySmvInputProperties = terminal.MemMapManager[0x76];
            lzgMemoryDspStates = terminal.MemMapManager[0x7A];
            lzgMemorySsfStates = terminal.MemMapManager[0x7C];

            if (config.LzgVersion >= "4.1.0.3")
            {
                lzgMemoryBlockTmpHardLogic = terminal.MemMapManager[0x86];
                lzgMemoryBlockTmpFlexLogic = terminal.MemMapManager[0x87];
                lzgMemoryBlockVXNBuffer = null;
                lzgMemoryBlockSwRes = terminal.MemMapManager[0x83];
            }

            if (config.LzgVersion >= "4.1.0.4")
            {
                lzgMemoryBlockLogicBufferRAMFlex = terminal.MemMapManager[0x89];
            }

            // The transceiver block is read only when the config also holds a TransceiverBlock.
            if (config.LzgVersion >= "4.1.0.6" && config.BlockList.TransceiverBlock != null)
            {
                lzgMemoryBlockLogicBufferTranciever = terminal.MemMapManager[0x8F];
            }

            // The switch devices block is read only if at least one switch control's originator
            // uses a protocol flagged IsIec61850. Protocol is treated as 1-based, so protocol 1
            // reads ProgramProtocols[0].
            if (config.LzgVersion >= "4.1.0.9" &&
                config.SwitchControls.Any(
                    x => base.CZGConfig.LZGConfig.ProgramProtocols[x.Originator.Protocol - 1].IsIec61850))
            {
                lzgMemoryBlockLogicBufferSwitchDevices = terminal.MemMapManager[0xA5];
            }

            if (config.LzgVersion >= "4.1.0.8")
            {
                lzgMemoryBlockInputDetectorState = terminal.MemMapManager[0xC1];
            }

            #endregion

            #region init read block
            // Each non-null block is registered with this form as the subscriber under its client
            // ID, which ISubscriber.Handle later switches on.
            if (lzgMemoryBlockInput != null)
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockInput, (int) period, null), this, InputID);

            if (lzgMemoryBlockOutput != null)
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockOutput, (int) period, null), this, OutputID);
            if (lzgMemoryBlockMatrix != null)
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockMatrix, (int) period, null), this, MatrixID);
            if (lzgMemoryBlockMeasureProtOutBuffer != null)
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockMeasureProtOutBuffer, (int)period, null), this, MeasureProtOutBufferID);
            if (lzgMemoryBlockCounterValues != null)
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockCounterValues, (int) period, null), this, CounterValuesID);
            if (lzgMemoryBlockRecCirc != null)
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockRecCirc, (int) period, null), this, RecChainID);
            if (lzgMemoryBlockTmpLogic != null)
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockTmpLogic, (int) period, null), this, TempID);
            if (lzgMemoryBlockTmpHardLogic != null)
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockTmpHardLogic, (int) period, null), this, TempHardID);
            if (lzgMemoryBlockTmpFlexLogic != null)
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockTmpFlexLogic, (int) period, null), this, TempFlexID);
            if (lzgMemoryBlockSwRes != null)
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockSwRes, (int) period, null), this, SwResID);

            if (lzgMemoryBlockInOutProtect != null)
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockInOutProtect, (int) period, null), this, PIOID);
            if (lzgMemoryBlockVXNBuffer != null)
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockVXNBuffer, (int) period, null), this, UserBufferID);
            if (lzgMemoryBlockServiceBuffer != null)
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockServiceBuffer, (int) period, null), this, ServiceBufferID);
            if (lzgMemoryBlockKeyboardBuffer != null)
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockKeyboardBuffer, (int)period, null), this, KeyboardBufferID);

            if (lzgMemoryBlockMnemoSwitchesControl != null)
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockMnemoSwitchesControl, (int) period, null), this, MnemoSwitchesControlID);
            if (lzgMemoryBlockLogicBufferRAM != null)
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockLogicBufferRAM, (int) period, null), this, LogicBufferRAMID);
            if (lzgMemoryBlockLogicBufferRAMFlex != null)
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockLogicBufferRAMFlex, (int) period, null), this, LogicBufferRAMIDFlex);
            if (lzgMemoryBlockVirtInputsReady != null)
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockVirtInputsReady, (int) period, null), this, VirtualBufferReadyID);
            // Without a constants block, ServiceSignals is written once with a fixed single byte
            // instead of being read periodically.
            if (lzgMemoryBlockConstants != null)
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockConstants, (int) period, null), this, ConstantsBufferID);
            else
                SetLogicData(LogicBufferType.ServiceSignals, 0, new byte[] {0x02});

            if (lzgMemoryBlockAccessMatrix != null)
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockAccessMatrix, (int) period, null), this, AccessMatrixID);
            if (lzgMemoryBlockCalcResults != null)
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockCalcResults, (int) period, null), this, CalcResultsID);
            if (lzgMemoryBlockFlexLogicTmpVars != null)
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockFlexLogicTmpVars, (int) period, null), this, FlexLogicTemVarsID);
            if (lzgMemoryBlockFlexCounterValues != null)
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockFlexCounterValues, (int) period, null), this, FlexCounterValuesID);
            if (lzgMemorySmvInputProperties != null)
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemorySmvInputProperties, (int) period, null), this, SmvInputPropertiesID);
            if (lzgMemoryDspStates != null)
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryDspStates, (int) period, null), this, DspStatesID);
            if (lzgMemorySsfStates != null)
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemorySsfStates, (int) period, null), this, SsfStatesID);
            if (lzgMemoryBlockActiveSettingsGroups != null)
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockActiveSettingsGroups, (int) period, null), this, SettingGroupsBufferID);
            if (lzgMemoryBlockLogicBufferTranciever != null)
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockLogicBufferTranciever, (int) period, null), this, TrancieverBufferID);
            if (lzgMemoryBlockLogicBufferSwitchDevices != null)
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockLogicBufferSwitchDevices, (int) period, null),
                    this, SwitchDevicesBufferID);

            if (lzgMemoryBlockInputDetectorState != null)
                Term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockInputDetectorState, (int) period, null), this,
                    InputSensorBufferID);

            #endregion

            // Element sync runs after all subscriptions are queued; the flags differ per call and
            // are read by the inherited Sync methods.
            this.SyncDTs(false);
            this.SyncImos(true, true);
            this.SyncFlexLogic(true);
            this.SyncPrcList(true);
            
            this.SyncTMOCs(false);
            this.SyncTMOIs(false);
            this.SyncCounters(false);
            this.SyncSmvInputPropertiesBuffer(false);

            this.SyncFlexLogicElements();
            this.SyncResourceOfSwitchesElement();
            this.SyncCpuSvInputPropertiesBuffer();

            // The switch devices buffer is prepared last, after every sync step.
            InitSwitchDevicesBuffer();
        }
        
        #endregion
        
    }
}
