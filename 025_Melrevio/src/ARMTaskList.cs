/*
 * Keeps a list of ARMTask records behind a lock on the list, capped at MaxTasks, and gives each
 * added task a fresh ID. Tasks leaving through Remove or Clear raise RemoveTaskHandler first.
 * Lookups work by list ID or by terminal plus system task ID, and ToArray returns a copy taken
 * under the lock. New IDs start one above the current largest ID and skip any value already used
 * as an ID or as a SysTaskID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.Common;
using Melrevio.Common.Properties;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.ARMLib.Debug; namespace Melrevio.ARMLib
{
    public class ARMTaskList
    {
        #region Объявления
        private const int MaxTasks = 50000;
        private List<ARMTask> Tasks = new List<ARMTask>();
        public int Count { get { return Tasks.Count; } }

        public ARMTask this[int index]
        {
            get
            {
                // Only the upper bound is checked here, so a negative index falls through to the
                // list's own exception.
                if (index >= Tasks.Count)
                    throw new ARMException(Resources.Melrevio_ARM_ArrayOutOfRange + "ARMTaskList.this[int index], index = " + index + "Count = " + Tasks.Count);
                return Tasks[index];
            }
        }

        public event RemoveTaskEventHandler RemoveTaskHandler = null;
        #endregion

        public int Add(ARMTask task)
        {
            lock (this.Tasks)
            {
                // At the cap the oldest entry is dropped directly, so RemoveTaskHandler is not
                // raised for it.
                if (this.Tasks.Count >= MaxTasks)
                    this.Tasks.Remove(this.Tasks[0]);
                // Any ID the task already had is overwritten. The return value is the new ID.
                task.ID = GetTaskID();
                this.Tasks.Add(task);
                DebugManager.AppendDebugMessageWithLevel(string.Format(Melrevio.ARMLib.Properties.Resources.TaskCreated, task.ID, task.SysTaskID), DebugLevel.ServiceMessage);
                return task.ID;
            }
        }

        public ARMTask Find(int id)
        {
            lock (this.Tasks)
            {
                return this.Tasks.FirstOrDefault(t => t.ID == id);
            }
        }

        public void Remove(int id)
        {
            lock (this.Tasks)
            {
                // The matches are copied to an array first, because Remove(ARMTask) changes Tasks
                // while the loop runs.
                var tasks = this.Tasks.Where(task => task.ID == id).ToArray();
                foreach (var task in tasks)
                    this.Remove(task);
            }
        }

        private void OnRemoveTask(ARMTaskRemoveEventArgs e)
        {
            var tmp = RemoveTaskHandler;
            if (tmp != null) tmp(this, e);
        }

        /// <summary>
        /// Each new ID is above all current IDs, so the last task normally holds the largest one.
        /// Returns -1 when the list is empty.
        /// </summary>
        public int GetLastID()
        {
            lock (this.Tasks)
            {
                if (this.Tasks.Count > 0)
                    return this.Tasks[this.Tasks.Count - 1].ID;
                return -1;
            }
        }

        /// <summary>
        /// The terminal is compared by reference through the task's Terminal property.
        /// </summary>
        public List<ARMTask> GetTasksBySysTaskID(Terminals.BaseTerminal terminal, int systaskid)
        {
            lock (this.Tasks)
            {
                var tasks = new List<ARMTask>();
                foreach (var task in Tasks)
                    if (task.SysTaskID == systaskid && task.Terminal == terminal)
                        tasks.Add(task);
                return tasks;
            }
        }

        public ARMTask GetTaskBySysTaskID(Terminals.BaseTerminal terminal, int systaskid)
        {
            lock (this.Tasks)
            {
                foreach (var task in Tasks)
                    if (task.SysTaskID == systaskid && task.Terminal == terminal)
                        return task;
                
            }
            return null;
        }

        /// <summary>
        /// Every task goes through Remove(ARMTask), so RemoveTaskHandler fires once per task.
        /// </summary>
        public void Clear()
        {
            lock (this.Tasks)
            {
                while (this.Tasks.Count > 0)
                {
                    this.Remove(Tasks[0]);
                }
            }
        }

        public List<ARMTask> ToArray()
        {
            lock (this.Tasks)
            {
                return this.Tasks.ToList();
            }
        }

        #region Private methods
        private int GetMaxID()
        {
            int maxID = 0;
            // C# locks are re-entrant, so this also works when called from Add while the same
            // thread already holds the lock.
            lock (this.Tasks)
            {
                for (int i = 0; i < this.Tasks.Count; i++)
                    if (this.Tasks[i].ID > maxID)
                        maxID = this.Tasks[i].ID;
            }
            return maxID;
        }


        /// <summary>
        /// Example: with IDs 3 and 5 and a SysTaskID of 6, the search starts at 6, finds 6 taken,
        /// and returns 7.
        /// </summary>
        private int GetTaskID()
        {
            int taskid = GetMaxID() + 1;
            lock (this.Tasks)
            {
                bool exist = true;
                while (exist)
                {
                    exist = false;
                    for (int i = 0; i < this.Tasks.Count; i++)
                        if (this.Tasks[i].ID == taskid || this.Tasks[i].SysTaskID == taskid)
                        {
                            exist = true;
                            break;
                        }
                    if (exist) taskid++;
                }
            }
            return taskid;
        }

        /// <summary>
        /// Raises the event before removing, so handlers still see the task in the list. The
        /// callers here hold the lock.
        /// </summary>
        private void Remove(ARMTask task)
        {
            OnRemoveTask(new ARMTaskRemoveEventArgs(task));
            Tasks.Remove(task);
        }
        #endregion
    }

    public class ARMTaskRemoveEventArgs : EventArgs
    {
        public ARMTask Task = null;
        public ARMTaskRemoveEventArgs(ARMTask task)
        {
            Task = task;
        }
    }
}
