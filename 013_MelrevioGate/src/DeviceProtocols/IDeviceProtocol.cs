/*
 * Contract for a device protocol that sends command bytes through PortObj and shows the outcome in
 * Message as a ProtocolMsg. Its packet, byte, CRC-error and timeout counters and total receive
 * time are get-only, so only the implementation changes them. ResetStatistic is the only member
 * that acts on them.
 */
using System;
using Melrevio.Gate.DeviceConnection.PhysicalPort;

namespace Melrevio.Gate.DeviceProtocols
{
    interface IDeviceProtocol
    {
        int MaxSendByteCommand { get; set; }
        int MaxPacketSize { get; set; }
        IPort PortObj { get; set; }
        ProtocolMsg Message { get; set; }

        ulong AllPacketsReceivedCount { get; }
        ulong AllPacketsSentCount { get; }
        ulong AllPacketsWithCRCErrorCount { get; }
        ulong AllPacketsWithTimeoutErrorCount { get; }
        ulong AllBytesReadCount { get; }
        ulong AllBytesWrittenCount { get; }
        TimeSpan AllPacketsReceivingTime { get; }
        bool ConnectionTestFlag { get; set; }

        event ConnectionTestTerminalHandler ConnectionTestTerminalHandler;

        /// <summary>
        /// Returns nothing, so callers must read the outcome from members such as Message.
        /// </summary>
        void SendCommand(byte[] input);

        void ResetStatistic();
    }
}
