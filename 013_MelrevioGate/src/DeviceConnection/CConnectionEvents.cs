/*
 * Declares delegates for connection-test and terminal-change events, each taking a sender and its
 * event arguments.
 */
using System;
using Melrevio.ARMLib;

namespace Melrevio.Gate.DeviceConnection
{
    internal delegate void ConnectionTestTerminalsEventHandler(object sender, ConnectionTestTerminalsEventArgs e);

    internal delegate void TerminalChangeEventHandler(object sender, TerminalChangeEventArgs e);
}
