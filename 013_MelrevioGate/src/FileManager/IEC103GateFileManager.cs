/*
 * Runs gate file-transfer tasks as step-by-step state machines, and each DoWork call advances the
 * given task by one step. AddTask wraps an idle BaseTask with its command and marks it as working.
 * DoWork finds that wrapper and dispatches on the command to ExecuteRecvConfigFromTerm or
 * ExecuteRecvConfigFromServ. Once the task is Stopped or ErrorStop, DoWork records it in
 * ExecutedTasks and removes it and its FileOpParams from the pending collections. Each of the two
 * commands has one busy slot, so only one task per command advances at a time while the others
 * wait. The server flow reports a file in portions of up to 8192 bytes, then its attributes and
 * DOS date and time, through the task's middle result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Melrevio.ARMLib.FileManager;
using static Melrevio.Common.Types;

using Melrevio.Gate.DeviceProtocols.IEC103;
using Melrevio.Gate.Exceptions;

using Melrevio.Gate.TaskManager;

using Melrevio.Gate.Properties;
using NLog;
using Melrevio.UUtils;
namespace Melrevio.Gate.FileManager
{
    class IEC103GateFileManager
    {
        /// <summary>
        /// Buffer size per portion in SendNextSocketData. For example, a 20000-byte file goes out
        /// as 8192, 8192 and 3616 bytes over three steps, and a fourth step reads 0 bytes and moves
        /// on.
        /// </summary>
        private const int MaxReadByteCount = 8192;
        private IEC103DeviceProtocol Protocol;
        /// <summary>
        /// Holds the task that owns the RecvFileTcpIPFromServer slot, or null. It is taken in the
        /// Idle step and cleared on Quit, on a missing file, or by FreeFromBusy.
        /// </summary>
        private GateFileTask RecvConfigFromServBusy;
        /// <summary>
        /// Holds the task that owns the RecvFile slot, or null; it is taken in Idle and cleared in
        /// GetFileInfo, Quit or FreeFromBusy.
        /// </summary>
        private GateFileTask RecvConfigFromTermBusy;
        private IEC103GateTaskManager m_Owner;
        /// <summary>
        /// Setting a non-null owner also takes its protocol and throws GateException when that
        /// protocol is not an IEC103DeviceProtocol. A null owner is stored without this check.
        /// </summary>
        private IEC103GateTaskManager Owner
        {
            get { return m_Owner; }
            set
            {
                m_Owner = value;
                if (m_Owner != null)
                {
                    Protocol = m_Owner.Protocol as IEC103DeviceProtocol;
                    if (Protocol == null) throw new GateException(Properties.Resources.IEC103GateFileManager_Owner__GateFileManager_cs);
                }
            }
        }

        /// <summary>
        /// Returns the live list, not a copy. Nothing in this class removes entries from it.
        /// </summary>
        public List<GateFileTask> DoneTasks
        {
            get { return ExecutedTasks; }
        }
        private readonly List<GateFileTask> ExecutedTasks = new List<GateFileTask>();
        /// <summary>
        /// Per-task working state such as the path, file info, position and length, created in each
        /// handler's Idle step. Dictionary.Add throws if an entry for the same task already exists.
        /// </summary>
        private readonly Dictionary<GateFileTask, FileOpParams> TaskParams = new Dictionary<GateFileTask, FileOpParams>();
        private readonly List<GateFileTask> Tasks = new List<GateFileTask>();

        public IEC103GateFileManager(IEC103GateTaskManager owner)
        {
            Owner = owner;
        }

        /// <summary>
        /// Only Idle tasks are accepted. Switching the task to Work means a second call with the
        /// same BaseTask is ignored and does not queue it twice.
        /// </summary>
        public void AddTask(BaseTask task, GateFileCommand command)
        {
            if (task.State != TaskState.Idle) return;
            task.State = TaskState.Work;
            this.Tasks.Add(new GateFileTask(task, command));
            this.Owner.Owner.AppendToLog(LogLevel.Trace, string.Format(Resources.IEC103GateFileManager_AddTask, task.GetClientTaskIDs(), command));
        }

        /// <summary>
        /// Matches the terminal whose TERM_ID_ equals the address and throws GateException when
        /// none matches.
        /// </summary>
        public string GetDcfFileName(int terminalAddress)
        {
            GateTerminal terminal = Owner.Owner.TerminalList.Find(t => t.TerminalInfo.TERM_ID_ == terminalAddress);
            if (terminal != null) return terminal.GetDcfFilePath();
            else throw new GateException("GateTerminal not found");
        }

        public void DoWork(BaseTask baseTask)
        {
            //1 выбрать подходяший таск
            GateFileTask task = Tasks.FirstOrDefault(t => t.Task == baseTask);
            // The BaseTask is not one this manager queued, so nothing is done.
            if (task == null) return;
            //2 выполнение шага таска
            ExecuteFileTask(task);
            //3 отказ компьютера от выполнения
            if (!task.Task.CanBeDone)
            {
                // When CanBeDone is false, the step just run is overridden and the task is forced
                // to ErrorStop. The switch below then retires it in this same call.
                task.State = GateFileOpState.Quit;
                task.Task.State = TaskState.ErrorStop;
                FreeFromBusy(task);
            }
            //4 завреше выполнения 
            switch (task.Task.State)
            {
                case TaskState.Stopped:
                case TaskState.ErrorStop:
					FreeFromBusy(task);
					ExecutedTasks.Add(task);
					Owner.Owner.AppendToLog(LogLevel.Trace, string.Format(Resources.IEC103GateFileManager_DoWork, task.Task.GetClientTaskIDs(), task.Command, task.State));
					break;
            }
            // Retired tasks are removed from Tasks and TaskParams here. Because of this, a task
            // that fails in a step never reaches its handler's Quit case.
            foreach (GateFileTask t in ExecutedTasks)
            {
                if (Tasks.Contains(t)) Tasks.Remove(t);
                if (TaskParams.ContainsKey(t)) TaskParams.Remove(t);
            }
        }

        /// <summary>
        /// Drops the wrapper and releases any slot it held, without recording it in ExecutedTasks.
        /// </summary>
        internal void TryStopTask(BaseTask delTask)
        {
			GateFileTask task = Tasks.Find(t => t.Task == delTask);
			if (task == null) return;
			Tasks.Remove(task);
			FreeFromBusy(task);
		}

		/// <summary>
		/// True while the task is still pending in this manager. It stays true until DoWork retires
		/// the task or TryStopTask removes it.
		/// </summary>
		internal bool Exists(BaseTask task)
		{
			return Tasks.Find(t => t.Task == task) != null;
		}

		/// <summary>
		/// Sends a gate-side file in steps: Idle resolves and checks the path, StartSocketSend
		/// reads the length, SendNextSocketData emits one portion per call, EndSocketSend emits
		/// file info, and Quit completes.
		/// </summary>
		private void ExecuteRecvConfigFromServ(GateFileTask task)
        {
            switch (task.State)
            {
                case GateFileOpState.Idle:
                    // Every branch of the switch below replaces this value, but this call still
                    // throws when the address has no terminal.
                    string fileName = GetDcfFileName(task.Task.Address);
                    // TaskParams starts with a 2-byte DIR value, and the relative file name is
                    // read from offset 2.
                    DIR dir = (DIR)BitConverter.ToUInt16(task.Task.TaskParams, 0);
                    switch (dir)
                    {
                        case DIR.WORK_GATE_TERM:
                            // CombineWithinFolder throws GateException when the name resolves
                            // outside the chosen base folder.
                            fileName = CombineWithinFolder(Owner.Owner.Owner.GatePathSettings.BasePath, EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, 2));
                            break;
                        case DIR.WORK_GATE_TERM_LOCAL:
                            fileName = CombineWithinFolder(Owner.Owner.GetTerminalByAddress(task.Task.Address).BasePath, EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, 2));
                            break;
                        default:
                            string rootFolderPath = Owner.Owner.Owner.GatePathSettings.GetFolderByDirType(dir);
                            fileName = CombineWithinFolder(rootFolderPath, EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, 2));
                            break;
                    }
                    // The slot is taken before the existence check and released again below when
                    // the file is missing.
                    RecvConfigFromServBusy = task;
                    TaskParams.Add(task, new FileOpParams());
                    TaskParams[task].GateFileName = fileName;
                    // Attributes and date are captured here, before any reading. EndSocketSend
                    // reports these values even if the file changes during the transfer.
                    TaskParams[task].GateFIO = FileInfoObject.FromFile(TaskParams[task].GateFileName);
                    TaskParams[task].CurLen = 0;
                    Owner.Owner.AppendToLog(LogLevel.Debug, string.Format(Resources.IEC103GateFileManager_ExecuteRecvConfigFromServ___0, task.Command, TaskParams[task].GateFileName));
                    if (File.Exists(fileName))
                       task.State = GateFileOpState.StartSocketSend;
					else
					{
						task.Task.ReturnMessage = Messages.CannotFindFile;
						task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
						task.Task.State = TaskState.ErrorStop;
						task.State = GateFileOpState.Quit;
						RecvConfigFromServBusy = null;
                    }
                    break;
                case GateFileOpState.StartSocketSend:
                    try
                    {
                        // FileShare.None makes the open fail while another handle holds the file,
                        // and that failure takes the error path below. Only the length is recorded
                        // in this step.
                        using (FileStream fileStream = new FileStream(TaskParams[task].GateFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                        {
                            TaskParams[task].CurLen = 0;
                            TaskParams[task].Count = (int)fileStream.Length;
                            task.State = GateFileOpState.SendNextSocketData;
                        }
                    }
                    catch (Exception)
                    {
                        Owner.Owner.AppendToLog(LogLevel.Error,
                            string.Format(Resources.IEC103GateFileManager_ExecuteRecvConfigFromServ___2, task.Command, TaskParams[task].GateFileName));
                        task.Task.ReturnMessage = Messages.CannotFindFile;
                        task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
                        task.Task.State = TaskState.ErrorStop;
                        task.State = GateFileOpState.Quit;
                    }
                    break;
                case GateFileOpState.SendNextSocketData:
                    try
                    {
                        using (FileStream fileStream = new FileStream(TaskParams[task].GateFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                        {
                            // The file is reopened on every step and positioned at CurLen, so no
                            // handle is kept between DoWork calls.
                            fileStream.Position = TaskParams[task].CurLen;
                            byte[] bytes = new byte[MaxReadByteCount];
                            int readCount = fileStream.Read(bytes, 0, bytes.Length);
                            if (readCount == 0)
                            {
                                // End of data with CurLen not equal to the length read at
                                // StartSocketSend means the file size changed during the transfer,
                                // and the task fails.
                                if (TaskParams[task].CurLen != TaskParams[task].Count)
                                {
                                    task.Task.ReturnMessage = Messages.FileSendErrorNoData;
                                    task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
                                    task.Task.State = TaskState.ErrorStop;
                                    task.State = GateFileOpState.Quit;
                                }
                                else
                                {
                                    task.Task.MiddleReturnMessage = Messages.None;
                                    task.Task.MiddleTaskResult.Clear();
                                    task.State = GateFileOpState.EndSocketSend;
                                }
                            }
                            else
                            {
                                // Portion layout: total length (Count, 4 bytes), the offset before
                                // this portion, the name length plus one, the name, and then the
                                // data. For the 20000-byte example, the second portion carries
                                // offset 8192 and 8192 bytes.
                                task.Task.MiddleReturnMessage = Messages.FileSendNextPortion;
                                task.Task.MiddleTaskResult.Clear();
                                task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(TaskParams[task].Count));
                                task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(TaskParams[task].CurLen));
                                task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(TaskParams[task].GateFileName.Length + 1));
                                task.Task.MiddleTaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
                                task.Task.MiddleTaskResult.AddRange(bytes.Take(readCount));
                                // Advances only after the portion is built, so the offset sent is
                                // the start of this portion.
                                TaskParams[task].CurLen += readCount;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        Owner.Owner.AppendToLog(LogLevel.Error, string.Format(Resources.IEC103GateFileManager_ExecuteRecvConfigFromServ___2, task.Command, TaskParams[task].GateFileName));
                        task.Task.ReturnMessage = Messages.CannotFindFile;
                        task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
                        task.Task.State = TaskState.ErrorStop;
                        task.State = GateFileOpState.Quit;
                    }
                    break;
                // Reports the name, the attributes and the DOS date and time captured in Idle,
                // then moves to Quit for the next call.
                case GateFileOpState.EndSocketSend:
                    task.Task.MiddleReturnMessage = Messages.SetFileInfo;
                    task.Task.MiddleTaskResult.Clear();
                    task.Task.MiddleTaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
                    task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(TaskParams[task].GateFIO.Attributes));
                    task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(DosDateTime.DosDateFromDateTime(TaskParams[task].GateFIO.Date)));
                    task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(DosDateTime.DosTimeFromDateTime(TaskParams[task].GateFIO.Date)));
                    task.State = GateFileOpState.Quit;
                    Owner.Owner.AppendToLog(LogLevel.Debug, string.Format(Resources.IEC103GateFileManager_ExecuteRecvConfigFromServ___3, task.Command, TaskParams[task].GateFileName));
                    break;
                // Reached only on the success path, because failure steps set ErrorStop and DoWork
                // retires the task before another step runs.
                case GateFileOpState.Quit:
                    task.Task.State = TaskState.Stopped;
                    task.Task.ReturnMessage = Messages.FileSendComplete; 
                    task.Task.TaskResult.Clear();
                    task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
                    Owner.Owner.AppendToLog(LogLevel.Debug, string.Format(Resources.IEC103GateFileManager_ExecuteRecvConfigFromServ___4, task.Command, TaskParams[task].GateFileName));
                    RecvConfigFromServBusy = null;
                    break;
            }
        }

        /// <summary>
        /// Transfers no data: Idle resolves the terminal's DCF path, and GetFileInfo makes sure its
        /// directory exists and reports whether the file is present.
        /// </summary>
        private void ExecuteRecvConfigFromTerm(GateFileTask task)
        {
            switch (task.State)
            {
                case GateFileOpState.Idle:
                    string fileName = GetDcfFileName(task.Task.Address);
                    TaskParams.Add(task, new FileOpParams());
                    TaskParams[task].GateFileName = fileName;
                    TaskParams[task].GateFIO = FileInfoObject.FromFile(TaskParams[task].GateFileName);
                    RecvConfigFromTermBusy = task;
                    task.State = GateFileOpState.GetFileInfo;
                    Owner.Owner.AppendToLog(LogLevel.Debug, string.Format(Resources.IEC103GateFileManager_ExecuteRecvConfigFromTerm___5, task.Command, TaskParams[task].GateFileName));
                    break;
                case GateFileOpState.GetFileInfo:
                    string dirPath = Path.GetDirectoryName(TaskParams[task].GateFileName);
                    if (!Directory.Exists(dirPath)) Directory.CreateDirectory(dirPath);
                    // TaskResult is cleared only when the file exists. On a missing file, the path
                    // is appended to whatever the result already holds.
                    if (File.Exists(TaskParams[task].GateFileName))
                    {
                        task.Task.TaskResult.Clear();
                        task.Task.ReturnMessage = Messages.GetFileInfo;
                    }
                    else
                    {
                        task.Task.ReturnMessage = Messages.CannotFindFile;
                        task.Task.State = TaskState.ErrorStop;
                    }
                    task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
                    // A missing file sets ErrorStop, so DoWork retires the task in this call. A
                    // present file finishes on the next call, in the Quit case below.
                    task.State = GateFileOpState.Quit;
                    RecvConfigFromTermBusy = null;
                    Owner.Owner.AppendToLog(LogLevel.Debug, string.Format(Resources.IEC103GateFileManager_ExecuteRecvConfigFromServ___1, task.Command, TaskParams[task].GateFileName));
                    break;
                case GateFileOpState.Quit:
                    Owner.Owner.AppendToLog(LogLevel.Debug, string.Format(Resources.IEC103GateFileManager_ExecuteRecvConfigFromTerm___6, task.Command, TaskParams[task].GateFileName));
                    task.Task.State = TaskState.Stopped;
                    RecvConfigFromTermBusy = null;
                    break;
            }
        }

        /// <summary>
        /// A task whose command slot is held by another task makes no progress on this call. A
        /// command other than these two is not advanced at all.
        /// </summary>
        private void ExecuteFileTask(GateFileTask task)
        {
            switch (task.Command)
            {
                case GateFileCommand.RecvFile:
                    if (RecvConfigFromTermBusy == null || RecvConfigFromTermBusy == task) ExecuteRecvConfigFromTerm(task);
                    break;
                case GateFileCommand.RecvFileTcpIPFromServer:
                    if (RecvConfigFromServBusy == null || RecvConfigFromServBusy == task) ExecuteRecvConfigFromServ(task);
                    break;
               
            }
        }

        /// <summary>
        /// Example: base C:\cfg with "..\x.dcf" resolves to C:\x.dcf, which does not start with
        /// C:\cfg\, so the call throws. Appending the separator stops C:\cfg2\… from passing as
        /// inside C:\cfg.
        /// </summary>
        private static string CombineWithinFolder(string baseFolder, string relativeName)
        {
            string combined = Path.Combine(baseFolder, relativeName);
            // An empty base is resolved against the current directory, and the comparison ignores
            // case.
            string baseFull = Path.GetFullPath(baseFolder.Length == 0 ? "." : baseFolder);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString())) baseFull += Path.DirectorySeparatorChar;
            if (!Path.GetFullPath(combined).StartsWith(baseFull, StringComparison.OrdinalIgnoreCase))
                throw new GateException("File is outside of its base folder");
            // Returns the combined path as built, not the fully resolved one.
            return combined;
        }

        /// <summary>
        /// Releases whichever slot the task holds. It is safe to call more than once or with null.
        /// </summary>
        private void FreeFromBusy(GateFileTask task)
        {
            if (task == null) return;
            if (RecvConfigFromServBusy == task) RecvConfigFromServBusy = null;
            if (RecvConfigFromTermBusy == task) RecvConfigFromTermBusy = null;
        }
    }
}
