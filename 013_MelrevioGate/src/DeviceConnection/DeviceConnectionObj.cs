/*
 * Runs one configured line of the gate. It builds the physical port from the line settings, then
 * picks a device protocol on that port and a task manager that matches it. It turns finished tasks
 * into terminal lists and client events. The LineOptions setter creates the port, and
 * UpdateDeviceProtocol then wraps that port, so the port must exist first. Port events drive the
 * lifecycle: OpenSuccess starts the TCP listener and queues polling tasks, while a close drops
 * every terminal, clears the tasks and closes the listener. Task handlers and the connection test
 * all read and change the shared Terminals list, the lost-terminal list and the test counters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.DcfParser;
using Melrevio.Gate.ClientConnection;
using Melrevio.Gate.DeviceConnection.PhysicalPort;
using Melrevio.Gate.DeviceConnection.PhysicalPort.COM;
using Melrevio.Gate.DeviceConnection.PhysicalPort.Ethernet;
using Melrevio.Gate.DeviceConnection.PhysicalPort.USB;
using Melrevio.Gate.DeviceProtocols;
using Melrevio.Gate.DeviceProtocols.IEC61850;
using Melrevio.Gate.DeviceProtocols.IEC103;
using Melrevio.Gate.DeviceProtocols.Modbus.RTU;
using Melrevio.Gate.Exceptions;
using Melrevio.Gate.Properties;
using Melrevio.Gate.TaskManager;
using NLog;
using NLog.Fluent;

namespace Melrevio.Gate.DeviceConnection
{
    /// <summary>
    /// Dispose closes the port and the listener and disposes the task manager. Event subscriptions
    /// made by this object are left in place.
    /// </summary>
    internal class DeviceConnectionObj : IDisposable
    {
        /// <summary>
        /// Terminals currently present on the line, looked up by TerminalInfo.TERM_ID_. The
        /// IsPresent and ReadTerminalData handlers check for an existing entry before adding one.
        /// LostTerminal is the only method here that removes entries.
        /// </summary>
        private readonly List<GateTerminal> Terminals = new List<GateTerminal>();
        /// <summary>
        /// This class only appends to it, once each time repeated IsPresent timeouts lose a known
        /// terminal. A terminal that is found again and later lost again is appended a second time.
        /// </summary>
        private readonly List<GateTerminal> m_LostTerminals = new List<GateTerminal>();

        /// <summary>
        /// Replaced by UpdateDeviceProtocol and null until the first call. The constructor switches
        /// it to Work once it exists. UpdateLineSetting pauses it while it edits the task list.
        /// </summary>
        private IGateTaskManager GateTaskManager;
        /// <summary>
        /// Built on DevicePort by UpdateDeviceProtocol. The statistic properties below and
        /// ResetStatistic read straight from it, so they need UpdateDeviceProtocol to have run.
        /// </summary>
        private IDeviceProtocol _deviceProtocol;
        /// <summary>
        /// Assigned only by CreateDevicePort. The protocol, the listener start and the test timeout
        /// all go through this reference.
        /// </summary>
        public IPort DevicePort;
        /// <summary>
        /// Created by RunListener and set back to null by CloseListener. RunListener returns early
        /// while it is non-null, so at most one listener exists per line.
        /// </summary>
        private ListenService Listener;
        public Gate Owner;
        private LineSettings m_LineOptions;
        private Logger m_Log;
        private Logger _loggerPort;

        public Logger PortLogger { get { return _loggerPort; } }
        public List<GateTerminal> TerminalList { get { return Terminals; } }
        public List<GateTerminal> LostTerminals { get { return m_LostTerminals; } }
        /// <summary>
        /// The setter compares references, so assigning the same settings object again does not
        /// rebuild the port even if values inside it changed; UpdateLineSetting covers that case.
        /// Null is stored without building a port.
        /// </summary>
        public LineSettings LineOptions
        {
            get { return m_LineOptions; }
            set
            {
                if (m_LineOptions == value) return;
                m_LineOptions = value;
                if (m_LineOptions == null) return;

                CreateDevicePort();
            }
        }
        public int ListenerTCPPort { get { return Owner.GateSettings.CommonSettingsObj.TCPPort.Value + LineOptions.ID.Value - 1; } }
        /// <summary>
        /// For example, ID 3 gives "Line3". The constructor lowercases it to name this line's
        /// logger.
        /// </summary>
        public string LineIdString { get { return "Line" + m_LineOptions.ID.Value; } }
        public bool HasTerminals { get { return Terminals.Count > 0; } }
        
        /// <summary>
        /// Picks the port class from the port type. For USB the USB subtype decides, and the
        /// MicroChip subtype uses the COMPort class with USB settings. For TCP the protocol type
        /// decides. The new port is then handed to an existing protocol, its events are subscribed,
        /// and its repeat count and timeout are copied from the line.
        /// </summary>
        public void CreateDevicePort()
        {
            switch (m_LineOptions.PrtType.Value)
            {
                case PortType.COM:
                    DevicePort = new COMPort((COMPortSettings)m_LineOptions.PortSettings, this);
                    break;
                case PortType.USB:
                    switch (((USBSettings)m_LineOptions.PortSettings).Type.Value)
                    {
                        case USBPortType.FTDI:
                            DevicePort = new USBPort((USBSettings)m_LineOptions.PortSettings, this);
                            break;
                        case USBPortType.MicroChip:
                            DevicePort = new COMPort((USBSettings)m_LineOptions.PortSettings, this);
                            break;
                    }

                    break;
                case PortType.TCP:
                    // Under TCP only Iec103, ModbusTCP and ModbusRtuByTCP have a port class here;
                    // other protocol types create nothing in this branch.
                    switch (m_LineOptions.ProtocolType.Value)
                    {
                        case DevProtocolType.Iec103:
                            DevicePort = new TCPPort(m_LineOptions.PortSettings, this);
                            break;
                        case DevProtocolType.ModbusTCP:
                            DevicePort = new ModbusTCPPort(m_LineOptions.PortSettings, this);
                            break;
                        case DevProtocolType.ModbusRtuByTCP:
                            DevicePort = new ModbusCOMbyTCPPort(m_LineOptions.PortSettings, this);
                            break;
                    } 
                    break;
                case PortType.BE2704:
                    DevicePort = new BE2704Port(m_LineOptions.PortSettings, this);
                    break;
            }
            // Points an existing protocol at the new port. During construction the protocol does
            // not exist yet, and UpdateDeviceProtocol passes DevicePort to it directly.
            if(_deviceProtocol != null)
                 _deviceProtocol.PortObj = DevicePort;
            // Stops here if no port exists, so the subscription and setters below never run on
            // null.
            if (DevicePort == null) return;
            // Routes open, error and close notifications into DevicePort_PortHandleEvent, which
            // starts and stops the listener and task queues.
            DevicePort.PortHandleEvent += DevicePort_PortHandleEvent;
            DevicePort.Repeat = m_LineOptions.RepeatsCount;
            DevicePort.TimeOut = m_LineOptions.Timeout;
        }

        public event EventHandler DeviceConnectedHandler = null;
        public event EventHandler DeviceDisconnectedHandler = null;
        public event TerminalChangeEventHandler TerminalChangeHandler = null;
        public event EventHandler<GateTaskCompleteEventArgs> GateTaskCompleteHandler = null;
        public event ConnectionTestTerminalsEventHandler ConnectionTestProcessHandler = null;
        public Logger Log { get { return m_Log; } set { m_Log = value; } }

        /// <summary>
        /// The traffic statistics below all forward to the current protocol. Replacing the protocol
        /// in UpdateDeviceProtocol therefore starts the figures from the new object.
        /// </summary>
        public ulong AllBytesReadCount { get { return _deviceProtocol.AllBytesReadCount; } }
        public ulong AllBytesWrittenCount { get { return _deviceProtocol.AllBytesWrittenCount; } }
        public ulong AllPacketsReceivedCount { get { return _deviceProtocol.AllPacketsReceivedCount; } }
        public ulong AllPacketsSentCount { get { return _deviceProtocol.AllPacketsSentCount; } }
        public ulong AllPacketsWithCRCErrorCount { get { return _deviceProtocol.AllPacketsWithCRCErrorCount; } }
        public ulong AllPacketsWithTimeoutErrorCount { get { return _deviceProtocol.AllPacketsWithTimeoutErrorCount; } }
        public TimeSpan AllPacketsReceivingTime { get { return _deviceProtocol.AllPacketsReceivingTime; } }
        public void ResetStatistic() { _deviceProtocol.ResetStatistic(); }

        /// <summary>
        /// The sent and received counters of the connection test. ConnectionTestTerminals resets
        /// them and the test handler advances them; they are reported in
        /// ConnectionTestTerminalsEventArgs.
        /// </summary>
        public ulong TestPacketsSentCount { get; set; }
        public ulong TestPacketsReceivedCount { get; set; }
        /// <summary>
        /// Counts consecutive timeouts of the test terminal; any answer sets it back to zero.
        /// </summary>
        public int testRequestErrorCount = 0;
        /// <summary>
        /// False while a connection test runs. TestEndHandler sets it to true, after which further
        /// test events end at once and LostTerminal no longer reports the test.
        /// </summary>
        public bool TestBreakFlag = false;
        /// <summary>
        /// The terminal under test, the requests still to send, and the pause between requests.
        /// </summary>
        private int testTerminalId = 0;
        private int connectionTestCount = 0;
        private int connectionTestTimePause = 0;
        /// <summary>
        /// The port timeout saved when a test starts, restored by TestEndHandler.
        /// </summary>
        private int timeOutBeforeTest = 0;
        
        /// <summary>
        /// Owner is assigned first. LineOptions must come before the logger, because LineIdString
        /// reads m_LineOptions. It must also come before UpdateDeviceProtocol, which builds the
        /// protocol on the DevicePort that the setter created. The task manager is set to Work only
        /// after it exists.
        /// </summary>
        public DeviceConnectionObj(LineSettings line, Gate owner)
        {
            Gate.Log.Debug(Resources.DeviceConnectionObj_DeviceConnectionObj_CreateSuccess);
            Owner = owner;
            LineOptions = line;
            Log = LogManager.GetLogger(LineIdString.ToLower());
            // A shared logger with a fixed name, exposed as PortLogger.
            _loggerPort = LogManager.GetLogger("writeTestLog");
            UpdateDeviceProtocol(line);
            GateTaskManager.State = TaskMngrState.Work;
            Gate.Log.Debug(Resources.DeviceConnectionObj_DeviceConnectionObj_Complete);
        }
        
        /// <summary>
        /// Prefixes the line ID: ID 2 and "Port open" give "2: Port open". Locking on the logger
        /// object serialises writes among callers that lock it.
        /// </summary>
        public void AppendToLog(LogLevel level, string message)
        {
            lock (m_Log)
            {
                m_Log.Log(level,  string.Format("{0}: {1}", m_LineOptions.ID.Value, message));
            }
        }

        /// <summary>
        /// Like the overload above, but it appends the exception's stack trace after a newline and
        /// also passes the exception object to the logger.
        /// </summary>
        public void AppendToLog(LogLevel level, string message, Exception exception)
        {
            lock (m_Log)
            {
                m_Log.Log(level, string.Format("{0}: {1} \n{2}", m_LineOptions.ID.Value, message, exception.StackTrace), exception);
            }
        }

        /// <summary>
        /// Subscribed only when the line runs Iec103. Listed commands are forwarded to clients.
        /// GetFactoryNumber stores the number on the terminal, and IsPresent creates, keeps or
        /// loses terminals. The remaining commands end here with no event.
        /// </summary>
        private void IEC103GateTaskManager_TaskExecutedHandler(object sender, TaskExecuteEventArgs e)
        {
            switch (e.Task.Command)
            {
                case Commands.AskVersion: // the login steps its task manager answers (GateTaskManager.HandleCommand)
                case Commands.AskGateSaltID:
                case Commands.RegistrationRequest:
                case Commands.ReadTeamResultLevel:
                case Commands.ModbusCommand:
                case Commands.ReadRegistratorE1:
                    OnGateTaskComplete(new GateTaskCompleteEventArgs(e.Task));
                    break;
                // Acts only on a stopped task that reports CommandExecuted. The address is cast to
                // byte before the lookup. The first two result bytes are read as a signed 16-bit
                // value by BitConverter, in machine byte order.
                case Commands.GetFactoryNumber:
                    if (e.Task.State == TaskState.Stopped)
                    {
                        if (e.Message == ProtocolMsg.CommandExecuted)
                        {
                            byte address = (byte)e.Task.Address;
                            GateTerminal gateTerminal = GetTerminalByAddress(address);
                            if (gateTerminal != null)
                            {
                                gateTerminal.SetFactoryNumber(BitConverter.ToInt16(e.Task.TaskResult.ToArray(), 0));
                                // Raises Changed so clients can refresh the terminal's factory
                                // number.
                                TerminalChangeHandler(this, new TerminalChangeEventArgs(gateTerminal, TerminalChangeState.Changed));
                            }
                        }
                    }
                    break;
                // For a new address, the reply bytes are decoded with Encoding.Default and the
                // same text is used as the terminal's type, caption and name.
                case Commands.IsPresent:
                    if (e.Task.State == TaskState.Stopped)
                    {
                        switch (e.Message)
                        {
                            case ProtocolMsg.CommandExecuted:
                                GateTerminal gateTerminal1 = Terminals.Find(t => t.TerminalInfo.TERM_ID_ == e.Task.Address);
                                if (gateTerminal1 == null)
                                {
                                    var termInfo = new TermInfo
                                    {
                                        TYPE = Encoding.Default.GetString(e.Task.TaskResult.ToArray()),
                                        CAPTION_ = Encoding.Default.GetString(e.Task.TaskResult.ToArray()),
                                        TERM_ID_ = (ushort) e.Task.Address,
                                        NAME_ = Encoding.Default.GetString(e.Task.TaskResult.ToArray())
                                    };
                                    // The port type code depends on the port class. Classes
                                    // matched by none of these tests keep TermInfo's default
                                    // value.
                                    if (DevicePort is COMPort) termInfo.PORT_TYPE = 0;
                                    else if (DevicePort is USBPort) termInfo.PORT_TYPE = 2;
                                    else if (DevicePort is TCPPort) termInfo.PORT_TYPE = 3;

                                    termInfo.BUF_ = 0;
                                    termInfo.PORT_NAME = DevicePort.PortSettings.ID;
                                    gateTerminal1 = new GateTerminal(this, termInfo);
                                    Terminals.Add(gateTerminal1);
                                    TerminalChangeHandler?.Invoke(this, new TerminalChangeEventArgs(gateTerminal1, TerminalChangeState.Found));
                                }
                                // Clearing the miss counter on every answer means a loss needs
                                // RepeatsCount misses in a row.
                                e.Task.TimeOuts = 0;
                                // Queued after every successful presence check, for known
                                // terminals as well as new ones, so the factory number is read
                                // again each time.
                                StartGetFactoryNumberTask(gateTerminal1);
                                break;
                            // With RepeatsCount 3, misses 1 and 2 only count. The third gives 3 >=
                            // 3, which resets the counter, records the terminal as lost and
                            // removes it. If the address is not a known terminal, only the counter
                            // is reset.
                            case ProtocolMsg.CommandTimeout:
                                e.Task.TimeOuts++;
                                if (e.Task.TimeOuts >= LineOptions.RepeatsCount)
                                {
                                    e.Task.TimeOuts = 0;
                                    GateTerminal gateTerminal = Terminals.Find(t => t.TerminalInfo.TERM_ID_ == e.Task.Address);
                                    if (gateTerminal != null)
                                    {
                                        m_LostTerminals.Add(gateTerminal);
                                        LostTerminal(gateTerminal);
                                    }
                                }
                                break;
                        }
                    } 
                    break;
                // These results go straight to the clients that queued them.
                case Commands.Start:
                case Commands.Config:
                case Commands.ResetSelft:
                case Commands.ReadDO:
                case Commands.ReadDI:
                case Commands.Activate:
                case Commands.Deactivate:
                case Commands.ReadParamsFromTerminal:
                case Commands.WriteParamsToTerminal:
                case Commands.Erase:
                case Commands.ReadTime:
                case Commands.OpenDInN:
                case Commands.CloseDInN:
                case Commands.GetSysInfo:
                case Commands.GetDopFunctionality:
                case Commands.RunTest:
                case Commands.SetInsteadConditionMode:
                case Commands.WriteRegistratorE1:
                case Commands.SetTime:
                    OnGateTaskComplete(new GateTaskCompleteEventArgs(e.Task));
                    break;
                case Commands.ReadCZG:
                case Commands.OpenFile:
                case Commands.WriteFile:
                case Commands.CloseFile:
                case Commands.SetOscLostCondition:
                case Commands.GetOscList:
                case Commands.DelOscFromTerminal:
                    OnGateTaskComplete(new GateTaskCompleteEventArgs(e.Task));
                    break;
                case Commands.GetOscFromTerminal:
                    OnGateTaskComplete(new GateTaskCompleteEventArgs(e.Task));
                    break;
                // The commands from here on raise no completion event under IEC103, so a client
                // that queued one gets no reply from this handler.
                case Commands.None:
                    break;
                case Commands.Syncronize:
                    break;
                case Commands.ClearDI:
                    break;
                case Commands.Reboot:
                    break;
                case Commands.Set103Address:
                    break;
                case Commands.ModbusConfigCommand:
                    break;
                case Commands.ReadFromTerminal:
                    break;
                case Commands.WriteToTerminal:
                    break;
                case Commands.ReadRegistratorE1Count:
                    break;
                case Commands.ReadRegistratorE1Info:
                    break;
                case Commands.SetRegisratorE1Section:
                    break;
                case Commands.OpenSettFile:
                    break;
                case Commands.WriteToPRA:
                    break;
                case Commands.PRADone:
                    break;
                case Commands.PRAInfoBusy:
                    break;
                case Commands.ReadRegistratorE1InSecrtMode:
                    break;
                case Commands.CloseTest:
                    break;
                case Commands.TestDone:
                    break;
                case Commands.DefaultTask:
                    break;
                case Commands.DefaultNoAnswerTask:
                    break;
            }
        }
        /// <summary>
        /// A one-shot system task (Period 0, Repeats 0), due at once, for the terminal's address.
        /// Its result comes back to the GetFactoryNumber case above.
        /// </summary>
        public void StartGetFactoryNumberTask(GateTerminal terminal)
        {
            GateTaskManager.Add(new BaseTask
            {
                Command = Commands.GetFactoryNumber,
                Period = 0,
                Repeats = 0,
                State = TaskState.Idle,
                Type = TaskType.System,
                Address = terminal.TerminalInfo.TERM_ID_,
                NextHandleTime = DateTime.Now
            });
        }

        /// <summary>
        /// Subscribed for the three Modbus protocol types. Every listed command is forwarded to
        /// clients. IsPresent builds terminals from the reply and handles losses; it also closes a
        /// disconnected ModbusTCP port.
        /// </summary>
        private void GateTaskManager_TaskExecutedHandler(object sender, TaskExecuteEventArgs e)
        {
            switch (e.Task.Command)
            {
                case Commands.None:
                case Commands.Start:
                case Commands.Config:
                case Commands.ResetSelft:
                case Commands.ReadDO:
                case Commands.ReadDI:
                case Commands.ClearDI:
                case Commands.Activate:
                case Commands.Deactivate:
                case Commands.Syncronize:
                case Commands.ReadParamsFromTerminal:
                case Commands.WriteParamsToTerminal:
                case Commands.Erase:
                case Commands.ReadTime:
                case Commands.OpenDInN:
                case Commands.CloseDInN:
                case Commands.GetSysInfo:
                case Commands.GetDopFunctionality:
                case Commands.RunTest:
                case Commands.SetInsteadConditionMode:
                case Commands.WriteRegistratorE1:
                case Commands.SetTime:
                case Commands.Reboot:
                case Commands.Set103Address:
                case Commands.ModbusCommand:
                case Commands.ModbusConfigCommand:
                case Commands.ReadTeamResultLevel:
                case Commands.ReadFromTerminal:
                case Commands.WriteToTerminal:
                case Commands.ReadRegistratorE1Count:
                case Commands.ReadRegistratorE1:
                case Commands.ReadRegistratorE1Info:
                case Commands.SetRegisratorE1Section:
                case Commands.OpenSettFile:
                case Commands.WriteToPRA:
                case Commands.PRADone:
                case Commands.PRAInfoBusy:
                case Commands.ReadRegistratorE1InSecrtMode:
                case Commands.CloseTest:
                case Commands.TestDone:
                case Commands.ReadCZG:
                case Commands.OpenFile:
                case Commands.WriteFile:
                case Commands.CloseFile:
                case Commands.SetOscLostCondition:
                case Commands.GetOscList:
                case Commands.DelOscFromTerminal:
                case Commands.DefaultTask:
                case Commands.DefaultNoAnswerTask:
                    OnGateTaskComplete(new GateTaskCompleteEventArgs(e.Task));
                    break;
                case Commands.IsPresent:
                    if (e.Task.State == TaskState.Stopped)
                    {
                        switch (e.Message)
                        {
                            case ProtocolMsg.CommandExecuted:
                                // ParseTerminalInfo fills info from the reply bytes. The ID, the
                                // port name (with underscores shown as spaces) and a fixed type
                                // string are then written over whatever the parse set.
                                var info = new TermInfo();
                                TermInfo.ParseTerminalInfo(e.Task.TaskResult.ToArray(), ref info);
                                info.TERM_ID_ = (ushort)e.Task.Address;
                                info.PORT_NAME = DevicePort.PortSettings.ID.Replace("_", " ");
                                info.TYPE = "SYBENOR2xx";
                                // Added only for an unknown address. The Found event uses the last
                                // element, which is the terminal just appended.
                                if(Terminals.Find(t =>t.TerminalInfo.TERM_ID_ == e.Task.Address) == null)
                                {
                                    Terminals.Add(new GateTerminal(this, info));
                                    TerminalChangeHandler?.Invoke(this, new TerminalChangeEventArgs(Terminals[Terminals.Count - 1], TerminalChangeState.Found));
                                }
                                e.Task.TimeOuts = 0;
                                break;
                            // Counts misses as in the IEC103 handler. After a loss, a ModbusTCP
                            // port that reports it is not connected is closed as well.
                            case ProtocolMsg.CommandTimeout:
                                e.Task.TimeOuts++;
                                if (e.Task.TimeOuts >= LineOptions.RepeatsCount)
                                {
                                    e.Task.TimeOuts = 0;
                                    GateTerminal gateTerminal = Terminals.Find(t => t.TerminalInfo.TERM_ID_ == e.Task.Address);
                                    if (gateTerminal != null)
                                    {
                                        m_LostTerminals.Add(gateTerminal);
                                        LostTerminal(gateTerminal);
                                        ModbusTCPPort modbusTCPPort = gateTerminal.Owner.DevicePort as ModbusTCPPort;
                                        if (modbusTCPPort != null && !modbusTCPPort.IsConnected)
                                            gateTerminal.Owner.DevicePort.Close();
                                    }
                                }
                                break;
                        }
                    }
                    break;
                default:
                    // Commands not listed above (GET_TERM_LIST, GET_DATA, file commands ...) reach
                    // their clients too, as the summary says; not while a connection test runs.
                    if (!_deviceProtocol.ConnectionTestFlag)
                        OnGateTaskComplete(new GateTaskCompleteEventArgs(e.Task));
                    break;
            }
        }

        /// <summary>
        /// The single point where completion events reach subscribers; it does nothing when no one
        /// is subscribed.
        /// </summary>
        private void OnGateTaskComplete(GateTaskCompleteEventArgs e)
        {
            GateTaskCompleteHandler?.Invoke(this, e);
        }

        /// <summary>
        /// Subscribed when the line runs Iec61850. Listed commands go to clients, and
        /// ReadTerminalData builds the line's one terminal from a DCF file.
        /// </summary>
        private void BE2704GateTaskManager_TaskExecutedHandler(object sender, TaskExecuteEventArgs e)
        {
            switch (e.Task.Command)
            {
                case Commands.ReadOscillList:
                case Commands.ReadOscillDataPart:
                case Commands.ProtInstData:
                case Commands.GetDPsState:
                case Commands.GetLinksState:
                case Commands.ReadLinkAMconfig:
                case Commands.WriteLinkAMconfig:
                case Commands.ReadMeasure:
                case Commands.ReadHarmonic:
                case Commands.ReadLinkAMevent:
                case Commands.ReadLinkAMprt:
                case Commands.ReadRegisITE:
                case Commands.ReadRegisDZTNVconfig:
                case Commands.ReadRegisDZT:
                case Commands.ReadGOOSE:
                case Commands.ReadLdevProduct:
                case Commands.ReadTermInInitState:
                case Commands.WriteTermsInInitState:
                case Commands.ChangeSettGr:
                case Commands.ReadChangedSett:
                case Commands.WriteChangedSett:
                case Commands.EngineerSYBENOR:
                case Commands.WriteXMLConfigToDevice:
                case Commands.WriteIECCOnfigToDevice:
                case Commands.OpenConnect:
                case Commands.CloseConnect:
                case Commands.ReadDopDataEnable:
                case Commands.WriteDopDataEnable:
                case Commands.ReadDopData:
                case Commands.ApplyMARZRSETT:
                case Commands.ReadAnalogDataEnable:
                case Commands.WriteAnalogDataEnable:
                case Commands.ReadAnalogData:
                case Commands.ReadDiscreteDataEnable:
                case Commands.WriteDiscreteDataEnable:
                case Commands.ReadDiscreteData:
                case Commands.ReadFunctionalDataEnable:
                case Commands.WriteFunctionalDataEnable:
                case Commands.ReadFunctionalData:
                case Commands.ApplyChangeSett:
                    OnGateTaskComplete(new GateTaskCompleteEventArgs(e.Task));
                    break;
                case Commands.ReadTerminalData:
                    // The cast requires BE2704Settings; other settings types make it throw
                    // InvalidCastException.
                    var settings = ((BE2704Settings) m_LineOptions.PortSettings);
                    if (e.Task.State == TaskState.Stopped)
                    {
                        switch (e.Message)
                        {
                            case ProtocolMsg.CommandExecuted:
                                // Only runs while the list is empty, so this path adds at most one
                                // terminal to the line.
                                if (!Terminals.Any())
                                {
                                    var info = new TermInfo();
                                    // The Dcf setting must parse as a ushort, or ushort.Parse
                                    // throws. "12" gives NUM_ 12, TERM_ID_ 12 and PORT_NAME "12".
                                    info.NUM_ = ushort.Parse(settings.Dcf);
                                    info.TERM_ID_ = info.NUM_;
                                    info.CZG_NAME_ = Path.GetFileName(settings.DcfPath);
                                    info.PORT_NAME = settings.Dcf;
                                    info.PORT_TYPE = 3;

                                    // If the DCF file is missing, no terminal is added and no
                                    // event is raised. The timeout counter is still reset, and the
                                    // list stays empty for the next ReadTerminalData.
                                    if (File.Exists(settings.DcfPath))
                                    {
                                        E1Device dev;
                                        // The file is opened read-only and is closed by the using
                                        // block before the properties are read.
                                        using (var stream = new FileStream(settings.DcfPath, FileMode.Open, FileAccess.Read))
                                            dev = E1Device.CreateDeviceFromDcf(stream);

                                        // Four named properties of the parsed device fill the
                                        // terminal's texts. Each one is trimmed and then loses
                                        // every double quote, so `  "Obj 1"  ` becomes `Obj 1`.
                                        info.CAPTION_ = dev.Properties["Название объекта"].Trim().Replace("\"", "");
                                        info.PROTECT_OBJ_ = dev.Properties["Место установки"].Trim().Replace("\"", "");
                                        info.NAME_ = dev.Properties["Название"].Trim().Replace("\"", "");
                                        info.CVER_ = dev.Properties["Версия программы"].Trim().Replace("\"", "");

                                        Terminals.Add(new GateTerminal(this, info));
                                        TerminalChangeHandler?.Invoke(this, new TerminalChangeEventArgs(Terminals[Terminals.Count - 1], TerminalChangeState.Found));
                                    }
                                }
                                e.Task.TimeOuts = 0;
                                break;
                        }
                    }

                    break;
            }
        }
        
        /// <summary>
        /// Queues a one-shot presence check for every configured address, and does nothing before
        /// line options exist.
        /// </summary>
        public void RefreshTerminals()
        {
            if (LineOptions == null) return;

            SendIsPresentCommandToTerminals();
        }

        /// <summary>
        /// Starts a request and answer test against one terminal. It saves the port timeout and
        /// applies the test timeout, and sets the test flag on the protocol and, only for the
        /// concrete GateTaskManager class, on the manager. It then resets the counters and sends
        /// the first request. Each later request is sent from the handler after the previous answer
        /// or timeout, so a count of 3 means three requests in all.
        /// </summary>
        public void ConnectionTestTerminals(int _terminalID, int _testCount, int _testTimeOut, int _testTimePause)
        {
            testTerminalId = _terminalID;
            connectionTestCount = _testCount;
            connectionTestTimePause = _testTimePause;
            timeOutBeforeTest = DevicePort.TimeOut;
            DevicePort.TimeOut = _testTimeOut;

            if (GateTaskManager is GateTaskManager)
                ((GateTaskManager)GateTaskManager).ConnectionTestFlag = true;
            _deviceProtocol.ConnectionTestFlag = true;
            // Removing before adding keeps exactly one subscription across repeated tests;
            // removing a handler that is not subscribed does nothing.
            _deviceProtocol.ConnectionTestTerminalHandler -= _deviceProtocol_ConnectionTestTerminalHandler;
            _deviceProtocol.ConnectionTestTerminalHandler += _deviceProtocol_ConnectionTestTerminalHandler;

            TestPacketsSentCount = 0;
            TestPacketsReceivedCount = 0;
            testRequestErrorCount = 0;
            TestBreakFlag = false;

            // The first request is counted as sent before it is queued.
            TestPacketsSentCount++;
            SendIsPresentCommandToTerminal(testTerminalId);
        }
        /// <summary>
        /// Ignores other terminals, and ends at once if the test was stopped. After RepeatsCount
        /// misses in a row, it clears the task list (concrete GateTaskManager only), requeues
        /// periodic presence polling, reports a finished test with an error, and ends the test.
        /// Otherwise it sends the next request until the count runs out. With a count of 2 and two
        /// answers the final report is (2, 2, true, false).
        /// </summary>
        private void _deviceProtocol_ConnectionTestTerminalHandler(object sender, DeviceProtocols.ConnectionTestTerminalsEventArgs e)
        {
            if (e.TerminalID != testTerminalId) return;
            if (TestBreakFlag)
            {
                TestEndHandler();
                return;
            }
            if (!e.TimeOutFlag)
            {
                TestPacketsReceivedCount++;
                testRequestErrorCount = 0;
            }
            else
            {
                testRequestErrorCount++;
                if (testRequestErrorCount >= LineOptions.RepeatsCount)
                {
                    if (GateTaskManager is GateTaskManager)
                        ((GateTaskManager)GateTaskManager).TaskList.Clear();
                    RunIsPresentCommand();
                    ConnectionTestProcessHandler.Invoke(this, new ConnectionTestTerminalsEventArgs(TestPacketsSentCount, TestPacketsReceivedCount, true, true));
                    TestEndHandler();
                    return;
                }
            }

            connectionTestCount--;
            if (connectionTestCount != 0)
            {
                ConnectionTestProcessHandler?.Invoke( this, new ConnectionTestTerminalsEventArgs(TestPacketsSentCount, TestPacketsReceivedCount, false, false));
                // Thread.Sleep blocks whichever thread raised this event for the whole pause.
                Thread.Sleep(connectionTestTimePause);
                TestPacketsSentCount++;
                SendIsPresentCommandToTerminal(testTerminalId);
            }
            else
            {
                // The final success report is sent only when there is a subscriber and the
                // protocol's test flag is still set. The test state is restored first.
                if (ConnectionTestProcessHandler != null && _deviceProtocol.ConnectionTestFlag)
                {
                    TestEndHandler();
                    ConnectionTestProcessHandler.Invoke(this,new ConnectionTestTerminalsEventArgs(TestPacketsSentCount, TestPacketsReceivedCount, true, false));
                }
            }
        }
        /// <summary>
        /// Clears both test flags and restores the saved port timeout. TestBreakFlag makes later
        /// events for the test terminal stop at once and keeps LostTerminal from reporting again.
        /// </summary>
        private void TestEndHandler()
        {
            if (GateTaskManager is GateTaskManager)
                ((GateTaskManager)GateTaskManager).ConnectionTestFlag = false;
            _deviceProtocol.ConnectionTestFlag = false;
            DevicePort.TimeOut = timeOutBeforeTest;
            TestBreakFlag = true;
        }

        private void SendIsPresentCommandToTerminals()
        {
            foreach (int address in LineOptions.TeminalList)
            {
                SendIsPresentCommandToTerminal(address);
            }
        }

        /// <summary>
        /// A one-shot task (Period 0) with the line's repeat count. RunIsPresentCommand queues the
        /// periodic form, using RequestPeiod.
        /// </summary>
        private void SendIsPresentCommandToTerminal(int terminalAddress)
        {
            GateTaskManager.Add(new BaseTask
            {
                Command = Commands.IsPresent,
                Period = 0,
                Repeats = LineOptions.RepeatsCount,
                State = TaskState.Idle,
                Type = TaskType.System,
                Address = terminalAddress,
                NextHandleTime = DateTime.Now
            });
        }
        
        /// <summary>
        /// Applies the changed parts of new line settings using IsChanged and the OldList
        /// snapshots; LineOptions itself is not replaced here. The protocol change is read from the
        /// current LineOptions and the other checks from the argument. The task manager is paused
        /// while tasks are edited and set back to Work in finally, even on failure. Any exception
        /// is rethrown as GateException with its message appended.
        /// </summary>
        public void UpdateLineSetting(LineSettings lineSettings)
        {
            try
            {
                // A new protocol needs a new port class and a new task manager, and disposing the
                // old manager takes its queued tasks with it. The pause below then applies to the
                // new manager.
                if(LineOptions.ProtocolType.IsChanged)    
                {
                    DevicePort.Close();
                    CreateDevicePort();
                    UpdateDeviceProtocol(lineSettings);
                }

                GateTaskManager.State = TaskMngrState.Pause;

                // Disabling the line closes the port; enabling it does not reopen the port here.
                if (lineSettings.Enabled.IsChanged)
                {
                    if (lineSettings.Enabled == false)
                        DevicePort.Close();
                }

                // Restarting the listener makes it bind the port that ListenerTCPPort computes
                // from the line ID.
                if (lineSettings.ID.IsChanged)
                {
                    CloseListener();
                    RunListener();
                }

                // IsBlocked true is set on the old port before it closes. After CreateDevicePort,
                // DevicePort is the new port, and that port gets IsBlocked false.
                if (lineSettings.PrtType.IsChanged || lineSettings.PortSettings.IsChanged)
                {
                    DevicePort.IsBlocked = true;
                    DevicePort.Close();
                    CreateDevicePort();
                    DevicePort.IsBlocked = false;
                }

                // After a failed open, every queued task except presence polling is dropped. The
                // lazy query is re-evaluated on each pass, and the loop ends once no match
                // remains.
                if (DevicePort.LastHandleState == PortHandleState.OpenError)
                {
                    IEnumerable<BaseTask> tasks = GateTaskManager.TaskList.Where(t => t.Command != Commands.IsPresent);
                    while (tasks.Any())
                        GateTaskManager.RemoveTask(tasks.First());
                }

                // Addresses that were listed before but not now. Old {1,2,3} and new {2,3,4}
                // remove 1 here and add 4 below. LostTerminal ignores an address that has no
                // terminal.
                List<int> oldTerminalsRemove = lineSettings.TeminalList.OldList.Where(a => !lineSettings.TeminalList.Contains(a)).ToList();
                foreach (var address in oldTerminalsRemove)
                {
                    GateTaskManager.RemoveByAddressAndCommand(address, Commands.IsPresent);
                    LostTerminal(TerminalList.Find(term => term.TerminalInfo.TERM_ID_ == address));

                    if (GateTaskManager is IEC103GateTaskManager)
                        ((IEC103GateTaskManager)GateTaskManager).RemoveSlave(address);
                }

                // Retunes the presence tasks already queued, instead of recreating them.
                if (lineSettings.RequestPeiod.IsChanged || lineSettings.RepeatsCount.IsChanged)
                {
                    foreach (var task in GateTaskManager.TaskList.Where(t => t.Command == Commands.IsPresent))
                    {
                        task.Period = lineSettings.RequestPeiod.Value;
                        task.Repeats = lineSettings.RepeatsCount.Value;
                    }
                }

                // Addresses that are new to the list get periodic presence tasks that are due at
                // once.
                List<int> newTerminals = lineSettings.TeminalList.Where(a => !lineSettings.TeminalList.OldList.Contains(a)).ToList();
                foreach (var id in newTerminals)
                {
                    GateTaskManager.Add(new BaseTask
                    {
                        Command = Commands.IsPresent,
                        Period = lineSettings.RequestPeiod,
                        Repeats = lineSettings.RepeatsCount,
                        State = TaskState.Idle,
                        Type = TaskType.System,
                        Address = id,
                        NextHandleTime = DateTime.Now
                    });
                }

                // Turning sync off removes every sync task; the block below runs only while sync
                // is on.
                if (lineSettings.SyncEnable.IsChanged && !lineSettings.SyncEnable.Value)
                    GateTaskManager.RemoveByCommand(Commands.Syncronize);
                if (lineSettings.SyncEnable.Value)
                {
                    oldTerminalsRemove = lineSettings.SyncTerminalList.OldList.Except(lineSettings.SyncTerminalList).ToList();
                    foreach (var address in oldTerminalsRemove)
                        GateTaskManager.RemoveByAddressAndCommand(address, Commands.Syncronize);
                    if (lineSettings.SyncRequestPeiod.IsChanged || lineSettings.SyncRepeatsCount.IsChanged)
                    {
                        foreach (var task in GateTaskManager.TaskList.Where(t => t.Command == Commands.Syncronize))
                        {
                            task.Period = lineSettings.SyncRequestPeiod.Value;
                            task.Repeats = lineSettings.SyncRepeatsCount.Value;
                        }
                    }

                    // If sync was already on, only newly listed addresses get tasks. If it has
                    // just been turned on, every listed address does: a list of {1,2} gives tasks
                    // for 1 and 2.
                    newTerminals = lineSettings.SyncEnable.OldValue ? lineSettings.SyncTerminalList.Except(lineSettings.SyncTerminalList.OldList).ToList() : lineSettings.SyncTerminalList.ToList();
                    foreach (var id in newTerminals)
                    {
                        GateTaskManager.Add(new BaseTask
                        {
                            Command = Commands.Syncronize,
                            Period = lineSettings.SyncRequestPeiod,
                            Repeats = lineSettings.SyncRepeatsCount,
                            State = TaskState.Idle,
                            Type = TaskType.System,
                            Address = id,
                            NextHandleTime = DateTime.Now
                        });
                    }
                }

                // Oscillogram loading follows the same pattern as sync: remove all when turned
                // off, otherwise remove, retune and add by address.
                if (lineSettings.OscLoadEnable.IsChanged && !lineSettings.OscLoadEnable.Value)
                {
                    GateTaskManager.RemoveByCommand(Commands.ReadOscill);
                }
                if (lineSettings.OscLoadEnable.Value)
                {
                    oldTerminalsRemove = lineSettings.OscLoadTerminalList.OldList.Except(lineSettings.OscLoadTerminalList).ToList();
                    foreach (var address in oldTerminalsRemove)
                        GateTaskManager.RemoveByAddressAndCommand(address, Commands.ReadOscill);
                    if (lineSettings.OscLoadUpdatesPeiod.IsChanged || lineSettings.OscLoadRepeatsCount.IsChanged)
                    {
                        foreach (var task in GateTaskManager.TaskList.Where(t => t.Command == Commands.ReadOscill))
                        {
                            task.Period = lineSettings.OscLoadUpdatesPeiod.Value;
                            task.Repeats = lineSettings.OscLoadRepeatsCount.Value;
                        }
                    }

                    newTerminals = lineSettings.OscLoadEnable.OldValue ? lineSettings.OscLoadTerminalList.Except(lineSettings.OscLoadTerminalList.OldList).ToList() : lineSettings.OscLoadTerminalList.ToList();
                    foreach (var id in newTerminals)
                    {
                        GateTaskManager.Add(new BaseTask
                        {
                            Command = Commands.ReadOscill,
                            Period = lineSettings.OscLoadUpdatesPeiod,
                            Repeats = lineSettings.OscLoadRepeatsCount,
                            State = TaskState.Idle,
                            Type = TaskType.System,
                            Address = id,
                            NextHandleTime = DateTime.Now
                        });

                        // A known terminal that has just gained oscillogram loading is marked so
                        // that its oscillogram list gets checked.
                        GateTerminal t = GetTerminalByAddress(id);
                        if (t != null)
                            t.СheckingOscillList = true;
                    }
                    // Mail tasks share the oscillogram period and repeat count, so they are
                    // retuned together with them.
                    if (lineSettings.OscLoadUpdatesPeiod.IsChanged || lineSettings.OscLoadRepeatsCount.IsChanged)
                    {
                        foreach (var task in GateTaskManager.TaskList.Where(t => (int)t.Command == (int)BE2704Commands.SendMsgToEmailToAddress))
                        {
                            task.Period = lineSettings.OscLoadUpdatesPeiod.Value;
                            task.Repeats = lineSettings.OscLoadRepeatsCount.Value;
                        }
                    }
                    // Mail sending is toggled only inside the oscillogram block. It adds or
                    // removes one task that has no address.
                    if (lineSettings.OscMailSettings.OscMailEnable.IsChanged)
                    {
                        if (lineSettings.OscMailSettings.OscMailEnable == true)
                        {
                            GateTaskManager.Add(new BaseTask
                            {
                                Command = (Commands)BE2704Commands.SendMsgToEmailToAddress,
                                Period = lineSettings.OscLoadUpdatesPeiod.Value,
                                Repeats = lineSettings.OscLoadRepeatsCount.Value,
                                State = TaskState.Idle,
                                Type = TaskType.System,
                                NextHandleTime = DateTime.Now
                            });
                        }
                        else GateTaskManager.RemoveByCommand((Commands)BE2704Commands.SendMsgToEmailToAddress);    
                    }
                }
            }
            catch (Exception err)
            {
                throw new GateException(Resources.DeviceConnectionObj_UpdateLineSetting_Error + err.Message);
            }
            finally
            {
                // Always resumes the manager, so a failed update does not leave the line paused.
                GateTaskManager.State = TaskMngrState.Work;
            }
            
        }

        /// <summary>
        /// Unsubscribes all three handlers, which does nothing for one that was never subscribed,
        /// and disposes the old manager. It then builds the protocol and manager for the protocol
        /// type and subscribes the matching handler. The Modbus types need DevicePort to be a Port,
        /// or the cast throws. Other protocol types throw InvalidOperationException. The new
        /// manager's State is left for the caller to set.
        /// </summary>
        private void UpdateDeviceProtocol(LineSettings lineSettings)
        {
            if (GateTaskManager != null)
            {
                GateTaskManager.TaskExecutedHandler -= GateTaskManager_TaskExecutedHandler;
                GateTaskManager.TaskExecutedHandler -= IEC103GateTaskManager_TaskExecutedHandler;
                GateTaskManager.TaskExecutedHandler -= BE2704GateTaskManager_TaskExecutedHandler;
                GateTaskManager.Dispose();
            }
            switch (lineSettings.ProtocolType.Value)
            {
                case DevProtocolType.ModbusRTU:
                case DevProtocolType.ModbusTCP:
                case DevProtocolType.ModbusRtuByTCP:
                    _deviceProtocol = new ModbusRTUProtocolDep3((Port)DevicePort);
                    GateTaskManager = new ModbusGateTaskManager(this, _deviceProtocol);
                    GateTaskManager.TaskExecutedHandler += GateTaskManager_TaskExecutedHandler;
                    Gate.Log.Debug(Resources.DeviceConnectionObj_UpdateDeviceProtocol_1);
                    break;
                case DevProtocolType.Iec103:
                    _deviceProtocol = new IEC103DeviceProtocol(DevicePort);
                    GateTaskManager = new IEC103GateTaskManager(this, _deviceProtocol);
                    GateTaskManager.TaskExecutedHandler += IEC103GateTaskManager_TaskExecutedHandler;
                    Gate.Log.Debug(Resources.DeviceConnectionObj_UpdateDeviceProtocol_0);
                    break;
                case DevProtocolType.Iec61850:
                    _deviceProtocol = new Iec61850Protocol(DevicePort);
                    GateTaskManager = new BE2704TaskManager(this, _deviceProtocol);
                    GateTaskManager.TaskExecutedHandler += BE2704GateTaskManager_TaskExecutedHandler;
                    Gate.Log.Debug(Resources.DeviceConnectionObj_UpdateDeviceProtocol_2);
                    break;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, Resources.DeviceConnectionObj_ProtocolIsNotSupported, lineSettings.ProtocolType));
            }
        }

        /// <summary>
        /// Returns the first terminal with that ID, or null.
        /// </summary>
        public GateTerminal GetTerminalByAddress(int address)
        {
            return Terminals.Find(t => t.TerminalInfo.TERM_ID_ == address);
        }

        /// <summary>
        /// One periodic oscillogram read per listed address, using the oscillogram period and
        /// repeat count.
        /// </summary>
        public void RunOscillsLoad()
        {
            foreach (int id in LineOptions.OscLoadTerminalList)
                GateTaskManager.Add(new BaseTask
                {
                    Command = Commands.ReadOscill,
                    Period = LineOptions.OscLoadUpdatesPeiod,
                    Repeats = LineOptions.OscLoadRepeatsCount,
                    State = TaskState.Idle,
                    Type = TaskType.System,
                    Address = id,
                    NextHandleTime = DateTime.Now
                });
        }

        /// <summary>
        /// A single periodic mail task with no address, timed like oscillogram loading.
        /// </summary>
        public void RunOscMailSendCommand()
        {
            GateTaskManager.Add(new BaseTask
            {
                Command = (Commands)BE2704Commands.SendMsgToEmailToAddress,
                Period = LineOptions.OscLoadUpdatesPeiod,
                Repeats = LineOptions.OscLoadRepeatsCount,
                State = TaskState.Idle,
                Type = TaskType.System,
                NextHandleTime = DateTime.Now
            });
        }

        /// <summary>
        /// Runs only under the IEC103 task manager. Each polled address gets a system task with a
        /// fixed period of 30000 and 2 repeats.
        /// </summary>
        public void RunRegistratorE1Load()
        {
            if (GateTaskManager is IEC103GateTaskManager)
            {
                // Запускаем загрузку осциллограмм РЕО
                foreach (int id in LineOptions.TeminalList)
                    GateTaskManager.Add(new BaseTask
                    {
                        Command = Commands.ReadRegistratorE1,
                        Period = 30000,
                        Repeats = 2,
                        State = TaskState.Idle,
                        Type = TaskType.System,
                        Address = id,
                        NextHandleTime = DateTime.Now
                    });
            }
        }

        /// <summary>
        /// Silently dropped while the line is disabled. The task's own Repeats value is overwritten
        /// with the line's repeat count.
        /// </summary>
        internal void AddClientTask(ClientConnectionObj clientConnection, BaseTask task)
        {
            if (!LineOptions.Enabled.Value) return;
            task.Repeats = LineOptions.RepeatsCount;
            GateTaskManager.Add(task);
        }

        /// <summary>
        /// Removes every task that this client queued. A failure is logged as an error and not
        /// rethrown.
        /// </summary>
        internal void LeaveClient(ClientConnectionObj clientConnection)
        {
            try
            {
                GateTaskManager.RemoveByClient(clientConnection);
            }
            catch
            {
                AppendToLog(LogLevel.Error, Resources.DeviceConnectionObj_LeaveClient_Error);
            }
        }

        /// <summary>
        /// Null is ignored. The terminal's loaded oscillogram list is saved before it leaves the
        /// list and Lost is raised. The caller adds it to LostTerminals. If a test is running on
        /// this terminal, the test is reported as finished with an error and then ended.
        /// </summary>
        private void LostTerminal(GateTerminal terminal)
        {
            if (terminal == null) return;
            terminal.SaveLoadedOscilList();
            Terminals.Remove(terminal);
            TerminalChangeHandler?.Invoke(this, new TerminalChangeEventArgs(terminal, TerminalChangeState.Lost));

            if (!TestBreakFlag && testTerminalId == terminal.TerminalInfo.TERM_ID_)
            {
                ConnectionTestProcessHandler.Invoke(this, new ConnectionTestTerminalsEventArgs(TestPacketsSentCount, TestPacketsReceivedCount, true, true));
                TestEndHandler();
            }
        }

        /// <summary>
        /// OpenSuccess starts the listener only if the port reports open, then queues the line's
        /// work. OpenError drops every terminal and still raises the connected event. Error only
        /// logs. CloseSuccess runs the disconnect path.
        /// </summary>
        private void DevicePort_PortHandleEvent(object sender, PortHandleEventArgs e)
        {
            switch (e.State)
            {
                case PortHandleState.OpenSuccess:
                    if (DevicePort.IsOpen) RunListener();
                    OnDeviceConnected(e);
                    AppendToLog(LogLevel.Info, string.Format(Resources.DeviceConnectionObj_DevicePort_PortHandleEvent_PortOpen, DevicePort.PortSettings, e.Description));
                    break;
                case PortHandleState.OpenError:
                    while (TerminalList.Count > 0) LostTerminal(TerminalList[0]);
                    OnDeviceConnected(e);
                    AppendToLog(LogLevel.Error, string.Format(Resources.DeviceConnectionObj_DevicePort_PortHandleEvent_PortOpenError, DevicePort.PortSettings, e.Description));
                    break;
                case PortHandleState.Error:
                    AppendToLog(LogLevel.Error, string.Format(Resources.DeviceConnectionObj_DevicePort_PortHandleEvent_3, e.Description));
                    break;
                case PortHandleState.CloseSuccess:
                    OnDeviceDisconnected(e);
                    AppendToLog(LogLevel.Info, string.Format(Resources.DeviceConnectionObj_DevicePort_PortHandleEvent_4, DevicePort.PortSettings, e.Description));                    
                    break;
            }
        }

        /// <summary>
        /// Drops terminals and tasks before closing the listener, so subscribers see an empty line
        /// when the event fires.
        /// </summary>
        private void OnDeviceDisconnected(EventArgs e)
        {
            while (TerminalList.Count > 0) LostTerminal(TerminalList[0]);
            GateTaskManager.ClearTasks();

            CloseListener();
            DeviceDisconnectedHandler?.Invoke(this, e);
        }

        /// <summary>
        /// Subscribers hear about both successful and failed opens. Only OpenSuccess goes on to
        /// queue registrator loading, presence polling and the optional sync, oscillogram and mail
        /// tasks.
        /// </summary>
        private void OnDeviceConnected(EventArgs e)
        {
            DeviceConnectedHandler?.Invoke(this, e);
            if (!(e is PortHandleEventArgs) || ((e as PortHandleEventArgs).State != PortHandleState.OpenSuccess)) return;

            RunRegistratorE1Load();
            RunIsPresentCommand();
            if (LineOptions.SyncEnable == true)
                RunSyncCommand();
            if (LineOptions.OscLoadEnable == true)
                 RunOscillsLoad();
            if (LineOptions.OscMailSettings.OscMailEnable == true)
                RunOscMailSendCommand();
        }

        /// <summary>
        /// Periodic presence polling with RequestPeiod, one task per configured address.
        /// </summary>
        private void RunIsPresentCommand()
        {
            if (LineOptions == null) return;
            foreach (int address in LineOptions.TeminalList)
                GateTaskManager.Add(new BaseTask
                {
                    Command = Commands.IsPresent,
                    Period = LineOptions.RequestPeiod,
                    Repeats = LineOptions.RepeatsCount,
                    State = TaskState.Idle,
                    Type = TaskType.System,
                    Address = address,
                    NextHandleTime = DateTime.Now
                });
        }

        /// <summary>
        /// Periodic time sync for each sync address, with the sync period and repeat count.
        /// </summary>
        private void RunSyncCommand()
        {
            if (LineOptions == null) return;
            foreach (int address in LineOptions.SyncTerminalList)
                GateTaskManager.Add(new BaseTask
                {
                    Command = Commands.Syncronize,
                    Period = LineOptions.SyncRequestPeiod,
                    Repeats = LineOptions.SyncRepeatsCount,
                    State = TaskState.Idle,
                    Type = TaskType.System,
                    Address = address,
                    NextHandleTime = DateTime.Now
                });
        }

        /// <summary>
        /// Every accepted client is registered with the gate together with this line.
        /// </summary>
        private void Listener_AcceptClientHandler(object sender, AcceptClientEventArgs e)
        {
            Owner.AddNewClient(e.Client, this);
        }

        /// <summary>
        /// Removes the client connections bound to this listener's endpoint, then unsubscribes and
        /// closes it. Null-reference and disposed errors are logged at Info. Listener is cleared
        /// after those cases so RunListener can create a new one, but other exceptions propagate
        /// and leave it set.
        /// </summary>
        private void CloseListener()
        {
            if (Listener == null) return;
            try
            { 
                Owner.RemoveClientConnectionByListener(Listener.Listener.LocalEndpoint);
                Listener.AcceptClientHandler -= Listener_AcceptClientHandler;
                Listener.Close();
            }
            catch(NullReferenceException err)
            {
                Log.Info(err.Message);
            }
            catch(ObjectDisposedException err)
            {
                Log.Info(err.Message);
            }

            Listener = null;
        }

        public void RunListener()
        {
            if (Listener != null) return;
            // Listens on ListenerTCPPort, so the line ID has to be set before this runs.
            Listener = new ListenService(this, ListenerTCPPort);
            Listener.AcceptClientHandler += Listener_AcceptClientHandler;
            Listener.Run();
        }

        public void Dispose()
        {
            // The port is closed first and the task manager disposed last.
            if (DevicePort != null) DevicePort.Close();
            CloseListener();
            if(GateTaskManager != null)
                GateTaskManager.Dispose();
        }
    }
}
