/*
 * Runs file commands for terminals on a Modbus line, and moves files between the gate's folders
 * and a client, as small state machines that advance one step per DoWork call. AddTask wraps a
 * BaseTask in a GateFileTask, and DoWork routes it by command to an Execute method. That method
 * moves GateFileTask.State forward and sets the BaseTask's state, messages and result bytes.
 * Per-transfer data is kept in TaskParams, and one busy field per command lets only one task of
 * each kind run at a time. When the BaseTask reaches Stopped, ErrorStop or Timeouted, DoWork drops
 * it, deletes its local working file (except a few reserved names) and frees its busy slot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melrevio.ARMLib.FileManager;
using Melrevio.CZGLib.CZG.Version;
using static Melrevio.Common.Common;
using static Melrevio.Common.Types;
using Melrevio.Gate.DeviceProtocols;
using Melrevio.Gate.DeviceProtocols.Modbus.RTU;
using Melrevio.Gate.Exceptions;
using Melrevio.Gate.Ftp;
using Melrevio.Gate.Properties;
using Melrevio.Gate.TaskManager;
using Melrevio.UUtils;

namespace Melrevio.Gate.FileManager
{
  using System.Diagnostics.CodeAnalysis;
  using Melrevio.CZGLib;

  /// <summary>
  /// Holds the queue of file tasks for one ModbusGateTaskManager and the state each multi-step
  /// transfer needs between calls. Disposing it uninitializes FTP on the owner. The FTP event
  /// handlers are subscribed in the constructor and are never removed by this class.
  /// </summary>
  internal class GateFileManager : IDisposable
  {
    /// <summary>
    /// Largest chunk, in bytes, put into MiddleTaskResult by one SendNextSocketData step: 3932160 =
    /// 3840 × 1024, which is 3.75 MiB. A buffer of this full size is allocated on every such step.
    /// For a 5,000,000-byte file the steps send 3,932,160 bytes from offset 0, then 1,067,840 bytes
    /// from offset 3,932,160, and the next read returns 0.
    /// </summary>
    private const int MaxReadByteCount = 3932160;

    /// <summary>
    /// Per-task working data: file names, FileInfoObjects, offset (CurLen), total (Count) and
    /// progress. Entries are added in the Idle step of the multi-step commands and are normally
    /// removed by DoWork when the task ends. ExecuteRecvFileTcpIPFromServer removes its own entry
    /// in its Quit step. Indexing a task that has no entry throws KeyNotFoundException.
    /// </summary>
    private readonly Dictionary<GateFileTask, FileOpParams> TaskParams = new Dictionary<GateFileTask, FileOpParams>();
    /// <summary>
    /// Tasks currently owned by this manager. DoWork, TryStopTask and Exists look them up by the
    /// BaseTask reference they wrap, so one BaseTask is expected to appear at most once.
    /// </summary>
    private readonly List<GateFileTask>                  Tasks      = new List<GateFileTask>();
    /// <summary>
    /// The fields named ...CommandBusy each hold the task currently running that command, or null.
    /// ExecuteFileTask runs a task only when its command's field is null or already points at that
    /// task. A second task of the same command therefore waits in Tasks, unchanged, until the first
    /// one clears the field in its Quit step or through FreeFromBusy.
    /// </summary>
    private GateFileTask ChangeFileTimeCommandBusy;
    private GateFileTask ClientSendFilePartCommandBusy;
    private GateFileTask CopyCommandBusy;
    private GateFileTask DeleteFileCommandBusy;
    private GateFileTask GetDirInfoCommandBusy;
    private GateFileTask GetFileInfoCommandBusy;
    /// <summary>
    /// Largest Modbus request payload, in bytes, used to size file chunks. It starts at 250 and is
    /// replaced by the protocol's MaxSendByteCommand when Owner is assigned.
    /// </summary>
    private int          MaxSendByteCount = 250;
    /// <summary>
    /// Protocol object taken from the owner. Every terminal request goes through it, and the
    /// outcome of the last request is read back from its Message property instead of from the
    /// return value.
    /// </summary>
    private ModbusDeviceProtocol         Protocol;
    private GateFileTask RecvFileCommandBusy;
    private GateFileTask RecvFileTcpIPCommandBusy;
    private GateFileTask RecvFileTcpIPFromServerCommandBusy;
    private GateFileTask RenameFileCommandBusy;
    private GateFileTask SendFileCommandBusy;
    private GateFileTask SendFileTcpIPCommandBusy;
    private GateFileTask ServerSetFileInfoCommandBusy;
    private GateFileTask ServerSetFileInfoUnixCommandBusy;
    /// <summary>
    /// Backing field of Owner. Set only through the property, so that Protocol and MaxSendByteCount
    /// stay consistent with it.
    /// </summary>
    private ModbusGateTaskManager m_Owner;

    /// <summary>
    /// Stores the owner and, when the owner has FTP enabled, subscribes to its FTP manager's
    /// completion and progress events. Those events drive the RecvFileTcpIP and SendFileTcpIP state
    /// machines from outside DoWork.
    /// </summary>
    public GateFileManager(ModbusGateTaskManager owner)
    {
      // Assigning Owner first resolves Protocol. If the owner's protocol is not Modbus, the setter
      // throws before any FTP handler is attached.
      Owner = owner;
      if (Owner.EnableFtp)
      {
        Owner.FtpFileManager.FileOperationCompleteHandler += FtpGateFileManagerOnFileOperationCompleteHandler;
        Owner.FtpFileManager.FtpOperationProgressHandler += FtpGateFileManagerOnFtpOperationProgressHandler;
      }
    }

    /// <summary>
    /// Private owner accessor whose setter also caches the owner's Modbus protocol and its maximum
    /// request size.
    /// </summary>
    private ModbusGateTaskManager Owner
    {
      get
      {
        return this.m_Owner;
      }
      set
      {
        this.m_Owner = value;
        // A null owner is stored as is, and Protocol and MaxSendByteCount keep their previous
        // values.
        if (this.m_Owner == null)
        {
          return;
        }
        // The owner's protocol must be a ModbusDeviceProtocol. Any other type leaves Protocol null
        // and the setter throws a GateException.
        Protocol = m_Owner.Protocol as ModbusDeviceProtocol;
        if (Protocol == null)
        {
          throw new GateException(Resources.IEC103GateFileManager_Owner__GateFileManager_cs);
        }
        // Chunk sizes in ExecuteRecvFile, ExecuteSendFile and the non-extended
        // ExecuteRecvFileTcpIP and ExecuteSendFileTcpIP paths are derived from this value.
        MaxSendByteCount = Protocol.MaxSendByteCommand;
      }
    }

    /// <summary>
    /// Stores FTP progress as a percentage for the running RecvFileTcpIP task.
    /// ExecuteRecvFileTcpIPOnFtp reports it to the client while the task waits for the download to
    /// complete.
    /// </summary>
    private void FtpGateFileManagerOnFtpOperationProgressHandler(object sender, FtpOperationProgressEventArgs ftpOperationProgressEventArgs)
    {
      if (RecvFileTcpIPCommandBusy != null)
      {
        // The fraction is capped at 1.0 before scaling. A reported 0.42 is stored as 42, and 1.3
        // is stored as 100.
        TaskParams[RecvFileTcpIPCommandBusy].Progress = 100.0 * Math.Min(ftpOperationProgressEventArgs.Progress, 1.0);
      }
    }

    /// <summary>
    /// Turns FTP completion events into state changes of the running RecvFileTcpIP or SendFileTcpIP
    /// task. Each branch does nothing when no task of that kind is running.
    /// </summary>
    private void FtpGateFileManagerOnFileOperationCompleteHandler(object sender, FtpOperationCompleteEventArgs ftpOperationCompleteEventArgs)
    {
      switch (ftpOperationCompleteEventArgs.Status)
      {
        case FtpOperationCompleteStatus.DownloadOk:
          if (RecvFileTcpIPCommandBusy != null)
          {
            // A finished download moves the task on to streaming the local file to the client on
            // the next DoWork call.
            RecvFileTcpIPCommandBusy.State = GateFileOpState.StartSocketSend;
            Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_FtpGateFileManagerOnFileOperationCompleteHandler_Считывание_файла__0__по_FTP_успешно_завершено_, ftpOperationCompleteEventArgs.Filename));
          }
          break;
        case FtpOperationCompleteStatus.DownloadError:
          if (RecvFileTcpIPCommandBusy != null)
          {
            // A failed download ends the task with an error and returns the file name. FTP is then
            // uninitialized on the owner.
            RecvFileTcpIPCommandBusy.Task.ReturnMessage = Messages.ErrorCreatingFileOnTerminal;
            RecvFileTcpIPCommandBusy.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(ftpOperationCompleteEventArgs.Filename));
            RecvFileTcpIPCommandBusy.Task.State = TaskState.ErrorStop;
            RecvFileTcpIPCommandBusy.State = GateFileOpState.Quit;
            Owner.UninitializeFtp();
            Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Resources.ErrorFileLoadingOnFtp, ftpOperationCompleteEventArgs.Filename));
          }
          break;
        case FtpOperationCompleteStatus.UploadOk:
          if (SendFileTcpIPCommandBusy != null)
          {
            // A finished upload sends the task to CheckSize, where ExecuteSendFileTcpIP reads the
            // terminal's file info again and compares the sizes.
            SendFileTcpIPCommandBusy.State = GateFileOpState.CheckSize;
            Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_FtpGateFileManagerOnFileOperationCompleteHandler_Запись_файла__0__по_FTP_успешно_завершено_, ftpOperationCompleteEventArgs.Filename));
          }
          break;
        case FtpOperationCompleteStatus.UploadError:
          if (SendFileTcpIPCommandBusy != null)
          {
            // A failed upload fails the running SendFileTcpIP task the same way a failed download
            // fails a RecvFileTcpIP task.
            SendFileTcpIPCommandBusy.Task.ReturnMessage = Messages.CritErrorWritingTerminalFile;
            SendFileTcpIPCommandBusy.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(ftpOperationCompleteEventArgs.Filename));
            SendFileTcpIPCommandBusy.State = GateFileOpState.Quit;
            SendFileTcpIPCommandBusy.Task.State = TaskState.ErrorStop;
            Owner.UninitializeFtp();
            Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Resources.ErrorUploadingFileOnFtp, ftpOperationCompleteEventArgs.Filename));
          }
          break;
      }
    }

    /// <summary>
    /// Queues a task for the given file command. Only a BaseTask in Idle state is accepted. It is
    /// switched to Work at once, so adding the same task again is ignored.
    /// </summary>
    public void AddTask(BaseTask task, GateFileCommand command)
    {
      if (task.State != TaskState.Idle)
        return;
      task.State = TaskState.Work;
      Tasks.Add(new GateFileTask(task, command));
      Owner.Owner.AppendToLog(NLog.LogLevel.Trace, string.Format(Resources.IEC103GateFileManager_AddTask, task.GetClientTaskIDs(), command));
    }

    /// <summary>
    /// Advances the file task wrapping t by one step, and cleans up once its BaseTask reaches a
    /// final state. t must be in Tasks (added by AddTask and not yet removed), otherwise Find
    /// returns null and the next line fails.
    /// </summary>
    public void DoWork(BaseTask t)
    {
      GateFileTask gateFileTask = Tasks.Find(tsk => tsk.Task == t);
      ExecuteFileTask(gateFileTask);
      // A task the BaseTask reports as no longer doable is forced into ErrorStop, so the cleanup
      // below runs in this same call.
      if (!gateFileTask.Task.CanBeDone)
      {
        gateFileTask.State = GateFileOpState.Quit;
        gateFileTask.Task.State = TaskState.ErrorStop;
      }
      // Stopped, ErrorStop and Timeouted are final states. Any other state leaves the task queued
      // for the next call. Error paths in the Execute methods set one of these states together
      // with GateFileOpState.Quit, so their Quit case never runs and cleanup happens here.
      switch (gateFileTask.Task.State)
      {
        case TaskState.Stopped:
        case TaskState.ErrorStop:
        case TaskState.Timeouted:
          if (Tasks.Contains(gateFileTask))
            Tasks.Remove(gateFileTask);
          // Only commands that created a TaskParams entry have a local working file to delete.
          if (TaskParams.ContainsKey(gateFileTask))
          {
            string fileName = Path.GetFileName(TaskParams[gateFileTask].GateFileName);
            // The local file is kept when its name is LzgFileName or SpecLzgFileName, or contains
            // Rsx_Xml. A null GateFileName (DeleteFile, GetDirInfo, or a rejected server path)
            // gives a null file name, so nothing is deleted.
            if (fileName != null && !string.Equals(fileName, Features.LzgFileName) && !string.Equals(fileName, Features.SpecLzgFileName) && !fileName.Contains(Features.Rsx_Xml))
              DeleteFile(TaskParams[gateFileTask].GateFileName);
            TaskParams.Remove(gateFileTask);
          }
          // Clears every busy field still pointing at this task. Error and timeout paths often end
          // without reaching the Quit step that would clear it.
          FreeFromBusy(gateFileTask);
          Owner.Owner.AppendToLog(NLog.LogLevel.Trace, string.Format(Resources.IEC103GateFileManager_DoWork, gateFileTask.Task.GetClientTaskIDs(), gateFileTask.Command, gateFileTask.State));
          break;
      }
    }

    /// <summary>
    /// Routes a task to the handler for its command, but only while no other task holds that
    /// command's busy field. A blocked task is not touched and stays in Tasks.
    /// </summary>
    private void ExecuteFileTask(GateFileTask task)
    {
      switch (task.Command)
      {
        case GateFileCommand.CopyFile:
          if (CopyCommandBusy == null || CopyCommandBusy == task)
            ExecuteCopy(task);
          break;
        // Both directory commands end at once with NotSupportedCommand, in the Stopped state
        // rather than ErrorStop.
        case GateFileCommand.CreateDir:
        case GateFileCommand.DeleteDir:
          task.Task.State = TaskState.Stopped;
          task.Task.ReturnMessage = Messages.NotSupportedCommand;
          break;
        // Answers without asking the terminal: the result is the single drive name "C" as a
        // zero-terminated string.
        case GateFileCommand.GetLogicDisks:
          task.Task.State = TaskState.Stopped;
          task.Task.ReturnMessage = Messages.OperationWithoutErrors;
          task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString("C"));
          break;
        case GateFileCommand.GetDirInfo:
          if (GetDirInfoCommandBusy == null || GetDirInfoCommandBusy == task)
            ExecuteGetDirInfo(task);
          break;
        case GateFileCommand.GetFileInfo:
          if (GetFileInfoCommandBusy == null || GetFileInfoCommandBusy == task)
            ExecuteGetFileInfo(task);
          break;
        case GateFileCommand.RenameFile:
          if (RenameFileCommandBusy == null || RenameFileCommandBusy == task)
            ExecuteRenameFile(task);
          break;
        case GateFileCommand.DeleteFile:
          if (DeleteFileCommandBusy == null || DeleteFileCommandBusy == task)
            ExecuteDeleteFile(task);
          break;
        case GateFileCommand.RecvFile:
          if (RecvFileCommandBusy == null || RecvFileCommandBusy == task)
            ExecuteRecvFile(task);
          break;
        case GateFileCommand.RecvFileTcpIP:
          if (RecvFileTcpIPCommandBusy == null || RecvFileTcpIPCommandBusy == task)
          {
            // The FTP variant is chosen on every call from the current EnableFtp value. Both
            // variants share RecvFileTcpIPCommandBusy, which the FTP event handlers use to find
            // the running task.
            if (Owner.EnableFtp)
              ExecuteRecvFileTcpIPOnFtp(task);
            else
              ExecuteRecvFileTcpIP(task);
          }
          break;
        case GateFileCommand.RecvFileTcpIPFromServer:
          if (RecvFileTcpIPFromServerCommandBusy == null || RecvFileTcpIPFromServerCommandBusy == task)
            ExecuteRecvFileTcpIPFromServer(task);
          break;
        case GateFileCommand.RecvArchDirTcpIPFromServer:
          // Archive-folder requests share the busy slot of single server-file transfers, so at
          // most one of the two runs at a time.
          if (RecvFileTcpIPFromServerCommandBusy == null || RecvFileTcpIPFromServerCommandBusy == task)
            ExecuteRecvFileTcpIPFromServer(task, true);
          break;
        case GateFileCommand.ClientSendFilePart:
          if (ClientSendFilePartCommandBusy == null || ClientSendFilePartCommandBusy == task)
            ExecuteClientSendFilePart(task);
          break;
        case GateFileCommand.SendFile:
          if (SendFileCommandBusy == null || SendFileCommandBusy == task)
            ExecuteSendFile(task);
          break;
        case GateFileCommand.SendFileTcpIP:
          if (SendFileTcpIPCommandBusy == null || SendFileTcpIPCommandBusy == task)
          {
            ExecuteSendFileTcpIP(task);
          }
          break;
        case GateFileCommand.ServerSetFileInfo:
          if (ServerSetFileInfoCommandBusy == null || ServerSetFileInfoCommandBusy == task)
            ExecuteServerSetFileInfo(task);
          break;
        case GateFileCommand.ServerSetFileInfoUnix:
          if (ServerSetFileInfoUnixCommandBusy == null || ServerSetFileInfoUnixCommandBusy == task)
            ExecuteServerSetFileInfoUnix(task);
          break;
        case GateFileCommand.ChangeFileTime:
          if (ChangeFileTimeCommandBusy == null || ChangeFileTimeCommandBusy == task)
            ExecuteChangeFileTime(task);
          break;
      }
    }

    /// <summary>
    /// Copies on the terminal by renaming: it queries the destination, deletes it if present, then
    /// renames the source to the destination name. The states go Idle → GetFileInfo → Delete →
    /// Rename → Quit, one request per DoWork call. The source name is replaced by the rename, and
    /// no file data passes through the gate.
    /// </summary>
    private void ExecuteCopy(GateFileTask task)
    {
      // The terminal at the task's address supplies the text encoding for file names sent to it.
      GateTerminal terminalByAddress = Owner.Owner.GetTerminalByAddress(task.Task.Address);
      switch (task.State)
      {
        case GateFileOpState.Idle:
          // Claims the Copy slot. Only the Quit step below and FreeFromBusy release it.
          CopyCommandBusy = task;
          task.State = GateFileOpState.GetFileInfo;
          break;
        case GateFileOpState.GetFileInfo:
          // TaskParams holds two zero-terminated names: source, then destination. The second one
          // starts after the first one's byte length plus its terminator; for "A.TXT" that is
          // offset 6.
          string sourceName1 = EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, 0);
          string destName1 = EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, EncodingHelper.GetLengthByteArrayOfString(sourceName1) + 1);
          Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteCopy___0, task.Command, sourceName1, destName1));
          Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteCopy___1, task.Command, destName1));
          // One extra byte is left zero, so the name reaches the terminal zero-terminated.
          byte[] infoRequest = new byte[EncodingHelper.GetLengthDosByteArrayOfString(destName1, terminalByAddress.Encoding) + 1];
          EncodingHelper.GetDosByteArrayFromWinString(destName1, terminalByAddress.Encoding).CopyTo(infoRequest, 0);
          try
          {
            // Request 67/1 is the same file-info query ExecuteGetFileInfo uses, sent here for the
            // destination name. The reply is kept in TaskResult only until the Quit step replaces
            // it.
            byte[] _DAT = Protocol.ExecuteUserFunction((byte) task.Task.Address, 67, 1, infoRequest);
            switch (Protocol.Message)
            {
              case ProtocolMsg.CommandExecuted:
                task.Task.TaskResult.Clear();
                task.Task.TaskResult.AddRange(_DAT);
                task.State = GateFileOpState.Delete;
                Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteCopy___2, task.Command, destName1));
                break;
              // Each timeout counts against LineOptions.RepeatsCount. Below the limit the state is
              // unchanged, so the same request is sent again on the next call. With RepeatsCount
              // 3, the third timeout ends the task as Timeouted.
              case ProtocolMsg.CommandTimeout:
                ++task.Task.TimeOuts;
                if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount)
                {
                  task.State = GateFileOpState.Quit;
                  task.Task.State = TaskState.Timeouted;
                  break;
                }
                break;
            }
          }
          catch (ModbusException ex)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Resources.GateFileManager_ExecuteCopy___3, task.Command, destName1));
            // Exception codes 1 and 2 from the info query skip the delete and go straight to
            // Rename. Any other code ends the copy with an error that names the source.
            if (ex.Code == 2 || ex.Code == 1)
            {
              task.State = GateFileOpState.Rename;
              break;
            }
            task.Task.ReturnMessage = FileErrorToMsg(ex.Code);
            task.Task.TaskResult.Clear();
            task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(sourceName1));
            task.State = GateFileOpState.Quit;
            task.Task.State = TaskState.ErrorStop;
            break;
          }
          break;
        case GateFileOpState.Delete:
          string sourceName2 = EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, 0);
          string destName2 = EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, EncodingHelper.GetLengthByteArrayOfString(sourceName2) + 1);
          // Request 67/4 with the zero-terminated destination name is the same delete request that
          // ExecuteDeleteFile and ExecuteSendFile send.
          byte[] deleteRequest = new byte[EncodingHelper.GetLengthDosByteArrayOfString(destName2, terminalByAddress.Encoding) + 1];
          EncodingHelper.GetDosByteArrayFromWinString(destName2, terminalByAddress.Encoding).CopyTo(deleteRequest, 0);
          Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteCopy___4, task.Command, destName2));
          try
          {
            byte[] _DAT = Protocol.ExecuteUserFunction((byte) task.Task.Address, 67, 4, deleteRequest);
            switch (Protocol.Message)
            {
              case ProtocolMsg.CommandExecuted:
                task.Task.TaskResult.Clear();
                task.Task.TaskResult.AddRange(_DAT);
                task.State = GateFileOpState.Rename;
                Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteCopy___5, task.Command, destName2));
                break;
              case ProtocolMsg.CommandTimeout:
                ++task.Task.TimeOuts;
                if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount)
                {
                  task.State = GateFileOpState.Quit;
                  task.Task.State = TaskState.Timeouted;
                  break;
                }
                break;
            }
          }
          catch (ModbusException ex)
          {
            // This path logs at Debug level, although the info and rename failures log at Error.
            Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format("[{0}]: " + Common.Properties.Resources.GateFileManager_ExecuteCopy___6, task.Command, destName2));
            task.Task.ReturnMessage = FileErrorToMsg(ex.Code);
            task.Task.TaskResult.Clear();
            task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(sourceName2));
            task.State = GateFileOpState.Quit;
            task.Task.State = TaskState.ErrorStop;
            break;
          }
          break;
        case GateFileOpState.Rename:
          string sourceName3 = EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, 0);
          string destName3 = EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, EncodingHelper.GetLengthByteArrayOfString(sourceName3) + 1);
          try
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteCopy___7, task.Command, sourceName3));
            // Request 67/3 carries both names, each zero-terminated in the terminal's encoding,
            // old name first. ExecuteRenameFile uses the same layout.
            Protocol.ExecuteUserFunction((byte) task.Task.Address, 67, 3, EncodingHelper.GetDosByteArrayFromWinString(sourceName3 + "\0", terminalByAddress.Encoding).Concat(EncodingHelper.GetDosByteArrayFromWinString(destName3 + "\0", terminalByAddress.Encoding)).ToArray());
            switch (Protocol.Message)
            {
              case ProtocolMsg.CommandExecuted:
                // Only the step state moves to Quit. The BaseTask stays in Work, so the next
                // DoWork call runs the Quit case, which builds the final result.
                task.State = GateFileOpState.Quit;
                Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteCopy___8, task.Command, sourceName3));
                break;
              case ProtocolMsg.CommandTimeout:
                ++task.Task.TimeOuts;
                if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount)
                {
                  task.State = GateFileOpState.Quit;
                  task.Task.State = TaskState.Timeouted;
                  break;
                }
                break;
            }
          }
          catch (ModbusException ex)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Resources.GateFileManager_ExecuteCopy___9, task.Command, sourceName3));
            task.Task.ReturnMessage = FileErrorToMsg(ex.Code);
            task.Task.TaskResult.Clear();
            task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(sourceName3));
            task.State = GateFileOpState.Quit;
            task.Task.State = TaskState.ErrorStop;
            break;
          }
          break;
        // Reports success with both names as zero-terminated strings, and frees the Copy slot.
        // This case runs only after a successful rename, because error paths end the BaseTask
        // before it is reached.
        case GateFileOpState.Quit:
          string sourceName4 = EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, 0);
          string destName4 = EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, EncodingHelper.GetLengthByteArrayOfString(sourceName4) + 1);
          task.Task.TaskResult.Clear();
          task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(sourceName4));
          task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(destName4));
          task.Task.ReturnMessage = Messages.FileReceivedSuccessfully;
          task.Task.State = TaskState.Stopped;
          Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteCopy___11, task.Command, sourceName4, destName4));
          CopyCommandBusy = null;
          break;
        // SetFileInfo is not used by the copy sequence, and a task in that state is left
        // unchanged.
        case GateFileOpState.SetFileInfo:
          break;
      }
    }

    /// <summary>
    /// Reads a terminal directory listing in pages. Each request carries the number of entries
    /// already received, and each reply adds entries until the terminal's total is reached. The raw
    /// listing bytes of all pages are appended to TaskResult in order.
    /// </summary>
    private void ExecuteGetDirInfo(GateFileTask task)
    {
      GateTerminal gateTerminal = Owner.Owner.GetTerminalByAddress(task.Task.Address);
      // The directory name is decoded again on every call, because only offsets and counts are
      // kept in TaskParams.
      string dirName = EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, 0);
      switch (task.State)
      {
        case GateFileOpState.Idle:
          GetDirInfoCommandBusy = task;
          task.State = GateFileOpState.GetData;
          // A fresh FileOpParams starts with CurLen 0, which is sent as the first page offset. Its
          // null GateFileName means DoWork has no local file to delete for this task.
          TaskParams.Add(task, new FileOpParams());
          Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteGetDirInfo___0, task.Command, dirName));
          break;
        case GateFileOpState.GetData:
          // Layout: 2 bytes of offset, then the zero-terminated directory name. The name is copied
          // in starting at byte 2.
          byte[] request = new byte[EncodingHelper.GetLengthDosByteArrayOfString(dirName + "\0", gateTerminal.Encoding) + 2];
          EncodingHelper.GetDosByteArrayFromWinString(dirName + "\0", gateTerminal.Encoding).CopyTo(request, 2);
          // The offset goes in big-endian: the bytes from BitConverter are reversed. CurLen 300
          // (0x012C) becomes 01 2C. The value is cast to ushort, so only its low 16 bits are sent.
          BitConverter.GetBytes((ushort) TaskParams[task].CurLen).AsEnumerable().Reverse().ToList().CopyTo(request, 0);
          try
          {
            byte[] _DAT = Protocol.ExecuteUserFunction((byte) task.Task.Address, 67, 2, request);
            switch (Protocol.Message)
            {
              case ProtocolMsg.CommandExecuted:
                // Reply bytes 6–7 (big-endian) hold the entries in this page and bytes 4–5 hold
                // the total. The page count is added to CurLen. A reply of 00 1E total and 00 0A
                // in this page gives Count 30 and CurLen grows by 10.
                TaskParams[task].CurLen += BitConverter.ToUInt16(new byte[2]
                {
                  _DAT[7],
                  _DAT[6]
                }, 0);
                TaskParams[task].Count = BitConverter.ToUInt16(new byte[2]
                {
                  _DAT[5],
                  _DAT[4]
                }, 0);
                // The listing data starts at byte 8 of the reply and is appended, so TaskResult
                // collects every page.
                byte[] dst = new byte[_DAT.Length - 8];
                Array.Copy(_DAT, 8, dst, 0, dst.Length);
                task.Task.TaskResult.AddRange(dst);
                // With a total of 30 and pages of 10, the third reply brings CurLen to 30 and the
                // listing ends. A total of 0 ends it after the first reply.
                if (TaskParams[task].CurLen >= TaskParams[task].Count)
                {
                  task.State = GateFileOpState.Quit;
                  task.Task.State = TaskState.Stopped;
                  task.Task.ReturnMessage = Messages.PathEmptyOrDoesNotExist;
                  GetDirInfoCommandBusy = null;
                  Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteGetDirInfo___1, task.Command, dirName));
                  break;
                }
                break;
              case ProtocolMsg.CommandTimeout:
                task.Task.TimeOuts++;
                if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount)
                {
                  // After too many timeouts the request parameters are returned as the result,
                  // with TerminalFileSystemFailure as the message.
                  task.Task.ReturnMessage = Messages.TerminalFileSystemFailure;
                  task.Task.TaskResult.Clear();
                  task.Task.TaskResult.AddRange(task.Task.TaskParams);
                  task.State = GateFileOpState.Quit;
                  task.Task.State = TaskState.Timeouted;
                  GetDirInfoCommandBusy = null;
                }
                break;
            }
          }
          catch (ModbusException)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Resources.GateFileManager_ExecuteGetDirInfo___2, task.Command, dirName));
            task.Task.ReturnMessage = Messages.TerminalFileSystemFailure;
            task.Task.TaskResult.Clear();
            task.Task.TaskResult.AddRange(task.Task.TaskParams);
            task.State = GateFileOpState.Quit;
            task.Task.State = TaskState.ErrorStop;
            GetDirInfoCommandBusy = null;
            break;
          }
          break;
        // A task already in Quit only releases the slot.
        case GateFileOpState.Quit:
          GetDirInfoCommandBusy = null;
          break;
      }
    }

    /// <summary>
    /// Queries size, time and attributes of one terminal file in a single request. There is no Idle
    /// step, so a timeout below the retry limit leaves the task in Work and the query is sent again
    /// on the next call.
    /// </summary>
    private void ExecuteGetFileInfo(GateFileTask task)
    {
      GateTerminal terminalByAddress = Owner.Owner.GetTerminalByAddress(task.Task.Address);
      // The slot is claimed and released within this call, so it never makes another GetFileInfo
      // task wait.
      GetFileInfoCommandBusy = task;
      string fileName = EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, 0);
      try
      {
        Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteCopy___1, task.Command, fileName));
        byte[] _DAT = Protocol.ExecuteUserFunction((byte) task.Task.Address, 67, 1, EncodingHelper.GetDosByteArrayFromWinString(fileName + "\0", terminalByAddress.Encoding));
        switch (Protocol.Message)
        {
          case ProtocolMsg.CommandExecuted:
            task.Task.ReturnMessage = Messages.FileInfoReceivedWoErrors;
            byte[] requestParams = task.Task.TaskParams;
            task.Task.TaskResult.AddRange(requestParams);
            // Reply bytes 4–13 hold four big-endian fields: size (4 bytes), then three 2-byte
            // values. Each field is reversed to little-endian and placed after the echoed request
            // parameters, 10 bytes in all. A size of 00 00 01 2C is returned as 2C 01 00 00.
            task.Task.TaskResult.AddRange(new byte[10]
            {
              _DAT[7],
              _DAT[6],
              _DAT[5],
              _DAT[4],
              _DAT[9],
              _DAT[8],
              _DAT[11],
              _DAT[10],
              _DAT[13],
              _DAT[12]
            });
            task.Task.State = TaskState.Stopped;
            task.State = GateFileOpState.Quit;
            Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteGetFileInfo___0, task.Command, fileName));
            break;
          case ProtocolMsg.CommandTimeout:
            task.Task.TimeOuts++;
            if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount)
            {
              task.State = GateFileOpState.Quit;
              task.Task.State = TaskState.Timeouted;
              break;
            }
            break;
        }
      }
      catch (ModbusException)
      {
        // On a Modbus error the result is just the echoed request parameters with
        // FileInfoReceivedWithErrors. The exception code is not used.
        task.Task.ReturnMessage = Messages.FileInfoReceivedWithErrors;
        byte[] requestParams = task.Task.TaskParams;
        task.Task.TaskResult.AddRange(requestParams);
        task.State = GateFileOpState.Quit;
        task.Task.State = TaskState.ErrorStop;
        Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Resources.GateFileManager_ExecuteGetFileInfo___2, task.Command, fileName));
      }
      GetFileInfoCommandBusy = null;
    }

    /// <summary>
    /// Renames a terminal file in one request 67/3. The task ends after one call, except when it
    /// timed out below the retry limit, in which case the request is sent again next time.
    /// </summary>
    private void ExecuteRenameFile(GateFileTask task)
    {
      GateTerminal terminalByAddress = Owner.Owner.GetTerminalByAddress(task.Task.Address);
      string oldName = EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, 0);
      // TaskParams holds the old name and the new name, each zero-terminated. The new name starts
      // after the old name's length plus one.
      string newName = EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, EncodingHelper.GetLengthByteArrayOfString(oldName) + 1);
      Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteRenameFile___0, task.Command, oldName, newName));
      try
      {
        byte[] _DAT = Protocol.ExecuteUserFunction((byte) task.Task.Address, 67, 3, EncodingHelper.GetDosByteArrayFromWinString(oldName + "\0", terminalByAddress.Encoding).Concat(EncodingHelper.GetDosByteArrayFromWinString(newName + "\0", terminalByAddress.Encoding)).ToArray());
        switch (Protocol.Message)
        {
          case ProtocolMsg.CommandExecuted:
            // On success the raw reply bytes are returned as the result.
            task.Task.TaskResult.AddRange(_DAT);
            task.Task.ReturnMessage = Messages.FileHasBeenDeletedSuccessfully;
            task.Task.State = TaskState.Stopped;
            task.State = GateFileOpState.Quit;
            Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteRenameFile___1, task.Command, oldName, newName));
            break;
          case ProtocolMsg.CommandTimeout:
            task.Task.TimeOuts++;
            if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount)
            {
              task.State = GateFileOpState.Quit;
              task.Task.State = TaskState.Timeouted;
              break;
            }
            break;
        }
      }
      catch (ModbusException ex)
      {
        Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Resources.GateFileManager_ExecuteRenameFile___3, task.Command, oldName, newName));
        // Modbus error codes are translated by FileErrorToMsg, and the old name is returned.
        task.Task.ReturnMessage = FileErrorToMsg(ex.Code);
        task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(oldName));
        task.State = GateFileOpState.Quit;
        task.Task.State = TaskState.ErrorStop;
      }
      RenameFileCommandBusy = null;
    }

    /// <summary>
    /// Deletes a terminal file in two requests: first it writes zero date, time and attributes for
    /// the file, then it deletes it. The states are Idle → SetFileInfo → Delete → Quit, and Quit
    /// marks the task Stopped on the following call.
    /// </summary>
    private void ExecuteDeleteFile(GateFileTask task)
    {
      GateTerminal terminalByAddress = Owner.Owner.GetTerminalByAddress(task.Task.Address);
      switch (task.State)
      {
        case GateFileOpState.Idle:
          DeleteFileCommandBusy = task;
          // The entry stores only the terminal name. GateFileName stays null, so DoWork's cleanup
          // touches no local file.
          TaskParams.Add(task, new FileOpParams());
          TaskParams[task].TerminalFileName = EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, 0);
          task.State = GateFileOpState.SetFileInfo;
          break;
        case GateFileOpState.SetFileInfo:
          try
          {
            List<byte> byteList = new List<byte>();
            byteList.AddRange(EncodingHelper.GetDosByteArrayFromWinString(TaskParams[task].TerminalFileName + "\0", terminalByAddress.Encoding));
            // Six zero bytes follow the name. In ExecuteSendFile's SetFileInfo step these
            // positions carry date, time and attributes, two big-endian bytes each, for request
            // 67/7.
            byteList.AddRange(new byte[6]);
            Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteSendFile___7, task.Command, TaskParams[task].TerminalFileName));
            Protocol.ExecuteUserFunction((byte) task.Task.Address, 67, 7, byteList.ToArray());
            switch (Protocol.Message)
            {
              case ProtocolMsg.CommandExecuted:
                Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteSendFile___8, task.Command, TaskParams[task].TerminalFileName));
                task.State = GateFileOpState.Delete;
                break;
              case ProtocolMsg.CommandTimeout:
                task.Task.TimeOuts++;
                if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount)
                {
                  task.State = GateFileOpState.Quit;
                  task.Task.State = TaskState.Timeouted;
                  break;
                }
                break;
            }
          }
          catch (ModbusException ex)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Resources.GateFileManager_ExecuteSendFile___10, task.Command, TaskParams[task].TerminalFileName));
            task.Task.ReturnMessage = FileErrorToMsg(ex.Code);
            task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].TerminalFileName));
            task.Task.State = TaskState.ErrorStop;
            task.State = GateFileOpState.Quit;
            break;
          }
          catch (Exception)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Resources.GateFileManager_ExecuteSendFile___10, task.Command, TaskParams[task].TerminalFileName));
            task.Task.State = TaskState.ErrorStop;
            task.State = GateFileOpState.Quit;
            break;
          }
          break;
        case GateFileOpState.Delete:
          Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteDeleteFile___0, task.Command, TaskParams[task].TerminalFileName));
          try
          {
            // Request 67/4 with the zero-terminated terminal name.
            Protocol.ExecuteUserFunction((byte) task.Task.Address, 67, 4, EncodingHelper.GetDosByteArrayFromWinString(TaskParams[task].TerminalFileName + "\0", terminalByAddress.Encoding));
            switch (Protocol.Message)
            {
              case ProtocolMsg.CommandExecuted:
                task.Task.ReturnMessage = Messages.FileDeletedSuccessfully;
                // On success the request parameters are echoed as the result. The BaseTask stays
                // in Work until the Quit case runs.
                task.Task.TaskResult.AddRange(task.Task.TaskParams);
                task.State = GateFileOpState.Quit;
                Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteDeleteFile___1, task.Command, TaskParams[task].TerminalFileName));
                break;
              case ProtocolMsg.CommandTimeout:
                task.Task.TimeOuts++;
                if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount)
                {
                  task.Task.ReturnMessage = Messages.CannotDeleteFile;
                  task.Task.TaskResult.AddRange(task.Task.TaskParams);
                  task.State = GateFileOpState.Quit;
                  task.Task.State = TaskState.Timeouted;
                  break;
                }
                break;
            }
          }
          catch (ModbusException ex)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format("[{0}]: " + Common.Properties.Resources.GateFileManager_ExecuteCopy___6, task.Command, TaskParams[task].TerminalFileName));
            task.Task.ReturnMessage = FileErrorToMsg(ex.Code);
            task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].TerminalFileName));
            task.State = GateFileOpState.Quit;
            task.Task.State = TaskState.ErrorStop;
            break;
          }
          break;
        // The BaseTask is marked Stopped one call after the delete succeeded, and the slot is
        // released.
        case GateFileOpState.Quit:
          task.Task.State = TaskState.Stopped;
          DeleteFileCommandBusy = null;
          break;
        // States not used by this sequence are left unchanged.
        case GateFileOpState.GetFileInfo:
        case GateFileOpState.Rename:
          break;
      }
    }

    /// <summary>
    /// Copies a terminal file to a local file chosen by the terminal, in chunks of at most
    /// MaxSendByteCount bytes. The local file is downloaded again only when its size, date or
    /// attributes differ from the terminal's copy. Otherwise the task ends at once as up to date.
    /// The states are Idle → GetFileInfo → GetData (repeated) → Quit.
    /// </summary>
    private void ExecuteRecvFile(GateFileTask task)
    {
      GateTerminal terminalByAddress = Owner.Owner.GetTerminalByAddress(task.Task.Address);
      switch (task.State)
      {
        case GateFileOpState.Idle:
          RecvFileCommandBusy = task;
          TaskParams.Add(task, new FileOpParams());
          TaskParams[task].TerminalFileName = EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, 0);
          // The local path comes from the terminal object. Every later step uses that path as
          // GateFileName, and DoWork deletes it at the end unless its name is one of the reserved
          // ones.
          TaskParams[task].GateFileName = terminalByAddress.CreateLocalTerminalFile(TaskParams[task].TerminalFileName);
          // The metadata of the existing local file is read once here and compared against the
          // terminal's values in the next step.
          TaskParams[task].GateFIO = FileInfoObject.FromFile(TaskParams[task].GateFileName);
          task.State = GateFileOpState.GetFileInfo;
          Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteRecvFile___0, task.Command, TaskParams[task].TerminalFileName));
          break;
        case GateFileOpState.GetFileInfo:
          try
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteCopy___1, task.Command, TaskParams[task].TerminalFileName));
            // File-info request 67/1 with the zero-terminated terminal name. The same reply layout
            // is parsed in the RecvFileTcpIP, SendFile and SendFileTcpIP methods.
            byte[] _DAT = Protocol.ExecuteUserFunction((byte) task.Task.Address, 67, 1, EncodingHelper.GetDosByteArrayFromWinString(TaskParams[task].TerminalFileName + "\0", terminalByAddress.Encoding));
            switch (Protocol.Message)
            {
              case ProtocolMsg.CommandExecuted:
                // Bytes 4–7 of the reply are the size, big-endian. They are reversed for
                // BitConverter, so 00 00 07 D0 becomes 2000.
                int _size = BitConverter.ToInt32(new byte[4]
                {
                  _DAT[7],
                  _DAT[6],
                  _DAT[5],
                  _DAT[4]
                }, 0);
                // Bytes 8–9 are passed as the second argument and bytes 10–11 as the first
                // argument of DosDateTimeToDateTime. The call in ExecuteServerSetFileInfoUnix
                // shows that argument order is (date, time).
                ushort time1 = BitConverter.ToUInt16(new byte[2]
                {
                  _DAT[9],
                  _DAT[8]
                }, 0);
                ushort time2 = BitConverter.ToUInt16(new byte[2]
                {
                  _DAT[11],
                  _DAT[10]
                }, 0);
                ushort _attributes = BitConverter.ToUInt16(new byte[2]
                {
                  _DAT[13],
                  _DAT[12]
                }, 0);
                // When bit 16 of the attributes is set, the reply's date and time are ignored and
                // the current time is used. The date comparison below then almost always differs,
                // so such entries are always fetched.
                DateTime _date = DateTime.Now;
                if ((_attributes & 16) != 16)
                  _date = DosDateTime.DosDateTimeToDateTime(time2, time1);
                TaskParams[task].TerminalFIO = new FileInfoObject(_date, _size, _attributes);
                Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteGetFileInfo___0, task.Command, TaskParams[task].TerminalFileName));
                // Any difference in attributes, date or size starts a full download. When all
                // three match, the local file is kept and no data is read.
                if (!TaskParams[task].TerminalFIO.Attributes.Equals(TaskParams[task].GateFIO.Attributes) || !TaskParams[task].TerminalFIO.Date.Equals(TaskParams[task].GateFIO.Date) || !TaskParams[task].TerminalFIO.Size.Equals(TaskParams[task].GateFIO.Size))
                {
                  try
                  {
                    // Opening with FileMode.Create empties the local file. Later chunks are
                    // appended to it, so this must happen before the first GetData step.
                    using (new FileStream(TaskParams[task].GateFileName, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                      task.State = GateFileOpState.GetData;
                      Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.IEC103GateFileManager_ExecuteRecvConfigFromServ___1, task.Command, TaskParams[task].TerminalFileName));
                    }
                  }
                  catch (Exception)
                  {
                    task.Task.ReturnMessage = Messages.AnErrorWasDetectedWhileCreatingALocalFile;
                    task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
                    task.Task.State = TaskState.ErrorStop;
                    task.State = GateFileOpState.Quit;
                  }
                }
                else
                {
                  // Nothing is read. The task ends Stopped and returns the local file name.
                  task.Task.ReturnMessage = Messages.ServerVersionIsUpToDateWithoutLoading;
                  task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
                  task.Task.State = TaskState.Stopped;
                  task.State = GateFileOpState.Quit;
                }
                break;
              case ProtocolMsg.CommandTimeout:
                task.Task.TimeOuts += 1;
                if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount)
                {
                  task.State = GateFileOpState.Quit;
                  task.Task.State = TaskState.Timeouted;
                  break;
                }
                break;
            }
          }
          catch (ModbusException)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Resources.GateFileManager_ExecuteRecvFile___3, task.Command, TaskParams[task].TerminalFileName));
            task.Task.ReturnMessage = Messages.FileInfoReceivedWithErrors;
            // The error result echoes the request parameters without their first two bytes. The
            // array length is parameters minus 2, so parameters shorter than 2 bytes make this
            // line throw.
            byte[] resultBytes = new byte[task.Task.TaskParams.Length - 2];
            Array.Copy(task.Task.TaskParams, 2, resultBytes, 0, resultBytes.Length);
            task.Task.TaskResult.AddRange(resultBytes);
            task.State = GateFileOpState.Quit;
            task.Task.State = TaskState.ErrorStop;
          }
          break;
        case GateFileOpState.GetData:
          int fileNameLength = EncodingHelper.GetLengthDosByteArrayOfString(TaskParams[task].TerminalFileName, terminalByAddress.Encoding);
          // Layout: 4-byte big-endian offset, 1-byte maximum count, then the terminal name. The
          // final byte stays zero and terminates the name.
          byte[] request = new byte[5 + fileNameLength + 1];
          // CurLen is the number of bytes already written locally. CurLen 500 is sent as 00 00 01
          // F4.
          byte[] offsetBytes = BitConverter.GetBytes(TaskParams[task].CurLen);
          request[0] = offsetBytes[3];
          request[1] = offsetBytes[2];
          request[2] = offsetBytes[1];
          request[3] = offsetBytes[0];
          request[4] = (byte) MaxSendByteCount;
          Array.Copy(EncodingHelper.GetDosByteArrayFromWinString(TaskParams[task].TerminalFileName, terminalByAddress.Encoding), 0, request, 5, fileNameLength);
          try
          {
            // Request 67/5 reads one chunk. Reply byte 3 is the byte count, and the data starts at
            // byte 4.
            byte[] _DAT = Protocol.ExecuteUserFunction((byte) task.Task.Address, 67, 5, request);
            switch (Protocol.Message)
            {
              case ProtocolMsg.CommandExecuted:
                byte readCount = _DAT[3];
                try
                {
                  // Each chunk is appended and the file is closed again, so the file is never held
                  // open between DoWork calls.
                  using (FileStream fileStream = new FileStream(TaskParams[task].GateFileName, FileMode.Append, FileAccess.Write, FileShare.None))
                  {
                    fileStream.Write(_DAT, 4, readCount);
                    TaskParams[task].CurLen += readCount;
                  }
                }
                catch (Exception)
                {
                  task.Task.ReturnMessage = Messages.CritErrorWritingTerminalFile;
                  task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
                  task.Task.State = TaskState.ErrorStop;
                  task.State = GateFileOpState.Quit;
                }
                // The download ends when the terminal returns no data or the expected size has
                // been reached. A 2000-byte file read in 250-byte chunks ends after the eighth
                // chunk.
                if (readCount == 0 || TaskParams[task].CurLen >= TaskParams[task].TerminalFIO.Size)
                {
                  // The local copy gets the terminal's write time and attributes. A copy kept
                  // later (reserved names) then compares equal in GetFileInfo and is not fetched
                  // again.
                  File.SetLastWriteTime(TaskParams[task].GateFileName, TaskParams[task].TerminalFIO.Date);
                  File.SetAttributes(TaskParams[task].GateFileName, (FileAttributes) TaskParams[task].TerminalFIO.Attributes);
                  task.Task.State = TaskState.Stopped;
                  task.State = GateFileOpState.Quit;
                  break;
                }
                task.Task.MiddleTaskResult.Clear();
                // Progress is a percentage truncated to a ushort: 500 of 2000 bytes gives 25. It
                // is sent in MiddleTaskResult after the zero-terminated terminal name.
                double progress = 100.0 * TaskParams[task].CurLen / TaskParams[task].TerminalFIO.Size;
                task.Task.MiddleReturnMessage = Messages.CommandInProcess;
                task.Task.MiddleTaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].TerminalFileName));
                task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes((ushort) progress));
                break;
              case ProtocolMsg.CommandTimeout:
                task.Task.TimeOuts += 1;
                if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount)
                {
                  task.State = GateFileOpState.Quit;
                  task.Task.State = TaskState.Timeouted;
                  break;
                }
                break;
            }
          }
          catch (ModbusException ex)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Resources.GateFileManager_ExecuteRecvFile___4, task.Command, TaskParams[task].TerminalFileName));
            task.Task.ReturnMessage = FileErrorToMsg(ex.Code);
            task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].TerminalFileName));
            task.State = GateFileOpState.Quit;
            task.Task.State = TaskState.ErrorStop;
            break;
          }
          break;
        // The final state was set by the step that chose Quit. This case only logs and releases
        // the slot.
        case GateFileOpState.Quit:
          Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteRecvFile___5, task.Command, TaskParams[task].TerminalFileName));
          RecvFileCommandBusy = null;
          break;
      }
    }

    /// <summary>
    /// Sends the client the local file name, the terminal file's attributes, DOS date and DOS time
    /// in one intermediate message. It then moves the task to Quit, whose case marks it Stopped.
    /// </summary>
    private void SetParametersTask(GateFileTask task)
    {
      task.Task.MiddleReturnMessage = Messages.FileAttributesOk;
      task.Task.MiddleTaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
      task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(TaskParams[task].TerminalFIO.Attributes));
      task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(DosDateTime.DosDateFromDateTime(TaskParams[task].TerminalFIO.Date)));
      task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(DosDateTime.DosTimeFromDateTime(TaskParams[task].TerminalFIO.Date)));
      Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.IEC103GateFileManager_ExecuteRecvConfigFromServ___3, task.Command, TaskParams[task].GateFileName));
      task.State = GateFileOpState.Quit;
    }

    /// <summary>
    /// Fetches a terminal file into a local copy over Modbus, unless the local copy already
    /// matches. It then streams that copy to the client in MiddleTaskResult chunks and finally
    /// sends the attributes. The states are Idle → GetFileInfo → GetData… → StartSocketSend →
    /// SendNextSocketData… → EndSocketSend → Quit.
    /// </summary>
    private void ExecuteRecvFileTcpIP(GateFileTask task)
    {
      GateTerminal terminalByAddress = Owner.Owner.GetTerminalByAddress(task.Task.Address);
      switch (task.State)
      {
        case GateFileOpState.Idle:
          RecvFileTcpIPCommandBusy = task;
          TaskParams.Add(task, new FileOpParams());
          TaskParams[task].TerminalFileName = EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, 0);
          TaskParams[task].GateFileName = terminalByAddress.CreateLocalTerminalFile(TaskParams[task].TerminalFileName);
          // Both FileInfoObjects are first read from the local file. TerminalFIO is overwritten as
          // soon as the terminal answers the info request.
          TaskParams[task].TerminalFIO = FileInfoObject.FromFile(TaskParams[task].GateFileName);
          TaskParams[task].GateFIO = FileInfoObject.FromFile(TaskParams[task].GateFileName);
          task.State = GateFileOpState.GetFileInfo;
          Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteRecvFileTcpIP___0, task.Command, TaskParams[task].TerminalFileName, TaskParams[task].GateFileName));
          break;
        case GateFileOpState.GetFileInfo:
          try
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteRecvFileTcpIP___5, task.Command, TaskParams[task].TerminalFileName));
            byte[] fileNameBytes = EncodingHelper.GetDosByteArrayFromWinString(TaskParams[task].TerminalFileName + "\0", terminalByAddress.Encoding);
            byte[] _DAT = Protocol.ExecuteUserFunction((byte) task.Task.Address, 67, 1, fileNameBytes);
            switch (Protocol.Message)
            {
              case ProtocolMsg.CommandExecuted:
                int _size = BitConverter.ToInt32(new byte[4]
                {
                  _DAT[7],
                  _DAT[6],
                  _DAT[5],
                  _DAT[4]
                }, 0);
                ushort time1 = BitConverter.ToUInt16(new byte[2]
                {
                  _DAT[9],
                  _DAT[8]
                }, 0);
                ushort time2 = BitConverter.ToUInt16(new byte[2]
                {
                  _DAT[11],
                  _DAT[10]
                }, 0);
                ushort _attributes = BitConverter.ToUInt16(new byte[2]
                {
                  _DAT[13],
                  _DAT[12]
                }, 0);
                DateTime _date = DateTime.Now;
                if ((_attributes & 16) != 16)
                  _date = DosDateTime.DosDateTimeToDateTime(time2, time1);
                TaskParams[task].TerminalFIO = new FileInfoObject(_date, _size, _attributes);
                Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteGetFileInfo___0, task.Command, TaskParams[task].TerminalFileName));
                // The terminal's attributes, date and size are compared with the local copy's. Any
                // difference empties the local file and starts a download.
                if (!TaskParams[task].TerminalFIO.Attributes.Equals(TaskParams[task].GateFIO.Attributes) || !TaskParams[task].TerminalFIO.Date.Equals(TaskParams[task].GateFIO.Date) || !TaskParams[task].TerminalFIO.Size.Equals(TaskParams[task].GateFIO.Size))
                {
                  try
                  {
                    using (new FileStream(TaskParams[task].GateFileName, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                      task.State = GateFileOpState.GetData;
                      Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteRecvFileTcpIP___6, task.Command, TaskParams[task].TerminalFileName));
                    }
                  }
                  catch (Exception)
                  {
                    task.Task.ReturnMessage = Messages.AnErrorWasDetectedWhileCreatingALocalFile;
                    task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
                    task.Task.State = TaskState.ErrorStop;
                    task.State = GateFileOpState.Quit;
                  }
                }
                else
                {
                  // A matching local copy is streamed as it is, with no Modbus reads.
                  task.State = GateFileOpState.StartSocketSend;
                }
                break;
              case ProtocolMsg.CommandTimeout:
                task.Task.TimeOuts += 1;
                if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount)
                {
                  task.State = GateFileOpState.Quit;
                  task.Task.State = TaskState.Timeouted;
                  break;
                }
                break;
            }
          }
          catch (ModbusException)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Resources.GateFileManager_ExecuteRecvFile___3, task.Command, TaskParams[task].TerminalFileName));
            task.Task.ReturnMessage = Messages.FileInfoReceivedWithErrors;
            byte[] resultBytes = new byte[task.Task.TaskParams.Length - 2];
            Array.Copy(task.Task.TaskParams, 2, resultBytes, 0, resultBytes.Length);
            task.Task.TaskResult.AddRange(resultBytes);
            task.State = GateFileOpState.Quit;
            task.Task.State = TaskState.ErrorStop;
          }
          break;
        case GateFileOpState.GetData:
          try
          {
            CZGVersion terminalVersion = (CZGVersion) terminalByAddress.TerminalInfo.CVER_;
            bool extended = terminalVersion >= (CZGVersion) "4.3.0.5" && (bool) Protocol.PortObj.Owner.LineOptions.ExtendedFileFuncs;
            int fileNameLength = EncodingHelper.GetLengthDosByteArrayOfString(TaskParams[task].TerminalFileName, terminalByAddress.Encoding);
            // The extended request has one more header byte: offset (4), two fixed bytes 80 and 0
            // in place of the single count byte, then the name. In both forms the name is not
            // followed by a terminator here.
            byte[] request = new byte[(extended ? 7 : 6) + fileNameLength];
            byte[] offsetBytes = BitConverter.GetBytes(TaskParams[task].CurLen);
            request[0] = offsetBytes[3];
            request[1] = offsetBytes[2];
            request[2] = offsetBytes[1];
            request[3] = offsetBytes[0];
            if (extended)
            {
              request[4] = 80;
              request[5] = 0;
            }
            else
              request[4] = (byte) MaxSendByteCount;
            Array.Copy(EncodingHelper.GetDosByteArrayFromWinString(TaskParams[task].TerminalFileName, terminalByAddress.Encoding), 0, request, extended ? 6 : 5, fileNameLength);
            // The explicit cast requires the protocol to be a ModbusRTUProtocolDep3 at run time.
            // Subfunction 8 is used in extended mode and 5 otherwise.
            byte[] response = ((ModbusRTUProtocolDep3) Protocol).ReadModbusFileFunc((byte) task.Task.Address, 67, extended ? (byte) 8 : (byte) 5, request, extended);
            switch (Protocol.Message)
            {
              case ProtocolMsg.CommandExecuted:
                // In extended replies the count is big-endian at bytes 9–10 and the data starts at
                // byte 11. For example 01 40 means 320 bytes. In plain replies the count is byte 3
                // and the data starts at byte 4.
                int readCount = extended ? Convert.ToUInt16(response[9] << 8 | response[10]) : response[3];
                try
                {
                  using (FileStream fileStream = new FileStream(TaskParams[task].GateFileName, FileMode.Append, FileAccess.Write, FileShare.None))
                  {
                    fileStream.Write(response, extended ? 11 : 4, readCount);
                    TaskParams[task].CurLen += readCount;
                  }
                  if (readCount == 0 || TaskParams[task].CurLen >= TaskParams[task].TerminalFIO.Size)
                  {
                    File.SetLastWriteTime(TaskParams[task].GateFileName, TaskParams[task].TerminalFIO.Date);
                    // A completed download is followed by streaming to the client, not by Quit.
                    // Unlike ExecuteRecvFile, attributes are not copied to the local file.
                    task.State = GateFileOpState.StartSocketSend;
                  }
                  else
                  {
                    task.Task.MiddleTaskResult.Clear();
                    double progress = 100.0 * TaskParams[task].CurLen / TaskParams[task].TerminalFIO.Size;
                    task.Task.MiddleReturnMessage = Messages.CommandInProcess;
                    task.Task.MiddleTaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].TerminalFileName));
                    task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes((ushort) progress));
                  }
                }
                catch (Exception)
                {
                  task.Task.ReturnMessage = Messages.CritErrorWritingTerminalFile;
                  task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
                  task.Task.State = TaskState.ErrorStop;
                  task.State = GateFileOpState.Quit;
                }
                break;
              case ProtocolMsg.CommandTimeout:
                task.Task.TimeOuts += 1;
                if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount)
                {
                  task.State = GateFileOpState.Quit;
                  task.Task.State = TaskState.Timeouted;
                  break;
                }
                break;
            }
          }
          catch (ModbusException ex)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteRecvFileTcpIP___7, task.Command, TaskParams[task].TerminalFileName));
            task.Task.ReturnMessage = FileErrorToMsg(ex.Code);
            task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].TerminalFileName));
            task.State = GateFileOpState.Quit;
            task.Task.State = TaskState.ErrorStop;
          }
          break;
        // Measures the local file and resets the offset, so streaming always starts at byte 0.
        // CurLen is reused for this, after its use as the download offset.
        case GateFileOpState.StartSocketSend:
          try
          {
            using (FileStream fileStream = new FileStream(TaskParams[task].GateFileName, FileMode.Open, FileAccess.Read, FileShare.None))
            {
              TaskParams[task].CurLen = 0;
              TaskParams[task].Count = (int) fileStream.Length;
              task.State = GateFileOpState.SendNextSocketData;
              break;
            }
          }
          catch (Exception)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Resources.IEC103GateFileManager_ExecuteRecvConfigFromServ___2, task.Command, TaskParams[task].GateFileName));
            task.Task.ReturnMessage = Messages.AnErrorWasDetectedWhileCreatingALocalFile;
            task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
            task.Task.State = TaskState.ErrorStop;
            task.State = GateFileOpState.Quit;
            break;
          }
        // Sends one chunk of the local file per call. The message layout is total length (4
        // bytes), chunk offset (4), name length including terminator (4), the zero-terminated
        // name, then the data. The integers are in BitConverter's host byte order.
        case GateFileOpState.SendNextSocketData:
          try
          {
            using (FileStream fileStream = new FileStream(TaskParams[task].GateFileName, FileMode.Open, FileAccess.Read, FileShare.None))
            {
              // The file is reopened on every call and positioned at CurLen.
              fileStream.Position = TaskParams[task].CurLen;
              byte[] buffer = new byte[MaxReadByteCount];
              int length = fileStream.Read(buffer, 0, MaxReadByteCount);
              if (length > 0)
              {
                task.Task.MiddleReturnMessage = Messages.FileDataIsReadyToBeTransferred;
                task.Task.MiddleTaskResult.Clear();
                task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(TaskParams[task].Count));
                task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(TaskParams[task].CurLen));
                task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(EncodingHelper.GetLengthByteArrayOfString(TaskParams[task].GateFileName) + 1));
                task.Task.MiddleTaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
                task.Task.MiddleTaskResult.AddRange(buffer.Take(length));
                // CurLen is advanced after the message is built, so the offset field holds the
                // start of this chunk.
                TaskParams[task].CurLen += length;
                Owner.Owner.AppendToLog(NLog.LogLevel.Trace, string.Format(Resources.GateFileManager_ExecuteRecvFileTcpIP_Данные_файла_готовы_к_передаче___0___1_, task.Command, TaskParams[task].GateFileName));
              }
              else if (TaskParams[task].CurLen != TaskParams[task].Count)
              {
                task.Task.ReturnMessage = Messages.ErrorCreatingFileOnTerminal;
                task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
                task.Task.State = TaskState.ErrorStop;
                task.State = GateFileOpState.Quit;
                break;
              }
              else if (length == 0)
              {
                // An empty read at the expected end finishes streaming. The next call sends the
                // attributes.
                task.Task.MiddleReturnMessage = Messages.CommandSuccessfull;
                task.Task.MiddleTaskResult.Clear();
                task.State = GateFileOpState.EndSocketSend;
                break;
              }
              break;
            }
          }
          catch (Exception)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Resources.IEC103GateFileManager_ExecuteRecvConfigFromServ___2, task.Command, TaskParams[task].GateFileName));
            task.Task.ReturnMessage = Messages.AnErrorWasDetectedWhileCreatingALocalFile;
            task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
            task.Task.State = TaskState.ErrorStop;
            task.State = GateFileOpState.Quit;
            break;
          }
        case GateFileOpState.EndSocketSend:
          SetParametersTask(task);
          break;
        // Reached after EndSocketSend. It marks the task Stopped and returns the local name.
        // DoWork then deletes the local file unless it has a reserved name.
        case GateFileOpState.Quit:
          task.Task.State = TaskState.Stopped;
          task.Task.ReturnMessage = Messages.FileSentSuccessfully;
          string gateFileName = TaskParams[task].GateFileName;
          task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(gateFileName));
          RecvFileTcpIPCommandBusy = null;
          try
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteRecvFileTcpIP___10, task.Command, TaskParams[task].TerminalFileName, gateFileName));
            break;
          }
          catch (Exception ex)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Error, ex.Message);
            break;
          }
      }
    }

    /// <summary>
    /// Same flow as ExecuteRecvFileTcpIP, but the local copy is downloaded with an asynchronous FTP
    /// transfer instead of chunked Modbus reads. The task waits in WaitForAsyncOperationcomplete
    /// until FtpGateFileManagerOnFileOperationCompleteHandler moves it to StartSocketSend or to
    /// Quit.
    /// </summary>
    private void ExecuteRecvFileTcpIPOnFtp(GateFileTask task)
    {
      GateTerminal terminalByAddress = Owner.Owner.GetTerminalByAddress(task.Task.Address);
      switch (task.State)
      {
        case GateFileOpState.Idle:
          RecvFileTcpIPCommandBusy = task;
          TaskParams.Add(task, new FileOpParams());
          TaskParams[task].TerminalFileName = EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, 0);
          TaskParams[task].GateFileName = terminalByAddress.CreateLocalTerminalFile(TaskParams[task].TerminalFileName);
          TaskParams[task].TerminalFIO = FileInfoObject.FromFile(TaskParams[task].GateFileName);
          TaskParams[task].GateFIO = FileInfoObject.FromFile(TaskParams[task].GateFileName);
          task.State = GateFileOpState.GetFileInfo;
          Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteRecvFileTcpIP___0, task.Command, TaskParams[task].TerminalFileName, TaskParams[task].GateFileName));
          break;
        case GateFileOpState.GetFileInfo:
          try
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteRecvFileTcpIP___5, task.Command, TaskParams[task].TerminalFileName));
            // File info is asked over FTP first. A null answer falls back to the Modbus info
            // request.
            TaskParams[task].TerminalFIO = Owner.FtpFileManager.GetFileInfo(TaskParams[task].TerminalFileName);
            if (TaskParams[task].TerminalFIO == null)
            {
              try
              {
                byte[] _DAT = Protocol.ExecuteUserFunction((byte) task.Task.Address, 67, 1, EncodingHelper.GetDosByteArrayFromWinString(TaskParams[task].TerminalFileName + "\0", terminalByAddress.Encoding));
                switch (Protocol.Message)
                {
                  case ProtocolMsg.CommandExecuted:
                    int _size = BitConverter.ToInt32(new byte[4]
                    {
                      _DAT[7],
                      _DAT[6],
                      _DAT[5],
                      _DAT[4]
                    }, 0);
                    ushort time1 = BitConverter.ToUInt16(new byte[2]
                    {
                      _DAT[9],
                      _DAT[8]
                    }, 0);
                    ushort time2 = BitConverter.ToUInt16(new byte[2]
                    {
                      _DAT[11],
                      _DAT[10]
                    }, 0);
                    ushort _attributes = BitConverter.ToUInt16(new byte[2]
                    {
                      _DAT[13],
                      _DAT[12]
                    }, 0);
                    DateTime _date = DateTime.Now;
                    if ((_attributes & 16) != 16)
                      _date = DosDateTime.DosDateTimeToDateTime(time2, time1);
                    TaskParams[task].TerminalFIO = new FileInfoObject(_date, _size, _attributes);
                    Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteGetFileInfo___0, task.Command, TaskParams[task].TerminalFileName));
                    break;
                  case ProtocolMsg.CommandTimeout:
                    task.Task.TimeOuts += 1;
                    if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount)
                    {
                      task.State = GateFileOpState.Quit;
                      task.Task.State = TaskState.Timeouted;
                      break;
                    }
                    break;
                }
              }
              catch (ModbusException)
              {
                Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Resources.GateFileManager_ExecuteRecvFile___3, task.Command, TaskParams[task].TerminalFileName));
                task.Task.ReturnMessage = Messages.FileInfoReceivedWithErrors;
                byte[] resultBytes = new byte[task.Task.TaskParams.Length - 2];
                Array.Copy(task.Task.TaskParams, 2, resultBytes, 0, resultBytes.Length);
                task.Task.TaskResult.AddRange(resultBytes);
                task.State = GateFileOpState.Quit;
                task.Task.State = TaskState.ErrorStop;
                break;
              }
            }
            else
              Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteGetFileInfo___0, task.Command, TaskParams[task].TerminalFileName));
            if (TaskParams[task].TerminalFIO != null)
            {
              // Only date and size are compared. Attributes are not compared in this variant.
              if (!TaskParams[task].TerminalFIO.Date.Equals(TaskParams[task].GateFIO.Date) || !TaskParams[task].TerminalFIO.Size.Equals(TaskParams[task].GateFIO.Size))
              {
                try
                {
                  // The first two characters of the terminal name are dropped for the FTP path.
                  // For example "C:\CFG\A.BIN" becomes "\CFG\A.BIN".
                  Owner.FtpFileManager.DownloadAsync(TaskParams[task].TerminalFileName.Remove(0, 2), TaskParams[task].GateFileName, TaskParams[task].TerminalFIO);
                  // From here the state changes only when the FTP completion event arrives. DoWork
                  // calls in between only report progress.
                  task.State = GateFileOpState.WaitForAsyncOperationcomplete;
                  Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteRecvFileTcpIP___6, task.Command, TaskParams[task].TerminalFileName));
                  break;
                }
                catch (Exception)
                {
                  task.Task.ReturnMessage = Messages.AnErrorWasDetectedWhileCreatingALocalFile;
                  task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
                  task.Task.State = TaskState.ErrorStop;
                  task.State = GateFileOpState.Quit;
                  break;
                }
              }
              else
              {
                task.State = GateFileOpState.StartSocketSend;
                break;
              }
            }
            else
            {
              // With no file info from either source, the step counts a timeout and sets the
              // protocol's Message to match. The info step is repeated until the retry limit.
              Protocol.Message = ProtocolMsg.CommandTimeout;
              task.Task.TimeOuts += 1;
              if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount)
              {
                task.State = GateFileOpState.Quit;
                task.Task.State = TaskState.Timeouted;
                break;
              }
              break;
            }
          }
          catch (Exception)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Resources.GateFileManager_ExecuteRecvFile___3, task.Command, TaskParams[task].TerminalFileName));
            task.Task.ReturnMessage = Messages.FileInfoReceivedWithErrors;
            byte[] resultBytes = new byte[task.Task.TaskParams.Length - 2];
            Array.Copy(task.Task.TaskParams, 2, resultBytes, 0, resultBytes.Length);
            task.Task.TaskResult.AddRange(resultBytes);
            task.State = GateFileOpState.Quit;
            task.Task.State = TaskState.ErrorStop;
            break;
          }
        // Reports the progress that the FTP progress handler stored, capped at 100 and truncated
        // to a ushort, after the terminal name.
        case GateFileOpState.WaitForAsyncOperationcomplete:
          task.Task.MiddleTaskResult.Clear();
          double progress = Math.Min(TaskParams[task].Progress, 100.0);
          task.Task.MiddleTaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].TerminalFileName));
          task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes((ushort) progress));
          task.Task.MiddleReturnMessage = Messages.CommandInProcess;
          break;
        case GateFileOpState.StartSocketSend:
          try
          {
            using (FileStream fileStream = new FileStream(TaskParams[task].GateFileName, FileMode.Open, FileAccess.Read, FileShare.None))
            {
              TaskParams[task].CurLen = 0;
              TaskParams[task].Count = (int) fileStream.Length;
              task.State = GateFileOpState.SendNextSocketData;
              break;
            }
          }
          catch (Exception)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Resources.IEC103GateFileManager_ExecuteRecvConfigFromServ___2, task.Command, TaskParams[task].GateFileName));
            task.Task.ReturnMessage = Messages.AnErrorWasDetectedWhileCreatingALocalFile;
            task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
            task.Task.State = TaskState.ErrorStop;
            task.State = GateFileOpState.Quit;
            break;
          }
        case GateFileOpState.SendNextSocketData:
          try
          {
            using (FileStream fileStream = new FileStream(TaskParams[task].GateFileName, FileMode.Open, FileAccess.Read, FileShare.None))
            {
              fileStream.Position = TaskParams[task].CurLen;
              byte[] buffer = new byte[MaxReadByteCount];
              int length = fileStream.Read(buffer, 0, MaxReadByteCount);
              if (length > 0)
              {
                task.Task.MiddleReturnMessage = Messages.FileDataIsReadyToBeTransferred;
                task.Task.MiddleTaskResult.Clear();
                task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(TaskParams[task].Count));
                task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(TaskParams[task].CurLen));
                task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(EncodingHelper.GetLengthByteArrayOfString(TaskParams[task].GateFileName) + 1));
                task.Task.MiddleTaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
                task.Task.MiddleTaskResult.AddRange(buffer.Take(length));
                TaskParams[task].CurLen += length;
              }
              else if (TaskParams[task].CurLen != TaskParams[task].Count)
              {
                task.Task.ReturnMessage = Messages.ErrorCreatingFileOnTerminal;
                task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
                task.Task.State = TaskState.ErrorStop;
                task.State = GateFileOpState.Quit;
                break;
              }
              else if (length == 0)
              {
                task.Task.MiddleReturnMessage = Messages.CommandSuccessfull;
                task.Task.MiddleTaskResult.Clear();
                task.State = GateFileOpState.EndSocketSend;
                break;
              }
              break;
            }
          }
          catch (Exception)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Resources.IEC103GateFileManager_ExecuteRecvConfigFromServ___2, task.Command, TaskParams[task].GateFileName));
            task.Task.ReturnMessage = Messages.AnErrorWasDetectedWhileCreatingALocalFile;
            task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
            task.Task.State = TaskState.ErrorStop;
            task.State = GateFileOpState.Quit;
            break;
          }
        case GateFileOpState.EndSocketSend:
          SetParametersTask(task);
          break;
        // Besides reporting success, this variant deletes the local file itself unless it has a
        // reserved name. It first clears ReadOnly so that File.Delete accepts the file, and logs
        // any exception instead of failing the task.
        case GateFileOpState.Quit:
          task.Task.State = TaskState.Stopped;
          task.Task.ReturnMessage = Messages.FileSentSuccessfully;
          string gateFileName = TaskParams[task].GateFileName;
          task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(gateFileName));
          RecvFileTcpIPCommandBusy = null;
          try
          {
            string fileName = Path.GetFileName(gateFileName);
            new FileInfo(gateFileName).Attributes &= ~FileAttributes.ReadOnly;
            if (File.Exists(gateFileName) && !string.Equals(fileName, Features.LzgFileName) && !string.Equals(fileName, Features.SpecLzgFileName) && !gateFileName.Contains(Features.Rsx_Xml))
              File.Delete(gateFileName);
            Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteRecvFileTcpIP___10, task.Command, TaskParams[task].TerminalFileName, gateFileName));
            break;
          }
          catch (Exception ex)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Error, ex.Message);
            break;
          }
      }
    }

    /// <summary>
    /// Sends a file, or with isFolder a zip archive of a folder, from the gate's own folders to the
    /// client. The path must resolve under BasePath or DalbeZaFolder, its first folder must be
    /// listed in GatePathsList, and that folder must not be "Data". The source is first copied or
    /// archived into a new temporary folder, which is streamed like the terminal transfers and
    /// deleted in Quit.
    /// </summary>
    private void ExecuteRecvFileTcpIPFromServer(GateFileTask task, bool isFolder = false)
    {
      switch (task.State)
      {
        case GateFileOpState.Idle:
          RecvFileTcpIPFromServerCommandBusy = task;
          TaskParams.Add(task, new FileOpParams());
          // The first two bytes (host byte order) select the base folder, and the path follows
          // from byte 2.
          ushort dirType = BitConverter.ToUInt16(task.Task.TaskParams, 0);
          // Any missing link in the owner chain gives null, and the folder checks below then
          // reject the request.
          GatePathes clientPathesInfo = Owner?.Owner?.Owner?.GatePathSettings;
          // Type 10 means the request carries a full path. Any other value is resolved to a folder
          // through GatePathSettings and the given path is combined with it.
          if (dirType != 10)
          {
            string folderByDirType = clientPathesInfo?.GetFolderByDirType((DIR) dirType);
            TaskParams[task].GateFileName = Path.Combine(folderByDirType ?? string.Empty, EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, 2));
          }
          else
            TaskParams[task].GateFileName = EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, 2);
          // A file request needs an existing file, and a folder request needs an existing
          // directory. Otherwise the task ends with the path returned.
          if (!(isFolder || File.Exists(TaskParams[task].GateFileName)) || isFolder && !Directory.Exists(TaskParams[task].GateFileName))
          {
            task.Task.ReturnMessage = Messages.AnErrorWasDetectedWhileCreatingALocalFile;
            task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
            task.Task.State = TaskState.ErrorStop;
            task.State = GateFileOpState.Quit;
            break;
          }
          FileAttributes fileAttributes = File.GetAttributes(TaskParams[task].GateFileName);
          // For a directory the full path itself is used, and for a file its containing directory.
          var directoryName = ((fileAttributes & FileAttributes.Directory).Equals(FileAttributes.Directory)
              ? Path.GetFullPath(TaskParams[task].GateFileName)
              : Path.GetDirectoryName(Path.GetFullPath(TaskParams[task].GateFileName)));
          string[] splitValue = null;
          if (directoryName != null && clientPathesInfo != null)
          {
            // The directory is matched by prefix. With BasePath "D:\Gate", "D:\Gate\Logs\2" gives
            // segments ["Logs","2"]. The base folder itself gives a single segment equal to
            // BasePath.
            if (directoryName.Length >= clientPathesInfo.BasePath.Length && directoryName.Substring(0, clientPathesInfo.BasePath.Length).Equals(clientPathesInfo.BasePath))
            {
              splitValue = directoryName.Length > clientPathesInfo.BasePath.Length
                      ? directoryName.Substring(clientPathesInfo.BasePath.Length).Split(new[]
                                                                                         {
                                                                                           Path.DirectorySeparatorChar
                                                                                         }, StringSplitOptions.RemoveEmptyEntries)
                      : new string[]
                      {
                        clientPathesInfo.BasePath
                      };
            }
            else if (directoryName.Length >= clientPathesInfo.DalbeZaFolder.Length && directoryName.Substring(0, clientPathesInfo.DalbeZaFolder.Length).Equals(clientPathesInfo.DalbeZaFolder))
            {
              splitValue = directoryName.Length > clientPathesInfo.DalbeZaFolder.Length
                      ? directoryName.Substring(clientPathesInfo.DalbeZaFolder.Length).Split(new[]
                                                                                               {
                                                                                                 Path.DirectorySeparatorChar
                                                                                               }, StringSplitOptions.RemoveEmptyEntries)
                      : new string[]
                      {
                        clientPathesInfo.DalbeZaFolder
                      };
            }
          }
          // Only the first segment is checked against the allowed list, and the "Data" folder is
          // always refused.
          if (splitValue == null || ((clientPathesInfo != null) && !(clientPathesInfo.GatePathsList.Any(path => path.Equals(splitValue[0])))) || "Data".Equals(splitValue[0]))
          {
            task.Task.ReturnMessage = Messages.ServerPathNotExists;
            task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
            // Clearing GateFileName stops DoWork's cleanup from deleting the user's own file after
            // this rejection.
            TaskParams[task].GateFileName = null;
            task.Task.State = TaskState.ErrorStop;
            task.State = GateFileOpState.Quit;
            break;
          }
          var tmpPathString = string.Empty;
          // A new GUID-named folder under the DALBEZA_TMP directory keeps concurrent or repeated
          // transfers apart, and the whole folder is deleted in Quit.
          tmpPathString = Path.Combine(clientPathesInfo?.GetFolderByDirType(DIR.DALBEZA_TMP) ?? string.Empty, Guid.NewGuid().ToString());
          if (!Directory.Exists(tmpPathString))
            Directory.CreateDirectory(tmpPathString);
          var tmpFileFullName = string.Empty;
          if (isFolder)
          {
            // Folders are sent as a single archive.zip built from a temporary copy.
            tmpFileFullName = Path.Combine(tmpPathString, "archive.zip");
            List<string> filesDirectoriesForArchive = new List<string>{TaskParams[task].GateFileName};
            Common.Common.ArchiveDirectoryWithTempCopy(filesDirectoriesForArchive, tmpFileFullName, true, false, null);
          }
          else
          {
            tmpFileFullName = Path.Combine(tmpPathString, Path.GetFileName(TaskParams[task].GateFileName));
            File.Copy(TaskParams[task].GateFileName, tmpFileFullName, true);
          }
          // From here on GateFileName is the temporary copy, so the source path is never opened
          // again by this task.
          TaskParams[task].GateFileName = tmpFileFullName;
          // The copy's metadata is read here. EndSocketSend sends these values, not the
          // terminal's.
          TaskParams[task].GateFIO = FileInfoObject.FromFile(TaskParams[task].GateFileName);
          TaskParams[task].CurLen = 0;
          task.State = GateFileOpState.StartSocketSend;
          Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteRecvFileTcpIPFromServer___11, task.Command, TaskParams[task].GateFileName));
          break;
        case GateFileOpState.StartSocketSend:
          try
          {
            using (FileStream fileStream = new FileStream(TaskParams[task].GateFileName, FileMode.Open, FileAccess.Read, FileShare.None))
            {
              TaskParams[task].CurLen = 0;
              TaskParams[task].Count = (int) fileStream.Length;
              task.State = GateFileOpState.SendNextSocketData;
              break;
            }
          }
          catch (Exception)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Resources.IEC103GateFileManager_ExecuteRecvConfigFromServ___2, task.Command, TaskParams[task].GateFileName));
            task.Task.ReturnMessage = Messages.AnErrorWasDetectedWhileCreatingALocalFile;
            task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
            task.Task.State = TaskState.ErrorStop;
            task.State = GateFileOpState.Quit;
            break;
          }
        case GateFileOpState.SendNextSocketData:
          try
          {
            using (FileStream fileStream = new FileStream(TaskParams[task].GateFileName, FileMode.Open, FileAccess.Read, FileShare.None))
            {
              fileStream.Position = TaskParams[task].CurLen;
              byte[] buffer = new byte[MaxReadByteCount];
              int length;
              if ((length = fileStream.Read(buffer, 0, MaxReadByteCount)) > 0)
              {
                task.Task.MiddleReturnMessage = Messages.FileDataIsReadyToBeTransferred;
                task.Task.MiddleTaskResult.Clear();
                task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(TaskParams[task].Count));
                task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(TaskParams[task].CurLen));
                task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(EncodingHelper.GetLengthByteArrayOfString(TaskParams[task].GateFileName) + 1));
                task.Task.MiddleTaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
                task.Task.MiddleTaskResult.AddRange(buffer.Take(length));
                TaskParams[task].CurLen += length;
              }
              else if (TaskParams[task].CurLen != TaskParams[task].Count)
              {
                task.Task.ReturnMessage = Messages.ErrorCreatingFileOnTerminal;
                task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
                task.Task.State = TaskState.ErrorStop;
                task.State = GateFileOpState.Quit;
                break;
              }
              else if (length == 0)
              {
                task.Task.MiddleTaskResult.Clear();
                task.Task.MiddleReturnMessage = Messages.CommandSuccessfull;
                task.State = GateFileOpState.EndSocketSend;
                break;
              }
              break;
            }
          }
          catch (Exception)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Resources.IEC103GateFileManager_ExecuteRecvConfigFromServ___2, task.Command, TaskParams[task].GateFileName));
            task.Task.ReturnMessage = Messages.AnErrorWasDetectedWhileCreatingALocalFile;
            task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
            task.Task.State = TaskState.ErrorStop;
            task.State = GateFileOpState.Quit;
            break;
          }
        // Sends name, attributes, DOS date and DOS time of the temporary copy, then moves to Quit.
        case GateFileOpState.EndSocketSend:
          task.Task.MiddleReturnMessage = Messages.FileAttributesOk;
          task.Task.MiddleTaskResult.Clear();
          task.Task.MiddleTaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
          task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(TaskParams[task].GateFIO.Attributes));
          task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(DosDateTime.DosDateFromDateTime(TaskParams[task].GateFIO.Date)));
          task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(DosDateTime.DosTimeFromDateTime(TaskParams[task].GateFIO.Date)));
          Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.IEC103GateFileManager_ExecuteRecvConfigFromServ___3, task.Command, TaskParams[task].GateFileName));
          task.State = GateFileOpState.Quit;
          break;
        case GateFileOpState.Quit:
          task.Task.State = TaskState.Stopped;
          task.Task.ReturnMessage = Messages.ServerFileSentSuccessfully;
          string gateFileName = TaskParams[task].GateFileName;
          task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(gateFileName));
          Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteRecvFileTcpIPFromServer___12, task.Command, gateFileName));
          string tmpDirectoryName = Path.GetDirectoryName(gateFileName);
          // The entry is removed before the temporary folder is deleted, so DoWork finds no
          // TaskParams entry and does not try to delete the file again.
          TaskParams.Remove(task);
          if (tmpDirectoryName != null && Directory.Exists(tmpDirectoryName))
            Directory.Delete(tmpDirectoryName, true);
          RecvFileTcpIPFromServerCommandBusy = null;
          break;
      }
    }

    /// <summary>
    /// Stores one chunk pushed by the client into TmpFolder, under the file name part of the
    /// client's name. It finishes in one call. Offset 0 starts a new file and other offsets append.
    /// ExecuteServerSetFileInfo and ExecuteSendFileTcpIP later use the same TmpFolder path.
    /// </summary>
    private void ExecuteClientSendFilePart(GateFileTask task)
    {
      var hasError = false;
      // Layout: 4-byte offset (host order), zero-terminated file name, zero-terminated target
      // name, then the data to the end of the parameters.
      string fileName = EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, 4);
      string tmpFolder = Owner.Owner.Owner.GatePathSettings.TmpFolder;
      // Only the file name part is kept, so "sub\dir\a.bin" is stored as TmpFolder\a.bin.
      string path = tmpFolder + Path.DirectorySeparatorChar + Path.GetFileName(fileName);
      // 1073741824 bytes is 1 GiB. With less free space on the gate's drive, the chunk is refused
      // before anything is written.
      if (Owner.Owner.Owner.DriveInfo.TotalFreeSpace < 1073741824L)
      {
        Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Common.Properties.Resources.FileCopyError, path) + " " + string.Format(Common.Properties.Resources.NotEnoughSpaceSizeLess1Gb, Owner.Owner.Owner.DriveInfo.Name));
        task.Task.ReturnMessage = Messages.NoFreeDiskSpaceSpecial;
        task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(Path.GetFileName(fileName)));
        hasError = true;
      }

      if (hasError)
      {
        task.Task.State = TaskState.ErrorStop;
        task.State = GateFileOpState.Quit;
      }
      else
      {
        ClientSendFilePartCommandBusy = task;
        int offset = BitConverter.ToInt32(task.Task.TaskParams, 0);
        int fileNameLength = EncodingHelper.GetLengthByteArrayOfString(fileName);
        string targetName = EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, 4 + fileNameLength + 1);
        int targetNameLength = EncodingHelper.GetLengthByteArrayOfString(targetName);
        // Data offset: 4 + name bytes + 1 + target bytes + 1. With "a.bin" and "b.bin" it is 4 + 5
        // + 1 + 5 + 1 = 16.
        int dataOffset = 4 + fileNameLength + 1 + targetNameLength + 1;
        byte[] data = new byte[task.Task.TaskParams.Length - dataOffset];
        Array.Copy(task.Task.TaskParams, dataOffset, data, 0, data.Length);
        // Resetting attributes to 0 clears ReadOnly, which would otherwise stop the file from
        // being opened for writing.
        if (File.Exists(path))
          File.SetAttributes(path, 0);
        try
        {
          using (FileStream fileStream = offset == 0 ? new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None) : new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.None))
          {
            fileStream.Position = offset;
            fileStream.Write(data, 0, data.Length);
            task.Task.ReturnMessage = Messages.DataIsReceivedWithoutErrors;
            // The result starts with the next offset the client should send: offset 4096 with 1024
            // data bytes gives 5120. The two names follow.
            task.Task.TaskResult.AddRange(BitConverter.GetBytes(offset + data.Length));
            task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(fileName));
            task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(targetName));
            task.Task.State = TaskState.Stopped;
            task.State = GateFileOpState.Quit;
          }
        }
        catch (Exception)
        {
          Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Resources.IEC103GateFileManager_ExecuteRecvConfigFromServ___2, task.Command, path));
          task.Task.ReturnMessage = Messages.AnErrorWasDetectedWhileCreatingALocalFile;
          task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(path));
          task.Task.State = TaskState.ErrorStop;
          task.State = GateFileOpState.Quit;
        }
        ClientSendFilePartCommandBusy = null;
      }
    }

    /// <summary>
    /// Uploads a local file to the terminal in Modbus chunks, working on a copy in TmpFolder. If
    /// the terminal's copy already has the same size, date and attributes, the upload is cancelled.
    /// Otherwise the terminal file is deleted and rewritten, then its date, time and attributes are
    /// set. The states are Idle → GetFileInfo → Delete → SetData… → SetFileInfo → Quit.
    /// </summary>
    private void ExecuteSendFile(GateFileTask task)
    {
      GateTerminal terminalByAddress = Owner.Owner.GetTerminalByAddress(task.Task.Address);
      switch (task.State)
      {
        case GateFileOpState.Idle:
          SendFileCommandBusy = task;
          TaskParams.Add(task, new FileOpParams());
          TaskParams[task].GateFileName = EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, 0);
          TaskParams[task].TerminalFileName = EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, EncodingHelper.GetLengthByteArrayOfString(TaskParams[task].GateFileName) + 1);
          Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteSendFile___0, task.Command, TaskParams[task].GateFileName, TaskParams[task].TerminalFileName));
          string tmpFolder = Owner.Owner.Owner.GatePathSettings.TmpFolder;
          // The working copy takes only the file name part of the source path.
          string tmpFileName = tmpFolder + Path.DirectorySeparatorChar + Path.GetFileName(TaskParams[task].GateFileName);
          try
          {
            // File.Copy without overwrite fails when the temporary file already exists, and the
            // task then ends with CannotReadLocalFile.
            File.Copy(TaskParams[task].GateFileName, tmpFileName);
            // GateFileName now points at the temporary copy, so DoWork's cleanup deletes the copy
            // and not the source.
            TaskParams[task].GateFileName = tmpFileName;
            TaskParams[task].GateFIO = FileInfoObject.FromFile(tmpFileName);
            TaskParams[task].CurLen = 0;
            // TerminalFIO starts as an empty placeholder. If the info request fails with code 2,
            // its Size stays 0 and serves as the count of bytes sent.
            TaskParams[task].TerminalFIO = new FileInfoObject(new DateTime(0L), 0, 0);
            task.State = GateFileOpState.GetFileInfo;
            break;
          }
          catch (Exception)
          {
            task.Task.ReturnMessage = Messages.CannotReadLocalFile;
            task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
            task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(tmpFileName));
            task.Task.State = TaskState.ErrorStop;
            task.State = GateFileOpState.Quit;
            break;
          }
        case GateFileOpState.GetFileInfo:
          try
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteRecvFileTcpIP___5, task.Command, TaskParams[task].TerminalFileName));
            byte[] fileNameBytes = EncodingHelper.GetDosByteArrayFromWinString(TaskParams[task].TerminalFileName + "\0", terminalByAddress.Encoding);
            byte[] _DAT = Protocol.ExecuteUserFunction((byte) task.Task.Address, 67, 1, fileNameBytes);
            switch (Protocol.Message)
            {
              case ProtocolMsg.CommandExecuted:
                int _size = BitConverter.ToInt32(new byte[4]
                {
                  _DAT[7],
                  _DAT[6],
                  _DAT[5],
                  _DAT[4]
                }, 0);
                ushort time1 = BitConverter.ToUInt16(new byte[2]
                {
                  _DAT[9],
                  _DAT[8]
                }, 0);
                ushort time2 = BitConverter.ToUInt16(new byte[2]
                {
                  _DAT[11],
                  _DAT[10]
                }, 0);
                ushort _attributes = BitConverter.ToUInt16(new byte[2]
                {
                  _DAT[13],
                  _DAT[12]
                }, 0);
                DateTime _date = DateTime.Now;
                if ((_attributes & 16) != 16)
                  _date = DosDateTime.DosDateTimeToDateTime(time2, time1);
                TaskParams[task].TerminalFIO = new FileInfoObject(_date, _size, _attributes);
                Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteSendFile___1, task.Command, TaskParams[task].TerminalFileName));
                // Any difference in attributes, date or size leads to deleting the terminal file
                // before writing.
                if (!TaskParams[task].TerminalFIO.Attributes.Equals(TaskParams[task].GateFIO.Attributes) || !TaskParams[task].TerminalFIO.Date.Equals(TaskParams[task].GateFIO.Date) || !TaskParams[task].TerminalFIO.Size.Equals(TaskParams[task].GateFIO.Size))
                {
                  task.State = GateFileOpState.Delete;
                  break;
                }
                task.Task.ReturnMessage = Messages.FileOnTerminalAlreadyHasSameDateSizeAndAttributesLoadingCanceled;
                task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].TerminalFileName));
                task.Task.State = TaskState.Stopped;
                task.State = GateFileOpState.Quit;
                break;
              case ProtocolMsg.CommandTimeout:
                task.Task.TimeOuts += 1;
                if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount)
                {
                  task.State = GateFileOpState.Quit;
                  task.Task.State = TaskState.Timeouted;
                  break;
                }
                break;
            }
          }
          catch (ModbusException ex)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Resources.GateFileManager_ExecuteRecvFile___3, task.Command, TaskParams[task].TerminalFileName));
            // Code 2 from the info query skips the delete and starts writing at once. Other codes
            // end the task with an error.
            if (ex.Code == 2)
            {
              task.State = GateFileOpState.SetData;
              break;
            }
            task.Task.ReturnMessage = Messages.FileInfoReceivedWithErrors;
            byte[] resultBytes = new byte[task.Task.TaskParams.Length - 2];
            Array.Copy(task.Task.TaskParams, 2, resultBytes, 0, resultBytes.Length);
            task.Task.TaskResult.AddRange(resultBytes);
            task.State = GateFileOpState.Quit;
            task.Task.State = TaskState.ErrorStop;
            break;
          }
          break;
        case GateFileOpState.Delete:
          try
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteSendFile___2, task.Command, TaskParams[task].TerminalFileName));
            byte[] fileNameBytes = EncodingHelper.GetDosByteArrayFromWinString(TaskParams[task].TerminalFileName + "\0", terminalByAddress.Encoding);
            Protocol.ExecuteUserFunction((byte) task.Task.Address, 67, 4, fileNameBytes);
            switch (Protocol.Message)
            {
              case ProtocolMsg.CommandExecuted:
                Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteSendFile___3, task.Command, TaskParams[task].TerminalFileName));
                task.State = GateFileOpState.SetData;
                // The terminal copy is now empty, so Size is reset and from here counts the bytes
                // written.
                TaskParams[task].TerminalFIO.Size = 0;
                break;
              case ProtocolMsg.CommandTimeout:
                task.Task.TimeOuts += 1;
                if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount)
                {
                  task.State = GateFileOpState.Quit;
                  task.Task.State = TaskState.Timeouted;
                  break;
                }
                break;
            }
          }
          catch (ModbusException ex)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format("[{0}]: " + Common.Properties.Resources.GateFileManager_ExecuteCopy___6, task.Command, TaskParams[task].TerminalFileName));
            task.Task.ReturnMessage = FileErrorToMsg(ex.Code);
            task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].TerminalFileName));
            task.State = GateFileOpState.Quit;
            task.Task.State = TaskState.ErrorStop;
            break;
          }
          break;
        case GateFileOpState.SetData:
          try
          {
            using (FileStream fileStream = new FileStream(TaskParams[task].GateFileName, FileMode.Open, FileAccess.Read))
            {
              try
              {
                fileStream.Position = TaskParams[task].CurLen;
                byte[] buffer = new byte[MaxSendByteCount];
                // The data per request is MaxSendByteCount minus the name, its terminator and 6
                // more bytes. With 250 and an 8-byte name that is 250 − 8 − 1 − 6 = 235 bytes.
                int length = fileStream.Read(buffer, 0, MaxSendByteCount - EncodingHelper.GetLengthDosByteArrayOfString(TaskParams[task].TerminalFileName, terminalByAddress.Encoding) - 1 - 6);
                TaskParams[task].CurLen += length;
                List<byte> byteList = new List<byte>();
                byteList.AddRange(EncodingHelper.GetDosByteArrayFromWinString(TaskParams[task].TerminalFileName + "\0", terminalByAddress.Encoding));
                // Layout for request 67/6: zero-terminated name, one length byte, then the data.
                byteList.Add((byte) length);
                byteList.AddRange(buffer.Take(length));
                Protocol.ExecuteUserFunction((byte) task.Task.Address, 67, 6, byteList.ToArray());
                // The sent count grows before the reply status is checked.
                TaskParams[task].TerminalFIO.Size += length;
                switch (Protocol.Message)
                {
                  case ProtocolMsg.CommandExecuted:
                    task.Task.MiddleReturnMessage = Messages.CommandInProcess;
                    task.Task.MiddleTaskResult.Clear();
                    task.Task.MiddleTaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
                    double progress = 100.0 * TaskParams[task].CurLen / TaskParams[task].Count;
                    task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes((ushort) progress));
                    // Writing stops when the bytes sent equal the local file's size. For a
                    // 470-byte file and 235-byte chunks, that happens after the second request.
                    if (TaskParams[task].TerminalFIO.Size == TaskParams[task].GateFIO.Size)
                    {
                      task.State = GateFileOpState.SetFileInfo;
                      break;
                    }
                    break;
                  case ProtocolMsg.CommandTimeout:
                    task.Task.TimeOuts += 1;
                    if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount)
                    {
                      task.State = GateFileOpState.Quit;
                      task.Task.State = TaskState.Timeouted;
                      break;
                    }
                    break;
                }
              }
              catch (ModbusException ex)
              {
                Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Resources.GateFileManager_ExecuteSendFile___4, task.Command, TaskParams[task].TerminalFileName));
                task.Task.ReturnMessage = FileErrorToMsg(ex.Code);
                task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].TerminalFileName));
                task.Task.State = TaskState.ErrorStop;
                task.State = GateFileOpState.Quit;
                break;
              }
              catch (Exception)
              {
                Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Resources.GateFileManager_ExecuteSendFile___5, task.Command, TaskParams[task].GateFileName));
                task.Task.ReturnMessage = Messages.ErrorCreatingFileOnTerminal;
                task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
                task.State = GateFileOpState.Quit;
                task.Task.State = TaskState.ErrorStop;
                break;
              }
            }
            break;
          }
          catch (Exception)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Resources.GateFileManager_ExecuteSendFile___6, task.Command, TaskParams[task].GateFileName));
            task.Task.ReturnMessage = Messages.AnErrorWasDetectedWhileCreatingALocalFile;
            task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
            task.Task.State = TaskState.ErrorStop;
            task.State = GateFileOpState.Quit;
            break;
          }
        case GateFileOpState.SetFileInfo:
          try
          {
            List<byte> byteList = new List<byte>();
            byteList.AddRange(EncodingHelper.GetDosByteArrayFromWinString(TaskParams[task].TerminalFileName + "\0", terminalByAddress.Encoding));
            // Date, time and attributes are each sent as two bytes, high byte first. This is the
            // layout ExecuteDeleteFile fills with zeros.
            byte[] dateBytes = BitConverter.GetBytes(DosDateTime.DosDateFromDateTime(TaskParams[task].GateFIO.Date));
            byteList.Add(dateBytes[1]);
            byteList.Add(dateBytes[0]);
            byte[] timeBytes = BitConverter.GetBytes(DosDateTime.DosTimeFromDateTime(TaskParams[task].GateFIO.Date));
            byteList.Add(timeBytes[1]);
            byteList.Add(timeBytes[0]);
            byte[] attributeBytes = BitConverter.GetBytes(DosFileAttributes.FromAttributes(TaskParams[task].GateFIO.Attributes));
            byteList.Add(attributeBytes[1]);
            byteList.Add(attributeBytes[0]);
            Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteSendFile___7, task.Command, TaskParams[task].TerminalFileName));
            Protocol.ExecuteUserFunction((byte) task.Task.Address, 67, 7, byteList.ToArray());
            switch (Protocol.Message)
            {
              case ProtocolMsg.CommandExecuted:
                Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteSendFile___8, task.Command, TaskParams[task].TerminalFileName));
                task.Task.ReturnMessage = Messages.FileLoadedSuccessfully;
                task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].TerminalFileName));
                task.State = GateFileOpState.Quit;
                break;
              case ProtocolMsg.CommandTimeout:
                task.Task.TimeOuts += 1;
                if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount)
                {
                  task.State = GateFileOpState.Quit;
                  task.Task.State = TaskState.Timeouted;
                  break;
                }
                break;
            }
          }
          catch (ModbusException ex)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Resources.GateFileManager_ExecuteSendFile___10, task.Command, TaskParams[task].TerminalFileName));
            task.Task.ReturnMessage = FileErrorToMsg(ex.Code);
            task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].TerminalFileName));
            task.Task.State = TaskState.ErrorStop;
            task.State = GateFileOpState.Quit;
            break;
          }
          catch (Exception)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Resources.GateFileManager_ExecuteSendFile___10, task.Command, TaskParams[task].TerminalFileName));
            task.Task.State = TaskState.ErrorStop;
            task.State = GateFileOpState.Quit;
            break;
          }
          break;
        // Marks the task Stopped and releases the slot. The return message set by the last step
        // stays in place. The local temporary copy is left for DoWork's cleanup, and this case
        // only logs.
        case GateFileOpState.Quit:
          task.Task.State = TaskState.Stopped;
          SendFileCommandBusy = null;
          string gateFileName = TaskParams[task].GateFileName;
          try
          {
            string fileName = Path.GetFileName(gateFileName);
            new FileInfo(gateFileName).Attributes &= ~FileAttributes.ReadOnly;
            if (File.Exists(gateFileName) && !string.Equals(fileName, Features.LzgFileName) && !string.Equals(fileName, Features.SpecLzgFileName) && !gateFileName.Contains(Features.Rsx_Xml))
              Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteSendFile___11, task.Command, gateFileName, TaskParams[task].TerminalFileName));
            break;
          }
          catch (Exception ex)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Error, ex.Message);
            break;
          }
        case GateFileOpState.Rename:
        case GateFileOpState.GetData:
          break;
      }
    }

    /// <summary>
    /// Uploads a file from TmpFolder to the terminal. That is where ExecuteClientSendFilePart
    /// stores the client's chunks, under the file name part of the given name. It follows
    /// ExecuteSendFile's steps, adds a CheckSize step before setting file info, and can use larger
    /// extended writes on newer terminals.
    /// </summary>
    private void ExecuteSendFileTcpIP(GateFileTask task)
    {
      GateTerminal terminalByAddress = Owner.Owner.GetTerminalByAddress(task.Task.Address);
      switch (task.State)
      {
        case GateFileOpState.Idle:
          SendFileTcpIPCommandBusy = task;
          TaskParams.Add(task, new FileOpParams());
          TaskParams[task].GateFileName = EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, 0);
          TaskParams[task].TerminalFileName = EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, EncodingHelper.GetLengthByteArrayOfString(TaskParams[task].GateFileName) + 1);
          Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteSendFileTcpIP___0, task.Command, TaskParams[task].GateFileName, TaskParams[task].TerminalFileName));
          string tmpFolder = Owner.Owner.Owner.GatePathSettings.TmpFolder;
          string tmpFileName = tmpFolder + Path.DirectorySeparatorChar + Path.GetFileName(TaskParams[task].GateFileName);
          try
          {
            // The file is not copied here; GateFileName is switched to the TmpFolder path.
            TaskParams[task].GateFileName = tmpFileName;
            TaskParams[task].GateFIO = FileInfoObject.FromFile(tmpFileName);
            // Count is the file's size at this moment and is used only for the progress
            // percentage.
            TaskParams[task].Count = TaskParams[task].GateFIO.Size;
            TaskParams[task].CurLen = 0;
            TaskParams[task].TerminalFIO = new FileInfoObject(new DateTime(0L), 0, 0);
            task.State = GateFileOpState.GetFileInfo;
            break;
          }
          catch (Exception)
          {
            task.Task.State = TaskState.ErrorStop;
            task.State = GateFileOpState.Quit;
            break;
          }
        case GateFileOpState.GetFileInfo:
          try
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteRecvFileTcpIP___5, task.Command, TaskParams[task].TerminalFileName));
            byte[] fileNameBytes = EncodingHelper.GetDosByteArrayFromWinString(TaskParams[task].TerminalFileName + "\0", terminalByAddress.Encoding);
            byte[] _DAT = Protocol.ExecuteUserFunction((byte) task.Task.Address, 67, 1, fileNameBytes);
            switch (Protocol.Message)
            {
              case ProtocolMsg.CommandExecuted:
                int _size = BitConverter.ToInt32(new byte[4]
                {
                  _DAT[7],
                  _DAT[6],
                  _DAT[5],
                  _DAT[4]
                }, 0);
                ushort time1 = BitConverter.ToUInt16(new byte[2]
                {
                  _DAT[9],
                  _DAT[8]
                }, 0);
                ushort time2 = BitConverter.ToUInt16(new byte[2]
                {
                  _DAT[11],
                  _DAT[10]
                }, 0);
                ushort _attributes = BitConverter.ToUInt16(new byte[2]
                {
                  _DAT[13],
                  _DAT[12]
                }, 0);
                DateTime _date = DateTime.Now;
                if ((_attributes & 16) != 16)
                  _date = DosDateTime.DosDateTimeToDateTime(time2, time1);
                TaskParams[task].TerminalFIO = new FileInfoObject(_date, _size, _attributes);
                Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteGetFileInfo___0, task.Command, TaskParams[task].TerminalFileName));
                if (!TaskParams[task].TerminalFIO.Attributes.Equals(TaskParams[task].GateFIO.Attributes) || !TaskParams[task].TerminalFIO.Date.Equals(TaskParams[task].GateFIO.Date) || !TaskParams[task].TerminalFIO.Size.Equals(TaskParams[task].GateFIO.Size))
                {
                  task.State = GateFileOpState.Delete;
                  break;
                }
                task.Task.ReturnMessage = Messages.FileOnTerminalAlreadyHasSameDateSizeAndAttributesLoadingCanceled;
                task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].TerminalFileName));
                task.Task.State = TaskState.Stopped;
                task.State = GateFileOpState.Quit;
                break;
              case ProtocolMsg.CommandTimeout:
                task.Task.TimeOuts += 1;
                if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount)
                {
                  task.State = GateFileOpState.Quit;
                  task.Task.State = TaskState.Timeouted;
                  break;
                }
                break;
            }
          }
          catch (ModbusException ex)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteSendFileTcpIP___2, task.Command, TaskParams[task].TerminalFileName));
            // Codes 2 and 3 from the info query skip the delete and go straight to writing.
            if (ex.Code == 2 || ex.Code == 3)
            {
              task.State = GateFileOpState.SetData;
              break;
            }
            task.Task.ReturnMessage = Messages.FileInfoReceivedWithErrors;
            byte[] resultBytes = new byte[task.Task.TaskParams.Length - 2];
            Array.Copy(task.Task.TaskParams, 2, resultBytes, 0, resultBytes.Length);
            task.Task.TaskResult.AddRange(resultBytes);
            task.State = GateFileOpState.Quit;
            task.Task.State = TaskState.ErrorStop;
            break;
          }
          break;
        case GateFileOpState.Delete:
          try
          {
            byte[] fileNameBytes = EncodingHelper.GetDosByteArrayFromWinString(TaskParams[task].TerminalFileName + "\0", terminalByAddress.Encoding);
            Protocol.ExecuteUserFunction((byte) task.Task.Address, 67, 4, fileNameBytes);
            switch (Protocol.Message)
            {
              case ProtocolMsg.CommandExecuted:
                task.State = GateFileOpState.SetData;
                TaskParams[task].TerminalFIO.Size = 0;
                break;
              case ProtocolMsg.CommandTimeout:
                task.Task.TimeOuts += 1;
                if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount)
                {
                  task.State = GateFileOpState.Quit;
                  task.Task.State = TaskState.Timeouted;
                  break;
                }
                break;
            }
          }
          catch (ModbusException ex)
          {
            task.Task.ReturnMessage = FileErrorToMsg(ex.Code);
            task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].TerminalFileName));
            task.State = GateFileOpState.Quit;
            task.Task.State = TaskState.ErrorStop;
            break;
          }
          break;
        case GateFileOpState.SetData:
          try
          {
            using (FileStream fileStream = new FileStream(TaskParams[task].GateFileName, FileMode.Open, FileAccess.Read))
            {
              try
              {
                CZGVersion terminalVersion = (CZGVersion) terminalByAddress.TerminalInfo.CVER_;
                // Extended writes need the same version and line option as extended reads in
                // ExecuteRecvFileTcpIP.
                bool extended = terminalVersion >= (CZGVersion) "4.3.0.5" && (bool) Protocol.PortObj.Owner.LineOptions.ExtendedFileFuncs;
                fileStream.Position = TaskParams[task].CurLen;
                byte[] buffer = new byte[extended ? 20480 : MaxSendByteCount];
                // Extended writes take up to 20480 bytes (20 KiB) per request. Plain writes use
                // the same size formula as ExecuteSendFile.
                int length = fileStream.Read(buffer, 0, extended ? 20480 : MaxSendByteCount - EncodingHelper.GetLengthDosByteArrayOfString(TaskParams[task].TerminalFileName, terminalByAddress.Encoding) - 1 - 6);
                TaskParams[task].CurLen += length;
                List<byte> byteList = new List<byte>();
                byte[] fileNameBytes = EncodingHelper.GetDosByteArrayFromWinString(TaskParams[task].TerminalFileName + "\0", terminalByAddress.Encoding);
                if (extended)
                {
                  // In extended mode the request starts with the chunk's start offset as 4
                  // big-endian bytes. CurLen has already been advanced, so CurLen − length is
                  // used. For the second 20480-byte chunk that is 20480, sent as 00 00 50 00.
                  byteList = BitConverter.GetBytes(TaskParams[task].CurLen - length).AsEnumerable().Reverse().ToList();
                  // The chunk length follows in two big-endian bytes, then the zero-terminated
                  // name and the data. Plain mode sends only name and data.
                  byteList.AddRange(new byte[2]
                  {
                    (byte) (length >> 8),
                    (byte) length
                  });
                }
                byteList.AddRange(fileNameBytes);
                byteList.AddRange(buffer.Take(length));
                ((ModbusRTUProtocolDep3) Protocol).ReadModbusFileFunc((byte) task.Task.Address, 67, extended ? (byte) 9 : (byte) 6, byteList.ToArray(), extended);
                TaskParams[task].TerminalFIO.Size += length;
                switch (Protocol.Message)
                {
                  case ProtocolMsg.CommandExecuted:
                    task.Task.MiddleReturnMessage = Messages.CommandInProcess;
                    task.Task.MiddleTaskResult.Clear();
                    task.Task.MiddleTaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
                    double progress = 100.0 * TaskParams[task].CurLen / TaskParams[task].Count;
                    task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes((ushort) progress));
                    // When the bytes counted equal the local size, the terminal's own size is
                    // checked in the next step.
                    if (TaskParams[task].TerminalFIO.Size == TaskParams[task].GateFIO.Size)
                    {
                      task.State = GateFileOpState.CheckSize;
                      break;
                    }
                    break;
                  case ProtocolMsg.CommandTimeout:
                    task.Task.TimeOuts += 1;
                    if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount)
                    {
                      task.State = GateFileOpState.Quit;
                      task.Task.State = TaskState.Timeouted;
                      break;
                    }
                    break;
                }
              }
              catch (ModbusException ex)
              {
                task.Task.ReturnMessage = FileErrorToMsg(ex.Code);
                task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].TerminalFileName));
                task.Task.State = TaskState.ErrorStop;
                task.State = GateFileOpState.Quit;
                break;
              }
              catch (Exception)
              {
                task.Task.ReturnMessage = Messages.ErrorCreatingFileOnTerminal;
                task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].TerminalFileName));
                task.State = GateFileOpState.Quit;
                task.Task.State = TaskState.ErrorStop;
                break;
              }
            }
            break;
          }
          catch (Exception)
          {
            task.Task.ReturnMessage = Messages.AnErrorWasDetectedWhileCreatingALocalFile;
            task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].GateFileName));
            task.Task.State = TaskState.ErrorStop;
            task.State = GateFileOpState.Quit;
            break;
          }
        // Reads the terminal file's info again after writing. A size different from the local file
        // ends the transfer with LoadingErrorFtp32768sizeExcess, and a match continues to
        // SetFileInfo.
        case GateFileOpState.CheckSize:
          try
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteRecvFileTcpIP___5, task.Command, TaskParams[task].TerminalFileName));
            byte[] fileNameBytes = EncodingHelper.GetDosByteArrayFromWinString(TaskParams[task].TerminalFileName + "\0", terminalByAddress.Encoding);
            byte[] _DAT = Protocol.ExecuteUserFunction((byte) task.Task.Address, 67, 1, fileNameBytes);
            switch (Protocol.Message)
            {
              case ProtocolMsg.CommandExecuted:
                int _size = BitConverter.ToInt32(new byte[4]
                {
                  _DAT[7],
                  _DAT[6],
                  _DAT[5],
                  _DAT[4]
                }, 0);
                ushort time1 = BitConverter.ToUInt16(new byte[2]
                {
                  _DAT[9],
                  _DAT[8]
                }, 0);
                ushort time2 = BitConverter.ToUInt16(new byte[2]
                {
                  _DAT[11],
                  _DAT[10]
                }, 0);
                ushort _attributes = BitConverter.ToUInt16(new byte[2]
                {
                  _DAT[13],
                  _DAT[12]
                }, 0);
                DateTime _date = DateTime.Now;
                if ((_attributes & 16) != 16)
                  _date = DosDateTime.DosDateTimeToDateTime(time2, time1);
                TaskParams[task].TerminalFIO = new FileInfoObject(_date, _size, _attributes);
                Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteGetFileInfo___0, task.Command, TaskParams[task].TerminalFileName));
                if (!TaskParams[task].TerminalFIO.Size.Equals(TaskParams[task].GateFIO.Size))
                {
                  task.Task.ReturnMessage = Messages.LoadingErrorFtp32768sizeExcess;
                  task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].TerminalFileName));
                  task.State = GateFileOpState.Quit;
                  break;
                }
                task.State = GateFileOpState.SetFileInfo;
                break;
              case ProtocolMsg.CommandTimeout:
                task.Task.TimeOuts += 1;
                if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount)
                {
                  task.State = GateFileOpState.Quit;
                  task.Task.State = TaskState.Timeouted;
                  break;
                }
                break;
            }
          }
          catch (ModbusException ex)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteSendFileTcpIP___2, task.Command, TaskParams[task].TerminalFileName));
            // Code 2 here goes back to writing data.
            if (ex.Code == 2)
            {
              task.State = GateFileOpState.SetData;
              break;
            }
            task.Task.ReturnMessage = Messages.FileInfoReceivedWithErrors;
            byte[] resultBytes = new byte[task.Task.TaskParams.Length - 2];
            Array.Copy(task.Task.TaskParams, 2, resultBytes, 0, resultBytes.Length);
            task.Task.TaskResult.AddRange(resultBytes);
            task.State = GateFileOpState.Quit;
            task.Task.State = TaskState.ErrorStop;
            break;
          }
          break;
        // Sends the local file's date, time and attributes with request 67/7, each value high byte
        // first.
        case GateFileOpState.SetFileInfo:
          try
          {
            List<byte> byteList = new List<byte>();
            byteList.AddRange(EncodingHelper.GetDosByteArrayFromWinString(TaskParams[task].TerminalFileName + "\0", terminalByAddress.Encoding));
            byte[] dateBytes = BitConverter.GetBytes(DosDateTime.DosDateFromDateTime(TaskParams[task].GateFIO.Date));
            byteList.Add(dateBytes[1]);
            byteList.Add(dateBytes[0]);
            byte[] timeBytes = BitConverter.GetBytes(DosDateTime.DosTimeFromDateTime(TaskParams[task].GateFIO.Date));
            byteList.Add(timeBytes[1]);
            byteList.Add(timeBytes[0]);
            byte[] attributeBytes = BitConverter.GetBytes(DosFileAttributes.FromAttributes(TaskParams[task].GateFIO.Attributes));
            byteList.Add(attributeBytes[1]);
            byteList.Add(attributeBytes[0]);
            Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteSendFile___7, task.Command, TaskParams[task].TerminalFileName));
            Protocol.ExecuteUserFunction((byte) task.Task.Address, 67, 7, byteList.ToArray());
            switch (Protocol.Message)
            {
              case ProtocolMsg.CommandExecuted:
                Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteSendFile___8, task.Command, TaskParams[task].TerminalFileName));
                task.Task.ReturnMessage = Messages.FileLoadedSuccessfully;
                task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].TerminalFileName));
                task.State = GateFileOpState.Quit;
                break;
              case ProtocolMsg.CommandTimeout:
                task.Task.TimeOuts += 1;
                if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount)
                {
                  task.State = GateFileOpState.Quit;
                  task.Task.State = TaskState.Timeouted;
                  break;
                }
                break;
            }
          }
          catch (ModbusException ex)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Resources.GateFileManager_ExecuteSendFile___10, task.Command, TaskParams[task].TerminalFileName));
            task.Task.ReturnMessage = FileErrorToMsg(ex.Code);
            task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].TerminalFileName));
            task.Task.State = TaskState.ErrorStop;
            task.State = GateFileOpState.Quit;
            break;
          }
          catch (Exception)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Resources.GateFileManager_ExecuteSendFile___10, task.Command, TaskParams[task].TerminalFileName));
            task.Task.State = TaskState.ErrorStop;
            task.State = GateFileOpState.Quit;
            break;
          }
          break;
        // Marks the task Stopped and releases the slot, keeping any return message set earlier.
        case GateFileOpState.Quit:
          task.Task.State = TaskState.Stopped;
          SendFileTcpIPCommandBusy = null;
          try
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteSendFileTcpIP___3, task.Command, TaskParams[task].GateFileName, TaskParams[task].TerminalFileName));
            break;
          }
          catch (Exception ex)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Error, ex.Message);
            break;
          }
      }
    }

    /// <summary>
    /// Applies attributes and a write time, sent by the client, to a file in TmpFolder, in one
    /// call. Layout: 2-byte attributes, 8-byte Windows FILETIME, then zero-terminated file name and
    /// target name, all integers in host byte order.
    /// </summary>
    private void ExecuteServerSetFileInfo(GateFileTask task)
    {
      ServerSetFileInfoCommandBusy = task;
      ushort attributes = BitConverter.ToUInt16(task.Task.TaskParams, 0);
      long fileTime = BitConverter.ToInt64(task.Task.TaskParams, 2);
      string fileName = EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, 10);
      string targetName = EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, 10 + EncodingHelper.GetLengthByteArrayOfString(fileName) + 1);
      string tmpFolder = Owner.Owner.Owner.GatePathSettings.TmpFolder;
      string path = tmpFolder + Path.DirectorySeparatorChar + Path.GetFileName(fileName);
      Owner.Owner.AppendToLog(NLog.LogLevel.Info, string.Format(Resources.GateFileManager_ExecuteServerSetFileInfo___4, task.Command, path));
      try
      {
        // Bit 0, FileAttributes.ReadOnly, is cleared before the attributes are applied: 0x21
        // becomes 0x20.
        File.SetAttributes(path, (FileAttributes) (attributes & -2));
        // The FILETIME is converted to local time by DateTime.FromFileTime before it is set.
        File.SetLastWriteTime(path, DateTime.FromFileTime(fileTime));
      }
      catch (Exception)
      {
        task.Task.ReturnMessage = Messages.ClientFileNotExist;
        task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(fileName));
        task.Task.State = TaskState.ErrorStop;
        task.State = GateFileOpState.Quit;
        ServerSetFileInfoCommandBusy = null;
        return;
      }
      task.Task.ReturnMessage = Messages.AttibutesAndTimeSettedToFile;
      task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(fileName));
      task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(targetName));
      task.Task.State = TaskState.Stopped;
      task.State = GateFileOpState.Quit;
      Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteServerSetFileInfo___5, task.Command, path));
      ServerSetFileInfoCommandBusy = null;
    }

    /// <summary>
    /// Like ExecuteServerSetFileInfo, but the time comes as DOS time and date. Layout: attributes
    /// (bytes 0–1), DOS time (2–3), DOS date (4–5), all in host byte order, then the file name and
    /// target name.
    /// </summary>
    private void ExecuteServerSetFileInfoUnix(GateFileTask task)
    {
      ServerSetFileInfoUnixCommandBusy = task;
      string fileName = EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, 6);
      string targetName = EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, 6 + EncodingHelper.GetLengthByteArrayOfString(fileName) + 1);
      string tmpFolder = Owner.Owner.Owner.GatePathSettings.TmpFolder;
      string path = tmpFolder + Path.DirectorySeparatorChar + Path.GetFileName(fileName);
      Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteServerSetFileInfo___4, task.Command, path));
      try
      {
        byte[] requestParams = task.Task.TaskParams;
        ushort dosTime = BitConverter.ToUInt16(new byte[2]
        {
          requestParams[2],
          requestParams[3]
        }, 0);
        ushort dosDate = BitConverter.ToUInt16(new byte[2]
        {
          requestParams[4],
          requestParams[5]
        }, 0);
        ushort attributes = BitConverter.ToUInt16(new byte[2]
        {
          requestParams[0],
          requestParams[1]
        }, 0);
        // The write time is set before the attributes, which are applied as sent, including
        // ReadOnly.
        DateTime dateTime = DosDateTime.DosDateTimeToDateTime(dosDate, dosTime);
        File.SetLastWriteTime(path, dateTime);
        File.SetAttributes(path, (FileAttributes) attributes);
        task.Task.ReturnMessage = Messages.AttibutesAndTimeSettedToFile;
        task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(fileName));
        task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(targetName));
        task.Task.State = TaskState.Stopped;
        task.State = GateFileOpState.Quit;
        ServerSetFileInfoUnixCommandBusy = null;
        Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteServerSetFileInfoUnix___0, task.Command, path));
      }
      catch
      {
        task.Task.ReturnMessage = Messages.ClientFileNotExist;
        task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(path));
        task.Task.State = TaskState.ErrorStop;
        task.State = GateFileOpState.Quit;
        ServerSetFileInfoCommandBusy = null;
      }
    }

    /// <summary>
    /// Sets the write time of a file in the terminal's local BasePath from a Windows FILETIME at
    /// bytes 0–7. Only the file name part of the name from byte 8 is used.
    /// </summary>
    private void ExecuteChangeFileTime(GateFileTask task)
    {
      ChangeFileTimeCommandBusy = task;
      long fileTime = BitConverter.ToInt64(task.Task.TaskParams, 0);
      string fileName = EncodingHelper.GetStringFromZeroBasedByteArray(task.Task.TaskParams, 8);
      string path = Owner.Owner.GetTerminalByAddress(task.Task.Address).BasePath + Path.DirectorySeparatorChar + Path.GetFileName(fileName);
      Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteChangeFileTime___0, task.Command, path));
      try
      {
        // A missing file or a refused change ends the task with CriticalErrorReadingTerminalFile
        // and the file name.
        new FileInfo(path).LastWriteTime = DateTime.FromFileTime(fileTime);
      }
      catch (Exception)
      {
        task.Task.ReturnMessage = Messages.CriticalErrorReadingTerminalFile;
        task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(fileName));
        task.Task.State = TaskState.ErrorStop;
        task.State = GateFileOpState.Quit;
        ChangeFileTimeCommandBusy = null;
        return;
      }
      task.Task.ReturnMessage = Messages.FileTimeUpdatedSuccesfully;
      task.Task.TaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(fileName));
      task.Task.State = TaskState.Stopped;
      task.State = GateFileOpState.Quit;
      ChangeFileTimeCommandBusy = null;
      Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.GateFileManager_ExecuteChangeFileTime___1, task.Command, path));
    }

    /// <summary>
    /// Maps a file error code from a Modbus exception to a client message. ENOPATH and any code not
    /// listed give CriticalServerFileSystemError.
    /// </summary>
    private static Messages FileErrorToMsg(int p)
    {
      switch ((DOS_ERR_CODES) p)
      {
        case DOS_ERR_CODES.ENOENT:
          return Messages.ServerFileNotExists;
        case DOS_ERR_CODES.EACCES:
          return Messages.ServerFileAccessError;
        case DOS_ERR_CODES.ENOTSAM:
          return Messages.ServerFileSharingError;
        case DOS_ERR_CODES.EINVACC:
          return Messages.ServerFileInvalidAccessMode;
        case DOS_ERR_CODES.EMFILE:
          return Messages.ServerMaxFilesCountMet;
        case DOS_ERR_CODES.EBADF:
          return Messages.ServerFileDescriptorError;
        case DOS_ERR_CODES.ENOPATH:
        default:
          return Messages.CriticalServerFileSystemError;
      }
    }

    /// <summary>
    /// Removes a task on request, frees its busy slot and deletes its local working file, whatever
    /// its name. Unlike DoWork, reserved names are not kept. A task not in Tasks is ignored.
    /// </summary>
    internal void TryStopTask(BaseTask delTask)
    {
      GateFileTask task = Tasks.Find(t => t.Task == delTask);
      if (task == null)
        return;
      Tasks.Remove(task);
      FreeFromBusy(task);
      try
      {
        // Tasks without an entry (GetFileInfo, Rename and others) make the indexer throw
        // KeyNotFoundException, which the catch below logs.
        FileOpParams fileOpParams = TaskParams[task];
        if (fileOpParams != null && File.Exists(fileOpParams.GateFileName))
          File.Delete(fileOpParams.GateFileName);
      }
      catch (Exception ex)
      {
        Owner.Owner.AppendToLog(NLog.LogLevel.Error, ex.Message);
      }
    }

    /// <summary>
    /// Clears every busy field that refers to the given task. Call it whenever a task leaves Tasks;
    /// otherwise later tasks of that command would never run.
    /// </summary>
    private void FreeFromBusy(GateFileTask task)
    {
      if (task == null)
        return;
      if (CopyCommandBusy == task)
        CopyCommandBusy = null;
      if (GetDirInfoCommandBusy == task)
        GetDirInfoCommandBusy = null;
      if (GetFileInfoCommandBusy == task)
        GetFileInfoCommandBusy = null;
      if (RenameFileCommandBusy == task)
        RenameFileCommandBusy = null;
      if (DeleteFileCommandBusy == task)
        DeleteFileCommandBusy = null;
      if (RecvFileCommandBusy == task)
        RecvFileCommandBusy = null;
      if (RecvFileTcpIPCommandBusy == task)
        RecvFileTcpIPCommandBusy = null;
      if (RecvFileTcpIPFromServerCommandBusy == task)
        RecvFileTcpIPFromServerCommandBusy = null;
      if (ClientSendFilePartCommandBusy == task)
        ClientSendFilePartCommandBusy = null;
      if (SendFileCommandBusy == task)
        SendFileCommandBusy = null;
      if (SendFileTcpIPCommandBusy == task)
        SendFileTcpIPCommandBusy = null;
      if (ServerSetFileInfoCommandBusy == task)
        ServerSetFileInfoCommandBusy = null;
      if (ServerSetFileInfoUnixCommandBusy == task)
        ServerSetFileInfoUnixCommandBusy = null;
      if (ChangeFileTimeCommandBusy == task)
        ChangeFileTimeCommandBusy = null;
    }

    /// <summary>
    /// True while the task is still managed here, that is, after AddTask and before DoWork or
    /// TryStopTask removes it.
    /// </summary>
    internal bool Exists(BaseTask task)
    {
      return Tasks.Find(t => t.Task == task) != null;
    }

    /// <summary>
    /// Uninitializes FTP on the owner. The FTP event subscriptions made in the constructor stay in
    /// place.
    /// </summary>
    public void Dispose()
    {
      Owner.UninitializeFtp();
    }

    /// <summary>
    /// Deletes a local file if it exists. Attributes are reset first because File.Delete refuses
    /// read-only files. Failures are logged and not rethrown.
    /// </summary>
    private void DeleteFile(string filename)
    {
      try
      {
        if (!File.Exists(filename))
          return;
        File.SetAttributes(filename, 0);
        File.Delete(filename);
      }
      catch
      {
        Owner.Owner.AppendToLog(NLog.LogLevel.Error, string.Format(Common.Properties.Resources.FileDeletionError, filename));
      }
    }
  }
}
