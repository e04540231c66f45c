/*
 * Runs IEC 60870-5-103 registrator tasks that collect time-tagged events from a device into the
 * terminal's E1 registrator. AddTask accepts only Idle BaseTasks and wraps them. Each DoWork call
 * advances one task through a small state machine, Idle to RequestGI to Quit, then moves finished
 * tasks from the active list into DoneTasks. Only the task held in _gateRegBusy may run, and the
 * others wait until it is released. OnAsduForTaskRecieved is the inbound path: it buffers ASDUs
 * for an active task under a lock, and appends time-tagged ASDUs for unknown tasks straight to the
 * terminal's registrator.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using static Melrevio.Common.Types;
using Melrevio.IEC103.IO.Iec60870Part5.Protocol103;
using Melrevio.Gate.Properties;

namespace Melrevio.Gate.RegManager
{
    /// <summary>
    /// Wraps a BaseTask with this manager's own operation state, which is kept apart from the
    /// BaseTask.State used by the task manager.
    /// </summary>
    class GateIEC103RegTask
    {
        public BaseTask Task;

        public GateIEC103RegOpState State = GateIEC103RegOpState.Idle;

        public GateIEC103RegTask(BaseTask task)
        {
            Task = task;
        }
    }

    /// <summary>
    /// Per-task working data, created in the Idle step and removed in the Quit step.
    /// OnAsduForTaskRecieved fills RecievedAsdus and the RequestGI step drains it, both under a
    /// lock on the list itself.
    /// </summary>
    class IEC103RegOpParams
    {
        public AlterableAsdu LastAsdu { get; set; }
        public List<PermanentAsdu> RecievedAsdus { get; set; }

        public GateIEC103RegOpState ExecutingState = GateIEC103RegOpState.Idle;
    }

    internal class IEC103RegistratorManager
    {
        /// <summary>
        /// The task currently allowed to run; null lets the next task that reaches
        /// ExecuteRegistratorTask claim it.
        /// </summary>
        private GateIEC103RegTask _gateRegBusy;
        /// <summary>
        /// Time of the last request sent or the last time-tagged message received; RequestGI quits
        /// after more than 25 seconds past it.
        /// </summary>
        private DateTime _lastActiveTime;

        private readonly Dictionary<GateIEC103RegTask, IEC103RegOpParams> _taskParams = new Dictionary<GateIEC103RegTask, IEC103RegOpParams>();

        private readonly List<GateIEC103RegTask> _tasks = new List<GateIEC103RegTask>();

        /// <summary>
        /// Nothing here clears this list, so DoneTasks returns the same growing list instance on
        /// every call.
        /// </summary>
        List<GateIEC103RegTask> _executedTasks = new List<GateIEC103RegTask>();
        public List<GateIEC103RegTask> DoneTasks
        {
            get
            {
                return _executedTasks;
            }
        }

        private Melrevio.Gate.TaskManager.IEC103GateTaskManager Owner { get; set; }


        public IEC103RegistratorManager(TaskManager.IEC103GateTaskManager owner)
        {
            this.Owner = owner;
        }
        /// <summary>
        /// Запоминает новое задание
        /// </summary>
        /// <param name="task">Новое задание</param>
        public void AddTask(BaseTask task)
        {
            // Only Idle tasks are taken, and the task is set to Work at once, so a second AddTask
            // call for the same BaseTask returns here.
            if (task.State != TaskState.Idle) return;

            task.State = TaskState.Work;
            this._tasks.Add(new GateIEC103RegTask(task));
            Owner.Owner.AppendToLog(NLog.LogLevel.Trace, 
                String.Format(Resources.IEC103RegistratorManager_AddTask, task.GetClientTaskIDs()));
        }
        /// <summary>
        /// "Ведет" операцию с пересылкой данных
        /// </summary>
        /// <param name="t">Задание на отправку блоков для регистраторов</param>
        public void DoWork(BaseTask t)
        {
            GateIEC103RegTask task = this._tasks.Find(tsk => tsk.Task == t);
            // A BaseTask that was never added, or has already been removed, is ignored.
            if (task == null) return;

            this.ExecuteRegistratorTask(task);

            // When the task can no longer be done, it is forced to Quit and ErrorStop and the busy
            // gate is released so other tasks can run.
            if(!task.Task.CanBeDone)
            {
                //Ошибка
                task.State = GateIEC103RegOpState.Quit;
                task.Task.State = TaskState.ErrorStop;
                this.FreeFromBusy(task);
            }

            // A task counts as finished only when its BaseTask state is terminal and its own state
            // is Quit. If RequestGI has just set Quit, BaseTask.State is still Work, so one more
            // DoWork call is needed to run the Quit step that sets Stopped.
            if ((task.Task.State == TaskState.Stopped 
                || task.Task.State == TaskState.ErrorStop)
                && task.State == GateIEC103RegOpState.Quit)
            {
                this._executedTasks.Add(task);
                Owner.Owner.AppendToLog(NLog.LogLevel.Trace, string.Format(Resources.IEC103SettingManager_DoWork_1, task.Task.GetClientTaskIDs(), task.State));
            }

            // Finished tasks are removed in a separate pass, because _tasks cannot be changed
            // while it is being searched; tasks finished in earlier calls are checked again.
            foreach (GateIEC103RegTask executedTask in this._executedTasks)
            {
                if (this._tasks.Contains(executedTask))
                    this._tasks.Remove(executedTask);
            }
        }

        public void OnAsduForTaskRecieved(PermanentAsdu asdu, BaseTask baseTask)
        {
            var gTask = this._tasks.FirstOrDefault(t => t.Task == baseTask);
            //если задача завершена
            if(gTask == null)
            {
                //запись событий вручную
                var term = Owner.Owner.GetTerminalByAddress(baseTask.Address);
                // No active task matches, so the task has finished or was never added. A
                // time-tagged ASDU is still stored directly in the terminal's E1 registrator, and
                // other ASDU types are dropped.
                if (term != null)
                {
                    if(asdu is AsduOfTimeTaggedMessage)
                        term.RegistratorE1.Append(new List<AsduOfTimeTaggedMessage>() {asdu as AsduOfTimeTaggedMessage});
                }       
                return;
            }
            // ASDUs that arrive before the Idle step creates the params, or after the Quit step
            // removes them, are discarded.
            if (this._taskParams.ContainsKey(gTask))
            {
                // Locks the same list object that the RequestGI step locks, so adding and draining
                // never interleave.
                lock (this._taskParams[gTask].RecievedAsdus)
                {
                    this._taskParams[gTask].RecievedAsdus.Add(asdu);
                }
            }
        }

        internal bool Exists(BaseTask task)
        {
            return this._tasks.Find(t => t.Task == task) != null;
        }

        internal void TryStopTask(BaseTask delTask)
        {
            // Removes the task and releases the gate without changing BaseTask.State or adding the
            // task to DoneTasks.
            GateIEC103RegTask t = this._tasks.Find(tsk => tsk.Task == delTask);
            if (t == null) return;
            _tasks.Remove(t);
            FreeFromBusy(t);
        }

        /// <summary>
        /// Выполняет задания
        /// </summary>
        /// <param name="task">Задание к выполнению</param>
        private void ExecuteRegistratorTask(GateIEC103RegTask task)
        {
            // Another task holds the gate, so this one waits with its state unchanged.
            if (this._gateRegBusy != null && this._gateRegBusy != task) return;

            this.ExecuteGetRegCmdTask(task);
        }

        private void ExecuteGetRegCmdTask(GateIEC103RegTask task)
        {
            switch (task.State)
            {
                // Claims the gate, sends a generic read command for one group with the GIN(3,1)
                // programming-status item, creates the params and moves on to RequestGI.
                case GateIEC103RegOpState.Idle:
                    {
                        //Сигнал к началу работы
                        this._gateRegBusy = task;

                        // The unchecked cast keeps only the low 8 bits, so an address of 300
                        // becomes 44.
                        var address = (byte)task.Task.Address;
                        var gi = new AsduOfGenericCommand()
                        {
                            Address = address
                        };
                        gi.Items.Add(new GenericElementIdentifier(new GIN(3,1),
                            KindOfDescription.InformationAboutProgrammingStatus));
                        gi.Command = TypeOfGenericCommand.ReadInfoOfOneGroup;

                        this.Owner.getSlaveByAdress(address).pushAsdu(gi);
                        // Dictionary.Add throws on a duplicate key. This step runs only while the
                        // task is Idle and ends by setting RequestGI, so it normally runs once per
                        // task.
                        this._taskParams.Add(task , new IEC103RegOpParams());
                        this._taskParams[task].ExecutingState = GateIEC103RegOpState.Idle;
                        this._taskParams[task].LastAsdu = gi;
                        this._taskParams[task].RecievedAsdus = new List<PermanentAsdu>();
                        _lastActiveTime = DateTime.Now;
                        task.State = GateIEC103RegOpState.RequestGI;
                        Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.IEC103RegistratorManager_ExecuteGetRegCmdTask_1, address));
                        break;
                    }
                case GateIEC103RegOpState.RequestGI:
                    {
                        // Intermediate results are cleared and set to OK on every poll.
                        task.Task.MiddleTaskResult.Clear();
                        task.Task.MiddleReturnMessage = Messages.OK;
                        lock (this._taskParams[task].RecievedAsdus)
                        {
                            if (this._taskParams[task].RecievedAsdus.Count > 0)
                            {

                                List<AsduOfTimeTaggedMessage> timeMessages =
                                    this._taskParams[task].RecievedAsdus.Where(
                                        asdu => asdu is AsduOfTimeTaggedMessage).Cast<AsduOfTimeTaggedMessage>().ToList();
                                var term = Owner.Owner.GetTerminalByAddress(task.Task.Address);
                                term.RegistratorE1.Append(timeMessages);
                                // When new events arrived, the clock restarts and every buffered
                                // ASDU except responses to the generic read is removed, so events
                                // are not appended twice. Any response is kept for the next poll.
                                if (timeMessages.Count > 0)
                                {
                                    _lastActiveTime = DateTime.Now;
                                    this._taskParams[task].RecievedAsdus.RemoveAll(a => a.CauseOfTransmission != CauseOfTransmToMonitor.ValidDataRespToGenReadCmd);
                                }
                                else if (this._taskParams[task].RecievedAsdus.Any(a => a.CauseOfTransmission == CauseOfTransmToMonitor.ValidDataRespToGenReadCmd))
                                {
                                    Owner.Owner.AppendToLog(NLog.LogLevel.Info, Resources.IEC103RegistratorManager_ExecuteGetRegCmdTask_EndRequest);
                                    task.State = GateIEC103RegOpState.Quit;
                                }
                                else if ((DateTime.Now - _lastActiveTime).TotalSeconds > 25)
                                {
                                    task.State = GateIEC103RegOpState.Quit;
                                }
                            }
                            else if ((DateTime.Now - _lastActiveTime).TotalSeconds > 25)
                            {
                                task.State = GateIEC103RegOpState.Quit;
                            }
                        }

                        break;
                    }
                // Removes the params, marks the BaseTask Stopped and releases the gate, so DoWork
                // files the task in DoneTasks during this same call.
                case GateIEC103RegOpState.Quit:
                    {
                        this._taskParams.Remove(task);
                        task.Task.State = TaskState.Stopped;
                        Owner.Owner.AppendToLog(NLog.LogLevel.Debug, string.Format(Resources.IEC103RegistratorManager_ExecuteGetRegCmdTask_Succ, task.Task.Address));
                        //В конце освобождаем занятость
                        this._gateRegBusy = null;
                        break;
                    }
            }
        }

        private void FreeFromBusy(GateIEC103RegTask task)
        {
            // Releases the gate only if this task holds it; null or another task leaves it
            // unchanged.
            if (task == null) return;
            if (this._gateRegBusy == task) this._gateRegBusy = null;
        }
    }
}
