/*
 * Runs registrator reads for Modbus terminals as per-task state machines that move one step on
 * each DoWork call. AddTask wraps a BaseTask in a GateRegTask. DoWork finds that wrapper, and
 * ExecuteRegTask sends it either to the CmdGetReg machine or to the CmdGetReg3001 machine, which
 * also serves the file variant; each step sends at most one Modbus read or write and then picks
 * the next GateRegOpState. Progress for each task lives in TaskParams, while the parsed command,
 * the Protocol and the two busy slots are shared, so at most one task per machine is stepped at a
 * time. A task leaves the list in the DoWork call where its BaseTask is Stopped, ErrorStop or
 * Timeouted and its own state is REG_QUIT.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melrevio.ARMLib.Registrator.RegParser;
using static Melrevio.Common.Types;
using Melrevio.Gate.DeviceProtocols;
using Melrevio.Gate.DeviceProtocols.Modbus;
using Melrevio.Gate.DeviceProtocols.Modbus.RTU;
using Melrevio.Gate.Properties;
using Melrevio.Gate.RegManager;
using Melrevio.Gate.TaskManager;
using Melrevio.Gate.Exceptions;
using Melrevio.UUtils;
using NLog;

namespace Melrevio.Gate.RegManager
{
    /// <summary>
    /// Holds the shared command state and the task lists for both machines. No member takes a lock,
    /// so the lists, the dictionary and the busy slots are read and written directly by whichever
    /// caller enters.
    /// </summary>
    internal class RegistratorManager
    {
        /// <summary>
        /// Parsed CmdGetReg parameters, rebuilt from the TaskParams bytes whenever a task leaves
        /// REG_IDLE. One instance is enough because GetRegCommandBusy lets only one CmdGetReg task
        /// be stepped at a time.
        /// </summary>
        private RegCommand Command;
        /// <summary>
        /// Parsed parameters of the 3001 command, rebuilt at each 3001 task setup and shared in the
        /// same way under GetReg3001CommandBusy.
        /// </summary>
        private RegCommand3001 Command3001;

        /// <summary>
        /// Scratch list of tasks found finished in the current DoWork call. It gets at most one
        /// entry per call and is emptied at the end of that call.
        /// </summary>
        private readonly List<GateRegTask> ExecutedTasks = new List<GateRegTask>();
        /// <summary>
        /// Task that owns the 3001 machine, shared by CmdGetReg3001 and CmdGetReg3001File. It is
        /// set when such a task leaves REG_IDLE and cleared in REG_QUIT, after a non-file
        /// REG_WRITE_READED_COUNT, in the write-step catch blocks and by FreeFromBusy.
        /// </summary>
        private GateRegTask GetReg3001CommandBusy;
        /// <summary>
        /// Owner of the CmdGetReg machine; while it names another task, ExecuteRegTask skips every
        /// other CmdGetReg task.
        /// </summary>
        private GateRegTask GetRegCommandBusy;
        /// <summary>
        /// Byte budget for one read. It starts at 250 and is replaced by the protocol's
        /// MaxSendByteCommand when an owner is set. SetActionProtocolMessage rounds it down to
        /// whole events, and the 3001 info read caps each chunk at it.
        /// </summary>
        private int MaxSendByteCount = 250;
        /// <summary>
        /// Owner's protocol as a ModbusDeviceProtocol. The write steps and the long-address reads
        /// cast it on, through object, to ModbusRTUProtocolDep3; by C# rules that cast throws
        /// InvalidCastException if the instance is of another type.
        /// </summary>
        private ModbusDeviceProtocol Protocol;

        /// <summary>
        /// Each entry is created when a task leaves REG_IDLE. Entries of tasks that are no longer
        /// registered are removed at that moment.
        /// </summary>
        private readonly Dictionary<GateRegTask, RegOpParams> TaskParams =
            new Dictionary<GateRegTask, RegOpParams>();

        /// <summary>
        /// Registered tasks in the order AddTask received them. Lookups match on the wrapped
        /// BaseTask, and AddTask's Idle check keeps a BaseTask from being added twice while it is
        /// in Work.
        /// </summary>
        private readonly List<GateRegTask> Tasks = new List<GateRegTask>();

        private ModbusGateTaskManager m_Owner;

        /// <summary>
        /// Assigns through the Owner setter, so Protocol and MaxSendByteCount are filled here, and
        /// a protocol that is not a ModbusDeviceProtocol makes construction throw GateException.
        /// </summary>
        public RegistratorManager(ModbusGateTaskManager owner)
        {
            Owner = owner;
        }

        /// <summary>
        /// Owner.Owner is used throughout for logging, for looking up terminals by address and for
        /// the line's RepeatsCount.
        /// </summary>
        private ModbusGateTaskManager Owner
        {
            get { return m_Owner; }
            set
            {
                m_Owner = value;

                // A null owner leaves Protocol and MaxSendByteCount unchanged; from the
                // constructor that means a null Protocol and the 250-byte default.
                if (m_Owner == null) return;
                Protocol = m_Owner.Protocol as ModbusDeviceProtocol;
                if (Protocol == null)
                    throw new GateException(Resources.RegistratorManager_Owner__RegistratorManager_cs__ErrorGetProtocol);
                MaxSendByteCount = Protocol.MaxSendByteCommand;
            }
        }

        /// <summary>
        /// Accepts only tasks in TaskState.Idle and silently ignores any other, so a BaseTask that
        /// was already added, and is now in Work, is not added again. FileMethod marks the
        /// CmdGetReg3001File variant, which shares the 3001 machine but ends in REG_SEND_FILE.
        /// </summary>
        public void AddTask(BaseTask task, GateRegCommand command)
        {
            if (task.State != TaskState.Idle) return;
            task.State = TaskState.Work;
            Tasks.Add(new GateRegTask(task, command)
                          {
                              FileMethod = command == GateRegCommand.CmdGetReg3001File
                          });
            Owner.Owner.AppendToLog(LogLevel.Trace,
                                    string.Format(Resources.RegistratorManager_AddTask,task.GetClientTaskIDs(), command));
        }

        /// <summary>
        /// Moves the given task on by one step, then removes it if it has finished. A BaseTask that
        /// is not in Tasks is ignored.
        /// </summary>
        public void DoWork(BaseTask t)
        {
            GateRegTask regTask = Tasks.Find(tsk => tsk.Task == t);
            if (regTask != null)
            {
                ExecuteRegTask(regTask);
                // CanBeDone is checked after every call, even when a busy slot kept the step from
                // running. A false value turns the task into an ErrorStop at REG_QUIT, which the
                // check below removes in this same call.
                if (!regTask.Task.CanBeDone)
                {
                    regTask.State = GateRegOpState.REG_QUIT;
                    regTask.Task.State = TaskState.ErrorStop;
                    FreeFromBusy(regTask);
                }
                // Both conditions are needed. A step may set REG_QUIT while the BaseTask is still
                // in Work, as REG_SEND_FILE does, and such a task stays listed until a later
                // REG_QUIT case marks it Stopped. Timeout, protocol-error and CanBeDone paths set
                // both at once, so those tasks are removed here without their REG_QUIT case
                // running.
                if ((regTask.Task.State == TaskState.Stopped ||
                     regTask.Task.State == TaskState.ErrorStop ||
                     regTask.Task.State == TaskState.Timeouted)
                    && regTask.State == GateRegOpState.REG_QUIT)
                {
                    ExecutedTasks.Add(regTask);
                    Owner.Owner.AppendToLog(LogLevel.Trace,
                                            string.Format(Resources.RegistratorManager_DoWork_1,
                                                          regTask.Task.GetClientTaskIDs(), regTask.Command,
                                                          regTask.State));
                }
            }
            // Removal happens after the step, so the task's TaskParams entry exists for the whole
            // step. Removal also frees any busy slot the task still holds, so a waiting task of
            // the same kind can start on its next call.
            foreach (GateRegTask taskToRemove in ExecutedTasks)
            {
                if (Tasks.Contains(taskToRemove)) Tasks.Remove(taskToRemove);
                if (TaskParams.ContainsKey(taskToRemove)) TaskParams.Remove(taskToRemove);
                FreeFromBusy(taskToRemove);
            }
            ExecutedTasks.Clear();
        }

        /// <summary>
        /// Steps the task only when its command's busy slot is free or already held by this task. A
        /// waiting task gets no step, no Modbus traffic and no timeout count. Commands other than
        /// the three listed are never stepped.
        /// </summary>
        private void ExecuteRegTask(GateRegTask task)
        {
            switch (task.Command)
            {
                case GateRegCommand.CmdGetReg:
                    if (GetRegCommandBusy == null || GetRegCommandBusy == task) ExecuteGetRegCmdTask(task);
                    break;
                case GateRegCommand.CmdGetReg3001:
                case GateRegCommand.CmdGetReg3001File:
                    if (GetReg3001CommandBusy == null || GetReg3001CommandBusy == task) ExecuteGetReg3001CmdTask(task);
                    break;
            }
        }

        /// <summary>
        /// Reads the next chunk of new events for REG_READ_NEW_DATA and appends them to the task's
        /// registrator. The state stays REG_READ_NEW_DATA until every announced event has arrived,
        /// so each call moves one chunk. CurrentSlicesOffset is a register offset from
        /// reg_begin_addr that REG_READ_NEW sets to 0 before the first chunk.
        /// </summary>
        public void SetActionProtocolMessage(GateRegTask task, bool isCommand3001 = true)
        {
            try
            {
                // The progress message and the cleared interim result are what a caller sees while
                // the chunked read runs.
                task.Task.MiddleReturnMessage = Messages.ACTION_IN_PROGRESS;
                task.Task.MiddleTaskResult.Clear();

                // The start address is the base plus the registers read so far; for example, base
                // 1000 after two chunks of 120 registers gives 1240.
                int beginAddr = isCommand3001 ? Command3001.reg_begin_addr + TaskParams[task].CurrentSlicesOffset : (ushort)(Command.reg_begin_addr + TaskParams[task].CurrentSlicesOffset);
                // Register count is the byte budget rounded down to whole events, then halved.
                // With MaxSendByteCount 250 and EventSize 16: 250/16 = 15 events, 15*16 = 240
                // bytes, 120 registers. Integer division runs left to right, so an event larger
                // than the budget gives 0.
                ushort count = (ushort)(MaxSendByteCount / TaskParams[task].Registrator.EventSize * TaskParams[task].Registrator.EventSize/2);
                // Capped at what is still outstanding: with AllSlicesSize at 48 bytes, only 24
                // registers are requested, so the last read asks only for the remaining events.
                if (count > TaskParams[task].AllSlicesSize/2) count = (ushort)(TaskParams[task].AllSlicesSize/2);
                // The offset is advanced only after a successful read, by the requested count.
                // Addresses of 65536 or more do not fit the 16-bit Modbus address field, so only
                // the 3001 path switches to the long-address read. The CmdGetReg path always
                // truncates to ushort.
                var output2 = isCommand3001 && beginAddr >= 65536 ?((ModbusRTUProtocolDep3) (object)Protocol).ReadHoldingRegistersLong(
                        (byte)task.Task.Address, (uint)beginAddr, count)
                        : Protocol.ReadHoldingRegisters((byte)task.Task.Address, (ushort)beginAddr, count);

                // The protocol reports the outcome through Message. Any value other than the two
                // handled leaves the state alone, so the same chunk is read again on the next
                // call.
                switch (Protocol.Message)
                {
                    case ProtocolMsg.CommandExecuted:
                        if (output2 != null)
                        {
                            TaskParams[task].CurrentSlicesOffset += count;
                            // The offset is already advanced, so a failure while parsing this
                            // reply would not make the same registers be read again.
                            var bytes = Utils.UShortArrayToByteArray(output2);
                            int pos = 0;
                            // Splits the reply into EventSize-byte events at pos 0, EventSize,
                            // 2*EventSize and so on. The AllSlicesSize test stops the loop once
                            // every announced byte is used up, so extra whole events in a reply
                            // are not added.
                            for (int i = 0; i < bytes.Length / TaskParams[task].Registrator.EventSize && TaskParams[task].AllSlicesSize > 0 ; i++)
                            {
                                TaskParams[task].Registrator.AddEvent(bytes, TaskParams[task].Registrator.EventSize, pos);
                                // ReadedSliceCount counts events, and AllSlicesSize counts bytes
                                // still owed; both move by one event per pass.
                                TaskParams[task].ReadedSliceCount++;
                                TaskParams[task].AllSlicesSize -= TaskParams[task].Registrator.EventSize;
                                pos += TaskParams[task].Registrator.EventSize;
                            }
                            // Once every announced event is stored, the terminal's new-event
                            // counter is cleared next. A shortfall keeps REG_READ_NEW_DATA for
                            // another chunk.
                            if (TaskParams[task].NewSlicesCount <= TaskParams[task].ReadedSliceCount)
                                task.State = GateRegOpState.REG_CLEAR_NEW;
                        }
                        break;
                    case ProtocolMsg.CommandTimeout:
                        // TimeOuts is never reset in this class, so the limit counts timeouts over
                        // all steps of the task, not per step. Below the limit the state is kept,
                        // and the step is retried on the next call.
                        task.Task.TimeOuts++;
                        if (task.Task.TimeOuts >= (int)Owner.Owner.LineOptions.RepeatsCount)
                        {
                            task.State = GateRegOpState.REG_QUIT;
                            task.Task.State = TaskState.Timeouted;
                            task.Task.ReturnMessage = Messages.TERMINAL_IS_NOT_RESPONDING;
                        }
                        break;
                }
            }
            catch (ModbusException)
            {
                // A protocol error ends the task. TaskResult gets 8 bytes made from TaskParams
                // bytes 0, 1, 4 and 5 with zero pairs between them, and the task is left as
                // ErrorStop at REG_QUIT for DoWork to remove.
                task.Task.ReturnMessage = Messages.PROTOCOL_ERROR;
                task.Task.TaskResult.Clear();
                task.Task.TaskResult.AddRange(new byte[]
                                                  {
                                                      task.Task.TaskParams[0], task.Task.TaskParams[1], 0, 0,
                                                      task.Task.TaskParams[4], task.Task.TaskParams[5], 0, 0
                                                  });
                task.State = GateRegOpState.REG_QUIT;
                task.Task.State = TaskState.ErrorStop;
            }
        }

        /// <summary>
        /// CmdGetReg machine. From REG_CHECK_READED_COUNT the path goes either through
        /// REG_FIX_READED_COUNT, or through REG_INIT_NEXT_POS, REG_CLEAR_GLOBAL_POINTER and
        /// REG_INIT_READED_COUNT, and both reach REG_READ_NEW. New events are then read in chunks,
        /// the counter is cleared and the tail is saved, and REG_READ_NEW repeats until the
        /// terminal reports zero new events. REG_SEND_EVENTS and REG_WRITE_READED_COUNT then finish
        /// the task.
        /// </summary>
        public void ExecuteGetRegCmdTask(GateRegTask task)
        {
            // The terminal is looked up on every call, so an address with no terminal ends the
            // task at the check below whatever the current state.
            GateTerminal gateTerminal = Owner.Owner.GetTerminalByAddress(task.Task.Address);
            // Setup runs once per task, and in the same call the switch below already performs the
            // first step.
            if (task.State == GateRegOpState.REG_IDLE)
            {
                // Starting a task drops the parameters of tasks that are no longer registered.
                foreach (var key in TaskParams.Keys.Where(k => !Tasks.Contains(k)).ToList()) TaskParams.Remove(key);
                // Dictionary.Add throws ArgumentException if this task already has an entry.
                TaskParams.Add(task, new RegOpParams());
                // The slot is claimed before any request is sent, so other CmdGetReg tasks wait
                // from this call on.
                GetRegCommandBusy = task;

                TaskParams[task].CurrentSlicesOffset = 0;
                TaskParams[task].RegReseted = false;
                TaskParams[task].NewSlicesCount = 0;
                // A new command object for each task, so the parsed values of an earlier task do
                // not carry over.
                Command = new RegCommand();
                Command.Init();
                //передаем параметры команды в структуру
                if (gateTerminal != null)
                {
                    // The terminal's own registrator is taken first, and it may be null.
                    TaskParams[task].Registrator = gateTerminal.GateRegistrator;
                    // The flag is true exactly when the terminal has no registrator. A
                    // TermRegistrator3 with 0 as its last argument is then made for this task only
                    // and not stored on the terminal, which is also why the log line below is
                    // skipped in that case.
                    var fileExists = gateTerminal.GateRegistrator == null;

                    if (fileExists)
                    {
                        // The path is BasePath, a backslash, then the CZG_NAME_ file name without
                        // its extension plus .reg3; for BasePath base and name T1.xml that gives
                        // base\T1.reg3.
                        var regfilename = string.Format("{0}\\{1}.reg3", gateTerminal.BasePath,Path.GetFileNameWithoutExtension(gateTerminal.TerminalInfo.CZG_NAME_));
                        TaskParams[task].Registrator=new TermRegistrator3(regfilename, gateTerminal, 0);
                        TaskParams[task].ReadedSliceCount = 0;
                    }

                    if (gateTerminal.GateRegistrator != null)
                         Owner.Owner.AppendToLog(LogLevel.Debug,string.Format(Resources.RegistratorManager_ExecuteGetRegCmdTask___0, task.Command, gateTerminal.GateRegistrator.RegFileName));
                }

                // TaskParams layout for CmdGetReg in host byte order: u16 at 0, u16 at 2, u32 at
                // 4, u16 at 8, u16 at 10, u16 at 12. An array shorter than 14 bytes makes
                // BitConverter throw ArgumentException.
                Command.term_addr = (byte)task.Task.Address;
                Command.command = (byte)task.Task.Command;
                Command.reg_begin_addr = BitConverter.ToUInt16(task.Task.TaskParams, 0);
                Command.new_slice_count_addr = BitConverter.ToUInt16(task.Task.TaskParams, 2);
                Command.slice_pos = BitConverter.ToUInt32(task.Task.TaskParams, 4);
                Command.reg_global_pointer = BitConverter.ToUInt16(task.Task.TaskParams, 8);
                Command.get_all_slices = BitConverter.ToUInt16(task.Task.TaskParams, 10);
                Command.reg_info = BitConverter.ToUInt16(task.Task.TaskParams, 12);
                // Fixed at 32; the info reads below also request a literal 32 registers.
                Command.reg_info_size = 32;

                // When the terminal is unknown, Registrator is never assigned, so these lines run
                // only when a terminal is found.
                if (gateTerminal != null)
                {
                // Gives the registrator its event size and the terminal addresses. After that, a
                // nonzero slice_pos from the request is replaced by the registrator's stored
                // readed_events_count, and 0 stays 0. When get_all_slices is 0, REG_SEND_EVENTS
                // later sends readed_events_count minus slice_pos events.
                TaskParams[task].Registrator.EventSize = RegEventStruct.RegEventSize;
                TaskParams[task].Registrator.RegAddr = Command.reg_begin_addr;
                TaskParams[task].Registrator.NewEventsCountAddr = Command.new_slice_count_addr;
                TaskParams[task].Registrator.RegInfoAddr = Command.reg_info;
                TaskParams[task].Registrator.RegInfoSize = Command.reg_info_size;

                //Команда cmd_get_reg обрабатывает параметр slice_pos как размер регистратора полученный последним.
                if (Command.slice_pos != 0)
                    Command.slice_pos = (uint)TaskParams[task].Registrator.Header.readed_events_count;
                }

                // First step, which the switch below runs in this same call.
                task.State = GateRegOpState.REG_CHECK_READED_COUNT;
            }
            #region nac
            // Checked on every call, not only at setup. With no terminal the registrator is never
            // set, so the switch goes straight to REG_QUIT, and MiddleTaskResult carries the
            // address as two bytes.
            if (gateTerminal == null)
            {
                task.Task.ReturnMessage = Messages.ECHO_ERROR_UNKNOWN_TERMINAL;
                task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes((ushort)task.Task.Address));
                task.State = GateRegOpState.REG_QUIT;
            }

            switch (task.State)
            {
                // These four states share one read of 32 registers at reg_info; the inner switch
                // decides what the counter read means in each state.
                case GateRegOpState.REG_CHECK_READED_COUNT:
                case GateRegOpState.REG_WRITE_READED_COUNT:
                case GateRegOpState.REG_INIT_NEXT_POS:
                case GateRegOpState.REG_INIT_READED_COUNT:
                    try
                    {
                        //Считыватель регистратора
                        task.Task.MiddleReturnMessage = Messages.ACTION_IN_PROGRESS;
                        task.Task.MiddleTaskResult.Clear();
                        TaskParams[task].CurrentSlicesOffset = 0;

                        ushort readStartAddress = Command.reg_info;

                        // Addresses here are 16-bit, as this machine parses them.
                        ushort[] output =Protocol.ReadHoldingRegisters((byte)task.Task.Address, readStartAddress, 32);

                        switch (Protocol.Message)
                        {
                            case ProtocolMsg.CommandExecuted:
                                if (output != null)
                                {
                                    // The first two registers form a 32-bit counter, with the
                                    // first register as the low half on a little-endian host:
                                    // output[0] = 5 and output[1] = 1 give 65541.
                                    var readReadedCount = BitConverter.ToInt32(
                                            new[]
                                                {
                                                    BitConverter.GetBytes(output[0])[0],
                                                    BitConverter.GetBytes(output[0])[1],
                                                    BitConverter.GetBytes(output[1])[0],
                                                    BitConverter.GetBytes(output[1])[1]
                                                },
                                            0);

                                    switch (task.State)
                                    {
                                        case GateRegOpState.REG_CHECK_READED_COUNT:

                                            // A mismatch with the registrator's own counter goes
                                            // to REG_FIX_READED_COUNT. A match goes to
                                            // REG_INIT_NEXT_POS and from there to clearing the
                                            // global pointer.
                                            task.State = readReadedCount != TaskParams[task].Registrator.GetUserCounter()
                                                             ? GateRegOpState.REG_FIX_READED_COUNT
                                                             : GateRegOpState.REG_INIT_NEXT_POS;
                                            break;
                                        case GateRegOpState.REG_WRITE_READED_COUNT:
                                            // Final step: stores the counter, applies the header's
                                            // next_pos again, and marks the task Stopped at
                                            // REG_QUIT, so DoWork removes it in this call.
                                            TaskParams[task].Registrator.Readedevents = readReadedCount;
                                            TaskParams[task].Registrator.setNextPos(
                                                TaskParams[task].Registrator.Header.next_pos);
                                            task.Task.State = TaskState.Stopped;
                                            task.State = GateRegOpState.REG_QUIT;
                                            if (gateTerminal != null && gateTerminal.GateRegistrator != null)
                                                Owner.Owner.AppendToLog(LogLevel.Debug,
                                                                        string.Format(
                                                                            Resources.RegistratorManager_ExecuteGetRegCmdTask___1,
                                                                            task.Command,
                                                                            gateTerminal.GateRegistrator.RegFileName));
                                            break;
                                        case GateRegOpState.REG_INIT_NEXT_POS:
                                            // The counter is kept before the global pointer is
                                            // cleared, so the registrator holds the value read
                                            // before the reset.
                                            TaskParams[task].Registrator.Readedevents = readReadedCount;
                                            task.State = GateRegOpState.REG_CLEAR_GLOBAL_POINTER;
                                            break;
                                        case GateRegOpState.REG_INIT_READED_COUNT:
                                            // After the reset the counter is read again, and the
                                            // read of new events follows.
                                            TaskParams[task].Registrator.Readedevents = readReadedCount;
                                            task.State = GateRegOpState.REG_READ_NEW;
                                            break;
                                    }
                                }
                                break;
                            case ProtocolMsg.CommandTimeout:
                                // Same retry rule as in SetActionProtocolMessage: below
                                // RepeatsCount the state is kept for a retry.
                                task.Task.TimeOuts++;
                                if (task.Task.TimeOuts >= (int)Owner.Owner.LineOptions.RepeatsCount)
                                {
                                    task.State = GateRegOpState.REG_QUIT;
                                    task.Task.State = TaskState.Timeouted;
                                    task.Task.ReturnMessage = Messages.TERMINAL_IS_NOT_RESPONDING;
                                }
                                break;
                        }
                    }
                    catch (ModbusException)
                    {
                        task.Task.ReturnMessage = Messages.PROTOCOL_ERROR;
                        task.Task.TaskResult.Clear();
                        task.Task.TaskResult.AddRange(new byte[]
                                                          {
                                                              task.Task.TaskParams[0], task.Task.TaskParams[1], 0, 0,
                                                              task.Task.TaskParams[4], task.Task.TaskParams[5], 0, 0
                                                          });
                        task.State = GateRegOpState.REG_QUIT;
                        task.Task.State = TaskState.ErrorStop;
                    }
                    break;

                case GateRegOpState.REG_CLEAR_GLOBAL_POINTER:

                    task.Task.MiddleReturnMessage = Messages.ACTION_IN_PROGRESS;
                    task.Task.MiddleTaskResult.Clear();
                    TaskParams[task].CurrentSlicesOffset = 0;
                    // Writes one register of two zero bytes at reg_global_pointer.
                    var cur_begin_addr = Command.reg_global_pointer;
                    var toReg = new byte[2];
                    try
                    {
                        // The write function exists only on ModbusRTUProtocolDep3, hence the cast
                        // through object.
                        byte[] writeToReg =((ModbusRTUProtocolDep3)(object)Protocol).ModbusMultipleForceRegistersMyFunc((byte)task.Task.Address,cur_begin_addr , 1, toReg);

                        switch (Protocol.Message)
                        {
                            case ProtocolMsg.CommandExecuted:
                                if (writeToReg != null)
                                {
                                    // After the write the registrator is reinitialised with 0, 0,
                                    // and RegReseted is set; REG_SEND_EVENTS reports it as 1 in
                                    // its header.
                                    TaskParams[task].Registrator.ReInitRegFile(0, 0);
                                    task.State = GateRegOpState.REG_INIT_READED_COUNT;
                                    TaskParams[task].RegInfoBuf.Clear();
                                    TaskParams[task].RegReseted = true;
                                }
                                break;
                            case ProtocolMsg.CommandTimeout:
                                task.Task.TimeOuts++;
                                if (task.Task.TimeOuts >= (int)Owner.Owner.LineOptions.RepeatsCount)
                                {
                                    task.State = GateRegOpState.REG_QUIT;
                                    task.Task.State = TaskState.Timeouted;
                                    task.Task.ReturnMessage = Messages.TERMINAL_IS_NOT_RESPONDING;
                                }
                                break;
                        }
                    }
                    catch (ModbusException)
                    {
                        // A write failure reports PGE_READ_VOID_VALUE_ERROR with the first 8
                        // TaskParams bytes (fewer if the array is shorter, since Take stops at the
                        // end) and releases the slot at once.
                        task.Task.ReturnMessage = Messages.PGE_READ_VOID_VALUE_ERROR;
                        task.Task.TaskResult.Clear();
                        task.Task.TaskResult.AddRange(task.Task.TaskParams.Take(8).ToArray());
                        task.State = GateRegOpState.REG_QUIT;
                        task.Task.State = TaskState.ErrorStop;
                        GetRegCommandBusy = null;
                    }
                    break;
                case GateRegOpState.REG_CLEAR_NEW:

                    task.Task.MiddleReturnMessage = Messages.ACTION_IN_PROGRESS;
                    task.Task.MiddleTaskResult.Clear();
                    TaskParams[task].CurrentSlicesOffset = 0;
                    // Writes zero to the new-event counter. ProtocolMessageToTaskState then moves
                    // to REG_FIX_READED_COUNT, so each batch of new events is saved before
                    // REG_READ_NEW asks again.
                    var cur_addr = Command.new_slice_count_addr;
                    var writeN = new byte[2];
                    try
                    {
                        byte[] output2 =((ModbusRTUProtocolDep3)(object)Protocol).ModbusMultipleForceRegistersMyFunc((byte)task.Task.Address,cur_addr, 1, writeN);
                        ProtocolMessageToTaskState(task, output2);                        
                    }
                    catch (ModbusException)
                    {
                        task.Task.ReturnMessage = Messages.PGE_READ_VOID_VALUE_ERROR;
                        task.Task.TaskResult.Clear();
                        task.Task.TaskResult.AddRange(task.Task.TaskParams.Take(8).ToArray());
                        task.State = GateRegOpState.REG_QUIT;
                        task.Task.State = TaskState.ErrorStop;
                        GetRegCommandBusy = null;
                    }
                    break;
                // Reads the info block again, saves the registrator's last NewSlicesCount events,
                // stores the counter and next_pos, then asks for new events again. On the first
                // visit after setup, NewSlicesCount is still 0.
                case GateRegOpState.REG_FIX_READED_COUNT:

                    try
                    {
                        task.Task.MiddleReturnMessage = Messages.ACTION_IN_PROGRESS;
                        task.Task.MiddleTaskResult.Clear();
                        TaskParams[task].CurrentSlicesOffset = 0;
                        ushort readStartAddress = Command.reg_info;

                        ushort[] output =Protocol.ReadHoldingRegisters((byte)task.Task.Address, readStartAddress, 32);

                        switch (Protocol.Message)
                        {
                            case ProtocolMsg.CommandExecuted:
                                if (output != null)
                                {
                                    var readReadedCount = BitConverter.ToInt32(
                                            new[]
                                                {
                                                    BitConverter.GetBytes(output[0])[0],
                                                    BitConverter.GetBytes(output[0])[1],
                                                    BitConverter.GetBytes(output[1])[0],
                                                    BitConverter.GetBytes(output[1])[1]
                                                },
                                            0);
                                    TaskParams[task].Registrator.SaveToFileNLastEvents("", TaskParams[task].NewSlicesCount);
                                    TaskParams[task].Registrator.Readedevents = readReadedCount;
                                    TaskParams[task].Registrator.setNextPos(TaskParams[task].Registrator.Header.next_pos);
                                    task.State = GateRegOpState.REG_READ_NEW;
                                }
                                break;
                            case ProtocolMsg.CommandTimeout:
                                task.Task.TimeOuts++;
                                if (task.Task.TimeOuts >=
                                    (int)Owner.Owner.LineOptions.RepeatsCount)
                                {
                                    task.State = GateRegOpState.REG_QUIT;
                                    task.Task.State = TaskState.Timeouted;
                                    task.Task.ReturnMessage = Messages.TERMINAL_IS_NOT_RESPONDING;
                                }
                                break;
                        }
                    }
                    catch (ModbusException)
                    {
                        task.Task.ReturnMessage = Messages.PROTOCOL_ERROR;
                        task.Task.TaskResult.Clear();
                        task.Task.TaskResult.AddRange(new byte[]
                                                          {
                                                              task.Task.TaskParams[0], task.Task.TaskParams[1], 0, 0,
                                                              task.Task.TaskParams[4], task.Task.TaskParams[5], 0, 0
                                                          });
                        task.State = GateRegOpState.REG_QUIT;
                        task.Task.State = TaskState.ErrorStop;
                    }
                    break;
                case GateRegOpState.REG_READ_NEW:
                    try
                    {
                        task.Task.MiddleReturnMessage = Messages.ACTION_IN_PROGRESS;
                        task.Task.MiddleTaskResult.Clear();
                        TaskParams[task].CurrentSlicesOffset = 0;
                        // One register at new_slice_count_addr holds the number of new events.
                        var readSliceCount = Command.new_slice_count_addr;
                        var count = Protocol.ReadHoldingRegisters((byte)task.Task.Address, readSliceCount, 1);

                        switch (Protocol.Message)
                        {
                            case ProtocolMsg.CommandExecuted:
                                if (count != null)
                                {
                                    var newSliceCount = count[0];
                                    TaskParams[task].NewSlicesCount = newSliceCount;
                                    // Byte total of the new events; for example, 3 events of 16
                                    // bytes give 48, which SetActionProtocolMessage counts down.
                                    TaskParams[task].AllSlicesSize = newSliceCount * TaskParams[task].Registrator.EventSize;
                                    TaskParams[task].ReadedSliceCount = 0;

                                    // Zero new events ends the read loop and moves to building the
                                    // result.
                                    task.State = newSliceCount == 0
                                                     ? GateRegOpState.REG_SEND_EVENTS
                                                     : GateRegOpState.REG_READ_NEW_DATA;
                                }
                                break;
                            case ProtocolMsg.CommandTimeout:
                                task.Task.TimeOuts++;
                                if (task.Task.TimeOuts >= (int)Owner.Owner.LineOptions.RepeatsCount)
                                {
                                    task.State = GateRegOpState.REG_QUIT;
                                    task.Task.State = TaskState.Timeouted;
                                    task.Task.ReturnMessage = Messages.TERMINAL_IS_NOT_RESPONDING;
                                }
                                break;
                        }
                    }
                    catch (ModbusException)
                    {
                        task.Task.ReturnMessage = Messages.PROTOCOL_ERROR;
                        task.Task.TaskResult.Clear();
                        task.Task.TaskResult.AddRange(new byte[]
                                                          {
                                                              task.Task.TaskParams[0], task.Task.TaskParams[1], 0, 0,
                                                              task.Task.TaskParams[4], task.Task.TaskParams[5], 0, 0
                                                          });
                        task.State = GateRegOpState.REG_QUIT;
                        task.Task.State = TaskState.ErrorStop;
                    }
                    break;
                case GateRegOpState.REG_READ_NEW_DATA:
                    // false selects the 16-bit base address in Command instead of Command3001.
                    SetActionProtocolMessage(task, false);
                    break;

                // Builds the result in MiddleTaskResult: a 4-byte readed_events_count, a 2-byte
                // reset flag that is 1 after REG_CLEAR_GLOBAL_POINTER ran, then the vectors of the
                // selected events in list order.
                case GateRegOpState.REG_SEND_EVENTS:
                    task.Task.MiddleReturnMessage = Messages.ACTION_IN_PROGRESS;
                    task.Task.MiddleTaskResult.Clear();
                    task.Task.MiddleReturnMessage = Messages.REG_READ_EVENTS_START_MSG;
                    int sizeUserEventsCount = TaskParams[task].Registrator.Header.readed_events_count;// количество считанных событий из регистратора
                    task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(sizeUserEventsCount));
                    task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(TaskParams[task].RegReseted? (ushort)1: (ushort)0));
                    int sizeUserEventsForSlice;
                    // With get_all_slices set, every stored event is sent; otherwise the count is
                    // readed_events_count minus slice_pos, capped at the list size.
                    if (Command.get_all_slices != 0)
                        sizeUserEventsForSlice = TaskParams[task].Registrator.EventList.Count;
                    else
                    {
                        // Example: 120 - 100 = 20 of 30 stored events, so indices 10 to 29 are
                        // sent. If slice_pos is larger than the counter the difference is
                        // negative, the start index lies past the end, and no events are sent.
                        sizeUserEventsForSlice = (sizeUserEventsCount - (int)Command.slice_pos);
                        if (sizeUserEventsForSlice > TaskParams[task].Registrator.EventList.Count)
                            sizeUserEventsForSlice = TaskParams[task].Registrator.EventList.Count;
                    }

                    int CorrectPosForSlice = TaskParams[task].Registrator.EventList.Count - sizeUserEventsForSlice;
                    for (int i = CorrectPosForSlice; i < TaskParams[task].Registrator.EventList.Count; i++)
                    {
                        byte[] vector = TaskParams[task].Registrator.EventList[i].getEventVctor().ToArray();
                        task.Task.MiddleTaskResult.AddRange(vector);
                    }
                    TaskParams[task].RegInfoBuf.Clear();
                    // The counter is read once more before the task finishes.
                    task.State = GateRegOpState.REG_WRITE_READED_COUNT;
                    break;
                // Runs when a step earlier in this same call set REG_QUIT without finishing the
                // BaseTask, as the unknown-terminal check does.
                case GateRegOpState.REG_QUIT:
                    if (task.Task.State != TaskState.Stopped)
                    {
                        task.Task.ReturnMessage = Messages.ECHO_ERROR_COULD_NOT_READ;
                        if (gateTerminal != null && gateTerminal.GateRegistrator != null)
                            Owner.Owner.AppendToLog(NLog.LogLevel.Error,
                                                    string.Format(
                                                        Resources.RegistratorManager_ExecuteGetRegCmdTask___,
                                                        task.Command,


                                                        gateTerminal.GateRegistrator.RegFileName));
                    }
                    // Frees the slot and zeroes the read counters; this case does not change the
                    // BaseTask state.
                    GetRegCommandBusy = null;
                    TaskParams[task].NewSlicesCount = 0;
                    TaskParams[task].CurrentSlicesOffset = 0;
                    TaskParams[task].AllSlicesSize = 0;
                    break;
            }
            #endregion
        }

        /// <summary>
        /// CmdGetReg3001 machine, also used for the file variant. It starts at REG_CHECK_READ_SLICE
        /// and can reach 32-bit register addresses, switching to the long read and write calls at
        /// 65536 and above. Unlike CmdGetReg, it reads the info block in chunks, rebuilds the
        /// oldest slice from it after clearing the global pointer, and sends events in batches of
        /// up to 100 with progress messages. The file variant ends by returning the registrator
        /// file name instead.
        /// </summary>
        public void ExecuteGetReg3001CmdTask(GateRegTask task)
        {
            GateTerminal gateTerminal = Owner.Owner.GetTerminalByAddress(task.Task.Address);
            if (task.State == GateRegOpState.REG_IDLE)
            {
                // Same cleanup and Add rule as in the CmdGetReg setup.
                foreach (var key in TaskParams.Keys.Where(k => !Tasks.Contains(k)).ToList()) TaskParams.Remove(key);
                TaskParams.Add(task, new RegOpParams());
                // Claims the 3001 slot, which both 3001 commands share.
                GetReg3001CommandBusy = task;

                TaskParams[task].CurrentSlicesOffset = 0;
                TaskParams[task].RegReseted = false;
                TaskParams[task].NewSlicesCount = 0;
                Command3001 = new RegCommand3001();
                Command3001.Init();

                //передаем параметры команды в структуру
                Command3001.term_addr = (byte)task.Task.Address;
                Command3001.command = (byte)task.Task.Command;
                // TaskParams layout for the 3001 command in host byte order: i32 at 0, i32 at 4,
                // u32 at 8, i32 at 12, u16 at 16, i32 at 18, u16 at 22, and from 26 bytes on a u16
                // at 24. Fewer than 24 bytes makes BitConverter throw ArgumentException.
                Command3001.reg_begin_addr = BitConverter.ToInt32(task.Task.TaskParams, 0);
                Command3001.new_slice_count_addr = BitConverter.ToInt32(task.Task.TaskParams, 4);
                Command3001.slice_pos = BitConverter.ToUInt32(task.Task.TaskParams, 8);
                Command3001.reg_global_pointer = BitConverter.ToInt32(task.Task.TaskParams, 12);
                Command3001.get_all_slices = BitConverter.ToUInt16(task.Task.TaskParams, 16);
                Command3001.reg_info = BitConverter.ToInt32(task.Task.TaskParams, 18);
                Command3001.reg_info_size = BitConverter.ToUInt16(task.Task.TaskParams, 22);
                // With a shorter array, maxSliceSize keeps the value Init gave it.
                if (task.Task.TaskParams.Length >= 26)
                    Command3001.maxSliceSize = BitConverter.ToUInt16(task.Task.TaskParams, 24);

                if (gateTerminal != null)
                {
                    // A missing registrator is created from maxSliceSize and stored on the
                    // terminal, so later tasks for this terminal reuse it. Its path joins BasePath
                    // and the CZG_NAME_ file name with .reg3 through Path.Combine.
                    if (gateTerminal.GateRegistrator == null)
                    {
                        var regfilename = System.IO.Path.Combine(gateTerminal.BasePath, string.Format("{0}.reg3", System.IO.Path.GetFileNameWithoutExtension(gateTerminal.TerminalInfo.CZG_NAME_)));
                        gateTerminal.GateRegistrator = new TermRegistrator3(regfilename, gateTerminal, Command3001.maxSliceSize); 
                    }
                    Owner.Owner.AppendToLog(LogLevel.Debug, string.Format(Resources.RegistratorManager_ExecuteGetReg3001CmdTask___0, task.Command, gateTerminal.GateRegistrator.RegFileName));
                    TaskParams[task].ReadedSliceCount = 0;
                    TaskParams[task].Registrator = gateTerminal.GateRegistrator;
                }

                // When the terminal is unknown, Registrator is never assigned, so these lines run
                // only when a terminal is found.
                if (gateTerminal != null)
                {
                // Same address hand-over as in the CmdGetReg setup, here with 32-bit addresses.
                TaskParams[task].Registrator.EventSize = RegEventStruct.RegEventSize;
                TaskParams[task].Registrator.RegAddr = Command3001.reg_begin_addr;
                TaskParams[task].Registrator.NewEventsCountAddr = Command3001.new_slice_count_addr;
                TaskParams[task].Registrator.RegInfoAddr = Command3001.reg_info;
                TaskParams[task].Registrator.RegInfoSize = Command3001.reg_info_size;

                // The request's get_all_slices is overridden here. Example: slice_pos 0 with 120
                // stored events gives get_all_slices 1 and slice_pos 120; slice_pos 7 gives
                // get_all_slices 0, and slice_pos stays 7.
                Command3001.get_all_slices = Command3001.slice_pos != 0 ? (ushort)0 : (ushort)1;

                if (Command3001.slice_pos == 0)
                    Command3001.slice_pos = (uint)TaskParams[task].Registrator.Header.readed_events_count;
                }

                // The info block is read from its start, into an empty buffer.
                TaskParams[task].RegInfoCurrentPos = 0;
                TaskParams[task].RegInfoBuf.Clear();
                task.State = GateRegOpState.REG_CHECK_READ_SLICE;
            }
            #region nac
            // Checked on every call. With no terminal the REG_QUIT case below runs in this same
            // call and marks the BaseTask Stopped.
            if (gateTerminal == null)
            {
                task.Task.ReturnMessage = Messages.ECHO_ERROR_UNKNOWN_TERMINAL;
                task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes((ushort)task.Task.Address));
                task.State = GateRegOpState.REG_QUIT;
            }

            switch (task.State)
            {
                case GateRegOpState.REG_CHECK_READED_COUNT:
                case GateRegOpState.REG_WRITE_READED_COUNT:
                case GateRegOpState.REG_INIT_NEXT_POS:
                case GateRegOpState.REG_INIT_READED_COUNT:
                // These five states read the info block at reg_info, possibly over several calls,
                // and act only once the whole block is in RegInfoBuf.
                case GateRegOpState.REG_CHECK_READ_SLICE:
                    try
                    {
                        //Считыватель регистратора

                        task.Task.MiddleReturnMessage = Messages.ACTION_IN_PROGRESS;
                        task.Task.MiddleTaskResult.Clear();

                        // Block size in bytes: reg_info_size registers times 2 for the two check
                        // states, and 64 bytes for the rest; reg_info_size 200 gives 400 bytes.
                        TaskParams[task].RegInfoSize = task.State == GateRegOpState.REG_CHECK_READED_COUNT ||
                                                       task.State == GateRegOpState.REG_CHECK_READ_SLICE
                                                           ? Command3001.reg_info_size*2
                                                           : 64;

                        TaskParams[task].CurrentSlicesOffset = 0;

                        // A cursor of 0 marks the first chunk of a new block, so the buffer left
                        // by the previous block is dropped here and not when that block completed.
                        if (TaskParams[task].RegInfoCurrentPos == 0)
                            TaskParams[task].RegInfoBuf.Clear();

                        // The cursor counts bytes, so half of it is the register offset from
                        // reg_info.
                        var readStartAddress = Command3001.reg_info + TaskParams[task].RegInfoCurrentPos/2;
                        // Remaining bytes, capped at the byte budget and halved into registers
                        // below. With a 400-byte block and a budget of 250, the reads are 125
                        // registers and then 75 registers on the next call.
                        var readRegCount = (ushort) (TaskParams[task].RegInfoSize - TaskParams[task].RegInfoCurrentPos);
                        if (readRegCount > MaxSendByteCount) readRegCount = (ushort)MaxSendByteCount;
                        // Start addresses of 65536 or more do not fit a 16-bit Modbus address, so
                        // they go through the long read.
                        var output = readStartAddress >= 65536
                                         ? ((ModbusRTUProtocolDep3)(object)Protocol).ReadHoldingRegistersLong(
                                               (byte) task.Task.Address, (uint) readStartAddress,
                                               (ushort) (readRegCount/2))
                                         : Protocol.ReadHoldingRegisters((byte) task.Task.Address,
                                                                         (ushort) readStartAddress,
                                                                         (ushort) (readRegCount/2));

                        switch (Protocol.Message)
                        {
                            case ProtocolMsg.CommandExecuted:
                                if (output != null)
                                {
                                    // The cursor moves by the bytes actually received, not by the
                                    // amount requested.
                                    var buf = Utils.UShortArrayToByteArray(output);
                                    TaskParams[task].RegInfoBuf.AddRange(buf);
                                    TaskParams[task].RegInfoCurrentPos += buf.Length;
                                    // Complete block: the cursor goes back to 0, and bytes 0-3 and
                                    // 4-7 are taken as two 32-bit counts in host byte order.
                                    if (TaskParams[task].RegInfoSize <= TaskParams[task].RegInfoCurrentPos)
                                    {
                                        TaskParams[task].RegInfoCurrentPos = 0;
                                        var readReadedCount = BitConverter.ToInt32(new[]
                                                                                       {
                                                                                           TaskParams[task]
                                                                                               .RegInfoBuf[0],
                                                                                           TaskParams[task]
                                                                                               .RegInfoBuf[1],
                                                                                           TaskParams[task]
                                                                                               .RegInfoBuf[2],
                                                                                           TaskParams[task]
                                                                                               .RegInfoBuf[3]
                                                                                       }, 0);
                                        var newEventsCount = BitConverter.ToInt32(new[]
                                                                                      {
                                                                                          TaskParams[task]
                                                                                              .RegInfoBuf[4],
                                                                                          TaskParams[task]
                                                                                              .RegInfoBuf[5],
                                                                                          TaskParams[task]
                                                                                              .RegInfoBuf[6],
                                                                                          TaskParams[task]
                                                                                              .RegInfoBuf[7]
                                                                                      }, 0);
                                        switch (task.State)
                                        {
                                            case GateRegOpState.REG_CHECK_READED_COUNT:
                                                task.State = readReadedCount != TaskParams[task].Registrator.
                                                                                    GetUserCounter()
                                                                 ? GateRegOpState.REG_FIX_READED_COUNT
                                                                 : GateRegOpState.REG_INIT_NEXT_POS;
                                                break;
                                            case GateRegOpState.REG_WRITE_READED_COUNT:
                                                // Final counter read over a 64-byte block; a
                                                // non-file task finishes here as Stopped at REG_QUIT
                                                // and releases the slot at once.
                                                TaskParams[task].Registrator.Readedevents = readReadedCount;
                                                TaskParams[task].Registrator.setNextPos(
                                                    TaskParams[task].Registrator.Header.next_pos);
                                                if (task.FileMethod)
                                                {
                                                    task.State = GateRegOpState.REG_SEND_FILE;
                                                }
                                                else
                                                {
                                                    task.Task.State = TaskState.Stopped;
                                                    GetReg3001CommandBusy = null;

                                                    task.State = GateRegOpState.REG_QUIT;
                                                    if (gateTerminal != null)
                                                        Owner.Owner.AppendToLog(LogLevel.Debug,
                                                                                string.Format(
                                                                                    Resources.RegistratorManager_ExecuteGetReg3001CmdTask___1,
                                                                                    task.Command,
                                                                                    gateTerminal.GateRegistrator.RegFileName));
                                                }
                                                break;
                                            case GateRegOpState.REG_INIT_NEXT_POS:
                                                // This state reads a 64-byte block, and that block
                                                // is what REG_CLEAR_GLOBAL_POINTER parses next.
                                                TaskParams[task].Registrator.Readedevents = readReadedCount;
                                                task.State = GateRegOpState.REG_CLEAR_GLOBAL_POINTER;
                                                break;
                                            case GateRegOpState.REG_INIT_READED_COUNT:
                                                TaskParams[task].Registrator.Readedevents = readReadedCount;
                                                task.State = GateRegOpState.REG_READ_NEW;
                                                break;
                                            case GateRegOpState.REG_CHECK_READ_SLICE:
                                                // An empty registrator, or any new events, takes the
                                                // reset path through REG_CLEAR_GLOBAL_POINTER, which
                                                // parses the block just read. Otherwise the buffer
                                                // is dropped and the counters are checked.
                                                if (TaskParams[task].Registrator.GetUserCounter()==0 ||
                                                    newEventsCount > 0)
                                                    task.State = GateRegOpState.REG_CLEAR_GLOBAL_POINTER;
                                                else
                                                {
                                                    TaskParams[task].RegInfoBuf.Clear();
                                                    task.State = GateRegOpState.REG_CHECK_READED_COUNT;
                                                }

                                                break;
                                        }
                                    }
                                }
                                break;
                            case ProtocolMsg.CommandTimeout:
                                // The cursor is not advanced on a timeout, so the retry reads the
                                // same chunk.
                                task.Task.TimeOuts++;
                                if (task.Task.TimeOuts >= (int)Owner.Owner.LineOptions.RepeatsCount)
                                {
                                    task.State = GateRegOpState.REG_QUIT;
                                    task.Task.State = TaskState.Timeouted;
                                    task.Task.ReturnMessage = Messages.TERMINAL_IS_NOT_RESPONDING;
                                }
                                break;
                        }
                    }
                    catch (ModbusException)
                    {
                        // Same 8-byte error result as the CmdGetReg read steps.
                        task.Task.ReturnMessage = Messages.PROTOCOL_ERROR;
                        task.Task.TaskResult.Clear();
                        task.Task.TaskResult.AddRange(new byte[]
                                                          {
                                                              task.Task.TaskParams[0], task.Task.TaskParams[1], 0, 0,
                                                              task.Task.TaskParams[4], task.Task.TaskParams[5], 0, 0
                                                          });
                        task.State = GateRegOpState.REG_QUIT;
                        task.Task.State = TaskState.ErrorStop;
                    }
                    break;

                // Clears the global pointer, then rebuilds the oldest slice from the info block
                // still in RegInfoBuf from the step before: the full block after
                // REG_CHECK_READ_SLICE, or 64 bytes after REG_INIT_NEXT_POS.
                case GateRegOpState.REG_CLEAR_GLOBAL_POINTER:

                    TaskParams[task].CurrentSlicesOffset = 0;
                    task.Task.MiddleReturnMessage = Messages.ACTION_IN_PROGRESS;
                    task.Task.MiddleTaskResult.Clear();
                    var cur_begin_addr = Command3001.reg_global_pointer;
                    var toReg = new byte[2];
                    try
                    {
                        // Long write for addresses of 65536 or more, the 16-bit write below that.
                        byte[] writeToReg = cur_begin_addr >= 65536 ?
                            ((ModbusRTUProtocolDep3)(object)Protocol).ModbusMultipleForceRegistersMyFuncLong(
                                (byte)task.Task.Address, (uint)cur_begin_addr, 1, toReg)
                            : ((ModbusRTUProtocolDep3)(object)Protocol).ModbusMultipleForceRegistersMyFunc(
                                (byte)task.Task.Address, (ushort)cur_begin_addr, 1, toReg);

                        switch (Protocol.Message)
                        {
                            case ProtocolMsg.CommandExecuted:
                                if (writeToReg != null)
                                {
                                    // Set first, so a valid block moves on to
                                    // REG_INIT_READED_COUNT; the checks below overwrite it with
                                    // REG_QUIT.
                                    task.State = GateRegOpState.REG_INIT_READED_COUNT;
                                    // The block must hold the 12 header bytes and the size table.
                                    // A u16 at bytes 10-11 gives the number of entries, each 2
                                    // bytes long, so 3 entries need at least 18 bytes.
                                    if (TaskParams[task].RegInfoBuf.Count < 12 ||
                                        TaskParams[task].RegInfoBuf.Count < 12 + 2 * BitConverter.ToUInt16(
                                            new[]
                                                {
                                                    TaskParams[task].RegInfoBuf[10],
                                                    TaskParams[task].RegInfoBuf[11]
                                                }, 0))
                                    {
                                        task.State = GateRegOpState.REG_QUIT;
                                        task.Task.State = TaskState.ErrorStop;
                                        task.Task.ReturnMessage = Messages.REGSTRAATOR_PROTOCOL_EXCEPTION;
                                        Owner.Owner.AppendToLog(NLog.LogLevel.Debug,
                                                                Resources
                                                                    .RegistratorManager_ExecuteGetReg3001CmdTask_Error);
                                        break;
                                    }
                                    ushort num_user_slices = BitConverter.ToUInt16(
                                        new[]
                                                      {
                                                          TaskParams[task].RegInfoBuf[10],
                                                          TaskParams[task].RegInfoBuf[11]
                                                      }, 0);
                                    int oldestSliceSize = 0;
                                    var sliceGroupSizeList = new List<int>();
                                    // Sizes are read as u16 values from byte 12 on and counted in
                                    // registers, so the slice length in bytes is twice their sum:
                                    // sizes 3 and 5 give 16 bytes.
                                    for (int i = 0; i < num_user_slices; i++)
                                    {
                                        int pos = 12 + i * 2;
                                        var grSize = BitConverter.ToUInt16(
                                            new[]
                                                {
                                                    TaskParams[task].RegInfoBuf[pos],
                                                    TaskParams[task].RegInfoBuf[pos + 1]
                                                }, 0);
                                        sliceGroupSizeList.Add(grSize);
                                        oldestSliceSize += grSize * 2;
                                    }
                                    // The slice bytes follow the table; with 2 entries they start
                                    // at byte 16, so that 16-byte slice needs a buffer of at least
                                    // 32 bytes.
                                    int pos_oldest = 12 + 2 * num_user_slices;
                                    // The registrator is reinitialised before the checks, and the
                                    // limit below is read from it afterwards.
                                    TaskParams[task].Registrator.ReInitRegFile((int) Command3001.maxSliceSize,
                                                                               oldestSliceSize);
                                    // A slice larger than the registrator's limit, or longer than
                                    // the bytes actually held, ends the task with the registrator
                                    // error message.
                                    if (oldestSliceSize > TaskParams[task].Registrator.CURRENT_MAXSLICE_SIZE ||
                                        pos_oldest + oldestSliceSize > TaskParams[task].RegInfoBuf.Count)
                                    {
                                        task.State = GateRegOpState.REG_QUIT;
                                        task.Task.State = TaskState.ErrorStop;
                                        task.Task.ReturnMessage = Messages.REGSTRAATOR_PROTOCOL_EXCEPTION;
                                        Owner.Owner.AppendToLog(NLog.LogLevel.Debug,
                                                                Resources
                                                                    .RegistratorManager_ExecuteGetReg3001CmdTask_Error);
                                        break;
                                    }
                                    // Copies the slice out of the block, then stores both the size
                                    // table and the slice in the registrator.
                                    var bufForSave = new byte[oldestSliceSize];
                                    for (int i = pos_oldest; i < (pos_oldest + oldestSliceSize); i++)
                                        bufForSave[i - pos_oldest] = TaskParams[task].RegInfoBuf[i];
                                    TaskParams[task].Registrator.GroupSizes = sliceGroupSizeList;
                                    TaskParams[task].Registrator.SetOldestSlice(new List<byte>(bufForSave), oldestSliceSize);
                                    // Set only after the slice is stored, so REG_SEND_EVENTS_BEGIN
                                    // sends a slice only when one was rebuilt or all events were
                                    // asked for.
                                    TaskParams[task].RegReseted = true;
                                }
                                break;
                            case ProtocolMsg.CommandTimeout:
                                task.Task.TimeOuts++;
                                if (task.Task.TimeOuts >= (int)Owner.Owner.LineOptions.RepeatsCount)
                                {
                                    task.State = GateRegOpState.REG_QUIT;
                                    task.Task.State = TaskState.Timeouted;
                                    task.Task.ReturnMessage = Messages.TERMINAL_IS_NOT_RESPONDING;
                                }
                                break;
                        }
                    }
                    catch (ModbusException)
                    {
                        // A write failure reports PGE_READ_VOID_VALUE_ERROR with up to the first 8
                        // TaskParams bytes and releases the slot at once.
                        task.Task.ReturnMessage = Messages.PGE_READ_VOID_VALUE_ERROR;
                        task.Task.TaskResult.Clear();
                        task.Task.TaskResult.AddRange(task.Task.TaskParams.Take(8).ToArray());
                        task.State = GateRegOpState.REG_QUIT;
                        task.Task.State = TaskState.ErrorStop;
                        GetReg3001CommandBusy = null;
                    }
                    break;

                case GateRegOpState.REG_CLEAR_NEW:

                    task.Task.MiddleReturnMessage = Messages.ACTION_IN_PROGRESS;
                    task.Task.MiddleTaskResult.Clear();
                    TaskParams[task].CurrentSlicesOffset = 0;
                    // Writes zero to the new-event counter, using the long call for addresses of
                    // 65536 or more, then moves on to REG_FIX_READED_COUNT when the write
                    // succeeds.
                    var cur_addr = Command3001.new_slice_count_addr;
                    var writeN = new byte[2];
                    try
                    {
                        byte[] output2 = cur_addr >= 65536 ?
                            ((ModbusRTUProtocolDep3)(object)Protocol).ModbusMultipleForceRegistersMyFuncLong(
                                (byte)task.Task.Address, (uint)cur_addr, 1, writeN) :
                            ((ModbusRTUProtocolDep3)(object)Protocol).ModbusMultipleForceRegistersMyFunc(
                                (byte)task.Task.Address, (ushort)cur_addr, 1, writeN);
                        ProtocolMessageToTaskState(task, output2);
                    }
                    catch (ModbusException)
                    {
                        task.Task.ReturnMessage = Messages.PGE_READ_VOID_VALUE_ERROR;
                        task.Task.TaskResult.Clear();
                        task.Task.TaskResult.AddRange(task.Task.TaskParams.Take(8).ToArray());
                        task.State = GateRegOpState.REG_QUIT;
                        task.Task.State = TaskState.ErrorStop;
                        GetReg3001CommandBusy = null;
                    }
                    break;
                case GateRegOpState.REG_FIX_READED_COUNT:

                    try
                    {
                        task.Task.MiddleReturnMessage = Messages.ACTION_IN_PROGRESS;
                        task.Task.MiddleTaskResult.Clear();
                        TaskParams[task].CurrentSlicesOffset = 0;
                        // Unlike the chunked info read, this is a single 32-register read with no
                        // byte-budget cap.
                        int readStartAddress = Command3001.reg_info;

                        ushort[] output = readStartAddress >= 65536
                        ? ((ModbusRTUProtocolDep3)(object)Protocol).ReadHoldingRegistersLong(
                              (byte)task.Task.Address, (uint)readStartAddress, 32)
                        : Protocol.ReadHoldingRegisters((byte)task.Task.Address, (ushort)readStartAddress, (ushort)32);                            

                        switch (Protocol.Message)
                        {
                            case ProtocolMsg.CommandExecuted:
                                if (output != null)
                                {
                                    // The counter comes from the first four bytes of the converted
                                    // reply, not from the register pair as in the CmdGetReg
                                    // machine.
                                    var buf = Utils.UShortArrayToByteArray(output);
                                    var readReadedCount = BitConverter.ToInt32(
                                            new[] { buf[0], buf[1], buf[2], buf[3] },
                                            0);
                                    // Saves the registrator's last NewSlicesCount events, which is
                                    // 0 on the first visit after setup.
                                    TaskParams[task].Registrator.SaveToFileNLastEvents("", TaskParams[task].NewSlicesCount);
                                    TaskParams[task].Registrator.Readedevents = readReadedCount;
                                    TaskParams[task].Registrator.setNextPos(
                                        TaskParams[task].Registrator.Header.next_pos);
                                    task.State = GateRegOpState.REG_READ_NEW;
                                }
                                break;
                            case ProtocolMsg.CommandTimeout:
                                task.Task.TimeOuts++;
                                if (task.Task.TimeOuts >=
                                    (int)Owner.Owner.LineOptions.RepeatsCount)
                                {
                                    task.State = GateRegOpState.REG_QUIT;
                                    task.Task.State = TaskState.Timeouted;
                                    task.Task.ReturnMessage = Messages.TERMINAL_IS_NOT_RESPONDING;
                                }
                                break;
                        }
                    }
                    catch (ModbusException)
                    {
                        task.Task.ReturnMessage = Messages.PROTOCOL_ERROR;
                        task.Task.TaskResult.Clear();
                        task.Task.TaskResult.AddRange(new byte[]
                                                          {
                                                              task.Task.TaskParams[0], task.Task.TaskParams[1], 0, 0,
                                                              task.Task.TaskParams[4], task.Task.TaskParams[5], 0, 0
                                                          });
                        task.State = GateRegOpState.REG_QUIT;
                        task.Task.State = TaskState.ErrorStop;
                    }
                    break;
                case GateRegOpState.REG_READ_NEW:
                    try
                    {
                        task.Task.MiddleReturnMessage = Messages.ACTION_IN_PROGRESS;
                        task.Task.MiddleTaskResult.Clear();
                        TaskParams[task].CurrentSlicesOffset = 0;
                        // One register, at a 32-bit address, holds the number of new events.
                        int readSliceCount = Command3001.new_slice_count_addr;
                        var count = readSliceCount >= 65536
                                        ? ((ModbusRTUProtocolDep3) (object) Protocol).ReadHoldingRegistersLong(
                                              (byte) task.Task.Address, (uint) readSliceCount, 1)
                                        : Protocol.ReadHoldingRegisters((byte) task.Task.Address,
                                                                        (ushort) readSliceCount, 1);

                        switch (Protocol.Message)
                        {
                            case ProtocolMsg.CommandExecuted:
                                if (count != null)
                                {
                                    var newSliceCount = count[0];
                                    TaskParams[task].NewSlicesCount = newSliceCount;
                                    TaskParams[task].AllSlicesSize = newSliceCount*
                                                                     TaskParams[task].Registrator.EventSize;
                                    TaskParams[task].ReadedSliceCount = 0;

                                    // With no new events, the file variant goes straight to
                                    // REG_SEND_FILE, skipping the event transfer and the final
                                    // counter read, while other tasks start sending.
                                    if (newSliceCount == 0)
                                        task.State = task.FileMethod
                                                         ? GateRegOpState.REG_SEND_FILE
                                                         : GateRegOpState.REG_SEND_EVENTS_BEGIN;
                                    else
                                        task.State = GateRegOpState.REG_READ_NEW_DATA;
                                }
                                break;
                            case ProtocolMsg.CommandTimeout:
                                task.Task.TimeOuts++;
                                if (task.Task.TimeOuts >= (int)Owner.Owner.LineOptions.RepeatsCount)
                                {
                                    task.State = GateRegOpState.REG_QUIT;
                                    task.Task.State = TaskState.Timeouted;
                                    task.Task.ReturnMessage = Messages.TERMINAL_IS_NOT_RESPONDING;
                                }
                                break;
                        }
                    }
                    catch (ModbusException)
                    {
                        task.Task.ReturnMessage = Messages.PROTOCOL_ERROR;
                        task.Task.TaskResult.Clear();
                        task.Task.TaskResult.AddRange(new byte[]
                                                          {
                                                              task.Task.TaskParams[0], task.Task.TaskParams[1], 0, 0,
                                                              task.Task.TaskParams[4], task.Task.TaskParams[5], 0, 0
                                                          });
                        task.State = GateRegOpState.REG_QUIT;
                        task.Task.State = TaskState.ErrorStop;
                    }
                    break;
                case GateRegOpState.REG_READ_NEW_DATA:
                    // 3001 path, where start addresses of 65536 or more use the long read.
                    SetActionProtocolMessage(task);
                    break;

                case GateRegOpState.REG_SEND_EVENTS_BEGIN:
                    // The first message carries the header fields and the slice; the events follow
                    // in the progress steps.
                    task.Task.MiddleReturnMessage = Messages.REG_SEND_EVENTS_BEGIN;
                    task.Task.MiddleTaskResult.Clear();
                    // 1. ответ по таймауту: REG_SEND_EVENTS_BEGIN
                    //  2. количество считанных событий (только нужных кусков)
                    //  3. маркер переинициализации регистратора
                    //  4. размер среза события
                    //  5-8. сам срез события

                    int sizeUserEventsCount = TaskParams[task].Registrator.Header.readed_events_count;// количество считанных событий из регистратора
                    task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(sizeUserEventsCount));
                    task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(TaskParams[task].RegReseted ? (ushort)1 : (ushort)0));
                    // The slice is sent whenever the registrator was reset in this task or all
                    // events were requested.
                    if (TaskParams[task].RegReseted ||
                        Command3001.get_all_slices > 0)
                    {
                        // размер среза события
                        // сам срез события
                        var oldestSlice = TaskParams[task].Registrator.getOldestSlice();
                        // Slice_size from the registrator sets how many bytes are written, after a
                        // 4-byte length field.
                        int oldestSliceSize = TaskParams[task].Registrator.Slice_size;
                        task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(oldestSliceSize));
                        // Bytes are sent in swapped pairs, zero-filled past the end of the slice
                        // or when there is no slice: [A, B, C, D] goes out as B, A, D, C. An odd
                        // Slice_size of 3 writes 4 bytes.
                        for (int i = 0; i < oldestSliceSize;i+=2)
                        {
                            if (oldestSlice != null &&
                                oldestSlice.Count > (i+1))
                                task.Task.MiddleTaskResult.Add(oldestSlice[i+1]);
                            else
                                task.Task.MiddleTaskResult.Add(0);
                            if (oldestSlice != null &&
                                oldestSlice.Count > (i))
                                task.Task.MiddleTaskResult.Add(oldestSlice[i]);
                            else
                                task.Task.MiddleTaskResult.Add(0);
                        }

                    }

                    int sizeUserEventsForSlice;
                    // Same count rule as in the CmdGetReg machine: everything stored, or
                    // readed_events_count minus slice_pos capped at the list size.
                    if (Command3001.get_all_slices != 0)
                        sizeUserEventsForSlice = TaskParams[task].Registrator.EventList.Count;
                    else
                    {
                        sizeUserEventsForSlice = (sizeUserEventsCount - (int) Command3001.slice_pos);
                        if (sizeUserEventsForSlice > TaskParams[task].Registrator.EventList.Count)
                            sizeUserEventsForSlice = TaskParams[task].Registrator.EventList.Count;
                    }
 
                    // The send cursor and its start are kept so that the progress steps can send
                    // in batches and compute a percentage.
                    int firstPos = TaskParams[task].Registrator.EventList.Count - sizeUserEventsForSlice;
                    TaskParams[task].RegSendIndex = firstPos;
                    TaskParams[task].RegSendFirstPos = firstPos;
                    TaskParams[task].RegProgress = 0;
                    task.State = GateRegOpState.REG_SEND_EVENTS_PROGRESS;
                    break;

                // Sends up to 100 event vectors per call from RegSendIndex, taking turns with
                // REG_SEND_MSG_PROGRESS; 250 events from index 0 go out as 100, 100 and 50.
                case GateRegOpState.REG_SEND_EVENTS_PROGRESS:
                    task.Task.MiddleTaskResult.Clear();
                    task.Task.MiddleReturnMessage = 0;
                    int CorrectPosForSlice = TaskParams[task].Registrator.EventList.Count - TaskParams[task].RegSendIndex;
                    if (CorrectPosForSlice > 100) CorrectPosForSlice = 100;
                    if (CorrectPosForSlice > 0)
                    {
                        task.Task.MiddleReturnMessage = Messages.REG_SEND_EVENTS_PROGRESS;
                        for (int i = TaskParams[task].RegSendIndex; i < TaskParams[task].RegSendIndex + CorrectPosForSlice; i++)
                        {
                            byte[] vector = TaskParams[task].Registrator.EventList[i].getEventVctor().ToArray();
                            task.Task.MiddleTaskResult.AddRange(vector);
                        }
                        // The cursor moves past the batch just sent, so the next visit starts
                        // where this one ended.
                        TaskParams[task].RegSendIndex += CorrectPosForSlice;
                        task.State = GateRegOpState.REG_SEND_MSG_PROGRESS;
                    }
                    else
                        task.State = GateRegOpState.REG_SEND_EVENTS_END;
                    break;

                // Progress report between batches: the registrator file name bytes followed by a
                // 4-byte percentage.
                case GateRegOpState.REG_SEND_MSG_PROGRESS:
                    task.Task.MiddleTaskResult.Clear();
                    task.Task.MiddleReturnMessage = Messages.REG_SEND_MSG_PROGRESS;
                    task.Task.MiddleTaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(TaskParams[task].Registrator.RegFileName));
                    // Percentage of events sent, by integer division: start 10, list 260, index
                    // 110 gives 100*100/250 = 40. The divisor is positive here because this step
                    // only follows a non-empty batch.
                    task.Task.MiddleTaskResult.AddRange(BitConverter.GetBytes(100*(TaskParams[task].RegSendIndex - TaskParams[task].RegSendFirstPos) /
                        (TaskParams[task].Registrator.EventList.Count - TaskParams[task].RegSendFirstPos)));
                    task.State = GateRegOpState.REG_SEND_EVENTS_PROGRESS;
                    break;

                // Announces the end in ReturnMessage, then reads the counter once more in
                // REG_WRITE_READED_COUNT over a 64-byte block.
                case GateRegOpState.REG_SEND_EVENTS_END:
                    task.Task.MiddleReturnMessage = Messages.ACTION_IN_PROGRESS;
                    task.Task.TaskResult.Clear();
                    task.Task.ReturnMessage = Messages.REG_SEND_EVENTS_END;
                    TaskParams[task].RegInfoBuf.Clear();
                    task.State = GateRegOpState.REG_WRITE_READED_COUNT;
                    break;
                // Returns the registrator's file name and moves to REG_QUIT with the BaseTask
                // still in Work; the next call's REG_QUIT case marks it Stopped, so DoWork can
                // remove it.
                case GateRegOpState.REG_SEND_FILE:
                    if (gateTerminal != null)
                    {
                        task.Task.MiddleReturnMessage = Messages.ECHO_SEND_REG_FILE;
                        task.Task.MiddleTaskResult.Clear();
                        task.Task.MiddleTaskResult.AddRange(EncodingHelper.GetZeroBazedByteArrayFromString(gateTerminal.GateRegistrator.RegFileName));
                        task.State = GateRegOpState.REG_QUIT;
                        Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.RegistratorManager_ExecuteGetReg3001CmdTask_Succs, task.Command, gateTerminal.GateRegistrator.RegFileName));
                    }
                    break;
                // Error states get the registrator exception message and an error log; any other
                // BaseTask state is turned into Stopped, which lets DoWork remove the task after
                // this step.
                case GateRegOpState.REG_QUIT:
                    if (task.Task.State == TaskState.ErrorStop ||
                        task.Task.State == TaskState.Timeouted)
                    {
                        task.Task.ReturnMessage = Messages.REGSTRAATOR_PROTOCOL_EXCEPTION;
                        if (gateTerminal != null)
                            Owner.Owner.AppendToLog(NLog.LogLevel.Error,
                                                    string.Format(
                                                        Resources.RegistratorManager_ExecuteGetReg3001CmdTask_error1,
                                                        task.Command,
                                                        gateTerminal.GateRegistrator.RegFileName));
                    }
                    else
                        task.Task.State = TaskState.Stopped;
                    // Frees the shared slot and zeroes the read counters, so the next 3001 task
                    // can start.
                    GetReg3001CommandBusy = null;
                    TaskParams[task].NewSlicesCount = 0;
                    TaskParams[task].CurrentSlicesOffset = 0;
                    TaskParams[task].AllSlicesSize = 0;
                    break;
            }
            #endregion
        }

        /// <summary>
        /// Shared outcome handling for the REG_CLEAR_NEW writes. Success with a reply moves to
        /// REG_FIX_READED_COUNT, a timeout counts toward RepeatsCount, and anything else leaves the
        /// state for a retry.
        /// </summary>
        private void ProtocolMessageToTaskState(GateRegTask task, byte[] output2)
        {
            // A null task changes nothing.
            if (task == null) return;
            switch (Protocol.Message)
            {
                case ProtocolMsg.CommandExecuted:
                    if (output2 != null)
                    {
                        task.State = GateRegOpState.REG_FIX_READED_COUNT;
                    }
                    break;
                case ProtocolMsg.CommandTimeout:
                    task.Task.TimeOuts++;
                    if (task.Task.TimeOuts >= (int)Owner.Owner.LineOptions.RepeatsCount)
                    {
                        task.State = GateRegOpState.REG_QUIT;
                        task.Task.State = TaskState.Timeouted;
                        task.Task.ReturnMessage = Messages.TERMINAL_IS_NOT_RESPONDING;
                    }
                    break;
            }
        }

        /// <summary>
        /// Removes the task at once, without running REG_QUIT. Its TaskParams entry stays until
        /// another task starts and removes it.
        /// </summary>
        internal void TryStopTask(BaseTask delTask)
        {
            // An unknown task is ignored, and the BaseTask's own state is left as it is.
            GateRegTask task = Tasks.Find(t => t.Task == delTask);
            if (task == null) return;
            Tasks.Remove(task);
            FreeFromBusy(task);
        }


        /// <summary>
        /// Clears whichever busy slot holds this task; a null task, or one that holds no slot,
        /// changes nothing.
        /// </summary>
        private void FreeFromBusy(GateRegTask task)
        {
            if (task == null) return;
            if (GetRegCommandBusy == task) GetRegCommandBusy = null;
            if (GetReg3001CommandBusy == task) GetReg3001CommandBusy = null;
        }

        /// <summary>
        /// True while the BaseTask is registered; it turns false in the DoWork call that removes
        /// the task, or after TryStopTask.
        /// </summary>
        internal bool Exists(BaseTask task)
        {
            return Tasks.Find(t => t.Task == task) != null;
        }
    }
}
