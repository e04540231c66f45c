/*
 * Routes client task commands for a line whose device is reached over Modbus, either answering
 * them in place or queuing them with the file, memory, registrator and oscillogram managers. The
 * constructor checks the protocol type, opens FTP when the line's TCP settings ask for it, builds
 * the four managers around this instance and then starts a background worker on the base class's
 * cancellation token. HandleCommand runs the base handling first, then the per-command switch,
 * then lets any manager that now holds the task run its DoWork, so queued work begins in the same
 * call. RemoveTask asks each manager to stop a task, and Dispose cancels the worker.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Melrevio.Gate.RegManager;
using NLog;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.Gate.DeviceConnection;
using Melrevio.Gate.DeviceConnection.PhysicalPort.Ethernet;
using Melrevio.Gate.DeviceProtocols;
using Melrevio.Gate.Exceptions;
using Melrevio.Gate.FileManager;
using Melrevio.Gate.Ftp;
using Melrevio.Gate.MemoryManager;
using Melrevio.Gate.OscManager;
using Melrevio.Gate.Properties;
using Melrevio.UUtils;

namespace Melrevio.Gate.TaskManager
{
    /// <summary>
    /// Event payload pairing a task with a protocol message; the field initialiser to None is
    /// always overwritten by the constructor, so it only matters for code that assigns the fields
    /// directly.
    /// </summary>
    internal class TaskExecuteEventArgs : EventArgs
    {
        public BaseTask Task;
        public ProtocolMsg Message = ProtocolMsg.None;

        public TaskExecuteEventArgs(BaseTask task, ProtocolMsg message)
        {
            Task = task;
            Message = message;
        }
    }

    /// <summary>
    /// Screne менеджер для привязки сервера Screne через Modbus-устройство
    /// </summary>
    internal class ModbusGateTaskManager : GateTaskManager
    {
        private bool _enableFtp = false;
        /// <summary>
        /// True only after InitializeFtp built an FTP manager and its Connect returned true;
        /// UninitializeFtp sets it back to false.
        /// </summary>
        public bool EnableFtp
        {
            get { return _enableFtp; }
        }

        /// <summary>Менеджер запросов файлов</summary>
        private readonly GateFileManager _gateFileMngr;
        /// <summary>
        /// Менеджер запросов памяти
        /// </summary>
        private readonly GateMemManager _gateMemMngr;
        /// <summary>
        /// Менеджер осциллограмм
        /// </summary>
        private readonly GateOscillManager _gateOscillMngr;

        private readonly RegistratorManager _gateRegMngr;
        /// <summary>
        /// Протокол устройства
        /// </summary>
        private ModbusDeviceProtocol _protocol;
        /// <summary>
        /// Ftp менеджер
        /// </summary>
        private FtpGateFileManager _ftpGateFileManager;
        /// <summary>
        /// Ftp менеджер
        /// </summary>
        public FtpGateFileManager FtpFileManager
        {
            get { return _ftpGateFileManager; }
        }

        public sealed override IDeviceProtocol Protocol
        {
            get { return _protocol; }
            // The setter is the only way _protocol is assigned, so HandleCommand can call
            // ExecuteUserFunction on it without further checks; a null value also fails the type
            // test and throws.
            set
            {
                if (!(value is ModbusDeviceProtocol))
                    throw new GateException(Resources.ModbusGateTaskManager_Protocol_WrongType);
                _protocol = value as ModbusDeviceProtocol;
            }
        }

        public ModbusGateTaskManager(DeviceConnectionObj owner, IDeviceProtocol protocol) :
            base(owner)
        {
            // Assigned through the property so a protocol of the wrong type stops construction
            // before any manager or worker exists.
            Protocol = protocol;
            // Initializing Ftp connection
            InitializeFtp();

            // Each manager receives this instance, and they are created before the worker below,
            // so every manager field is already assigned when the worker begins.
            _gateFileMngr = new GateFileManager(this);
            Owner.AppendToLog(LogLevel.Debug, Resources.ModbusGateTaskManager_ModbusGateTaskManager_GateFileManager_Created);
            _gateMemMngr = new GateMemManager(this);
            Owner.AppendToLog(LogLevel.Debug, Resources.ModbusGateTaskManager_ModbusGateTaskManager_GateMemManager_Created);
            _gateRegMngr = new RegistratorManager(this);
            Owner.AppendToLog(LogLevel.Debug, Resources.ModbusGateTaskManager_ModbusGateTaskManager_RegistratorManager_Created);
            _gateOscillMngr = new GateOscillManager(this);
            Owner.AppendToLog(LogLevel.Debug, Resources.ModbusGateTaskManager_ModbusGateTaskManager_GateOscillManager_Created);

            // The worker runs the base class's DoWork loop on the workTaskTs token; Dispose
            // cancels that same token to end it.
            var task = new System.Threading.Tasks.Task(() => DoWork(workTaskTs.Token), workTaskTs.Token);
            task.Start();
        }

        /// <summary>
        /// Инициализация FTP-соединения
        /// </summary>
        public void InitializeFtp()
        {
            // All three conditions are needed: TCP port settings, FTP enabled in them, and the
            // line itself enabled; if any fails, the current FTP manager and EnableFtp are left as
            // they were.
            if (Owner.LineOptions.PortSettings is TCPSettings && (Owner.LineOptions.PortSettings as TCPSettings).FtpEnable && Owner.LineOptions.Enabled)
            {
                _ftpGateFileManager = new FtpGateFileManager((Owner.LineOptions.PortSettings as TCPSettings).Host, (Owner.LineOptions.PortSettings as TCPSettings).FtpUserName, (Owner.LineOptions.PortSettings as TCPSettings).FtpPassword, (Owner.LineOptions.PortSettings as TCPSettings).FtpTimeout, Owner.Log);
                // EnableFtp takes the Connect result, so a failed connection leaves the manager
                // object in place but FTP disabled.
                _enableFtp = _ftpGateFileManager.Connect();
            }
        }

        /// <summary>
        /// Отключение FTP-соединения
        /// </summary>
        public void UninitializeFtp()
        {
            // The flag is cleared before disposal, so EnableFtp reads false even while Dispose is
            // still running.
            _enableFtp = false;
            if (_ftpGateFileManager != null)
                _ftpGateFileManager.Dispose();
        }

        public override void RemoveTask(BaseTask task)
        {
            // Removing a task that is not in the list is a no-op, which also keeps the removal log
            // and the stop calls from running twice for one task.
            if (!TaskList.Contains(task))
                return;
            TaskList.Remove(task);
            Owner.AppendToLog(LogLevel.Debug,
                string.Format(Resources.ModbusGateTaskManager_RemovedTask, task.Address,
                    task.Command, task.GetClientTaskIDs()));
            // All five managers, the mail manager included, get TryStopTask whether or not they
            // ever held this task.
            _gateFileMngr.TryStopTask(task);
            _gateMemMngr.TryStopTask(task);
            _gateRegMngr.TryStopTask(task);
            _gateOscillMngr.TryStopTask(task);
            _oscMailManager.TryStopTask(task);
        }

        /// <summary>
        /// Обработка команды
        /// </summary>
        /// <param name="task">Саомо задание</param>
        /// <param name="output">Данные для клиента</param>
        protected override void HandleCommand(BaseTask task, out byte[] output)
        {
            // Base handling runs first and fills output; the switch below only changes the task's
            // fields and manager queues, never output.
            base.HandleCommand(task, out output);
            switch (task.Command)
            {
                case Commands.CLIENT_SEND_FILE_PART:
                    _gateFileMngr.AddTask(task, GateFileCommand.ClientSendFilePart);
                    break;
                // SET_FILE_INFO shares the handler of SERVER_SET_FILE_INFO_UNIX and is queued with
                // the same ServerSetFileInfoUnix command.
                case Commands.SET_FILE_INFO: // the ARM's attributes, DOS date and time, then the names
                case Commands.SERVER_SET_FILE_INFO_UNIX:
                    _gateFileMngr.AddTask(task, GateFileCommand.ServerSetFileInfoUnix);
                    break;
                case Commands.SERVER_SET_FILE_INFO:
                    _gateFileMngr.AddTask(task, GateFileCommand.ServerSetFileInfo);
                    break;
                case Commands.STOP_COMMANDS:
                    ExecuteStopCommands(task);
                    break;
                case Commands.STOP_ONE_COMMAND:
                    ExecuteStopOneCommand(task);
                    break;
                case Commands.GET_TERM_LIST:
                    // Answered inline: for each terminal the result holds its id, its name bytes
                    // from EncodingHelper, the port type and BUF_, laid end to end with no count
                    // or separators, so the reader must know each field's size.
                    task.ReturnMessage = Messages.TermListParams;
                    task.TaskResult.Clear();
                    foreach (var terminal in Owner.TerminalList)
                    {
                        task.TaskResult.AddRange(BitConverter.GetBytes(terminal.TerminalInfo.TERM_ID_));
                        task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(terminal.TerminalInfo.CZG_NAME_));
                        task.TaskResult.AddRange(BitConverter.GetBytes(terminal.TerminalInfo.PORT_TYPE));
                        task.TaskResult.AddRange(BitConverter.GetBytes(terminal.TerminalInfo.BUF_));
                    }
                    task.State = TaskState.Stopped;
                    break;
                case Commands.GET_LOGICAL_DISKS:
                    _gateFileMngr.AddTask(task, GateFileCommand.GetLogicDisks);
                    break;
                case Commands.GET_DIR_INFO:
                    _gateFileMngr.AddTask(task, GateFileCommand.GetDirInfo);
                    break;
                case Commands.GET_FILE_INFO:
                    _gateFileMngr.AddTask(task, GateFileCommand.GetFileInfo);
                    break;
                case Commands.OPEN_FILE:
                    // Commands that only set Messages.Error here are turned into ErrorStop by the
                    // check after the switch.
                    task.ReturnMessage = Messages.Error;
                    break;
                case Commands.RENAME_FILE:
                    _gateFileMngr.AddTask(task, GateFileCommand.RenameFile);
                    break;
                case Commands.COPY_FILE:
                    _gateFileMngr.AddTask(task, GateFileCommand.CopyFile);
                    break;
                case Commands.DELETE_FILE:
                    _gateFileMngr.AddTask(task, GateFileCommand.DeleteFile);
                    break;
                case Commands.DELETE_DIR:
                    _gateFileMngr.AddTask(task, GateFileCommand.DeleteDir);
                    break;
                case Commands.CREATE_DIR:
                    _gateFileMngr.AddTask(task, GateFileCommand.CreateDir);
                    break;
                case Commands.SET_DATA:
                    _gateMemMngr.AddTask(task, GateMemCommand.SetData);
                    break;
                case Commands.GET_DATA:
                    _gateMemMngr.AddTask(task, GateMemCommand.GetData);
                    break;
                // SEND_FILE is queued as SendFileTcpIP, while SEND_FILE_TCP_IP further down is
                // queued as SendFile.
                case Commands.SEND_FILE: // the ARM's file, its parts already in the Gate's tmp folder
                    _gateFileMngr.AddTask(task, GateFileCommand.SendFileTcpIP);
                    break;
                case Commands.RECV_FILE:
                    _gateFileMngr.AddTask(task, GateFileCommand.RecvFile);
                    break;
                case Commands.LED_RESET:
                    try
                    {
                        // Fixed seven-byte payload sent unchanged on every reset; only the device
                        // address varies.
                        var buf = new byte[7];
                        buf[0] = 0x00;
                        buf[1] = 0x0A;
                        buf[2] = 0x00;
                        buf[3] = 0x01;
                        buf[4] = 0x02;
                        buf[5] = 0x00;
                        buf[6] = 0x01;
                        // task.Address is cast to byte, so only its low eight bits select the
                        // device, for example address 300 becomes 44.
                        _protocol.ExecuteUserFunction((byte)task.Address, 0x10, 0, buf);
                        task.ReturnMessage = Messages.DoneSuccessfully;
                    }
                    catch (ModbusException e)
                    {
                        // Only ModbusException is caught and reported as DoneWithError; any other
                        // exception leaves HandleCommand without stopping the task.
                        Owner.AppendToLog(LogLevel.Error, Resources.ModbusGateTaskManager_HandleCommand_SyncError, e);
                        task.ReturnMessage = Messages.DoneWithError;
                    }
                    // Taken after both paths, so the last protocol message is kept even when the
                    // write failed.
                    _lastCmdMsg = _protocol.Message;
                    task.State = TaskState.Stopped;
                    break;
                case Commands.SYNCHRONIZING:
                    try
                    {
                        var dt = DateTime.Now;
                        // Busy-waits in 1 ms sleeps until the clock's millisecond part falls
                        // inside a 50 ms window starting at ModbusSyncMillisecond; with a setting
                        // of 100 it sends only when the millisecond is between 100 and 150, and dt
                        // then holds the moment that is encoded.
                        while (dt.Millisecond < Owner.Owner.GateSettings.CommonSettingsObj.ModbusSyncMillisecond.Value || dt.Millisecond > Owner.Owner.GateSettings.CommonSettingsObj.ModbusSyncMillisecond.Value + 50)
                        {
                            Thread.Sleep(1);
                            dt = DateTime.Now;
                        }
                        var buf = new byte[13];
                        if (Owner.LineOptions.SyncTime.Value == SyncFunction.ASU)
                        {
                            buf[0] = 0x00;
                            buf[1] = 0x04;
                            buf[2] = 0x00;
                            buf[3] = 0x04;
                            buf[4] = 0x08;
                            // Each field is packed as two BCD digits, tens in the high nibble;
                            // minute 37 gives (3 << 4) | 7 = 0x37, and the year counts from 2000,
                            // so 2024 packs 24 as 0x24.
                            buf[5] = (byte)((dt.Minute / 10 << 4) | (dt.Minute % 10));
                            buf[6] = (byte)((dt.Second / 10 << 4) | (dt.Second % 10));
                            buf[7] = (byte)((dt.Day / 10 << 4) | (dt.Day % 10));
                            buf[8] = (byte)((dt.Hour / 10 << 4) | (dt.Hour % 10));
                            buf[9] = (byte)((((dt.Year - 2000) / 10) << 4) | ((dt.Year - 2000) % 10));
                            buf[10] = (byte)((dt.Month / 10 << 4) | (dt.Month % 10));
                            // The millisecond goes high byte first: 300 ms is 0x012C, so buf[11] =
                            // 0x01 and buf[12] = 0x2C.
                            buf[11] = BitConverter.GetBytes((ushort)dt.Millisecond)[1];
                            buf[12] = BitConverter.GetBytes((ushort)dt.Millisecond)[0];
                        }
                        else
                        {
                            // Day count from Common.DateToCountDay, shifted by a fixed base; the
                            // seconds since the base are then scaled by 1200.
                            var dc = Common.Common.DateToCountDay(dt.Day, dt.Month, dt.Year) - 2451545u;
                            // Total seconds is days times 86400 plus hour, minute and second, all
                            // in unsigned arithmetic; one day and one second past the base give
                            // (86400 + 1) * 1200 = 103681200.
                            var time = ((dc * 24u * 60u * 60u) + (ulong)(dt.Hour * 60 * 60) + (ulong)(dt.Minute * 60) + (ulong)dt.Second) * 1200ul;
                            var bufB = BitConverter.GetBytes(time);
                            buf[0] = 0x00;
                            buf[1] = 0x00;
                            buf[2] = 0x00;
                            buf[3] = 0x04;
                            buf[4] = 0x08;
                            // Swaps the bytes inside each 16-bit word while keeping word order:
                            // with BitConverter's little-endian layout, 0x12345 gives bufB = 45 23
                            // 01 00 00 00 00 00 and buf[5..12] = 23 45 00 01 00 00 00 00.
                            buf[5] = bufB[1];
                            buf[6] = bufB[0];
                            buf[7] = bufB[3];
                            buf[8] = bufB[2];
                            buf[9] = bufB[5];
                            buf[10] = bufB[4];
                            buf[11] = bufB[7];
                            buf[12] = bufB[6];
                        }
                        _protocol.ExecuteUserFunction((byte)task.Address, 0x10, 0, buf);
                    }
                    catch (ModbusException e)
                    {
                        // A failed sync is only logged; the task still ends as Stopped, and the
                        // return message is not set here.
                        Owner.AppendToLog(LogLevel.Error, Resources.ModbusGateTaskManager_HandleCommand_SyncError, e);
                    }
                    _lastCmdMsg = _protocol.Message;
                    task.State = TaskState.Stopped;
                    break;
                case Commands.IsPresent:
                    try
                    {
                        // Request with no payload; a null reply leaves the previous TaskResult in
                        // place while the task still stops normally.
                        var bytes = _protocol.ExecuteUserFunction((byte)task.Address, 0x11, 0, null);
                        _lastCmdMsg = _protocol.Message;
                        if (bytes != null)
                        {
                            task.TaskResult.Clear();
                            task.TaskResult.AddRange(bytes);
                        }
                        task.State = TaskState.Stopped;
                    }
                    catch (Exception ex)
                    {
                        // Every exception is caught here, not only ModbusException.
                        Owner.AppendToLog(LogLevel.Error, string.Format(Resources.ModbusGateTaskManager_HandleCommand_TerminalAskingError, task.Address), ex);
                        // A periodic poll stays queued and is tried again in its next period.
                        if (!task.IsPeriodic)
                        {
                            task.ReturnMessage = Messages.DoneWithError;
                            task.State = TaskState.ErrorStop;
                        }
                    }
                    break;
                case Commands.DOWNLOAD_OSCILL:
                // Both commands go to the oscillogram manager without a sub-command; the manager's
                // DoWork below takes no task argument.
                case Commands.ReadOscill: // the line's automatic oscillogram load (RunOscillsLoad)
                    _gateOscillMngr.AddTask(task);
                    break;
                case Commands.GetSRec:
                    task.ReturnMessage = Messages.Error;
                    break;
                case Commands.SetSRec:
                    task.ReturnMessage = Messages.Error;
                    break;
                case Commands.GetSettings:
                    task.ReturnMessage = Messages.Error;
                    break;
                case Commands.GetRealTime:
                    task.ReturnMessage = Messages.Error;
                    break;
                case Commands.SetRealTime:
                    task.ReturnMessage = Messages.Error;
                    break;
                case Commands.CMD_GET_REG:
                    _gateRegMngr.AddTask(task, GateRegCommand.CmdGetReg);
                    break;
                case Commands.CMD_GET_REG_3_0_0_1:
                    _gateRegMngr.AddTask(task, GateRegCommand.CmdGetReg3001);
                    break;
                case Commands.CMD_GET_REG_QUICK:
                    // The QUICK variants are queued with the same manager commands as their plain
                    // forms.
                    _gateRegMngr.AddTask(task, GateRegCommand.CmdGetReg);
                    break;
                case Commands.CMD_GET_REG_3_0_0_1_QUICK:
                    _gateRegMngr.AddTask(task, GateRegCommand.CmdGetReg3001);
                    break;
                case Commands.CMD_GET_REG_FILE:
                    _gateRegMngr.AddTask(task, GateRegCommand.CmdGetReg3001File);
                    break;
                case Commands.RECV_FILE_TCP_IP:
                    _gateFileMngr.AddTask(task, GateFileCommand.RecvFileTcpIP);
                    break;
                case Commands.CLIENT_COPY_FILE_TCP_IP:
                    // No action: the task's state and message are left as the base handling set
                    // them.
                    break;
                case Commands.SEND_FILE_TCP_IP:
                    _gateFileMngr.AddTask(task, GateFileCommand.SendFile);
                    break;
                case Commands.CHANGE_FILE_TIME:
                    _gateFileMngr.AddTask(task, GateFileCommand.ChangeFileTime);
                    break;
                case Commands.UnsubscribeTask:
                    task.ReturnMessage = Messages.Error;
                    break;
                case Commands.STOP_ONE_COMMAND_BY_CLIENT:
                    task.State = TaskState.Work;
                    // Two parameter layouts: four bytes hold only a client task id, while eight or
                    // more hold a command in bytes 0-1 and the id in bytes 4-7, with bytes 2-3
                    // unread; lengths 5 to 7 fall to the error branch.
                    if (task.TaskParams.Length == 4)
                    {
                        var clientTaskId = BitConverter.ToInt32(task.TaskParams, 0);
                        // ForAll runs UnSubscribe on the tasks in parallel, this request task
                        // included, for the first subscriber's connection; with no subscribers the
                        // four-byte form unsubscribes nothing but still reports success.
                        TaskList.AsParallel().ForAll(x =>
                        {
                            if (task.Subscribers.Count > 0)
                                x.UnSubscribe(clientTaskId, task.Subscribers.First().ClientConnection);
                        });
                    }
                    else if (task.TaskParams.Length >= 8)
                    {
                        // Params {0x05,0x00,0,0,0x0A,0,0,0} give command 5 and client task id 10.
                        var command = (Commands)BitConverter.ToUInt16(task.TaskParams, 0);
                        var clientTaskId = BitConverter.ToInt32(task.TaskParams, 4);
                        TaskList.AsParallel().ForAll(x => x.UnSubscribe(clientTaskId, command, task.Subscribers.First().ClientConnection));
                    }
                    else
                    {
                        // break here skips the success message set after the if chain.
                        task.ReturnMessage = Messages.ErrTaskParams;
                        task.State = TaskState.ErrorStop;
                        break;
                    }
                    task.ReturnMessage = Messages.UnSubscribedSuccessfully;
                    task.State = TaskState.Stopped;
                    break;
                case Commands.RECV_FILE_TCP_IP_FROM_SERVER:
                    _gateFileMngr.AddTask(task, GateFileCommand.RecvFileTcpIPFromServer);
                    break;
                case Commands.RECV_ARCH_DIR_TCP_IP_FROM_SERVER:
                    _gateFileMngr.AddTask(task, GateFileCommand.RecvArchDirTcpIPFromServer);
                    break;
                case Commands.GET_TERM_LIST_NEW:
                    task.ReturnMessage = Messages.NetworkQueries;
                    task.TaskResult.Clear();
                    // The leading zero byte is the only difference in layout from
                    // GET_TERMINAL_INFO; after it come an Int32 terminal count and, per terminal,
                    // an 8-byte length, since MemoryStream.Length is long, followed by that many
                    // BinaryFormatter bytes.
                    task.TaskResult.Add(0);
                    task.TaskResult.AddRange(BitConverter.GetBytes(Owner.TerminalList.Count));
                    foreach (var terminal in Owner.TerminalList)
                    {
                        var binaryFormatter = new BinaryFormatter();
                        using (var memStream = new MemoryStream())
                        {
                            // A fresh formatter and stream per terminal give each record its own
                            // length prefix, so a reader can split the records apart.
                            binaryFormatter.Serialize(memStream, terminal.TerminalInfo);
                            task.TaskResult.AddRange(BitConverter.GetBytes(memStream.Length));
                            task.TaskResult.AddRange(memStream.ToArray());
                            memStream.Close();
                        }
                    }
                    task.State = TaskState.Stopped;
                    break;
                case Commands.SET_DATA_LADDR:
                    _gateMemMngr.AddTask(task, GateMemCommand.SetDataLong);
                    break;
                case Commands.GET_DATA_LADDR:
                    _gateMemMngr.AddTask(task, GateMemCommand.GetDataLong);
                    break;
                case Commands.GET_TERMINAL_INFO:
                    task.ReturnMessage = Messages.ParamEthernetArr;
                    task.TaskResult.Clear();
                    // Same records as GET_TERM_LIST_NEW but without the leading byte and with
                    // ParamEthernetArr as the return message.
                    task.TaskResult.AddRange(BitConverter.GetBytes(Owner.TerminalList.Count));
                    foreach (var terminal in Owner.TerminalList)
                    {
                        var binaryFormatter = new BinaryFormatter();
                        using (var memStream = new MemoryStream())
                        {
                            binaryFormatter.Serialize(memStream, terminal.TerminalInfo);
                            task.TaskResult.AddRange(BitConverter.GetBytes(memStream.Length));
                            task.TaskResult.AddRange(memStream.ToArray());
                            memStream.Close();
                        }
                    }
                    task.State = TaskState.Stopped;
                    break;
                case Commands.GET_TASKS:
                    ExecuteGetTasks(task);
                    break;
                case Commands.GET_COMMAND_TASKS:
                    ExecuteGetCommandTasks(task);
                    break;
                case Commands.NetCheckResult:
                case Commands.NetCheckError:
                case Commands.NetCheckEnd:
                    break;
                case Commands.THROW_EXCEPTION:
                    // Throws on purpose, so the error check and manager dispatch below never run
                    // for this command.
                    throw new InvalidOperationException("THROW_EXCEPTION");
            }

            // Inline refusals above only set Messages.Error; this step turns them into ErrorStop
            // in one place.
            if (task.ReturnMessage == Messages.Error)
            {
                task.State = TaskState.ErrorStop;
            }

            // A manager holds the task only if AddTask above queued it, so exactly the manager
            // that received the task runs right away rather than waiting for the worker.
            if (_gateFileMngr.Exists(task))
                _gateFileMngr.DoWork(task);
            if (_gateMemMngr.Exists(task))
                _gateMemMngr.DoWork(task);
            if (_gateRegMngr.Exists(task))
                _gateRegMngr.DoWork(task);
            if (_gateOscillMngr.Exists(task))
                _gateOscillMngr.DoWork();
            if (OscMailManager.Exists(task))
                OscMailManager.DoWork();
        }

        public override void Dispose()
        {
            // Cancelling the token ends the worker started in the constructor; the file manager is
            // then disposed, and the other managers and FTP are not touched here.
            _disposed = true;
            workTaskTs.Cancel();
            if (_gateFileMngr != null)
                _gateFileMngr.Dispose();
        }

        private void ExecuteStopCommands(BaseTask task)
        {
            task.State = TaskState.Work;
            // Collects the connections of the clients that sent this request; they are
            // unsubscribed from every other task, whatever its command.
            var clients = task.Subscribers.Select(item => item.ClientConnection).ToList();
            // The ToList copies freeze both the connections and the task list, so the loop is
            // unaffected if TaskList changes while it runs.
            foreach (var subscribeTask in TaskList.Where(item => item != task).ToList())
            {
                foreach (var owner in clients)
                {
                    subscribeTask.UnSubscribe(owner);
                }
            }
            task.ReturnMessage = Messages.DoneSuccessfullyTask;
            task.State = TaskState.Stopped;
        }

        private void ExecuteStopOneCommand(BaseTask task)
        {
            task.State = TaskState.Work;
            // At least two bytes are needed for the command code read below; shorter params end
            // the task with ErrTaskParams.
            if (task.TaskParams.Length < 2)
            {
                task.ReturnMessage = Messages.ErrTaskParams;
                task.State = TaskState.ErrorStop;
                return;
            }
            var clients = task.Subscribers.Select(item => item.ClientConnection).ToArray();
            // Read little-endian from the first two bytes: {0x05,0x00} selects command 5, and only
            // other tasks with that command lose these clients.
            var commandBeingStopped = (Commands)BitConverter.ToUInt16(task.TaskParams, 0);
            var tasks = TaskList.Where(item => item != task && item.Command == commandBeingStopped).ToArray();
            foreach (var subscribeTask in tasks)
            {
                foreach (var client in clients)
                {
                    subscribeTask.UnSubscribe(client);
                }
            }
            task.ReturnMessage = Messages.DoneSuccessfullyTask;
            task.State = TaskState.Stopped;
        }
        private void ExecuteGetCommandTasks(BaseTask task)
        {
            // The command is read from the first two bytes, so shorter params are refused.
            if (task.TaskParams.Length < 2)
            {
                task.ReturnMessage = Messages.ErrTaskParams;
                task.State = TaskState.ErrorStop;
                return;
            }
            var command = (Commands)BitConverter.ToUInt16(task.TaskParams, 0);
            // Only the first subscriber's connection is matched, so the reply lists the task ids
            // that client holds on tasks with the given command.
            var client = task.Subscribers.First().ClientConnection;
            var tasksId = TaskList.Where(item => item != task)
                .Where(item => item.Command == command)
                .SelectMany(item => item.Subscribers)
                .Where(s => s.ClientConnection == client)
                .Select(s => s.ClientTaskId)
                .ToArray();
            // Appends without clearing TaskResult: the ushort command code, an Int32 count, then
            // each client task id through BitConverter.
            task.TaskResult.AddRange(BitConverter.GetBytes((ushort)command));
            task.TaskResult.AddRange(BitConverter.GetBytes(tasksId.Length));
            task.TaskResult.AddRange(tasksId.SelectMany(BitConverter.GetBytes));
            task.ReturnMessage = Messages.CommandTasksList;
            task.State = TaskState.Stopped;
        }

        private void ExecuteGetTasks(BaseTask task)
        {
            // Like ExecuteGetCommandTasks but over every other task, with no command filter and no
            // command code in front of the count.
            var client = task.Subscribers.First().ClientConnection;
            // A client subscribed to one task under several ids appears once per subscription,
            // since no duplicates are removed.
            var tasksId = TaskList.Where(item => item != task).SelectMany(item => item.Subscribers).Where(s => s.ClientConnection == client).Select(s => s.ClientTaskId).ToArray();
            task.TaskResult.AddRange(BitConverter.GetBytes(tasksId.Length));
            task.TaskResult.AddRange(tasksId.SelectMany(BitConverter.GetBytes));
            task.ReturnMessage = Messages.TaskList;
            task.State = TaskState.Stopped;
        }
    }
}
