/*
 * Loads oscillogram files from terminals through a per-task state machine and files the converted
 * results into the oscillogram archive. Queued tasks are advanced one step per DoWork call, but
 * only the task held in OscillLoadTask may run; the others wait until it is released on Quit,
 * error or removal. Each step goes through Modbus user functions, or through the FTP file manager
 * when the owner has FTP enabled. Per-task progress, such as the file list, the list position, the
 * read offset and file info, lives in TaskParams. FTP downloads finish asynchronously, and the FTP
 * event handlers push the current task's state forward. SaveOscillogram converts a finished temp
 * file, moves the output into the archive folder and can queue a mail report.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Melrevio.ARMLib.FileManager;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.ConvertToComtrade;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.Archiver;
using Melrevio.Gate.DeviceProtocols;
using Melrevio.Gate.DeviceProtocols.Modbus.RTU;
using Melrevio.Gate.Exceptions;
using Melrevio.Gate.Ftp;
using Melrevio.Gate.Properties;
using Melrevio.Gate.TaskManager;
using LogLevel = NLog.LogLevel;
using Melrevio.UUtils;
using System.IO;
using System.Text.RegularExpressions;
using BytesRoad.Net.Ftp;

#endregion

namespace Melrevio.Gate.OscManager {
  /// <summary>
  /// Owned by one ModbusGateTaskManager, whose protocol, FTP manager, line options and log it uses
  /// throughout.
  /// </summary>
  class GateOscillManager {
    /// <summary>
    /// The task that currently owns the line, or null when the line is free. Idle claims it; Quit,
    /// the GetDirInfo failures and FreeFromBusy clear it. The FTP event handlers act only on this
    /// task.
    /// </summary>
    private GateOscTask OscillLoadTask;

    /// <summary>
    /// Entries are added when a task leaves Idle (Dictionary.Add throws if one already exists) and
    /// are removed by DoWork when the task finishes.
    /// </summary>
    private readonly Dictionary<GateOscTask, OscLoadOpParams> TaskParams = new Dictionary<GateOscTask, OscLoadOpParams>();
    /// <summary>
    /// Pending tasks in arrival order; ExecuteOscTask lets the first one reached while the line is
    /// free claim it.
    /// </summary>
    private readonly List<GateOscTask> Tasks = new List<GateOscTask>();
    /// <summary>
    /// Resolved by the Owner setter; the state machines use it for every Modbus request.
    /// </summary>
    private ModbusDeviceProtocol Protocol;
    
    private ModbusGateTaskManager m_Owner;

    /// <summary>
    /// Assigns through the Owner property so that Protocol is resolved, and a GateException is
    /// thrown for a non-Modbus protocol before any FTP handlers are attached. The handlers are
    /// subscribed only if EnableFtp is set at construction time.
    /// </summary>
    public GateOscillManager(ModbusGateTaskManager owner) {
      Owner = owner;
      if (Owner.EnableFtp)
      {
        Owner.FtpFileManager.FileOperationCompleteHandler += FtpGateFileManagerOnFileOperationCompleteHandler;
        Owner.FtpFileManager.FtpOperationProgressHandler += FtpGateFileManagerOnFtpOperationProgressHandler;
      }
    }

    /// <summary>
    /// Converts the download fraction into a percentage capped at 100; for example, 0.5 gives 50
    /// and 1.2 gives 100. It relies on the active task already having a TaskParams entry, which the
    /// Idle step guarantees.
    /// </summary>
    private void FtpGateFileManagerOnFtpOperationProgressHandler(object sender, FtpOperationProgressEventArgs ftpOperationProgressEventArgs)
    {
      if (OscillLoadTask != null)
        TaskParams[OscillLoadTask].Progress = 100 * Math.Min(ftpOperationProgressEventArgs.Progress, 1); // <= 100%
    }

    /// <summary>
    /// Moves the active FTP task on once a download ends. Statuses other than DownloadOk and
    /// DownloadError are ignored.
    /// </summary>
    private void FtpGateFileManagerOnFileOperationCompleteHandler(object sender, FtpOperationCompleteEventArgs ftpOperationCompleteEventArgs)
    {
      switch (ftpOperationCompleteEventArgs.Status)
      {
        case FtpOperationCompleteStatus.DownloadOk:
          if (OscillLoadTask != null)
          {
            // The WaitOscFileAsyncDownloaded step does nothing, so this assignment is the only
            // thing that lets the next ExecuteOnFtp call save the file.
            OscillLoadTask.State=OscillLoadOpState.OscFileAsyncDownloaded;
            Owner.Owner.AppendToLog(LogLevel.Debug, string.Format(Resources.GateFileManager_FtpGateFileManagerOnFileOperationCompleteHandler_Считывание_файла__0__по_FTP_успешно_завершено_,ftpOperationCompleteEventArgs.Filename));
          }
          break;
        case FtpOperationCompleteStatus.DownloadError:
          if (OscillLoadTask != null)
          {
            OscillLoadTask.Task.ReturnMessage = Messages.ErrorReadingFile;
            // The file name goes into TaskResult as a zero-terminated byte string next to the
            // error message.
            OscillLoadTask.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(ftpOperationCompleteEventArgs.Filename));
            // With ErrorStop set, the next DoWork pass runs the LoadNextFile step once and then
            // removes the task, so the files remaining in its list are not loaded.
            OscillLoadTask.Task.State = TaskState.ErrorStop;
            // After an error the state moves to LoadNextFile, so the partial file is deleted
            // rather than saved.
            OscillLoadTask.State = OscillLoadOpState.LoadNextFile;
            Owner.UninitializeFtp();
              Owner.Owner.AppendToLog(LogLevel.Error, string.Format(Resources.ErrorFileLoadingOnFtp, ftpOperationCompleteEventArgs.Filename));
          }
          break;
      }
    }

    /// <summary>
    /// The setter keeps Protocol in step with the owner. A null owner leaves Protocol unchanged,
    /// and an owner whose protocol is not a ModbusDeviceProtocol raises a GateException.
    /// </summary>
    private ModbusGateTaskManager Owner
    {
      get { return m_Owner; }
      set
        {
        m_Owner = value;
        if (m_Owner != null)
          {
            Protocol = m_Owner.Protocol as ModbusDeviceProtocol;
          if (Protocol == null) throw new GateException(Resources.GateOscillManager_Owner__GateOscillManager_cs___ErrorGetProtocol);
            
        }
      }
    }

    /// <summary>
    /// Only tasks still in Idle are taken; any other task is ignored without a message. Marking the
    /// BaseTask as Work stops the same task from being queued twice through this method.
    /// </summary>
    public void AddTask(BaseTask task) {
      if (task.State != TaskState.Idle) return;
      task.State = TaskState.Work;

      Tasks.Add(new GateOscTask(task));
      Owner.Owner.AppendToLog(LogLevel.Trace, string.Format(Resources.GateOscillManager_AddTask, task.GetClientTaskIDs(), task.Command));
    }

    /// <summary>
    /// Runs one step for every queued task, then drops the tasks that have reached Stopped,
    /// ErrorStop or Timeouted. A task that is not the line owner is passed over while the line is
    /// busy, but its CanBeDone and state checks still run.
    /// </summary>
    public void DoWork() {

      List<GateOscTask> tasksForDelete = new List<GateOscTask>();
      // Iterates over a snapshot, so removals made during the pass (for example by TryStopTask) do
      // not disturb the loop.
      foreach (GateOscTask task in Tasks.ToArray()) {
        ExecuteOscTask(task);
        
        // A task that can no longer be done is forced to ErrorStop and is removed in this same
        // pass, so its Quit step never executes; the cleanup loop below releases the line instead.
        if (!task.Task.CanBeDone) {
          task.State = OscillLoadOpState.Quit;
          task.Task.State = TaskState.ErrorStop;
        }

        if (task.Task.State == TaskState.Stopped
           || task.Task.State == TaskState.ErrorStop
          || task.Task.State == TaskState.Timeouted) {
          tasksForDelete.Add(task);
          Owner.Owner.AppendToLog(LogLevel.Trace, string.Format(Resources.GateOscillManager_DoWork_Complete, task.Task.GetClientTaskIDs(), task.State));
        }
      }
      
      // Cleanup runs after the pass. The parameters are dropped first, and FreeFromBusy then
      // clears OscillLoadTask so that another task can claim the line on the next call.
      foreach (GateOscTask task in tasksForDelete) {
        if (Tasks.Contains(task)) Tasks.Remove(task);
        if (TaskParams.ContainsKey(task)) TaskParams.Remove(task);
        FreeFromBusy(task);
      }
    }
    
    /// <summary>
    /// Выбор функции ои с ftp или без
    /// </summary>
    /// <param name="task"></param>
    private void ExecuteOscTask(GateOscTask task)
    {
      // Gate that serialises the work. A task runs only if it owns the line or the line is free,
      // and an Idle task that runs claims the line. EnableFtp is checked on every call to choose
      // the transport.
      if (OscillLoadTask == null || OscillLoadTask == task)
      {
        
          if (Owner.EnableFtp)
              ExecuteOnFtp(task);
          else
              Execute(task);
      }
    }

    #region Execute Все функции работы с осциллограммами

    /// <summary>
    /// Общая функция обработки осцилограмм без ftp
    /// </summary>
    /// <param name="task"></param>
    private void Execute(GateOscTask task) {
      // ================================================

      GateTerminal terminal = Owner.Owner.GetTerminalByAddress(task.Task.Address);
      // With no terminal at this address the step is skipped and the task keeps its state; only
      // DoWork's CanBeDone check can then end it.
      if (terminal == null) return;

      switch (task.State) {
        
        // Claims the line and creates the task's parameters. MiddleTaskResult is cleared because
        // it collects the directory listing over the following GetDirInfo calls.
        case OscillLoadOpState.Idle:
          // старт опроса и создание книги для этой операции
          OscillLoadTask = task;
          TaskParams.Add(OscillLoadTask, new OscLoadOpParams());
          task.State = OscillLoadOpState.GetDirInfo;
          task.Task.MiddleTaskResult.Clear();
          Owner.Owner.AppendToLog(LogLevel.Debug, Resources.GateOscillManager_Execute__OscillAutoLoad__1);
          break;
        
        // The listing can arrive in several replies. Each request sends the offset already
        // received, and the step repeats until CurLen reaches the total Count the terminal
        // reports.
        case OscillLoadOpState.GetDirInfo:
          // ================================================
          // операция Запрос директории с осциллограммами
          List<byte> data = new List<byte>();

          Owner.Owner.AppendToLog(LogLevel.Debug, string.Format(Resources.GateOscillManager_Execute__OscillAutoLoad__2, Features.OscillPath));
          // The offset is cast to ushort, so only its low 16 bits are sent. The bytes are reversed
          // from BitConverter's order, which gives big-endian on a little-endian host; the
          // zero-terminated directory path in the terminal's encoding follows.
          data.AddRange(BitConverter.GetBytes((ushort) TaskParams[task].CurLen).AsEnumerable().Reverse());
          data.AddRange(EncodingHelper.GetDosByteArrayFromWinString(Features.OscillPath + "\0", terminal.Encoding));

          try {

            byte[] userFunResult = Protocol.ExecuteUserFunction((byte) task.Task.Address, (byte) 0x43, (byte) 0x02,
                                                                data.ToArray());
            switch (Protocol.Message) {
              case ProtocolMsg.CommandExecuted:
                // Reply layout: bytes 6–7 are the big-endian length of this chunk, bytes 4–5 the
                // total listing length, and the names start at byte 8. For example, bytes 4–7 of
                // 01 2C 00 78 give Count 300 and a chunk of 120, so CurLen becomes 120 and another
                // request is sent.
                TaskParams[task].CurLen += BitConverter.ToUInt16(new[] {userFunResult[7], userFunResult[6]}, 0);
                TaskParams[task].Count = BitConverter.ToUInt16(new[] {userFunResult[5], userFunResult[4]}, 0);
                byte[] filesLocalBuff = new byte[userFunResult.Length - 8];
                Array.Copy(userFunResult, 8, filesLocalBuff, 0, filesLocalBuff.Length);
                task.Task.MiddleTaskResult.AddRange(filesLocalBuff);
                if (TaskParams[task].CurLen >= TaskParams[task].Count)
                  task.State = OscillLoadOpState.SelectOscills; // переход на следующую операцию
                Owner.Owner.AppendToLog(LogLevel.Debug, string.Format(Resources.GateOscillManager_Execute__OscillAutoLoad__3, Features.OscillPath));
                break;
              // Timeouts count toward LineOptions.RepeatsCount; with a limit of 3, the third
              // timeout ends the task as Timeouted. The line is freed here because DoWork removes
              // the task in this pass, before its Quit step could run.
              case ProtocolMsg.CommandTimeout:
                task.Task.TimeOuts++;
                if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount) {
                  task.State = OscillLoadOpState.Quit; // выход из в oscloadop без загрузки осциллограмм
                  task.Task.State = TaskState.Timeouted;
                  OscillLoadTask = null;
                }
                break;
            }
          }
          catch (ModbusException e) {
            task.State = OscillLoadOpState.Quit; // выход из в oscloadop без загрузки осциллограмм
            task.Task.State = TaskState.ErrorStop;
            OscillLoadTask = null;
            Owner.Owner.AppendToLog(LogLevel.Error, string.Format(Resources.GateOscillManager_Execute__OscillAutoLoad__4, Features.OscillPath));
          }
          break;
        
        // Splits the collected listing into zero-terminated names and keeps those whose base name
        // equals the terminal's CZG_NAME_ base, compared in lower case. A name is kept if its
        // extension is "a" or "o" followed by 2–4 digits.
        case OscillLoadOpState.SelectOscills:
          // ================================================
          // операция Выбор осциллограмм для выгрузки
          Owner.Owner.AppendToLog(LogLevel.Debug, Resources.GateOscillManager_Execute__OscillAutoLoad__5);
          string name = Path.GetFileNameWithoutExtension(terminal.TerminalInfo.CZG_NAME_).ToLower();
          TaskParams[task].OscFileNames.Clear();
          bool isCzgRom=false;
          while (task.Task.MiddleTaskResult.Count > 0) {
            string s = EncodingHelper.GetStringFromZeroBasedDosByteArray(task.Task.MiddleTaskResult, 0, terminal.Encoding).ToLower();
            // Each name is removed together with its terminator (its encoded length + 1), which
            // moves the next name to index 0 until the buffer is empty.
            task.Task.MiddleTaskResult.RemoveRange(0, EncodingHelper.GetLengthDosByteArrayOfString(s, terminal.Encoding) + 1);
            Match m = Regex.Match(s,@"^(?<fileName>\w+).(a|A)\d{2,4}$",RegexOptions.IgnoreCase);
            // Archive (".a") files are tried first. For example, with base name "rza" and the
            // listing "rza.a01", "rza.o01", "rzb.a01", only the first two pass, and isCzgRom
            // becomes true.
            if (Path.GetFileNameWithoutExtension(s).Equals(name)&&m.Success) {
              TaskParams[task].OscFileNames.Add(Features.OscillPath + s);
              isCzgRom = true;
            } else {
              m = Regex.Match(s, @"^(?<fileName>\w+).(o|O)\d{2,4}$", RegexOptions.IgnoreCase);
              if (Path.GetFileNameWithoutExtension(s).Equals(name) && m.Success) TaskParams[task].OscFileNames.Add(Features.OscillPath + s);
            }
          }
          // Если ЦЗР записала pqd осциллограмму - то укорачиваем список посредством
          // удаления из списка всех осциллограмм .o*, т.к. данные из .о* файлов
          // в дальнейшем подгружается из архива .a* и этот файл уже не актуален.
          //----------
          // Если файлы бэкапа отсутствуют - работаем по старой схеме.
          if (isCzgRom) {
            // Continuing the example, ".o01" is removed, which leaves only the OscillPath +
            // "rza.a01" entry to load.
            TaskParams[task].OscFileNames.RemoveAll(fileName => Path.GetExtension(fileName).ToLower().StartsWith(".o"));
          }
          // В случае успешного выбора всех осциллограмм переход к выгрузке первой из них
          task.Task.MiddleTaskResult.Clear();
          // An empty selection goes straight to Quit. Otherwise loading starts at position 0.
          if (TaskParams[task].OscFileNames.Count > 0) {
            task.State = OscillLoadOpState.LoadsOscill;
            TaskParams[task].CurrentOscLoadPos=0;
          } else
            task.State = OscillLoadOpState.Quit;

          // When the terminal asks for it, its stored list of loaded paths is rebuilt against this
          // selection, and the flag is cleared so this happens once per request.
          if (terminal.СheckingOscillList) {
            terminal.OscillInfo.OscillPathsList = terminal.CheckLoadedOscillPathsList(TaskParams[task].OscFileNames);
            terminal.СheckingOscillList = false;
          }

          break;
        
        // Prepares the file at CurrentOscLoadPos. CurLen is reset because it now becomes the read
        // offset within this file and no longer refers to the listing. Once the position passes
        // the end of the list, the task goes to Quit.
        case OscillLoadOpState.LoadsOscill:
          // ================================================
          if (TaskParams[task].CurrentOscLoadPos < TaskParams[task].OscFileNames.Count) {
            // начинаем выгружать по одной согласно списку выбора осциллограмм
            TaskParams[task].TerminalFileName = TaskParams[task].OscFileNames[TaskParams[task].CurrentOscLoadPos];
            Owner.Owner.AppendToLog(LogLevel.Debug, string.Format(Resources.GateOscillManager_Execute__OscillAutoLoad__7, TaskParams[task].TerminalFileName));
            TaskParams[task].CurLen = 0; // каждый раз обнуляем для каждой осциллограммы.
            task.State = OscillLoadOpState.GetFileInfo;
          } else
            task.State = OscillLoadOpState.Quit; // выход из режима

          break;
        
        // Asks the terminal for the file's size, date and attributes, then decides whether to skip
        // the file, reuse a local copy or read it.
        case OscillLoadOpState.GetFileInfo:
          // ================================================
          // запрос обновления информации о файле осциллограммы
          try {
            List<byte> dat = new List<byte>();

            dat.AddRange(EncodingHelper.GetDosByteArrayFromWinString(TaskParams[task].OscFileNames[TaskParams[task].CurrentOscLoadPos]+ "\0", terminal.Encoding));
            Owner.Owner.AppendToLog(LogLevel.Debug, string.Format(Resources.GateOscillManager_Execute__OscillAutoLoad__8, TaskParams[task].TerminalFileName));
            byte[] buffer = Protocol.ExecuteUserFunction((byte) task.Task.Address, (byte) 0x43, (byte) 0x01, dat.ToArray());
            switch (Protocol.Message) {
              case ProtocolMsg.CommandExecuted:
                // Reply layout: bytes 4–7 are the big-endian size, bytes 10–11 and 8–9 the two
                // 16-bit DOS date/time words in the order passed, and bytes 12–13 the attributes.
                TaskParams[task].TerminalFIO =
                  new FileInfoObject(
                    DosDateTime.DosDateTimeToDateTime(BitConverter.ToUInt16(new byte[] {buffer[11], buffer[10]}, 0), BitConverter.ToUInt16(new byte[] {buffer[9], buffer[8]}, 0)),
                    BitConverter.ToInt32(new byte[] {buffer[7], buffer[6], buffer[5], buffer[4]}, 0),
                    BitConverter.ToUInt16(new byte[] {buffer[13], buffer[12]}, 0));
                Owner.Owner.AppendToLog(LogLevel.Debug, string.Format(Resources.GateOscillManager_Execute__OscillAutoLoad__9, TaskParams[task].TerminalFileName));

                // Создание временного файла, принятого от терминала
                TaskParams[task].GateFileName = terminal.CreateLocalTerminalTempFile(TaskParams[task].TerminalFileName);
                // Every 'a' in the extension becomes 'o'; for example, a temp file "x.a01" is
                // paired with "x.o01" in the same folder.
                string oscdatfilename = Path.ChangeExtension(TaskParams[task].GateFileName,
                                                    Path.GetExtension(TaskParams[task].GateFileName).
                                                    Replace("a", "o"));

                bool fileNotExist;
                string oscdir, oscillFolder;

                // Finds out whether the archive already holds this oscillogram under the
                // configured naming scheme.
                GetOscillogramfilename(task, terminal, out fileNotExist, out oscdir, out oscillFolder);

                // A file already archived, or one dated no later than LineOptions.OscLoadDate, is
                // skipped without being read.
                if (!fileNotExist || TaskParams[task].TerminalFIO.Date <= (DateTime)terminal.Owner.LineOptions.OscLoadDate) {
                  // осциллограмма уже есть в архиве, загружаем следующую
                  task.State = OscillLoadOpState.LoadNextFile;
                }
                else {
                  // Проверка наличия уже загруженного файла осциллограммы нужного размера
                  FileInfo localFileInfo = null;
                  // A previous local copy counts only if both the temp file and its ".o" partner
                  // exist. GateFIO then takes the temp file's length.
                  if (File.Exists(oscdatfilename) && File.Exists(TaskParams[task].GateFileName)) {
                    localFileInfo = new FileInfo(oscdatfilename);
                    FileInfo tmpfileInfo = new FileInfo(TaskParams[task].GateFileName);
                    TaskParams[task].GateFIO = new FileInfoObject(tmpfileInfo.LastWriteTime,
                                                                  (int) tmpfileInfo.Length,
                                                                  (ushort) tmpfileInfo.Attributes);
                  }

                  // The file is read again unless the terminal's date equals the ".o" file's last
                  // write time and the terminal's size equals the temp file's length; if both
                  // match, the local copy is saved without a new transfer.
                  if (TaskParams[task].GateFIO==null || localFileInfo==null || !TaskParams[task].TerminalFIO.Date.Equals(localFileInfo.LastWriteTime) ||
                      !TaskParams[task].TerminalFIO.Size.Equals(TaskParams[task].GateFIO.Size)) {
                    task.State = OscillLoadOpState.GetData; // переход на следующую операцию
                    Owner.Owner.AppendToLog(LogLevel.Debug, string.Format(Resources.GateOscillManager_Execute__OscillAutoLoad__10, TaskParams[task].TerminalFileName));
                  } else {
                    // The state is set before saving so that a failed save, which only logs, still
                    // moves on to the next file.
                    task.State = OscillLoadOpState.LoadNextFile;
                    SaveOscillogram(task, terminal);
                  }
                }
                
                break;
              case ProtocolMsg.CommandTimeout:
                task.Task.TimeOuts += 1;
                if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount) {
                  task.State = OscillLoadOpState.LoadNextFile; // переход на загрузку следующей
                  task.Task.TimeOuts = 0;
                }
                break;
            }
          }
          catch (ModbusException e) {
            task.State = OscillLoadOpState.LoadNextFile; // переход на загрузку следующей           
            Owner.Owner.AppendToLog(LogLevel.Error, string.Format(Resources.GateOscillManager_Execute__OscillAutoLoad__11, TaskParams[task].TerminalFileName));
          }
          break;

        // Reads the file in chunks. Each call appends one reply to the temp file and advances
        // CurLen.
        case OscillLoadOpState.GetData:
          // ================================================
          // операция Чтение файла осциллограммы
          CZGVersion cver=(CZGVersion) terminal.TerminalInfo.CVER_;
          bool extFncs = cver >= "4.3.0.5" && Protocol.PortObj.Owner.LineOptions.ExtendedFileFuncs;
          int fnameLen = EncodingHelper.GetLengthDosByteArrayOfString(TaskParams[task].TerminalFileName, terminal.Encoding);
          // Request layout: a 4-byte big-endian offset, then the count field (bytes 80 and 0 when
          // extended, one MaxSendByteCommand byte otherwise), then the name. The array is one byte
          // longer than these parts, so a zero byte ends the name. With a 10-byte name, this gives
          // 17 bytes (name at 6) or 16 bytes (name at 5).
          var request = new byte[(extFncs?7:6)+fnameLen];
          var pos = BitConverter.GetBytes(TaskParams[task].CurLen);
          request[0] = pos[3];
          request[1] = pos[2];
          request[2] = pos[1];
          request[3] = pos[0];
          if (extFncs) {
            request[4] = 80;
            request[5] = 0;
          } else
            request[4] = (byte) Protocol.MaxSendByteCommand;
          Array.Copy(EncodingHelper.GetDosByteArrayFromWinString(TaskParams[task].TerminalFileName, terminal.Encoding), 0, request, extFncs?6:5, fnameLen);
          try {
            // The function code and the reply layout both follow extFncs, so the two must stay in
            // step.
            var rbuff = ((ModbusRTUProtocolDep3) Protocol).ReadModbusFileFunc((byte) task.Task.Address, (byte) 0x43, extFncs? (byte) 0x08: (byte) 0x05, request, extFncs);
            switch (Protocol.Message) {
              case ProtocolMsg.CommandExecuted:
                // Extended replies carry a big-endian byte count at 9–10 with the data from byte
                // 11; for example, 00 50 means 80 bytes. Plain replies carry the count at byte 3
                // with the data from byte 4.
                int numChars = extFncs? Convert.ToUInt16(rbuff[9]<<8 | rbuff[10]) : rbuff[3];
                try {
                  // The data is appended, so each chunk extends the temp file. CurLen advances
                  // only after the write succeeds, and the next request asks for the bytes that
                  // follow.
                  using (FileStream sw = new FileStream(TaskParams[task].GateFileName, FileMode.Append, FileAccess.Write, FileShare.None)) {
                    sw.Write(rbuff, extFncs?11:4, numChars);
                    TaskParams[task].CurLen = TaskParams[task].CurLen + numChars;
                  }
                }
                catch (Exception ee) {
                  task.State = OscillLoadOpState.LoadNextFile; // переход на загрузку следующей после ошибки!!!                                
                }

                // Reading stops on an empty chunk or once the expected size is reached. For
                // example, a 200-byte file read in 80-byte chunks ends after CurLen goes 80, 160,
                // 200.
                if (numChars == 0 || TaskParams[task].CurLen >= TaskParams[task].TerminalFIO.Size) {
                 
                  task.State = OscillLoadOpState.LoadNextFile; // переход на загрузку следующей
                  Owner.Owner.AppendToLog(LogLevel.Debug, string.Format(Resources.GateOscillManager_Execute__OscillAutoLoad__14, TaskParams[task].TerminalFileName));
                  SaveOscillogram(task, terminal);
                }
                break;
              case ProtocolMsg.CommandTimeout:
                task.Task.TimeOuts += 1;
                if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount) {
                  task.State = OscillLoadOpState.LoadNextFile; // переход на загрузку следующей
                  task.Task.TimeOuts = 0;
                }
                break;
            }
          }
          catch (ModbusException) {
            task.State = OscillLoadOpState.LoadNextFile; // переход на загрузку следующей                      
          }
          break;
        
        // Moves to the next list entry and deletes the whole directory holding the temp file,
        // together with any partial or unpacked data in it.
        case OscillLoadOpState.LoadNextFile:
          // позиция в списке имён осциллограмм
          TaskParams[task].CurrentOscLoadPos++;
          task.State = OscillLoadOpState.LoadsOscill;
          DeleteTempDirectory(TaskParams[task].GateFileName);
          break;
        
        // Marks the task Stopped so DoWork removes it in this pass, and frees the line for the
        // next queued task.
        case OscillLoadOpState.Quit:
          Owner.Owner.AppendToLog(LogLevel.Debug, Resources.GateOscillManager_Execute__OscillAutoLoad__18);
          task.Task.State = TaskState.Stopped;
          OscillLoadTask = null;
          break;
      }
    }

    /// <summary>
    /// Общая функция сохранения осциллограмм (без ftp)
    /// </summary>
    /// <param name="task"></param>
    /// <param name="terminal"></param>
    private void SaveOscillogram(GateOscTask task, GateTerminal terminal)
    {
      CzgConfigBase czgConfig = null;
      string tempConvertPath = UUtils.Utils.CreateTempFolder();
      try
      {
        bool fileNotExist;
        string filename, oscillFolder;
        GetOscillogramfilename(task, terminal, out fileNotExist, out filename, out oscillFolder);

        if (fileNotExist)
        {
          Owner.Owner.AppendToLog(LogLevel.Debug, string.Format(Resources.GateOscillManager_Execute__OscillAutoLoad__15, TaskParams[task].TerminalFileName));
          // Archive files are unpacked first. GateFileName is replaced by what UnPackOscillogramm
          // returns, so the names below and the later directory deletion use that path.
          if (Path.GetExtension(TaskParams[task].GateFileName).ToLower().StartsWith(".a"))
              TaskParams[task].GateFileName = ArhHelper.UnPackOscillogramm(TaskParams[task].GateFileName, null);

          string newFileName = oscillFolder;
          // The static converter callback picks the output name. Custom format gives
          // "<prefix>,<date>" and Name_RAS gives "<date>,<time correction>t,<delivery>,<object>",
          // where the date is "yyMMdd,HHmmss.f" (six digits, comma, six digits, tenths). The
          // chosen name is also stored in newFileName for the renaming below.
          OscillConverter.GetCfgFileName= defaultName => {
                                             var s = defaultName;

                                             if (terminal.Owner.LineOptions.OscNameFormat != OscNameFormat.Default)
                                             {
                                               s = oscillFolder;
                                               string dataTime = TaskParams[task].TerminalFIO.Date.ToString("yyMMdd,HHmmss.f");
                                               
                                               if ((OscNameFormat) terminal.Owner.LineOptions.OscNameFormat == OscNameFormat.Custom)
                                                    s = terminal.Owner.LineOptions.OscNamePrefix + "," + dataTime;

                                               if ((OscNameFormat) terminal.Owner.LineOptions.OscNameFormat == OscNameFormat.Name_RAS)
                                               {
                                                 var czg2 = czgConfig as CzgConfig2;
                                                 if (czg2 != null)
                                                 {
                                                   // The correction gets an explicit "+" when it is
                                                   // zero or more, so 3 gives "+3t,..." and -2 gives
                                                   // "-2t,...". When no CzgConfig2 was produced, the
                                                   // terminal's caption and protected object are used
                                                   // instead.
                                                   var timeCorr = (short) czg2.Soft.SoftTimeSyncSettings.TimeCorrectionInHour >= 0 ? "+" : string.Empty;
                                                   // This assigns the captured local oscillFolder;
                                                   // invalid path characters are replaced before the
                                                   // name is built.
                                                   oscillFolder = OscillFolderSettings.ReplaceInvalidChars(timeCorr + (short) czg2.Soft.SoftTimeSyncSettings.TimeCorrectionInHour + "t," +
                                                                        czg2.Client.DeliveryName + "," + czg2.Client.ProtectObject);
                                                 }
                                                 else
                                                 {
                                                     oscillFolder = OscillFolderSettings.ReplaceInvalidChars("t," + terminal.TerminalInfo.CAPTION_ + "," + terminal.TerminalInfo.PROTECT_OBJ_);
                                                 }
                                                 s = dataTime + "," + oscillFolder;
                                               }
                                             }

                                             newFileName = s;
                                             return s;

                                           };

          // Converts into the temporary folder and hands back the parsed config, which the
          // Name_RAS branch of the callback reads when it runs.
          OscillConverter.ServerConvert(TaskParams[task].GateFileName, tempConvertPath, out czgConfig, null, null);
          // This filename holds the target archive directory returned as oscdir by
          // GetOscillogramfilename, and it is created if missing.
          if (!Directory.Exists(filename))
            Directory.CreateDirectory(filename);
          //name file

          string name = Path.GetFileName(TaskParams[task].GateFileName).Replace('.', '_');
          string savePath = Path.Combine(filename, name);

          // When the archive directory is absolute, these paths are absolute too, so the
          // Path.Combine calls below return them unchanged.
          string datfile = savePath + Features.DatFileExtension;
          string cfgfile = savePath + Features.CfgFileExtension;
          string hdrfile = savePath + Features.HdrFileExtension;
          string inffile = savePath + Features.InfFileExtension;
          string hdfile = savePath + Features.TxtFileExtension;
          string cffFile = savePath + Features.CffFileExtension;

          string nlocalcfg = Path.Combine(tempConvertPath, name + Features.CfgFileExtension);
          string nlocaldat = Path.Combine(tempConvertPath, name + Features.DatFileExtension);
          string nlocalhdr = Path.Combine(tempConvertPath, name + Features.HdrFileExtension);
          string nlocalinf = Path.Combine(tempConvertPath, name + Features.InfFileExtension);
          string nlocalCff = Path.Combine(tempConvertPath, name + Features.CffFileExtension);

          // The default file format moves the cfg, dat, hdr and inf outputs; any other format
          // moves only the cff file. The txt header is moved in both cases.
          if (terminal.Owner.LineOptions.OscFileFormat == OscFileFormat.Default)
          {
            UUtils.Utils.MoveTempFileWithCheckFreeSpace(nlocalcfg, Path.Combine(filename, cfgfile));
            UUtils.Utils.MoveTempFileWithCheckFreeSpace(nlocaldat, Path.Combine(filename, datfile));
            UUtils.Utils.MoveTempFileWithCheckFreeSpace(nlocalhdr, Path.Combine(filename, hdrfile));
            UUtils.Utils.MoveTempFileWithCheckFreeSpace(nlocalinf, Path.Combine(filename, inffile));
          }
          else
            UUtils.Utils.MoveTempFileWithCheckFreeSpace(nlocalCff, Path.Combine(filename, cffFile));

          string nlocalhdr2 = Path.Combine(tempConvertPath, name + Features.TxtFileExtension);
          UUtils.Utils.MoveTempFileWithCheckFreeSpace(nlocalhdr2, Path.Combine(filename, hdfile));
          // With non-default naming, the moved files are renamed to the name chosen by the
          // callback. The hdr, inf, cff and txt files are renamed only if they exist, while cfg
          // and dat are expected to exist.
          if (terminal.Owner.LineOptions.OscNameFormat != OscNameFormat.Default)
          {
            string localDate;
            //Переименование файлов временной папки в прежний формат
            try
            {
              if (terminal.Owner.LineOptions.OscFileFormat == OscFileFormat.Default)
              {
                string tempcfgfile = Path.Combine(filename, newFileName + Features.CfgFileExtension);
                Common.Common.MoveFile(cfgfile, tempcfgfile);
                cfgfile = tempcfgfile;

                string tempdatfile = Path.Combine(filename, newFileName + Features.DatFileExtension);
                Common.Common.MoveFile(datfile, tempdatfile);
                datfile = tempdatfile;

                if (File.Exists(hdrfile))
                {
                  string temphdrfile = Path.Combine(filename, newFileName + Features.HdrFileExtension);
                  Common.Common.MoveFile(hdrfile, temphdrfile);
                  hdrfile = temphdrfile;
                }

                if (File.Exists(inffile))
                {
                  string tempinffile = Path.Combine(filename, newFileName + Features.InfFileExtension);
                  Common.Common.MoveFile(inffile, tempinffile);
                  inffile = tempinffile;
                }
              }
              else
              {
                if (File.Exists(cffFile))
                {
                  string tempCffFile = Path.Combine(filename, newFileName + Features.CffFileExtension);
                  Common.Common.MoveFile(cffFile, tempCffFile);
                  cffFile = tempCffFile;
                }
              }

              if (File.Exists(hdfile))
              {
                string tempHdFile = Path.Combine(filename, newFileName + Features.TxtFileExtension);
                Common.Common.MoveFile(hdfile, tempHdFile);
                hdfile = tempHdFile;
              }
            }
            catch (Exception e)
            {
              // A failed rename is logged here and rethrown, so the outer catch logs it again and
              // no path record or mail task is created.
              Owner.Owner.AppendToLog(LogLevel.Error, string.Format(Resources.GateOscillManager_ErrorMoveFile, e.Message));
              throw;
            }

            // The binary form of the terminal date is stored as a string; GetOscillogramfilename
            // later compares it to detect a file that changed on the terminal.
            localDate = TaskParams[task].TerminalFIO.Date.ToBinary().ToString();

            // Records where this terminal file was archived. This mapping is what
            // GetOscillogramfilename consults for naming schemes other than Default and Custom.
            if (terminal.OscillInfo.OscillPathsList.ContainsKey(TaskParams[task].TerminalFileName))
              terminal.OscillInfo.OscillPathsList[TaskParams[task].TerminalFileName] =
                new OscillParams {
                  DateHash = localDate,
                  FileName = Path.Combine(filename, newFileName)
                };
            else
              terminal.OscillInfo.OscillPathsList.Add(TaskParams[task].TerminalFileName,
                new OscillParams
                {
                  DateHash = localDate,
                  FileName = Path.Combine(filename, newFileName)
                });
          }
          
          // Sends the archived files by mail through the owner's mail manager. First throws if the
          // owner has no SEND_OSC_TO_MAIL task; the outer catch then logs that.
          if (Owner.EnableMailOscReport)
          {
            List<string> filenames = terminal.Owner.LineOptions.OscFileFormat == OscFileFormat.Default
                                       ? new List<string>{cfgfile, datfile}
                                       : new List<string>{cffFile};
            if (File.Exists(hdrfile))
              filenames.Add(hdrfile);
            if (File.Exists(inffile))
              filenames.Add(inffile);
            if (File.Exists(hdfile))
                filenames.Add(hdfile);

            Owner.OscMailManager.AddTask(Owner.TaskList.First(x => x.Command == Commands.SEND_OSC_TO_MAIL), filenames, terminal,
                                                     TaskParams[task].TerminalFIO.Date);
          }
        }
      }
      catch (Exception e)
      {
        // The failure is logged against the terminal file name, and processing of the task
        // continues.
        Owner.Owner.AppendToLog(LogLevel.Error, string.Format(Resources.GateOscillManager_Execute__OscillAutoLoad__17 + e.Message, TaskParams[task].TerminalFileName));
      }
      finally
      {
        if (Directory.Exists(tempConvertPath))
          Common.Common.DeleteRecursiveFolder(tempConvertPath, true);
        ExtendedCzgConfigBase.DisposeEvenIfNull(czgConfig);
      }

    }

    /// <summary>
    /// Decides where the oscillogram belongs and whether it is already archived. Default naming
    /// looks for "&lt;name with .a as _o&gt;.dat", for example "rza_o01.dat" for "rza.a01". Custom
    /// naming looks for "&lt;prefix&gt;,&lt;yyMMdd,HHmmss.f&gt;.dat". Other schemes rely on the
    /// recorded OscillPathsList entry.
    /// </summary>
    private void GetOscillogramfilename(GateOscTask task, GateTerminal terminal, out bool fileNotExist, out string oscdir, out string oscillFolder)
    {
      // The directory depends on the file date and the terminal info. Path.Combine over a single
      // element returns it unchanged.
      oscdir = Path.Combine(new string[] {Owner.Owner.Owner.GateSettings.CommonSettingsObj.OscillogrammFolderSettings.GetPath(TaskParams[task].TerminalFIO.Date, terminal.TerminalInfo)});
      string filename = Path.Combine(oscdir, Path.GetFileName(TaskParams[task].GateFileName).Replace(".a", "_o") + Features.DatFileExtension);
      oscillFolder = string.Empty;
      if (terminal.Owner.LineOptions.OscNameFormat != OscNameFormat.Default)
      {
        if (terminal.Owner.LineOptions.OscNameFormat == OscNameFormat.Custom)
          oscillFolder = terminal.Owner.LineOptions.OscNamePrefix;
        else
        {
          OscillParams oscillParams;
          // With no recorded entry, the file counts as not archived, and oscillFolder stays empty.
          fileNotExist = !terminal.OscillInfo.OscillPathsList.TryGetValue(TaskParams[task].TerminalFileName, out oscillParams);
          if (fileNotExist) return;

          string localDate = TaskParams[task].TerminalFIO.Date.ToBinary().ToString();
          string dirName = Path.GetDirectoryName(oscillParams.FileName);
          string localOscDir=dirName+ Path.DirectorySeparatorChar;
          // A recorded entry counts only if its name is non-empty, its directory plus a separator
          // equals oscdir exactly, both its cfg and dat files exist and its stored DateHash
          // matches the terminal date. A change of date on the terminal therefore forces a new
          // load.
          fileNotExist = !(!string.IsNullOrEmpty(oscillParams.FileName) && localOscDir.Equals(oscdir)
            && File.Exists(Path.Combine(new string[] { oscillParams.FileName + Features.CfgFileExtension }))
            && File.Exists(Path.Combine(new string[] { oscillParams.FileName + Features.DatFileExtension })))
            || oscillParams.DateHash != localDate;

          return;
        }
        filename = Path.Combine(oscdir, oscillFolder+","+ TaskParams[task].TerminalFIO.Date.ToString("yyMMdd,HHmmss.f") + Features.DatFileExtension);
      }
      fileNotExist = !File.Exists(filename);
    }

    #endregion ExecuteOscillLoad.....

    #region ExecuteOnFtp Дубликат для ftp

    /// <summary>
    /// Общая функция обработки осцилограмм c ftp
    /// </summary>
    /// <param name="task"></param>
    private void ExecuteOnFtp(GateOscTask task)
    {
        // ================================================
          GateTerminal terminal = Owner.Owner.GetTerminalByAddress(task.Task.Address);
          // With no terminal at this address, the step is skipped and the task keeps its state.
          if (terminal == null) return;
          
        switch (task.State)
        {
          case OscillLoadOpState.Idle:
            // старт опроса и создание книги для этой операции
            OscillLoadTask = task;
            TaskParams.Add(OscillLoadTask, new OscLoadOpParams());
            task.State = OscillLoadOpState.GetDirInfo;
            task.Task.MiddleTaskResult.Clear();
            Owner.Owner.AppendToLog(LogLevel.Debug, Resources.GateOscillManager_Execute__OscillAutoLoad__1);
            break;

          case OscillLoadOpState.GetDirInfo:
                
                // операция Запрос директории с осциллограммами
                
            Owner.Owner.AppendToLog(LogLevel.Debug, string.Format(Resources.GateOscillManager_Execute__OscillAutoLoad__2, Features.OscillPath));
            
            try
            {
              // A null listing is treated like an empty one, so the task quits without loading
              // anything.
              var items = Owner.FtpFileManager.GetDirectoryList(Features.OscillPath);
              
                Owner.Owner.AppendToLog(LogLevel.Debug, string.Format(Resources.GateOscillManager_Execute__OscillAutoLoad__3, Features.OscillPath));
                
                Owner.Owner.AppendToLog(LogLevel.Debug, Resources.GateOscillManager_Execute__OscillAutoLoad__5);
                string name = Path.GetFileNameWithoutExtension(terminal.TerminalInfo.CZG_NAME_).ToLower();
                TaskParams[task].OscFileNames.Clear();
                bool isCzgRom = false;
                // Uses the same selection rules as the Modbus path, but the names come from FTP
                // entries instead of a zero-terminated buffer.
                var i = 0;
                while (items !=null && items.Length > i)  {
                    
                  string s = items[i].Name;
                  i++;
                  Match m = Regex.Match(s, @"^(?<fileName>\w+).(a|A)\d{2,4}$", RegexOptions.IgnoreCase);
                  if (Path.GetFileNameWithoutExtension(s).Equals(name) && m.Success)
                  {
                    TaskParams[task].OscFileNames.Add(Features.OscillPath + s);
                    isCzgRom = true;
                  }
                  else
                  {
                    m = Regex.Match(s, @"^(?<fileName>\w+).(o|O)\d{2,4}$", RegexOptions.IgnoreCase);
                    if (Path.GetFileNameWithoutExtension(s).Equals(name) && m.Success) TaskParams[task].OscFileNames.Add(Features.OscillPath + s);
                  }
                }

                if (isCzgRom)
                {
                  TaskParams[task].OscFileNames.RemoveAll(fileName => Path.GetExtension(fileName).ToLower().StartsWith(".o"));
                }
                task.Task.MiddleTaskResult.Clear();
                if (TaskParams[task].OscFileNames.Count > 0)
                {
                  task.State = OscillLoadOpState.LoadsOscill;
                  TaskParams[task].CurrentOscLoadPos = 0;
                }
                else
                  task.State = OscillLoadOpState.Quit;
            }
            catch (Exception ex)
            {
              task.State = OscillLoadOpState.Quit; // выход из в oscloadop без загрузки осциллограмм
              task.Task.State = TaskState.ErrorStop;
              OscillLoadTask = null;
              Owner.Owner.AppendToLog(LogLevel.Error, string.Format(Resources.GateOscillManager_Execute__OscillAutoLoad__4, Features.OscillPath));
            }
                
            break;

          case OscillLoadOpState.LoadsOscill:
                // ================================================                
                if (TaskParams[task].CurrentOscLoadPos < TaskParams[task].OscFileNames.Count)
                {
                    // начинаем выгружать по одной согласно списку выбора осциллограмм
                    TaskParams[task].TerminalFileName = TaskParams[task].OscFileNames[TaskParams[task].CurrentOscLoadPos];
                    Owner.Owner.AppendToLog(LogLevel.Debug, string.Format(Resources.GateOscillManager_Execute__OscillAutoLoad__7, TaskParams[task].TerminalFileName));
                    TaskParams[task].CurLen = 0; // каждый раз обнуляем для каждой осциллограммы.
                    task.State = OscillLoadOpState.GetFileInfo;
                }
                else
                    task.State = OscillLoadOpState.Quit; // выход из режима

                break;

            // Gets the terminal file info, falls back to the Modbus request if FTP returns none,
            // and then decides whether to skip, reuse or download the file.
            case OscillLoadOpState.GetFileInfo:
                
                // запрос обновления информации о файле осциллограммы  
              try {

                Owner.Owner.AppendToLog(LogLevel.Debug, string.Format(Resources.GateOscillManager_Execute__OscillAutoLoad__8, TaskParams[task].TerminalFileName));
                TaskParams[task].TerminalFIO = Owner.FtpFileManager.GetFileInfo(TaskParams[task].TerminalFileName);
                // If the fallback times out below the repeat limit, TerminalFIO stays null and the
                // state stays GetFileInfo, so the request is repeated on the next pass.
                if (TaskParams[task].TerminalFIO == null) {
                  try {
                    List<byte> dat = new List<byte>();

                    dat.AddRange(EncodingHelper.GetDosByteArrayFromWinString(TaskParams[task].OscFileNames[TaskParams[task].CurrentOscLoadPos] + "\0", terminal.Encoding));
                    Owner.Owner.AppendToLog(LogLevel.Debug, string.Format(Resources.GateOscillManager_Execute__OscillAutoLoad__8, TaskParams[task].TerminalFileName));
                    byte[] buffer = Protocol.ExecuteUserFunction((byte) task.Task.Address, (byte) 0x43, (byte) 0x01, dat.ToArray());
                    switch (Protocol.Message) {
                      case ProtocolMsg.CommandExecuted:
                        TaskParams[task].TerminalFIO =
                          new FileInfoObject(
                            DosDateTime.DosDateTimeToDateTime(BitConverter.ToUInt16(new byte[] {buffer[11], buffer[10]}, 0), BitConverter.ToUInt16(new byte[] {buffer[9], buffer[8]}, 0)),
                            BitConverter.ToInt32(new byte[] {buffer[7], buffer[6], buffer[5], buffer[4]}, 0),
                            BitConverter.ToUInt16(new byte[] {buffer[13], buffer[12]}, 0));
                        Owner.Owner.AppendToLog(LogLevel.Debug, string.Format(Resources.GateOscillManager_Execute__OscillAutoLoad__9, TaskParams[task].TerminalFileName));
                        break;
                      case ProtocolMsg.CommandTimeout:
                        task.Task.TimeOuts ++;
                        if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount) {
                          task.State = OscillLoadOpState.LoadNextFile; // переход на загрузку следующей
                          task.Task.TimeOuts = 0;
                        }
                        break;
                    }
                  }
                  catch (ModbusException) {
                    task.State = OscillLoadOpState.LoadNextFile; // переход на загрузку следующей           
                    Owner.Owner.AppendToLog(LogLevel.Error, string.Format(Resources.GateOscillManager_Execute__OscillAutoLoad__11, TaskParams[task].TerminalFileName));
                  }
                }
                  
                Owner.Owner.AppendToLog(LogLevel.Debug, string.Format(Resources.GateOscillManager_Execute__OscillAutoLoad__9, TaskParams[task].TerminalFileName));
                TaskParams[task].GateFileName = terminal.CreateLocalTerminalTempFile(TaskParams[task].TerminalFileName);

                // An existing temp file supplies GateFIO. Unlike the Modbus path, its own last
                // write time is compared with the terminal date.
                if (File.Exists(TaskParams[task].GateFileName))
                {
                  FileInfo tmpfileInfo = new FileInfo(TaskParams[task].GateFileName);
                  TaskParams[task].GateFIO = new FileInfoObject(tmpfileInfo.LastWriteTime,
                                                                (int)tmpfileInfo.Length,
                                                                (ushort)tmpfileInfo.Attributes);
                }
                if (TaskParams[task].TerminalFIO != null)
                {
                  bool fileNotExist;
                  string oscdir, oscillFolder;
                  GetOscillogramfilename(task, terminal, out fileNotExist, out oscdir, out oscillFolder);
                  // Skips files already archived or dated no later than LineOptions.OscLoadDate,
                  // as the Modbus path does.
                  if (!fileNotExist || TaskParams[task].TerminalFIO.Date <= (DateTime)terminal.Owner.LineOptions.OscLoadDate)
                  {
                    // осциллограмма уже есть в архиве, загружаем следующую
                    task.State = OscillLoadOpState.LoadNextFile;
                  }
                  else if (TaskParams[task].GateFIO == null || !TaskParams[task].TerminalFIO.Date.Equals(TaskParams[task].GateFIO.Date) ||
                      !TaskParams[task].TerminalFIO.Size.Equals(TaskParams[task].GateFIO.Size))
                  {
                    try
                    {
                      //Создание временного файла, принятого от терминала
                      using (new FileStream(TaskParams[task].GateFileName, FileMode.Create, FileAccess.Write, FileShare.None))
                      {
                        task.State = OscillLoadOpState.GetData; // переход на следующую операцию
                        Owner.Owner.AppendToLog(LogLevel.Debug, string.Format(Resources.GateOscillManager_Execute__OscillAutoLoad__10, TaskParams[task].TerminalFileName));
                      }
                    }
                    catch (Exception)
                    {
                      task.State = OscillLoadOpState.LoadNextFile; // переход на загрузку следующей после ошибки!!!	
                    }
                  }
                  else
                  {
                    task.State = OscillLoadOpState.LoadNextFile;
                    // The local copy matches the terminal's date and size, so it is saved without
                    // downloading it again.
                    SaveOscillogram(task, terminal);
                  }
                }
              }
              catch (Exception) {
                task.State = OscillLoadOpState.LoadNextFile; // переход на загрузку следующей           
                Owner.Owner.AppendToLog(LogLevel.Error, string.Format(Resources.GateOscillManager_Execute__OscillAutoLoad__11, TaskParams[task].TerminalFileName));
              }
              break;

            case OscillLoadOpState.GetData:
                // ================================================
                // операция Чтение файла осциллограммы
            try
            {
                //TaskParams[task].GateFileName - путь временного файла в программе
                //TaskParams[task].TerminalFileName - путь файла-источника на терминале
                Owner.FtpFileManager.DownloadAsync(TaskParams[task].TerminalFileName.Remove(0, 2), TaskParams[task].GateFileName, TaskParams[task].TerminalFIO);
                Owner.Owner.AppendToLog(LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteRecvFileTcpIP___6, task.State,TaskParams[task].TerminalFileName));
                
                task.State = OscillLoadOpState.WaitOscFileAsyncDownloaded;
            }
            catch (Exception e)
            {
              // A failure to start the download ends the whole task: DoWork sees ErrorStop after
              // this pass and removes the task before its LoadNextFile step runs.
              task.Task.ReturnMessage = Messages.ErrorCreatingFile;
              task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
              task.Task.State = TaskState.ErrorStop;
              task.State = OscillLoadOpState.LoadNextFile;
            }
            break;

            // Nothing happens here until the completion handler changes the state. If no
            // completion event arrives, only CanBeDone or TryStopTask can end the task.
            case OscillLoadOpState.WaitOscFileAsyncDownloaded:
              
            break;

            // Reached after a DownloadOk event; the file is saved, and the step after it moves on
            // to the next file.
            case OscillLoadOpState.OscFileAsyncDownloaded:
                task.State = OscillLoadOpState.LoadNextFile; // переход на загрузку следующей
                Owner.Owner.AppendToLog(LogLevel.Debug, string.Format(Resources.GateOscillManager_Execute__OscillAutoLoad__14, TaskParams[task].TerminalFileName));
                SaveOscillogram(task, terminal);
              break;

            case OscillLoadOpState.LoadNextFile:
                // позиция в списке имён осциллограмм
                TaskParams[task].CurrentOscLoadPos++;
                task.State = OscillLoadOpState.LoadsOscill;
                DeleteTempDirectory(TaskParams[task].GateFileName);
                break;
            
            case OscillLoadOpState.Quit:
                Owner.Owner.AppendToLog(LogLevel.Debug, Resources.GateOscillManager_Execute__OscillAutoLoad__18);
                task.Task.State = TaskState.Stopped;
                OscillLoadTask = null;
                break;
        }
    }

    #endregion ExecuteOscillLoad.....

    /// <summary>
    /// Compares by reference against the wrapped BaseTask.
    /// </summary>
    internal bool Exists(BaseTask task) {
      return Tasks.Find(t => t.Task == task) != null;
    }

    /// <summary>
    /// Removes the task at once and frees the line if it held it, then deletes its temp directory.
    /// If the task never left Idle it has no TaskParams entry, so the indexer throws and the
    /// exception is only logged.
    /// </summary>
    internal void TryStopTask(BaseTask delTask) {
      GateOscTask task = Tasks.Find(t => t.Task == delTask);
      if (task == null) return;
      Tasks.Remove(task);
      FreeFromBusy(task);

      try {
        OscLoadOpParams param = TaskParams[task];
        if (param == null)return;
        DeleteTempDirectory(param.GateFileName);
      }
      catch (Exception ex) {
        Owner.Owner.AppendToLog(LogLevel.Error, ex.Message);
      }
    }

    /// <summary>
    /// Releases the line only when this task is the current owner; other tasks leave OscillLoadTask
    /// unchanged.
    /// </summary>
    private void FreeFromBusy(GateOscTask task) {
      if (task != null && OscillLoadTask == task) OscillLoadTask = null;
    }

    /// <summary>
    /// Deletes the whole parent directory of the given file, recursively. Any exception is caught
    /// and logged, so cleanup never stops the state machine.
    /// </summary>
    private void DeleteTempDirectory(string filename) {
      try {
        string path = Path.GetDirectoryName(filename);
        Common.Common.DeleteRecursiveFolder(path, true);
      }
      catch {
        Owner.Owner.AppendToLog(LogLevel.Error, string.Format(Common.Properties.Resources.FileDeletionError,filename));
      }
    }

  }
}
