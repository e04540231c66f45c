using System.Collections.Generic;
using System.Linq;

using MementoMaster.Interfaces;

namespace MementoMaster.Classes
{
    /// <summary>
    /// Represents a body designed as a tree.
    /// Suitable for project or tasks.
    /// Supports the recording states of the body.
    /// </summary>
    public class Root : Unit, IMementoManager
    {
        /// <summary>
        /// Name of this root.
        /// </summary>
        public Parameter<string> NameParam;

        /// <summary>
        /// Reads and writes go through NameParam, so a read only flag or a snapshot of that
        /// parameter applies to the name as well.
        /// </summary>
        public virtual string Name
        {
            get { return NameParam.Value; }
            set { NameParam.Value = value; }
        }

        /// <summary>
        /// Arbitrary comment for this root.
        /// </summary>
        public Parameter<string> CommentParam;

        public string Comment
        {
            get { return CommentParam.Value; }
            set { CommentParam.Value = value; }
        }

        /// <summary>
        /// Snapshot history; currentMemIndex points at the state last recorded or restored, and -1
        /// means nothing is recorded yet.
        /// </summary>
        private List<Memento> _mementoList = new List<Memento>();

        private int currentMemIndex = -1;

        public Root(string name)
        {
            // Parameters are registered as sub particles in creation order, and restore matches
            // mementos by that order, so keep it stable.
            NameParam = CreateParameter(name);
            CommentParam = CreateParameter("");
        }

        /// <summary>
        /// Gets the list of net object given type.
        /// </summary>
        /// <param name="type">Net objects type.</param>
        /// <param name="attribObj">Additional attribute object.</param>
        /// <param name="subType">Net objects subtype.</param>
        /// <returns>List of net object.</returns>
        public virtual ObjectCollection GetObjects(int type, object attribObj = null, int subType = 0)
        {
            return new ObjectCollection();
        }

        /// <summary>
        /// Records the current state of the root.
        /// </summary>
        /// <param name="mess">Defines an additional message about snapshot.</param>
        public void Snapshot(string mess = "")
        {
            // Recording after an undo drops every later snapshot, so redo is no longer possible
            // past this point.
            if (currentMemIndex < _mementoList.Count() - 1)
            {
                while (currentMemIndex < _mementoList.Count() - 1) _mementoList.RemoveAt(currentMemIndex + 1);
            }
            // OnBeforeSnapshot runs first so handlers can update state before it is captured.
            OnBeforeSnapshot();
            var memento = GetMemento();
            _mementoList.Add(memento);
            currentMemIndex++;
            // The time stamp is set after the memento is stored; only ThingMemento keeps it, so
            // Snapshots lists only those.
            memento.InitTimePoint(mess);
            OnSnapshotChanged();
        }

        protected void OnSnapshotChanged()
        {
            // Listeners receive null sender and args.
            if (SnapshotChanged != null) SnapshotChanged(null, null);
        }

        /// <summary>
        /// Gets the list of snapshots' info.
        /// </summary>
        public List<string> Snapshots
        {
            get { return _mementoList.OfType<ThingMemento>().Select(x => x.TimeMessagePoint).ToList(); }
        }

        /// <summary>
        /// Gets the index of the current snapshot.
        /// </summary>
        public int CurrentSnapshotIndex
        {
            get { return currentMemIndex; }
        }

        public bool CanUndo()
        {
            // Undo needs an earlier snapshot, so it needs an index of at least 1.
            return currentMemIndex > 0 && currentMemIndex < _mementoList.Count;
        }

        public bool CanRedo()
        {
            // Redo is possible only when snapshots exist beyond the current one, for example after
            // an undo.
            return currentMemIndex > -1 && currentMemIndex < _mementoList.Count - 1;
        }

        public bool CanResetChanges()
        {
            return currentMemIndex > -1 && currentMemIndex < _mementoList.Count;
        }

        public void ResetChanges()
        {
            if (CanResetChanges())
            {
                // Reverts unsaved edits to the current snapshot without moving the index.
                RestoreFromMemento(_mementoList[currentMemIndex]);
                OnSnapshotChanged();
            }
        }

        public void UnDo()
        {
            if (!CanUndo()) return;
            // The restore happens before the index moves, so if RestoreFromMemento throws the
            // index stays unchanged.
            RestoreFromMemento(_mementoList[currentMemIndex - 1]);
            currentMemIndex--;
            OnSnapshotChanged();
        }

        public void ReDo()
        {
            if (!CanRedo()) return;
            RestoreFromMemento(_mementoList[currentMemIndex + 1]);
            currentMemIndex++;
            OnSnapshotChanged();
        }
    }
}
