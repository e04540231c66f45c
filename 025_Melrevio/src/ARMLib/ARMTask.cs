/*
 * Holds one task record kept in an ARMTaskList: an ID assigned by the list, a system task ID, a
 * form ID, a periodic flag, an optional command subscriber and the terminal the task runs on. The
 * terminal is stored in one of two typed fields, and the Terminal property exposes whichever one
 * is set. Remove hands the task's ID back to the owning list, which raises its removal event.
 */
using System.Collections.Generic;
using System.Text;using Melrevio.Common.Properties;using Melrevio.ARMLib.Terminals.TerminalE3;

namespace Melrevio.ARMLib
{
    public class ARMTask
    {
        #region Объявления
        private string description { get; set; }
        public readonly int FormID = 0;
        /// <summary>
        /// Starts at -1 and is overwritten by ARMTaskList.Add. Remove acts only once it is
        /// non-negative.
        /// </summary>
        public int ID = -1;
        public readonly bool IsPeriodic;
        private readonly ARMTaskList Owner;
        public readonly int SysTaskID;
        public readonly Terminal Term;
        public readonly TerminalE1 TermE1;

        public Terminals.BaseTerminal Terminal
        {
            get
            {
                // Term is checked first. The result is null when the terminal passed to the
                // constructor was of neither typed class.
                if (Term != null)
                    return Term;
                else if (TermE1 != null)
                    return TermE1;
                else return null;
            }
        }


        public List<ARMTask> DependedRemoveTasks = new List<ARMTask>(); 

        /// <summary>Parent marker of the ADC-mode writes made by the ADC coefficient calculation.</summary>
        public static readonly ARMTask ARM_ADC_COFFICIENT_CALCER = new ARMTask(null, -1, 0, 0, null, false, "ADC coefficient calculation");

        #endregion

        public ARMTask(ARMTaskList owner, int id, int systaskid, int formid, Terminals.BaseTerminal term, bool isperiodic, string description)
        {
            this.description = description;
            ID = id;
            Owner = owner;
            SysTaskID = systaskid;
            FormID = formid;
            // Both casts are applied to the same argument. A null term, or one of another
            // BaseTerminal type, leaves both fields null.
            Term = term as Terminal;
            TermE1 = term as TerminalE1;
            IsPeriodic = isperiodic;
        }

        public ICommandSubscriber CommandSubscriber;

        public ARMTask(ARMTaskList owner, int id, int systaskid, int formid, Terminals.BaseTerminal term,
            bool isperiodic, string description, ICommandSubscriber subscriber)
        {
            this.description = description;
            ID = id;
            Owner = owner;
            SysTaskID = systaskid;
            FormID = formid;
            Term = term as Terminal;
            TermE1 = term as TerminalE1;
            IsPeriodic = isperiodic;
            CommandSubscriber = subscriber;
        }

        internal void Remove()
        {
            // Tasks never added to a list (ID still -1), or built without an owner such as the
            // static marker, are ignored.
            if (ID >= 0 && Owner != null)
            {
                Owner.Remove(ID);
            }
        }
    }
}
