/*
 * Queues file tasks for a terminal and moves each one through a state machine until it is done or
 * has failed. Callers add tasks in state Ready through the AddTask overloads. Shedule runs on a
 * one-second timer and after every callback. For each operation type it starts the first Ready
 * task, but only when no task of that type is in GetFileInfo or Operation, and it raises
 * CreateTaskEvent or a command event through OnChangeState. Outside code reports back through
 * FileStateComplete, GetFileInfoError or FileOpError, which move the task on. Shedule then removes
 * Done and Error tasks and hands each to its wait object. A finished Send queues a Copy from its
 * temporary file, and a Recieve can add a CRC check run by CRCManager.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.ARMLib.Properties;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.UUtils;
using Melrevio.CZGLib;
using System.Windows.Forms;
using IOPath = System.IO.Path;


namespace Melrevio.ARMLib.FileManager
{
    /// <summary>
    /// Файловый менеджер
    /// </summary>
    public class FileManager : IDisposable
    {
        /// <summary>
        /// Its first tick comes after one second, then every second. Each tick runs a Shedule pass,
        /// so timeouts and queued tasks advance even when no callback arrives.
        /// </summary>
        private readonly System.Threading.Timer _timerShedule;
        /// <summary>
        /// Shedule holds this lock for its whole body, so a timer pass and a pass started by a
        /// caller never run at the same time.
        /// </summary>
        private readonly object _lockShedule = new object();
        /// <summary>
        /// Holds every task that is queued, running, or finished but not yet delivered. GetNextTask
        /// takes the first matching Ready task in this list's order, so that order decides which
        /// task of a type starts next.
        /// </summary>
        private readonly ConcurrentList<FileTask> _taskList = new ConcurrentList<FileTask>();
        /// <summary>
        /// Runs CRC checks for received files. Its CRCComplete event leads back into
        /// FileStateComplete through CrcComplete.
        /// </summary>
        private CRCManager _crcManager = null;
        public BaseTerminal Terminal_ { get; private set; }

        /// <summary>
        /// Tasks in Done or Error still count until a Shedule pass removes them.
        /// </summary>
        public bool IsWorking { get { return _taskList.Any(); } }

        /// <summary>
        /// Максимальный объём данных в байтах для передаваемых файлов
        /// </summary>
        public const int MaxDataCount = 655360;
        
        /// <summary>
        /// The file name is appended directly to this path, so the trailing backslash is what
        /// separates folder and name.
        /// </summary>
        public const string TmpPath = @"c:\tmp\";

        /// <summary>
        /// CheckFileLongWaiting puts a task that has been in GetFileInfo longer than this back to
        /// Ready, so it is requested again.
        /// </summary>
        private static readonly TimeSpan FileInfoWaitTime = TimeSpan.FromSeconds(65);
        /// <summary>
        /// CheckFileLongWaiting drops a Ready task whose BeginOperationTime is older than this, and
        /// also removes its parent ARM task.
        /// </summary>
        private static readonly TimeSpan FileTaskDeleteTime = TimeSpan.FromMinutes(20);

        /// <summary>
        /// Событие, когда необходимо запустить ARM-команду на выполнение
        /// </summary>
        public event EventHandler<CreateTaskHandleEventArgs> CreateTaskEvent = null;
        /// <summary>
        /// Событие, когда необходимо выполнить команду передачи файла на терминал
        /// </summary>
        public event EventHandler<DoCommandHandleEventArgs> SendCommandEvent = null;
        /// <summary>
        /// Событие, когда необходимо выполнить команду приема файла с терминала
        /// </summary>
        public event EventHandler<DoCommandHandleEventArgs> RecieveCommandEvent = null;
        /// <summary>
        /// Событие, когда необходимо выполнить команду копирования файла на терминале
        /// </summary>
        public event EventHandler<DoCommandHandleEventArgs> CopyCommandEvent = null;
        /// <summary>
        /// Событие, когда необходимо выполнить команду удаления файла на терминале
        /// </summary>
        public event EventHandler<DoCommandHandleEventArgs> DeleteCommandEvent = null;
        /// <summary>
        /// Событие, когда необходимо выполнить команду переименования файла на терминале
        /// </summary>
        public event EventHandler<DoCommandHandleEventArgs> RenameCommandEvent = null;
        /// <summary>
        /// Событие, когда необходимо выполнить команду получения атрибутов файла
        /// </summary>
        public event EventHandler<DoCommandHandleEventArgs> FileInfoOnlyCommandEvent = null;
        /// <summary>
        /// Событие, когда необходимо выполнить команду получения файла из сервиса
        /// </summary>
        public event EventHandler<DoCommandHandleEventArgs> RecieveFromServerCommandEvent = null;
        /// <summary>
        /// Событие, когда необходимо выполнить команду получения директории архива из сервиса
        /// </summary>
        public event EventHandler<DoCommandHandleEventArgs> RecieveArhDirFromServerCommandEvent = null;
        /// <summary>
        /// Событие, когда необходимо выполнить команду получения списка файлов и папок
        /// </summary>
        public event EventHandler<DoCommandHandleEventArgs> DirEntryCommandEvent = null;
        /// <summary>
        /// Событие, когда необходимо выполнить команду проверки контрольной суммы файлов
        /// </summary>
        public event EventHandler<DoCommandHandleEventArgs> FileCRCCommandEvent = null;

        /// <summary>
        /// Конструктор класса FileManager
        /// </summary>
        public FileManager(BaseTerminal terminal)
        {
            this.Terminal_ = terminal;
            // System.Threading.Timer calls back on a thread-pool thread. Shedule can therefore run
            // at the same time as calls made from other threads, such as the UI.
            _timerShedule = new System.Threading.Timer(TimerSheduleMethod, this, 1000, 1000);
            _crcManager = new CRCManager(this);
            // A finished CRC check comes back as a completion with no parameter. The
            // Recieve/GetFileCRC branch of FileStateComplete then reads the result from the
            // CRCReceiver.
            _crcManager.CRCComplete += CrcComplete;
        }

        private void CrcComplete(Object sender, DoCommandHandleEventArgs e)
        {
            // The parameter is null because the GetFileCRC branch takes its result from the
            // CRCReceiver, not from param.
            FileStateComplete(e.Task.ID, null);
        }

        /// <summary>
        /// Ставит новую задачу на выполнение
        /// </summary>
        public void AddTaskWithCheck(FileTask task, bool needNewId, bool needToCheckForCRC = true)
        {
            // A null task is ignored, and no Shedule pass runs.
            if (task == null) return;
            // A task equal to a queued one is not added: same system task, form and operation, the
            // same source and destination ignoring case, and the same wait object by reference.
            // Shedule still runs for it.
            if (!FoundIdentityTask(task))
            {
                // When needNewId is false, the caller's ID is kept, as the server overload does
                // after setting the ID itself.
                if (needNewId) task.ID = GetNewFileTaskID();
                _taskList.Add(task);
                
                task.State = FileState.Ready;
                var termE3 = Terminal_ as Terminal;
                //NB: задачи выполнятются по одной, поэтому здесь не проверяем, закончена ли операция srv2dev, т.е. проверяем непосредственно перед контрольной суммой, не делая предварительных
                //проверок - например это аппаратная версия >=A , или терминал находится в состоянии "Пуск..." 
                //(при пуске не должно быть нормальных копирований, которые создают видимость основной работы после успешного запуска конфигурации из РЗ&АВ или базы).
                task.NeedCrc = Features.CRC && termE3 != null && termE3.TerminalInfo != null && (Melrevio.CZGLib.CZG.Version.CZGVersion)termE3.TerminalInfo.CVER_ >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.3.0.4" && task.FileOperation == FileOperationType.Recieve;
                
                // The caller can switch CRC off no matter what the terminal supports.
                if (needToCheckForCRC == false) task.NeedCrc = false;
            }
            // Running Shedule at once lets a new task start without waiting for the next timer
            // tick.
            Shedule();
        }

        public void AddCRCTask(FileTask task)
        {
            // The terminal is cast with as, so for a terminal that is not a Terminal the
            // CRCReceiver gets null.
            var termE3 = Terminal_ as Terminal;
            _crcManager.AddTask(new CRCReceiver(termE3, task));
        }

        /// <summary>
        /// This is the overload used for the Copy that follows a finished Send, where the caller
        /// already knows the temporary name and its FileInfoObject.
        /// </summary>
        public void AddTask(int systaskid, int formid, FileOperationType operation, string sourcefile, string destfile, IFileWaitObject filewaitobject, ARMTask parentTask, string tempFileName, FileInfoObject tempFileNameFileInfoObject = null)
        {
            FileTask task = new FileTask(systaskid, formid, operation, sourcefile, destfile, filewaitobject, parentTask);
            task.TmpFileName = tempFileName;

            // The file info object is set only when given; otherwise the value from the FileTask
            // constructor stays.
            if(tempFileNameFileInfoObject!=null)
                task.TmpFileNameFileInfoObject = tempFileNameFileInfoObject;
            // A new ID is always assigned. CRC may be requested here, but NeedCrc is only set for
            // Recieve, so a Copy never gets a CRC check.
            AddTaskWithCheck(task, true);
        }

        public void AddTask(int systaskid, int formid, FileOperationType operation, string sourcefile, string destfile, IFileWaitObject filewaitobject, ARMTask parentTask = null, bool needToCheckForCRC = true)
        {
            FileTask task = new FileTask(systaskid, formid, operation, sourcefile, destfile, filewaitobject, parentTask);
            switch (operation)
            {
                case FileOperationType.Send:
                    // The destination file name gives the name under c:\tmp\, and the local source
                    // file supplies the FileInfoObject that is read at this moment, so sourcefile
                    // must exist when the task is queued.
                    task.TmpFileName = TmpPath + IOPath.GetFileName(destfile);
                    task.TmpFileNameFileInfoObject = FileInfoObject.FromFile(sourcefile);
                    break;
                case FileOperationType.Recieve:
                    // A received file first goes to the terminal's temporary config folder, under
                    // the destination's file name. The folder is created here if missing.
                    task.TmpFileName = IOPath.Combine(Terminal_.FullTerminalTempConfigFilesDir, IOPath.GetFileName(destfile));
                    if (!Directory.Exists(IOPath.GetDirectoryName(task.TmpFileName))) Directory.CreateDirectory(IOPath.GetDirectoryName(task.TmpFileName));
                    break;
            }
            AddTaskWithCheck(task, true, needToCheckForCRC);
        }
        
        public void AddTask(SysTasks systaskid, int formid, FileOperationType operation, string sourcefile, string destfile, IFileWaitObject filewaitobject, ARMTask parentTask)
        {
            // With seven arguments this call resolves to the overload that sets temporary paths by
            // operation, with CRC checking allowed.
            AddTask((int)systaskid, formid, operation, sourcefile, destfile, filewaitobject, parentTask);
        }

        public void AddTask(int systaskid, int formid, FileOperationType operation, string sourcefile, string destfile, IFileWaitObject filewaitobject, DIR dirtype, ARMTask parentTask = null)
        {
            ServerFileTask task = new ServerFileTask(systaskid, formid, operation, sourcefile, destfile, filewaitobject, dirtype, parentTask);
            // The name is joined by plain concatenation, so FullTerminalTempConfigFilesDir must
            // end with a separator to give a path inside that folder.
            task.TmpFileName = Terminal_.FullTerminalTempConfigFilesDir + IOPath.GetFileName(destfile);
            // The ID is computed from the current list, so a task later rejected as a duplicate
            // takes up no ID.
            task.ID = GetNewFileTaskID();
            AddTaskWithCheck(task, false);
        }

        /// <summary>
        /// Устанавливает ошибку по задаче для операции получения атрибутов файла
        /// </summary>
        public void GetFileInfoError(int taskid)
        {
            // An unknown ID only returns. No Shedule pass runs in that case.
            FileTask task = FindTask(taskid);
            if (task == null) return;
            // How a failed attribute read is handled depends on the operation type, as follows.
            switch (task.FileOperation)
            {
                // For Send, the file is sent anyway. The state becomes Operation and OnChangeState
                // raises SendCommandEvent.
                case FileOperationType.Send:
                    task.State = FileState.Operation;
                    OnChangeState(task);
                    break;
                case FileOperationType.Recieve:
                    // Without a terminal the task stays in GetFileInfo. After 65 s
                    // CheckFileLongWaiting resets it to Ready, and it is requested again.
                    if (Terminal_ != null)
                    {
                        task.State = FileState.Error;
                        task.ErrorCode = FileErrorCode.FileInfoError;
                    }
                    break;
                // Delete and Rename are dropped through CancelFileTask, so their wait object is
                // never notified.
                case FileOperationType.Delete:
                case FileOperationType.Rename:
                    CancelFileTask(taskid);
                    break;
                // A Copy keeps its current state.
                case FileOperationType.Copy:
                    break;
                case FileOperationType.FileInfoOnly:
                    if (Terminal_ != null)
                    {
                        task.State = FileState.Error;
                        task.ErrorCode = FileErrorCode.FileInfoError;
                    }
                    else CancelFileTask(taskid);
                    break;
                case FileOperationType.RecieveFromServ:
                case FileOperationType.RecieveArchDirFromServ:
                    // For server operations the failure is reported only while the terminal is in
                    // Init mode. In any other mode the task is cancelled with no notification.
                    if (Terminal_ != null && Terminal_.Mode == TerminalMode.Init)
                    {
                        task.State = FileState.Error;
                        task.ErrorCode = FileErrorCode.FileInfoError;
                    }
                    else CancelFileTask(taskid);
                    break;
                case FileOperationType.DirEntry:
                    if (Terminal_ != null)
                    {
                        task.State = FileState.Error;
                        task.ErrorCode = FileErrorCode.DirInfoError;
                    }
                    else CancelFileTask(taskid);
                    break;
            }
            // Error tasks are delivered here. Their ErrorCode is FileInfoError or DirInfoError,
            // not FileOpError, so the wait object gets Handle rather than HandleError.
            Shedule();
        }
        /// <summary>
        /// Устанавливает ошибку по задаче, если была ошибка операции с файлом
        /// </summary>
        public void FileOpError(int taskid)
        {
            FileTask task = FindTask(taskid);
            if (task == null) return;
            // FileOpError is the only code for which Shedule calls HandleError. The Shedule pass
            // just below removes the task at once, so a later FileStateComplete for this ID finds
            // nothing.
            task.State = FileState.Error;
            task.ErrorCode = FileErrorCode.FileOpError;
            Shedule();
        }

        /// <summary>
        /// Выполняет дальнейшие действия по задаче после выполнения команды над файлом
        /// </summary>
        /// <param name="taskid">ID файловой задачи</param>
        /// <param name="param">Использзуется для передачи в задачу дополнительных параметров</param>
        public void FileStateComplete(int taskid, object param)
        {
            FileTask task = FindTask(taskid);
            if (task != null)
            {
                // A task that has already failed with FileOpError is left alone. The call only
                // leads to the Shedule pass at the end.
                if (task.State == FileState.Error && task.ErrorCode == FileErrorCode.FileOpError)
                {
                    // ошибка файла была, ничего более делать не нужно
                }
                else
                {
                    switch (task.FileOperation)
                    {
                        case FileOperationType.Send:
                            switch (task.State)
                            {
                                case FileState.GetFileInfo:
                                    // The local source is compared with the remote attributes
                                    // passed in param. Example: local and remote both 1200 bytes
                                    // with the same write time gives Done with FileInfoEqual, and
                                    // no transfer. If the local file is 1201 bytes, the state
                                    // becomes Operation and the file is sent.
                                    FileInfo fileinfo = new FileInfo(task.SourceFileName);
                                    FileInfoObject info = param as FileInfoObject;
                                    // A null or non-FileInfoObject param always leads to a send.
                                    if (info!=null && fileinfo.LastWriteTime.Equals(info.Date) && fileinfo.Length == info.Size)
                                    {
                                        task.State = FileState.Done;
                                        task.CompleteCode = FileCompleteCode.FileInfoEqual;
                                    }
                                    else
                                    {
                                        task.State = FileState.Operation;
                                    }
                                    OnChangeState(task);
                                    break;
                                case FileState.Operation:
                                    task.State = FileState.Done;
                                    // Unless the size was reported as different, a Copy task is
                                    // queued from the temporary file to the destination. It is
                                    // added with system task 1020.
                                    if (!(task.CompleteCode == FileCompleteCode.FileSizeDifferent))
                                    {
                                        task.CompleteCode = FileCompleteCode.FileOperationDone;
                                        var waitObj = task.FileWaitObject;
                                        // The wait object moves to the Copy task, so the caller is
                                        // notified once, when the copy ends. This Send task is
                                        // removed with no notification.
                                        task.FileWaitObject = null;
                                        // This task's source file name becomes the Copy task's
                                        // TmpFileName, and its file info object goes along with
                                        // it. The call runs Shedule again on the same thread,
                                        // which the reentrant lock allows.
                                        AddTask(1020, task.FormID, FileOperationType.Copy, task.TmpFileName, task.DestFileName, waitObj, task.ParentTask, task.SourceFileName, task.SourceFileNameFileInfoObject );
                                    }
                                    break;
                            }
                            break;
                        case FileOperationType.Recieve:
                            switch (task.State)
                            {
                                case FileState.GetFileInfo:
                                    try
                                    {
                                        
                                        // For Recieve the existing local destination is compared
                                        // with the remote attributes. If they are equal, no
                                        // transfer is done.
                                        FileInfo fileinfo = new FileInfo(task.DestFileName);
                                        FileInfoObject info = param as FileInfoObject;
                                        if (fileinfo.LastWriteTime.Equals(info.Date) && fileinfo.Length == info.Size)
                                        {
                                            task.State = FileState.Done;
                                            task.CompleteCode = FileCompleteCode.FileInfoEqual;
                                        }
                                        else task.State = FileState.Operation;
                                        OnChangeState(task);
                                    }
                                    catch (PathTooLongException)
                                    {
                                        task.State = FileState.Error;
                                        task.CompleteCode = FileCompleteCode.FileOperationError;
                                        // The task is marked Error before the exception leaves
                                        // this method. The Shedule call at the end is skipped, so
                                        // the next timer pass delivers the task.
                                        throw new PathTooLongException(Melrevio.Common.Properties.Resources.ExplorerDirPathTooLong);
                                    }
                                    break;
                                case FileState.Operation:
                                    // This checks only ErrorCode. A FileOpError code on a task
                                    // whose state is not Error ends here as a failure.
                                    if (task.ErrorCode != FileErrorCode.FileOpError)
                                    {
                                        // param holds the path where the received file actually
                                        // landed. It is copied over the destination, and then the
                                        // source's attributes are applied.
                                        string realpath = Convert.ToString(param);
                                        if (!Directory.Exists(IOPath.GetDirectoryName(task.DestFileName))) Directory.CreateDirectory(IOPath.GetDirectoryName(task.DestFileName));
                                        if (File.Exists(realpath))
                                        {
                                            try
                                            {
                                                File.Copy(realpath, task.DestFileName, true);
                                                File.SetAttributes(task.DestFileName, (FileAttributes)task.SourceFileNameFileInfoObject.Attributes);
                                            }
                                            catch (PathTooLongException)
                                            {
                                                task.State = FileState.Error;
                                                task.CompleteCode = FileCompleteCode.FileOperationError;
                                                throw new PathTooLongException(Melrevio.Common.Properties.Resources.ExplorerDirPathTooLong);
                                            }
                                            catch (Exception ex)
                                            {
                                                task.State = FileState.Error;
                                                task.CompleteCode = FileCompleteCode.FileOperationError;
                                                // The original message is wrapped into a localized
                                                // InvalidOperationException. The task is already
                                                // Error, so a later Shedule pass delivers it.
                                                throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture, Resources.FileCopyingError, realpath, ex.Message));
                                            }
                                        }
                                        else
                                        {
                                            // A missing received file is only logged. The task
                                            // still goes on to CRC or Done below.
                                            DebugManager.AppendDebugMessageWithLevel(String.Format(CultureInfo.CurrentCulture, Resources.FileManager_FileStateComplete_FileNotFound, realpath), DebugLevel.FileOperationMessage);
                                        }
                                        if (task.NeedCrc)
                                        {
                                            // In GetFileCRC, OnChangeState raises
                                            // FileCRCCommandEvent. OperBusy does not count this
                                            // state, so the next Recieve task can start while the
                                            // check runs.
                                            task.State = FileState.GetFileCRC;
                                        }
                                        else
                                        {
                                            task.State = FileState.Done;
                                            task.CompleteCode = FileCompleteCode.FileOperationDone;
                                        }
                                        OnChangeState(task);
                                    }
                                    else
                                    {
                                        task.State = FileState.Error;
                                        task.CompleteCode = FileCompleteCode.FileOperationError;
                                        DebugManager.AppendDebugMessageWithLevel(String.Format(CultureInfo.CurrentCulture, Resources.FileManager_FileStateComplete_ErrorReadingFile, param), DebugLevel.FileOperationMessage);
                                    }
                                    break;
                                case FileState.GetFileCRC:
                                    // No receiver for the task sends it back to Operation, which
                                    // raises the receive command again.
                                    CRCReceiver crcr = _crcManager.GetCRCReceiverByTask(task);
                                    if (crcr != null)
                                    {
                                        // Until the check has finished, the task stays in
                                        // GetFileCRC and no event is raised.
                                        if (!crcr.Completed)
                                        {
                                            //ждем дальше
                                            break;
                                        }
                                        bool controlExceeded;
                                        // There are three outcomes. A good CRC gives Done. A
                                        // failed CRC with controlExceeded set gives Error. Any
                                        // other failure goes back to Operation, and the file is
                                        // received again.
                                        if (_crcManager.CheckCRCResult(crcr, out controlExceeded))
                                        {
                                            task.State = FileState.Done;
                                            task.CompleteCode = FileCompleteCode.FileOperationDone;

                                            string message = String.Format(CultureInfo.CurrentCulture, Resources.CRCCompleted, crcr.Task().SourceFileName);
                                            ((Terminal)Terminal_).AddMessage(message);
                                            DebugManager.AppendDebugMessageWithLevel(message, DebugLevel.FileOperationMessage);
                                        }
                                        else if (controlExceeded)
                                        {
                                            task.State = FileState.Error;
                                            // ErrorCode is not set here, so this failure reaches
                                            // the wait object through Handle, not HandleError.
                                            task.CompleteCode = FileCompleteCode.FileOperationError;

                                            string message = String.Format(Resources.CRCErorCounter, crcr.Task().SourceFileName, 3);
                                            ((Terminal)Terminal_).AddMessage(message);
                                            DebugManager.AppendDebugMessageWithLevel(message, DebugLevel.FileOperationMessage);
                                        }
                                        else task.State = FileState.Operation;
                                    }
                                    else task.State = FileState.Operation;

                                    // For Done and Error, OnChangeState raises nothing. For
                                    // Operation it raises the receive command again.
                                    OnChangeState(task);
                                    break;
                            }
                            break;
                        case FileOperationType.Copy:
                        case FileOperationType.Delete:
                        case FileOperationType.Rename:
                            // For these operations a completion always ends the task, whatever its
                            // state.
                            task.State = FileState.Done;
                            break;
                        case FileOperationType.FileInfoOnly:
                            switch (task.State)
                            {
                                case FileState.GetFileInfo:
                                    // param is stored so the wait object can read the attributes
                                    // in Handle. A completion in any other state is ignored.
                                    task.ParamForWaitObject = param;
                                    task.State = FileState.Done;
                                    task.CompleteCode = FileCompleteCode.FileOperationDone;
                                    break;
                            }
                            break;
                        case FileOperationType.RecieveFromServ:
                        case FileOperationType.RecieveArchDirFromServ:
                            switch (task.State)
                            {
                                case FileState.Operation:
                                    // This works like the Recieve copy, but without setting
                                    // attributes and without a CRC check.
                                    string realpath = Convert.ToString(param);
                                    if (!Directory.Exists(IOPath.GetDirectoryName(task.DestFileName))) Directory.CreateDirectory(IOPath.GetDirectoryName(task.DestFileName));
                                    if (File.Exists(realpath))
                                    {
                                        try
                                        {
                                            File.Copy(realpath, task.DestFileName, true);
                                        }
                                        catch (Exception ex)
                                        {
                                            // A copy failure is shown to the user, and the task is
                                            // marked as failed.
                                            Common.Common.ShowError(ex.Message);
                                            task.State = FileState.Error;
                                            task.CompleteCode = FileCompleteCode.FileOperationError;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        DebugManager.AppendDebugMessageWithLevel(String.Format(CultureInfo.CurrentCulture, Resources.FileManager_FileStateComplete_FileNotFound, realpath), DebugLevel.FileOperationMessage);
                                    }
                                    // A missing source file is only logged, and the task still
                                    // ends as Done.
                                    task.State = FileState.Done;
                                    task.CompleteCode = FileCompleteCode.FileOperationDone;
                                    break;
                            }
                            break;
                        case FileOperationType.DirEntry:
                            switch (task.State)
                            {
                                case FileState.Operation:
                                    task.State = FileState.Done;
                                    task.CompleteCode = FileCompleteCode.FileOperationDone;
                                    // param carries the listing result to the wait object.
                                    task.ParamForWaitObject = param;
                                    break;
                            }
                            break;
                    }
                }
            }
            // Shedule runs even for an unknown ID, so a late callback still moves the queue on.
            Shedule();
        }

        public FileTask FindTaskByARMTask(int armTaskid)
        {
            // Returns the first task whose parent ARM task has the given ID, or null when there is
            // none.
            FileTask task = _taskList.FirstOrDefault(t => t.ParentTask != null && t.ParentTask.ID == armTaskid);
            return task;
        }

        private bool FoundIdentityTask(FileTask task)
        {
            // Names are compared after ToLower, and wait objects by reference. Two tasks that
            // differ only in their wait object are therefore both kept.
            return _taskList.Any(t => t.SysTaskID == task.SysTaskID
                && t.FormID == task.FormID
                && t.FileOperation == task.FileOperation
                && t.SourceFileName.ToLower().Equals(task.SourceFileName.ToLower())
                && t.DestFileName.ToLower().Equals(task.DestFileName.ToLower())
                && t.FileWaitObject == task.FileWaitObject);
        }

        private void CheckFileLongWaiting()
        {
            // Example: a task that entered GetFileInfo 66 s ago is over the 65 s limit. It goes
            // back to Ready, and its WaitCounter is incremented.
            DateTime now = DateTime.Now;
            foreach (var item in _taskList)
            {
                if (item.State == FileState.GetFileInfo && (now - item.BeginOperationTime) > FileInfoWaitTime)
                {
                    DebugManager.AppendDebugMessageWithLevel(String.Format(Melrevio.Common.Properties.Resources.Melrevio_ARM_FMFileOpTimeOut, item.ID, item.SourceFileName), DebugLevel.FileOperationMessage);
                    item.State = FileState.Ready;
                    item.WaitCounter++;
                }
            }

            // Ready tasks older than 20 minutes are collected first and removed after the scan,
            // not while it is running.
            List<FileTask> na = new List<FileTask>();
            foreach (var item in _taskList)
	        {
                if (item.State != FileState.Ready || (now - item.BeginOperationTime) <= FileTaskDeleteTime) continue;
                DebugManager.AppendDebugMessageWithLevel(String.Format(Resources.FileManager_CheckFileLongWaiting_TimeOut, item.ID, item.SourceFileName), DebugLevel.FileOperationMessage);
                na.Add(item);
	        }

            foreach (var item in na)
            {
                // The parent ARM task is removed as well. The wait object of a dropped task is
                // never notified.
                if (item.ParentTask != null) item.ParentTask.Remove();
                _taskList.Remove(item);
            }
        }

        private void Shedule()
        {
            lock (_lockShedule)
            {
                // Timeouts are checked first, so a task reset to Ready can restart in this same
                // pass with a fresh BeginOperationTime.
                CheckFileLongWaiting();

                #region FileOperationType.Send

                // Send, Recieve and FileInfoOnly start in GetFileInfo through CreateTaskEvent.
                // Their result comes back through FileStateComplete or GetFileInfoError.
                if (!OperBusy(FileOperationType.Send))
                {
                    FileTask task = GetNextTask(FileOperationType.Send);
                    if(task!=null)
                    {
                        task.State = FileState.GetFileInfo;
                        task.BeginOperationTime = DateTime.Now;
                        OnCreateTaskEvent(new CreateTaskHandleEventArgs(task));
                    }
                }

                #endregion
                #region FileOperationType.Recieve

                if (!OperBusy(FileOperationType.Recieve))
                {
                    FileTask task = GetNextTask(FileOperationType.Recieve);
                    if (task != null)
                    {
                        task.State = FileState.GetFileInfo;
                        task.BeginOperationTime = DateTime.Now;
                        OnCreateTaskEvent(new CreateTaskHandleEventArgs(task));
                    }
                }

                #endregion
                #region FileOperationType.FileInfoOnly

                if (!OperBusy(FileOperationType.FileInfoOnly))
                {
                    FileTask task = GetNextTask(FileOperationType.FileInfoOnly);
                    if (task != null)
                    {
                        task.State = FileState.GetFileInfo;
                        task.BeginOperationTime = DateTime.Now;
                        OnCreateTaskEvent(new CreateTaskHandleEventArgs(task));
                    }
                }

                #endregion
                #region FileOperationType.Delete

                // The remaining types go straight to Operation, and OnChangeState raises their
                // command event.
                if (!OperBusy(FileOperationType.Delete))
                {
                    FileTask task = GetNextTask(FileOperationType.Delete);
                    if (task != null)
                    {
                        task.State = FileState.Operation;
                        task.BeginOperationTime = DateTime.Now;
                        OnChangeState(task);
                    }
                }

                #endregion
                #region FileOperationType.Rename

                if (!OperBusy(FileOperationType.Rename))
                {
                    FileTask task = GetNextTask(FileOperationType.Rename);
                    if (task != null)
                    {
                        task.State = FileState.Operation;
                        task.BeginOperationTime = DateTime.Now;
                        OnChangeState(task);
                    }
                }

                #endregion
                #region FileOperationType.RecieveFromServ

                if (!OperBusy(FileOperationType.RecieveFromServ))
                {
                    FileTask task = GetNextTask(FileOperationType.RecieveFromServ);
                    if (task != null)
                    {
                        task.State = FileState.Operation;
                        task.BeginOperationTime = DateTime.Now;
                        OnChangeState(task);
                    }
                }

                #endregion
                #region FileOperationType.RecieveArchDirFromServ

                if (!OperBusy(FileOperationType.RecieveArchDirFromServ))
                {
                    FileTask task = GetNextTask(FileOperationType.RecieveArchDirFromServ);
                    if (task != null)
                    {
                        task.State = FileState.Operation;
                        task.BeginOperationTime = DateTime.Now;
                        OnChangeState(task);
                    }
                }

                #endregion
                #region FileOperationType.Copy

                if (!OperBusy(FileOperationType.Copy))
                {
                    FileTask task = GetNextTask(FileOperationType.Copy);
                    if (task != null)
                    {
                        task.State = FileState.Operation;
                        task.BeginOperationTime = DateTime.Now;
                        OnChangeState(task);
                    }
                }

                #endregion
                #region FileOperationType.DirEntry

                if (!OperBusy(FileOperationType.DirEntry))
                {
                    FileTask task = GetNextTask(FileOperationType.DirEntry);
                    if (task != null)
                    {
                        task.State = FileState.Operation;
                        task.BeginOperationTime = DateTime.Now;
                        OnChangeState(task);
                    }
                }

                #endregion
                // Done and Error tasks are removed before they are delivered. Handlers run inside
                // the lock, so a handler that adds a task runs Shedule again on the same thread.
                FileTask[] donetasks = _taskList.Where(task => task.State == FileState.Done || task.State == FileState.Error).ToArray();
                foreach (FileTask task in donetasks)
                {
                    _taskList.Remove(task);
                    if (task.FileWaitObject != null)
                    {
                        Control control = task.FileWaitObject as Control;
                        // A wait object that is a disposed WinForms control is skipped. The task
                        // is already gone from the list.
                        if (control != null && control.IsDisposed)
                        {
                            continue; 
                        }
                        if (task.ErrorCode != FileErrorCode.FileOpError) 
                            task.FileWaitObject.Handle(task);
                        else 
                            task.FileWaitObject.HandleError(task);
                    }
                }
            }
        }

        private bool OperBusy(FileOperationType operation)
        {
            // Only GetFileInfo and Operation count as busy. Ready and GetFileCRC do not block a
            // new start.
            return (_taskList.Any(task => task.FileOperation == operation && (task.State == FileState.GetFileInfo || task.State == FileState.Operation)));
        }

        private int GetNewFileTaskID()
        {
            List<int> existIDs = _taskList.Select(task => task.ID).ToList();
            // Returns the smallest positive ID not in use, so IDs of finished tasks are reused.
            // Example: with IDs 1, 2 and 4 in use, it returns 3.
            return Enumerable.Range(1, Int32.MaxValue).First(i => !existIDs.Contains(i) );
        }

        private FileTask GetNextTask(FileOperationType operation)
        {
            // Takes the first Ready task of the type, in list order.
            return _taskList.FirstOrDefault(t => t.FileOperation == operation && t.State == FileState.Ready);
        }

        /// <summary>
        /// Удаляет задачу из очереди
        /// </summary>
        private void CancelFileTask(int taskid)
        {
            // The task is removed with no notification to its wait object or parent task.
            FileTask task = FindTask(taskid);
            if (task != null) _taskList.Remove(task);
            Shedule();
        }

        private void OnCreateTaskEvent(CreateTaskHandleEventArgs e)
        {
            // The handler is copied to a local, so an unsubscribe between the check and the call
            // cannot leave a null delegate.
            var s = CreateTaskEvent;
            if (s != null)
                s(this, e);
        }

        private FileTask FindTask(int taskid)
        {
            // Returns null when no task has the ID. Callers treat that as nothing to do.
            return _taskList.FirstOrDefault(t => t.ID == taskid);
        }

        private void OnChangeState(FileTask task)
        {
            if (task == null) throw new ArgumentNullException("private void OnChangeState(FileTask task)");
            // Raises an event only in these cases: Operation for every type shown, GetFileCRC for
            // Recieve, and GetFileInfo for FileInfoOnly. Done and Error raise nothing.
            switch (task.FileOperation)
            {
                case FileOperationType.Send:
                    switch (task.State)
                    {
                        case FileState.Operation:
                            OnSendCommandEvent(new DoCommandHandleEventArgs(task));
                            break;
                    }
                    break;
                case FileOperationType.Recieve:
                    switch (task.State)
                    {
                        case FileState.Operation:
                            OnRecieveCommandEvent(new DoCommandHandleEventArgs(task));
                            break;
                        case FileState.GetFileCRC:
                            OnFileCRCCommandEvent(new DoCommandHandleEventArgs(task));
                            break;
                    }
                    break;
                case FileOperationType.Rename:
                    switch (task.State)
                    {
                        case FileState.Operation:
                            OnRenameCommandEvent(new DoCommandHandleEventArgs(task));
                            break;
                    }
                    break;
                case FileOperationType.Copy:
                    switch (task.State)
                    {
                        case FileState.Operation:
                            OnCopyCommandEvent(new DoCommandHandleEventArgs(task));
                            break;
                    }
                    break;
                case FileOperationType.Delete:
                    switch (task.State)
                    {
                        case FileState.Operation:
                            OnDeleteCommandEvent(new DoCommandHandleEventArgs(task));
                            break;
                    }
                    break;
                case FileOperationType.FileInfoOnly:
                    switch (task.State)
                    {
                        case FileState.GetFileInfo:
                            OnFileInfoOnlyCommandEvent(new DoCommandHandleEventArgs(task));
                            break;
                    }
                    break;
                case FileOperationType.RecieveFromServ:
                    switch (task.State)
                    {
                        case FileState.Operation:
                            OnRecieveFromServerCommandEvent(new DoCommandHandleEventArgs(task));
                            break;
                    }
                    break;
                case FileOperationType.RecieveArchDirFromServ:
                    switch (task.State)
                    {
                        case FileState.Operation:
                            OnRecieveArchDirFromServerCommandEvent(new DoCommandHandleEventArgs(task));
                            break;
                    }
                    break;
                case FileOperationType.DirEntry:
                    switch (task.State)
                    {
                        case FileState.Operation:
                            OnDirEntryCommandEvent(new DoCommandHandleEventArgs(task));
                            break;
                    }
                    break;
            }
        }

        private void OnSendCommandEvent(DoCommandHandleEventArgs e)
        {
            // Each of these raisers copies the handler to a local before calling it, like
            // OnCreateTaskEvent.
            var s = SendCommandEvent;
            if (s != null) s(this, e);
        }
        private void OnRecieveCommandEvent(DoCommandHandleEventArgs e)
        {
            var s = RecieveCommandEvent;
            if (s != null) s(this, e);
        }
        private void OnRecieveFromServerCommandEvent(DoCommandHandleEventArgs e)
        {
            var s = RecieveFromServerCommandEvent;
            if (s != null) s(this, e);
        }
        private void OnRecieveArchDirFromServerCommandEvent(DoCommandHandleEventArgs e)
        {
            var s = RecieveArhDirFromServerCommandEvent;
            if (s != null) s(this, e);
        }
        private void OnCopyCommandEvent(DoCommandHandleEventArgs e)
        {
            var s = CopyCommandEvent;
            if (s != null) s(this, e);
        }
        private void OnDeleteCommandEvent(DoCommandHandleEventArgs e)
        {
            var s = DeleteCommandEvent;
            if (s != null) s(this, e);
        }
        private void OnRenameCommandEvent(DoCommandHandleEventArgs e)
        {
            var s = RenameCommandEvent;
            if (s != null) s(this, e);
        }
        private void OnDirEntryCommandEvent(DoCommandHandleEventArgs e)
        {
            var s = DirEntryCommandEvent;
            if (s != null) s(this, e);
        }
        private void OnFileInfoOnlyCommandEvent(DoCommandHandleEventArgs e)
        {
            var s = FileInfoOnlyCommandEvent;
            if (s != null) s(this, e);
        }
        private void OnFileCRCCommandEvent(DoCommandHandleEventArgs e)
        {
            var s = FileCRCCommandEvent;
            if (s != null) s(this, e);
        }
        public void Dispose()
        {            
            // Only the timer is stopped. Queued tasks stay in the list and are no longer scheduled
            // by ticks.
            if (_timerShedule != null) _timerShedule.Dispose();
        }
        private void TimerSheduleMethod(object stateInfo)
        {
            // Each tick runs one Shedule pass on a thread-pool thread.
            Shedule();
        }
    }
}
