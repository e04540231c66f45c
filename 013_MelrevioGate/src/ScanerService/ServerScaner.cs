/*
 * Answers UDP discovery requests. A socket bound to the listen port receives datagrams one at a
 * time on a background task. Each datagram that starts with "getip" gets a reply sent to the
 * sender's address, but on the client listen port. Run posts a single BeginReceive and blocks on
 * UdpRecieved until RecieveCallback sets it, so receives never overlap. Dispose cancels the loop,
 * releases the wait and closes the socket.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Melrevio.Gate.ScanerService
{
    internal class ServerScaner :IDisposable
    {
        private readonly Gate _owner;
        private UdpClient _udp;
        private readonly int _listenPort;
        private readonly int _clientListenPort;
        private readonly ManualResetEvent UdpRecieved = new ManualResetEvent(false);
        private readonly CancellationTokenSource _ctSource = new CancellationTokenSource();

        public ServerScaner(Gate owner, int listenport, int clientlistenport)
        {
            _owner = owner;
            _listenPort = listenport;
            _clientListenPort = clientlistenport;
        }

        public void Start()
        {
            // The port is clamped to 1..65535, so a listen port of 70000 binds 65535 and a listen
            // port of 0 binds 1.
            _udp = new UdpClient(new IPEndPoint(IPAddress.Any, Math.Max(Math.Min(_listenPort, 65535), 1)));
            Task.Factory.StartNew(() => Run(_ctSource.Token));
            Gate.Log.Debug(Properties.Resources.ServerScaner_Start);
        }

        private void Run(CancellationToken token)
        {
            Settings.ApplyLanguage();

            while (!token.IsCancellationRequested)
            {
                // The event is reset before the receive is posted, so a Set left by the previous
                // callback cannot make WaitOne return at once.
                UdpRecieved.Reset();

                if (_udp != null && _udp.Client != null) _udp.BeginReceive(RecieveCallback, null);
                UdpRecieved.WaitOne();
            }
        }

        private void RecieveCallback(IAsyncResult ar)
        {
            Settings.ApplyLanguage();

            try
            {
                if (_udp == null || _udp.Client == null) return;
                IPEndPoint from = null;
                var data = _udp.EndReceive(ar, ref @from);
                var requestStr = Encoding.Default.GetString(data);

                // Only one trailing NUL is removed, so "getip\0" becomes "getip".
                if (!string.IsNullOrEmpty(requestStr) && requestStr.EndsWith("\0"))
                    requestStr = requestStr.Remove(requestStr.Length - 1);

                Gate.Log.Info(Properties.Resources.ScanerService_RecieveCallback_RequestRecieved + requestStr + "; IP:" + from.Address + ":" + from.Port);
                if (requestStr.StartsWith("getip"))
                {
                    // The reply is the connection count, the local host name and the TCP port,
                    // joined by semicolons; for example, 3 connections, host srv and port 5000
                    // give "3;srv;5000".
                    var resp = _owner.DeviceConnections.Count + ";" + Dns.GetHostEntry("127.0.0.1").HostName + ";" + _owner.GateSettings.CommonSettingsObj.TCPPort;
                    _udp.Send(Encoding.Default.GetBytes(resp), resp.Length, new IPEndPoint(from.Address, _clientListenPort));
                    Gate.Log.Info(Properties.Resources.ScanerService_RecieveCallback_ResponseSent + resp);
                }
            }
            catch (Exception ex)
            {
                Gate.Log.Error(string.Format(Properties.Resources.ServerScaner_Error, ex.Message));
            }
            finally
            {
                // The event is set in finally so the loop posts the next receive even after an
                // exception.
                UdpRecieved.Set();
            }
        }

        public void Dispose()
        {
            _ctSource.Cancel();
            if (UdpRecieved != null) UdpRecieved.Set();
            if (_udp != null) _udp.Close();
        }
    }
}
