/*
 * Carries Modbus RTU frames, with address byte and CRC, over a TCP socket, either straight to
 * Ip:Port or to a gateway that is first sent the target address. Connect opens the socket within
 * Timeout and can then scan for a responding terminal. TryExecute frames _request into the shared
 * _data buffer, sends it and reads until GetRtuAnswerLength reports a full reply. ScanTermAddr and
 * SearchTerms probe addresses with MODBUS_INPUT_IDS under _portLock and overwrite _data and Addr.
 */
using Melrevio.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Cfg.Modbus
{
    public class ModbusRtuByTcpClient : ModbusClient
    {
        #region fields
        protected TcpClient TCPClient;
        /// <summary>
        /// Milliseconds, used for socket send and receive timeouts and for the connect wait: 30 s.
        /// </summary>
        public const int Timeout = 30000;
        private ushort _transactionId;

        /// <summary>
        /// Set only by the gateway constructor; with HasGate the socket connects to GateIp:GatePort
        /// and Ip and Port are only sent to the gateway.
        /// </summary>
        public readonly bool HasGate;
        public readonly string GateIp;
        public readonly int GatePort;
        #endregion
        #region Props
        public override bool Connected
        {
            get
            {                
                try
                {
                    if (TCPClient?.Client == null) return false;
                    // Poll waits up to 10 ms (10000 microseconds) and is true when data is
                    // readable or the peer has closed. True with nothing available therefore means
                    // closed; only that, a missing socket or an exception reports disconnected.
                    var part1 = TCPClient.Client.Poll(10000, SelectMode.SelectRead);
                    var part2 = (TCPClient.Client.Available == 0);
                    var res = part1 && part2;
                    return !res;
                }
                catch
                {
                    return false;
                }
            }
        }
        public string Ip { get; }
        public int Port { get; }
        #endregion

        public ModbusRtuByTcpClient(string ip, int port, byte termAddr = 0)
        {
            Ip = ip;
            Port = port;
            // Addr 0 means no preferred terminal, and a scan then starts at address 1.
            Addr = termAddr;
        }

        public ModbusRtuByTcpClient(string ip, int port, string gateIp, int gatePort, byte termAddr) : this(ip, port, termAddr)
        {
            HasGate = true;
            GateIp = gateIp;
            GatePort = gatePort;
        }

        public override string Address => Ip;
        public override ConnectionType ConnectionType => ConnectionType.ModbusRtuWiFi;

        public  override bool Connect(bool scanAddress)
        {
            try
            {
                LogMessage($"Connecting {Ip}...");
                // BeginConnect plus WaitOne bounds the connect time by Timeout; on timeout or any
                // error the socket is closed, dropped and false returned.
                TCPClient = new TcpClient { ReceiveTimeout = Timeout, SendTimeout = Timeout };
                var result = HasGate
                    ? TCPClient.BeginConnect(GateIp, GatePort, null, null)
                    : TCPClient.BeginConnect(Ip, Port, null, null);
                var success = result.AsyncWaitHandle.WaitOne(TimeSpan.FromMilliseconds(Timeout));
                if (!success)
                    throw new Exception("Connect timeout");
                TCPClient.EndConnect(result);
                // The gateway must get the target address before any Modbus frame goes out.
                if (HasGate)
                    SendAdressTerminal();               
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
                if (TCPClient != null)
                {
                    TCPClient.Close();
                    TCPClient = null;
                }
                return false;
            }           
        }

        protected override bool TryExecute(ModbusCommands command, int requestSize)
        {
            try
            {
                if (!Connected)
                    throw new Exception("Not connected");
               
                // Frame: address, function code, requestSize bytes from _request, then two CRC
                // bytes, so 4 + requestSize bytes are sent; with requestSize 4 that is 8 bytes.
                Buffer.SetByte(_data, 0, Addr);
                Buffer.SetByte(_data, 1, (byte)command);
                Buffer.BlockCopy(_request, 0, _data, 2, requestSize);
                Crc.PutCrc(_data, 2 + requestSize);
                var buffer =  TCPClient.Client;
                // Unread bytes are drained so a late reply to an earlier request is not taken for
                // this one.
                if (buffer.Available > 0)
                    buffer.Receive(new byte[buffer.Available]);
                TCPClient.Client.Send(_data, 0, 4 + requestSize, SocketFlags.None);
                
                int dataLength = 0;
                // GetRtuAnswerLength is asked with the bytes so far and gives the expected total,
                // so each Receive asks for exactly what is missing; a zero-byte read means the
                // peer closed.
                while (dataLength < GetRtuAnswerLength(dataLength))
                {
                    var received = TCPClient.Client.Receive(_data, dataLength, GetRtuAnswerLength(dataLength) - dataLength, SocketFlags.None);
                    if (received == 0)
                        throw new Exception("Connection closed by remote side");
                    dataLength += received;
                }
                if (_data[0] != Addr)
                    throw new Exception("Modbus wrong address");
                if (_data[1] != (byte)command)
                {
                    // A mismatched function byte with either top bit set counts as a Modbus
                    // exception reply, code in _data[2]; only this ApplicationException reaches
                    // the caller, other failures are logged and give false.
                    if ((_data[1] & 0xC0) > 0)
                        throw new ApplicationException($"Modbus function error, errno {_data[2]}");
                    throw new Exception("Modbus wrong command code in response");
                }
                Crc.CheckAndRemoveCRC(_data, dataLength); 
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

        public override bool ScanTermAddr()
        {
            lock (_portLock)
            {
                // Probes 254 addresses, i running 1 to 254; a preset Addr is tried first in place
                // of address 1. Each probe is just address, MODBUS_INPUT_IDS and CRC, 4 bytes.
                byte i = 1;
                Buffer.SetByte(_data, 1, (byte)ModbusCommands.MODBUS_INPUT_IDS);
                try
                {
                    do
                    {
                        byte addr = (Addr > 0 && i == 1) ? Addr : i;
                        LogMessage("ScanTermAddr " + addr);
                        Buffer.SetByte(_data, 0, addr);
                        Crc.PutCrc(_data, 2);
                        TCPClient.Client.Send(_data, 0, 4, SocketFlags.None);                        
                        Thread.Sleep(10);
                        i++;
                        // Only 10 ms are allowed for a reply to start; continue in a do-while
                        // still tests i.
                        if (TCPClient.Client.Available <= 0)
                            continue;
                        int dataLength = 0;
                        while (dataLength < GetRtuAnswerLength(dataLength))
                        {
                            var received = TCPClient.Client.Receive(_data, dataLength, GetRtuAnswerLength(dataLength) - dataLength, SocketFlags.None);
                            if (received == 0)
                                throw new Exception("Connection closed by remote side");
                            dataLength += received;
                        }
                        // The first responder's address byte becomes Addr; any error stops the
                        // scan and returns false.
                        Addr = _data[0];
                        Thread.Sleep(100);
                        return true;
                    } while (i < 255);
                }
                catch (Exception e)
                {
                    LogMessage($"{e.GetType()} : {e.Message}");
                }              
                return false;
            }
        }

        public List<TermInfo> SearchTerms()
        {
            var result = new List<TermInfo>();
            lock (_portLock)
            {
                // Probes addresses 0 to 254, waiting up to 10 × 2 ms for a reply to begin; every
                // frame then waiting is read, CRC-checked and parsed.
                byte addr = 0x00;
                Buffer.SetByte(_data, 1, (byte)ModbusCommands.MODBUS_INPUT_IDS);
                try
                {
                    do
                    {
                        LogMessage("ScanTermAddr " + addr);
                        Buffer.SetByte(_data, 0, addr);
                        Crc.PutCrc(_data, 2);
                        TCPClient.Client.Send(_data, 0, 4, SocketFlags.None);                       
                        int counter = 10;
                        while (TCPClient.Client.Available == 0 && counter > 0)
                        {
                            Thread.Sleep(2);
                            counter--;
                        }

                        while (TCPClient.Client.Available > 0)
                        {
                            int dataLength = 0;
                            while (dataLength < GetRtuAnswerLength(dataLength))
                            {
                                var received = TCPClient.Client.Receive(_data, dataLength, GetRtuAnswerLength(dataLength) - dataLength, SocketFlags.None);
                                if (received == 0)
                                    throw new Exception("Connection closed by remote side");
                                dataLength += received;
                            }
                            // Addr is left at the last terminal found; an error ends the search
                            // and returns those found so far.
                            Addr = _data[0];
                            Crc.CheckAndRemoveCRC(_data, dataLength);
                            var term = ParseTermInfo();
                            term.TermAddr = Addr;
                            LogMessage($"Found term: {Addr}");
                                result.Add(term);
                            
                            Thread.Sleep(50);
                        }

                        addr++;
                    } while (addr < 255);
                }
                catch (Exception e)
                {
                    LogMessage($"{e.GetType()} : {e.Message}");
                }

                return result;
            }
        }

        public void SendAdressTerminal()
        {
            // Sends exactly 8 bytes: the 4 IPv4 address bytes then the int Port in BitConverter
            // order, e.g. port 502 as F6 01 00 00 on a little-endian machine.
            var ip = IPAddress.Parse(Ip).GetAddressBytes();
            var port = BitConverter.GetBytes(Port);
            var packet = ip.Concat(port).ToArray();
            TCPClient.Client.Send(packet, 0, 8, SocketFlags.None);
        }

        public override void Dispose()
        {
            if (TCPClient == null) return;
            TCPClient.Close();
            TCPClient = null;
            LogMessage("Disconnected.");
        }
    }
}
