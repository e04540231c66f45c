/*
 * Writes settings to an IEC 103 slave through a step-by-step state machine: a password write, one
 * write per setting data unit, then an apply command. AddTask wraps idle tasks, and each DoWork
 * call moves one task forward by one step. The first call in a step pushes an ASDU to the slave;
 * later calls read the reply from TaskResult, where a first value of 1 lets the task move on. Only
 * the task held in gateSettingWriteBusy may run, so one write runs at a time. AsduRefused turns a
 * refusal of the last sent ASDU into a failure result, and Quit resets the state and clears
 * Owner.Ustavki.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Melrevio.Common.Types;
using Melrevio.IEC103.IO.Iec60870Part5.Protocol103;
using Melrevio.Gate.TaskManager;
using NLog;

namespace Melrevio.Gate.SettingManager
{
    internal class IEC103SettingManager
    {
        /// <summary>
        /// Stores per-task step data: which step has already sent its ASDU, the current setting
        /// index, and the last ASDU sent, which is used to match refusals.
        /// </summary>
        private readonly Dictionary<GateSettingWriteTask, WriteSettingOpParams> taskParams = new Dictionary<GateSettingWriteTask, WriteSettingOpParams>();
        private readonly List<GateSettingWriteTask> tasks = new List<GateSettingWriteTask>();

        /// <summary>
        /// Parsed from the busy task's parameters in the Idle step and shared by all later steps;
        /// it is not reset on Quit.
        /// </summary>
        private WriteSettingCommandInfo command;
        /// <summary>
        /// The only task allowed to move forward; it is null when no write is in progress.
        /// </summary>
        private GateSettingWriteTask gateSettingWriteBusy;

        private IEC103GateTaskManager Owner { get; set; }

        #region public methods
        public IEC103SettingManager(IEC103GateTaskManager owner)
        {
            Owner = owner;
        }

        public void AddTask(BaseTask task)
        {
            // Only idle tasks are accepted, so adding the same task a second time has no effect
            // once it is marked Work.
            if (task.State != TaskState.Idle)
                return;

            task.State = TaskState.Work;
            tasks.Add(new GateSettingWriteTask(task));
            Owner.Owner.AppendToLog(LogLevel.Trace, string.Format(Properties.Resources.IEC103SettingManager_AddTask, task.GetClientTaskIDs()));
        }

        public void DoWork(BaseTask t)
        {
            var execT = tasks.Find(tsk => tsk.Task == t);

            if (execT == null)
                return;

            ExecuteSettingWriteTask(execT);

            // A task that can no longer be done is forced to Quit with ErrorStop, and it gives up
            // the busy slot so another task can start.
            if (!execT.Task.CanBeDone)
            {
                execT.State = GateSettingWriteOpState.Quit;
                execT.Task.State = TaskState.ErrorStop;
                Owner.Ustavki = false;
                FreeFromBusy(execT);
            }

            if ((execT.Task.State == TaskState.Stopped || execT.Task.State == TaskState.ErrorStop) && execT.State == GateSettingWriteOpState.Quit)
                Owner.Owner.AppendToLog(LogLevel.Trace, string.Format(Properties.Resources.IEC103SettingManager_DoWork_1, execT.Task.GetClientTaskIDs(), execT.State));
        }

        public void AsduRefused(AlterableAsdu asdu)
        {
            var a = (AsduOfWriteGenericData)asdu;

            if (gateSettingWriteBusy == null || a == null)
                return;

            // A refusal counts for the current write if it is the last sent ASDU itself, or if it
            // matches that ASDU on command, cause of transmission, address, data unit count and
            // first GIN.
            if (taskParams.ContainsKey(gateSettingWriteBusy) && taskParams[gateSettingWriteBusy].LastAsdu != null && (taskParams[gateSettingWriteBusy].LastAsdu == a || (taskParams[gateSettingWriteBusy].LastAsdu.Command == a.Command &&
                ((AlterableAsdu)taskParams[gateSettingWriteBusy].LastAsdu).CauseOfTransmission == ((AlterableAsdu)a).CauseOfTransmission &&
                ((AlterableAsdu)taskParams[gateSettingWriteBusy].LastAsdu).Address == ((AlterableAsdu)a).Address &&
                taskParams[gateSettingWriteBusy].LastAsdu.DataUnits.Count == a.DataUnits.Count && taskParams[gateSettingWriteBusy].LastAsdu.DataUnits[0].Gin.Equals(a.DataUnits[0].Gin))))
            {
                    // A result of 0 makes the next DoWork call treat the current step as failed,
                    // which ends the task with BAD_SETTING_DATA.
                    gateSettingWriteBusy.Task.TaskResult.Add(0);
            }
        }

        internal bool Exists(BaseTask task)
        {
            return tasks.Find(t => t.Task == task) != null;
        }

        internal bool ContainsGinSetting(GIN gin)
        {
            // Checks the most recently parsed command, whether or not its task is still running.
            return command != null && command.DataUnits.Exists(du => du.Gin.Equals(gin));
        }

        internal void TryStopTask(BaseTask delTask)
        {
            var task = tasks.Find(t => t.Task == delTask);
            if (task == null)
                return;
            // Removing the task and freeing the busy slot stops any further steps; the task's
            // taskParams entry stays until the next Quit clears the dictionary.
            tasks.Remove(task);
            FreeFromBusy(task);
        }
        #endregion

        #region private methods

        private void ExecuteSettingWriteTask(GateSettingWriteTask task)
        {
            // While another task holds the busy slot, this call does nothing, so tasks wait their
            // turn instead of mixing their commands.
            if (gateSettingWriteBusy != null && gateSettingWriteBusy != task)
                return;
            ExecuteSettingWriteCmdTask(task);
        }

        private void ExecuteSettingWriteCmdTask(GateSettingWriteTask task)
        {
            switch (task.State)
            {
                case GateSettingWriteOpState.Idle:
                    gateSettingWriteBusy = task;
                    var stationAddr = (byte)task.Task.Address;
                    command = WriteSettingCommandInfo.Parse(task.Task.TaskParams);
                    
                    // If the command has no data units, the task is stopped at once and no ASDU is
                    // sent.
                    if (command.DataUnits.Count == 0)
                    {
                        task.Task.State = TaskState.Stopped;
                        break;
                    }

                    // From here on, each step first sends its ASDU, marked by ExecutingState, and
                    // then waits for a result; setting ExecutingState back to Idle makes the next
                    // call send again.
                    Owner.Ustavki = true;
                    taskParams.Add(task, new WriteSettingOpParams());
                    taskParams[task].ExecutingState = GateSettingWriteOpState.Idle;
                    taskParams[task].CurrentSettingIndex = 0;
                    task.State = GateSettingWriteOpState.WritePassword;

                    Owner.Owner.AppendToLog(LogLevel.Debug, string.Format(Properties.Resources.IEC103SettingManager_ExecuteSettingWriteCmdTask_0, stationAddr));
                    break;
                case GateSettingWriteOpState.WritePassword:
                    // ExecutingState differs from the step only on the first call in that step, so
                    // the ASDU is pushed once and TaskResult is cleared to wait for a fresh reply.
                    if (taskParams[task].ExecutingState != GateSettingWriteOpState.WritePassword)
                    {
                        taskParams[task].ExecutingState = GateSettingWriteOpState.WritePassword;
                        task.Task.TaskResult.Clear();

                        var writePasswordCmd = new AsduOfWriteGenericData
                        {
                            Address = (byte)task.Task.Address,
                            Command = (CommandOfGenericWrite)0xf9
                        };

                        writePasswordCmd.DataUnits.Add(new GenericDataUnit
                        {
                            DataType = GenericDataType.UnsignedInteger,
                            DataSize = 0x02,
                            Data = BitConverter.GetBytes(command.Password).ToList().AsReadOnly(),
                            Number = 0x01,
                            TypedData = new List<object> { (UInt16)0x0001 }.AsReadOnly(),
                            Kind = KindOfDescription.Type,
                            Gin = new GIN(0x72, 0x03)
                        });

                        // LastAsdu is kept so AsduRefused can match a refusal to this command.
                        taskParams[task].LastAsdu = writePasswordCmd;
                        Owner.getSlaveByAdress((byte)task.Task.Address).pushAsdu(writePasswordCmd);
                    }
                    else if (task.Task.TaskResult.Count != 0)
                    {
                        // This branch runs only once a reply is in TaskResult; while TaskResult is
                        // empty, the step waits and is tried again on the next DoWork call.
                        taskParams[task].LastAsdu = null;
                        if (task.Task.TaskResult[0] == 1)
                            task.State = GateSettingWriteOpState.WriteSettings;
                        else
                        {
                            task.State = GateSettingWriteOpState.Quit;
                            task.Task.ReturnMessage = Messages.BAD_SETTING_DATA;
                            task.Task.State = TaskState.ErrorStop;
                        }
                    }

                    break;
                case GateSettingWriteOpState.WriteSettings:
                    if (taskParams[task].ExecutingState != GateSettingWriteOpState.WriteSettings)
                    {
                        taskParams[task].ExecutingState = GateSettingWriteOpState.WriteSettings;
                        task.Task.TaskResult.Clear();

                        var writeSettingsCmd = new AsduOfWriteGenericData
                        {
                            Address = (byte)task.Task.Address,
                            Command = (CommandOfGenericWrite)0xf9
                        };

                        // Each setting is sent as its own ASDU that holds only the data unit at
                        // CurrentSettingIndex.
                        writeSettingsCmd.DataUnits.Add(command.DataUnits[taskParams[task].CurrentSettingIndex]);

                        taskParams[task].LastAsdu = writeSettingsCmd;
                        Owner.getSlaveByAdress((byte)task.Task.Address).pushAsdu(writeSettingsCmd);
                    }
                    else if (task.Task.TaskResult.Count != 0)
                    {
                        taskParams[task].LastAsdu = null;
                        if (task.Task.TaskResult[0] == 1)
                        {
                            taskParams[task].CurrentSettingIndex++;
                            // Resetting ExecutingState to Idle while staying in WriteSettings
                            // makes the next call send the following unit. With three settings,
                            // indices 0, 1 and 2 are sent, and the third success moves the task on
                            // to ApplySettings.
                            if (taskParams[task].CurrentSettingIndex < command.CountSettings)
                            {
                                taskParams[task].ExecutingState = GateSettingWriteOpState.Idle;
                                break;
                            }
                            task.State = GateSettingWriteOpState.ApplySettings;
                        }
                        else
                        {
                            task.State = GateSettingWriteOpState.Quit;
                            task.Task.ReturnMessage = Messages.BAD_SETTING_DATA;
                            task.Task.State = TaskState.ErrorStop;
                        }
                    }
                    break;
                case GateSettingWriteOpState.ApplySettings:
                    if (taskParams[task].ExecutingState != GateSettingWriteOpState.ApplySettings)
                    {
                        taskParams[task].ExecutingState = GateSettingWriteOpState.ApplySettings;
                        task.Task.TaskResult.Clear();

                        var applySettingsCmd = new AsduOfWriteGenericData
                        {
                            Address = (byte)task.Task.Address,
                            Command = (CommandOfGenericWrite)0xFA
                        };

                        applySettingsCmd.DataUnits.Add(new GenericDataUnit
                        {
                            DataType = GenericDataType.UnsignedInteger,
                            DataSize = 0x02,
                            Data = new byte[] { 0x01 }.ToList().AsReadOnly(),
                            Number = 0x01,
                            Gin = new GIN(0x72, 0x07),
                            TypedData = new List<object> { (UInt16)0x0001 }.AsReadOnly(),
                            Kind = KindOfDescription.Type
                        });

                        taskParams[task].LastAsdu = applySettingsCmd;
                        Owner.getSlaveByAdress((byte)task.Task.Address).pushAsdu(applySettingsCmd);
                    }
                    else if (task.Task.TaskResult.Count != 0)
                    {
                        taskParams[task].LastAsdu = null;
                        if (task.Task.TaskResult[0] == 1)
                        {
                            // On success only ReturnMessage is set here; the Quit step on the next
                            // call marks the task Stopped.
                            task.Task.ReturnMessage = Messages.OK;
                            task.State = GateSettingWriteOpState.Quit;
                        }
                        else
                        {
                            task.State = GateSettingWriteOpState.Quit;
                            task.Task.ReturnMessage = Messages.BAD_SETTING_DATA;
                            task.Task.State = TaskState.ErrorStop;
                        }
                    }
                    break;
                case GateSettingWriteOpState.Quit:
                    // Quit removes every entry in taskParams, not only this task's, and frees the
                    // busy slot so the next task can run.
                    Owner.Ustavki = false;
                    taskParams[task].LastAsdu = null;
                    task.Task.State = TaskState.Stopped;
                    task.Task.TaskResult.Clear();
                    taskParams.Clear();
                    Owner.Owner.AppendToLog(LogLevel.Debug, string.Format(Properties.Resources.IEC103SettingManager_ExecuteSettingWriteCmdTask_1, task.Task.Address));
                    gateSettingWriteBusy = null;
                    break;
            }
        }

        private void FreeFromBusy(GateSettingWriteTask task)
        {
            // The slot is cleared only when this task holds it, so stopping a waiting task leaves
            // the running one untouched.
            if(task== null)
                return;

            if (gateSettingWriteBusy == task)
                gateSettingWriteBusy = null;
        }
        #endregion
    }
}
