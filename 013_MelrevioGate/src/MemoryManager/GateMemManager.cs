/*
 * Runs memory read and write jobs against a Modbus device as step-by-step state machines, moving
 * each job one step per DoWork call. AddTask wraps an idle BaseTask with a command. DoWork finds
 * that job and dispatches on its command, and the matching Execute method moves the job from Idle
 * through its read or write state to Quit. Each step transfers at most one register chunk and
 * records progress in TaskParams. Each of the four commands has a busy slot, so only one job per
 * command advances at a time and the others wait until the slot is freed. Finished jobs are
 * gathered in ExecutedTasks and removed from every collection at the end of the same DoWork call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static Melrevio.Common.Types;
using Melrevio.Gate.DeviceProtocols;
using Melrevio.Gate.DeviceProtocols.Modbus.RTU;
using Melrevio.Gate.Exceptions;
using Melrevio.Gate.TaskManager;

namespace Melrevio.Gate.MemoryManager
{
  internal class GateMemManager
  {
    /// <summary>
    /// Jobs that reached a final state during the current DoWork call; the list is filled and
    /// emptied within that one call.
    /// </summary>
    private readonly List<GateMemTask> ExecutedTasks = new List<GateMemTask>();
    /// <summary>
    /// Per-job progress, created when a job leaves Idle. CurLen counts the registers already
    /// transferred, and Output collects the bytes read so far.
    /// </summary>
    private readonly Dictionary<GateMemTask, MemOpParams> TaskParams = new Dictionary<GateMemTask, MemOpParams>();
    /// <summary>
    /// Every job accepted by AddTask and not yet purged or stopped, looked up by its wrapped
    /// BaseTask.
    /// </summary>
    private readonly List<GateMemTask> Tasks = new List<GateMemTask>();

    /// <summary>
    /// Busy slots, one per command. The job holding a slot is the only job of that command that
    /// ExecuteMemTask advances; null means the slot is free.
    /// </summary>
    private GateMemTask GetDataCommandBusy;
    private GateMemTask GetDataLongCommandBusy;
    /// <summary>
    /// Largest request size in bytes. It is replaced by the protocol's MaxSendByteCommand when the
    /// owner is set, and it caps the read chunk size.
    /// </summary>
    private int MaxSendByteCount = 250;
    private ModbusDeviceProtocol Protocol;
    private GateMemTask SetDataCommandBusy;
    private GateMemTask SetDataLongCommandBusy;

    public GateMemManager(ModbusGateTaskManager owner)
    {
      Owner = owner;
    }

    private ModbusGateTaskManager m_Owner;
    /// <summary>
    /// Setting a non-null owner caches its protocol as a ModbusDeviceProtocol and throws
    /// GateException if the protocol is of any other type. A null owner leaves Protocol and
    /// MaxSendByteCount unchanged.
    /// </summary>
    private ModbusGateTaskManager Owner
    {
    get {return m_Owner;} set {
        m_Owner = value;
        if(m_Owner == null) return;
        Protocol = m_Owner.Protocol as ModbusDeviceProtocol;
        if (Protocol == null) throw new GateException(Melrevio.Gate.Properties.Resources.GateMemManager_Owner__GateMemManager_cs___ErrorGetProtocol);
        MaxSendByteCount = Protocol.MaxSendByteCommand;}
    }

    public void AddTask(BaseTask task, GateMemCommand command)
    {
      // Only Idle tasks are accepted. Because the task is then switched to Work, a repeated call
      // for the same task returns without adding a duplicate entry.
      if (task.State != TaskState.Idle) return;
      task.State = TaskState.Work;
      Tasks.Add(new GateMemTask(task, command));
      Owner.Owner.AppendToLog(NLog.LogLevel.Trace, string.Format(Melrevio.Gate.Properties.Resources.GateMemManager_AddTask, task.GetClientTaskIDs(), command));
    }

    /// <summary>
    /// Advances the job that wraps t by one step, then purges finished jobs. A successful job needs
    /// one more call after it reaches Quit, because only the Quit step sets Stopped and frees the
    /// slot.
    /// </summary>
    public void DoWork(BaseTask t)
    {
      var task = Tasks.Find(tsk => tsk.Task == t);
      if (task != null)
      {
        ExecuteMemTask(task);
        // A task that can no longer be done is forced to Quit with ErrorStop, so the check below
        // purges it in this same call.
        if (!task.Task.CanBeDone)
        {
          task.State = GateMemOpState.Quit;
          task.Task.State = TaskState.ErrorStop;
        }
        if ((task.Task.State == TaskState.Stopped || task.Task.State == TaskState.ErrorStop || task.Task.State == TaskState.Timeouted) && task.State == GateMemOpState.Quit)
        {
          ExecutedTasks.Add(task);
          Owner.Owner.AppendToLog(NLog.LogLevel.Trace,
                                  string.Format(Melrevio.Gate.Properties.Resources.GateMemManager_DoWork_TaskComplete, task.Task.GetClientTaskIDs(), task.Command,
                                    task.State));
        }
      }
      // Purges the finished jobs from the job list and the progress table. It also frees any busy
      // slot they still hold; error paths set Quit without running the Quit step that would free
      // it.
      foreach (GateMemTask gateMemTask in ExecutedTasks)
      {
        if (Tasks.Contains(gateMemTask)) Tasks.Remove(gateMemTask);
        if (TaskParams.ContainsKey(gateMemTask)) TaskParams.Remove(gateMemTask);
        FreeFromBusy(gateMemTask);
      }
      ExecutedTasks.Clear();
    }

    private void ExecuteMemTask(GateMemTask task)
    {
      // If another job holds this command's slot, this job does nothing on this call and keeps its
      // state until the slot is free. Command values not listed here are ignored.
      switch (task.Command)
      {
        case GateMemCommand.GetData:
          if (GetDataCommandBusy == null || GetDataCommandBusy == task) ExecuteGetData(task);
          break;
        case GateMemCommand.SetData:
          if (SetDataCommandBusy == null || SetDataCommandBusy == task) ExecuteSetData(task);
          break;
        case GateMemCommand.GetDataLong:
          if (GetDataLongCommandBusy == null || GetDataLongCommandBusy == task) ExecuteGetDataLong(task);
          break;
        case GateMemCommand.SetDataLong:
          if (SetDataLongCommandBusy == null || SetDataLongCommandBusy == task) ExecuteSetDataLong(task);
          break;
      }
    }

    /// <summary>
    /// Reads 16-bit registers in chunks, one chunk per call. The parameter block holds a 32-bit
    /// start address in bytes 0-3 and a 16-bit register count in bytes 4-5.
    /// </summary>
    private void ExecuteGetData(GateMemTask task)
    {
      switch (task.State)
      {
        // The Idle step only claims the GetData slot and creates the progress record; no device
        // request is made until the next call.
        case GateMemOpState.Idle:
          GetDataCommandBusy = task;
          task.State = GateMemOpState.GetData;
          TaskParams.Add(task, new MemOpParams());
          break;
        case GateMemOpState.GetData:
          // The next chunk starts after the registers already read. For example, start 1000 with
          // CurLen 125 reads from 1125.
          uint firstAddr = BitConverter.ToUInt32(task.Task.TaskParams, 0);
          firstAddr += TaskParams[task].CurLen;
          ushort count = BitConverter.ToUInt16(task.Task.TaskParams, 4);
          // A zero count finishes at once. The result is a four-byte header: the low two address
          // bytes followed by two zeros.
          if (count == 0)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Debug, Melrevio.Gate.Properties.Resources.NullDataRequest);
            task.Task.ReturnMessage = Messages.MSG_FROM_MEM_DATA_READ;
            task.Task.TaskResult.Clear();
            task.Task.TaskResult.AddRange(new byte[] {task.Task.TaskParams[0], task.Task.TaskParams[1], 0, 0});
            task.State = GateMemOpState.Quit;
          }
          else
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Melrevio.Gate.Properties.Resources.GateMemManager_ExecuteGetData___0, task.Command, firstAddr, count));
            var count1 = count;
            // Each chunk is the remaining registers, capped at half of MaxSendByteCount because
            // every register is two bytes. With 250 and a count of 300, the calls read 125, 125
            // and 50 registers at offsets 0, 125 and 250.
            count = Convert.ToUInt16(Math.Min(count - TaskParams[task].CurLen, MaxSendByteCount/2));
            try
            {
              ushort[] output = Protocol.ReadHoldingRegisters((byte)task.Task.Address, firstAddr, count);
              switch (Protocol.Message)
              {
                case ProtocolMsg.CommandExecuted:
                  if (output != null)
                  {
                    // Each register is appended as two bytes in BitConverter's machine byte order.
                    // CurLen grows by the registers actually returned, so a short reply is
                    // continued on the next call.
                    foreach (ushort u in output) TaskParams[task].Output.AddRange(BitConverter.GetBytes(u));
                    TaskParams[task].CurLen += Convert.ToUInt16(output.Length);
                  }
                  // The check uses count1, the original count, because count now holds only this
                  // chunk's size. On completion the result is the header followed by all collected
                  // bytes.
                  if (TaskParams[task].CurLen >= count1)
                  {
                    task.Task.ReturnMessage = Messages.MSG_FROM_MEM_DATA_READ;
                    task.Task.TaskResult.Clear();
                    task.Task.TaskResult.AddRange(new byte[] { task.Task.TaskParams[0], task.Task.TaskParams[1], 0, 0 });
                    task.Task.TaskResult.AddRange(TaskParams[task].Output.ToArray());
                    task.State = GateMemOpState.Quit;
                  }
                  break;
                // After a timeout the same chunk is retried on later calls until TimeOuts reaches
                // the line's RepeatsCount; the job then ends as Timeouted. TimeOuts is never reset
                // in this class, so the limit covers the whole job.
                case ProtocolMsg.CommandTimeout:
                  task.Task.TimeOuts++;
                  if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount)
                  {
                    task.State = GateMemOpState.Quit;
                    task.Task.State = TaskState.Timeouted;
                  }
                  break;
                // A device error and a ModbusException both end with ErrorStop. The eight-byte
                // result holds the low two address bytes, two zeros, the two count bytes and two
                // zeros. The slot stays claimed until DoWork's purge frees it.
                case ProtocolMsg.CommandError:
                  task.Task.ReturnMessage = Messages.MSG_FROM_MEM_DATA_READ_ADDRESS_OR_SIZE_ERROR;
                  task.Task.TaskResult.Clear();
                  task.Task.TaskResult.AddRange(new byte[] { task.Task.TaskParams[0], task.Task.TaskParams[1], 0, 0, task.Task.TaskParams[4], task.Task.TaskParams[5], 0, 0 });
                  task.State = GateMemOpState.Quit;
                  task.Task.State = TaskState.ErrorStop;
                  break;
              }
            }
            catch (ModbusException)
            {
              task.Task.ReturnMessage = Messages.MSG_FROM_MEM_DATA_READ_ADDRESS_OR_SIZE_ERROR;
              task.Task.TaskResult.Clear();
              task.Task.TaskResult.AddRange(new byte[] { task.Task.TaskParams[0], task.Task.TaskParams[1], 0, 0, task.Task.TaskParams[4], task.Task.TaskParams[5], 0, 0 });
              task.State = GateMemOpState.Quit;
              task.Task.State = TaskState.ErrorStop;
            }
          }
          break;
        // The Quit step marks the task Stopped and frees the slot, which lets DoWork purge it.
        // Only success and zero-count jobs reach this step; error paths are purged before it runs.
        case GateMemOpState.Quit:
          task.Task.State = TaskState.Stopped;
          GetDataCommandBusy = null;
          Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Melrevio.Gate.Properties.Resources.GateMemManager_ExecuteGetData___1, task.Command, BitConverter.ToUInt16(task.Task.TaskParams, 0), BitConverter.ToUInt16(task.Task.TaskParams, 4)));
          break;
      }
    }

    /// <summary>
    /// Works like ExecuteGetData, but takes a 32-bit count from bytes 4-7, returns a header with
    /// all four address bytes, and uses the long read call.
    /// </summary>
    private void ExecuteGetDataLong(GateMemTask task)
    {
      switch (task.State)
      {
        case GateMemOpState.Idle:
          GetDataLongCommandBusy = task;
          task.State = GateMemOpState.GetData;
          TaskParams.Add(task, new MemOpParams());
          break;
        case GateMemOpState.GetData:
          uint firstAddr = BitConverter.ToUInt32(task.Task.TaskParams, 0);
          firstAddr += TaskParams[task].CurLen;
          uint count = BitConverter.ToUInt32(task.Task.TaskParams, 4);
          if (count == 0)
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Debug, Melrevio.Gate.Properties.Resources.NullDataRequest);
            task.Task.ReturnMessage = Messages.MSG_FROM_MEM_DATA_READ;
            task.Task.TaskResult.Clear();
            task.Task.TaskResult.AddRange(new byte[] { task.Task.TaskParams[0], task.Task.TaskParams[1], task.Task.TaskParams[2], task.Task.TaskParams[3] });
            task.State = GateMemOpState.Quit;
          }
          else
          {
            Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Melrevio.Gate.Properties.Resources.GateMemManager_ExecuteGetData___0, task.Command, firstAddr, count));
            var count1 = count;
            // Each chunk is capped at (MaxSendByteCount - 2) / 2 registers, which is 124 with the
            // default of 250. The result is narrowed to ushort for the call.
            count = Convert.ToUInt16(Math.Min(count - TaskParams[task].CurLen, (MaxSendByteCount - 2) / 2));
            try
            {
              // Protocol must be a ModbusRTUProtocolDep3 here; otherwise the cast throws
              // InvalidCastException, which the catch below does not handle.
              ushort[] output = ((ModbusRTUProtocolDep3)Protocol).ReadHoldingRegistersLong((byte)task.Task.Address, firstAddr, (ushort)count);
              // Only Executed and Timeout are handled. Any other message leaves the job in
              // GetData, so the same chunk is requested again on the next call.
              switch (Protocol.Message)
              {
                case ProtocolMsg.CommandExecuted:
                  if (output != null)
                  {
                    foreach (ushort u in output) TaskParams[task].Output.AddRange(BitConverter.GetBytes(u));
                    TaskParams[task].CurLen += Convert.ToUInt16(output.Length);
                  }
                  if (TaskParams[task].CurLen >= count1)
                  {
                    task.Task.ReturnMessage = Messages.MSG_FROM_MEM_DATA_READ;
                    task.Task.TaskResult.Clear();
                    task.Task.TaskResult.AddRange(new byte[] { task.Task.TaskParams[0], task.Task.TaskParams[1], task.Task.TaskParams[2], task.Task.TaskParams[3] });
                    task.Task.TaskResult.AddRange(TaskParams[task].Output.ToArray());
                    task.State = GateMemOpState.Quit;
                  }
                  break;
                case ProtocolMsg.CommandTimeout:
                  task.Task.TimeOuts++;
                  if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount)
                  {
                    task.State = GateMemOpState.Quit;
                    task.Task.State = TaskState.Timeouted;
                  }
                  break;
              }
            }
            catch (ModbusException)
            {
              task.Task.ReturnMessage = Messages.MSG_FROM_MEM_DATA_READ_ADDRESS_OR_SIZE_ERROR;
              task.Task.TaskResult.Clear();
              task.Task.TaskResult.AddRange(new byte[] { task.Task.TaskParams[0], task.Task.TaskParams[1], task.Task.TaskParams[2], task.Task.TaskParams[3] });
              task.State = GateMemOpState.Quit;
              task.Task.State = TaskState.ErrorStop;
            }
          }
          break;
        case GateMemOpState.Quit:
          task.Task.State = TaskState.Stopped;
          GetDataLongCommandBusy = null;
          Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Melrevio.Gate.Properties.Resources.GateMemManager_ExecuteGetData___1, task.Command, BitConverter.ToUInt32(task.Task.TaskParams, 0), BitConverter.ToUInt16(task.Task.TaskParams, 4)));
          break;
      }
    }

    /// <summary>
    /// Writes registers in chunks, one chunk per call. The block holds a 32-bit start address in
    /// bytes 0-3, a 16-bit register count in bytes 4-5, and the data from byte 8 on, two bytes per
    /// register.
    /// </summary>
    private void ExecuteSetData(GateMemTask task)
    {
      switch (task.State)
      {
        case GateMemOpState.Idle:
          SetDataCommandBusy = task;
          task.State = GateMemOpState.SetData;
          TaskParams.Add(task, new MemOpParams());
          break;
        case GateMemOpState.SetData:
          uint firstAddr = BitConverter.ToUInt32(task.Task.TaskParams, 0);
          firstAddr += TaskParams[task].CurLen;
          ushort count = BitConverter.ToUInt16(task.Task.TaskParams, 4);
          Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Melrevio.Gate.Properties.Resources.GateMemManager_ExecuteSetData___0, task.Command, firstAddr, count));
          var count1 = count;
          // Each write sends at most 123 registers (246 bytes). For a count of 300 the chunks are
          // 123, 123 and 54, taken from bytes 8, 254 and 500, so the block must be at least 608
          // bytes long.
          count = Convert.ToUInt16(Math.Min(count - TaskParams[task].CurLen, 123));
          int countByte = count * 2;
          var ushData = new byte[countByte];
          var dataStart = 8 + (TaskParams[task].CurLen << 1);
          // If this chunk's data runs past the end of the block, the job fails with ErrorStop,
          // returns the first eight bytes as its result, and frees the slot at once.
          if (dataStart + countByte > task.Task.TaskParams.Length)
          {
            task.Task.ReturnMessage = Messages.MSG_TO_MEM_DATA_WRITE_ADDRESS_OR_SIZE_ERROR;
            task.Task.TaskResult.Clear();
            task.Task.TaskResult.AddRange(task.Task.TaskParams.Take(8).ToArray());
            task.State = GateMemOpState.Quit;
            task.Task.State = TaskState.ErrorStop;
            SetDataCommandBusy = null;
            break;
          }
          // Swaps the two bytes of every register: block bytes 0x34, 0x12 become 0x12, 0x34 in the
          // request.
          for (int i = 0; i < countByte; i += 2)
          {
            ushData[i] = task.Task.TaskParams[dataStart + i + 1];
            ushData[i + 1] = task.Task.TaskParams[dataStart + i];
          }
          try
          {
            byte[] zp = ((ModbusRTUProtocolDep3)Protocol).ModbusMultipleForceRegistersMyFunc((byte)task.Task.Address, firstAddr, count, ushData);
            switch (Protocol.Message)
            {
              case ProtocolMsg.CommandExecuted:
                // A null reply leaves CurLen unchanged, so the same chunk is written again on the
                // next call. A zero count gives an empty chunk, and the job finishes once the
                // protocol reports success.
                if (zp != null)
                {
                  TaskParams[task].CurLen += count;
                }
                if (TaskParams[task].CurLen >= count1)
                {
                  // A completed write returns an empty result.
                  task.Task.ReturnMessage = Messages.MSG_TO_MEM_DATA_WRITE;
                  task.Task.TaskResult.Clear();
                  task.State = GateMemOpState.Quit;
                }
                break;
              case ProtocolMsg.CommandTimeout:
                task.Task.TimeOuts++;
                if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount)
                {
                  task.State = GateMemOpState.Quit;
                  task.Task.State = TaskState.Timeouted;
                }
                break;
            }
          }
          catch (ModbusException)
          {
            // Logs the failure, then ends the job with the block's first eight bytes as its result
            // and frees the slot immediately.
            Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Melrevio.Gate.Properties.Resources.GateMemManager_ExecuteSetData___1, task.Command, BitConverter.ToUInt16(task.Task.TaskParams, 0), BitConverter.ToUInt16(task.Task.TaskParams, 4)));
            task.Task.ReturnMessage = Messages.MSG_TO_MEM_DATA_WRITE_ADDRESS_OR_SIZE_ERROR;
            task.Task.TaskResult.Clear();
            task.Task.TaskResult.AddRange(task.Task.TaskParams.Take(8).ToArray());
            task.State = GateMemOpState.Quit;
            task.Task.State = TaskState.ErrorStop;
            SetDataCommandBusy = null;
          }
          break;
        case GateMemOpState.Quit:
          task.Task.State = TaskState.Stopped;
          SetDataCommandBusy = null;
          Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Melrevio.Gate.Properties.Resources.GateMemManager_ExecuteSetData___2, task.Command, BitConverter.ToUInt16(task.Task.TaskParams, 0), BitConverter.ToUInt16(task.Task.TaskParams, 4)));
          break;
      }
    }

    /// <summary>
    /// Works like ExecuteSetData, but caps each chunk at 122 registers and uses the long write
    /// call. The count is still read as 16 bits from bytes 4-5.
    /// </summary>
    private void ExecuteSetDataLong(GateMemTask task)
    {
      switch (task.State)
      {
        case GateMemOpState.Idle:
          SetDataLongCommandBusy = task;
          task.State = GateMemOpState.SetData;
          TaskParams.Add(task, new MemOpParams());
          break;
        case GateMemOpState.SetData:
          uint firstAddr = BitConverter.ToUInt32(task.Task.TaskParams, 0);
          firstAddr += TaskParams[task].CurLen;
          ushort count = BitConverter.ToUInt16(task.Task.TaskParams, 4);
          Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Melrevio.Gate.Properties.Resources.GateMemManager_ExecuteSetData___0, task.Command, firstAddr, count));
          var count1 = count;
          // For a count of 300 the chunks are 122, 122 and 56, taken from bytes 8, 252 and 496.
          count = Convert.ToUInt16(Math.Min(count - TaskParams[task].CurLen, 122));
          int countByte = count * 2;
          var ushData = new byte[countByte];
          var dataStart = 8 + (TaskParams[task].CurLen << 1);
          if (dataStart + countByte > task.Task.TaskParams.Length)
          {
            task.Task.ReturnMessage = Messages.MSG_TO_MEM_DATA_WRITE_ADDRESS_OR_SIZE_ERROR;
            task.Task.TaskResult.Clear();
            task.Task.TaskResult.AddRange(task.Task.TaskParams.Take(8).ToArray());
            task.State = GateMemOpState.Quit;
            task.Task.State = TaskState.ErrorStop;
            SetDataLongCommandBusy = null;
            break;
          }
          for (int i = 0; i < countByte; i += 2)
          {
            ushData[i] = task.Task.TaskParams[dataStart + i + 1];
            ushData[i + 1] = task.Task.TaskParams[dataStart + i];
          }
          try
          {
            // As with the long read, Protocol must be a ModbusRTUProtocolDep3, or the cast throws
            // an exception this catch does not handle.
            byte[] zp = ((ModbusRTUProtocolDep3)Protocol).ModbusMultipleForceRegistersMyFuncLong((byte)task.Task.Address, firstAddr, count, ushData);
            switch (Protocol.Message)
            {
              case ProtocolMsg.CommandExecuted:
                if (zp != null)
                {
                  TaskParams[task].CurLen += count;
                }
                if (TaskParams[task].CurLen >= count1)
                {
                  task.Task.ReturnMessage = Messages.MSG_TO_MEM_DATA_WRITE;
                  task.Task.TaskResult.Clear();
                  task.State = GateMemOpState.Quit;
                }
                break;
              case ProtocolMsg.CommandTimeout:
                task.Task.TimeOuts++;
                if (task.Task.TimeOuts >= Owner.Owner.LineOptions.RepeatsCount)
                {
                  task.State = GateMemOpState.Quit;
                  task.Task.State = TaskState.Timeouted;
                }
                break;
            }
          }
          catch (ModbusException)
          {
            task.Task.ReturnMessage = Messages.MSG_TO_MEM_DATA_WRITE_ADDRESS_OR_SIZE_ERROR;
            task.Task.TaskResult.Clear();
            task.Task.TaskResult.AddRange(task.Task.TaskParams.Take(8).ToArray());
            task.State = GateMemOpState.Quit;
            task.Task.State = TaskState.ErrorStop;
            SetDataLongCommandBusy = null;
          }
          break;
        case GateMemOpState.Quit:
          task.Task.State = TaskState.Stopped;
          SetDataLongCommandBusy = null;
          Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Melrevio.Gate.Properties.Resources.GateMemManager_ExecuteSetData___0, task.Command, BitConverter.ToUInt32(task.Task.TaskParams, 0), BitConverter.ToUInt16(task.Task.TaskParams, 4)));
          break;
      }
    }

    /// <summary>
    /// Drops the job for delTask and frees any slot it holds, without changing the BaseTask's
    /// state. A task with no job is ignored.
    /// </summary>
    internal void TryStopTask(BaseTask delTask)
    {
      GateMemTask task = Tasks.Find(t => t.Task == delTask);
      if (task == null) return;
      Tasks.Remove(task);
      FreeFromBusy(task);
      Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Melrevio.Gate.Properties.Resources.GateMemManager_TryStopTask_, task.Task.GetClientTaskIDs(), task.Task.Address, Tasks.Count));
    }

    /// <summary>
    /// Clears every busy slot held by this job. A job can claim only its own command's slot, but
    /// all four slots are checked.
    /// </summary>
    private void FreeFromBusy(GateMemTask task)
    {
      if (task == null) return;
      if (GetDataCommandBusy == task) GetDataCommandBusy = null;
      if (SetDataCommandBusy == task) SetDataCommandBusy = null;
      if (GetDataLongCommandBusy == task) GetDataLongCommandBusy = null;
      if (SetDataLongCommandBusy == task) SetDataLongCommandBusy = null;
    }

    /// <summary>
    /// True while a job for this BaseTask is still listed, meaning it was added and not yet purged
    /// or stopped.
    /// </summary>
    internal bool Exists(BaseTask task)
    {
      return Tasks.Find(t => t.Task == task) != null;
    }
  }
}
