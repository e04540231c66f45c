/*
 * Discovers servers on the local networks by UDP broadcast and collects their replies. The
 * constructor binds the answer port and starts Run on a pool task. Run posts one BeginReceive at a
 * time and waits on _listenEvent, which RecieveCallback sets when it finishes, so receives never
 * overlap. Request clears Items and broadcasts the query from each IPv4 address. Valid replies
 * build up in Items in the ip;lines;host;port layout that ServerInfo.Parse reads. Dispose cancels
 * the loop, wakes it and closes the socket.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Melrevio.ARMLib.Debug;
using Melrevio.Common;
using Melrevio.CZGLib;
using NLog;

namespace Melrevio.ARMLib
{
    public class ClientScaner
    {
        private readonly int _serverListenPort;

        /// <summary>
        /// Run resets this before each receive, and RecieveCallback or Dispose sets it. Run blocks
        /// on it, so only one receive is pending at a time.
        /// </summary>
        private readonly ManualResetEvent _listenEvent = new ManualResetEvent(false);

        private UdpClient _udp;

        private readonly CancellationTokenSource _ctSource = new CancellationTokenSource();

        /// <summary>
        /// Each accepted reply is stored as the sender address and the reply text joined by ';'.
        /// The list is also the lock object for AddItem and ClearItems.
        /// </summary>
        public readonly List<string> Items = new List<string>();

        readonly NLog.Logger _log = NLog.LogManager.GetLogger("Melrevio.ARM");

        public ClientScaner(int serverlistenport, int answerlistenport)
        {
            _serverListenPort = serverlistenport;
            try
            {
                // Replies arrive on answerlistenport on every local interface. If binding fails,
                // the exception is reported, _udp stays null and the receive loop never starts.
                _udp = new UdpClient(new IPEndPoint(IPAddress.Any, answerlistenport));
                Task.Factory.StartNew(() => Run(_ctSource.Token));
            }
            catch (SocketException se)
            {
                DebugManager.AppendDebugMessageWithLevel(string.Format(Melrevio.Common.Properties.Resources.Melrevio_ARM_Error, se.Message) + " " +
                                   string.Format(Melrevio.Common.Properties.Resources.ClientScaner_SocketErrorCode, se.SocketErrorCode, se.StackTrace),
                                   se, DebugLevel.SystemMessage);
            }
            catch (Exception err)
            {
                Common.Common.ShowError(Melrevio.Common.Properties.Resources.ClientScaner_ErrorInitialization, err);
            }
        }
        public void Request()
        {
            ClearItems();

            // The query is the ASCII bytes of this text plus a zero terminator, 6 bytes in all.
            const string serviceMessage = "getip";
            var buf = new byte[serviceMessage.Length + 1];
            for (var i = 0; i < serviceMessage.Length; i++)
                buf[i] = Convert.ToByte(serviceMessage[i]);
            buf[serviceMessage.Length] = 0;

            // группировка порта udp для подсети от каждого ip адреса компьютера
            IPHostEntry host = Dns.GetHostEntry("127.0.0.1");
            // Each IPv4 address gets its own client on an ephemeral port. A failure on one address
            // is logged and the remaining addresses are still tried.
            foreach (IPAddress ip in host.AddressList)
            {
                try
                {
                    if (ip.AddressFamily == AddressFamily.InterNetwork)
                    {
                        using (var udpClientRequest =
                            new UdpClient(new IPEndPoint(ip, 0)) {EnableBroadcast = true})
                        {
                            udpClientRequest.Send(buf, buf.Length,
                                new IPEndPoint(IPAddress.Broadcast, _serverListenPort));
                        }
                    }
                }
                catch (Exception e)
                {
                    _log.Info(e.Message);
                }
            }
        }

        private void AddItem(string s)
        {
            lock (Items)
            {
                Items.Add(s);
            }
        }

        private void ClearItems()
        {
            lock (Items)
            {
                Items.Clear();
            }
        }

        public void Dispose()
        {
            // Cancelling before setting the event means Run sees the cancellation when it wakes,
            // so it leaves the loop instead of posting another receive.
            _ctSource.Cancel();
            _ctSource.Dispose();
            _listenEvent.Set();

            if (_udp != null)
            {
                _udp.Close();
                _udp = null;
            }
        }

        private void Run(CancellationToken token)
        {
            // Listening stops on cancellation or once Items holds Features.MaxServerCount distinct
            // replies. After that, further replies are not read.
            while (!token.IsCancellationRequested && (Items.Distinct().Count() < Features.MaxServerCount))
            {
                _listenEvent.Reset();
                _udp.BeginReceive(RecieveCallback, _udp);
                // Blocks until the callback finishes, whether or not it succeeds, or until Dispose
                // sets the event.
                _listenEvent.WaitOne();
            }
        }
            
        private void RecieveCallback(IAsyncResult ar)
        {
            try
            {
                var u = (UdpClient) ar.AsyncState;
                if (u == null || u.Client == null)
                    return;

                var groupEp = new IPEndPoint(IPAddress.Any, 0);
                var dataStr = u.EndReceive(ar, ref groupEp);
                string strData = Encoding.Default.GetString(dataStr);
                IPAddress ip;

                // Replies of Features.MaxStrLengthUdpRequest characters or more are dropped.
                if ((strData.Length < Features.MaxStrLengthUdpRequest) && (IPAddress.TryParse(groupEp.Address.ToString(), out ip)))
                {
                    string[] empty = strData.Split(new[] {';'});
                    if (empty.Length == 3)
                    {
                        byte lineNumber;
                        ushort port;
                        if (byte.TryParse(empty[0], out lineNumber) && (ushort.TryParse(empty[2], out port)) && (lineNumber > 0) && (port > 0))
                        {
                            // An identical reply from the same sender is kept only once.
                            if (!Items.Contains(groupEp.Address + ";" + strData))
                            {
                                DebugManager.AppendDebugMessageWithLevel(string.Format(Melrevio.Common.Properties.Resources.ClientScaner_UDPСlientDataString, strData), DebugLevel.SystemMessage);
                                AddItem(ip + ";" + strData);
                            }
                        }
                    }
                }
            }
            catch (SocketException se)
            {
                DebugManager.AppendDebugMessageWithLevel(string.Format(Melrevio.Common.Properties.Resources.Melrevio_ARM_Error, se.Message) + " " +
                                   string.Format(Melrevio.Common.Properties.Resources.ClientScaner_SocketErrorCode, se.SocketErrorCode, se.StackTrace),
                                   se, DebugLevel.SystemMessage);
            }
            catch (Exception err)
            {
                DebugManager.AppendDebugMessageWithLevel(err.Message, DebugLevel.SystemMessage);
            }
            finally
            {
                // Always released, even when the reply is rejected or EndReceive throws, so Run
                // can post the next receive.
                _listenEvent.Set();
            }
        }
    }
}
