/*
 * Keeps open BaseForm windows in insertion order, capped at MaxFormCount, and gives each added
 * form a FormID. Lookups go by FormID, by reference, or by terminal and form kind. The closing
 * methods call Close on a copy of the list, so the list itself can change while forms close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.ARMLib;
using Melrevio.Common;
using static Melrevio.Common.Types;

namespace Melrevio.ARMForms
{
    public class FormList
    {
        private readonly List<BaseForm> Forms = new List<BaseForm>();
        public static readonly int MaxFormCount = 50;

        public List<BaseForm> ToList()
        {
            return Forms.ToList();
        }

        public int Count { get { return Forms.Count; } }

        public BaseForm this[int index]
        {
            // An index at or past Count gives null instead of throwing.
            get { return index < Count ? Forms[index] : null; }
        }

        public void Add(BaseForm form)
        {
            if (form == null) throw new ARMException(Common.Properties.Resources.Melrevio_ARM_ParmaIsNull + " FormList.Add(BaseForm form)");

            // When the list already holds 50 forms, the first (oldest) one is closed and dropped
            // before the new one is added, so Count stays within the cap.
            if (Forms.Count + 1 > MaxFormCount)
            {
                BaseForm oldest = Forms[0];
                if (oldest != null)
                    oldest.Close();
                Forms.Remove(oldest);
            }

            // The id is assigned here, overwriting any FormID the form already had.
            form.FormID = GetUniqueID();
            Forms.Add(form);
        }

        private int GetUniqueID()
        {
            // Returns the smallest positive id not used by any listed form by counting up from 1;
            // with ids 1, 2 and 4 in use it returns 3.
            int id = 1;
            while (true)
            {
                bool ok = false;
                if (Forms.Any(t => t.FormID == id))
                {
                    id++;
                    ok = true;
                }
                if (!ok) return id;
            }
        }

        private int Find(int formid)
        {
            for (int i = 0; i < Forms.Count; i++)
                if (Forms[i].FormID == formid)
                    return i;
            return -1;
        }

        private int Find(BaseForm form)
        {
            return Forms.IndexOf(form);
        }

        public void Remove(BaseForm form)
        {
            int idx = Find(form);
            if (idx >= 0)
                Forms.RemoveAt(idx);
        }

        public void CloseAll()
        {
            Forms.ToList().ForEach(frm => frm.Close());
        }

        public void CloseByTerminal(ARMLib.Terminals.BaseTerminal terminal)
        {
            Forms.ToList().Where(f => f is ITerminalSupport && (f as ITerminalSupport).Term == terminal).ToList().ForEach(frm => frm.Close());
        }

        public BaseForm GetForm(int formid)
        {
            int idx = Find(formid);
            return idx >= 0 ? Forms[idx] : null;
        }

        /// <summary>
        /// Поиск формы по ссылке на терминал и типу формы
        /// </summary>
        /// <param name="terminal">Терминал</param>
        /// <param name="terminalform">Тип формы</param>
        /// <returns>Найденная форма или null</returns>
        public BaseForm FindForm(ARMLib.Terminals.BaseTerminal terminal, TerminalForm terminalform)
        {
            // Returns the first form of the given kind bound to this terminal through either Term
            // or TermE1, or null.
            foreach (var t in Forms.Where(t => t.TerminalForm == terminalform))
            {
                if (t is ITerminalSupport && (t as ITerminalSupport).Term == terminal)
                    return t;
                if (t is ITerminalE1Support && (t as ITerminalE1Support).TermE1 == terminal)
                    return t;
            }
            return null;
        }

        public BaseForm FindForm(ARMLib.Terminals.BaseTerminal terminal, TerminalForm terminalform, string name)
        {
            // Same as the previous overload, but the form's Text must also equal name exactly,
            // case included.
            foreach (var t in Forms.Where(t => t.TerminalForm == terminalform && t.Text.Equals(name)))
            {
                if (t is ITerminalSupport && (t as ITerminalSupport).Term == terminal)
                    return t;
                if (t is ITerminalE1Support && (t as ITerminalE1Support).TermE1 == terminal)
                    return t;
            }
            return null;
        }
    }
}
