// Stand-in for a relay-protection terminal: its answer to the TCP auto-search. The Gate's and 017's
// TerminalIPScaner broadcast "t_search" to UDP 50000 and read the answer "t_find", a zero byte, the
// Modbus address (two bytes, low first), the zero-terminated name and the Modbus TCP port (two
// bytes, low first). Only broadcasts are received (the socket is bound to the limited broadcast
// address) and only a search from this machine is answered.
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace TerminalSimulator
{
    public class SearchResponder : IDisposable
    {
        public const int SearchPort = 50000;
        private readonly UdpClient _udp;
        private readonly byte[] _answer;

        public SearchResponder(Terminal terminal, int searchPort, int tcpPort)
        {
            _udp = new UdpClient { ExclusiveAddressUse = false };
            _udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            _udp.Client.Bind(new IPEndPoint(IPAddress.Broadcast, searchPort));
            _answer = Encoding.ASCII.GetBytes("t_find\0").Concat(BitConverter.GetBytes((ushort)terminal.Units[0]))
                .Concat(Encoding.UTF8.GetBytes(terminal.Name + "\0")).Concat(BitConverter.GetBytes((ushort)tcpPort)).ToArray();
        }

        public void Start()
        {
            new Thread(Run) { IsBackground = true }.Start();
        }

        private void Run()
        {
            try
            {
                while (true)
                {
                    IPEndPoint from = null;
                    var request = _udp.Receive(ref from);
                    if (IPAddress.IsLoopback(from.Address) && Encoding.ASCII.GetString(request).StartsWith("t_search"))
                        _udp.Send(_answer, _answer.Length, from);
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        public void Dispose()
        {
            _udp.Close();
        }
    }
}
