/*
 * A Thing whose change tracking is handed to its sub-particles and to the items of any contained
 * list. AcceptChanges, DeclineChanges and IsChanged rebuild the set of IChangeble targets on each
 * call, so newly registered parameters and newly added list items are included. Restoring from a
 * memento raises SnapshotChanged with the unit as sender.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MementoMaster.Interfaces;

namespace MementoMaster.Classes
{
    /// <summary>
    /// Represents a thing that supports a change recording and revert mechanism.
    /// </summary>
    public class Unit: Thing, IChangeble
    {
        public List<IParameter> Parameters
        {
            get
            {
                return m_SubParticles.OfType<IParameter>().ToList();
            }
        }

        private List<IChangeble> GetChangableList()
        {
            // Items of each IThingList member are cast to IChangeble; Union then drops any object
            // reached both as a sub-particle and as a list item.
            var temp = m_SubParticles.OfType<IThingList>().SelectMany(x => x.GetThingList().Select(t => (IChangeble)t)).ToList();
            return m_SubParticles.OfType<IChangeble>().Union(temp).ToList();
        }

        /// <summary>
        /// Defines it's nessecery to call on avery change.
        /// </summary>
        public EventHandler SnapshotChanged;

        public Unit()
        {
            BeforeSnapshotHandler += BeforeSnapshot;
        }

        public void AcceptChanges()
        {
            GetChangableList().ForEach(x => x.AcceptChanges());
        }

        public bool IsChanged
        {
            get
            {
                return GetChangableList().Any(x => x.IsChanged);
            }
        }

        public void DeclineChanges()
        {
            GetChangableList().ForEach(x => x.DeclineChanges());
        }

        protected virtual void BeforeSnapshot(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Public wrapper over the protected internal base memento.
        /// </summary>
        public Memento GetMemento()
        {
            return base.GetMemento();
        }

        protected internal override void RestoreFromMemento(Memento memento)
        {
            base.RestoreFromMemento(memento);
            if (SnapshotChanged != null) SnapshotChanged(this, null);
        }
    }
}
