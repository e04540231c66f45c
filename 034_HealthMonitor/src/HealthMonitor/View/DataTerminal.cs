/*
 * Keeps one terminal's connection alive for the view. It builds a connection from the line
 * settings, loads the terminal's description, creates the terminal object, asks the user to
 * authorize when the terminal is protected, then loads configuration and opens a per-connection
 * NLog file. Progress is recorded in a ConnectedTerminalStateViewModel, which checks each
 * ChangeState call against a fixed transition table and whose change callback feeds back into this
 * class. A one-shot System.Threading.Timer re-arms itself at the end of each tick: it probes a
 * Connected terminal and starts Reconnecting after a lost connection. Connect, reconnect and
 * disconnect work is handed to Utility.CreateAndStartThreadWithSaveCulture, while _termLockObj
 * serializes timer probes, description and configuration loads, and Close.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Arm4.Model;
using Arm4.View;
using Arm4.View.Mini;
using Cfg.Properties;
using Melrevio.Base;
using Melrevio.CZGLib.CZG;
using Telerik.Windows.Controls;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace HealthMonitor.View
{
    /// <summary>Данные файла терминала</summary>
    class DataTerminal : ViewModelBase
    {
        /// <summary>Получить имя лог файла</summary>
        public string TaskLogFileName { get { return "TaskLog.txt"; } }
        /// <summary>Таймер</summary>
        private Timer _timer;
        /// <summary>Интервал таймера</summary>
        private int _timerInterval;
        /// <summary>нормальый интервал таймера</summary>
        readonly int _timerNormalInterval = 1000;
        /// <summary>Описание файла определённого терминала</summary>
        private TermDescription _description;
        /// <summary>Объект синхронизации</summary>
        private readonly object _termLockObj = new object();
        /// <summary>Терминал</summary>
        public TerminalBase Terminal { get; private set; }
        /// <summary>Признак, что произошло соединение(для индикатора)</summary>
        private bool _hasConnected;
        /// <summary>Команда подключения</summary>
        private ICommand _connectingCommand;

        /// <summary>Команда подключения</summary>
        public ICommand ConnectingCommand
        {
            get
            {
                // Created lazily once and cached. The command ignores its parameter, marks the
                // line as enabled so UpdateLineSettings will restart it after a settings change,
                // then starts Connecting.
                return _connectingCommand ??
                    (_connectingCommand = new DelegateCommand(o =>
                        {

                            if(!IsEnabled)
                            {
                                IsEnabled=true;
                            }
                         Connecting();
                        }));
                
            }
        }
        /// <summary>Команда отключения</summary>
        private ICommand _disconnectingCommand;

        /// <summary>Команда отключения</summary>
        public ICommand DisconnectingCommand
        {
            get
            {
                if (_disconnectingCommand == null)
                {
                    _disconnectingCommand = new DelegateCommand(o =>
                        {
                            // IsEnabled is cleared before the disconnect starts, so a later
                            // settings change does not make UpdateLineSettings reconnect this
                            // line.
                            IsEnabled = false;
                            Disconnecting();
                    });
                }
                return _disconnectingCommand;
            }
        }
        /// <summary>Признак, что произошло подключение</summary>
        public bool HasConnected { get
        {
            return _hasConnected;
        }
        private set
        {
            _hasConnected = value;
            // ConnectedLed is derived from HasConnected, so its change is raised as well; without
            // it the indicator would keep its old colour.
            OnPropertyChanged("HasConnected");
            OnPropertyChanged("ConnectedLed");
        } }
        /// <summary>Настройка линии</summary>
        public LineSettings LineSettings { get; private set; }
        /// <summary>Свойства соединения выбранного терминала</summary>
        public bool IsEnabled
        {
            get
            {
                // The flag is stored on the line's connection data, not in a field of this class,
                // so replacing the line settings also changes what this returns.
                return LineSettings.TermConnectionData.IsEnabled;
            }
            private set
            {
                LineSettings.TermConnectionData.IsEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }
        /// <summary>Состояние LED идикатора</summary>
        public ServiceLEDState ConnectedLed { get { return HasConnected && State.IsConnected ? ServiceLEDState.Good : ServiceLEDState.Warn; } }

        /// <summary>
        /// Connection state machine, created in the constructor with ChangedStateTerminalAction as
        /// its change callback and read by the timer and every connect path.
        /// </summary>
        public ConnectedTerminalStateViewModel State { get; set; }
        public string ConnectionTypeName
        {
            get
            {
                // Ethernet is shown as "TCP/IP"; other connection types show their enum name.
                return LineSettings.TermConnectionData.ConnectionType == ConnectionType.Ethernet
                    ? "TCP/IP"
                    : LineSettings.TermConnectionData.ConnectionType.ToString();
            }
        }
        public string Address {
            get {
                var info = LineSettings.TermConnectionData;
                // Ethernet through a gate shows the gate endpoint, then "->", then the terminal
                // endpoint. Ethernet without a gate shows "address:port". Any other type shows the
                // raw address.
                switch (info.ConnectionType) {
                    case ConnectionType.Ethernet:
                        if (info.HasGate)
                            return string.Format("{0}:{1} -> {2}:{3}", info.GateIpAddress, info.GatePort,
                                                 info.Address, info.Port);
                        else
                            return string.Format("{0}:{1}", info.Address, info.Port);
                    default:
                        return info.Address;
                }
            }
        }
        public string ConnectionName
        {
            // A configured name wins. Otherwise the caption is built from the loaded description
            // and terminal, and it is empty until LoadDescription has succeeded.
            get { return LineSettings.TermConnectionData.HasName ? LineSettings.TermConnectionData.Name : GetDefaultCaption(); }
        }
        public bool IsConnectionTypeEthernet
        {
            get { return LineSettings.TermConnectionData.ConnectionType == ConnectionType.Ethernet; }
        }

        public bool IsMouseOver { get; set; }

        private ICommand _mouseOverCommand;

        public ICommand MouseOverCommand
        {
            get 
            {
                if (_mouseOverCommand == null)
                {
                    _mouseOverCommand = new DelegateCommand(state =>
                                                                {
                                                                    // Only a boxed true sets the flag; null, false or a
                                                                    // non-bool parameter clears it.
                                                                    IsMouseOver = state is bool && (bool) state;
                                                                     OnPropertyChanged("IsMouseOver");
                                                                });
                }
                return _mouseOverCommand;
            }
        }

        /// <summary>Создает экземпляр класса DataTerminal</summary>
        /// <param name="lineSettings">Настройка линии</param>
        public DataTerminal(LineSettings lineSettings)
        {
            LineSettings = lineSettings;
            // The state callback is wired before the timer is created, so even the first
            // transition to Connected resets the timer interval.
            State = new ConnectedTerminalStateViewModel {ChangedStateAction = ChangedStateTerminalAction};
            _timerInterval = _timerNormalInterval;
            // A period of -1 makes the timer one-shot, with the first tick after 1000 ms. OnTimer
            // re-arms it with Change at the end of each tick, and ResetToNormalTimerInterval can
            // also re-arm it.
            _timer = new Timer(OnTimer, null, _timerInterval, -1);
        }

        /// <summary>Получить по умолчанию подпись</summary>
        private string GetDefaultCaption()
        {
            // Returns empty until a description has been loaded.
            if (_description == null)
                return string.Empty;
            // The terminal address is zero-padded to three digits; for example, TermAddr 7 gives
            // "(007)".
            var form = "(" + _description.TermAddr.ToString().PadLeft(3, '0') + ")";
            var multyKit = Terminal as T200;
            // For a T200 whose client configuration is loaded, the caption comes from the client
            // data instead of the description.
            if (multyKit != null && multyKit.Config != null && multyKit.Config.Client != null)
            {
                var client = multyKit.Config.Client;
                // A half other than Unique appends "_", Resources.Kit, "_" and the half's numeric
                // value as two digits; for example, value 2 ends the suffix with "_02". Unique
                // appends nothing.
                var detailKit = client.Half != EHalf.Unique
                                    ? string.Format("_{0}_{1}", Resources.Kit, ((int) client.Half).ToString("00"))
                                    : string.Empty;
                return string.Format("{0} {1} {2} {3}{4}", form, client.ProtectObject, client.Name,
                                     client.Num, detailKit);
            }
            // Otherwise, for example for a TerminalMini or for a T200 before configuration, the
            // description's protected object, name and number follow the address.
            return string.Format("{0} {1} {2} {3}", form, _description.ProtectedObj,
                                                    _description.Name,
                                                    _description.Num);
        }
        /// <summary>Таймер</summary>
        /// <param name="state">Состояние</param>
        private void OnTimer(object state)
        {
            // Timer callbacks run on a thread-pool thread, so the user's language is applied
            // before any resource strings are formatted.
            Utility.SetCurrentCulture(BaseUserSettings.Instance.Language);
            // Holding _termLockObj keeps the probe from running at the same time as
            // LoadDescription, LoadConfiguration or Close.
            lock (_termLockObj)
            {
                // States other than Connected and LostConncetion match no case, so the tick does
                // nothing and re-arms with the last interval.
                switch (State.ConnectedState)
                {
                    case ConnectedTerminalState.Connected:
                        // Up to three presence probes with a 100 ms timeout each. For example,
                        // fail, fail, succeed ends with result true and errorCounter 0, while
                        // three failures end with result false. A null Terminal, Connection or
                        // Client also counts as a failure.
                        int errorCounter = 3;
                        bool result;
                        //Добавлена попытка не с первого раза послать запрос, а с трех с таймаутом 100мс
                        do
                        {
                            result = Terminal != null && Terminal.Connection != null &&
                                     Terminal.Connection.Client != null && Terminal.Connection.Client.IsPresent(100);
                            errorCounter--;
                        } while (!result && errorCounter > 0);
                        HasConnected = result;
                        // PayloadAction runs on every Connected tick, including one whose probe
                        // just failed, and before the state is changed.
                        PayloadAction();
                        if (!HasConnected)
                        {
                            // On failure the state moves to LostConncetion and the terminal is
                            // disposed; the next tick in that state starts Reconnecting.
                            State.ChangeState(ConnectedTerminalState.LostConncetion);
                            Close();
                            Update();
                        }
                        // A healthy link is probed every 1000 ms; after a failure the next tick
                        // waits the user-configured LostConnectionInterval.
                        _timerInterval = HasConnected ? _timerNormalInterval : HealthMonitorUserSettings.Inst.LostConnectionInterval;
                        break;
                    case ConnectedTerminalState.LostConncetion:
                        Reconnecting();
                        _timerInterval = HealthMonitorUserSettings.Inst.LostConnectionInterval;
                        break;
                }
            }
            // The null check skips re-arming once Dispose has cleared the field.
            if (_timer != null)
                _timer.Change(_timerInterval, Timeout.Infinite);
        }

        /// <summary>
        /// Вернуть таймер к интервалу обычному
        /// </summary>
        private void ResetToNormalTimerInterval()
        {
            // Called when the state becomes Connected, so the first probe comes 1000 ms later
            // rather than after LostConnectionInterval. _timerInterval is not changed here; the
            // next tick recomputes it.
            if (_timer != null)
                _timer.Change(_timerNormalInterval, Timeout.Infinite);
        }

        /// <summary>Выполняет подключение</summary>
        public void Connecting()
        {
            Utility.CreateAndStartThreadWithSaveCulture(() =>
            {
                // Connecteding is a valid next state only from Disconnected, QueueСonnection or
                // ErrorLoad. From any other state ChangeState logs an error but still sets it.
                State.ChangeState(ConnectedTerminalState.Connecteding);

                // An unsupported connection type gives a null connection. LoadDescription then
                // fails, and the error message falls back to the Address property.
                var connection = CreateTermConnection(LineSettings.TermConnectionData);
                Exception exc;
                if (!LoadDescription(connection, out exc))
                {
                    // сообщить, что подключиться не удалось
                    Logging.InfoVisible(string.Format(Resources.ErrorConnectingTo01, connection != null ? connection.Client.Address : Address, exc.Message));
                    State.ChangeState(ConnectedTerminalState.ErrorLoad);
                    return;
                }
                
                CreateTerminal(connection);
                // A protected terminal stops in Autorization; configuration is loaded later by
                // Autorization after the user logs in.
                if (connection.Description.ProtectLevel != Melrevio.Common.ModbusProtectLevel.None)
                {
                    State.ChangeState(ConnectedTerminalState.Autorization);
                    return;
                }
                else
                {
                    // Without protection the configuration loads at once. Success sets Connected,
                    // whose callback resets the timer so polling starts.
                    if (!LoadConfiguration(out exc))
                    {
                        // сообщить, что подключиться не удалось
                        Logging.InfoVisible(string.Format(Resources.ErrorConnectingTo01, connection.Client.Address, exc.Message));
                        State.ChangeState(ConnectedTerminalState.ErrorLoad);
                        return;
                    }
                    else
                    {
                        State.ChangeState(ConnectedTerminalState.Connected);
                        Update();
                        return;
                    }
                }
            });
        }

        /// <summary>Создать соединение терминала</summary>
        /// <param name="termConnectionData">Данные соединения терминала</param>
        /// <returns>Соединение терминала</returns>
        private static TermConnection CreateTermConnection(TermConnectionData termConnectionData)
        {
            if (termConnectionData.ConnectionType == ConnectionType.Ethernet)
            {
                // The gate case uses a separate constructor that takes the gate IP and port; the
                // direct case passes the terminal port last.
                return termConnectionData.HasGate 
                       ? new TermConnection(termConnectionData.Address, (int) termConnectionData.Port, 0,termConnectionData.GateIpAddress,  termConnectionData.GatePort) 
                       : new TermConnection(ConnectionType.Ethernet, termConnectionData.Address, 0, 0, (int) termConnectionData.Port);
            }
            if (termConnectionData.ConnectionType == ConnectionType.CAN)
            {
                return new TermConnection(ConnectionType.CAN, termConnectionData.Address, 0, 921600, 502);
            }
            if (termConnectionData.ConnectionType == ConnectionType.ModBus)
            {
                return new TermConnection(ConnectionType.ModBus, termConnectionData.Address, (int) termConnectionData.ModbusAddress, termConnectionData.ComSpeed, 502);
            }
            // Any other connection type yields null, which callers meet only through
            // LoadDescription's failure path.
            return null;
        }

        /// <summary>Выполняет отключение</summary>
        public void Disconnecting(Action afterDisconnectionAction = null)
        {
            Utility.CreateAndStartThreadWithSaveCulture(() =>
                {
                    // From Disconnected, QueueСonnection, Connecteding or Disconnecting the check
                    // fails, nothing happens, and afterDisconnectionAction is not run either.
                    if (State.ValidationChangeState(ConnectedTerminalState.Disconnecting))
                    {
                        State.ChangeState(ConnectedTerminalState.Disconnecting);
                        // Close disposes the terminal under _termLockObj, so it cannot run in the
                        // middle of a timer probe.
                        Close();                        
                        Update();
                        State.ChangeState(ConnectedTerminalState.Disconnected);
                        GC.Collect();
                        // Runs last, after Disconnected is set, so passing Connecting (as
                        // UpdateLineSettings does) starts from a state where Connecteding is
                        // valid.
                        if (afterDisconnectionAction != null)
                            afterDisconnectionAction();
                    }
                });
        }

        /// <summary>Подключение к терминалу</summary>
        public void Reconnecting()
        {
            Utility.CreateAndStartThreadWithSaveCulture(() =>
                {
                    State.ChangeState(ConnectedTerminalState.Reconnecting);
                    var connection = CreateTermConnection(LineSettings.TermConnectionData);
                    Exception exc;
                    // Failures return to LostConncetion without a message, so the timer tries
                    // again after LostConnectionInterval.
                    if (!LoadDescription(connection, out exc))
                    {
                        State.ChangeState(ConnectedTerminalState.LostConncetion);
                        return;
                    }

                    CreateTerminal(connection);
                    if (connection.Description.ProtectLevel != Melrevio.Common.ModbusProtectLevel.None)
                    {
                        State.ChangeState(ConnectedTerminalState.Autorization);
                        return;
                    }
                    else
                    {
                        if (!LoadConfiguration(out exc))
                        {
                            State.ChangeState(ConnectedTerminalState.LostConncetion);
                            return;
                        }
                        else
                        {
                            State.ChangeState(ConnectedTerminalState.Connected);
                            // HasConnected is set here because the timer sets it only on its next
                            // Connected tick; without it the LED would show Warn until then.
                            HasConnected = true;
                            Update();
                            return;
                        }
                    }
                });
        }

        /// <summary>Обновить настройки линии</summary>
        /// <param name="newLineSettings">новые настройки поключения</param>
        public void UpdateLineSettings(LineSettings newLineSettings)
        {
            // Computed before LineSettings.Update, while the old connection data can still be
            // compared with the new data.
            bool duplicate = !LineSettings.TermConnectionData.CheckDuplicateConncetionData(newLineSettings.TermConnectionData);
            LineSettings.Update(newLineSettings);

            // Only an enabled line whose check set the flag is restarted. Connecting is passed as
            // the after-disconnect action, so it runs only once the disconnect has finished.
            if (IsEnabled && duplicate)
                Disconnecting(Connecting);

            // Raised in every case, because the name, address and type may all have changed.
            Update();
        }
        /// <summary>Загрузить файл описания терминала по указанной дороге</summary>
        /// <param name="connection">Соединение</param>
        /// <param name="loadException">Ошибка загрузки</param>
        /// <returns>Возвращает true, если загрузка прошла успешно</returns>
        private bool LoadDescription(TermConnection connection, out Exception loadException)
        {
            try
            {
                lock (_termLockObj)
                {
                    // _description is replaced under the same lock that OnTimer, LoadConfiguration
                    // and Close use.
                    _description = connection.GetDescription();
                }
                loadException = null;
                return true;
            }
            catch (Exception e)
            {
                loadException = e;
                // A failed connection is disposed here, so callers must not reuse it. A null
                // connection also lands here, because calling GetDescription on null throws.
                if (connection != null)
                    connection.Dispose();

                return false;
            }
        }
        /// <summary>Загрузить конфигурацию</summary>
        /// <param name="loadException">Ошибка загрузки</param>
        /// <returns>Возвращает true, если загрузка прошла успешно</returns>
        private bool LoadConfiguration(out Exception loadException)
        {
            try
            {
                loadException = null;
                // With no terminal the method returns false and the exception stays null.
                if (Terminal == null)
                    return false;
                lock (_termLockObj)
                {
                    Terminal.LoadConfigurationCommand();

                    // The task log is created only after configuration loads, because
                    // ConnectionName can use the T200 client data and GetDataPath supplies the
                    // file location.
                    CreateTaskLog(Terminal.GetDataPath(TaskLogFileName));
                }
                
                return true;
            }
            catch (Exception e)
            {
                loadException = e;
                // On failure only the terminal's connection is disposed; Terminal itself stays
                // assigned.
                if (Terminal != null && Terminal.Connection != null)
                    Terminal.Connection.Dispose();
                return false;
            }
        }
        /// <summary>Cоздать терминал</summary>
        /// <param name="connection">Соединение с терминалом</param>
        private void CreateTerminal(Arm4.Model.TermConnection connection)
        {
            // The previous terminal is only uninitialized here, not disposed.
            if (Terminal != null)
                Terminal.OnUninitializing(false);
            // Relies on the _description that LoadDescription has just set: IsUso selects
            // TerminalMini, otherwise T200.
            if (_description.IsUso)
                Terminal = new TerminalMini(connection);
            else
                Terminal = new T200(connection);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The timer is stopped and its field cleared first; OnTimer checks this field before
            // re-arming.
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
            if (Terminal != null)
            {
                    Terminal.Dispose();

                Terminal = null;
            }
            State.Dispose();
        }

        /// <summary>Закрыть терминал</summary>
        protected virtual void Close()
        {
            // Shares the lock with the timer probe. Terminal is left null, which the probe counts
            // as a failed presence check.
            lock (_termLockObj)
            {
                if (Terminal != null)
                    Terminal.Dispose();
                Terminal = null;
            }
        }

        /// <summary>
        /// Лог подключения к терминалу
        /// </summary>
        private Logger TaskLog { get; set; }

        /// <summary>
        /// Создаем лог подключения к терминалу
        /// </summary>
        /// <param name="logFileName">Имя лога</param>
        private void CreateTaskLog(string logFileName)
        {
            // Targets are keyed by ConnectionName, so reconnecting the same line reuses its
            // existing file target instead of adding another.
            var targetExist = LogManager.Configuration.FindTargetByName(ConnectionName);
            if (targetExist == null)
            {
                // Files roll over above 1048576 bytes (1 MiB), keeping at most two archives.
                // KeepFileOpen false makes NLog reopen the file for each write.
                var target = new FileTarget
                                 {
                                     FileName = logFileName,
                                     Layout = "${longdate} | ${level:uppercase=true} | ${message}",
                                     Name = ConnectionName,
                                     ArchiveAboveSize = 1048576,
                                     MaxArchiveFiles = 2,
                                     ConcurrentWrites = true,
                                     KeepFileOpen = false
                                 };
                LogManager.Configuration.AddTarget(target.Name, target);
                // The rule's logger-name pattern is the target name, so only the logger fetched
                // below with the same ConnectionName writes to this file, at Trace level and
                // above.
                LogManager.Configuration.LoggingRules.Add(new LoggingRule(target.Name, LogLevel.Trace, target));
                // Existing loggers must be reconfigured for the new rule to apply to them.
                LogManager.ReconfigExistingLoggers();
            }
            TaskLog = LogManager.GetLogger(ConnectionName);
        }

        /// <summary>
        /// Записать сообщение в журнал задачи
        /// </summary>
        /// <param name="msg">Сообщение</param>
        /// <param name="data">Данные сообщения</param>
        public void WriteInfoInTaskLog(string msg, string data = null)
        {
            // Messages are dropped until CreateTaskLog has run. With no data the text is the
            // message followed by a trailing space.
            if (TaskLog != null) TaskLog.Info(string.Format("{0} {1}", msg, data));
        }

        /// <summary>
        /// Записать ошибку в журнал задачи
        /// </summary>
        /// <param name="msg">Сообщение</param>
        public void WriteErrorInTaskLog(string msg)
        {
            if (TaskLog != null) TaskLog.Error(msg);
        }

        /// <summary>Обновить данные</summary>
        public virtual void Update()
        {
            // ConnectedLed is included because it also depends on State, whose own changes do not
            // raise it here.
            OnPropertyChanged("ConnectionTypeName");
            OnPropertyChanged("Address");
            OnPropertyChanged("ConnectionName");
            OnPropertyChanged("ConnectedLed");
        }

        protected virtual void ChangedStateTerminalAction(ConnectedTerminalState oldState, ConnectedTerminalState newState)
        {
            // Runs inside ConnectedState's setter, after all the state property notifications.
            if (newState == ConnectedTerminalState.Connected)
            {
                ResetToNormalTimerInterval();
            }
        }

        /// <summary>
        /// Empty hook, called by OnTimer under _termLockObj on each Connected tick after
        /// HasConnected has been updated.
        /// </summary>
        protected virtual void PayloadAction()
        {
            
        }

        /// <summary>Авторизация пользователя на терминале и загрузка конфигурации</summary>
        public void Autorization()
        {
            // Acts only in the Autorization state with a live terminal connection.
            if (Terminal == null || Terminal.Connection == null || !State.IsAutorization)
                return;

            Exception exc;
            // The description is reloaded over the existing connection; on failure LoadDescription
            // disposes that connection.
            if (!LoadDescription(Terminal.Connection, out exc))
            {
                // сообщить, что подключиться не удалось
                Logging.InfoVisible(string.Format(Resources.ErrorConnectingTo01, Terminal.Connection.Client.Address, exc.Message));
                State.ChangeState(ConnectedTerminalState.ErrorLoad);
                return;
            }

            // The dialog checks the entered credentials through ValidateUserData.
            var confirmView = new WriteConfirmView(Resources.User, null, true, false, true) {Terminal = Terminal};
            confirmView.UserDataValidationHandler += ValidateUserData;
            DialogService.ShowDialog(confirmView);

            // A null Terminal.User after the dialog ends the method and leaves the state at
            // Autorization.
            if (Terminal.User == null)
                return;

            // Configuration is then loaded through the same thread helper that Connecting uses,
            // with the same error handling.
            Utility.CreateAndStartThreadWithSaveCulture(() =>
                {
                    State.ChangeState(ConnectedTerminalState.Connecteding);
                    Exception loadExc;
                    if (!LoadConfiguration(out loadExc))
                    {
                        // сообщить, что подключиться не удалось
                        Logging.InfoVisible(string.Format(Resources.ErrorConnectingTo01, Terminal.Connection.Client.Address, loadExc.Message));
                        State.ChangeState(ConnectedTerminalState.ErrorLoad);
                        return;
                    }
                    State.ChangeState(ConnectedTerminalState.Connected);
                    Update();
                });
        }

        /// <summary>Проверка логина и пароля пользователя на терминале</summary>
        /// <param name="login">Логин</param>
        /// <param name="password">Пароль</param>
        /// <param name="msg">Сообщение о результате</param>
        /// <returns>True, если авторизация прошла успешно</returns>
        private bool ValidateUserData(string login, string password, out string msg)
        {
            // Passes a new AuthorizationResult; the success flag and message come from
            // Terminal.Authorization.
            return Terminal.Authorization(new AuthorizationResult(), login, password, out msg);
        }
    }

    /// <summary>
    /// Класс для описания состояния подключения к терминалу
    /// </summary>
    class ConnectedTerminalStateViewModel : ViewModelBase
    {
        /// <summary>
        /// Делегат смены состояния соединения
        /// </summary>
        public Action<ConnectedTerminalState, ConnectedTerminalState> ChangedStateAction;
        /// <summary>
        /// Состояние подключения к терминалу
        /// </summary>
        private ConnectedTerminalState _connectedState;
        /// <summary>
        /// Состояние подключения к терминалу
        /// </summary>
        public ConnectedTerminalState ConnectedState
        {
            get
            {
                return _connectedState;
            }
            private set
            {
                // The old value is kept so that ChangedStateAction receives both the old and the
                // new state.
                ConnectedTerminalState old = _connectedState;
                _connectedState = value;
                // Every flag below is computed from the state, so each name is raised on every
                // change, even when the value is unchanged.
                OnPropertyChanged("ConnectedState");
                OnPropertyChanged("Name");
                OnPropertyChanged("VisibleInPanel");
                OnPropertyChanged("ConncetEnabled");
                OnPropertyChanged("IsDisconnected");
                OnPropertyChanged("IsErrorLoad");
                OnPropertyChanged("IsConnected");
                OnPropertyChanged("IsError");
                OnPropertyChanged("IsAutorization");
                OnPropertyChanged("IsLostConncetion");
                OnPropertyChanged("DisconnectEnabled");
                // The callback runs after the notifications, on the thread that called
                // ChangeState.
                if (ChangedStateAction != null)
                    ChangedStateAction(old, value);
            }
        }
        /// <summary>Видимость состояния в панели</summary>
        public bool VisibleInPanel
        {
            // Shown in the panel only for Connected, LostConncetion and Reconnecting.
            get { return ConnectedState == ConnectedTerminalState.Connected || ConnectedState == ConnectedTerminalState.LostConncetion || ConnectedState == ConnectedTerminalState.Reconnecting; }
        }
        /// <summary>Имя состояния</summary>
        public string Name
        {
            get
            {
                // Any state not listed here gets an empty name.
                switch (_connectedState)
                {
                    case ConnectedTerminalState.Disconnected:
                        return Resources.Disconnected;
                    case ConnectedTerminalState.QueueСonnection:
                        return Resources.QueueСonnection;
                    case ConnectedTerminalState.Connecteding:
                        return Resources.Connecteding;
                    case ConnectedTerminalState.ErrorLoad:
                        return Resources.ErrorLoad;
                    case ConnectedTerminalState.Connected:
                        return Resources.Connected;
                    case ConnectedTerminalState.LostConncetion:
                        return Resources.LostConncetion;
                    case ConnectedTerminalState.Reconnecting:
                        return Resources.Reconnecting;
                    case ConnectedTerminalState.Disconnecting:
                        return Resources.Disconnecting;
                    case ConnectedTerminalState.Autorization:
                        return Resources.AuthorizationRequired;
                }
                return string.Empty;
            }
        }
        /// <summary>Терминал подключен</summary>
        public bool IsConnected { get { return ConnectedState == ConnectedTerminalState.Connected; } }
        /// <summary>Терминал в состоянии ошибки</summary>
        public bool IsError { get { return IsErrorLoad || IsLostConncetion; } }
        /// <summary>Терминал отключен</summary>
        public bool IsDisconnected { get { return ConnectedState == ConnectedTerminalState.Disconnected; } }
        /// <summary>Ошибка загрузки файла</summary>
        public bool IsErrorLoad { get { return ConnectedState == ConnectedTerminalState.ErrorLoad; } }
        /// <summary>Потеря соединения</summary>
        public bool IsLostConncetion { get { return ConnectedState == ConnectedTerminalState.LostConncetion; } }
        /// <summary>Требуется авторизация</summary>
        public bool IsAutorization { get { return ConnectedState == ConnectedTerminalState.Autorization; } }
        /// <summary>Подключение доступно</summary>
        public bool ConncetEnabled { get { return IsDisconnected || IsErrorLoad; } }
        /// <summary>Отключение доступно</summary>
        public bool DisconnectEnabled
        {
            // Lists exactly the states from which ValidationChangeState allows Disconnecting.
            get { return ConnectedState == ConnectedTerminalState.Connected ||
                         ConnectedState == ConnectedTerminalState.ErrorLoad ||
                         ConnectedState == ConnectedTerminalState.LostConncetion ||
                         ConnectedState == ConnectedTerminalState.Reconnecting ||
                         ConnectedState == ConnectedTerminalState.Autorization; }
        }
        /// <summary>
        /// Делает смену состояния подключения
        /// </summary>
        /// <param name="newState">Новое состояние</param>
        public void ChangeState(ConnectedTerminalState newState)
        {
            // An invalid transition is logged as an error, but the new state is still set.
            // Disconnecting calls ValidationChangeState first so it can skip the work instead.
            if (!ValidationChangeState(newState))
                Logging.Error(string.Format(Resources.ErrorChangeState01, ConnectedState, newState));
            ConnectedState = newState;
        }
        /// <summary>
        /// Валидация смены подключения
        /// </summary>
        /// <param name="newState">Новое состояние</param>
        /// <returns>True если возможна смена состояния</returns>
        public bool ValidationChangeState(ConnectedTerminalState newState)
        {
            // Transition table: only listed pairs return true. For example, Connected to
            // Reconnecting is false, because Connected may only go to LostConncetion or
            // Disconnecting.
            switch (ConnectedState)
            {
                case ConnectedTerminalState.Disconnected:
                    if (newState == ConnectedTerminalState.QueueСonnection || 
                        newState == ConnectedTerminalState.Connecteding)
                        return true;
                    break;
                case ConnectedTerminalState.QueueСonnection:
                    if (newState == ConnectedTerminalState.Connecteding)
                        return true;
                    break;
                case ConnectedTerminalState.Connecteding:
                    if (newState == ConnectedTerminalState.ErrorLoad ||
                        newState == ConnectedTerminalState.Connected)
                        return true;
                    break;
                case ConnectedTerminalState.ErrorLoad:
                    if (newState == ConnectedTerminalState.QueueСonnection ||
                        newState == ConnectedTerminalState.Connecteding ||
                        newState == ConnectedTerminalState.Disconnecting)
                        return true;
                    break;
                case ConnectedTerminalState.Connected:
                    if (newState == ConnectedTerminalState.LostConncetion ||
                        newState == ConnectedTerminalState.Disconnecting)
                        return true;
                    break;
                case ConnectedTerminalState.LostConncetion:
                    if (newState == ConnectedTerminalState.Reconnecting ||
                        newState == ConnectedTerminalState.Disconnecting)
                        return true;
                    break;
                case ConnectedTerminalState.Reconnecting:
                    if (newState == ConnectedTerminalState.Connected ||
                        newState == ConnectedTerminalState.LostConncetion ||
                        newState == ConnectedTerminalState.Disconnecting)
                        return true;
                    break;
                case ConnectedTerminalState.Disconnecting:
                    if (newState == ConnectedTerminalState.Disconnected)
                        return true;
                    break;
                case ConnectedTerminalState.Autorization:
                    if (newState == ConnectedTerminalState.Connected ||
                        newState == ConnectedTerminalState.ErrorLoad ||
                        newState == ConnectedTerminalState.Disconnecting)
                        return true;
                    break;
            }
            // Reached for any target not listed under the current state.
            return false;
        }
    }
}
