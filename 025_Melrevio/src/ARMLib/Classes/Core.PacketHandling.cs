/*
 * Dispatches every packet that arrives from a server connection: the raw bytes are parsed once
 * into a GetModBusPacket, the pending ARMTask is looked up in TaskList by the packet's task id,
 * and a switch on the message code decides what happens. Terminal-list messages rebuild the set of
 * E1 or E3 terminals bound to that connection and wire each new terminal's events to Core's
 * handlers. File messages move a terminal fileManager task forward, either completing it or
 * issuing the next ARMTask of the transfer. Data messages go to memory, GIN, FunInf or IED
 * readers, with a reader index taken as the offset of SysTaskID from a range base. After the
 * switch the task's CommandSubscriber sees the packet, and any exception is logged and reported
 * through OnMessage rather than passed on. DisturbanceInfoBinder limits which types
 * BinaryFormatter may create when the oscillogram list is read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Melrevio.ARM.Registrator;
using Melrevio.ARMLib.ADCParamCalc;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.FileManager;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.Common;
using Melrevio.Common.Dialogs;
using Melrevio.Common.Properties;
using static Melrevio.Common.Types;
using Melrevio.IEC103.IO.Iec60870Part5.Protocol103;
using Melrevio.Licensing;
using Melrevio.UUtils;
using FileInfo = System.IO.FileInfo;

namespace Melrevio.ARMLib.Classes
{
    public partial class Core : IDisposable
    {
        /// <summary>
        /// Обработка сообщений поступивших с сервера
        /// </summary>
        public void HandleData(object sender, PacketHandleEventArgs e)
        {
            // SysTaskID range bases. A reply's reader index is SysTaskID minus the base, so
            // SysTaskID 7320 means memory reader slot 5. The memory range runs from memTaskBase to
            // memTaskBase + TermMemReader.MaxMemReaderCount, with both ends included.
            const int memTaskBase = 7315;
            // Base of the memory-write range. It uses the same width, MaxMemReaderCount, as the
            // read range, so SysTaskID 1036 goes to writer slot 2.
            const int memWriteTaskBase = 1034;
            // GIN range for E1 terminals, both ends included. SysTaskID 47470 goes to
            // GINDataReader slot 5, and anything above ginTaskLast is logged as out of range.
            const int ginTaskBase = 47465;
            const int ginTaskLast = 57465;
            // FunInf range, both ends included. It is checked on its own, without regard to which
            // terminal kind the task belongs to.
            const int funInfTaskBase = 27465;
            const int funInfTaskLast = 37465;
            // In TERM_DIR_INFO, only a task with this exact SysTaskID has its directory listing
            // parsed and passed to the file manager. Other tasks are only removed.
            const int dirInfoTaskId = 1016;
            // SysTaskID given to the file tasks that SERV_REG_GET_DIR queues for a registrator
            // directory.
            const int regDirTaskId = 6556;

            #region Get ARMTask, TCPConnection and Bytes

            // The sender is kept untyped and cast to TCPConnection wherever a branch needs the
            // connection. A sender of any other type makes the cast below throw before the try
            // block is entered.
            var sndr = sender;
            // The packet is parsed once. Every branch reads TaskId, TerminalId, Message and Data
            // from this object; only the progress relabelling below builds a second one.
            var packetModBus = new GetModBusPacket(e.PacketData);
            // Null when no pending task has this id, for example after it was removed. Most
            // branches below either log and continue, return, or throw on a null task.
            var task = TaskList.Find(packetModBus.TaskId);
            string strData;
            // A data reply for a task that is no longer pending means the server is still
            // producing replies for it. A COMMON_TASK of kind SysTasks.TERM_GET_DATA is sent to
            // the packet's terminal carrying that orphan task id. The packet then still goes
            // through the switch, where the null task is logged or throws.
            if (task == null &&
                (packetModBus.Message == Messages.TERM_GET_DATA_ADC ||
                 packetModBus.Message == Messages.TERM_GET_DATA ||
                 packetModBus.Message == Messages.TERM_GET_DATA_ERROR ||
                 packetModBus.Message == Messages.TERM_GET_DATA_ADC_ERROR))
            {
                // There is no task to give the terminal, so it is looked up by the TerminalId
                // carried in the packet header.
                var termToDel = Terminals.GetByTerminalID(packetModBus.TerminalId);
                if (termToDel == null)
                {
                    // Without a terminal no stop request can be addressed, so the orphan reply is
                    // only recorded in the debug log.
                    DebugManager.AppendDebugMessageWithLevel(
                        string.Format(Resources.Melrevio_ARM_TermNotFoundForTaskDel,
                        packetModBus.TerminalId),
                        DebugLevel.SystemMessage);
                }
                else
                {
                    var info = new List<byte>();
                    // The switch covers exactly the four messages of the enclosing condition, so
                    // info always starts with a value: 18 for the plain data messages, 37 for the
                    // ADC ones.
                    switch (packetModBus.Message)
                    {
                        case Messages.TERM_GET_DATA:
                        case Messages.TERM_GET_DATA_ERROR:
                            info.AddRange(Utils.ToByteArray(18));
                            break;
                        case Messages.TERM_GET_DATA_ADC:
                        case Messages.TERM_GET_DATA_ADC_ERROR:
                            info.AddRange(Utils.ToByteArray(37));
                            break;
                    }
                    // The orphan task id follows the leading value, so the request names the task
                    // it concerns. For task id 500 on TERM_GET_DATA, info is ToByteArray(18)
                    // followed by ToByteArray(500).
                    info.AddRange(Utils.ToByteArray(packetModBus.TaskId));
                    // CreateTask is given the terminal found above, form id 0 and a status text
                    // that names the stopped task id.
                    CreateTask(termToDel,
                        SysTasks.TERM_GET_DATA,
                        0,
                        Commands.COMMON_TASK,
                        info, 0,
                        String.Format(Properties.Resources.Core_GINDataReader_RemoveReaderHandler_TaskStop,
                                    packetModBus.TaskId));
                }
            }
            // strData is reset here and also reused later as the scratch string for directory
            // entries in TERM_DIR_INFO.
            strData = string.Empty;
            // The traffic dump runs only when the option is on. Each byte is written in decimal
            // followed by a space, so data [1, 200] becomes "1 200 ".
            if (CoreVariable.TrafficToLogEnable)
            {
                Log.Info("PacketData.Length = " + e.PacketData.Count);
                strData = packetModBus.Data.Aggregate(strData, (current, t) => current + (Convert.ToString(t) + " "));
                Log.Info("\nSize = " + packetModBus.Size + ",\ndata =\n" + strData);
            }
            var tcpC = (TCPConnection)sndr;
            // Terminal id text for the trace lines. It is empty when there is no task, or when the
            // task has no Terminal.
            var terminalNumber = task == null ? null : task.Terminal?.TerminalId.ToString();
            if (terminalNumber == null)
            {
                terminalNumber = string.Empty;
            }
            // Keep-alive and progress packets are left out of both the incoming and the closing
            // trace lines. For all other messages the "->" line here pairs with a "<-" line after
            // the switch.
            if (packetModBus.Message != Messages.MSG_KEEP_ALIVE && packetModBus.Message != Messages.MSG_PROGRESS)
            {
                DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_Debug_GetPacketWithMessage + packetModBus.Message, DebugLevel.SystemMessage);
                // The "->" line has the form "(ip:port - Terminal n)->Message". A missing matching
                // "<-" line shows that the handler left early through a return or an exception.
                DebugManager.AppendDebugMessageWithLevel(string.Format("({0}:{1} - Terminal {2})->{3}", tcpC.RemoteIPAddress, tcpC.TCPPort, terminalNumber, packetModBus.Message), DebugLevel.SystemMessage);
            }

            // OnBeginOperation fires for every packet, keep-alives included, before any branch
            // runs. The early returns below therefore skip only the later steps.
            OnBeginOperation(new CoreEventArgs(packetModBus));
            #endregion
            // Every exception from the branches lands in the catch at the end, including the
            // ARMException thrown for a missing task. A throw only abandons this packet, and it
            // also skips the CommandSubscriber call and the closing trace.
            try
            {
                switch (packetModBus.Message)
                {
                    #region TERM_SEND_FILE_NACK

                    // A refused send marks the file task as failed and drops the ARMTask. If the
                    // terminal has no fileManager or no file task matches, nothing is done and the
                    // ARMTask stays in TaskList.
                    case Messages.TERM_SEND_FILE_NACK:
                        if (task?.Term?.fileManager != null)
                        {
                            var fileTask = task.Term.fileManager.FindTaskByARMTask(task.ID);
                            if (fileTask != null)
                            {
                                task.Term.fileManager.FileOpError(fileTask.ID);
                                TaskList.Remove(task.ID);

                                // Only Send and Copy operations get the copy-error text in the
                                // debug log and the log file; other operations fail silently here.
                                if (fileTask.FileOperation == FileOperationType.Send || fileTask.FileOperation == FileOperationType.Copy)
                                {
                                    var message = string.Format(Properties.Resources.FileCopyingError, fileTask.DestFileName, string.Empty);
                                    DebugManager.AppendDebugMessageWithLevel(message, DebugLevel.SystemMessage);
                                    Log.Info(message);
                                }
                            }
                        }
                        break;
                    #endregion

                    #region SERV_GET_VERSION

                    // A version reply is handed only to SysSubscriber, with no task, and does
                    // nothing when no subscriber is set.
                    case Messages.SERV_VERSION:
                        if (SysSubscriber != null)
                            SysSubscriber.HandleResponse((TCPConnection)sndr, null, packetModBus);
                        break;
                    #endregion

                    #region SERV_REJECT_ALL_DATA_CMD

                    // A rejection must belong to a pending task. Its removal is the only effect;
                    // anything that depended on the task is not touched here.
                    case Messages.SERV_REJECT_ALL_DATA_CMD:
                        if (task == null)
                            throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull +
                                                   Resources.Melrevio_ARM_ARMTaskNotFound);
                        TaskList.Remove(task.ID);
                        break;
                    #endregion

                    #region SERV_GET_TERM_INFO

                    // The plain and the EXT terminal lists share one parser. The EXT variant may
                    // carry a caption after the buffer size.
                    case Messages.SERV_GET_TERM_INFO:
                    case Messages.SERV_GET_TERM_INFO_EXT:
                        {
                            // While the structure is changing, the whole list is ignored, so no
                            // terminal is added or deleted until a later list arrives.
                            if (IsStructureChanging)
                                break;
                            var tcpConnection = (TCPConnection)sndr;
                            var offset = 0;
                            var listFormat = (CZGVersion)tcpConnection.ServVersion >= new CZGVersion(3, 0, 0, 0)
                                ? packetModBus.Data[offset++]
                                : 0;
                            // A snapshot of the allowed terminal ids for non-JSClient hosts. Null
                            // or empty means every id is admitted.
                            var usableTerminals = CoreVariable.UsableTerminals != null ? CoreVariable.UsableTerminals.ToArray() : null;
                            if (listFormat == 1)
                            {
                                var terminalDatas = new ConcurrentList<TermInfo>();
                                while (offset < packetModBus.Data.Count)
                                {
                                    // offset moves past each field, and the loop ends when it
                                    // reaches Data.Count. A record with id 7 and name "12.czg"
                                    // moves it 2 + 6 + 1 bytes before the port type is read,
                                    // assuming one byte per character.
                                    var terminalId = Utils.ByteArrayToUShort(packetModBus.Data, offset);
                                    offset += 2;
                                    var czgName = EncodingHelper.GetStringFromZeroBasedByteArray(packetModBus.Data, offset);
                                    ushort number;
                                    // NUM_ is the numeric part of the CZG file name. "12.czg"
                                    // gives 12, and a name such as "abc.czg" fails TryParse and
                                    // leaves 0.
                                    ushort.TryParse(Path.GetFileNameWithoutExtension(czgName), out number);
                                    offset += EncodingHelper.GetLengthByteArrayOfString(czgName) + 1;
                                    var portType = Utils.ByteArrayToUShort(packetModBus.Data, offset);
                                    offset += 2;
                                    var portName = string.Empty;
                                    if ((CZGVersion)tcpConnection.ServVersion >= new CZGVersion(3, 0, 0, 0))
                                    {
                                        portName = EncodingHelper.GetStringFromZeroBasedByteArray(packetModBus.Data, offset);
                                        offset += EncodingHelper.GetLengthByteArrayOfString(portName) + 1;
                                    }
                                    var bufferSize = (uint)Utils.ByteArrayToInt(packetModBus.Data, offset);
                                    offset += 4;
                                    // The caption is read only for EXT and only when bytes remain.
                                    // An empty result is treated as "no caption", and then the
                                    // offset does not move.
                                    var caption = packetModBus.Message == Messages.SERV_GET_TERM_INFO_EXT && packetModBus.Data.Count > offset
                                        ? EncodingHelper.GetStringFromZeroBasedByteArray(packetModBus.Data.ToArray(), offset)
                                        : string.Empty;
                                    offset += caption != string.Empty ? EncodingHelper.GetLengthByteArrayOfString(caption) + 1 : 0;
                                    var termInfo = new TermInfo
                                    {
                                        TERM_ID_ = terminalId,
                                        CZG_NAME_ = czgName,
                                        NUM_ = number,
                                        PORT_TYPE = portType,
                                        PORT_NAME = portName,
                                        BUF_ = bufferSize,
                                        CAPTION_ = caption
                                    };
                                    // A JSClient host admits only ids listed as Address in
                                    // UsableTerminalInfos, and admits none when that list is null.
                                    // Other hosts use the usableTerminals snapshot instead.
                                    if (HostApp == TerminalHostApp.JSClient)
                                    {
                                        if (CoreVariable.UsableTerminalInfos != null &&
                                            CoreVariable.UsableTerminalInfos.Any(u => u.Address == terminalId))
                                            terminalDatas.Add(termInfo);
                                    }
                                    else if (usableTerminals == null || usableTerminals.Length == 0 || usableTerminals.Contains(terminalId))
                                        terminalDatas.Add(termInfo);
                                }
                                // Records whose checksum matches an E1 terminal already known are
                                // skipped, as are those TermFilter rejects. Only new, accepted
                                // records become terminals.
                                foreach (var terminalData in terminalDatas)
                                {
                                    if (Terminals.E1TerminalsArray().Any(t => t.TerminalInfo.CheckSum == terminalData.CheckSum) ||
                                        !TermFilter.ContainTerminal(terminalData))
                                        continue;
                                    // Periods and event subscriptions are set before
                                    // Terminals.Add, so the terminal is fully wired when it joins
                                    // the collection.
                                    var terminalE1 = CreateTerminalE1FromData(sndr as TCPConnection, HostApp, terminalData);
                                    terminalE1.TerminalMeasuresPeriod = CoreVariable.MeasurePeriod;
                                    terminalE1.ConfigUpdatePeriod = CoreVariable.ConfigUpdatesPeriod;
                                    terminalE1.fileManager.RecieveFromServerCommandEvent += fileManager_RecieveFromServerCommandEvent;
                                    terminalE1.fileManager.RecieveArhDirFromServerCommandEvent += fileManager_RecieveArchDirFromServerCommandEvent;
                                    terminalE1.AfterLoadConfigHandler += terminalE1_AfterLoadConfigHandlerE1;
                                    terminalE1.GINDataReader.NewReaderHandler += GINDataReader_NewReaderHandler;
                                    terminalE1.GINDataReader.RemoveReaderHandler += GINDataReader_RemoveReaderHandler;
                                    terminalE1.FunInfDataReader.NewReaderHandler += FunInfDataReader_NewReaderHandler;
                                    terminalE1.FunInfDataReader.RemoveReaderHandler += FunInfDataReader_RemoveReaderHandler;
                                    terminalE1.GIReader.NewReaderHandler += GlReader_NewReaderHandler;
                                    terminalE1.GIReader.RemoveReaderHandler += GlReader_RemoveReaderHandler;
                                    terminalE1.WriteSettingHandler += terminalE1_WriteSettingHandler;
                                    terminalE1.RefreshEventsHandler += terminalE1_RefreshEventsHandler;
                                    terminalE1.OscillogramManager.UpdateOscillogramInfoListRequested += OscillogramManager_UpdateOscillogramInfoListRequested;
                                    terminalE1.OscillogramManager.LoadOscillogramRequested += OscillogramManager_LoadOscillogramRequested;
                                    terminalE1.IedReader.NewReaderHandler += IedReaderOnNewReaderHandler;
                                    terminalE1.IedReader.RemoveReaderHandler += IedReaderOnRemoveReaderHandler;
                                    Terminals.Add(terminalE1);
                                }
                                // E1 terminals of this connection whose checksum no longer appears
                                // in the list are deleted. A terminal still listed but rejected by
                                // TermFilter is in terminalDatas, so it is neither added nor
                                // deleted.
                                var removedE1Terminals = Terminals.E1TerminalsArray()
                                    .Where(t => t.tcpConnection == tcpConnection && terminalDatas.All(td => td.CheckSum != t.TerminalInfo.CheckSum))
                                    .ToArray();
                                foreach (var removedTerminal in removedE1Terminals)
                                    DeleteTerminal(removedTerminal);
                            }
                            else if (listFormat == 0)
                            {
                                // Format 0 is the E3 terminal list, which goes through the
                                // blacklist, host-kind and license checks below.
                                var terminalDatas = new ConcurrentList<TermInfo>();
                                if ((CZGVersion)tcpConnection.ServVersion >= new CZGVersion(3, 0, 21, 0))
                                {
                                    var terminalInfos = CommandParser.ServTerminalInfo(packetModBus.Data.ToArray().Skip(1).ToArray(), HostApp);
                                    foreach (var terminalInfo in terminalInfos)
                                    {
                                        if (HostApp == TerminalHostApp.JSClient)
                                        {
                                            if (CoreVariable.UsableTerminalInfos != null &&
                                                CoreVariable.UsableTerminalInfos.Any(u => u.Address == terminalInfo.TERM_ID_))
                                                terminalDatas.Add(terminalInfo);
                                        }
                                        else if (usableTerminals == null || usableTerminals.Length == 0 || usableTerminals.Contains(terminalInfo.TERM_ID_))
                                            terminalDatas.Add(terminalInfo);
                                    }
                                }
                                else
                                {
                                    // Older servers use the same record layout as the E1 branch
                                    // but without NUM_. Here an absent caption is left null rather
                                    // than empty.
                                    while (offset < packetModBus.Data.Count)
                                    {
                                        var terminalId = Utils.ByteArrayToUShort(packetModBus.Data, offset);
                                        offset += 2;
                                        var czgName = EncodingHelper.GetStringFromZeroBasedByteArray(packetModBus.Data, offset);
                                        offset += EncodingHelper.GetLengthByteArrayOfString(czgName) + 1;
                                        var portType = Utils.ByteArrayToUShort(packetModBus.Data, offset);
                                        offset += 2;
                                        var portName = string.Empty;
                                        if ((CZGVersion)tcpConnection.ServVersion >= new CZGVersion(3, 0, 0, 0))
                                        {
                                            portName = EncodingHelper.GetStringFromZeroBasedByteArray(packetModBus.Data, offset);
                                            offset += EncodingHelper.GetLengthByteArrayOfString(portName) + 1;
                                        }
                                        var bufferSize = (uint)Utils.ByteArrayToInt(packetModBus.Data, offset);
                                        offset += 4;
                                        var caption = packetModBus.Message == Messages.SERV_GET_TERM_INFO_EXT && packetModBus.Data.Count > offset
                                            ? EncodingHelper.GetStringFromZeroBasedByteArray(packetModBus.Data.ToArray(), offset)
                                            : null;
                                        offset += caption != null ? EncodingHelper.GetLengthByteArrayOfString(caption) + 1 : 0;
                                        // Port type p is licensed when bit (1 << p) is set in
                                        // AllowInterface. With AllowInterface 5 (bits 0 and 2),
                                        // port type 2 (mask 4) passes, while port type 1 (mask 2)
                                        // is logged with its interface flag and skipped.
                                        if (((int)CoreVariable.License.AllowInterface & 1 << portType) == 0)
                                        {
                                            Log.Info(Resources.Melrevio_ARM_InterfaceDisabled, (AllowInterface)(1 << portType));
                                        }
                                        else
                                        {
                                            var termInfo = new TermInfo
                                            {
                                                TERM_ID_ = terminalId,
                                                CZG_NAME_ = czgName,
                                                PORT_TYPE = portType,
                                                PORT_NAME = portName,
                                                BUF_ = bufferSize,
                                                CAPTION_ = caption
                                            };
                                            if (HostApp == TerminalHostApp.JSClient)
                                            {
                                                if (CoreVariable.UsableTerminalInfos != null &&
                                                    CoreVariable.UsableTerminalInfos.Any(u => u.Address == terminalId))
                                                    terminalDatas.Add(termInfo);
                                            }
                                            else if (usableTerminals == null || usableTerminals.Length == 0 || usableTerminals.Contains(terminalId))
                                                terminalDatas.Add(termInfo);
                                            // Without a license file, parsing stops after the
                                            // first record whose interface is licensed. That
                                            // record is kept only if it also passes the usable-id
                                            // filter, so such a packet yields at most one
                                            // terminal.
                                            if (!CoreVariable.License.LicenseFileExist)
                                                break;
                                        }
                                    }
                                }
                                // The list is iterated over an array copy, so the loop works on a
                                // fixed set of records.
                                foreach (var terminalData in terminalDatas.ToArray())
                                {
                                    if (!TermFilter.ContainTerminal(terminalData))
                                        continue;
                                    // Existing E3 terminals are recognised by checksum. A known
                                    // terminal is skipped, so it keeps its current object and
                                    // subscriptions.
                                    var exists = Terminals.E3TerminalsArray().Any(term => term.TerminalInfo.CheckSum == terminalData.CheckSum);
                                    // An ARMLAPNU host accepts only ECS_LAPNU terminals and an
                                    // ARMUPASK host only UPASK ones; every other host accepts any
                                    // functionality code.
                                    var notForHost = (HostApp == TerminalHostApp.ARMLAPNU && terminalData.GetFuncCode() != FunctionalityCode.ECS_LAPNU) ||
                                                     (HostApp == TerminalHostApp.ARMUPASK && terminalData.GetFuncCode() != FunctionalityCode.UPASK);
                                    // A terminal is also skipped when the blacklist holds an entry
                                    // with the same id and the same CZG name.
                                    if (notForHost || exists ||
                                        _blackList.FirstOrDefault(info => info.TERM_ID_ == terminalData.TERM_ID_ && info.CZG_NAME_ == terminalData.CZG_NAME_) != null)
                                        continue;

                                    var terminal = CreateTerminalFromData(sndr as TCPConnection, HostApp, terminalData);
                                    // A terminal with Modbus protection shows a 30-second notice
                                    // once per terminal name. Adding the name to
                                    // connectedTermNames stops repeats on later lists.
                                    if (terminal.TerminalInfo.GetModbusProtectLevel() != ModbusProtectLevel.None &&
                                        !connectedTermNames.Contains(terminal.TerminalInfo.NAME_))
                                    {
                                        AutoClosingDialog.Show(
                                            string.Format(Properties.Resources.ToWorkCorrectlyWithTerminalUseSmartMonitor, terminal.GetCaption()),
                                            Resources.Information, 30);
                                        connectedTermNames.Add(terminal.TerminalInfo.NAME_);
                                    }
                                    // A core version newer than Features.LastSupportedCoreVersion
                                    // warns only unprotected terminals that have not been noticed
                                    // yet, and never under TestSuiteDriver. A protected terminal
                                    // already had its name added above, so it never gets both
                                    // notices.
                                    if ((CZGVersion)terminal.TerminalInfo.CVER_ > Features.LastSupportedCoreVersion &&
                                        terminal.TerminalInfo.GetModbusProtectLevel() == ModbusProtectLevel.None &&
                                        !connectedTermNames.Contains(terminal.TerminalInfo.NAME_) &&
                                        HostApp != TerminalHostApp.TestSuiteDriver)
                                    {
                                        AutoClosingDialog.Show(
                                            string.Format(Resources.NonSupportedVersionWarning, terminal.GetCaption()),
                                            Resources.Information, 30);
                                        connectedTermNames.Add(terminal.TerminalInfo.NAME_);
                                    }
                                    // Terminal id 1 with the caption "DEBUGSH", compared after
                                    // ToUpper so any letter case matches, switches the terminal to
                                    // DebugSh mode and raises OnDebugShMode.
                                    if (terminal.TerminalInfo.TERM_ID_ == 1 && terminal.TerminalInfo.CAPTION_ != null &&
                                        terminal.TerminalInfo.CAPTION_.ToUpper().Equals("DEBUGSH"))
                                    {
                                        terminal.WorkMode = TerminalWorkMode.DebugSh;
                                        OnDebugShMode();
                                    }
                                    // The new terminal takes the current measure and config-update
                                    // periods from CoreVariable; terminals already known keep
                                    // whatever periods they had.
                                    terminal.TerminalMeasuresPeriod = CoreVariable.MeasurePeriod;
                                    terminal.ConfigUpdatePeriod = CoreVariable.ConfigUpdatesPeriod;
                                    // These subscriptions route the terminal's file manager,
                                    // memory reader and writer, archive, config, notify and verify
                                    // events to Core's handlers. They are attached before the
                                    // terminal is added to Terminals.
                                    terminal.fileManager.CreateTaskEvent += fileManager_CreateTaskEvent;
                                    terminal.fileManager.SendCommandEvent += fileManager_SendCommandEvent;
                                    terminal.fileManager.RecieveCommandEvent += fileManager_RecieveCommandEvent;
                                    terminal.fileManager.FileCRCCommandEvent += fileManager_FileCRCCommandEvent;
                                    terminal.fileManager.RenameCommandEvent += fileManager_RenameCommandEvent;
                                    terminal.fileManager.CopyCommandEvent += fileManager_CopyCommandEvent;
                                    terminal.fileManager.DeleteCommandEvent += fileManager_DeleteCommandEvent;
                                    terminal.fileManager.RecieveFromServerCommandEvent += fileManager_RecieveFromServerCommandEvent;
                                    terminal.fileManager.RecieveArhDirFromServerCommandEvent += fileManager_RecieveArchDirFromServerCommandEvent;
                                    terminal.fileManager.DirEntryCommandEvent += fileManager_DirEntryCommandEvent;
                                    terminal.AfterLoadConfigHandler += terminalE3_AfterLoadConfigHandler;
                                    terminal.MemoryReader.NewReaderHandler += MemoryReader_NewReaderHandler;
                                    terminal.MemoryReader.RemoveReaderHandler += MemoryReader_RemoveReaderHandler;
                                    terminal.MemoryWriter.NewWriterHandler += MemoryWriter_NewWriterHandler;
                                    terminal.MemoryWriter.RemoveWriterHandler += MemoryWriter_RemoveWriterHandler;
                                    terminal.UpdateConfigCompleteHandler += terminalE3_UpdateConfigCompleteHandler;
                                    terminal.ArhControlObject.ArhOperationCompleteHandler += ArhControlObject_ArhOperationCompleteHandler;
                                    terminal.MsgNotifyHandler += terminalE3_MsgNotifyHandler;
                                    terminal.VerifyHandler += terminalE3_VerifyHandler;
                                    // The ARM, ARMLAPNU and ARMUPASK hosts register terminals
                                    // through AddAutonomic, and every other host uses Add.
                                    if (HostApp == TerminalHostApp.ARM || HostApp == TerminalHostApp.ARMLAPNU ||
                                        HostApp == TerminalHostApp.ARMUPASK)
                                        Terminals.AddAutonomic(terminal);
                                    else
                                        Terminals.Add(terminal);
                                }
                                // Each line's connection lists its own terminals: only those of this
                                // connection that it no longer lists are lost.
                                var removedTerminals = Terminals.E3TerminalsArray()
                                    .Where(t => t.tcpConnection == tcpConnection && terminalDatas.All(td => td.CheckSum != t.TerminalInfo.CheckSum))
                                    .ToArray();
                                // The set to delete was materialised by ToArray above, so
                                // DeleteTerminal runs over a fixed set.
                                foreach (var removedTerminal in removedTerminals)
                                    DeleteTerminal(removedTerminal);
                            }
                            break;
                        }
                    #endregion

                    #region TERM_FILE_INFO

                    // The record holds a name ending in zero, then int size, ushort DOS date,
                    // ushort DOS time and ushort attributes. For the five-byte name "a.txt", size
                    // is read at 6, date at 10, time at 12 and attributes at 14.
                    case Messages.TERM_FILE_INFO:
                        {
                            var fileName = EncodingHelper.GetStringFromZeroBasedByteArray(packetModBus.Data, 0);
                            var nameLength = EncodingHelper.GetLengthByteArrayOfString(fileName);
                            var fileSize = Utils.ByteArrayToInt(packetModBus.Data, nameLength + 1);
                            var dosDate = Utils.ByteArrayToUShort(packetModBus.Data, nameLength + 5);
                            var dosTime = Utils.ByteArrayToUShort(packetModBus.Data, nameLength + 7);
                            var attributes = Utils.ByteArrayToUShort(packetModBus.Data, nameLength + 9);
                            var fileDate = DateTime.Now;
                            // When attribute bit 16 is set, the DOS date and time are ignored and
                            // the current time is reported instead.
                            if ((attributes & 16) != 16)
                                fileDate = DosDateTime.DosDateTimeToDateTime(dosTime, dosDate);
                            // With a task, the file task is completed with date, size and
                            // attributes. The ARMTask is removed whether or not a file task was
                            // found.
                            if (task != null)
                            {
                                var fileTask = task.Term.fileManager.FindTaskByARMTask(task.ID);
                                if (fileTask == null)
                                    DebugManager.AppendDebugMessageWithLevel(Properties.Resources.Core_HandleData__ErrorTaslNotFound,
                                        DebugLevel.FileOperationMessage);
                                else
                                    task.Term.fileManager.FileStateComplete(fileTask.ID, new FileInfoObject(fileDate, fileSize, attributes));
                                TaskList.Remove(task.ID);
                            }
                            // The file name and date are logged even when no task matched.
                            DebugManager.AppendDebugMessageWithLevel(
                                Resources.Melrevio_ARM_StrGetFileInfo + fileName + fileDate.ToString(" HH:mm:ss dd.MM.yyyy"),
                                DebugLevel.FileOperationMessage);
                            break;
                        }
                    #endregion

                    #region TERM_FILE_INFO_ERROR

                    // The error is handled only when a task exists; without one the packet is
                    // dropped without a log line.
                    case Messages.TERM_FILE_INFO_ERROR:
                        if (task != null)
                        {
                            var fileName = EncodingHelper.GetStringFromZeroBasedByteArray(packetModBus.Data, 0);
                            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_StrTermFileInfoError + fileName,
                                DebugLevel.FileOperationMessage);
                            var fileTask = task.Term.fileManager.FindTaskByARMTask(task.ID);
                            if (fileTask == null)
                                DebugManager.AppendDebugMessageWithLevel(Properties.Resources.Core_HandleData__Error_TaskNotFound,
                                    DebugLevel.FileOperationMessage);
                            else
                                task.Term.fileManager.GetFileInfoError(fileTask.ID);
                            TaskList.Remove(task.ID);
                        }
                        break;
                    #endregion

                    #region TERM_RECV_FILE_COMPLETE

                    // A return here leaves HandleData entirely. The CommandSubscriber call and the
                    // closing trace after the switch are skipped too.
                    case Messages.TERM_RECV_FILE_COMPLETE:
                        {
                            if (task == null)
                            {
                                DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_ParmaIsNull + Resources.Melrevio_ARM_ARMTaskNotFound,
                                    DebugLevel.FileOperationMessage);
                                return;
                            }
                            var fileTask = task.Term.fileManager.FindTaskByARMTask(task.ID);
                            // The finally block removes the ARMTask and raises OnEndOperation even
                            // if logging or FileStateComplete throws; the exception then reaches
                            // the outer catch.
                            try
                            {
                                if (fileTask != null)
                                {
                                    if (task.Terminal != null)
                                        Log.Info(Resources.Melrevio_ARM_StrFileCopyFromTerminal, task.Terminal.GetCaption(), fileTask.SourceFileName);
                                    // The file task completes with its temporary file name, the
                                    // file that the TERM_RECV_FILE_PART branch filled.
                                    task.Term.fileManager.FileStateComplete(fileTask.ID, fileTask.TmpFileName);
                                }
                            }
                            finally
                            {
                                TaskList.Remove(task.ID);
                                OnEndOperation(new FileOpEventArgs(packetModBus, 0d, string.Empty));
                            }
                            break;
                        }
                    #endregion

                    #region SERV_RECV_FILE_COMPLETE

                    // A server-side receive completes the file task only when the task has a
                    // Terminal. The ARMTask is removed and the end event raised either way.
                    case Messages.SERV_RECV_FILE_COMPLETE:
                        if (task == null)
                        {
                            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_ParmaIsNull + Resources.Melrevio_ARM_ARMTaskNotFound,
                                DebugLevel.FileOperationMessage);
                            return;
                        }
                        if (task.Terminal != null)
                        {
                            var fileTask = task.Terminal.fileManager.FindTaskByARMTask(task.ID);
                            if (fileTask != null)
                            {
                                // Archive-directory receives log only the destination file name;
                                // other receives log the full source name.
                                if (fileTask.FileOperation == FileOperationType.RecieveArchDirFromServ)
                                    Log.Info(Resources.Melrevio_ARM_StrFileCopyFromServer + Path.GetFileName(fileTask.DestFileName));
                                else
                                    Log.Info(Resources.Melrevio_ARM_StrFileCopyFromServer + fileTask.SourceFileName);
                                task.Terminal.fileManager.FileStateComplete(fileTask.ID, fileTask.TmpFileName);
                            }
                        }
                        TaskList.Remove(task.ID);
                        OnEndOperation(new FileOpEventArgs(packetModBus, 0d, string.Empty));
                        break;
                    #endregion

                    #region TERM_RECV_FILE_PART

                    // Part layout: int total size at 0, int position at 4, four bytes at 8 that
                    // are not read, a zero-terminated name at 12, then file bytes up to the end.
                    // For the name "x.bin", nameEnd is 17 and data starts at 18.
                    case Messages.TERM_RECV_FILE_PART:
                        {
                            if (task == null || task.Terminal == null)
                            {
                                DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_ParmaIsNull + Resources.Melrevio_ARM_ARMTaskNotFound,
                                    DebugLevel.FileOperationMessage);
                                return;
                            }
                            var fileSize = Utils.ByteArrayToInt(packetModBus.Data, 0);
                            var position = Utils.ByteArrayToInt(packetModBus.Data, 4);
                            var partFileName = EncodingHelper.GetStringFromZeroBasedByteArray(packetModBus.Data, 12);
                            var nameEnd = 12 + EncodingHelper.GetLengthByteArrayOfString(partFileName);
                            // The length of fileData equals Data.Count - dataStart, so the copy
                            // loop fills it exactly. A part with no file bytes gives an empty
                            // array and an empty write.
                            var fileData = new byte[packetModBus.Data.Count - nameEnd - 1];
                            var dataStart = nameEnd + 1;
                            for (var i = 0; i < packetModBus.Data.Count - dataStart; i++)
                                fileData[i] = packetModBus.Data[dataStart + i];
                            var fileTask = task.Terminal.fileManager.FindTaskByARMTask(task.ID);
                            var tmpFileName = fileTask.TmpFileName;
                            FileStream fileStream = null;
                            try
                            {
                                // The temporary file's directory is created on demand, so the
                                // first part can be written into a terminal folder that does not
                                // exist yet.
                                if (!Directory.Exists(Path.GetDirectoryName(tmpFileName)))
                                    Directory.CreateDirectory(Path.GetDirectoryName(tmpFileName));
                                // Position 0 starts a fresh temporary file, deleting any leftover.
                                // Every other part is appended at the file's end, so position only
                                // marks the first part and feeds the progress value.
                                if (position == 0)
                                {
                                    if (File.Exists(tmpFileName))
                                        File.Delete(tmpFileName);
                                    fileStream = new FileStream(tmpFileName, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None);
                                }
                                else
                                    fileStream = new FileStream(tmpFileName, FileMode.Append, FileAccess.Write, FileShare.None);
                                fileStream.Write(fileData, 0, fileData.Length);
                                // Progress is position / fileSize as a double, so 32768 of 131072
                                // bytes reports 0.25. Because the position is the part's starting
                                // offset, the last part reports less than 1.
                                OnEndOperation(new FileOpEventArgs(packetModBus, (double)position / fileSize, partFileName));
                            }
                            catch (Exception ex)
                            {
                                // Any I/O failure becomes an ARMException naming the temporary
                                // file, and the outer catch reports it.
                                throw new ARMException(Resources.Melrevio_ARM_CantAppendToFile + tmpFileName, ex);
                            }
                            finally
                            {
                                // The stream is closed whether the write succeeded or not, so the
                                // next part can open the file again.
                                if (fileStream != null)
                                {
                                    fileStream.Close();
                                    fileStream.Dispose();
                                }
                            }
                            break;
                        }
                    #endregion

                    #region TERM_RECV_FILE_INFO

                    // Unlike TERM_FILE_INFO, this layout puts the attributes first: name ending in
                    // zero, then ushort attributes, ushort DOS date, ushort DOS time. BitConverter
                    // reads them in the machine's byte order.
                    case Messages.TERM_RECV_FILE_INFO:
                        {
                            if (task == null)
                            {
                                DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_ParmaIsNull + Resources.Melrevio_ARM_ARMTaskNotFound,
                                    DebugLevel.FileOperationMessage);
                                return;
                            }
                            var fileName = EncodingHelper.GetStringFromZeroBasedByteArray(packetModBus.Data.ToArray(), 0);
                            var nameLength = EncodingHelper.GetLengthByteArrayOfString(fileName);
                            var attributes = BitConverter.ToUInt16(packetModBus.Data.ToArray(), nameLength + 1);
                            var dosDate = BitConverter.ToUInt16(packetModBus.Data.ToArray(), nameLength + 1 + 2);
                            var dosTime = BitConverter.ToUInt16(packetModBus.Data.ToArray(), nameLength + 1 + 4);
                            var fileTask = task.Terminal.fileManager.FindTaskByARMTask(task.ID);
                            var fileDate = DosDateTime.DosDateTimeToDateTime(dosTime, dosDate);
                            // The source file's attributes and date are stored on the file task's
                            // info object, where later steps can read them.
                            fileTask.SourceFileNameFileInfoObject.Attributes = attributes;
                            fileTask.SourceFileNameFileInfoObject.Date = fileDate;
                            var tmpFileName = fileTask.TmpFileName;
                            try
                            {
                                // If the temporary file does not exist yet, an empty one is
                                // created so that its last-write time can still be set to the
                                // terminal's date.
                                if (!File.Exists(tmpFileName))
                                {
                                    using (var createdFile = File.Create(tmpFileName))
                                    {
                                        createdFile.Close();
                                    }
                                }
                                // The temporary file carries the terminal's timestamp. A failure
                                // here becomes an ARMException, and OnEndOperation is not raised.
                                File.SetLastWriteTime(tmpFileName, fileDate);
                            }
                            catch (Exception ex)
                            {
                                throw new ARMException(Resources.Melrevio_ARM_CantChangeDateTime + tmpFileName, ex);
                            }
                            OnEndOperation(new FileOpEventArgs(packetModBus, 0d, string.Empty));
                            break;
                        }
                    #endregion

                    #region SERV_RECV_FILE_PART

                    // The server asks for the next part of a file being sent from here. The
                    // request holds int position, the source name and the destination name, each
                    // name ending in zero. _fnInfo describes the source file, and its Length
                    // decides whether data remains.
                    case Messages.SERV_RECV_FILE_PART:
                        {
                            if (task == null)
                                throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull +
                                                       Resources.Melrevio_ARM_ARMTaskNotFound +
                                                       " case Types.Messages.SERV_RECV_FILE_PART");
                            var filePosition = BitConverter.ToInt32(packetModBus.Data.ToArray(), 0);
                            var sourceName = EncodingHelper.GetStringFromZeroBasedByteArray(packetModBus.Data, 4);
                            var destName = EncodingHelper.GetStringFromZeroBasedByteArray(packetModBus.Data,
                                4 + EncodingHelper.GetLengthByteArrayOfString(sourceName) + 1);
                            var sendData = new List<byte>();
                            // The reply starts by echoing the position and both names, then the
                            // file bytes follow.
                            sendData.AddRange(Utils.ToByteArray(filePosition));
                            sendData.AddRange(EncodingHelper.GetByteArrayFromWinString(sourceName + "\0"));
                            sendData.AddRange(EncodingHelper.GetByteArrayFromWinString(destName + "\0"));
                            if (_fnInfo.Length > filePosition)
                            {
                                var fileStream = new FileStream(sourceName, FileMode.Open, FileAccess.Read, FileShare.Read);
                                try
                                {
                                    fileStream.Seek(filePosition, SeekOrigin.Begin);
                                    // At most 655360 bytes are sent per part. For a 1,000,000-byte
                                    // file at position 655360, the buffer is 344640 bytes, and the
                                    // next request at 1,000,000 takes the else branch.
                                    var buffer = new byte[Math.Min(fileStream.Length - filePosition, 655360L)];
                                    var readCount = fileStream.Read(buffer, 0, buffer.Length);
                                    for (var i = 0; i < readCount; i++)
                                        sendData.Add(buffer[i]);
                                    // The part goes out as a new ARMTask with SEND_FILE_PART,
                                    // keeping the SysTaskID and FormID of the request. The file
                                    // task's ParentTask then points at it, so the file task
                                    // follows the newest ARMTask of the transfer.
                                    var partTask = CreateTask(task.Term, (SysTasks)(ushort)task.SysTaskID, task.FormID,
                                        Commands.SEND_FILE_PART, sendData, 0,
                                        string.Format(Properties.Resources.Core_HandleData_SendingPieceOfFile, sourceName));
                                    var fileTask = task.Term.fileManager.FindTaskByARMTask(task.ID);
                                    fileTask.ParentTask = partTask;
                                    TaskList.Remove(task.ID);
                                    // Progress is the request position over the file length, for
                                    // example 655360 / 1,000,000 = 0.655.
                                    OnEndOperation(new FileOpEventArgs(packetModBus, (double)filePosition / _fnInfo.Length, sourceName));
                                }
                                catch (Exception ex)
                                {
                                    // Any failure to open, seek or read the source is wrapped in
                                    // an ARMException that names the file.
                                    throw new ARMException(Resources.Melrevio_ARM_CantOpenFileToRead + sourceName, ex);
                                }
                                finally
                                {
                                    fileStream.Close();
                                    fileStream.Dispose();
                                }
                            }
                            else
                            {
                                // Once the position has reached the file length, the data is
                                // complete. A SET_FILE_INFO task is sent instead, carrying
                                // attributes, DOS date, DOS time and both names.
                                sendData.Clear();
                                var attributes = _fnInfo.Attributes & (FileAttributes)0xFFFF;
                                // Attributes are cut to their low 16 bits, and zero becomes
                                // Archive, which is also written back to _fnInfo. ReadOnly|Archive
                                // gives 33.
                                var attributesValue = Convert.ToUInt16(_fnInfo.Attributes = attributes == 0 ? FileAttributes.Archive : attributes);
                                sendData.AddRange(Utils.ToByteArray(attributesValue));
                                sendData.AddRange(Utils.ToByteArray(DosDateTime.DosDateFromDateTime(_fnInfo.LastWriteTime)));
                                sendData.AddRange(Utils.ToByteArray(DosDateTime.DosTimeFromDateTime(_fnInfo.LastWriteTime)));
                                sendData.AddRange(EncodingHelper.GetByteArrayFromWinString(sourceName + "\0"));
                                sendData.AddRange(EncodingHelper.GetByteArrayFromWinString(destName + "\0"));
                                var infoTask = CreateTask(task.Term, (SysTasks)(ushort)task.SysTaskID, task.FormID,
                                    Commands.SET_FILE_INFO, sendData, 0,
                                    string.Format(Properties.Resources.Core_HandleData_SettingFileAttributes, sourceName));
                                var fileTask = task.Term.fileManager.FindTaskByARMTask(task.ID);
                                fileTask.ParentTask = infoTask;
                            }
                            break;
                        }
                    #endregion

                    #region SERVER_SET_FILE_INFO_COMPLETE

                    // After the server has applied the attributes, a SEND_FILE task with the same
                    // two names is issued, and the file task is re-parented to it. The current
                    // ARMTask is not removed here.
                    case Messages.SERVER_SET_FILE_INFO_COMPLETE:
                        {
                            if (task == null)
                                throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull +
                                                       Resources.Melrevio_ARM_ARMTaskNotFound +
                                                       " case Types.Messages.SERVER_SET_FILE_INFO_COMPLETE");
                            var sourceName = EncodingHelper.GetStringFromZeroBasedByteArray(packetModBus.Data, 0);
                            var destName = EncodingHelper.GetStringFromZeroBasedByteArray(packetModBus.Data,
                                EncodingHelper.GetLengthByteArrayOfString(sourceName) + 1);
                            var sendData = new List<byte>();
                            sendData.AddRange(EncodingHelper.GetByteArrayFromWinString(sourceName + "\0"));
                            sendData.AddRange(EncodingHelper.GetByteArrayFromWinString(destName + "\0"));
                            var sendTask = CreateTask(task.Term, (SysTasks)(ushort)task.SysTaskID, task.FormID,
                                Commands.SEND_FILE, sendData, 0,
                                string.Format(Properties.Resources.Core_HandleData_SendingFileTCP, sourceName, destName));
                            var fileTask = task.Term.fileManager.FindTaskByARMTask(task.ID);
                            fileTask.ParentTask = sendTask;
                            OnEndOperation(new FileOpEventArgs(packetModBus, 0d, string.Empty));
                            break;
                        }
                    #endregion

                    #region SERV_SEND_FILE

                    // Send finished: the ARMTask is dropped and the file task completes with the
                    // file name returned by the server.
                    case Messages.SERV_SEND_FILE:
                        {
                            if (task == null)
                                throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull +
                                                       Resources.Melrevio_ARM_ARMTaskNotFound +
                                                       " case Types.Messages.SERV_SEND_FILE");
                            TaskList.Remove(task.ID);
                            var fileName = EncodingHelper.GetStringFromZeroBasedByteArray(packetModBus.Data, 0);
                            var fileTask = task.Term.fileManager.FindTaskByARMTask(task.ID);
                            if (fileTask != null)
                            {
                                Log.Info(Resources.Melrevio_ARM_StrFileCopyToTerminal + fileTask.SourceFileName);
                                task.Term.fileManager.FileStateComplete(fileTask.ID, fileName);
                            }
                            OnEndOperation(new FileOpEventArgs(packetModBus, 0d, string.Empty));
                            break;
                        }
                    #endregion

                    #region SERV_FILES_IS_EQUAL

                    // The files are reported equal. The file task completes normally with the
                    // returned name, and the match is logged.
                    case Messages.SERV_FILES_IS_EQUAL:
                        {
                            if (task == null)
                                throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull +
                                                       Resources.Melrevio_ARM_ARMTaskNotFound +
                                                       " case Types.Messages.SERV_FILES_IS_EQUAL");
                            TaskList.Remove(task.ID);
                            var fileName = EncodingHelper.GetStringFromZeroBasedByteArray(packetModBus.Data, 0);
                            var fileTask = task.Term.fileManager.FindTaskByARMTask(task.ID);
                            task.Term.fileManager.FileStateComplete(fileTask.ID, fileName);
                            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_StrFilesIsEqual + fileName,
                                DebugLevel.FileOperationMessage);
                            OnEndOperation(new FileOpEventArgs(packetModBus, 0d, string.Empty));
                            break;
                        }
                    #endregion

                    #region SERV_FILE_SIZE_NOT_EQUAL

                    // CompleteCode is set to FileSizeDifferent before FileStateComplete, so
                    // whatever runs on completion already sees the size mismatch.
                    case Messages.SERV_FILE_SIZE_NOT_EQUAL:
                        {
                            if (task == null)
                                throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull +
                                                       Resources.Melrevio_ARM_ARMTaskNotFound +
                                                       " case Types.Messages.SERV_FILE_SIZE_NOT_EQUAL");
                            TaskList.Remove(task.ID);
                            var fileName = EncodingHelper.GetStringFromZeroBasedByteArray(packetModBus.Data, 0);
                            var fileTask = task.Term.fileManager.FindTaskByARMTask(task.ID);
                            fileTask.CompleteCode = FileCompleteCode.FileSizeDifferent;
                            task.Term.fileManager.FileStateComplete(fileTask.ID, fileName);
                            DebugManager.AppendDebugMessageWithLevel(
                                string.Format(Properties.Resources.Core_HandleData__Error_SizeNotMatch, fileName),
                                DebugLevel.FileOperationMessage);
                            OnEndOperation(new FileOpEventArgs(packetModBus, 0d, string.Empty));
                            break;
                        }
                    #endregion

                    #region TERM_SEND_FILE_BEGIN, TERM_SEND_FILE_PROGRESS

                    // Begin and progress notices only raise an end-operation event with progress
                    // 0; the task stays pending.
                    case Messages.TERM_SEND_FILE_BEGIN:
                    case Messages.TERM_SEND_FILE_PROGRESS:
                        OnEndOperation(new FileOpEventArgs(packetModBus, 0d, string.Empty));
                        break;
                    #endregion

                    #region TERM_COPY_FILE

                    // A successful copy or move completes the file task with the destination name,
                    // which is read after the zero-terminated source name.
                    case Messages.TERM_COPY_FILE:
                        {
                            if (task == null)
                                throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull +
                                                       Resources.Melrevio_ARM_ARMTaskNotFound +
                                                       " case Types.Messages.TERM_COPY_FILE");
                            TaskList.Remove(task.ID);
                            var sourceName = EncodingHelper.GetStringFromZeroBasedByteArray(packetModBus.Data, 0);
                            var destName = EncodingHelper.GetStringFromZeroBasedByteArray(packetModBus.Data,
                                EncodingHelper.GetLengthByteArrayOfString(sourceName) + 1);
                            var fileTask = task.Term.fileManager.FindTaskByARMTask(task.ID);
                            if (fileTask != null)
                            {
                                Log.Info(Resources.Melrevio_ARM_FileMovingSuccess + sourceName + "->" + destName);
                                task.Term.fileManager.FileStateComplete(fileTask.ID, destName);
                            }
                            OnEndOperation(new FileOpEventArgs(packetModBus, 0d, string.Empty));
                            break;
                        }
                    #endregion

                    #region MSG_PROGRESS

                    // Progress data is a zero-terminated name followed by a ushort value, which is
                    // passed on unscaled as the progress. For the name "a", the value is read at
                    // offset 2.
                    case Messages.MSG_PROGRESS:
                        if (task == null)
                        {
                            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_ParmaIsNull + Resources.Melrevio_ARM_ARMTaskNotFound +
                                                                     " case Types.Messages.MSG_PROGRESS", DebugLevel.FileOperationMessage);
                            // Without a task, the event is built from a fresh parse of the raw
                            // bytes relabelled TERM_FILE_ERROR_FILE_OPERATION6. Listeners
                            // therefore see that error code rather than MSG_PROGRESS.
                            var progressName = EncodingHelper.GetStringFromZeroBasedByteArray(packetModBus.Data, 0);
                            OnEndOperation(new FileOpEventArgs(
                                new GetModBusPacket(e.PacketData) { Message = Messages.TERM_FILE_ERROR_FILE_OPERATION6 },
                                Utils.ByteArrayToUShort(packetModBus.Data, EncodingHelper.GetLengthByteArrayOfString(progressName) + 1),
                                progressName));
                        }
                        else
                        {
                            var progressName = EncodingHelper.GetStringFromZeroBasedByteArray(packetModBus.Data, 0);
                            OnEndOperation(new FileOpEventArgs(packetModBus,
                                Utils.ByteArrayToUShort(packetModBus.Data, EncodingHelper.GetLengthByteArrayOfString(progressName) + 1),
                                progressName));
                        }
                        break;
                    #endregion

                    #region TERM_DIR_INFO

                    // With no task, a directory reply is reported the same way as an orphan
                    // progress packet, relabelled TERM_FILE_ERROR_FILE_OPERATION6.
                    case Messages.TERM_DIR_INFO:
                        if (task == null)
                        {
                            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_ParmaIsNull + Resources.Melrevio_ARM_ARMTaskNotFound +
                                                                     " case Types.Messages.TERM_DIR_INFO", DebugLevel.FileOperationMessage);
                            var progressName = EncodingHelper.GetStringFromZeroBasedByteArray(packetModBus.Data, 0);
                            OnEndOperation(new FileOpEventArgs(
                                new GetModBusPacket(e.PacketData) { Message = Messages.TERM_FILE_ERROR_FILE_OPERATION6 },
                                Utils.ByteArrayToUShort(packetModBus.Data, EncodingHelper.GetLengthByteArrayOfString(progressName) + 1),
                                progressName));
                        }
                        else
                        {
                            // With a task, it is removed first. Only a task whose SysTaskID is
                            // dirInfoTaskId then has its listing parsed.
                            TaskList.Remove(task.ID);
                            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_StrRemoveTaskWithID + task.ID,
                                DebugLevel.SystemMessage);
                            if (task.SysTaskID == dirInfoTaskId)
                            {
                                var fileTask = task.Term.fileManager.FindTaskByARMTask(task.ID);
                                if (fileTask != null)
                                {
                                    Log.Info(Properties.Resources.Core_HandleData_RecievedDirectoryInfo + fileTask.SourceFileName);
                                    var dirEntries = new List<string>();
                                    var position = 0;
                                    // Entries are zero-terminated strings in the terminal's
                                    // FileOperationEncoding, placed back to back. "A\0BC\0" yields
                                    // ["A", "BC"], and empty data gives an empty list.
                                    while (position < packetModBus.Data.Count)
                                    {
                                        strData = EncodingHelper.GetStringFromZeroBasedDosByteArray(packetModBus.Data, position, task.Term.FileOperationEncoding);
                                        position += EncodingHelper.GetLengthDosByteArrayOfString(strData, task.Term.FileOperationEncoding) + 1;
                                        dirEntries.Add(strData);
                                    }
                                    task.Term.fileManager.FileStateComplete(fileTask.ID, dirEntries);
                                }
                            }
                        }
                        break;
                    #endregion

                    #region TERM_DIR_INFO_ERROR

                    // A directory error fails the file task through GetFileInfoError when one
                    // exists. The ARMTask is removed in both cases.
                    case Messages.TERM_DIR_INFO_ERROR:
                        {
                            if (task == null)
                                throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull +
                                                       Resources.Melrevio_ARM_ARMTaskNotFound +
                                                       " case Types.Messages.TERM_DIR_INFO_ERROR");
                            var fileTask = task.Term.fileManager.FindTaskByARMTask(task.ID);
                            if (fileTask != null)
                            {
                                Log.Info(Properties.Resources.Core_HandleData_ErrorGetDirInfo, fileTask.SourceFileName);
                                task.Term.fileManager.GetFileInfoError(fileTask.ID);
                            }
                            TaskList.Remove(task.ID);
                            break;
                        }
                    #endregion

                    #region TERM_DELETE_FILE

                    // A delete completes the file task with the deleted name.
                    case Messages.TERM_DELETE_FILE:
                        {
                            if (task == null)
                                throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull +
                                                       Resources.Melrevio_ARM_ARMTaskNotFound +
                                                       " case Types.Messages.TERM_DELETE_FILE");
                            TaskList.Remove(task.ID);
                            var fileName = EncodingHelper.GetStringFromZeroBasedByteArray(packetModBus.Data, 0);
                            var fileTask = task.Term.fileManager.FindTaskByARMTask(task.ID);
                            task.Term.fileManager.FileStateComplete(fileTask.ID, fileName);
                            break;
                        }
                    #endregion

                    #region TERM_RENAME_FILE

                    // A rename completes the file task with no name (null).
                    case Messages.TERM_RENAME_FILE:
                        {
                            if (task == null)
                                throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull +
                                                       Resources.Melrevio_ARM_ARMTaskNotFound +
                                                       " case Types.Messages.TERM_RENAME_FILE");
                            TaskList.Remove(task.ID);
                            var fileTask = task.Term.fileManager.FindTaskByARMTask(task.ID);
                            task.Term.fileManager.FileStateComplete(fileTask.ID, null);
                            break;
                        }
                    #endregion

                    #region Messages.TERM_GET_DATA

                    // E3 replies (Term set) must fall in the memory range, and E1 replies (TermE1
                    // set) in the GIN range. Out-of-range ids are logged and the task is kept. A
                    // task with neither terminal reaches the else branch and is only removed when
                    // not periodic.
                    case Messages.TERM_GET_DATA:
                        if (task == null)
                        {
                            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_ParmaIsNull +
                                Resources.Melrevio_ARM_ARMTaskNotFound + " case Types.Messages.TERM_GET_DATA",
                                DebugLevel.MeasuresMessage);
                        }
                        else if ((task.Term != null && (task.SysTaskID < memTaskBase ||
                                                        task.SysTaskID > memTaskBase + TermMemReader.MaxMemReaderCount)) ||
                                 (task.TermE1 != null && (task.SysTaskID < ginTaskBase || task.SysTaskID > ginTaskLast)))
                        {
                            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_OutOfRange +
                                                             "task.SysTaskID = " + task.SysTaskID, DebugLevel.MeasuresMessage);
                        }
                        else
                        {
                            if (task.Term != null)
                                task.Term.MemoryReader.Handle(packetModBus.Data, task.SysTaskID - memTaskBase);
                            else if (task.TermE1 != null)
                                task.TermE1.GINDataReader.Handle(packetModBus.Data, task.SysTaskID - ginTaskBase);
                            // Periodic tasks stay in TaskList so that their next reply finds them
                            // again.
                            if (!task.IsPeriodic)
                                TaskList.Remove(task.ID);
                        }
                        break;
                    #endregion

                    #region Messages.TERM_GET_DATA_ERROR

                    // This mirrors TERM_GET_DATA but calls HandleError with the same slot computed
                    // from SysTaskID.
                    case Messages.TERM_GET_DATA_ERROR:
                        if (task == null)
                        {
                            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_ParmaIsNull + Resources.Melrevio_ARM_ARMTaskNotFound +
                                                             " case Types.Messages.TERM_GET_DATA_ERROR", DebugLevel.MeasuresMessage);
                        }
                        else if ((task.Term != null && (task.SysTaskID < memTaskBase ||
                                                        task.SysTaskID > memTaskBase + TermMemReader.MaxMemReaderCount)) ||
                                 (task.TermE1 != null && (task.SysTaskID < ginTaskBase || task.SysTaskID > ginTaskLast)))
                        {
                            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_OutOfRange + "task.SysTaskID = " + task.SysTaskID,
                                DebugLevel.MeasuresMessage);
                        }
                        else
                        {
                            if (task.Term != null)
                                task.Term.MemoryReader.HandleError(packetModBus.Data, task.SysTaskID - memTaskBase);
                            else if (task.TermE1 != null)
                                task.TermE1.GINDataReader.HandleError(packetModBus.Data, task.SysTaskID - ginTaskBase);
                            if (!task.IsPeriodic)
                                TaskList.Remove(task.ID);
                        }
                        break;
                    #endregion

                    #region Messages.TERM_GET_FUNINF_DATA

                    // The range test uses funInfTaskBase..funInfTaskLast whatever the terminal
                    // kind, but only an E1 terminal's FunInfDataReader receives the data.
                    case Messages.TERM_GET_FUNINF_DATA:
                        if (task == null)
                        {
                            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_ParmaIsNull + Resources.Melrevio_ARM_ARMTaskNotFound +
                                                             " case Types.Messages.TERM_GET_FUNINF_DATA", DebugLevel.MeasuresMessage);
                        }
                        else if (!(task.SysTaskID >= funInfTaskBase &&
                                   task.SysTaskID <= funInfTaskLast))
                        {
                            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_OutOfRange +
                                                             "task.SysTaskID = " + task.SysTaskID, DebugLevel.MeasuresMessage);
                        }
                        else
                        {
                            if (task.TermE1 != null)
                                task.TermE1.FunInfDataReader.Handle(packetModBus.Data, task.SysTaskID - funInfTaskBase);
                            if (!task.IsPeriodic)
                                TaskList.Remove(task.ID);
                        }
                        break;
                    #endregion

                    #region Messages.TERM_GET_FUNINF_DATA_ERROR

                    // This mirrors TERM_GET_FUNINF_DATA and calls HandleError with the same slot.
                    case Messages.TERM_GET_FUNINF_DATA_ERROR:
                        if (task == null)
                        {
                            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_ParmaIsNull + Resources.Melrevio_ARM_ARMTaskNotFound +
                                                             " case Types.Messages.TERM_GET_FUNINF_DATA_ERROR", DebugLevel.MeasuresMessage);
                        }
                        else if (!(task.SysTaskID >= funInfTaskBase &&
                                   task.SysTaskID <= funInfTaskLast))
                        {
                            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_OutOfRange +
                                                             "task.SysTaskID = " + task.SysTaskID, DebugLevel.MeasuresMessage);
                        }
                        else
                        {
                            if (task.TermE1 != null)
                                task.TermE1.FunInfDataReader.HandleError(packetModBus.Data, task.SysTaskID - funInfTaskBase);
                            if (!task.IsPeriodic)
                                TaskList.Remove(task.ID);
                        }
                        break;
                    #endregion

                    #region Messages.TERM_GET_IED_DATA

                    // IED replies have no range check. IedReader.Handle receives the task's FormID
                    // as its index.
                    case Messages.TERM_GET_IED_DATA:
                        if (task == null)
                        {
                            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_ParmaIsNull + Resources.Melrevio_ARM_ARMTaskNotFound +
                                                             " case Types.Messages.TERM_GET_IED_DATA", DebugLevel.MeasuresMessage);
                        }
                        else
                        {
                            if (task.TermE1 != null)
                                task.TermE1.IedReader.Handle(packetModBus.Data, task.FormID);
                            if (!task.IsPeriodic)
                                TaskList.Remove(task.ID);
                        }
                        break;
                    #endregion

                    #region Messages.TERM_GET_IED_DATA_ERROR

                    // On the error path IedReader.HandleError receives the raw SysTaskID, not a
                    // FormID or an offset.
                    case Messages.TERM_GET_IED_DATA_ERROR:
                        if (task == null)
                        {
                            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_ParmaIsNull + Resources.Melrevio_ARM_ARMTaskNotFound +
                                                                     " case Types.Messages.TERM_GET_IED_DATA_ERROR", DebugLevel.MeasuresMessage);
                        }
                        else
                        {
                            if (task.TermE1 != null)
                                task.TermE1.IedReader.HandleError(packetModBus.Data, task.SysTaskID);
                            if (!task.IsPeriodic)
                                TaskList.Remove(task.ID);
                        }
                        break;
                    #endregion

                    #region Messages.TERM_GET_DATA_ADC

                    // ADC replies must belong to a task whose SysTaskID is in the memory range.
                    // The data then goes to that terminal's MemoryReader slot.
                    case Messages.TERM_GET_DATA_ADC:
                        if (task == null)
                            throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull +
                                                   Resources.Melrevio_ARM_ARMTaskNotFound +
                                                   " case Types.Messages.TERM_GET_DATA_ADC");
                        if (!(task.SysTaskID >= memTaskBase &&
                              task.SysTaskID <= memTaskBase + TermMemReader.MaxMemReaderCount))
                        {
                            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_OutOfRange +
                                                             "task.SysTaskID = " + task.SysTaskID, DebugLevel.MeasuresMessage);
                        }
                        else
                        {
                            task.Term.MemoryReader.Handle(packetModBus.Data, task.SysTaskID - memTaskBase);
                            if (!task.IsPeriodic)
                                TaskList.Remove(task.ID);
                        }
                        break;
                    #endregion

                    #region Messages.TERM_GET_DATA_ADC_ERROR

                    // An ADC error only drops a non-periodic task and logs the message; no reader
                    // is told of the failure.
                    case Messages.TERM_GET_DATA_ADC_ERROR:
                        if (task == null)
                            throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull +
                                                   Resources.Melrevio_ARM_ARMTaskNotFound +
                                                   " case Types.Messages.TERM_GET_DATA_ADC");
                        else
                        {
                            if (!task.IsPeriodic) TaskList.Remove(task.ID);
                            DebugManager.AppendDebugMessageWithLevel(
                                Resources.Melrevio_ARM_StrExitMsgHandle + packetModBus.Message,
                                DebugLevel.SystemMessage);
                        }
                        break;

                    #endregion

                    #region Messages.TERM_INCORRECT_STRUCTURE

                    // A report of an incorrect structure is only logged.
                    case Messages.TERM_INCORRECT_STRUCTURE:
                        DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_StrIncorrectData,
                            DebugLevel.SystemMessage);
                        break;
                    #endregion

                    #region SERV_CLIENT_TASK_STOPPED

                    // When the server stops a client task, the task and every task listed in its
                    // DependedRemoveTasks are removed. The count is logged first, then each id.
                    case Messages.SERV_CLIENT_TASK_STOPPED:
                        DebugManager.AppendDebugMessageWithLevel("Types.Messages.SERV_CLIENT_TASK_STOPPED: " +
                            Resources.Melrevio_ARM_StrClientTaskStopped, DebugLevel.SystemMessage);
                        if (task != null)
                        {
                            TaskList.Remove(task.ID);
                            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_StrDependedsRemoving +
                                                             task.DependedRemoveTasks.Count, DebugLevel.SystemMessage);
                            foreach (var t in task.DependedRemoveTasks)
                            {
                                DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_StrDependedRemoved +
                                                                 t.ID, DebugLevel.SystemMessage);
                                TaskList.Remove(t.ID);
                            }
                        }
                        break;
                    #endregion

                    #region TERM_LOCAL_DISKS

                    // A local-disks reply only ends its task; its data is not read here.
                    case Messages.TERM_LOCAL_DISKS:
                        if (task == null)
                            throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull +
                                                   Resources.Melrevio_ARM_ARMTaskNotFound +
                                                   " case Types.Messages.TERM_LOCAL_DISKS");
                        TaskList.Remove(task.ID);
                        break;
                    #endregion

                    #region TERM_SET_DATA

                    // The task is removed before the writer runs. The success line is logged even
                    // when the id is out of range and no writer was called.
                    case Messages.TERM_SET_DATA:
                        if (task == null)
                        {
                            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_ParmaIsNull +
                                Resources.Melrevio_ARM_ARMTaskNotFound +
                                " case Types.Messages.TERM_SET_DATA", DebugLevel.SystemMessage);
                        }
                        else
                        {
                            TaskList.Remove(task.ID);

                            if (!(task.SysTaskID >= memWriteTaskBase &&
                                  task.SysTaskID <= memWriteTaskBase + TermMemReader.MaxMemReaderCount))
                                DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_OutOfRange +
                                                                 "task.SysTaskID = " + task.SysTaskID, DebugLevel.MeasuresMessage);
                            else
                                task.Term.MemoryWriter.Handle(packetModBus.Data, task.SysTaskID - memWriteTaskBase);
                            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_CmdSetDataSuccess, DebugLevel.SystemMessage);
                        }
                        break;
                    #endregion

                    #region TERM_SET_DATA_ERROR    

                    // Unlike the success path, the writer's HandleError runs before the task is
                    // removed.
                    case Messages.TERM_SET_DATA_ERROR:
                        if (task == null)
                        {
                            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_ParmaIsNull +
                                Resources.Melrevio_ARM_ARMTaskNotFound +
                                " case Types.Messages.TERM_SET_DATA_ERROR", DebugLevel.SystemMessage);
                        }
                        else
                        {
                            if (!(task.SysTaskID >= memWriteTaskBase &&
                                task.SysTaskID <= memWriteTaskBase + TermMemReader.MaxMemReaderCount))
                                DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_OutOfRange +
                                                                 "task.SysTaskID = " + task.SysTaskID, DebugLevel.MeasuresMessage);
                            else
                                task.Term.MemoryWriter.HandleError(packetModBus.Data, task.SysTaskID - memWriteTaskBase);
                            TaskList.Remove(task.ID);
                            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_CmdSetDataError, DebugLevel.SystemMessage);
                        }
                        break;
                    #endregion

                    #region SERV_REG_SEND

                    case Messages.SERV_REG_SEND:
                        if (task == null)
                            throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull +
                                                   Resources.Melrevio_ARM_ARMTaskNotFound +
                                                   " case Types.Messages.SERV_REG_SEND");
                        if (task.Term != null)
                        {
                            TaskList.Remove(task.ID);
                            Log.Info(Resources.Melrevio_ARM_StrRegReadedVersion + "3.0.0.0");
                        }
                        break;
                    #endregion

                    #region SERV_REG_SEND_ERROR

                    // A registrator send error always removes the task, then logs it with the
                    // fixed version string and in the registrator debug level.
                    case Messages.SERV_REG_SEND_ERROR:
                        if (task == null)
                            throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull +
                                                   Resources.Melrevio_ARM_ARMTaskNotFound +
                                                   " case Types.Messages.SERV_REG_SEND_ERROR");
                        TaskList.Remove(task.ID);
                        Log.Error(Resources.Melrevio_ARM_StrErrorRegReadingVersion + "3.0.0.0");
                        DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_RegErrorRead, DebugLevel.RegistratorMessage);
                        break;
                    #endregion

                    #region SERV_REG_3_0_0_1_SEND_BEGIN

                    case Messages.SERV_REG_3_0_0_1_SEND_BEGIN:
                        if (task == null)
                            throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull +
                                                   Resources.Melrevio_ARM_ARMTaskNotFound +
                                                   " case Types.Messages.SERV_REG_3_0_0_1_SEND_BEGIN");
                        break;
                    #endregion

                    #region SERV_REG_3_0_0_1_SEND_PROGRESS

                    case Messages.SERV_REG_3_0_0_1_SEND_PROGRESS:
                        if (task == null)
                            throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull +
                                                   Resources.Melrevio_ARM_ARMTaskNotFound +
                                                   " case Types.Messages.SERV_REG_3_0_0_1_SEND_PROGRESS");
                        break;
                    #endregion

                    #region SERV_REG_3_0_0_1_SEND_END

                    case Messages.SERV_REG_3_0_0_1_SEND_END:
                        if (task == null)
                            throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull +
                                                   Resources.Melrevio_ARM_ARMTaskNotFound +
                                                   " case Types.Messages.SERV_REG_3_0_0_1_SEND_END");
                        TaskList.Remove(task.ID);
                        OnEndOperation(new FileOpEventArgs(packetModBus, 0d, string.Empty));
                        Log.Info(Resources.Melrevio_ARM_StrRegReadedVersion + "3.0.0.1");
                        break;
                    #endregion

                    #region SERV_REG_3_0_0_1_SEND_ERROR

                    // On error, a Registrator_3_0_0_1 also has InProcess cleared, so it is no
                    // longer shown as running.
                    case Messages.SERV_REG_3_0_0_1_SEND_ERROR:
                        {
                            if (task == null)
                                throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull +
                                                       Resources.Melrevio_ARM_ARMTaskNotFound +
                                                       " case Types.Messages.SERV_REG_3_0_0_1_SEND_ERROR");
                            TaskList.Remove(task.ID);
                            Log.Error(Resources.Melrevio_ARM_StrErrorRegReadingVersion + "3.0.0.1");
                            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_RegErrorRead, DebugLevel.RegistratorMessage);
                            var registrator = task.Term.Registrator as Registrator_3_0_0_1;
                            if (registrator != null)
                                registrator.InProcess = false;
                            break;
                        }
                    #endregion

                    #region TERM_FILE_ERROR_XXX

                    // Every server or terminal file error shares one path. The file task is marked
                    // Error with FileOpError and then completed with the name from the packet.
                    case Messages.SERV_SEND_FILE_ERROR:
                    case Messages.SERV_RECV_FILE_ERROR:
                    case Messages.SERV_FILE_OPEN_ERROR:
                    case Messages.SERV_FILES_COMPARE_ERROR:
                    case Messages.TERM_FILE_ERROR_FILE_OPERATION:
                    case Messages.TERM_FILE_ERROR_FILE_OPERATION1:
                    case Messages.TERM_FILE_ERROR_FILE_OPERATION2:
                    case Messages.TERM_FILE_ERROR_FILE_OPERATION3:
                    case Messages.TERM_FILE_ERROR_FILE_OPERATION4:
                    case Messages.TERM_FILE_ERROR_FILE_OPERATION5:
                    case Messages.TERM_FILE_ERROR_FILE_OPERATION6:
                    case Messages.TERM_FILE_ERROR_FILE_OPERATION7:
                    case Messages.TERM_FILE_ERROR_FILE_OPERATION8:
                    case Messages.TERM_FILE_ERROR_FILE_OPERATION9:
                        {
                            if (task == null)
                                throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull +
                                                       Resources.Melrevio_ARM_ARMTaskNotFound +
                                                       " case Types.Messages.TERM_FILE_ERROR_XXX");
                            var fileName = EncodingHelper.GetStringFromZeroBasedByteArray(packetModBus.Data, 0);
                            var fileTask = task.Terminal.fileManager.FindTaskByARMTask(task.ID);
                            if (fileTask != null)
                            {
                                var errorMessage = string.Format(Properties.Resources.Core_HandleData_UncknownFileOperationError,
                                    fileTask.FileOperation, fileName);
                                DebugManager.AppendDebugMessageWithLevel(errorMessage, DebugLevel.FileOperationMessage);
                                var terminalE3 = task.Terminal as Terminal;
                                // The user sees the message only for an E3 Terminal, and only when
                                // the file name contains neither GateLogFile nor Line1LogFile.
                                // Failures on those log files, and on other terminal kinds, go
                                // only to the debug log.
                                if (terminalE3 != null &&
                                    fileName.IndexOf(terminalE3.GateLogFile) == -1 &&
                                    fileName.IndexOf(terminalE3.Line1LogFile) == -1)
                                    OnMessage(new MessageEventArgs(MessageType.Info, errorMessage, null));
                                fileTask.State = FileState.Error;
                                fileTask.ErrorCode = FileErrorCode.FileOpError;
                                task.Terminal.fileManager.FileStateComplete(fileTask.ID, fileName);
                                // Any matched file error also sets the static StopAdcCalculating
                                // flag, so ADC channel calculations stop for all terminals.
                                ADCChannelProps.StopAdcCalculating = true;
                            }
                            // The end event carries the file name even when no file task matched.
                            OnEndOperation(new FileOpEventArgs(packetModBus, 0d, fileName));
                            break;
                        }
                    #endregion

                    #region SERV_REG_GET_DIR

                    // A directory request applies only to a task whose terminal has a
                    // Registrator_3_0_0_1. An empty path is ignored.
                    case Messages.SERV_REG_GET_DIR:
                        if (task != null && task.Term.Registrator is Registrator_3_0_0_1)
                        {

                            var dirpath = EncodingHelper.GetStringFromZeroBasedByteArray(packetModBus.Data, 0);
                            if (!string.IsNullOrEmpty(dirpath))
                            {
                                // The server path is queued as a receive into the terminal's
                                // FullTerminalDir under the same file name, using regDirTaskId and
                                // no ARMTask.
                                task.Term.fileManager.AddTask(regDirTaskId, 0,
                                    FileOperationType.RecieveFromServ, dirpath,
                                    Path.Combine(
                                    task.Term.FullTerminalDir, Path.GetFileName(dirpath)),
                                    task.Term.Registrator as Registrator_3_0_0_1, DIR.DIR_ABSOLUTE, (ARMTask)null);
                            }
                        }
                        break;
                    #endregion

                    // The oscillogram list is a BinaryFormatter stream read through
                    // DisturbanceInfoBinder. It is deserialised even without a task, but only an
                    // E1 task's OscillogramManager uses it.
                    case Messages.TERM_SEND_OSCILLOGRAMS_INFO:
                        using (var oscillogramInfosStream = new MemoryStream(packetModBus.Data.ToArray(), false))
                        {
                            try
                            {
                                var binaryFormatter = new BinaryFormatter { Binder = new DisturbanceInfoBinder() };
                                var disturbanceInfoses = (IEnumerable<DisturbanceInfo>)binaryFormatter.Deserialize(oscillogramInfosStream);
                                if (task != null && task.TermE1 != null)
                                {
                                    task.TermE1.OscillogramManager.UpdateOscillogramInfoListBy(disturbanceInfoses);
                                }
                            }
                            catch (SerializationException ex)
                            {
                                Log.Info(ex);
                            }
                            catch (InvalidCastException ex)
                            {
                                Log.Info(ex);
                            }
                        }
                        break;


                    // Byte 0 is the disturbance id and the rest is the oscillogram content. Both
                    // go to the E1 terminal's OscillogramManager.
                    case Messages.TERM_SEND_OSCILLOGRAM:
                        if (task != null && task.TermE1 != null)
                        {
                            var disturbanceId = packetModBus.Data[0];
                            var oscillogramData = packetModBus.Data.Skip(1).ToArray();
                            task.TermE1.OscillogramManager.NotifyOscillogramDelivered(disturbanceId, oscillogramData);
                        }
                        break;

                    // A load error is reported to the user and logged with the terminal id. The
                    // task stays in TaskList.
                    case Messages.TERM_SEND_OSCILLOGRAM_ERROR:
                        if (task != null && task.TermE1 != null)
                        {
                            OnMessage(new MessageEventArgs(MessageType.Error, String.Empty, new Exception("Error loading oscillogram from server.")));
                            DebugManager.AppendDebugMessageWithLevel(
                                string.Format("Oscillogram loading error. TerminalId: {0}.",
                                    task.Terminal.TerminalInfo.TERM_ID_), DebugLevel.SystemMessage);
                        }
                        break;

                    #region SERV_WRITE_SETTINGS_ERROR

                    // The settings-write error removes the task and logs the terminal id, both to
                    // the log file and in the config debug level.
                    case Messages.TERM_WRITE_SETTINGS_ERROR:
                        if (task == null)
                        {
                            throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull +
                                                   Resources.Melrevio_ARM_ARMTaskNotFound +
                                                   " case Types.Messages.SERV_WRITE_SETTINGS_ERROR");
                        }

                        TaskList.Remove(task.ID);
                        Log.Info(Properties.Resources.Core_HandleData_WriteSettingsError, task.Terminal.TerminalInfo.TERM_ID_);
                        DebugManager.AppendDebugMessageWithLevel(
                            string.Format(Properties.Resources.Core_HandleData_WriteSettingsError,
                                task.Terminal.TerminalInfo.TERM_ID_), DebugLevel.ConfigMessage);
                        break;

                    #endregion

                    #region SERV_WRITE_SETTINGS

                    // A successful write removes the task and tells the E1 terminal through
                    // SettingsWrited, then logs the terminal id.
                    case Messages.TERM_WRITE_SETTINGS:
                        if (task == null)
                        {
                            throw new ARMException(Resources.Melrevio_ARM_ParmaIsNull +
                                                   Resources.Melrevio_ARM_ARMTaskNotFound +
                                                   " case Types.Messages.SERV_WRITE_SETTINGS");
                        }

                        TaskList.Remove(task.ID);
                        task.TermE1.SettingsWrited();
                        Log.Info(Properties.Resources.Core_HandleData_WriteSettingsSuccess, task.Terminal.TerminalInfo.TERM_ID_);
                        DebugManager.AppendDebugMessageWithLevel(
                            string.Format(Properties.Resources.Core_HandleData_WriteSettingsSuccess,
                                task.Terminal.TerminalInfo.TERM_ID_), DebugLevel.SystemMessage);
                        break;

                    #endregion

                    #region SERV_ALARM_NOTIFY

                    // Filter notifications go to TermFilter, with no task, and do nothing when no
                    // filter is set.
                    case Messages.SERV_FILTER_NOTIFY:
                        if (TermFilter != null)
                            TermFilter.HandleResponse((TCPConnection)sndr, null, packetModBus);
                        break;
                    #endregion

                    #region SERV_NOT_ENOUGH_SPACE

                    // Without a task or terminal the packet is dropped early, which also skips the
                    // post-switch steps. Otherwise the user gets a copy-error message naming the
                    // file and the system drive.
                    case Messages.SERV_NOT_ENOUGH_SPACE:
                        {
                            if (task?.Terminal == null) return;
                            var systemDrive = new DriveInfo(Environment.GetFolderPath(Environment.SpecialFolder.System));
                            var fileName = Path.GetFileName(EncodingHelper.GetStringFromZeroBasedByteArray(packetModBus.Data, 0));
                            // 1073741824 bytes is 1 GiB. With at least that much free on the
                            // system drive the plain text is used, and below it the "less than 1
                            // GB" variant.
                            var spaceMessage = systemDrive.TotalFreeSpace >= 1073741824L
                                ? Resources.NotEnoughSpace
                                : Resources.NotEnoughSpaceSizeLess1Gb;
                            OnMessage(new MessageEventArgs(MessageType.Error,
                                string.Format(Resources.FileCopyError, fileName) + " " + string.Format(spaceMessage, systemDrive.Name), null));
                            var fileTask = task.Terminal.fileManager.FindTaskByARMTask(task.ID);
                            if (fileTask != null)
                            {
                                fileTask.State = FileState.Error;
                                fileTask.ErrorCode = FileErrorCode.FileOpError;
                                task.Terminal.fileManager.FileStateComplete(fileTask.ID, fileName);
                                var terminalE3 = task.Terminal as Terminal;
                                // For an E3 terminal with a settings writer, the write is also
                                // marked as finished with an error, and the status form is closed.
                                if (terminalE3 != null && terminalE3.SettingsWriterObject != null)
                                {
                                    terminalE3.SettingsWriterObject.InProcess = false;
                                    terminalE3.SettingsWriterObject.WriteErrorFlag = true;
                                    task.Terminal.StatusFormManager.CloseForm();
                                }
                            }
                            TaskList.Remove(task.ID);
                            OnEndOperation(new FileOpEventArgs(packetModBus, 0d, string.Empty));
                            break;
                        }
                    #endregion

                    #region SERV_FILE_SIZE_TOO_LARGE

                    // A file over the server's limit fails its file task and shows a message built
                    // from the Size50Mb text.
                    case Messages.SERV_FILE_SIZE_TOO_LARGE:
                        {
                            if (task == null) return;
                            var fileName = Path.GetFileName(EncodingHelper.GetStringFromZeroBasedByteArray(packetModBus.Data, 0));
                            OnMessage(new MessageEventArgs(MessageType.Error,
                                string.Format(Resources.FileCopyError, fileName) + " " +
                                string.Format(Resources.FileSizeLargerAllowed, Resources.Size50Mb), null));
                            var fileTask = task.Terminal.fileManager.FindTaskByARMTask(task.ID);
                            if (fileTask != null)
                            {
                                fileTask.State = FileState.Error;
                                fileTask.ErrorCode = FileErrorCode.FileOpError;
                                task.Terminal.fileManager.FileStateComplete(fileTask.ID, fileName);
                            }
                            TaskList.Remove(task.ID);
                            OnEndOperation(new FileOpEventArgs(packetModBus, 0d, string.Empty));
                            break;
                        }
                    #endregion

                    #region SERV_ACCESS_DENIED

                    // The access-denied message shows the file name and the directory the server
                    // could not write to. The file task completes with the bare file name.
                    case Messages.SERV_ACCESS_DENIED:
                        {
                            if (task == null) return;
                            var filePath = EncodingHelper.GetStringFromZeroBasedByteArray(packetModBus.Data, 0);
                            OnMessage(new MessageEventArgs(MessageType.Error,
                                string.Format(Resources.FileCopyError, Path.GetFileName(filePath)) + " " +
                                string.Format(Resources.AccessDenied, Path.GetDirectoryName(filePath)), null));
                            var fileTask = task.Terminal.fileManager.FindTaskByARMTask(task.ID);
                            if (fileTask != null)
                            {
                                fileTask.State = FileState.Error;
                                fileTask.ErrorCode = FileErrorCode.FileOpError;
                                task.Terminal.fileManager.FileStateComplete(fileTask.ID, Path.GetFileName(filePath));
                            }
                            TaskList.Remove(task.ID);
                            OnEndOperation(new FileOpEventArgs(packetModBus, 0d, string.Empty));
                            break;
                        }
                    #endregion

                    #region default

                    // Any message without its own branch goes to SysSubscriber, without a task.
                    default:
                        if (SysSubscriber != null)
                            SysSubscriber.HandleResponse((TCPConnection)sndr, null, packetModBus);
                        break;
                        #endregion

                }

                // Every packet that gets this far, handled or not, also reaches the task's
                // CommandSubscriber. This uses the local task, so it works even if the branch
                // already removed it from TaskList.
                if (task?.CommandSubscriber != null)
                    task.CommandSubscriber.HandleResponse((TCPConnection)sndr, task, packetModBus);
                if (packetModBus.Message != Messages.MSG_KEEP_ALIVE && packetModBus.Message != Messages.MSG_PROGRESS)
                {
                    // The "<-" line closes the trace opened at entry, and it is written only when
                    // no branch threw or returned.
                    DebugManager.AppendDebugMessageWithLevel(string.Format("({0}:{1} - Terminal {2})<-{3}", tcpC.RemoteIPAddress, tcpC.TCPPort, terminalNumber, packetModBus.Message), DebugLevel.SystemMessage);
                }
            }
            catch (Exception exception)
            {
                // Exceptions are logged and reported as errors but never rethrown, so a bad packet
                // does not stop the ones that follow.
                DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_ProgrammError, exception, DebugLevel.SystemMessage);
                OnMessage(new MessageEventArgs(MessageType.Error, String.Empty, exception));
            }
        }

        /// <summary>
        /// Допускает при десериализации списка осциллограмм только типы сборки протокола
        /// и базовые типы mscorlib.
        /// </summary>
        private sealed class DisturbanceInfoBinder : SerializationBinder
        {
            /// <summary>
            /// Resolves the type without throwing (the false argument) and checks its innermost
            /// element type. A name that cannot be resolved, or a disallowed type, raises
            /// SerializationException, which the oscillogram branch logs. For "DisturbanceInfo[]"
            /// the check runs on DisturbanceInfo.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                var type = Type.GetType(typeName + ", " + assemblyName, false);
                var elementType = type;
                while (elementType != null && elementType.HasElementType)
                    elementType = elementType.GetElementType();
                if (elementType == null || !IsAllowed(elementType))
                    throw new SerializationException("Type is not allowed: " + typeName);
                return type;
            }

            /// <summary>
            /// Arrays are unwrapped, and every generic argument must itself pass, even for types
            /// from the protocol assembly. Other types must come from the core library, must not be
            /// delegates or DelegateSerializationHolder, and must lie in System or
            /// System.Collections.Generic. List&lt;DisturbanceInfo&gt; passes, while anything in
            /// System.IO is rejected.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                while (type.HasElementType)
                    type = type.GetElementType();
                if (type.IsGenericType && !type.GetGenericArguments().All(IsAllowed))
                    return false;
                if (type.Assembly == typeof(DisturbanceInfo).Assembly)
                    return true;
                if (type.Assembly != typeof(object).Assembly || typeof(Delegate).IsAssignableFrom(type) ||
                    type.Name == "DelegateSerializationHolder")
                    return false;
                return type.Namespace == "System" || type.Namespace == "System.Collections.Generic";
            }
        }
    }
}
