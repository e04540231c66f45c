/*
 * Runs a gate that links device lines to network clients. The constructor hooks global exception
 * handlers, loads the XML settings from the etc folder, resolves the database file into a Jet OLE
 * DB connection string, creates the empty device and client lists and starts a ServerScaner on the
 * configured request and response ports. Run must come after construction: it shows the main form,
 * requires a user login, adds a tray icon and starts Connect on a worker task. Connect builds one
 * DeviceConnectionObj per line, opens the enabled ports and starts a five-second retry loop.
 * Device events are re-raised as DeviceConnectionMsg notifications, and settings changes add,
 * remove or update device connections under a lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Melrevio.CZGWpfPresentation.Views;
using Melrevio.Common;
using Melrevio.Gate.ClientConnection;
using Melrevio.Gate.DeviceConnection;
using Melrevio.Gate.DeviceConnection.PhysicalPort;
using Melrevio.Gate.Exceptions;
using Melrevio.Gate.Forms;
using Melrevio.Gate.Properties;
using Melrevio.Gate.ScanerService;
using NLog;
using Melrevio.UUtils;

namespace Melrevio.Gate
{
    public class Gate : IDisposable
    {
        /// <summary>
        /// File name joined with GatePathSettings.EtcFolder in the constructor to locate the
        /// settings that LoadSettings reads.
        /// </summary>
        private const string DefaultSettingFileName = "GateSettings.xml";
        /// <summary>
        /// Static logger named "gate", shared by all instances; LogUtil.ReConfigureLogging is
        /// applied to it in the constructor and again in Run after login.
        /// </summary>
        public static Logger Log = LogManager.GetLogger("gate");
        #region Fields

        /// <summary>
        /// Cancelled only in Dispose; its token ends the TryConnect loop, and passing it to
        /// StartNew keeps that task from starting once cancellation has already happened.
        /// </summary>
        private readonly CancellationTokenSource tryConnectTokenSource = new CancellationTokenSource();
        /// <summary>
        /// Closed in Dispose only when not null.
        /// </summary>
        private readonly ServiceHost _serviceHost = null;
        /// <summary>
        /// Created and started at the end of the constructor with ports from the common settings,
        /// and disposed last in Dispose.
        /// </summary>
        private readonly ServerScaner _serverScaner;
        /// <summary>
        /// Filled by AddNewClient and emptied by LeaveClient; GateTaskComplete results are fanned
        /// out to the entries in this list.
        /// </summary>
        internal ConcurrentList<ClientConnectionObj> ClientConnections;

        /// <summary>
        /// One entry per line setting, added by Connect at startup and kept in step with settings
        /// edits by UpdateSettings.
        /// </summary>
        internal ConcurrentList<DeviceConnectionObj> DeviceConnections;

        public GatePathes GatePathSettings;

        public Settings GateSettings;

        /// <summary>
        /// Assigned in Run; OpenWindow and CreateNotifyIcon dereference it, so they need Run to
        /// have created it first.
        /// </summary>
        public MainForm MainWindow;

        /// <summary>
        /// Stays null until CreateNotifyIcon runs after a successful login, which is why AppExit
        /// and ShowCloseInfo check it before use.
        /// </summary>
        private NotifyIcon notifyIcon;

        /// <summary>
        /// Drive that holds the user's application data folder, set as the last step of
        /// construction.
        /// </summary>
        public DriveInfo DriveInfo;
        /// <summary>
        /// Jet OLE DB connection string built by InitializeData with the database path quoted as
        /// Data Source.
        /// </summary>
        public String ConnectionString { get; private set; }
        #endregion

        #region .ctor

        /// <summary>
        /// Raised through OnDeviceConnectionMsg for device added, removed, connected and
        /// disconnected, and for terminal found, lost and changed; Connect raises it from a worker
        /// task, not from the UI thread.
        /// </summary>
        internal event DeviceConnectionMsgEventHandler DeviceConnectionMsgHandler = null;

        /// <summary>
        /// Serialises UpdateSettings so that two settings Changed notifications cannot edit the
        /// device list at the same time.
        /// </summary>
        private readonly object _lockObj = new object();
        /// <summary>
        /// The order matters: exception handlers go first so failures in the later steps reach
        /// them, GatePathSettings must exist before LoadSettings builds its path from EtcFolder,
        /// and the scanner starts only after GateSettings supplies its ports.
        /// </summary>
        public Gate()
        {
            //Путем присоединия к событию ThreadException класса Application мы можем реагировать на исключения,
            //произошедшие в интерфейсных потоках. Процедура UIThreadException вызывается системой автоматически,
            //когда в коде, так или иначе связанном с интерфейсом (например обработчик нажатия кнопки), возникает исключение.
            //
            Application.ThreadException += Application_ThreadException;
            //
            //Событие UnhandledException возникает, когда в потоках, несвязанных с интерфейсом, происходит исключение.
            //Например, мы запускаем новый поток для выполнения задачи в фоновом режиме. Если в коде потока произойдет 
                        //исключение, которое во время выполнения не будет обработано, то сработает это событие.
            //
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            DeviceConnections = null;

            //GatePath settings
            GatePathSettings = new GatePathes();
            // Logging is reconfigured with this instance before the first Debug writes below.
            LogUtil.ReConfigureLogging(this);

            Log.Debug("------------------------");
            Log.Debug(Resources.Gate_Gate_Create);

            //settings
           
            LoadSettings(Path.Combine(GatePathSettings.EtcFolder, DefaultSettingFileName));

            // If no connection string can be built, InitializeData throws, which ends construction
            // before the lists are created and before the scanner starts.
            InitializeData();

            DeviceConnections = new ConcurrentList<DeviceConnectionObj>();
            ClientConnections = new ConcurrentList<ClientConnectionObj>();

            // The port settings are cast to int before they are handed to the scanner.
            _serverScaner = new ServerScaner(this, (int) GateSettings.CommonSettingsObj.RequestListenPort,
                                             (int) GateSettings.CommonSettingsObj.ResponsePort);
            _serverScaner.Start();

            Log.Debug(Resources.Gate_Gate_CreateSuccess);
            DriveInfo = new DriveInfo(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
        }
        /// <summary>
        /// Handles exceptions from non-UI threads: anything IsClipboardException accepts is
        /// ignored; anything else is logged as fatal, a modal bug window is shown, and the
        /// application exits after the window closes.
        /// </summary>
        void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Выводим сообщение об ошибке.

            var exception = ((Exception)e.ExceptionObject);
            if (Common.Common.IsClipboardException(exception)) return;
            Log.FatalException("Необработанное исключение.", exception);
            var exceptionWindow = new SendBugWindow(String.Empty);
            exceptionWindow.ShowDialog();
            Application.Exit();

        }

        /// <summary>
        /// Same policy as the non-UI handler, applied to exceptions raised on Windows Forms UI
        /// threads.
        /// </summary>
        void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // Выводим сообщение об ошибке.
            var exception = e.Exception;
            if (Common.Common.IsClipboardException(exception)) return;
            Log.FatalException("Необработанное исключение.", exception);
            var exceptionWindow = new SendBugWindow(String.Empty);
            exceptionWindow.ShowDialog();
            Application.Exit();
        }


        /// <summary>
        /// Changed is subscribed only after Load, so a Changed raised during the initial load does
        /// not run UpdateSettings.
        /// </summary>
        private void LoadSettings(String path)
        {
            GateSettings = new Settings(this, path);
            GateSettings.Load();
            GateSettings.Changed += GateSettingsChanged;
            Log.Debug(Resources.Gate_LoadSettings_Created);
        }
        #endregion

        #region EVENTS

        /// <summary>
        /// Every settings change goes through this handler, which holds _lockObj while
        /// UpdateSettings applies the change.
        /// </summary>
        private void GateSettingsChanged(object sender, EventArgs e)
        {
            lock (_lockObj)
            {
                UpdateSettings();
            }
        }

        /// <summary>
        /// Applies the difference lists kept by Settings in three passes: removed lines, added
        /// lines, then changed ones. A connection is matched to its line by comparing LineOptions
        /// == line, and both lists are cleared at the end so the next change starts from empty
        /// differences.
        /// </summary>
        private void UpdateSettings()
        {
            // Stop and remove removed devices

            foreach (DeviceConnectionObj removingDeviceConnection in GateSettings.RemovedLineSettingList.Select(line => DeviceConnections.FirstOrDefault(item => item.LineOptions == line)).Where(removingDeviceConnection => removingDeviceConnection != null))
            {
                // The connection leaves the list before it is disposed and announced, so
                // DeviceRemoved listeners see a connection that is no longer in DeviceConnections.
                DeviceConnections.Remove(removingDeviceConnection);
                removingDeviceConnection.Dispose();
                OnDeviceConnectionMsg(new DeviceConnectionMsgEventArgs(DeviceConnectionMsg.DeviceRemoved, removingDeviceConnection));
            }



            //Add new devices
            var settingAdd = new List<DeviceConnectionObj>();

            // Each added line gets a new connection wired to the same four handlers that Connect
            // uses, and DeviceAdded is raised for it.
            foreach (var deviceConnection in GateSettings.AddedLineSettingList.Select(line => new DeviceConnectionObj(line, this)))
            {
                DeviceConnections.Add(deviceConnection);
                deviceConnection.DeviceConnectedHandler += deviceConnection_DeviceConnectedHandler;
                deviceConnection.DeviceDisconnectedHandler += deviceConnection_DeviceDisconnectedHandler;
                deviceConnection.TerminalChangeHandler += deviceConnection_TerminalChangeHandler;
                deviceConnection.GateTaskCompleteHandler += deviceConnection_GateTaskCompleteHandler;
                OnDeviceConnectionMsg(new DeviceConnectionMsgEventArgs(DeviceConnectionMsg.DeviceAdded, deviceConnection));
                settingAdd.Add(deviceConnection);
            }

            // Only the newly added connections that are enabled are opened, in parallel; an Open
            // failure is not caught here, so PLINQ reports it as an AggregateException to whoever
            // raised Changed.
            settingAdd.Where(devcon => devcon.LineOptions.Enabled).AsParallel().ForAll(
              (DeviceConnectionObj deviceConnection) => deviceConnection.DevicePort.Open());


            // Lines that were just added are skipped because they were opened above; every other
            // line is passed to each connection whose LineOptions matches it, through
            // UpdateLineSetting.
            foreach (var lineSetting in GateSettings.LineSettingList)
            {
                //если добавлен только что, то мы уже его открыли при начальной инициализации
                if (GateSettings.AddedLineSettingList.Contains(lineSetting)) continue;


                //сравнить остальные на предмет изменения порта или наоборот успешного присоединения
                foreach (DeviceConnectionObj deviceConnection in DeviceConnections)
                    if (deviceConnection.LineOptions == lineSetting)
                        deviceConnection.UpdateLineSetting(lineSetting);
            }
           

            // Clearing both lists means the next Changed reports only what changed after this
            // call.
            GateSettings.AddedLineSettingList.Clear();
            GateSettings.RemovedLineSettingList.Clear();
        }

        #endregion

        #region Methods
        /// <summary>
        /// Chooses the database file: the directory of the stored Database parameter joined with
        /// ARMDB.mdb, or the common folder when that parameter has no directory. The file is
        /// restored from the local backup when it is missing or older than the backup, the chosen
        /// path is written back to the parameter, and ConnectionString is built from it. Fallbacks
        /// then run outside the try.
        /// </summary>
        private void InitializeData()
        {
            Log.Debug(Resources.Gate_InitializeData);
            // The fragment ends with an opening quote after Data Source; the path and a closing
            // quote with semicolon are added later, so C:\d\ARMDB.mdb gives Data
            // Source="C:\d\ARMDB.mdb";
            String connstr = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;" + "Jet OLEDB:Database Password={0};" +
                              "Data Source=\"", Common.Common.DBPass);
            
            try
            {
                string DatabaseDefaultFile = "ARMDB.mdb";
                string LocalFileDB = Path.Combine(Common.Common.GetLocalPathDB(), DatabaseDefaultFile);
                // Take path from registry
                string RegistryPath = string.IsNullOrEmpty(Path.GetDirectoryName(Common.ResourceHelper.GetParameter(CommonParamType.Database).ToString())) ? string.Empty : Path.Combine(Path.GetDirectoryName(Common.ResourceHelper.GetParameter(CommonParamType.Database).ToString()), DatabaseDefaultFile);
                string CommonFileDB = Path.Combine(Common.Common.GetCommonPathDB(), DatabaseDefaultFile);

                //we need to take either registry path or common path
                string FilePathForWork = (RegistryPath.Equals(String.Empty)) ? CommonFileDB : RegistryPath;
                // Target of the workgroup (mdw) file copy, taken from Common.UsingMdwFilename.
                string UsingDBFile = Common.Common.UsingMdwFilename;
                string BackupDBFile = LocalFileDB;
                string BackupMdwFile = Common.Common.LocalMdwFileName;

                // Example: the target was written at tick 100 and the backup at tick 200, so 200 >
                // 100 and the backup is copied over the target. If the target is missing the flag
                // is set even without a backup; no copy happens then, but the path is still
                // stored.
                Boolean bUpdateDBFile =
                    !File.Exists(FilePathForWork) //если он не существует 
                    || //или существует но резервный файл новее для единственного файла назнчения
                    (File.Exists(BackupDBFile) && new FileInfo(BackupDBFile).LastWriteTime.Ticks > new FileInfo(FilePathForWork).LastWriteTime.Ticks);

                if (bUpdateDBFile)
                {
                    //проверим папку назначения
                    if (!Directory.Exists(Path.GetDirectoryName(FilePathForWork)))
                        Directory.CreateDirectory(Path.GetDirectoryName(FilePathForWork));
                    //копируем бекап вместо старого или отсутствующего
                    if (File.Exists(BackupDBFile))
                        File.Copy(BackupDBFile, FilePathForWork, true);
                    // The mdw file is refreshed only on this update path, together with the
                    // database copy.
                    if (File.Exists(BackupMdwFile))
                        File.Copy(BackupMdwFile, UsingDBFile, true);
                    //сохраняем путь определенный резервным образом
                    Common.ResourceHelper.SetParameter(CommonParamType.Database, FilePathForWork, true);
                }

                //проверяем в любом случае,есть ли файл
                if (File.Exists(FilePathForWork) && !Common.ResourceHelper.GetParameter(CommonParamType.Database).ToString().Equals(FilePathForWork))
                        {
                        // если не совпадает путь в реестре и тот который мы выбрали из резервного располочжения,то мы приводим его к выбранному состоянию
                        Common.ResourceHelper.SetParameter(CommonParamType.Database, FilePathForWork, true);
                        }

                //в любом случае в подключении к бд используем сохраненный в программе путь
                ConnectionString =
                   string.Concat(connstr, Common.ResourceHelper.GetParameter(CommonParamType.Database), "\";");

                Log.Debug(string.Format(Resources.Gate_InitializeData__0, Common.ResourceHelper.GetParameter(CommonParamType.Database)));
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed; ConnectionString may then still be unset, which
                // the checks below handle.
                Log.ErrorException(Resources.Gate_InitializeData_1, e);
            }


            //if there is no such file - create it

            if (!File.Exists(Common.ResourceHelper.GetParameter(CommonParamType.Database).ToString()))
            {
                Common.ResourceHelper.SetParameter(CommonParamType.Database, "ARMDB.mdb", true); //default file name
            }


            //if there is no such file - ask about it
            if (!File.Exists(Common.ResourceHelper.GetParameter(CommonParamType.Database).ToString()))
            {
                Common.Common.ShowInfo(Common.Properties.Resources.Melrevio_ARM_DBFileNotFound +
                                       Common.ResourceHelper.GetParameter(CommonParamType.Database) +
                                       Environment.NewLine + Common.Properties.Resources.Melrevio_ARM_SetDBFile);

                var openFileDialog = new OpenFileDialog
                {
                    Filter = Resources.Gate_EnterToSystem_mdb,
                    FilterIndex = 0,
                    InitialDirectory = AppDomain.CurrentDomain.BaseDirectory,
                    FileName = "ARMDB.mdb"
                };

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    Common.ResourceHelper.SetParameter(CommonParamType.Database, openFileDialog.FileName, true);
                    ConnectionString =
                        string.Concat(connstr, Common.ResourceHelper.GetParameter(CommonParamType.Database), "\";");
                }
            }

            // Empty only when the try block failed before assigning ConnectionString and no file
            // was picked in the dialog.
            if (String.IsNullOrEmpty(ConnectionString))
                throw new NullReferenceException(Resources.Gate_EnterToSystem_FAILED);
        }

        /// <summary>
        /// Wraps the accepted TcpClient in a ClientConnectionObj bound to the given device
        /// connection, adds it to the list and passes the tree-node update for MainWindow to
        /// ControlUtils.InvokeControlAction. Failures are logged and not rethrown.
        /// </summary>
        internal void AddNewClient(TcpClient client, DeviceConnectionObj deviceConnection)
        {
            Log.Debug(Resources.Gate_AddNewClient_1, client.Client.RemoteEndPoint.ToString());
            try
            {
                var clientConnection = new ClientConnectionObj(client, this, deviceConnection);
                ClientConnections.Add(clientConnection);
                Log.Info(Resources.Gate_AddNewClient_2, client.Client.RemoteEndPoint.ToString());
                ControlUtils.InvokeControlAction(MainWindow, form => form.AddClientConnectionNode(clientConnection));
            }
            catch (Exception e)
            {
                Log.ErrorException(
                    string.Format(Resources.Gate_AddNewClient_3, client.Client.RemoteEndPoint), e);
            }
        }

        /// <summary>
        /// Every device connection is told first that the client is leaving; only then is the
        /// client removed from the list and its tree node dropped. Errors are logged, not rethrown.
        /// </summary>
        internal void LeaveClient(ClientConnectionObj clientConnection)
        {
            Log.Debug(Resources.Gate_LeaveClient_1, clientConnection.Protocol.Client.Client.RemoteEndPoint);
            try
            {
                foreach (DeviceConnectionObj device in DeviceConnections)
                    device.LeaveClient(clientConnection);

                ClientConnections.Remove(clientConnection);
                ControlUtils.InvokeControlAction(MainWindow, form => form.RemoveClientConnectionNode(clientConnection));
                Log.Info(Resources.Gate_LeaveClient_2, clientConnection.Protocol.Client.Client.RemoteEndPoint.ToString());
            }
            catch (Exception e)
            {
                Log.ErrorException(string.Format(Resources.Gate_LeaveClient_3,
                                                 clientConnection.Protocol.Client.Client.RemoteEndPoint), e);
            }
        }

        /// <summary>
        /// Hides the tray icon if one exists, disposes all connections and the scanner, then ends
        /// the application's message loops.
        /// </summary>
        public void AppExit()
        {
            if (notifyIcon != null)
                notifyIcon.Visible = false;
            Dispose();
            Application.Exit();
        }

        private void Exit_Click(object sender, EventArgs e)
        {
            AppExit();
        }

        internal void OpenWindow()
        {
            // Three cases: visible, unfocused and not minimized only gets activated; hidden or
            // minimized is shown, and if minimized it is restored and brought to front; visible
            // and focused needs no action.
            if (MainWindow.Visible & !MainWindow.Focused & (MainWindow.WindowState != FormWindowState.Minimized))
            {
                MainWindow.Activate();
            }
            else if (!MainWindow.Visible || MainWindow.WindowState == FormWindowState.Minimized)
            {
                MainWindow.Show();
                if (MainWindow.WindowState == FormWindowState.Minimized)
                {
                    MainWindow.WindowState = FormWindowState.Normal;
                    MainWindow.BringToFront();
                }
            }
        }

        private void OpenWindow_Click(object sender, System.EventArgs e)
        {
            OpenWindow();
        }

        /// <summary>
        /// The balloon is shown at most once: after the first call the flag is cleared and saved,
        /// and this happens even when there is no tray icon to show it.
        /// </summary>
        public void ShowCloseInfo()
        {
            if (!GateSettings.CommonSettingsObj.ShowFirstCloseInfo.Value)
                return;
            notifyIcon?.ShowBalloonTip(2000, Common.Properties.Resources.Melrevio_Gate_BalloonTitle,
                                         Common.Properties.Resources.Melrevio_Gate_BalloonText, ToolTipIcon.Info);
            GateSettings.CommonSettingsObj.ShowFirstCloseInfo.Value = false;
            GateSettings.Save();
        }

        /// <summary>
        /// Builds the tray icon and its menu of Open window (the default, listed first) and Exit,
        /// and makes a click on the icon open the window. Its tooltip copies MainWindow.Text, so
        /// MainWindow must exist first.
        /// </summary>
        private void CreateNotifyIcon()
        {
            Log.Debug(Resources.Gate_CreateNotifyIcon_1);
            var components = new Container();
            //Добавляем иконку, создаем меню иконки с пунктами Показать и Выход
            var contextMenu1 = new ContextMenu();
            var menuItem1 = new MenuItem();
            var menuItem2 = new MenuItem();

            // Initialize menuItem1
            menuItem1.Index = 0;
            menuItem1.Text = Common.Properties.Resources.Melrevio_Common_Exit;
            menuItem1.Click += Exit_Click;

            // Initialize menuItem2
            menuItem2.Index = 1;
            menuItem2.Text = Common.Properties.Resources.Melrevio_Gate_OpenWindow;
            menuItem2.DefaultItem = true;
            menuItem2.Click += OpenWindow_Click;

            // Initialize contextMenu1
            //контекстное меню
            contextMenu1.MenuItems.AddRange(new[] {menuItem2, menuItem1});
            notifyIcon = new NotifyIcon(components)
                             {
                                 Icon = Resources.sybenor16green,
                                 ContextMenu = contextMenu1,
                                 Text = MainWindow.Text,
                                 Visible = true
                             };

            notifyIcon.Click += OpenWindow_Click;
            Log.Debug(Resources.Gate_CreateNotifyIcon_2);
        }

        /// <summary>
        /// Returns false when the user login fails, after closing and disposing the form. Otherwise
        /// it adds the tray icon and reapplies logging, then starts Connect in the background and
        /// returns true without waiting for any port. Exceptions are logged and rethrown.
        /// </summary>
        internal bool Run(string[] args)
        {
            Log.Debug(Resources.Gate_Run_1);
            try
            {
                MainWindow = new MainForm(this)
                {
                    Text = string.Format(Resources.MainForm_MainForm_Shown_BRADENEX_SP__0_, Application.ProductVersion)
                };
                // The form is shown before ConnectUser runs and shown again after the tray icon is
                // created.
                MainWindow.Show();
                if (!MainWindow.ConnectUser())
                {
                    MainWindow.Close();
                    MainWindow.Dispose();
                    return false;
                }
                CreateNotifyIcon();
                MainWindow.Show();

                LogUtil.ReConfigureLogging(this);
                Task.Factory.StartNew(Connect);
                Log.Debug(Resources.Gate_Run_2);
                
            }
            catch (Exception ex)
            {
                Log.ErrorException(Resources.Gate_Run_3, ex);
                throw;
            }
            return true;
        }

        /// <summary>
        /// Runs on a worker task started by Run. ApplyLanguage is called here and again inside each
        /// parallel body, because those bodies may run on other threads.
        /// </summary>
        private void Connect()
        {

            Settings.ApplyLanguage();

            // Thrown on the worker task, so the error surfaces only through that task and not to
            // the caller of Run.
            if (GateSettings == null)
                throw new GateException(Resources.Gate_Connect_1);

            // bind DeviceConnectionObj with LineOptions
            

            foreach (LineSettings line in GateSettings.LineSettingList)
            {
                // The handler wiring matches UpdateSettings, so connections made at startup and
                // those added later report the same messages.
                var connection = new DeviceConnectionObj(line, this);
                DeviceConnections.Add(connection);
              
                connection.DeviceConnectedHandler += deviceConnection_DeviceConnectedHandler;
                connection.DeviceDisconnectedHandler += deviceConnection_DeviceDisconnectedHandler;
                connection.TerminalChangeHandler += deviceConnection_TerminalChangeHandler;
                connection.GateTaskCompleteHandler += deviceConnection_GateTaskCompleteHandler;
                OnDeviceConnectionMsg(new DeviceConnectionMsgEventArgs(DeviceConnectionMsg.DeviceAdded, connection));
                
            }

            //DeviceConnectionObjs
            DeviceConnections.Where(devConn => devConn.LineOptions.Enabled).ToArray().AsParallel().ForAll(
                (DeviceConnectionObj deviceConnection) =>
                    {
                        Settings.ApplyLanguage();
                        try
                        {
                            deviceConnection.DevicePort.Open();
                        }
                        catch (Exception ex)
                        {
                            Log.Info(ex.Message);
                        }
                    });

            //run in background - we will try to connect periodically
            Task.Factory.StartNew(() => TryConnect(tryConnectTokenSource.Token), tryConnectTokenSource.Token);
        }

        /// <summary>
        /// Loops until cancelled: it checks the token, sleeps five seconds, then retries Open on
        /// every enabled connection whose port is not open. The token is checked only at the top,
        /// so a Cancel during the sleep still lets one more pass run before the loop returns.
        /// </summary>
        private void TryConnect(CancellationToken token)
        {
            Settings.ApplyLanguage();
            while (true)
            {
                if (token.IsCancellationRequested) return;
                //пауза между попытками 
                Thread.Sleep(5000);
                DeviceConnections.Where(devConn => devConn.LineOptions.Enabled && !devConn.DevicePort.IsOpen).ToArray()
                    .AsParallel().ForAll(
                        (DeviceConnectionObj deviceConnection) =>
                            {
                                Settings.ApplyLanguage();
                                try
                                {
                                    deviceConnection.DevicePort.Open();
                                }
                                catch (Exception ex)
                                {
                                    Log.Info(ex.Message);
                                }
                            });
            }
        }

        /// <summary>
        /// Passes a completed task to every client for which ShouldBeHandledBy returns true; the
        /// ToList copy is taken before any response is handled.
        /// </summary>
        private void deviceConnection_GateTaskCompleteHandler(object sender, GateTaskCompleteEventArgs e)
        {
            ClientConnections.Where(x => e.Task.ShouldBeHandledBy(x)).ToList()
              .ForEach((ClientConnectionObj x) => x.HandleTaskResponse(e.Task));
        }

        /// <summary>
        /// Turns Found, Lost and Changed into the matching DeviceConnectionMsg with the terminal
        /// attached; any other state raises nothing. A sender that is not a DeviceConnectionObj
        /// arrives as null.
        /// </summary>
        private void deviceConnection_TerminalChangeHandler(object sender, TerminalChangeEventArgs e)
        {
            var deviceConnection = sender as DeviceConnectionObj;
            switch (e.State)
            {
                case TerminalChangeState.Found:
                    OnDeviceConnectionMsg(new DeviceConnectionMsgEventArgs(DeviceConnectionMsg.TerminalFind,
                                                                           deviceConnection, e.Terminal));
                    break;
                case TerminalChangeState.Lost:
                    OnDeviceConnectionMsg(new DeviceConnectionMsgEventArgs(DeviceConnectionMsg.TerminalLost,
                                                                           deviceConnection, e.Terminal));
                    break;
                case TerminalChangeState.Changed:
                    OnDeviceConnectionMsg(new DeviceConnectionMsgEventArgs(DeviceConnectionMsg.TerminalChanged,
                                                                           deviceConnection, e.Terminal));
                    break;
            }
        }


        /// <summary>
        /// Only OpenSuccess becomes DeviceConnected; OpenError and event args that are not
        /// PortHandleEventArgs raise nothing.
        /// </summary>
        private void deviceConnection_DeviceConnectedHandler(object sender, EventArgs e)
        {
            var deviceConnection = sender as DeviceConnectionObj;

            var portArgs = e as PortHandleEventArgs;
            if (portArgs != null)
            {
                PortHandleState state = portArgs.State;
                switch (state)
                {
                    case PortHandleState.OpenError:
                        break;
                    case PortHandleState.OpenSuccess:
                        OnDeviceConnectionMsg(new DeviceConnectionMsgEventArgs(DeviceConnectionMsg.DeviceConnected,
                                                                               deviceConnection));
                        break;
                }
            }
        }

        /// <summary>
        /// Every disconnect is forwarded as DeviceDisconnected without looking at the event args.
        /// </summary>
        private void deviceConnection_DeviceDisconnectedHandler(object sender, EventArgs e)
        {
            var deviceConnection = sender as DeviceConnectionObj;
            OnDeviceConnectionMsg(new DeviceConnectionMsgEventArgs(DeviceConnectionMsg.DeviceDisconnected,
                                                                   deviceConnection));
        }

        /// <summary>
        /// With no subscribers the null-conditional call does nothing.
        /// </summary>
        private void OnDeviceConnectionMsg(DeviceConnectionMsgEventArgs e)
        {
            DeviceConnectionMsgHandler?.Invoke(this, e);
        }

        public void RemoveClientConnectionByListener(EndPoint endpoint)
        {
            (from clientConnectionObj in ClientConnections
                                                   from ipAddress in Dns.GetHostEntry("127.0.0.1").AddressList
                                                   select new { clientConnectionObj, ipAddress })
                                                .Where(
                                                    a =>
                                                    ((IPEndPoint)a.clientConnectionObj.Protocol.Client.Client.LocalEndPoint).Address.Equals(
                                                        a.ipAddress)
                                                    &&
                                                    ((IPEndPoint)a.clientConnectionObj.Protocol.Client.Client.LocalEndPoint).Port.Equals(
                                                        ((IPEndPoint)endpoint).Port)).Select(
                                                            a => a.clientConnectionObj).ToList()
                                                .ForEach(
                                                    (ClientConnectionObj connection) => connection.Dispose());
        }
        #endregion
        #region Destructor

        /// <summary>
        /// Order: stop the retry loop first, close the service host if there is one, dispose device
        /// connections, then client connections, and the scanner last.
        /// </summary>
        public void Dispose()
        {
            Log.Debug(Resources.Gate_Dispose_1);
            tryConnectTokenSource.Cancel();
            if (_serviceHost != null) _serviceHost.Close();

            foreach (DeviceConnectionObj deviceConnectionObj in DeviceConnections)
            {
                deviceConnectionObj.Dispose();
            }
            foreach (ClientConnectionObj clientConnectionObj in ClientConnections)
            {
                clientConnectionObj.Dispose();           
            }

            if (_serverScaner != null) _serverScaner.Dispose();
            Log.Debug(Resources.Gate_Dispose_2);
        }

        #endregion
    }
}
