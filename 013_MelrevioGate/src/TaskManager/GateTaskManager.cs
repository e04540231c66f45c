/*
 * Runs a polling loop over a shared list of device-line tasks. Each pass waits until the manager
 * is in the Work state. Tasks past their lifetime become retries or timeouts, and eligible tasks
 * run through ExecuteCommand and the overridable HandleCommand. After each task,
 * TaskExecutedHandler is raised, and the task is either rescheduled as periodic or handed to the
 * subclass's RemoveTask. The State setter opens or closes the ManualResetEventSlim that the loop
 * waits on, and a nested watchdog timer shifts every task's NextHandleTime when the system clock
 * jumps. The base HandleCommand answers version, salt and login requests, where login checks a
 * salted MD5 of the stored password.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using Melrevio.ARMLib.Data;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.Gate.ClientConnection;
using Melrevio.Gate.DeviceConnection;
using Melrevio.UUtils;
using Melrevio.Gate.OscMailManager;
using Melrevio.Gate.Properties;
using Melrevio.Gate.DeviceProtocols;
using NLog;


#pragma warning disable 1591
namespace Melrevio.Gate.TaskManager
{
    /// <summary>
    /// Предоставляет функции управления задачами
    /// </summary>
    internal abstract class GateTaskManager : IGateTaskManager, IDisposable
    {

        public bool ConnectionTestFlag = false;

        /// <summary>
        /// Запускает один обход менеджера задач
        /// </summary>
        public virtual void DoWork(CancellationToken token)
        {
            // Runs once per DoWork call, on the thread that runs the loop, before any task is
            // handled.
            Settings.ApplyLanguage();
            try
            {
                #region while
                while (true)
                {
                    if (token.IsCancellationRequested) return;
                    // Blocks while the event is reset (Pause). A cancelled token makes Wait throw
                    // OperationCanceledException, which ends the loop through the catch below and
                    // is logged as an error.
                    workTaskMres.Wait(token);
                    // Yields for a moment, so the loop does not spin at full speed while the event
                    // stays set.
                    Thread.Sleep(1);
                    #region dispose
                    // After disposal every task is marked ErrorStop and the loop exits without
                    // raising events or removing tasks.
                    if (_disposed)
                    {
                        foreach (BaseTask t in TaskList)
                        {
                            t.State = TaskState.ErrorStop;
                        }
                        break;

                    }
                    #endregion

                    // A set event alone is not enough: with State not Work or the line disabled,
                    // the pass ends and the loop polls again at the Sleep(1) pace.
                    if (State != TaskMngrState.Work || !((bool)Owner.LineOptions.Enabled))
                        continue;

                    #region remove expired
                    //remove expired
                    var expiredTasks = TaskList.Where(task => task.BeginHandleTime
                                                   + _taskLifeTime < DateTime.Now);
                    // A task expires when BeginHandleTime plus _taskLifeTime is earlier than now;
                    // with a lifetime of 30000 ms, a task stamped at t expires after t + 30 s. The
                    // Where query is lazy and is evaluated by this foreach.
                    foreach (BaseTask expiredTask in expiredTasks)
                    {
                        // Periodic tasks are never dropped on expiry: they become Idle and due
                        // immediately, so the handling loop below runs them in this same pass.
                        if (expiredTask.IsPeriodic)
                        {
                            expiredTask.NextHandleTime = DateTime.Now;
                            expiredTask.State = TaskState.Idle;
                            continue;
                        }

                        //little crutches
                        if (expiredTask.Command != Commands.ConnectionTest &&
                            expiredTask.Command != Commands.SystemTimeSynch &&
                            expiredTask.Command != Commands.ControlSignalOutput)
                        {
                            // ConnectionTest, SystemTimeSynch and ControlSignalOutput keep their
                            // state when expired. Any other one-shot task gets NT and ErrorStop,
                            // so the loop below skips its execution, reports NT through the event
                            // and removes it.
                            expiredTask.ReturnMessage = Messages.NT;
                            expiredTask.State = TaskState.ErrorStop;
                        }

                    }//foreach (BaseTask expiredTask in expiredTasks)
                    #endregion

                    #region  tasks handle
                    // Tasks in a final state are not executed but still go through the reporting
                    // and removal steps after the switch.
                    foreach (BaseTask task in TaskList)
                    {
                        switch (task.State)
                        {
                            case TaskState.Stopped:
                            case TaskState.ErrorStop:
                            case TaskState.Timeouted:
                                break;
                            default:
                                // This continue, unlike break, also skips the event and
                                // rescheduling, so a periodic task that is not yet due is left
                                // untouched.
                                if (task.IsPeriodic && task.NextHandleTime.Ticks > DateTime.Now.Ticks) continue;
                                byte[] output;
                                ExecuteCommand(task, out output);
                                break;
                        }
                        // A timed-out task never reports success: OperationSuccess or NotFinished
                        // is replaced by NT, other messages are kept, and ErrorStop makes it
                        // removable below.
                        if (task.State == TaskState.Timeouted)
                        {
                            if (task.ReturnMessage == Messages.OperationSuccess || task.ReturnMessage == Messages.NotFinished)
                                task.ReturnMessage = Messages.NT; ;
                            task.State = TaskState.ErrorStop;
                        }
                        // The event carries _lastCmdMsg, which the base class never changes from
                        // None.
                        OnTaskExecuted(new TaskExecuteEventArgs(task, _lastCmdMsg));
                        if ((task.State == TaskState.Stopped || task.State == TaskState.Idle) && task.IsPeriodic)
                        {
                            // The next run is counted from BeginHandleTime, stamped when handling
                            // started, not from now. With Period 1000 and a start at t, the task
                            // is next due at t + 1000 ms however long handling took. A periodic
                            // task in ErrorStop is removed instead.
                            task.NextHandleTime = task.BeginHandleTime.AddMilliseconds(task.Period);
                            task.State = TaskState.Idle;
                        }
                        else if (task.State == TaskState.Stopped || task.State == TaskState.ErrorStop)
                            RemoveTask(task);
                        // Reads the protocol's last message after each task and clears that task's
                        // timeout counter when it reports CommandExecuted.
                        if (Protocol.Message == ProtocolMsg.CommandExecuted)
                            task.TimeOuts = 0;
                    }

                    #endregion
                }//while

                #endregion
            }
            catch (Exception e)
            {
                // Any exception, cancellation included, ends DoWork for good; it is logged with
                // the concrete manager type, and the loop is not restarted here.
                Owner.AppendToLog(LogLevel.Error, string.Format(Resources.IEC103GateTaskManager_DoWork_Exception,
                    GetType()), e);
            }
        }//public virtual void DoWork(CancellationToken token)

        /// <summary>
        /// Обработка команд (базовый класс)
        /// </summary>
        protected virtual void HandleCommand(BaseTask task, out byte[] output)
        {
            // The base class never produces output; the parameter exists for overrides.
            output = null;
            Owner.AppendToLog(LogLevel.Trace, string.Format(Resources.GateTaskManager_HandleCommand, task.GetClientTaskIDs(), task.Command));
            switch (task.Command)
            {
                case Commands.AskVersion:
                    // The version is its own message (the workstation reads ReadSuccess as the salt).
                    task.ReturnMessage = Messages.SERV_VERSION;
                    // The result is the entry assembly's ProductVersion followed by a NUL, encoded
                    // by GetByteArrayFromWinString.
                    task.TaskResult.AddRange(
                        EncodingHelper.GetByteArrayFromWinString(string.Format("{0}\0",FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location).ProductVersion)));
                    
                    task.State = TaskState.Stopped;
                    break;
                    
                case Commands.AskGateSaltID:
                    task.ReturnMessage = Messages.ReadSuccess;
                    // A fresh GUID string becomes the salt, stored on every subscriber's
                    // connection and returned NUL-terminated. RegistrationRequest later reads it
                    // back, so it must come first; otherwise the salt is empty and registration
                    // fails.
                    var uid = Guid.NewGuid().ToString();
                    task.Subscribers.ToList().ForEach(x => x.ClientConnection.SaltId = uid);
                    task.TaskResult.AddRange(EncodingHelper.GetByteArrayFromWinString(string.Format("{0}\0", uid)));
                    task.State = TaskState.Stopped;
                    break;

                case Commands.RegistrationRequest:
                    try
                    {
                        // The salt comes from the first subscriber's connection and is empty when
                        // there are no subscribers or no connection.
                        string salt = task.Subscribers != null && task.Subscribers.FirstOrDefault() != null && task.Subscribers.First().ClientConnection != null
                            ? task.Subscribers.First().ClientConnection.SaltId : "";
                        // TaskParams holds: byte 0 = login length, byte 1 = hash length, then the
                        // UTF-16 login from offset 2, then the UTF-16 hash. For example, login
                        // "ab" with a three-character hash gives [4, 6, login 4 bytes, hash 6
                        // bytes]. Each length fits in one byte.
                        if (task.TaskParams.Length >= 2 && salt != "")
                        {
                            string _login = task.TaskParams[0] > 0
                                ? Encoding.Unicode.GetString(task.TaskParams, 2, task.TaskParams[0])
                                : string.Empty;
                            byte[] _newpassword = task.TaskParams[1] > 0 ? task.TaskParams.Skip(2 + task.TaskParams[0]).Take(task.TaskParams[1]).ToArray() : null;
                            // The decoded hash is compared as an exact, case-sensitive string with
                            // GetMd5Hash(stored password + salt).
                            var _hash = _newpassword != null ? Encoding.Unicode.GetString(_newpassword, 0, task.TaskParams[1]) : "";

                            using (
                                OleDbConnection conn = new OleDbConnection(Owner.Owner.ConnectionString))
                            {
                                try
                                {
                                    conn.Open();
                                    // An unknown user or an empty stored password never matches,
                                    // whatever hash was sent.
                                    UserRecord userIdentified = User.FindByName(conn, _login);
                                    string pswOfUser = userIdentified != null ? userIdentified.Password : "";
                                    if (userIdentified != null && pswOfUser != "" && DeviceHelper.GetMd5Hash(pswOfUser + salt) == _hash)
                                    {
                                        task.TaskResult.Clear();

                                        // On a match the main form permissions are serialized with
                                        // BinaryFormatter into the cleared result. Every
                                        // subscriber connection then gets the login and the
                                        // permission group name.
                                        FormAllows fa = CommonFunctions.GetMainFormAllows(conn, userIdentified);

                                        var bin = new BinaryFormatter();
                                        using (var ms = new System.IO.MemoryStream())
                                        {

                                            bin.Serialize(ms, fa);
                                            task.TaskResult.AddRange(ms.ToArray());
                                            ms.Close();

                                        }
                                        task.ReturnMessage = Messages.SuccessAccess;
                                        task.State = TaskState.Stopped;
                                        foreach (var x in task.Subscribers)
                                        {
                                            x.ClientConnection.SetUserName(_login);
                                            x.ClientConnection.SetUserGroup(fa.UserGroup.Name);
                                        }

                                    }
                                    else
                                    {
                                        // On a mismatch with AuthorizationDisable set, access is
                                        // still granted, without a serialized permission set. The
                                        // name comes from GetStringFromZeroBasedByteArray at
                                        // offset 0 of the parameters, not from _login. The break
                                        // leaves the switch after the finally block closes the
                                        // connection.
                                        if (Owner.Owner.GateSettings.CommonSettingsObj.AuthorizationDisable.Value)
                                        {
                                            task.ReturnMessage = Messages.SuccessAccess;
                                            task.State = TaskState.Stopped;
                                            string login = task.TaskParams[0] > 0 ? EncodingHelper.GetStringFromZeroBasedByteArray(task.TaskParams, 0) : string.Empty;
                                            foreach (var x in task.Subscribers)
                                            {
                                                x.ClientConnection.SetUserName(login);
                                            }
                                            break;
                                        }
                                        else
                                        {
                                            // Otherwise the request ends as WrongUser with an
                                            // empty result.
                                            task.State = TaskState.ErrorStop;
                                            task.ReturnMessage = Messages.WrongUser;
                                            task.TaskResult.Clear();
                                            break;
                                        }
                                    }

                                }
                                catch
                                {
                                    // A database or serialization failure is handled the same way:
                                    // AuthorizationDisable grants access. Otherwise the exception
                                    // is rethrown, runs the finally, and reaches the outer catch.
                                    if (Owner.Owner.GateSettings.CommonSettingsObj.AuthorizationDisable.Value)
                                    {
                                        task.ReturnMessage = Messages.SuccessAccess;
                                        task.State = TaskState.Stopped;
                                        string login = task.TaskParams[0] > 0 ? EncodingHelper.GetStringFromZeroBasedByteArray(task.TaskParams, 0) : string.Empty;
                                        foreach (var x in task.Subscribers)
                                        {
                                            x.ClientConnection.SetUserName(login);
                                        }
                                        break;
                                    }
                                    throw;
                                }
                                finally
                                {
                                    // Close in finally and Dispose from the using statement both
                                    // run on every exit path.
                                    conn.Close();
                                }
                            }
                        }
                        else
                        {
                            task.State = TaskState.ErrorStop;
                            task.ReturnMessage = Messages.NoGateRegistration;
                            task.TaskResult.Clear();
                            break;
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure here, such as lengths that run past the end of TaskParams or
                        // a rethrown database error, ends as NoGateRegistration with an empty
                        // result.
                        task.State = TaskState.ErrorStop;
                        task.ReturnMessage = Messages.NoGateRegistration;
                        task.TaskResult.Clear();
                    }
                    break;

                // These commands, and any command not listed, leave the task's state unchanged.
                // Unless a subclass handles them, the task is executed again on each pass until it
                // expires.
                case Commands.TestCommand1:
                    break;
                case Commands.TestCommand2:
                    break;
                case Commands.TestCommand3:
                    break;
                case Commands.TestCommand4:
                    break;
                    
            }
        }



        public event EventHandler<TaskExecuteEventArgs> TaskExecutedHandler;
        /// <summary>
        /// Starts unset, so DoWork blocks until State is first set to Work.
        /// </summary>
        protected readonly ManualResetEventSlim workTaskMres = new ManualResetEventSlim(false);
        protected readonly CancellationTokenSource workTaskTs = new CancellationTokenSource();

        protected Melrevio.Gate.DeviceProtocols.ProtocolMsg _lastCmdMsg = ProtocolMsg.None;

        protected GateTaskManager(DeviceConnectionObj owner)
        {
            Owner = owner;
            // The watchdog timer starts running in the constructor, and clock jumps reach
            // SystemTimeChanged. Assigning Owner also sets _taskLifeTime.
            _timeWatchDog = new TimeChangeWatchDog();
            _timeWatchDog.TimeChangedHandler += SystemTimeChanged;
            _oscMailManager = new OscMailGateManager(this);
        }


        private object timeCoreectionLockObj = new object();

        /// <summary>
        /// Рассылка временных задач на изменение системного времени регистратора 
        /// </summary>
        private void SystemTimeChanged(object sender, EventArgs e)
        {
            // The sender is the boxed tick delta, not an object. Adding it to every NextHandleTime
            // keeps periodic tasks at the same distance from the shifted clock. The lock only
            // serializes concurrent watchdog calls; DoWork does not take it.
            long ticks = (long)sender;
            lock (timeCoreectionLockObj)
            {
                TaskList.ToList().ForEach(tsk =>
                {
                    tsk.NextHandleTime = tsk.NextHandleTime.AddTicks(ticks);
                });
            }

        }

        private ConcurrentList<BaseTask> _taskList = new ConcurrentList<BaseTask>();

        public Melrevio.Gate.DeviceConnection.DeviceConnectionObj Owner { get { return m_Owner; } set 
        { 
            m_Owner = value;
            if (m_Owner!=null )
            {
                // The lifetime setting is read in milliseconds. It is applied only for a non-null
                // owner; until then _taskLifeTime is zero and every task counts as expired.
                _taskLifeTime = TimeSpan.FromMilliseconds( (int)m_Owner.LineOptions.Owner.CommonSettingsObj.TaskLifeTime);
            }
        } }

        private DeviceConnectionObj m_Owner;

        /// <summary>
        /// Получает менеджер сообщений
        /// </summary>
        public OscMailGateManager OscMailManager
        {
            get { return _oscMailManager; }
        }
        public bool EnableMailOscReport
        {
            get
            {
                return m_Owner.LineOptions.OscMailSettings.OscMailEnable.Value;
            }
        }

        /// <summary>
        /// Получает/устанавливает состояние менеджера задач
        /// </summary>
        public TaskMngrState State
        {
            get { return _state; }
            set
            {
                // Pause blocks the loop and Work releases it. Other states leave the event as it
                // was, so the loop may keep polling and skipping at the State check.
                _state = value;
                switch (_state)
                {
                    case TaskMngrState.Pause:
                        workTaskMres.Reset();
                        break;
                    case TaskMngrState.Work:
                        workTaskMres.Set();
                        break;
                }
            }
        }


        public virtual IDeviceProtocol Protocol { get; set; }

        /// <summary>
        /// Получает список задач
        /// </summary>
        public ConcurrentList<BaseTask> TaskList
        {
            get { return _taskList; }
            // Replacing the list takes effect for DoWork and SystemTimeChanged on their next read
            // of this property.
            set { _taskList = value; }
        }

        /// <summary>
        /// Выполняет команду
        /// </summary>
        /// <param name="task">задача</param>
        public void ExecuteCommand(BaseTask task, out byte[] output)
        {
            output = null;
            // Tasks in a final state are never run again. If the command needs a terminal and none
            // has the task's address, OscTopCorrection and ProtocolVersionChange quietly end as
            // Stopped, while any other command fails with DeviceIncorrectAddress.
            if (task.State == TaskState.Stopped || task.State == TaskState.ErrorStop || task.State == TaskState.Timeouted) return;
            if (TaskRequireTerminal(task))
            {
                GateTerminal t = Owner.GetTerminalByAddress(task.Address);
                if (t == null)
                {
                    if (task.Command == Commands.OscTopCorrection ||
                        task.Command == Commands.ProtocolVersionChange)
                    {
                        task.State = TaskState.Stopped;
                    }
                    else
                    {
                        task.ReturnMessage = Messages.DeviceIncorrectAddress;
                        task.State = TaskState.ErrorStop;
                    }
                    return;
                }
            }
            // Repeats DoWork's due check, so external callers of this public method follow the
            // same schedule.
            if (task.IsPeriodic && task.NextHandleTime.Ticks > DateTime.Now.Ticks) return;
            // Stamped before the handler runs; this time is the base for both expiry and the next
            // periodic run.
            task.BeginHandleTime = DateTime.Now;
            try
            {
                HandleCommand(task, out output);
            }
            catch (Exception e)
            {
                // Any handler exception ends the task with CommandNotExecute, and the command,
                // message and stack trace are logged.
                task.ReturnMessage = Messages.CommandNotExecute;
                task.State = TaskState.ErrorStop;
                Owner.AppendToLog(LogLevel.Error, string.Format(Resources.GateTaskManager_ExecuteCommand_Exception, task.Command, e.Message, e.StackTrace), e);
            }
        }

        /// <summary>
        /// Добавляет новую задачу
        /// </summary>
        /// <param name="task">задача</param>
        public void Add(BaseTask task)
        {
            // Stamping on add makes the lifetime count from enqueueing until the first execution
            // restamps the task.
            task.BeginHandleTime = DateTime.Now;
            TaskList.Add(task);
        }

        /// <summary>
        /// Удаляет задачи по команде
        /// </summary>
        /// <param name="command">команда</param>
        public void RemoveByCommand(Commands command)
        {
            // Removal runs through PLINQ, so the subclass's RemoveTask can be called from several
            // threads at once.
            TaskList.Where(x => x.Command == command).AsParallel().ForAll(RemoveTask);
        }

        /// <summary>
        /// Удаляет задачи по адресу и команде
        /// </summary>
        /// <param name="command">Команда</param>
        public void RemoveByAddressAndCommand(int address, Commands command)
        {
            // Only SingleTerminal tasks with a matching command are removed whole, whatever their
            // address. Every other task just drops the address and command subscription.
            TaskList.AsParallel().ForAll(x =>
            {
                if (x.Type == TaskType.SingleTerminal && x.Command == command)
                    RemoveTask(x);
                else
                    x.UnSubscribe(address, command);
            });
        }

        /// <summary>
        /// Убирает клиента
        /// </summary>
        /// <param name="clientConnection">Клиент</param>
        public void RemoveByClient(ClientConnectionObj clientConnection)
        {
            // Only unsubscribes the client; the tasks stay in the list.
            TaskList.AsParallel().ForAll(x => x.UnSubscribe(clientConnection));
        }



        /// <summary>
        /// Очистка списка с выборочным удалением задач подписки
        /// </summary>
        public void ClearTasks()
        {
            // IsAlive and AutoResponseOnOff tasks survive a clear; every other task goes through
            // RemoveTask.
            foreach (BaseTask task in TaskList)
            {
                if (task.Command == Commands.IsAlive ||
                    task.Command == Commands.AutoResponseOnOff)
                    continue;
                RemoveTask(task);
            }
        }

        public abstract void RemoveTask(BaseTask task);
        public abstract void Dispose();

        protected void OnTaskExecuted(TaskExecuteEventArgs e)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null call. Handlers run synchronously on the caller's thread,
            // the DoWork thread for the loop.
            EventHandler<TaskExecuteEventArgs> handler = TaskExecutedHandler;
            if (handler != null)
                handler(this, e);
        }

        private static bool TaskRequireTerminal(BaseTask task)
        {
            // Defers to CommandRequiresPresentTerminal from the statically imported Types.
            return CommandRequiresPresentTerminal(task.Command);
        }

        protected readonly OscMailGateManager _oscMailManager;
        protected TimeSpan _taskLifeTime; protected bool _disposed;
        private TaskMngrState _state = TaskMngrState.None;
        private readonly TimeChangeWatchDog _timeWatchDog;

        /// <summary>
        /// Samples the clock every 500 ms. The gap between samples should be about 500 ms, and any
        /// gap beyond 1500 ms in either direction is reported as a clock change.
        /// </summary>
        private class TimeChangeWatchDog : IDisposable
        {
            private const int period = 500;
            private TimeSpan _tsDelta = new TimeSpan(0, 0, 0, 0, period);
            private DateTime _lastDateTime;
            private DateTime _dtNow;
            private Timer _timer;

            public EventHandler TimeChangedHandler;

            public TimeChangeWatchDog()
            {
                _lastDateTime = DateTime.Now;
                // Thread-pool timer with the first tick and the period both 500 ms; the state
                // argument is not used by the callback.
                _timer = new Timer(TimerCallback, this, period, period);
            }

            private void TimerCallback(object sender)
            {
                _dtNow = DateTime.Now;
                var dtDelta = _dtNow - _lastDateTime;
                // If the clock moves back 10 s, the gap is about -9.5 s, beyond 1.5 s, and -9.5 s
                // minus 0.5 s gives -10 s. Moving forward 10 s gives a gap of 10.5 s and a report
                // of 10 s. A callback delayed over 1.5 s is reported the same way.
                if (Math.Abs(dtDelta.Ticks) > 3 * _tsDelta.Ticks)
                {
                    if (TimeChangedHandler != null) TimeChangedHandler(dtDelta.Ticks - _tsDelta.Ticks, null);
                }
                // Read again after the handler, so time spent in the handler is not counted in the
                // next gap.
                _lastDateTime = DateTime.Now;
            }


            public void Dispose()
            {
                // Stops the periodic callbacks and drops the timer reference.
                _timer.Dispose(); _timer = null;
            }



        }

    }
}
