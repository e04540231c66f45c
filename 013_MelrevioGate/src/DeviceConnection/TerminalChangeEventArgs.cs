/*
 * Event data pairing a GateTerminal with a TerminalChangeState; State starts as None, but the
 * constructor always overwrites it with its argument.
 */
using System;

namespace Melrevio.Gate.DeviceConnection
{
    internal class TerminalChangeEventArgs : EventArgs
    {
        public GateTerminal Terminal;
        public TerminalChangeState State = TerminalChangeState.None;

        public TerminalChangeEventArgs(GateTerminal terminal, TerminalChangeState state)
        {
            Terminal = terminal;
            State = state;
        }
    }
}
