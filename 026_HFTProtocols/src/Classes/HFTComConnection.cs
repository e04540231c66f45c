/*
 * Serial-port implementation of the device link: Connect opens a SerialPort on PortName with the
 * configured line settings, Send clears both buffers and writes a whole packet, and Receive blocks
 * until the requested byte count arrives or the 5 s timeout ends. The port object is created once
 * and reused across Disconnect and Connect, and the _disconnect flag decides whether Send may
 * reopen a dropped port on its own.
 */
using Melrevio.Base;
using System;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using ToolsAndServices;
using static HFTProtocols.Enums;

namespace HFTProtocols.Classes
{
    public class HFTComConnection : HFTConnection
    {
        private SerialPort _Port;

        public string PortName { get; set; }
        public int Speed { get; set; }
        public int DataBits { get; set; }
        public Parity Parity { get; set; }
        public StopBits StopBits { get; set; }
        public new UserRoles UserRole { get; set; }
        public new string Password { get; set; }
        public new ConnectionType Type => ConnectionType.Serial;
        public override bool Connected => _Port != null && _Port.IsOpen;
        public override string Address { get => PortName; }

        public HFTComConnection(string portName, int speed = 115200) : base(ConnectionType.Serial)
        {
            PortName = portName;
            Speed = speed;
            DataBits = 8;
            Parity = Parity.None;
            StopBits = StopBits.One;           
        }

        public override bool Send(byte[] data)
        {
            // Only a port that dropped without Disconnect is reopened; before the first successful
            // Connect or after Disconnect, _disconnect is true, nothing is reopened and the write
            // below fails into the catch, returning false.
            if(!Connected)
                if(!_disconnect && !Connect()) return false;
            try
            {
                // Stale bytes from an earlier exchange are dropped so the next Receive reads only
                // the answer to this packet.
                _Port.DiscardInBuffer();
                _Port.DiscardOutBuffer();
                _Port.Write(data, 0, data.Length);
            }
            catch(Exception e)
            {
                LogService.LogError(e);
                return false;
            }
            return true;
        }

        public override byte[] Receive(int count)
        {
            // A count of 0 returns an empty array; on a timeout or other error the bytes read so
            // far come back, e.g. asking for 10 when only 4 arrive within ReadTimeout returns 4
            // bytes.
            if(count < 0) return null;
            byte[] buf = new byte[count];
            int rx = 0;
            try
            {
                while(rx < count)
                    rx += _Port.Read(buf, rx, count - rx);
            }
            catch(Exception e)
            {
                ToolsAndServices.LogService.LogError(e);
                return buf.ToList().GetRange(0, rx).ToArray();
            }
            return buf;
        }

        private int _Timeout = 5 * 1000;

        public override bool Connect()
        {
            try
            {
                string desc = string.Format(CultureInfo.CurrentUICulture, "Соединение с {0}", PortName);
                string[] ports = SerialPort.GetPortNames();
                if(!ports.Contains(PortName))
                {
                    LogService.LogError(desc);
                    return false;
                }
                LogService.LogInfo(desc);
                // The port is built only on the first Connect; Speed, Parity and other settings
                // changed afterwards don't reach the reused object.
                _Port = _Port ?? new SerialPort(PortName, Speed, Parity, DataBits, StopBits)
                {
                    ReadTimeout = _Timeout,
                    WriteTimeout = _Timeout
                };
                if(!_Port.IsOpen)
                    _Port.Open();
                _disconnect = !_Port.IsOpen;
                return _Port.IsOpen;
            }
            catch(Exception ex)
            {
                LogService.LogError(ex);
                return false;
            }
        }

        private volatile bool _disconnect = true;

        public override void Disconnect()
        {
            if(_Port != null && _Port.IsOpen)
                _Port.Close();
            _disconnect = true;
        }

        public override void Dispose()
        {
            if(Connected)
            {
                _Port.DiscardInBuffer();
                _Port.DiscardOutBuffer();
                _Port.Close();
            }
            _Port?.Dispose();
        }
    }
}
