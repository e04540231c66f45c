using System.Collections.Generic;
using System.Linq;

namespace Melrevio.Gate.DeviceConnection.PhysicalPort.Ethernet
{
    /// <summary>
    /// Modbus TCP line: the protocol builds RTU frames (address, PDU, CRC); this port sends them
    /// with an MBAP header instead of the CRC, and hands received MBAP frames back as RTU frames
    /// with their CRC, so ModbusRTUProtocol reads both kinds of line alike.
    /// </summary>
    internal class ModbusTCPPort : TCPPort
    {
        private ushort _transactionId;
        private readonly List<byte> _raw = new List<byte>();
        private readonly List<byte> _frames = new List<byte>();

        public ModbusTCPPort(PortSettings portSettings, DeviceConnectionObj owner)
            : base(portSettings, owner)
        {}

        public bool IsConnected { get { return IsOpen; } }

        protected internal override void Write(List<byte> data)
        {
            var unitAndPdu = data.Take(data.Count - 2).ToList();
            _transactionId++;
            var frame = new List<byte> { (byte)(_transactionId >> 8), (byte)_transactionId, 0, 0, (byte)(unitAndPdu.Count >> 8), (byte)unitAndPdu.Count };
            frame.AddRange(unitAndPdu);
            base.Write(frame);
        }

        protected internal override int Read()
        {
            base.Read();
            _raw.AddRange(ReadData);
            return TakeFrames(int.MaxValue);
        }

        protected internal override int Read(int count)
        {
            while (_frames.Count < count)
            {
                var need = _raw.Count < 7 ? 7 - _raw.Count : 6 + ((_raw[4] << 8) | _raw[5]) - _raw.Count;
                if (base.Read(need) == 0) break;
                _raw.AddRange(ReadData);
                ConvertFrames();
            }
            return TakeFrames(count);
        }

        protected internal override void DiscardInBuffer()
        {
            _raw.Clear();
            _frames.Clear();
            base.DiscardInBuffer();
        }

        private int TakeFrames(int count)
        {
            ConvertFrames();
            var taken = _frames.Take(count).ToList();
            _frames.RemoveRange(0, taken.Count);
            ReadData.Clear();
            ReadData.AddRange(taken);
            return ReadData.Count;
        }

        private void ConvertFrames()
        {
            while (_raw.Count >= 7)
            {
                var length = (_raw[4] << 8) | _raw[5];
                if (_raw.Count < 6 + length) break;
                var unitAndPdu = _raw.Skip(6).Take(length).ToList();
                _raw.RemoveRange(0, 6 + length);
                var crc = CrcHelper.crc16(unitAndPdu);
                _frames.AddRange(unitAndPdu);
                _frames.Add((byte)(crc >> 8));
                _frames.Add((byte)(crc & 0xff));
            }
        }
    }

    /// <summary>
    /// Modbus RTU by TCP line (a serial-to-Ethernet converter): RTU frames with their CRC go over
    /// the TCP connection unchanged.
    /// </summary>
    internal class ModbusCOMbyTCPPort : TCPPort
    {
        public ModbusCOMbyTCPPort(PortSettings portSettings, DeviceConnectionObj owner)
            : base(portSettings, owner)
        {}
    }
}
