/*
 * Event data holding two ulong packet counts, sent and received, and two flags, EndFlag and
 * DisconnectFlag, each copied unchanged from the constructor into a public, writable field.
 */
using System;

namespace Melrevio.Gate.DeviceConnection
{
    public class ConnectionTestTerminalsEventArgs : EventArgs
    {
        public ulong TestPacketsSentCount;
        public ulong TestPacketsReceivedCount;
        public bool EndFlag;
        public bool DisconnectFlag;

        public ConnectionTestTerminalsEventArgs(ulong testPacketsSentCount, ulong testPacketsReceivedCount, bool endFlag, bool disconnectFlag)
        {
            TestPacketsSentCount = testPacketsSentCount;
            TestPacketsReceivedCount = testPacketsReceivedCount;
            EndFlag = endFlag;
            DisconnectFlag = disconnectFlag;
        }
    }
}
