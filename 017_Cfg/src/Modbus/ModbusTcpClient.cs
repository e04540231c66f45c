/*
 * Implements Modbus TCP for a terminal: it opens a TCP connection, optionally through a gate,
 * frames each request with an MBAP header and reads the matching reply into the shared _data
 * buffer. TryExecute is the per-request path: it checks Connected, calls Send with the current
 * Addr, then calls Receive for the same command. Transport failures become false, while device
 * exception replies pass through as ApplicationException. Connect must run first, and ScanTermAddr
 * finds the unit address by probing. Send and Receive pair up through _transactionId, which each
 * request bumps and each reply must echo.
 */
using Melrevio.Base;
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Cfg.Modbus
{
    /// <summary>
    /// Terminal link over Modbus TCP: each request goes with the MBAP header (transaction id,
    /// protocol 0, length, unit = Addr) and no CRC. Through a gate the link goes to the gate, which
    /// is told the terminal's address first, as in ModbusRtuByTcpClient.
    /// </summary>
    public class ModbusTcpClient : ModbusClient
    {
        protected TcpClient TCPClient;
        /// <summary>
        /// In milliseconds; used for the socket send and receive timeouts and for the connect wait.
        /// </summary>
        public const int Timeout = 30000;
        /// <summary>
        /// Bumped before each frame and checked against the reply; as a ushort it wraps to 0 after
        /// 65535.
        /// </summary>
        private ushort _transactionId;

        public readonly bool HasGate;
        public readonly string GateIp;
        public readonly int GatePort;

        public override bool Connected
        {
            // The Poll argument is in microseconds, so each read may block up to 10 ms on an idle
            // socket.
            get
            {
                try
                {
                    // Readable with nothing to read means the other side has closed.
                    return TCPClient?.Client != null
                           && !(TCPClient.Client.Poll(10000, SelectMode.SelectRead) && TCPClient.Client.Available == 0);
                }
                catch
                {
                    return false;
                }
            }
        }

        public string Ip { get; }
        public int Port { get; }

        public ModbusTcpClient(string ip, int port)
        {
            Ip = ip;
            Port = port;
        }

        public ModbusTcpClient(string ip, int port, string gateIp, int gatePort) : this(ip, port)
        {
            HasGate = true;
            GateIp = gateIp;
            GatePort = gatePort;
        }

        public override string Address => Ip;
        public override ConnectionType ConnectionType => ConnectionType.Tcp;

        public override bool Connect(bool scanAddress)
        {
            try
            {
                LogMessage($"Connecting {Ip}...");
                TCPClient = new TcpClient { ReceiveTimeout = Timeout, SendTimeout = Timeout };
                var result = HasGate
                    ? TCPClient.BeginConnect(GateIp, GatePort, null, null)
                    : TCPClient.BeginConnect(Ip, Port, null, null);
                // The timed wait bounds the connect to 30 s; on timeout the catch below disposes
                // the client.
                if (!result.AsyncWaitHandle.WaitOne(TimeSpan.FromMilliseconds(Timeout)))
                    throw new Exception("Connect timeout");
                // EndConnect rethrows any connect failure, such as a refused connection, into the
                // catch.
                TCPClient.EndConnect(result);
                if (HasGate)
                {
                    // Tells the gate the terminal's endpoint: 4 IPv4 address bytes, then the 4
                    // bytes of the int port in machine byte order, 8 bytes in all.
                    var packet = IPAddress.Parse(Ip).GetAddressBytes().Concat(BitConverter.GetBytes(Port)).ToArray();
                    TCPClient.Client.Send(packet, 0, 8, SocketFlags.None);
                }
                LogMessage("Connected.");
                if (!scanAddress)
                    return true;
                if (ScanTermAddr())
                {
                    LogMessage($"Address: {Addr}");
                    return true;
                }
                LogMessage("Terminal not found");
                return false;
            }
            catch (Exception e)
            {
                LogMessage($"{e.GetType()} : {e.Message}");
                // Dispose nulls TCPClient, so Connected reads false after a failed connect.
                Dispose();
                return false;
            }
        }

        /// <summary>Sends one request to unit addr; the MBAP length counts unit, function and data.</summary>
        private void Send(byte addr, ModbusCommands command, int requestSize)
        {
            // 8 header bytes (transaction 2, protocol 2 left at 0, length 2, unit, function) plus
            // data. For example, requestSize 4 gives a 12-byte frame with length 6.
            var frame = new byte[8 + requestSize];
            _transactionId++;
            frame[0] = (byte)(_transactionId >> 8);
            frame[1] = (byte)_transactionId;
            frame[4] = (byte)((requestSize + 2) >> 8);
            frame[5] = (byte)(requestSize + 2);
            frame[6] = addr;
            frame[7] = (byte)command;
            Buffer.BlockCopy(_request, 0, frame, 8, requestSize);
            var socket = TCPClient.Client;
            // Pending bytes, such as a late reply to an earlier request, are dropped so Receive
            // reads only the answer to this frame.
            if (socket.Available > 0)
                socket.Receive(new byte[socket.Available]);
            socket.Send(frame, 0, frame.Length, SocketFlags.None);
        }

        /// <summary>
        /// Reads one answer: the MBAP header, then function and data; leaves the data from _data[0]
        /// on, as the RTU clients do after removing address, function and CRC.
        /// </summary>
        private void Receive(ModbusCommands command)
        {
            var header = ReceiveExactly(7);
            if (header[0] != (byte)(_transactionId >> 8) || header[1] != (byte)_transactionId)
                throw new Exception("Modbus wrong transaction id");
            var length = (header[4] << 8) | header[5];
            // The length counts the unit byte already read, so the body is length - 1 bytes:
            // function plus data. For example, length 7 gives a 6-byte body with 5 data bytes.
            if (length < 2 || length - 1 > _data.Length)
                throw new Exception("Modbus wrong length");
            var body = ReceiveExactly(length - 1);
            if (body[0] != (byte)command)
            {
                // The high bit marks an exception reply whose next byte is the error code;
                // ApplicationException lets TryExecute pass it on instead of returning false.
                if ((body[0] & 0x80) > 0)
                    throw new ApplicationException($"Modbus function error, errno {body[1]}");
                throw new Exception("Modbus wrong command code in response");
            }
            // Clearing first makes bytes past this answer read as zero, not as leftovers of a
            // longer earlier answer.
            Array.Clear(_data, 0, _data.Length);
            Buffer.BlockCopy(body, 1, _data, 0, body.Length - 1);
        }

        private byte[] ReceiveExactly(int count)
        {
            var buffer = new byte[count];
            // Receive may return fewer bytes than asked, so this loops until count is reached; a
            // return of 0 means the peer closed.
            for (int done = 0, n; done < count; done += n)
                if ((n = TCPClient.Client.Receive(buffer, done, count - done, SocketFlags.None)) == 0)
                    throw new Exception("Connection closed");
            return buffer;
        }

        protected override bool TryExecute(ModbusCommands command, int requestSize)
        {
            try
            {
                if (!Connected)
                    throw new Exception("Not connected");
                Send(Addr, command, requestSize);
                Receive(command);
                return true;
            }
            catch (ApplicationException)
            {
                throw;
            }
            catch (Exception e)
            {
                LogMessage($"{e.GetType()} : {e.Message}");
                LogMessage("Status: " + (Connected ? "Connected" : "Disconnected"));
                return false;
            }
        }

        /// <summary>
        /// Asks units 1..254 (the set Addr first) for their identification; the first that answers
        /// within 100 ms becomes Addr.
        /// </summary>
        public override bool ScanTermAddr()
        {
            lock (_portLock)
            {
                try
                {
                    for (var i = 1; i < 255; i++)
                    {
                        // The first probe goes to an Addr that is already set, so a known terminal
                        // answers at once.
                        var addr = (byte)(Addr > 0 && i == 1 ? Addr : i);
                        LogMessage("ScanTermAddr " + addr);
                        Send(addr, ModbusCommands.MODBUS_INPUT_IDS, 0);
                        // Waits up to 100 ms; if no data arrives, that unit is treated as silent
                        // and the next one is tried.
                        if (!TCPClient.Client.Poll(100000, SelectMode.SelectRead) || TCPClient.Client.Available <= 0)
                            continue;
                        Receive(ModbusCommands.MODBUS_INPUT_IDS);
                        Addr = addr;
                        return true;
                    }
                }
                catch (Exception e)
                {
                    // Any error, including an exception reply, ends the scan with false.
                    LogMessage($"{e.GetType()} : {e.Message}");
                }
                return false;
            }
        }

        public override void Dispose()
        {
            // Returns at once when nothing is open, so a repeated call logs nothing.
            if (TCPClient == null) return;
            TCPClient.Close();
            TCPClient = null;
            LogMessage("Disconnected.");
        }
    }
}
