/*
 * Runs file transfers from the gate to the ARM side as step-by-step state machines, one step per
 * DoWork call. AddTask wraps an idle task into a GateFileTask, and DoWork advances it through
 * ExecuteFileTask. Finished or failed tasks move to DoneTasks and leave the working list together
 * with their FileOpParams. Only the receive-file command is handled, and RecvConfigFromServBusy
 * lets a single transfer advance at a time while others wait. A file goes out in chunks of at most
 * 8192 bytes through the task's middle result, then an end record with attributes and DOS date and
 * time, then a final success result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melrevio.ARMLib.FileManager;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.Gate.DeviceConnection.PhysicalPort.Ethernet;
using Melrevio.Gate.TaskManager;
using Melrevio.UUtils;
using NLog;

namespace Melrevio.Gate.FileManager
{
    // Менеджер файловых операций с GATE MODBUS BE27.04
    class BE2704GateFileManager
    {
        /// <summary>
        /// Менеджер задач
        /// </summary>
        BE2704TaskManager Owner { get; set; }

        /// <summary>
        /// Holds tasks that ended Stopped or ErrorStop in DoWork; the returned list is the live
        /// internal one, and this class only appends to it.
        /// </summary>
        public List<GateFileTask> DoneTasks
        {
            get { return _executedTasks; }
        }

        readonly List<GateFileTask> _executedTasks = new List<GateFileTask>();
        /// <summary>
        /// Holds per-transfer state keyed by task, created in the Idle step and removed once DoWork
        /// retires the task.
        /// </summary>
        readonly Dictionary<GateFileTask, FileOpParams> _taskParams = new Dictionary<GateFileTask, FileOpParams>();

        /// <summary>
        /// Holds tasks still in progress, in the order they were added.
        /// </summary>
        readonly List<GateFileTask> _tasks = new List<GateFileTask>();

        /// <summary>
        /// Sets the upper bound on data bytes sent per step; a 20000-byte file goes as 8192, 8192
        /// and 3616 bytes.
        /// </summary>
        const int MaxReadByteCount = 8192;

        public BE2704GateFileManager(BE2704TaskManager owner)
        {
            Owner = owner;
        }

        /// <summary>
        /// Добавить задачу на дисковые операции
        /// </summary>
        public void AddTask(BaseTask task, GateFileCommand command)
        {
            // Only idle tasks are accepted, so adding the same task again while it is in Work is
            // silently ignored and it is not queued twice.
            if (task.State != TaskState.Idle) return;
            task.State = TaskState.Work;
            _tasks.Add(new GateFileTask(task, command));
            Owner.Owner.AppendToLog(LogLevel.Trace,
                                    string.Format(Melrevio.Gate.Properties.Resources.IEC103GateFileManager_AddTask, task.GetClientTaskIDs(), command));

        }

        /// <summary>
        /// Points to the transfer that currently owns the file channel, or is null when the channel
        /// is free. It is released on success, on a failed Idle step and through FreeFromBusy.
        /// </summary>
        GateFileTask RecvConfigFromServBusy;
        /// <summary>
        /// The cast throws InvalidCastException if the line's port settings are not BE2704Settings.
        /// </summary>
        public string GetDcfFileName()
        {
            var setx = (BE2704Settings)Owner.Owner.LineOptions.PortSettings;
            return setx.DcfPath;
        }
        /// <summary>
        /// Advances the given task by one step and retires it when that step leaves it Stopped or
        /// ErrorStop; a task not in the working list is ignored.
        /// </summary>
        public void DoWork(BaseTask baseTask)
        {
            var task = _tasks.FirstOrDefault(t => t.Task == baseTask);
            if (task == null) return;
            ExecuteFileTask(task);
            // This check runs after the step, so a task that can no longer be done is forced to
            // ErrorStop and gives up the busy slot even in the middle of a transfer.
            if (!task.Task.CanBeDone)
            {
                task.State = GateFileOpState.Quit;
                task.Task.State = TaskState.ErrorStop;
                FreeFromBusy(task);
            }
            // Error paths inside the state machine set ErrorStop together with Quit, so such a
            // task is retired here in the same call and never reaches the Quit step, which would
            // report success.
            switch (task.Task.State)
            {
                    // заполнить поля для отправки ответа на сторону ARM
                case TaskState.Stopped:
                case TaskState.ErrorStop:

                    FreeFromBusy(task);
                    _executedTasks.Add(task);
                    Owner.Owner.AppendToLog(LogLevel.Trace,
                                            string.Format(Melrevio.Gate.Properties.Resources.IEC103GateFileManager_DoWork, task.Task.GetClientTaskIDs(),
                                          task.Command,
                                          task.State));
                    break;
            }
            // Cleans both collections for every executed task; the Contains and ContainsKey guards
            // make repeated passes over older entries harmless.
            foreach (var t in _executedTasks)
            {
                if (_tasks.Contains(t)) _tasks.Remove(t);
                if (_taskParams.ContainsKey(t)) _taskParams.Remove(t);
            }
        }

        /// <summary>
        /// Drops the task without changing its state or adding it to DoneTasks, and releases the
        /// busy slot if the task held it.
        /// </summary>
        internal void TryStopTask(BaseTask delTask)
        {
            var task = _tasks.Find((t) => t.Task == delTask);
            if (task == null) return;
            _tasks.Remove(task);
            FreeFromBusy(task);
        }

        internal bool Exists(BaseTask task)
        {
            return _tasks.Find((t) => t.Task == task) != null;
        }

        /// <summary>
        /// Performs one step of sending a gate file. Idle resolves and checks the path,
        /// StartSocketSend measures the file, SendNextSocketData sends one chunk per call,
        /// EndSocketSend sends the trailer and Quit reports success. A 20000-byte file takes 8
        /// calls: Idle, StartSocketSend, three chunks, one empty read, EndSocketSend and Quit.
        /// </summary>
        void ExecuteRecvConfigFromServ(GateFileTask task)
        {
            switch(task.State)
            {
                case GateFileOpState.Idle:
                    // The requested name is read as a zero-terminated string starting at byte 2 of
                    // the task parameters.
                    var fileName = EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, 2);
                    // A name equal to the DCF file's own name maps straight to the configured DCF
                    // path; any other name is looked up under the base folder of the addressed
                    // terminal.
                    var isDcfFile = fileName==Path.GetFileName(GetDcfFileName());
                    var terminalBasePath = isDcfFile ? null : Owner.Owner.GetTerminalByAddress(task.Task.Address).BasePath;
                    var fileappath = isDcfFile?GetDcfFileName(): Path.Combine(terminalBasePath, fileName);
                    // Path.GetFullPath resolves '..' segments and Path.Combine returns a rooted
                    // name unchanged, so any name that leads outside the terminal folder fails
                    // here and takes the error branch.
                    var isPathAllowed = isDcfFile || IsPathInsideFolder(terminalBasePath, fileappath);
                    if (fileName.Equals(BE2704Events.RegFileName))
                    { //если запрос файла осциллограмм, то обновить внутренние данные перед отдачей файла
                        Owner.Owner.GetTerminalByAddress(task.Task.Address).RegistratorBE2704.UpdateReg();
                    }
                    
                    // The slot is claimed before the existence check; the error branch below
                    // releases it again.
                    RecvConfigFromServBusy = task;
                    _taskParams.Add(task, new FileOpParams());
                    _taskParams[task].GateFileName = fileappath;
                    // File info is captured here at the start, and EndSocketSend later reports
                    // this captured info.
                    _taskParams[task].GateFIO = FileInfoObject.FromFile(_taskParams[task].GateFileName);
                    _taskParams[task].CurLen = 0;
                    Owner.Owner.AppendToLog(LogLevel.Debug,
                                            string.Format(Melrevio.Gate.Properties.Resources.IEC103GateFileManager_ExecuteRecvConfigFromServ___0, task.Command,
                                          _taskParams[task].GateFileName));
                    if (isPathAllowed && File.Exists(fileappath))
                    {
                        task.State = GateFileOpState.StartSocketSend;
                    }
                    else
                    {
                        // On failure the result carries the resolved gate path as a
                        // zero-terminated string.
                        task.Task.ReturnMessage = Messages.ItCannotToOpenFile;
                        task.Task.TaskResult.AddRange
                            (EncodingHelper.GetZeroBazedByteArrayFromString(_taskParams[task].GateFileName));
                        task.Task.State = TaskState.ErrorStop;
                        task.State = GateFileOpState.Quit;
                        RecvConfigFromServBusy = null;
                    }
                    break;
                case GateFileOpState.StartSocketSend:
                    try
                    {
                        // FileShare.None opens the file exclusively, so a file already open
                        // elsewhere throws and ends the task through the catch below.
                        using (var fs = new FileStream(_taskParams[task].GateFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                        {
                            _taskParams[task].CurLen = 0;
                            // Count is the file length at this moment, cast to int; every chunk
                            // header reports it as the total.
                            _taskParams[task].Count = (int)fs.Length;
                            task.State = GateFileOpState.SendNextSocketData;
                        }
                    }
                    catch (Exception)
                    {
                        Owner.Owner.AppendToLog
                            (LogLevel.Error,
                             string.Format(Melrevio.Gate.Properties.Resources.IEC103GateFileManager_ExecuteRecvConfigFromServ___2, task.Command,
                                          _taskParams[task].GateFileName));
                        task.Task.ReturnMessage = Messages.ItCannotToOpenFile;
                        task.Task.TaskResult.AddRange
                            (EncodingHelper.GetZeroBazedByteArrayFromString(_taskParams[task].GateFileName));
                        task.Task.State = TaskState.ErrorStop;
                        task.State = GateFileOpState.Quit;
                    }
                    break;
                case GateFileOpState.SendNextSocketData:
                    try
                    {
                        // The file is reopened on every step and positioned at CurLen, so no
                        // handle is kept between DoWork calls.
                        using (var fs = new FileStream(_taskParams[task].GateFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                        {
                             fs.Position = _taskParams[task].CurLen;
                            var buff = new byte[MaxReadByteCount];
                            var readCnt = fs.Read(buff, 0, MaxReadByteCount);
                            if (readCnt > 0)
                            {
                                task.Task.MiddleReturnMessage = Messages.DataOfFile;
                                task.Task.MiddleTaskResult.Clear();
                                // Builds the chunk layout: a 4-byte total length, a 4-byte offset
                                // of this chunk, a 4-byte name length including the terminating
                                // zero, the zero-terminated name, then the data, with integers in
                                // the machine's byte order. For a 20000-byte file the second chunk
                                // has offset 8192 and 8192 data bytes.
                                task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(_taskParams[task].Count));
                                task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(_taskParams[task].CurLen));
                                task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(EncodingHelper.GetLengthByteArrayOfString(_taskParams[task].GateFileName) + 1));
                                task.Task.MiddleTaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(_taskParams[task].GateFileName));
                                task.Task.MiddleTaskResult.AddRange(buff.Take(readCnt));
                                // CurLen advances only after the header has used the old value as
                                // this chunk's offset.
                                _taskParams[task].CurLen += readCnt;
                            }
                            else if (_taskParams[task].CurLen != _taskParams[task].Count)
                            {
                                // A zero-byte read before CurLen reaches Count means the file is
                                // now shorter than measured, and this is reported as a read error.
                                task.Task.ReturnMessage = Messages.ExceptionDuringReading;
                                task.Task.TaskResult.AddRange
                                    (EncodingHelper.GetZeroBazedByteArrayFromString(_taskParams[task].GateFileName));
                                task.Task.State = TaskState.ErrorStop;
                                task.State = GateFileOpState.Quit;
                            }
                            else if (readCnt == 0)
                            {
                                // A zero-byte read with CurLen equal to Count ends the data, and
                                // the middle result is emptied for this step.
                                task.Task.MiddleReturnMessage = Messages.Empty;
                                task.Task.MiddleTaskResult.Clear();
                                task.State = GateFileOpState.EndSocketSend;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        Owner.Owner.AppendToLog
                            (LogLevel.Error,
                             string.Format(Melrevio.Gate.Properties.Resources.IEC103GateFileManager_ExecuteRecvConfigFromServ___2, task.Command,
                                          _taskParams[task].GateFileName));
                        task.Task.ReturnMessage = Messages.ItCannotToOpenFile;
                        task.Task.TaskResult.AddRange
                            (EncodingHelper.GetZeroBazedByteArrayFromString(_taskParams[task].GateFileName));
                        task.Task.State = TaskState.ErrorStop;
                        task.State = GateFileOpState.Quit;
                    }
                    break;
                case GateFileOpState.EndSocketSend:
                    // Builds the trailer: the name, the attributes, then the DOS date and DOS time
                    // from the file info captured in the Idle step.
                    task.Task.MiddleReturnMessage = Messages.DataOfFileEnd;
                    task.Task.MiddleTaskResult.Clear();
                    task.Task.MiddleTaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(_taskParams[task].GateFileName));
                    task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(_taskParams[task].GateFIO.Attributes));
                    task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(DosDateTime.DosDateFromDateTime(_taskParams[task].GateFIO.Date)));
                    task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(DosDateTime.DosTimeFromDateTime(_taskParams[task].GateFIO.Date)));

                    task.State = GateFileOpState.Quit;
                    Owner.Owner.AppendToLog
                            (LogLevel.Debug,
                             string.Format(Melrevio.Gate.Properties.Resources.IEC103GateFileManager_ExecuteRecvConfigFromServ___3, task.Command,
                                          _taskParams[task].GateFileName));
                    break;
                case GateFileOpState.Quit:
                    // Only a normal run reaches this step; it replaces any result with the name
                    // and frees the busy slot.
                    task.Task.State = TaskState.Stopped;
                    task.Task.ReturnMessage = Messages.Success;
                    task.Task.TaskResult.Clear();
                    task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(_taskParams[task].GateFileName));
                    Owner.Owner.AppendToLog
                            (LogLevel.Debug,
                             string.Format(Melrevio.Gate.Properties.Resources.IEC103GateFileManager_ExecuteRecvConfigFromServ___4, task.Command,
                                          _taskParams[task].GateFileName));
                    RecvConfigFromServBusy = null;
                    break;
            }
        }

        void ExecuteFileTask(GateFileTask task)
        {
            switch (task.Command)
            {
                case GateFileCommand.RecvFileTcpIPFromServer:
                    // Any other task with this command waits until the busy slot is free, and
                    // commands other than this one do nothing here.
                    if (RecvConfigFromServBusy == null || RecvConfigFromServBusy == task)
                        ExecuteRecvConfigFromServ(task);
                    break;
            }

        }

        /// <summary>
        /// Clears the busy slot only if this task owns it, so stopping a waiting task does not
        /// release another task's transfer.
        /// </summary>
        void FreeFromBusy(GateFileTask task)
        {
            if (task == null) return;
            if (RecvConfigFromServBusy == task) RecvConfigFromServBusy = null;
        }

        /// <summary>
        /// Checks that the path resolves under the folder; an empty folder means the current
        /// directory, and any path error counts as outside.
        /// </summary>
        private static bool IsPathInsideFolder(string folder, string path)
        {
            try
            {
                var root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
                // A trailing separator is added so that a base such as C:\base does not accept
                // C:\base2\file.
                if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) &&
                    !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
                    root += Path.DirectorySeparatorChar;
                var full = Path.GetFullPath(path);
                // The prefix comparison ignores case.
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    // Операция с файлом шлюза
    class GateFileTask
    {
        public BaseTask Task;
        public GateFileCommand Command = GateFileCommand.None;
        /// <summary>
        /// Holds the step of the transfer state machine, starting at Idle; it is separate from
        /// Task.State, which is what callers see.
        /// </summary>
        public GateFileOpState State = GateFileOpState.Idle;

        public GateFileTask(BaseTask task,GateFileCommand command)
        {
            Task = task;
            Command = command;
        }
    }

    // Параметры операции с файлом шлюза
    class FileOpParams
    {
        public string GateFileName = string.Empty;
        public string TerminalFileName = string.Empty;
        /// <summary>
        /// Holds the file length measured in StartSocketSend.
        /// </summary>
        public int Count = 0;
        /// <summary>
        /// Counts the bytes sent so far, which is also the offset of the next chunk.
        /// </summary>
        public int CurLen = 0;
        /// <summary>
        /// Holds the file info captured when the transfer starts; its attributes and date go into
        /// the trailer.
        /// </summary>
        public FileInfoObject GateFIO;
        public FileInfoObject TerminalFIO;
        public double Progress = 0;
    }
}
