/*
 * Turns terminal and file-manager requests into terminal commands. The constructor builds the task
 * list, terminal list, terminal filter and a repeating timer. Each file-manager handler encodes
 * its operation's parameters as bytes and calls CreateTask. CreateTask registers an ARMTask in
 * TaskList, sends it over the terminal's TCP connection and returns it, and the handler then
 * stores it as the file task's ParentTask. Reader handlers start periodic GIN or
 * function/information reads as tasks. They stop them with a pmSetEvent control task that carries
 * the periodic task's ID, and that control task gets the tasks to drop as DependedRemoveTasks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Net.Sockets;
using System.Net;
using System.Data;
using System.IO;
using System.Threading;
using NLog;
using System.Globalization;

using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.UUtils;
using Melrevio.CZGLib;
using Melrevio.ARMLib.GinDataManager;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.Filter;
using Melrevio.Common.Properties;
using Melrevio.ARMLib.FileManager;


namespace Melrevio.ARMLib.Classes
{
    public partial class Core : IDisposable
    {
        #region GA autonomous

        private const int LicenseUseFunctionalityCode = 1;
        #endregion
        /// <summary>
        /// TaskList and Terminals are created before InitHandler is subscribed, so
        /// TerminalInitHandler can rely on both existing. TermFilter is assigned last, after the
        /// timer has started.
        /// </summary>
        public Core(CoreVariables coreVariables, ICommandSubscriber sysSubscriber, TerminalHostApp hostApp)
        {
            HostApp = hostApp;
            GarbageCollectorObject = new GarbageCollectorObject();
            CoreVariable = coreVariables;
            TaskList = new ARMTaskList();
            Terminals = new TerminalList();
            Terminals.InitHandler += TerminalInitHandler;            
            SysSubscriber = sysSubscriber;
            // The timer first fires 2500 ms after construction and then every 2500 ms on a
            // thread-pool thread, so TimerGarbageMethod runs alongside other Core work. Keeping it
            // in a field holds the reference that keeps a System.Threading.Timer alive.
            _timerGarbageMethod = new Timer(
                                          TimerGarbageMethod,
                                          null,
                                          2500,
                                          2500);

            TermFilter = new TerminalFilter(hostApp);           
        }

        #region Properties

        public bool IsStructureChanging { get; set; }
        /// <summary>
        /// Сборщик мусора
        /// </summary>
        Timer _timerGarbageMethod;
        /// <summary>
        /// Список терминалов E3
        /// </summary>
        /// 
        public TerminalList Terminals { get; set; }
        /// <summary>
        /// Получить первый терминал E1
        /// </summary>
        public TerminalE1 FirstTerminalE1 => Terminals.FirstTerminalE1();

        /// <summary>
        /// Получить первый терминал
        /// </summary>
        public Terminal FirstTerminalE3 => Terminals.FirstTerminalE3();

        /// <summary>
        /// Получить массив всех терминалов
        /// </summary>
        public Terminal[] TerminalE3Array => Terminals.E3TerminalsArray();

        public TerminalE1[] TerminalE1Array => Terminals.E1TerminalsArray();

        public CoreVariables CoreVariable { get; set; }
        /// <summary>
        /// Текущий подписчик
        /// </summary>
        private ICommandSubscriber SysSubscriber { get; set; }
        /// <summary>
        /// Адреса с которых осуществлен вход
        /// </summary>
        public List<IPAddress> LoginedAddresses => _loginedAddresses;

        public TerminalHostApp HostApp { get; set; }

        /// <summary>
        /// Фильтр терминалов
        /// </summary>
        public TerminalFilter TermFilter { get; set; }

        /// <summary>
        /// Язык конфигурации, соответствующий языку интерфейса
        /// </summary>
        public static CZGLib.CZG.CzgConfigLanguage SoftLanguage
        {
            get
            {
                // The language parameter is read again on every get, so a changed setting is seen
                // at once. The comparison is on the lower-cased value: "EN" gives English, "es"
                // gives Spanish, and any other value gives Russian.
                string language = ResourceHelper.GetParameter(CommonParamType.Language).ToString();
                switch (language.ToLower())
                {
                    case "en":
                        return CZGLib.CZG.CzgConfigLanguage.English;
                    case "es":
                        return CZGLib.CZG.CzgConfigLanguage.Spanish;
                    default:
                        return CZGLib.CZG.CzgConfigLanguage.Russian;
                }
            }
        }

        private GarbageCollectorObject GarbageCollectorObject { get; set; }
        private readonly Logger Log = NLog.LogManager.GetLogger("Melrevio.ARM");
        #endregion
        #region Events
        /// <summary>
        /// Событие подключения терминала
        /// </summary>
        public event ConnectEventHandler ConnectHandler;
        /// <summary>
        /// Событие отключения терминала
        /// </summary>
        public event DisconnectEventHandler DisconnectHandler;
        public event CoreMessageEventHandler BeginOperationHandler;
        public event CoreMessageEventHandler EndOperationHandler;
        public event EventHandler DebugShModeHandler;
        public event InitEventHandler BeforeInitializeTerminal;
        public event BeforeDeleteTerminalEventHandler BeforeDeleteTerminalHandler;
        public event ConfigLoadedEventHandler ConfigLoadedHandler;
        public event ConfigUpdatedEventHandler ConfigUpdatedHandler;
        public event MessageEventHandler MessageHandler;
        public event VerifyEventHandler VerifyCoreHandler;
        #endregion

        #region Fields
        public GetModBusPacket Packet;
        /// <summary>
        /// Every CreateTask call adds its task here, and the reader-removal handlers look tasks up
        /// in it by terminal and system task ID.
        /// </summary>
        public ARMTaskList TaskList;
        /// <summary>
        /// Проверяемое подключение 
        /// </summary>
        private List<TCPConnection> CheckConnections = new List<TCPConnection>();
        /// <summary>
        /// Built once, when Core is created, from the same language parameter as SoftLanguage.
        /// fileManager_CreateTaskEvent applies it as the calling thread's UI culture so resource
        /// strings come out in the interface language.
        /// </summary>
        private CultureInfo _lang = CultureInfo.GetCultureInfo(ResourceHelper.GetParameter(CommonParamType.Language).ToString());
        /// <summary>
        /// The reader-removal handlers check that this list is non-empty before treating a missing
        /// periodic task as an error.
        /// </summary>
        public List<TCPConnection> tcpConnections = new List<TCPConnection>();
        /// <summary>
        /// LoginedAddresses returns this same list instance, so changes made through the property
        /// change this field.
        /// </summary>
        private List<IPAddress> _loginedAddresses = new List<IPAddress>();
        private List<TermInfo> _blackList = new List<TermInfo>();
        private List<string> connectedTermNames = new List<string>();
        #endregion

        #region Methods
        /// <summary>
        /// Добавить сообщение
        /// </summary>
        /// <param name="e"></param>
        private void OnMessage(MessageEventArgs e)
        {
            MessageHandler?.Invoke(this, e);
        }
        /// <summary>
        /// Событие возниающее при замере зн. какого-либо канала
        /// </summary>
        /// <param name="e"></param>
        private void OnBeginOperation(CoreEventArgs e)
        {
            BeginOperationHandler?.Invoke(this, e);
        }
        /// <summary>
        /// Событие возникающее при отмене замера зн. какого-либо канала
        /// </summary>
        /// <param name="e"></param>
        private void OnEndOperation(CoreEventArgs e)
        {
            EndOperationHandler?.Invoke(this, e);
        }
        /// <summary>
        /// Событие - включен режим отладки на терминале
        /// </summary>
        private void OnDebugShMode()
        {
            DebugShModeHandler?.Invoke(this, new EventArgs());
        }
        /// <summary>
        /// Создать задание
        /// </summary>
        /// <param name="terminal">Терминал к которому посылается задние</param>
        /// <param name="systaskid">Идентификатор задания</param>
        /// <param name="formid">ID формы</param>
        /// <param name="command">Команда</param>
        /// <param name="data">Данные</param>
        /// <param name="period">Период</param>
        /// <returns></returns>
        public ARMTask CreateTask(BaseTerminal terminal, SysTasks systaskid, int formid, Commands command, List<byte> data, int period, string description)
        {
            // Stays null if ARMTask construction throws, and that null is what the caller gets
            // back.
            ARMTask task = null;           
            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_Debug_StartCreateTask, DebugLevel.SystemMessage);
            try
            {
                // -1 is passed as the ID argument. The packet below uses task.ID as read after
                // construction, cast to ushort, so only its low 16 bits are sent. The task repeats
                // only when period is non-zero, for example period 0 gives a one-shot task.
                task = new ARMTask(TaskList, -1, (int)systaskid, formid, terminal, (period != 0), description);
                // The task is added to TaskList before the packet is sent, so it is already
                // registered when the command reaches the terminal.
                TaskList.Add(task);
                // The packet carries the task ID, command code, period, the terminal's TERM_ID_
                // and the raw parameter bytes. A null terminal or connection throws here and is
                // handled by the catch below.
                terminal.tcpConnection.Send(PutModBusPacket.ToArray((ushort)task.ID, (ushort)command, period, terminal.TerminalInfo.TERM_ID_, data), 0);
                //debug
                DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_Debug_SuccessCreateTask + Environment.NewLine + description, DebugLevel.SystemMessage);
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown. If Send failed, the returned task is non-null
                // and already in TaskList even though nothing was sent.
                DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_Debug_ErrorCreateTask, ex, DebugLevel.SystemMessage);
            }          
            return task;
        }
        /// <summary>
        /// Same steps as the overload above, except the subscriber is passed to the ARMTask
        /// constructor.
        /// </summary>
        public ARMTask CreateTask(BaseTerminal terminal, SysTasks systaskid, int formid, Commands command, List<byte> data, int period, string description, ICommandSubscriber subscriber)
        {
            ARMTask task = null;
            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_Debug_StartCreateTask, DebugLevel.SystemMessage);
            try
            {
                task = new ARMTask(TaskList, -1, (int)systaskid, formid, terminal, (period != 0), description, subscriber);                
                TaskList.Add(task);
                terminal.tcpConnection.Send(PutModBusPacket.ToArray((ushort)task.ID, (ushort)command, period, terminal.TerminalInfo.TERM_ID_, data), 0);
                //debug
                DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_Debug_SuccessCreateTask + Environment.NewLine + description, DebugLevel.SystemMessage);
            }
            catch (Exception ex)
            {
                DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_Debug_ErrorCreateTask, ex, DebugLevel.SystemMessage);
            }
            return task;
        }
        /// <summary>
        /// Событие возникающее когда FileManager запускает на выполнение задание SEND
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void fileManager_SendCommandEvent(object sender, DoCommandHandleEventArgs e)
        {
            // A sender that is not a FileManager is ignored, since its Terminal_ is needed as the
            // target of the task.
            var fileManager = sender as FileManager.FileManager;
            if (fileManager == null) return;
            List<byte> data = new List<byte>();
            FileStream fileStream = null;
            // Reset first so size information from an earlier file does not remain when the
            // current source file does not exist.
            _fnInfo = null;
            if (File.Exists(e.Task.SourceFileName))
            {
                _fnInfo = new FileInfo(e.Task.SourceFileName);
                // The size check runs only for an existing file. A failed check returns without
                // creating a task and without changing the task state, while a missing file goes
                // on to the FileStream call and ends in the FileNotFoundException branch.
                if (!Common.Common.CheckSizeOfFileForTerminal(e.Task.SourceFileName, _fnInfo)) return;
            }
            try
            {
                fileStream = new FileStream(e.Task.SourceFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                //debug
                DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_Debug_SendCommandEvent + 0 + ',' + e.Task.SourceFileName + ',' + e.Task.DestFileName, DebugLevel.FileOperationMessage);

                // Payload layout: the value from Utils.ToByteArray(0), SourceFileName
                // null-terminated, TmpFileName null-terminated, then the file content.
                // DestFileName appears only in the debug message above.
                data.AddRange(Utils.ToByteArray(0));
                data.AddRange(EncodingHelper.GetByteArrayFromWinString(e.Task.SourceFileName + '\0'));
                data.AddRange(EncodingHelper.GetByteArrayFromWinString(e.Task.TmpFileName + '\0'));
                fileStream.Seek(0, SeekOrigin.Begin);
                // The content is capped at 0xa0000 bytes (655360). A 1,000,000-byte file puts only
                // its first 655360 bytes in this packet, and a 100-byte file gets a 100-byte
                // buffer.
                byte[] tmp = new byte[Math.Min(fileStream.Length, 0xa0000)];
                // A single Read call may return fewer bytes than asked, so only the first fact
                // bytes are appended below.
                int fact = fileStream.Read(tmp, 0, tmp.Length);
                data.AddRange(tmp.Take(fact));

                // CreateTask handles its own exceptions, so the catch blocks below deal mainly
                // with opening and reading the file.
                ARMTask tsk = CreateTask(fileManager.Terminal_, (SysTasks)e.Task.SysTaskID, e.Task.FormID, Commands.pmFileWrite, data, 0, String.Format(Properties.Resources.Core_fileManager_SendCommandEvent_SendFile, e.Task.SourceFileName));
                e.Task.ParentTask = tsk;
            }
            catch (FileNotFoundException)
            {
                e.Task.State = FileState.Error;
                DebugManager.AppendDebugMessageWithLevel(string.Format(Resources.Melrevio_Main_FileNotFound, e.Task.SourceFileName),
                                                        DebugLevel.FileOperationMessage);
                // The task is marked Error before the ARMException is thrown, so the file manager
                // sees the failed state even if it does not catch the exception. The finally block
                // still closes the stream.
                throw new ARMException(string.Format(Resources.Melrevio_Main_FileNotFound, e.Task.SourceFileName));
            }
            catch (UnauthorizedAccessException )
            {
                e.Task.State = FileState.Error;
                DebugManager.AppendDebugMessageWithLevel(string.Format(Resources.Melrevio_FileNotAccess, e.Task.SourceFileName),
                    DebugLevel.FileOperationMessage);
                throw new ARMException(string.Format(Resources.Melrevio_FileNotAccess, e.Task.SourceFileName));
            }
            catch (Exception ex)
            {
                e.Task.State = FileState.Error;
                DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_Debug_CantReadFile + e.Task.SourceFileName, DebugLevel.FileOperationMessage);
                
                // The original exception is kept as the inner exception. The two branches above
                // use their own messages and drop it.
                throw new ARMException(Resources.Melrevio_ARM_Debug_CantReadFile + e.Task.SourceFileName, ex);
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                    fileStream.Dispose();
                }
            }
        }
        /// <summary>
        /// Событие возникающее когда FileManager запускает на выполнение задание RECIEVE
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void fileManager_RecieveCommandEvent(object sender, DoCommandHandleEventArgs e)
        {

            // Same sender check and size check on an existing local SourceFileName as the send
            // handler. Here the payload is only the null-terminated source name with pmFileRead.
            var fileManager = sender as FileManager.FileManager;
            if (fileManager == null) return;
            _fnInfo = null;
            if (File.Exists(e.Task.SourceFileName))
            {
                _fnInfo = new FileInfo(e.Task.SourceFileName);
                if (!Common.Common.CheckSizeOfFileForTerminal(e.Task.SourceFileName, _fnInfo)) return;
            }
            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_Debug_RecieveCommandEvent + e.Task.SourceFileName, DebugLevel.FileOperationMessage);
            ARMTask tsk = CreateTask(fileManager.Terminal_, (SysTasks)e.Task.SysTaskID, e.Task.FormID, Commands.pmFileRead,
                                       new List<byte>(EncodingHelper.GetByteArrayFromWinString(e.Task.SourceFileName + '\0')), 0, Properties.Resources.Core_fileManager_RecieveCommandEvent);
            e.Task.ParentTask = tsk;
        }
        /// <summary>
        /// Событие возникающее когда FileManager запускает на выполнение задание CRC
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fileManager_FileCRCCommandEvent(object sender, DoCommandHandleEventArgs e)
        {
            var fileManager = sender as FileManager.FileManager;
            if (fileManager == null) return;
            // No terminal command is created here. The CRC work is handed back to the file
            // manager, and ParentTask is not set.
            fileManager.AddCRCTask(e.Task);
        }
        /// <summary>
        /// Событие возникающее когда FileManager запускает на выполнение задание RENAME
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void fileManager_RenameCommandEvent(object sender, DoCommandHandleEventArgs e)
        {
            var fileManager = sender as FileManager.FileManager;
            if (fileManager == null) return;
            //debug
            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_Debug_RenameCommandEvent + e.Task.SourceFileName + ',' + e.Task.DestFileName, DebugLevel.FileOperationMessage);
            // Payload is the source name and then the destination name, each null-terminated,
            // which lets the terminal split the two strings.
            List<byte> data = new List<byte>(EncodingHelper.GetByteArrayFromWinString(e.Task.SourceFileName + '\0'));
            data.AddRange(EncodingHelper.GetByteArrayFromWinString(e.Task.DestFileName + '\0'));
            ARMTask tsk = CreateTask(fileManager.Terminal_, (SysTasks)e.Task.SysTaskID, e.Task.FormID, Commands.pmFileMove, data, 0, Properties.Resources.Core_fileManager_RenameCommandEvent_RenameFile);
            e.Task.ParentTask = tsk;
        }
        /// <summary>
        /// Событие возникающее когда FileManager запускает на выполнение задание COPY
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void fileManager_CopyCommandEvent(object sender, DoCommandHandleEventArgs e)
        {
            var fileManager = sender as FileManager.FileManager;
            if (fileManager == null) return;
            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_Debug_FileMovingInTerminal + e.Task.SourceFileName + ',' + e.Task.DestFileName, DebugLevel.FileOperationMessage);
            // Same two-string layout as rename, with source first, but it sends pmFileCopy.
            List<byte> data = new List<byte>(EncodingHelper.GetByteArrayFromWinString(e.Task.SourceFileName + '\0'));
            data.AddRange(EncodingHelper.GetByteArrayFromWinString(e.Task.DestFileName + '\0'));
            ARMTask tsk = CreateTask(fileManager.Terminal_, (SysTasks)e.Task.SysTaskID, e.Task.FormID, Commands.pmFileCopy, data, 0, Properties.Resources.Core_fileManager_CopyCommandEvent);
            e.Task.ParentTask = tsk;

        }
        /// <summary>
        /// Событие возникающее когда FileManager запускает на выполнение задание DELETE
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void fileManager_DeleteCommandEvent(object sender, DoCommandHandleEventArgs e)
        {
            var fileManager = sender as FileManager.FileManager;
            if (fileManager == null) return;
            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_Debug_DeleteCommandEvent + e.Task.SourceFileName, DebugLevel.FileOperationMessage);
            // Payload is the single null-terminated name of the file to delete.
            ARMTask tsk = CreateTask(fileManager.Terminal_, (SysTasks)e.Task.SysTaskID, e.Task.FormID, Commands.pmFileDelete,
                                       new List<byte>(EncodingHelper.GetByteArrayFromWinString(e.Task.SourceFileName + '\0')), 0, Properties.Resources.Core_fileManager_DeleteCommandEvent);
            e.Task.ParentTask = tsk;
        }

        /// <summary>
        /// Событие возникающее когда FileManager запускает на выполнение задание RECIEVE_FROM_SERVER
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fileManager_RecieveFromServerCommandEvent(object sender, DoCommandHandleEventArgs e)
        {
            var fileManager = sender as FileManager.FileManager;
            if (fileManager == null) return;
            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_Debug_RecieveCommandEvent + e.Task.SourceFileName, DebugLevel.FileOperationMessage);

            var param = new List<byte>();
            // Only a ServerFileTask carries a DirType. Its ushort value goes first, then the
            // null-terminated name. Any other task sends the name alone, so the payload layout
            // depends on the task's runtime type.
            if (e.Task is ServerFileTask)
            {
                param.AddRange(Utils.ToByteArray((ushort)(e.Task as ServerFileTask).DirType));
            }
            param.AddRange(EncodingHelper.GetByteArrayFromWinString(e.Task.SourceFileName + '\0'));

            ARMTask tsk = CreateTask(fileManager.Terminal_, (SysTasks)e.Task.SysTaskID, e.Task.FormID, Commands.pmFileGetListFromServer, param, 0, Properties.Resources.Core_fileManager_RecieveFromServerCommandEvent_Msg);
            e.Task.ParentTask = tsk;
        }
        /// <summary>
        /// Событие возникающее когда FileManager запускает на выполнение задание RECIEVE_ARCH_DIR_FROM_SERVER
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fileManager_RecieveArchDirFromServerCommandEvent(object sender, DoCommandHandleEventArgs e)
        {
            var fileManager = sender as FileManager.FileManager;
            if (fileManager == null) return;
            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_Debug_RecieveCommandEvent + e.Task.SourceFileName, DebugLevel.FileOperationMessage);

            var param = new List<byte>();
            // Same layout rule as the receive-from-server handler, but the command is
            // pmGetAutomaticDIRFiles and the description text is shared with it.
            if (e.Task is ServerFileTask)
            {
                param.AddRange(Utils.ToByteArray((ushort)(e.Task as ServerFileTask).DirType));
            }
            param.AddRange(EncodingHelper.GetByteArrayFromWinString(e.Task.SourceFileName + '\0'));

            ARMTask tsk = CreateTask(fileManager.Terminal_, (SysTasks)e.Task.SysTaskID, e.Task.FormID, Commands.pmGetAutomaticDIRFiles, param, 0, Properties.Resources.Core_fileManager_RecieveFromServerCommandEvent_Msg);
            e.Task.ParentTask = tsk;
        }
        /// <summary>
        /// Событие возникающее перед тем, как совершить любую операцию с файлом.
        /// Используется для того, чтобы создать все необходиме задания.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void fileManager_CreateTaskEvent(object sender, CreateTaskHandleEventArgs e)
        {
            // Set before the sender check, so the thread's UI culture changes even when the call
            // returns early. Every resource string built afterwards uses the interface language.
            Thread.CurrentThread.CurrentUICulture = _lang;
            //debug
            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_Debug_FileOpCreating, DebugLevel.FileOperationMessage);
            var fileManager = sender as FileManager.FileManager;
            if (fileManager == null) return;
            // This runs before the operation itself and only queues a file-info query. Send asks
            // about the destination name, Receive and FileInfoOnly ask about the source name, and
            // every other operation gets no preparatory task, so its ParentTask stays as it was.
            switch (e.Task.FileOperation)
            {
                case FileOperationType.Send:
                    ARMTask tsk = CreateTask(fileManager.Terminal_, (SysTasks)e.Task.SysTaskID, e.Task.FormID, Commands.pmFileGetInfo,
                                               new List<byte>(EncodingHelper.GetByteArrayFromWinString(e.Task.DestFileName + '\0')), 0, String.Format(Properties.Resources.Core_fileManager_CreateTaskEvent_GettingFileInfo, e.Task.DestFileName));
                    e.Task.ParentTask = tsk;
                    break;
                case FileOperationType.Recieve:
                case FileOperationType.FileInfoOnly:
                    // tsk is the variable declared in the Send case, because all switch sections
                    // share one scope.
                    tsk = CreateTask(fileManager.Terminal_, (SysTasks)e.Task.SysTaskID, e.Task.FormID, Commands.pmFileGetInfo,
                                               new List<byte>(EncodingHelper.GetByteArrayFromWinString(e.Task.SourceFileName + '\0')), 0, String.Format(Properties.Resources.Core_fileManager_CreateTaskEvent_GettingFileInfo, e.Task.SourceFileName));
                    e.Task.ParentTask = tsk;
                    break;
                case FileOperationType.Copy:
                case FileOperationType.Delete:
                case FileOperationType.Rename:
                case FileOperationType.RecieveFromServ:
                case FileOperationType.RecieveArchDirFromServ:
                    break;
            }
            //debug
            DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_Debug_FileOpCreatingSuccess, DebugLevel.FileOperationMessage);
        }
        /// <summary>
        /// Событие возникающее при запуске на выполнение задания получения списка директории
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fileManager_DirEntryCommandEvent(object sender, DoCommandHandleEventArgs e)
        {
            var fileManager = sender as FileManager.FileManager;
            if (fileManager == null) return;
            //debug
            DebugManager.AppendDebugMessageWithLevel(Properties.Resources.Core_fileManager_DirEntryCommandEvent_GettingFileList + e.Task.SourceFileName, DebugLevel.FileOperationMessage);
            List<byte> data = new List<byte>();
            data.Clear();
            data.AddRange(EncodingHelper.GetByteArrayFromWinString(e.Task.SourceFileName + '\0'));
            // The system task ID is always MAIN_MEMORY_FORM_ID with form 0, whatever the file task
            // carries. Only the null-terminated directory path is sent with pmFileSearch.
            ARMTask tsk = CreateTask(fileManager.Terminal_, SysTasks.MAIN_MEMORY_FORM_ID, 0, Commands.pmFileSearch, data, 0, String.Format(Properties.Resources.Core_fileManager_DirEntryCommandEvent_GettingFileList2, e.Task.SourceFileName));
            e.Task.ParentTask = tsk;
        }


        /// <summary>
        /// Shared by the send and receive handlers. Each call resets it before reading the file
        /// size.
        /// </summary>
        private FileInfo _fnInfo;
        private void GINDataReader_RemoveReaderHandler(object sender, GinDataReader.RemoveReaderEventArgs e)
        {
            // Only periodic readers have a repeating task on the terminal that needs stopping.
            // Removing a one-shot reader sends nothing.
            if (e.ReaderInfo.IsPeriodic)
            {
                var tmpParams = new List<byte>();
                // The first Int32 parameter is the constant 0x55, and the periodic task's ID
                // follows as a second Int32. The same uData variable is reused for both values.
                ulong uData = 0x55;
                tmpParams.AddRange(Utils.ToByteArray((Int32)uData));
                // The periodic task is found by terminal and by GIN_DATA plus the reader ID. For
                // example, reader ID 3 looks for GIN_DATA + 3, matching how
                // GINDataReader_NewReaderHandler numbers it.
                ARMTask tsk = TaskList.GetTaskBySysTaskID(e.Terminal, (int)SysTasks.GIN_DATA + e.ReaderInfo.ID);
                if (tsk == null)
                {
                    // A missing task is an error only while an E1 terminal exists and there are
                    // TCP connections. Otherwise, for example with no connections left, removal
                    // silently does nothing.
                    if (Terminals.ExistsTerminalE1() && tcpConnections.Count > 0)
                        throw new ARMException(Properties.Resources.Melrevio_ARM_ParmaIsNull +
                                               " armtask can't be null at MemoryReader_RemoveReaderHandler.");
                    return;
                }
                uData = (ulong)tsk.ID;
                tmpParams.AddRange(Utils.ToByteArray((Int32)uData));
                ARMTask tskCntrl = CreateTask(e.Terminal, (SysTasks)SysTasks.MISC, 0, Commands.pmSetEvent, tmpParams, 0,
                                       string.Format(Properties.Resources.Core_GINDataReader_RemoveReaderHandler_TaskStop, uData));
                // Every task with the reader's system task ID is attached to the control task, not
                // just the one whose ID was sent.
                tskCntrl.DependedRemoveTasks = TaskList.GetTasksBySysTaskID(e.Terminal, (int)SysTasks.GIN_DATA + e.ReaderInfo.ID);
            }
        }

        private void GINDataReader_NewReaderHandler(object sender, GinDataReader.NewReaderEventArgs e)
        {
            // A null terminal is only logged. CreateTask then fails on the terminal's connection
            // inside its own try block, logs the error and returns null, so no read starts.
            if (e.Terminal == null)
                DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_ParmaIsNull +
                                                         string.Format(Resources.Core_ModuleMethod, "Core.cs.",
                                                                       "GINDataReader_NewReaderHandler()"),
                                                         DebugLevel.MeasuresMessage);

            // Two parameter bytes, Gin.Group then Gin.Entry. The system task ID is GIN_DATA plus
            // the reader ID, cast through ushort, which is the key the removal handler searches
            // for. A non-zero Period makes the read repeat.
            var tmpParams = new List<byte>() { e.ReaderInfo.Gin.Group, e.ReaderInfo.Gin.Entry };
            CreateTask(e.Terminal, (SysTasks)((ushort)SysTasks.GIN_DATA + e.ReaderInfo.ID), 0, Commands.GET_GI_DATA, tmpParams, e.ReaderInfo.Period,
                        string.Format(Properties.Resources.Core_GINDataReader_NewReaderHandler_ReadingGinData, e.ReaderInfo.Gin.Group, e.ReaderInfo.Gin.Entry));
        }

        private void FunInfDataReader_RemoveReaderHandler(object sender, FunInfDataReader.ReaderEventArgs e)
        {
            // Same stop procedure as the GIN removal handler, keyed by FUNCTION_INFORMATION plus
            // the reader ID, with 0x56 as the first Int32.
            if (e.ReaderInfo.IsPeriodic)
            {
                var tmpParams = new List<byte>();
                ulong uData = 0x56;
                // Here the Int32 values are encoded with BitConverter.GetBytes, which uses the
                // machine's byte order, while the GIN handler uses Utils.ToByteArray.
                tmpParams.AddRange(BitConverter.GetBytes((Int32)uData));
                ARMTask tsk = TaskList.GetTaskBySysTaskID(e.Terminal, (int)SysTasks.FUNCTION_INFORMATION + e.ReaderInfo.ID);
                if (tsk == null)
                {
                    if (Terminals.ExistsTerminalE1() && tcpConnections.Count > 0)
                        throw new ARMException(Properties.Resources.Melrevio_ARM_ParmaIsNull +
                                               " armtask can't be null at MemoryReader_RemoveReaderHandler.");
                    return;
                }
                uData = (ulong)tsk.ID;
                tmpParams.AddRange(BitConverter.GetBytes((Int32)uData));
                ARMTask tskCntrl = CreateTask(e.Terminal, (SysTasks)SysTasks.MISC, 0, Commands.pmSetEvent, tmpParams, 0,
                                       string.Format(Properties.Resources.Core_GINDataReader_RemoveReaderHandler_TaskStop, uData));
                // All tasks with this reader's system task ID are attached to the control task as
                // the tasks to remove.
                tskCntrl.DependedRemoveTasks = TaskList.GetTasksBySysTaskID(e.Terminal, (int)SysTasks.FUNCTION_INFORMATION + e.ReaderInfo.ID);
            }
        }

        private void FunInfDataReader_NewReaderHandler(object sender, FunInfDataReader.ReaderEventArgs e)
        {
            // As in the GIN handler, a null terminal is only logged, and CreateTask then logs its
            // failure and returns null.
            if (e.Terminal == null)
                DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_ParmaIsNull +
                                                         string.Format(Resources.Core_ModuleMethod, "Core.cs.",
                                                                       "FunInfDataReader_NewReaderHandler()"),
                                                         DebugLevel.MeasuresMessage);
            // Two parameter bytes, Fun then Inf, sent with GET_FUNINF_DATA. The system task ID
            // FUNCTION_INFORMATION plus the reader ID is what FunInfDataReader_RemoveReaderHandler
            // later looks up.
            var tmpParams = new List<byte>() { e.ReaderInfo.Fun, e.ReaderInfo.Inf };
            CreateTask(e.Terminal, (SysTasks)((ushort)SysTasks.FUNCTION_INFORMATION + e.ReaderInfo.ID), 0, Commands.GET_FUNINF_DATA, tmpParams, e.ReaderInfo.Period,
                        string.Format(Properties.Resources.Core_FunInfDataReader_NewReaderHandler_, e.ReaderInfo.Fun, e.ReaderInfo.Inf));
        }
        #endregion
    }
}
