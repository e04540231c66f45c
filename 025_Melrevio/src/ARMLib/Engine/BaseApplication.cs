/*
 * Hosts the ARM core for a gateway client and turns the core's events into overridable hooks. The
 * constructor builds the Core with a server list made from ip, port and lines, then subscribes to
 * its events. Run retries connecting on a timer. HandleResponse answers the gateway's service
 * packet with a login, an identification or a ping, depending on the server version.
 * RunEventsReader starts a second timer that refreshes one idle registrator at a time, then blocks
 * on a shared reset event until no registrator is busy or 300 seconds pass.
 * Registrator_ProcessDoneHandler, the timeout timer and OnDestroyApplication release that wait,
 * and all of them share _regRequestSend as the busy flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using Melrevio.ARM.Registrator;
using Melrevio.ARMLib.Classes;
using Melrevio.ARMLib.Data;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.Licensing;
using Melrevio.UUtils;
using NLog;

namespace Melrevio.ARMLib.Engine
{
    /// <summary>
    /// Base form of ARM3050 application for gateway client.
    /// </summary>
    public class BaseApplication : ICommandSubscriber, IDisposable
    {
        #region Variable

        /// <summary>
        /// The application log
        /// </summary>
        private readonly Logger Log = LogManager.GetLogger("Melrevio.ARMLib");

        /// <summary>
        /// Gateway connection ip
        /// </summary>
        private string _ip = "127.0.0.1";

        /// <summary>
        /// Gateway port
        /// </summary>
        private int _port = 7500;

        /// <summary>
        /// Parallel lines
        /// </summary>
        private int _lines = 1;

        /// <summary>
        /// True when the connected server's version is at least 3.0.0.0. It is set on each service
        /// packet and decides there whether to log in before identifying.
        /// </summary>
        private bool GateAuthorization { get; set; }

        /// <summary>
        /// Parsed from the license parameter in the constructor and passed into the core.
        /// </summary>
        protected LicenseInfo _licenseInfo;
        /// <summary>
        /// ARM3050 kernel
        /// </summary>
        protected Core ApplicationCore;

        /// <summary> CUrrent user name</summary>
        private string userName;
        /// <summary> CUrrent user password</summary>
        private byte[] userPassword;
        /// <summary>Доступность операций с файлами на диске</summary>
        private FormAllows FormAllowsModes;        
        /// <summary>
        /// Timer of terminal connection.
        /// </summary>
        private Timer _timerConnections;

        /// <summary>
        /// Timer of terminal events readding.
        /// </summary>
        private Timer _timerEventsReader;

        /// <summary>
        /// True if terminal is requesting events.
        /// </summary>
        protected bool _regRequestSend;

        /// <summary>
        /// Released when no registrator is busy, on timeout, or on shutdown.
        /// RequestRegistratorEvents blocks on it after starting a refresh.
        /// </summary>
        private ManualResetEventSlim _requestReadEvents = new ManualResetEventSlim(false);
        /// <summary>
        /// In seconds: it is compared with elapsed TotalSeconds, so a refresh wait ends after 300
        /// s, which is five minutes.
        /// </summary>
        private const int RequestEventsTimeout = 300;
        /// <summary>
        /// UTC start of the current refresh wait, set on each tick that is not busy. The timeout
        /// timer measures from it.
        /// </summary>
        private DateTime _requestEventsStartTime;
        /// <summary>
        /// Set by the timeout timer so the waiting thread can log that it stopped on timeout.
        /// </summary>
        private bool _isTimeoutedRequestEvents;

        #endregion

        #region Constructor

        /// <summary>Конструктор
        /// <param name="ip">IP адрес.</param>
        /// <param name="port">Порт.</param>
        /// </summary>
        public BaseApplication(Terminals.TerminalE3.TerminalHostApp hostApp, string ip, int port, int lines)
        {
            _ip = ip;
            _port = port;
            _lines = lines;
            // читаем параметры
            var skey = ResourceHelper.GetParameter(CommonParamType.License).ToString();
            // The license text comes from the common resource parameters, and the parsed info is
            // handed to the core.
            _licenseInfo = LicenseInfo.Parse(skey);
            
            //Путь к которому будет подключиться kernel 
            var serverlist = String.Format("{0}:{1}:{2}", _ip, _port, _lines);

            
            #region Prepare Core
            ApplicationCore = new Core( 
                 
                new CoreVariables 
                { 
                    License = _licenseInfo, 
                    ConfigUpdatesPeriod = 30000, 
                    DownLoadFileList = string.Empty, 
                    IsARM3050 = true, 
                    MeasurePeriod = 3000, 
                    TrafficToLogEnable = false, 
                    ServerList = serverlist, 
                    CurrentUser = null, 
                    PacketDelegate = ThisHandleMethod 
                }, 
                
                this, 
                hostApp
            );

            // Each core event goes to a private handler that forwards it to a matching virtual On*
            // hook, in some cases after logging or terminal bookkeeping. Subclasses override the
            // hooks rather than subscribing to the core.
            ApplicationCore.BeforeDeleteTerminalHandler += ApplicationCore_BeforeDeleteTerminalHandler;

            ApplicationCore.BeforeInitializeTerminal += ApplicationCore_BeforeInitializeTerminal;

            ApplicationCore.BeginOperationHandler += ApplicationCore_BeginOperationHandler;

            ApplicationCore.EndOperationHandler += ApplicationCore_EndOperationHandler;

            ApplicationCore.ConfigLoadedHandler += ApplicationCore_ConfigLoadedHandler;

            ApplicationCore.ConfigUpdatedHandler += ApplicationCore_ConfigUpdatedHandler;

            ApplicationCore.MessageHandler += ApplicationCore_MessageHandler;

            ApplicationCore.DisconnectHandler += ApplicationCore_DisconnectHandler;

            ApplicationCore.ConnectHandler += ApplicationCore_ConnectHandler;
            #endregion
        }

        #endregion

        #region Run Application

        /// <summary>
        /// Gateway connection.
        /// </summary>
        public void Run()
        {
            // The first attempt comes after 1 s, then one every 15 s. Each tick calls
            // ConnectToServers on a thread-pool thread until OnDestroyApplication disposes the
            // timer.
            _timerConnections = new Timer(ServerConnectMethod, null, 1000, 15000);
        }

        public void RunEventsReader()
        { 
            // Each timer tick runs RequestRegistratorEvents on a thread-pool thread that blocks up
            // to RequestEventsTimeout seconds only while a started refresh runs; later ticks
            // return early while _regRequestSend is true.
            _timerEventsReader = new Timer(RequestRegistratorEvents, null, 1000, 15000);
        }
        
        #endregion
        
        #region Connection handles

        /// <summary>
        /// Create ARM3050-gateway connection.
        /// </summary>
        /// <param name="state">Connection state.</param>
        private void ServerConnectMethod(object state)
        {
            ApplicationCore.ConnectToServers();
        }
        
        /// <summary>
        /// Переадресация пакетов данных ядру
        /// </summary>
        /// <param name="sender">Источник пакета.</param>
        /// <param name="e">Данные.</param>
        private void ThisHandleMethod(object sender, PacketHandleEventArgs e)
        {
            // Packets that arrive while the core field is still null are dropped.
            if (ApplicationCore != null)
                ApplicationCore.HandleData(sender, e);
        }

        /// <summary>
        /// Sends the authorization command with a fixed user name and password. It runs after a
        /// service packet from a new address when the server uses gate authorization, and again
        /// after ErrorReadingPacket.
        /// </summary>
        private void EnterToSystem(TCPConnection connection)
        {
            userName = "administrator";
            // The password bytes are transformed with XOR_Crypt and the shared key before they are
            // sent.
            userPassword = Common.Cryptography.XOR_Crypt(Encoding.Unicode.GetBytes("<gateway-password>"), Common.Cryptography.KeyValue);

            try
            {
                // Payload layout: the UTF-16 byte count of the name, the password byte count, the
                // name bytes, then the password bytes. "administrator" has 13 characters, so the
                // first byte is 26. Each count is cast to a single byte, so lengths above 255
                // would not fit.
                var data = new List<byte>
                {
                    (byte) Encoding.Unicode.GetBytes(userName).Length,
                    (byte) userPassword.Length
                };
                data.AddRange(Encoding.Unicode.GetBytes(userName));
                data.AddRange(userPassword);
                // Send failures only go to the debug log. The login outcome arrives later as
                // AuthorizationAllowed or AuthorizationDenied.
                connection.Send(PutModBusPacket.ToArray(0, Commands.Authorization, 0, 0, data), 0);
            }
            catch (Exception e)
            {
                DebugManager.AppendDebugMessageWithLevel(Properties.Resources.BaseApplication_EnterToSystem_Ошибка_входа_на_сервер_связи_, e,
                    DebugLevel.SystemMessage);
            }
        }

        /// <summary>
        /// Handles packets answered by the gateway and drives the connect sequence: service packet,
        /// an optional login, then identification or ping.
        /// </summary>
        public void HandleResponse(TCPConnection connection, ARMTask task, GetModBusPacket packet)
        {
            // Only four message kinds are handled, and any other message is ignored.
            switch (packet.Message)
            {
                case Messages.ServicePacket:
                    TCPConnection conn = connection;

                    if (conn != null)
                    {
                        // The server version is read as a zero-terminated string from the start of
                        // the packet data. An empty version leaves the connection without any
                        // reply.
                        conn.ServVersion = EncodingHelper.GetStringFromZeroBasedByteArray(packet.Data, 0);
                        Log.Info(Properties.Resources.BaseApplication_HandleResponse_Соединились_с_сервером_версии__0_,
                            conn.ServVersion);
                        if (!string.IsNullOrEmpty(conn.ServVersion))
                        {
                            var max = new CZGVersion(2, 1, 3, 4);
                            GateAuthorization = (CZGVersion) conn.ServVersion >= new CZGVersion(3, 0, 0, 0);
                            
                            // Under gate authorization, an address seen for the first time is
                            // recorded and logged in, and identification waits for the
                            // AuthorizationAllowed reply. A known address is identified at once.
                            if (GateAuthorization)
                            {
                                if (!ApplicationCore.FindConnectAddresses(IPAddress.Parse(conn.RemoteIPAddress)))
                                {
                                    ApplicationCore.LoginedAddresses.Add(IPAddress.Parse(conn.RemoteIPAddress));
                                    EnterToSystem(conn);
                                }
                                else
                                {
                                    if ((CZGVersion)conn.ServVersion > max)
                                        conn.Send(PutModBusPacket.ToArray(0, Commands.ClientIdentificatian, 10000, 0, null), 0);
                                    else
                                        conn.Send(PutModBusPacket.ToArray(0, Commands.PingHostApp, 10000, 0, null), 0);
                                }
                            }
                            else
                            {
                                // Without gate authorization no login is sent. The address is
                                // recorded if it is new, and identification or ping follows
                                // immediately.
                                if (!ApplicationCore.FindConnectAddresses(IPAddress.Parse(conn.RemoteIPAddress)))
                                {
                                    ApplicationCore.LoginedAddresses.Add(IPAddress.Parse(conn.RemoteIPAddress));
                                }

                                if ((CZGVersion)conn.ServVersion > max)
                                    conn.Send(PutModBusPacket.ToArray(0, Commands.ClientIdentificatian, 10000, 0, null), 0);
                                else
                                    conn.Send(PutModBusPacket.ToArray(0, Commands.PingHostApp, 10000, 0, null), 0);
                            }
                        }
                    }
                    break;

                case Messages.AuthorizationAllowed:
                    // The logged user name is the one set by the last EnterToSystem call.
                    Log.Info(string.Format(Properties.Resources.BaseApplication_HandleResponse_Пользователь__0__авторизован_, userName));
                    try
                    {
                        var authConn = connection;
                        if (authConn != null)
                        {
                            // The same version split as for the service packet, sent after a
                            // successful login.
                            if ((CZGVersion) authConn.ServVersion > new CZGVersion(2, 1, 3, 4))
                            {
                                authConn.Send(PutModBusPacket.ToArray(0, Commands.ClientIdentificatian, 10000, 0, null), 0);
                            }
                            else authConn.Send(PutModBusPacket.ToArray(0, Commands.PingHostApp, 10000, 0, null),0);
                        }
                    }
                    catch (SerializationException e)
                    {
                        DebugManager.AppendDebugMessageWithLevel(Properties.Resources.BaseApplication_HandleResponse_Ошибка_десериализации_объектов_БД_, e,
                            DebugLevel.SystemMessage);
                    }
                    catch (InvalidCastException e)
                    {
                        DebugManager.AppendDebugMessageWithLevel(Properties.Resources.BaseApplication_HandleResponse_Ошибка_преобразования_объектов_БД_, e,
                            DebugLevel.SystemMessage);
                    }
                    break;


                case Messages.AuthorizationDenied:
                    Log.Info(Properties.Resources.BaseApplication_HandleResponse_Пользователь__0__не_авторизован_,
                        userName);
                    break;

                // A packet read error triggers a fresh login attempt on the same connection.
                case Messages.ErrorReadingPacket:
                    EnterToSystem(connection);
                    break;
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Empty hooks for subclasses, each called from the matching core event handler below.
        /// </summary>
        public virtual void OnConnect(ConnectEventArgs e)
        { }

        public virtual void OnDisconnect(DisconnectEventArgs e)
        { }

        public virtual void OnMessage(MessageEventArgs e)
        { }

        public virtual void OnConfigLoaded(BaseTerminal terminal)
        { }

        public virtual void OnConfigUpdated(BaseTerminal terminal)
        { }

        public virtual void OnBeforeDeleteTerminal(BaseTerminal terminal)
        { }

        public virtual void OnBeforeInitializeTerminal(Terminals.TerminalE3.InitEventHandlerArgs e)
        { }

        public virtual void OnRegistratorRefreshed(Registratorr reg)
        { }

        /// <summary>
        /// Releasing the wait event first lets a timer thread blocked in RequestRegistratorEvents
        /// continue before the timers are disposed. An override that skips this base method leaves
        /// both timers running.
        /// </summary>
        public virtual void OnDestroyApplication()
        {
            // поставить событие для - выхода из процесса кернела  
            if (!_requestReadEvents.IsSet)
                _requestReadEvents.Set();

            // закрыть режимы соединений
            if (_timerConnections != null)
                _timerConnections.Dispose();

            // закрыть режим запроса обновления осциллограм
            if (_timerEventsReader != null)
                _timerEventsReader.Dispose();
        }

        #endregion

        #region Core events
        private void ApplicationCore_ConnectHandler(object sender, ConnectEventArgs e)
        {
            OnConnect(e);
        }

        private void ApplicationCore_DisconnectHandler(object sender, DisconnectEventArgs e)
        {
            OnDisconnect(e);
        }

        private void ApplicationCore_MessageHandler(object sender, MessageEventArgs e)
        {
            OnMessage(e);
        }

        private void ApplicationCore_ConfigLoadedHandler(object sender, BaseTerminal term)
        {
            Log.Info(Common.Properties.Resources.Melrevio_ARM_Debug_LoadConfigSuccess);
            
            var trmnl = term as Terminals.TerminalE3.Terminal;
            if (trmnl != null)
            {
                // Запуск обработчика записей регистратора
                if ((CZGVersion)trmnl.tcpConnection.ServVersion >= new CZGVersion(3, 0, 0, 0) && trmnl.Registrator!=null)
                    trmnl.Registrator.ProcessDoneHandler += Registrator_ProcessDoneHandler;

                Log.Info(Common.Properties.Resources.Melrevio_ARM_StrConfigFilesLoaded,trmnl.GetCaption());
            }

            OnConfigLoaded(term);
        }

        private void ApplicationCore_ConfigUpdatedHandler(object sender, BaseTerminal terminal)
        {
            var trmnl = terminal as Terminals.TerminalE3.Terminal;
            // Terminals that are not E3 return here and never reach OnConfigUpdated, unlike the
            // config-loaded path.
            if (trmnl == null) return;

            // As in the config-loaded path, a terminal without a registrator is skipped.
            if ((CZGVersion)trmnl.tcpConnection.ServVersion >= new CZGVersion(3, 0, 0, 0) && trmnl.Registrator != null)
                trmnl.Registrator.ProcessDoneHandler += Registrator_ProcessDoneHandler;
            
            OnConfigUpdated(terminal);
        }

        private void ApplicationCore_BeforeDeleteTerminalHandler(object sender, BaseTerminal terminal)
        {
            // E3 terminals are logged and disposed before removal, TerminalE1 terminals are only
            // logged, and other types go straight to the hook.
            var trmnl = terminal as Terminals.TerminalE3.Terminal;
            if (trmnl != null)
            {
                Log.Info(Common.Properties.Resources.Melrevio_ARM_StrLostTerm + " {0}", trmnl.GetCaption());
                trmnl.Dispose();
            }
            else
            {
                var trmnlE102 = terminal as TerminalE1;
                if (trmnlE102 != null)
                {
                    Log.Info(Common.Properties.Resources.Melrevio_ARM_StrLostTerm + " {0}", trmnlE102.GetCaption());
                }
            }

            OnBeforeDeleteTerminal(terminal);
        }

        private void ApplicationCore_BeforeInitializeTerminal(object sender, Terminals.TerminalE3.InitEventHandlerArgs e)
        {
            OnBeforeInitializeTerminal(e);
        }

        private void ApplicationCore_EndOperationHandler(object sender, CoreEventArgs e)
        {
            // Only file-operation results are examined. Error messages are logged with the file
            // name, while success and all other messages are ignored.
            var fop = (e as FileOpEventArgs);

            if (fop != null)
                switch (e.Packet.Message)
                {
                    case Messages.FileDeleteSuccess:
                    case Messages.OpenFileExclusivelySucceed:
                    case Messages.PollRegistratorResponse:
                    case Messages.RightsGranted:
                    case Messages.FileSize:
                    case Messages.FileChangeData:
                    case Messages.FileChangeTime:
                    case Messages.FileClearNullFilsSucsess:
                    case Messages.FileCreateSuccess:
                    case Messages.FileMoveSuccess:
                    case Messages.FileCopyDirSuccess:
                    case Messages.CzgShortInfo:
                    case Messages.MemoryCheck:
                        break;

                    case Messages.FileCreateError:
                    case Messages.FileAlreadyOpenException:
                    case Messages.GetFileExceptionNotFound:
                    case Messages.FileDeleteError:
                    case Messages.FileMoveException:
                    case Messages.FileSizeError:
                    case Messages.FileClearNullFilesErr:
                    case Messages.SystemException:
                    case Messages.CheckingFileFaid:
                    case Messages.CZGVersionDiscordanceRM:
                        Log.Error(Common.Properties.Resources.Melrevio_ARM_StrFileOperationError + fop.FileName);
                        break;

                    default:
                        break;
                }
        }

        private void ApplicationCore_BeginOperationHandler(object sender, CoreEventArgs e)
        {
        }

        #endregion

        #region Work with analog for registrators
        
        /// <summary>
        /// Registrator refresh done event.
        /// </summary>
        /// <param name="sender">Registrator refresh source.</param>
        /// <param name="e">Events.</param>
        void Registrator_ProcessDoneHandler(object sender, ProcessEventArgs e)
        {
            // Each registrator calls this when it finishes. The hook runs first, then the busy
            // flag is recomputed across all E3 terminals. If any registrator is still InProcess,
            // the waiting reader stays blocked.
            OnRegistratorRefreshed(sender as Registratorr);
            
            // Флаг запроса обновления
            // Setting request state for all registrators
            var terminals = ApplicationCore.Terminals.E3TerminalsArray();
            // The terminal array is fetched fresh here, so the check covers the terminals as they
            // stand now, not those present when the refresh began.
            _regRequestSend = terminals.Any(t => t.Registrator != null && t.Registrator.InProcess);

            // Key event for new event requests
            // Запуск автоматического обновления следующих записей
            if (!_regRequestSend)
                _requestReadEvents.Set();
        }

        /// <summary>
        /// Events read method.
        /// </summary>
        private void RequestRegistratorEvents(object state)
        {
            //Проверка на запущенный процесс
            // Checks of busy state.
            if (_regRequestSend)
                return;

            // Start time
            _requestEventsStartTime = DateTime.UtcNow;
            // Request timeout flag.
            _isTimeoutedRequestEvents = false;
            // Reset read event
            if(_requestReadEvents.IsSet)
                _requestReadEvents.Reset();

            // At most one refresh starts per tick: once a registrator begins refreshing, the flag
            // set after Refresh makes the loop skip every remaining terminal.
            try
            {
                //Получаем список всех терминалов
                var terminals = ApplicationCore.Terminals.E3TerminalsArray();
                // Terminals without a registrator, or whose registrator is already InProcess, are
                // passed over.
                foreach (var t in terminals)
                {
                    if (!_regRequestSend && t.Registrator != null)
                    {
                        if (!t.Registrator.InProcess)
                        {
                            // Start refreshing
                            t.Registrator.Refresh(this, 0);
                            _regRequestSend = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                DebugManager.AppendDebugMessageWithLevel(Properties.Resources.BaseApplication_RequestRegistratorEvents_Ошибка_при_запросе_регистратора_, e,
                    DebugLevel.OscillMessage);
            }

            // No refresh was started, so there is nothing to wait for.
            if (!_regRequestSend)
                return;

            // permanent checks timeout events 
            var timeoutTimer = new Timer(RequestEventsTimeoutTimerMethod, null, 0, 3000);

            // Стопор на 5 минут для выполнения всех Registrator_ProcessDoneHandler
            // waiting for all progress 
            _requestReadEvents.Wait();

            // Caused by next operation
            // Стопор больше не поднят, запускаем его ещё раз (для запуска следующей записи)
            _requestReadEvents.Reset();

            // stop timer
            timeoutTimer.Dispose();

            // anyway
            _regRequestSend = false;

            // The timeout flag tells a timed-out wait apart from one released by completion or
            // shutdown, and only timeouts are logged.
            if (_isTimeoutedRequestEvents) // Значит мы вышли по тайм-ауту
                Log.Info(Properties.Resources.BaseApplication_RequestRegistratorEvents_Вышел_тайм_аут_опроса_событий_терминала_);
        }

        /// <summary>
        /// Watches for timeout events read.
        /// </summary>
        private void RequestEventsTimeoutTimerMethod(object state)
        {
            // Check for timeout state
            if (DateTime.UtcNow.Subtract(_requestEventsStartTime).TotalSeconds > RequestEventsTimeout)
            {
                // Runs at once and every 3 s while the wait lasts. Once 300 s have passed since
                // the start, it releases the waiting thread, marks the timeout and clears the busy
                // flag.
                _requestReadEvents.Set();
                _isTimeoutedRequestEvents = true;
                _regRequestSend = false;
            }
        }

        #endregion

        #region Dispose

        public void Dispose()
        {
            // Disposal only runs the destroy hook, which releases the events wait and stops both
            // timers.
            OnDestroyApplication();
        }

        #endregion
    }
}
