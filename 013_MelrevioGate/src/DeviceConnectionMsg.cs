/*
 * Declares device and terminal connection messages with their event delegate, plus the option
 * enums OscFileFormat, OscNameFormat and SyncFunction.
 */
using System;
using Melrevio.Common;

namespace Melrevio.Gate
{
    enum DeviceConnectionMsg
    {
        DeviceAdded,
        DeviceConnected,
        DeviceRemoved,
        TerminalFind,
        TerminalLost,        
        DeviceDisconnected,
        TerminalChanged

    }

    delegate void DeviceConnectionMsgEventHandler(object sender, DeviceConnectionMsgEventArgs e);

    public enum OscFileFormat
    {
        Default,
        Cff
    }

    public enum OscNameFormat
    {
        Default,
        Name_RAS,
        Custom
    }

    public enum SyncFunction
    {
        SYBENOR,
        ASU
    }
}
