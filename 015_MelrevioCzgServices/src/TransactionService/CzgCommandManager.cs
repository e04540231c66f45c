/*
 * Keeps an undo/redo history of commands run against a target resource. Each history entry is
 * paired with a memento of the resource taken before that command ran. Execute captures a memento,
 * runs the command, pushes the command and memento onto the front of the undo lists, and clears
 * redo. Undo and Redo move entries between the paired lists and restore the resource from one
 * memento instead of re-running commands. The command lists and memento lists must always move in
 * step. TargetResource must be set before any undoable call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.IEC61850Model;

namespace Melrevio.CzgServices.TransactionService
{
    public class CzgCommandManager
    {
        /// <summary>
        /// The history holds at most 20 entries. The 21st push drops the oldest command and its
        /// memento from the back.
        /// </summary>
        private const int MaxUndoCount = 20;

        private readonly LinkedList<ICzgCommand> _undoCommands = new LinkedList<ICzgCommand>();
        private readonly LinkedList<ICzgCommand> _redoCommands = new LinkedList<ICzgCommand>();
        private readonly LinkedList<object> _undoRestorePoints = new LinkedList<object>();
        private readonly LinkedList<object> _redoRestorePoints = new LinkedList<object>();
        private bool undoRedoEnabled = true;

        public CzgConfig2.GetIEDRootParam GetIEDRootParam;
        public CzgConfig2.GetMMSRootParam GetMmsRootParam;

        public bool UndoRedoEnabled
        {
            get { return undoRedoEnabled; }
            // Re-enabling wipes the history, because commands run while disabled were not recorded
            // and older mementos no longer describe the resource's state.
            set
            {
                if (undoRedoEnabled == value) return;

                undoRedoEnabled = value;

                if (undoRedoEnabled) Clear();
            }
        }
    
        /// <summary>
        /// Null when no getter delegate is assigned. Otherwise the getter is called again on each
        /// access.
        /// </summary>
        public CZGParameter<IEDContainer> IEDContainerParam
        {
            get { return GetIEDRootParam != null ? GetIEDRootParam() : null; }
        }
    
        public CZGParameter<MMSClient> MMSClientParam
        {
            get { return GetMmsRootParam != null ? GetMmsRootParam() : null;  }
        }
    
        /// <summary>
        /// Each root is touched only when both its parameter and its value exist, so either getter
        /// delegate may be left unset. UndoRoot and RedoRoot below follow the same rule.
        /// </summary>
        public void SnapshotRoot()
        {
            if (IEDContainerParam != null && IEDContainerParam.Value != null) IEDContainerParam.Value.Snapshot("");
            if (MMSClientParam != null && MMSClientParam.Value != null) MMSClientParam.Value.Snapshot("");
        }
    
        public void UndoRoot()
        {
            if (IEDContainerParam != null && IEDContainerParam.Value != null) IEDContainerParam.Value.UnDo();
            if (MMSClientParam != null && MMSClientParam.Value != null) MMSClientParam.Value.UnDo();
    
        }
    
        public void RedoRoot()
        {
            if (IEDContainerParam != null && IEDContainerParam.Value != null) IEDContainerParam.Value.ReDo();
            if (MMSClientParam != null && MMSClientParam.Value != null) MMSClientParam.Value.ReDo();
        }


        public int UndoCount
        {
            get { return _undoCommands.Count; }
        }

        public int RedoCount
        {
            get { return _redoCommands.Count; }
        }

        public bool PendingCommandsExist { get; private set; }

        private ICommandsTargetResource _targetResource;

        public ICommandsTargetResource TargetResource
        {
            get { return _targetResource; }
            // Replacing the resource clears the history, because the stored mementos belong to the
            // previous resource. Assigning the same instance again keeps the history.
            set
            {
                if (_targetResource == value) return;
                _targetResource = value;
                Clear();
            }
        }

        public event EventHandler<CzgCommandEventArgs>  CommandExecuted;
        /// <summary>
        /// The root snapshots are taken only after all listeners return. The undo and redo handlers
        /// below follow the same order with UndoRoot and RedoRoot.
        /// </summary>
        protected virtual void OnCommandExecuted(ICzgCommand command)
        {
            if (CommandExecuted != null)
                CommandExecuted(this, new CzgCommandEventArgs(command));
            
            SnapshotRoot();
        }

        public event EventHandler<CzgCommandEventArgs> CommandUndone;
        protected virtual void OnCommandUndone(ICzgCommand command)
        {
            if (CommandUndone != null)
                CommandUndone(this, new CzgCommandEventArgs(command));

            UndoRoot();
        }

        public event EventHandler<CzgCommandEventArgs> CommandRedone;
        protected virtual void OnCommandRedone(ICzgCommand command)
        {
            if (CommandRedone != null)
                CommandRedone(this, new CzgCommandEventArgs(command));

            RedoRoot();
        }

        public event EventHandler CommandsPerformed;
        protected virtual void OnCommandsPerformed()
        {
            if (CommandsPerformed != null)
                CommandsPerformed(this, EventArgs.Empty);
        }

        /// <summary>
        /// A memento of the resource's present state, captured lazily. It is null when no memento
        /// has been taken since the last successful Execute. After Undo or Redo it holds the
        /// memento that was just restored.
        /// </summary>
        private object _currentPoint;

        public void Execute(ICzgCommand czgCommand)
        {
            if (czgCommand == null) throw new ArgumentNullException("czgCommand");

            // With history disabled, the command simply runs: no memento, no events and no change
            // to PendingCommandsExist.
            if (!UndoRedoEnabled)
            {
                czgCommand.Execute();
                return;
            }

            PendingCommandsExist = true;
            try
            {
                try
                {
                    // Reuses a memento left by Undo or Redo, which already matches the present
                    // state, instead of capturing a new one.
                    if (_currentPoint == null)
                        _currentPoint = _targetResource.GetMemento();

                    try
                    {
                        czgCommand.Execute();
                    }
                    catch (Exception)
                    {
                        // A failed command is rolled back to the pre-command state and rethrown.
                        // Nothing is added to the history, and _currentPoint keeps that memento
                        // for the next call.
                        _targetResource.RestoreFromMemento(_currentPoint);
                        throw;
                    }

                    _undoCommands.AddFirst(czgCommand);
                    _undoRestorePoints.AddFirst(_currentPoint);
                    // For example, with 20 entries the new one makes 21, so the oldest pair is
                    // removed at the back, leaving 20.
                    if (_undoCommands.Count == MaxUndoCount + 1)
                    {
                        _undoCommands.RemoveLast();
                        _undoRestorePoints.RemoveLast();
                    }

                    // Cleared so that the next Execute captures a fresh memento of the state this
                    // command produced.
                    _currentPoint = null;

                    // A newly executed command discards the redo branch.
                    _redoCommands.Clear();
                    _redoRestorePoints.Clear();

                    OnCommandExecuted(czgCommand);
                }
                catch (OutOfMemoryException)
                {
                    if (_currentPoint != null)
                        _targetResource.RestoreFromMemento(_currentPoint);

                    czgCommand.Execute();
                }
            }
            finally
            {
                // Resets the pending flag and raises CommandsPerformed even when the command
                // throws.
                PendingCommandsExist = false;
                OnCommandsPerformed();
            }
        }

        public void Undo(int undoCount)
        {
            // For example, with 3 undo entries, a count of 0 returns at once, 1 to 3 proceed, and
            // 4 or -1 throw.
            if (undoCount < 0 || undoCount > _undoCommands.Count) throw new ArgumentOutOfRangeException("undoCount");
            if (undoCount == 0) return;

            PendingCommandsExist = true;
            try
            {
                // Captures the present state so it can be pushed onto the redo memento list for
                // the first undone command.
                if (_currentPoint == null)
                    _currentPoint = _targetResource.GetMemento();

                var commandList = new List<ICzgCommand>();

                // Each step moves the newest command to redo and shifts the mementos by one. The
                // current state goes to redo, and the command's pre-execution memento becomes
                // current. For example, a count of 2 leaves _currentPoint holding the state from
                // before the second-newest command.
                for (int i = 0; i < undoCount; i++)
                {
                    var command = _undoCommands.First.Value;
                    _undoCommands.RemoveFirst();
                    _redoCommands.AddFirst(command);

                    _redoRestorePoints.AddFirst(_currentPoint);
                    _currentPoint = _undoRestorePoints.First.Value;
                    _undoRestorePoints.RemoveFirst();

                    commandList.Add(command);
                }

                // Only the final memento is restored, once, however many commands were undone.
                if (_currentPoint != null)
                    _targetResource.RestoreFromMemento(_currentPoint);

                // Events run newest first. Each one is wrapped in the command's own BeforeUndo and
                // AfterUndo when it derives from CzgCommandBase. UndoRoot is called once per
                // undone command.
                foreach (var command in commandList)
                {
                    if (command is CzgCommandBase)
                        (command as CzgCommandBase).OnBeforeUndo();
                    
                    OnCommandUndone(command);
                    
                    if (command is CzgCommandBase)
                        (command as CzgCommandBase).OnAfterUndo();
                }
            }
            finally
            {
                PendingCommandsExist = false;
                OnCommandsPerformed();
            }
        }

        public void Undo()
        {
            Undo(1);
        }

        public void Redo(int redoCount)
        {
            if (redoCount < 0 || redoCount > _redoCommands.Count) throw new ArgumentOutOfRangeException("redoCount");
            if (redoCount == 0) return;

            PendingCommandsExist = true;
            try
            {
                var commandList = new List<ICzgCommand>();

                // This mirrors Undo. The current memento goes back onto the undo memento list, and
                // the redo memento, which is the state after that command, becomes current.
                for (int i = 0; i < redoCount; i++)
                {
                    var command = _redoCommands.First.Value;
                    _redoCommands.RemoveFirst();
                    _undoCommands.AddFirst(command);

                    _undoRestorePoints.AddFirst(_currentPoint);
                    _currentPoint = _redoRestorePoints.First.Value;
                    _redoRestorePoints.RemoveFirst();

                    commandList.Add(command);
                }

                // Restores directly to the state saved after the last redone command, once for the
                // whole batch.
                _targetResource.RestoreFromMemento(_currentPoint);

                foreach (var t in commandList)
                    OnCommandRedone(t);
            }
            finally
            {
                PendingCommandsExist = false;
                OnCommandsPerformed();
            }
        }

        public void Redo()
        {
            Redo(1);
        }

        /// <summary>
        /// Returns a copy, newest first. Changing the list does not affect the history.
        /// </summary>
        public IList<ICzgCommand> GetUndoCommands()
        {
            return _undoCommands.ToList();
        }

        public IList<ICzgCommand> GetRedoCommands()
        {
            return _redoCommands.ToList();
        }

        /// <summary>
        /// Leaves TargetResource and the enabled flag as they are.
        /// </summary>
        public void Clear()
        {
            _undoCommands.Clear();
            _undoRestorePoints.Clear();
            _redoCommands.Clear();
            _redoRestorePoints.Clear();
            _currentPoint = null;
        }
    }
}
