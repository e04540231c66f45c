using System;
using Melrevio.ARMLib;

namespace Melrevio.Gate.DeviceConnection
{
    internal class ConnectionTestTerminalsEventArgs : EventArgs { }

    internal delegate void ConnectionTestTerminalsEventHandler(object sender, ConnectionTestTerminalsEventArgs e);

    internal class TerminalChangeEventArgs : EventArgs
    {
        public TerminalChangeState Msg;
    }

    internal delegate void TerminalChangeEventHandler(object sender, TerminalChangeEventArgs e);
}
