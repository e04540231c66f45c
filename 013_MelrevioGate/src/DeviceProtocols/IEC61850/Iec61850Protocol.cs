/*
 * Implements IDeviceProtocol with no protocol behaviour: the constructor only stores the port,
 * SendCommand and ResetStatistic do nothing, and the packet, byte and timing statistics always
 * read as zero, whatever passes through the port.
 */
using System;
using Melrevio.Gate.DeviceConnection.PhysicalPort;

namespace Melrevio.Gate.DeviceProtocols.IEC61850
{
    internal class Iec61850Protocol : IDeviceProtocol
    {
        #region Members

        /// <summary>
        /// Declared to satisfy the interface; nothing in this class raises it.
        /// </summary>
        public event ConnectionTestTerminalHandler ConnectionTestTerminalHandler;

        #endregion

        #region Constructors

        public Iec61850Protocol(IPort port)
        {
            PortObj = port;
        }

        #endregion

        #region Implementation of IDeviceProtocol

        /// <summary>
        /// Both limits are plain auto-properties that nothing here assigns, so they read as 0 until
        /// a caller sets them.
        /// </summary>
        public int MaxSendByteCommand { get; set; }
        public int MaxPacketSize { get; set; }
        public IPort PortObj { get; set; }
        public ProtocolMsg Message { get; set; }
        public ulong AllPacketsReceivedCount { get { return 0; } }
        public ulong AllPacketsSentCount { get { return 0; } }
        public ulong AllPacketsWithCRCErrorCount { get { return 0; } }
        public ulong AllPacketsWithTimeoutErrorCount { get { return 0; } }
        public ulong AllBytesReadCount { get { return 0; } }
        public ulong AllBytesWrittenCount { get { return 0; } }
        public TimeSpan AllPacketsReceivingTime { get { return TimeSpan.FromSeconds(0); } }

        public void SendCommand(byte[] input)
        {

        }

        public void ResetStatistic()
        {

        }

        public bool ConnectionTestFlag { get; set; }

        #endregion

    }
}
