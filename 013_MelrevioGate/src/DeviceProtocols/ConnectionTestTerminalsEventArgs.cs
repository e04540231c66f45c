/*
 * Event data for OnConnectionTestTerminalHandler in ModbusDeviceProtocol, carrying a terminal ID
 * and a timeout flag.
 */
using System;

namespace Melrevio.Gate.DeviceProtocols
{
    public class ConnectionTestTerminalsEventArgs : EventArgs
    {
        public bool TimeOutFlag;
        public int TerminalID;
        public ConnectionTestTerminalsEventArgs(int terminalId, bool timeOutFlag)
        {
            TimeOutFlag = timeOutFlag;
            TerminalID = terminalId;
        }
    }
}
