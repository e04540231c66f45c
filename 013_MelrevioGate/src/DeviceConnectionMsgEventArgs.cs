/*
 * Event arguments that carry a device connection message type, the connection it concerns and an
 * optional terminal. The terminal is null when the caller does not pass one.
 */
using Melrevio.Gate.DeviceConnection;
using System;

namespace Melrevio.Gate
{
    internal class DeviceConnectionMsgEventArgs : EventArgs
    {
        internal DeviceConnectionObj DeviceConnection;
        // ReSharper disable once InconsistentNaming
        internal DeviceConnectionMsg DeviceMessageType;
        public GateTerminal Term;
        #region .ctor
        public DeviceConnectionMsgEventArgs(DeviceConnectionMsg msg, DeviceConnectionObj deviceConnection, GateTerminal term = null)
        {
            DeviceMessageType = msg;
            DeviceConnection = deviceConnection;
            Term = term;
        }
        #endregion
    }

}
