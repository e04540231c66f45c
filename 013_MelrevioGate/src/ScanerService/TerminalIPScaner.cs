/*
 * Finds terminals on the local network by UDP broadcast. Start binds a socket to the listen port,
 * either on the first IPv4 address of the given interface or on all addresses. It then starts Run
 * on a background task and broadcasts the search request to the terminal port. Run posts one
 * receive at a time and waits on UdpRecieved, while RecieveCallback parses each "t_find" reply and
 * adds new terminals to the shared list. IsWork stays true until Run leaves its loop; after that,
 * FindedTerminalIPs holds the results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Melrevio.CZGLib;
using Melrevio.UUtils;

namespace Melrevio.Gate.ScanerService
{
    /// <summary>
    /// Holds one discovered terminal: the sender's address and port, the net address read from its
    /// reply and the name text that follows that address.
    /// </summary>
    public class TerminalAddrInfo
    {
        public IPAddress IP { get; set; }
        public int NetAddress { get; set; }
        public int Port { get; set; }
        public bool IsActive { get; set; }
        public bool IsAccessible { get; set; }
        public string Name { get; set; }
        public bool DataIsReady { get; set; }

        public TerminalAddrInfo() { }

        /// <summary>
        /// IsAccessible starts true and DataIsReady starts false; RecieveCallback sets DataIsReady
        /// through an object initializer right after construction.
        /// </summary>
        public TerminalAddrInfo(IPAddress ip, int netAddress, int port = 0, string name = "")
        {
            IP = ip;
            NetAddress = netAddress;
            IsAccessible = true;
            Name = name;
            DataIsReady = false;
            Port = port;
        }

        public override string ToString()
        {
            return IP.ToString();
        }
    }

    public class TerminalIPScaner : IDisposable
    {
        //запрос, отсылаемый всем, кто слушает
        private const string FindRequestString = "t_search\0";
        //ответ, после получения всего ответа на запрос
        private const string AnswerResponseString = "t_find"; 

        private UdpClient _udp;
        private readonly int _listenPort;
        private readonly int _terminalListenPort;
        /// <summary>
        /// The field is volatile because Run clears it on a pool thread while callers may poll
        /// IsWork from another thread.
        /// </summary>
        private volatile bool isWork;
        public bool IsWork
        {
            set { isWork = value; }
            get { return isWork; }
        }

        /// <summary>
        /// Returns the live list that RecieveCallback fills from pool threads, not a snapshot.
        /// </summary>
        public List<TerminalAddrInfo> FindedTerminalIPs
        {
            get
            {
                return _findedTerminalIPs;
            }
        }

        private readonly ManualResetEvent UdpRecieved = new ManualResetEvent(false);
        private readonly CancellationTokenSource _ctSource = new CancellationTokenSource();
        private List<TerminalAddrInfo> _findedTerminalIPs = new List<TerminalAddrInfo>();

        public TerminalIPScaner(int listenport = 50001, int terminallistenport = 50000)
        {
            _listenPort = listenport;
            _terminalListenPort = terminallistenport;
        }

        public void Start()
        {
            Start(null);
        }

        public void Start(NetworkInterface networkInterface)
        {
            // A second call to Start closes the previous socket and clears earlier results before
            // it binds the same listen port again.
            if (_udp != null)
                _udp.Close();
            _findedTerminalIPs.Clear();
            IsWork = true;

            UnicastIPAddressInformation unicast = null;
            if (networkInterface != null && ((unicast = networkInterface.GetIPProperties().UnicastAddresses.
                FirstOrDefault(information => information.Address.
                AddressFamily == AddressFamily.InterNetwork)) != null))
            {
                // The Broadcast option is needed to send to the broadcast address; DontRoute keeps
                // the request on directly attached networks.
                _udp = new UdpClient(new IPEndPoint(unicast.Address, _listenPort));
                _udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
                _udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontRoute, 1);
            }
            else
                _udp = new UdpClient(new IPEndPoint(IPAddress.Any, _listenPort));
			
            Task.Factory.StartNew(() => Run(_ctSource.Token));
            // The socket is already bound at this point, so replies that arrive before Run posts
            // its first receive are buffered by the socket rather than lost.
            _udp.Send(Encoding.Default.GetBytes(FindRequestString), FindRequestString.Length, new IPEndPoint(IPAddress.Broadcast, _terminalListenPort));
            Gate.Log.Debug(Properties.Resources.TerminalIPScanner_HasStarted);
        }

        private void Run(CancellationToken token)
        {
            Settings.ApplyLanguage();

            // The scan ends when it is cancelled or when MaxTerminalCount terminals are found. A
            // 1.5 second gap with no datagram also ends the scan, so it stops once the answers
            // stop coming.
            while (!token.IsCancellationRequested && _findedTerminalIPs.Distinct().Count() < Features.MaxTerminalCount)
            {
                UdpRecieved.Reset();
                _udp.BeginReceive(RecieveCallback, null);
                if (!UdpRecieved.WaitOne(1500))
                     break;
            }
            // IsWork is cleared on every exit from the loop, including the timeout, so a false
            // value marks the scan as finished.
            IsWork = false;
        }

        private void RecieveCallback(IAsyncResult ar)
        {
            Settings.ApplyLanguage();

            try
            {
                IPEndPoint from = null;
                // After Dispose sets _udp to null, a late completion yields no data and is
                // skipped.
                var data = _udp != null && _udp.Client != null ? _udp.EndReceive(ar, ref from) : null;

                if (data != null)
                {
                    var strData = Encoding.Default.GetString(data);
                    if (strData.StartsWith(AnswerResponseString))
                    {
                        var netAddress = 0;
                        var dataIsReady = false;

                        // BitConverter.ToInt16 reads bytes 7 and 8 in the machine's byte order; on
                        // a little-endian host, 05 00 gives 5. Shorter replies keep net address 0
                        // and DataIsReady false.
                        if (data.Count() >= 9)
                        {
                            // 7 - 8 байты адреса терминала
                            netAddress = BitConverter.ToInt16(data, 7);
                            dataIsReady = true;
                        }

                        // с 9 байта до конца начинается строка ответ
                        string ansStr = String.Empty;
                        if (data.Count() > 10)
                        {
                            try
                            {
                                // The strict UTF-8 decoder throws on invalid bytes, and the catch
                                // then decodes the name with code page 866 instead.
                                ansStr = EncodingHelper.GetStringFromZeroBasedDosByteArray(data, 9, new UTF8Encoding(false, true)).Trim();
                            }
                            catch
                            {
                                ansStr = EncodingHelper.GetStringFromZeroBasedDosByteArray(data, 9, Encoding.GetEncoding(866)).Trim();
                            }
                        }

                        IPAddress ipAddres;
                        // A reply is kept only if its name is shorter than the limit and its net
                        // address lies within the configured minimum and maximum.
                        if (ansStr.Length < Features.MaxStrLengthUdpRequest &&
                        IPAddress.TryParse(from.Address.ToString(), out ipAddres) &&
                            netAddress >= Features.MinTerminalAddress && netAddress <= Features.MaxTerminalAddress)
                        {
                            // TerminalAddrInfo does not override Equals, so entries are compared
                            // by their fields, and a terminal that answers twice is added once.
                            if (!_findedTerminalIPs.Any(t => t.IP.Equals(ipAddres) && t.NetAddress == netAddress && t.Port == from.Port && t.Name == ansStr))
                            {
                                _findedTerminalIPs.Add(new TerminalAddrInfo(ipAddres, netAddress, from.Port, ansStr) { DataIsReady = dataIsReady });
                                Gate.Log.Info(Properties.Resources.TerminalIPScanerFoundTerminalString, ipAddres);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Gate.Log.Error("Terminal scaner service exception: " + ex.Message);
            }
            finally
            {
                // The event is set in finally so Run waits again only after this callback has
                // finished, even when it fails.
                UdpRecieved.Set();
            }
        }
        
        public void Dispose()
        {
            // Cancelling the token and then setting the event releases Run at once, instead of
            // leaving it to wait out the 1.5 second timeout.
            if (_ctSource != null)
            {
                _ctSource.Cancel();
                _ctSource.Dispose();
            }
            UdpRecieved.Set();
            if (_udp != null)
            {
                _udp.Close();
                _udp = null;
            }
        }
    }
}
