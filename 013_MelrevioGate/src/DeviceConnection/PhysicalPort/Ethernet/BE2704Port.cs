using System.Collections.Generic;

namespace Melrevio.Gate.DeviceConnection.PhysicalPort.Ethernet
{
    /// <summary>
    /// Port of a BE2704 line. The device is reached over MMS, and BE2704TaskManager opens an
    /// IedConnection per request, so the port carries no bytes: it only holds the open state.
    /// </summary>
    internal class BE2704Port : Port
    {
        public BE2704Port(PortSettings settings, DeviceConnectionObj owner)
            : base(settings, owner)
        {
        }

        protected internal override void Open()
        {
            IsOpen = true;
        }

        protected internal override void Close()
        {
            IsOpen = false;
        }

        protected internal override int Read()
        {
            return 0;
        }

        protected internal override int Read(int count)
        {
            return 0;
        }

        protected internal override void Write(List<byte> data)
        {
        }

        protected internal override void DiscardInBuffer()
        {
        }

        protected internal override void DiscardOutBuffer()
        {
        }
    }

    /// <summary>
    /// Task commands of the lines, cast to Types.Commands for the task list: the oscillogram mail
    /// task is the E3 command SEND_OSC_TO_MAIL (1201), which GateOscillManager looks for.
    /// </summary>
    internal enum BE2704Commands : ushort
    {
        SendMsgToEmailToAddress = (ushort)Melrevio.Common.Types.Commands.SEND_OSC_TO_MAIL
    }
}
