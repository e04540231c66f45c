/*
 * Event data that carries, to listeners, the command that was executed, undone or redone.
 */
using System;

namespace Melrevio.CzgServices.TransactionService
{
    public class CzgCommandEventArgs : EventArgs
    {
        public ICzgCommand Command { get; private set; }

        public CzgCommandEventArgs(ICzgCommand command)
        {
            Command = command;
        }
    }
}
