/*
 * Two contracts: a resource that snapshots and restores its state through opaque memento objects,
 * and a named command that raises AfterExecute.
 */
using System;

namespace Melrevio.CzgServices.TransactionService
{
    public interface ICommandsTargetResource
    {
        object GetMemento();
        void RestoreFromMemento(object memento);
    }

    public interface ICzgCommand
    {
        event EventHandler AfterExecute;

        string Name { get; }
        void Execute();
    }
}
