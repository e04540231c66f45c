/*
 * Provides minimal line-based SMTP connections used to probe a mail server. SmtpConnectorBase
 * stores the address and port and fixes the call order: Connect, then alternating SendData and
 * CheckResponse, then Dispose. One subclass uses a plain TCP socket and the other an SslStream on
 * a TcpClient.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Linq;
using NLog;
using System.Text;

namespace Melrevio.Gate.Forms
{
    internal abstract class SmtpConnectorBase : IDisposable
    {
        protected string SmtpServerAddress { get; set; }
        protected int Port { get; set; }
        /// <summary>
        /// SMTP lines end in CR LF; callers append this to every command they send.
        /// </summary>
        public const string EOF = "\r\n";

        protected SmtpConnectorBase(string smtpServerAddress, int port)
        {
            this.SmtpServerAddress = smtpServerAddress;
            this.Port = port;
        }

        /// <summary>
        /// Returns true only when the first three characters of the next reply parse as exactly the
        /// expected code.
        /// </summary>
        public abstract bool CheckResponse(int expectedCode);

        public abstract void SendData(string data);

        public abstract void Connect();

        public abstract void Dispose();
    }

    internal class SmtpConnectorWithoutSsl : SmtpConnectorBase
    {
        private Socket _socket = null;
        private readonly Logger _log = LogManager.GetLogger("Melrevio.Gate");

        public SmtpConnectorWithoutSsl(string smtpServerAddress, int port) : base(smtpServerAddress, port)
        {
        }

        /// <summary>
        /// An IP literal is used directly. Otherwise the name is resolved through DNS and the first
        /// IPv4 address is taken, so First throws when the name has no IPv4 address.
        /// </summary>
        public override void Connect()
        {
            IPAddress adr = null;
            IPEndPoint endPoint=null;
            if (IPAddress.TryParse(this.SmtpServerAddress, out adr))
            {
                endPoint = new IPEndPoint(adr, this.Port);
            }
            else
            {
                var hostEntry = Dns.GetHostEntry(this.SmtpServerAddress);
                endPoint = new IPEndPoint(hostEntry.AddressList.First(x => x.AddressFamily == AddressFamily.InterNetwork), this.Port);
            }

            _socket = new Socket(endPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            _socket.Connect(endPoint);
        }

        /// <summary>
        /// Close and dispose failures are logged at Info and swallowed, so cleanup in a finally
        /// block cannot replace the result or exception being returned.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                if (_socket != null)
                {
                    _socket.Close();
                    _socket.Dispose();
                    _socket = null;
                }
            }
            catch (Exception exc)
            {
                _log.Info(exc.Message);
            }
        }

        public override bool CheckResponse(int expectedCode)
        {
            // Waits up to 30 s; a server that accepts the connection but never replies is taken
            // as a refused reply.
            var waitStart = Environment.TickCount;
            while (_socket.Available == 0)
            {
                if (Environment.TickCount - waitStart > 30000)
                    return false;
                System.Threading.Thread.Sleep(100);
            }
            byte[] responseInBytes = new byte[1024];
            // Reads only the bytes reported as available at that moment, so a reply still arriving
            // in later packets is not read by this call.
            _socket.Receive(responseInBytes, 0, _socket.Available, SocketFlags.None);
            string response = Encoding.UTF8.GetString(responseInBytes);
            int code;
            if (int.TryParse(response.Substring(0, 3), out code))
            {
                if (code == expectedCode)
                {
                    return true;
                }
            }
            return false;
        }

        public override void SendData(string data)
        {
            byte[] dataToSend = System.Text.Encoding.UTF8.GetBytes(data);
            _socket.Send(dataToSend, 0, dataToSend.Length, SocketFlags.None);
        }
    }

    /// <summary>
    /// TLS connector (implicit TLS, as on port 465): the TCP stream is wrapped in an SslStream
    /// authenticated against the server name from the start.
    /// </summary>
    internal class SmtpConnectorWithSsl : SmtpConnectorBase
    {
        private TcpClient _client;
        private SslStream _sslStream;
        private readonly Logger _log = LogManager.GetLogger("Melrevio.Gate");

        public SmtpConnectorWithSsl(string smtpServerAddress, int port) : base(smtpServerAddress, port)
        {
        }

        /// <summary>
        /// TcpClient resolves the name and connects. AuthenticateAsClient then runs the TLS
        /// handshake against the same name, and a handshake failure throws out of Connect.
        /// </summary>
        public override void Connect()
        {
            _client = new TcpClient(this.SmtpServerAddress, this.Port);
            _sslStream = new SslStream(_client.GetStream());
            _sslStream.AuthenticateAsClient(this.SmtpServerAddress);
        }

        public override void Dispose()
        {
            try
            {
                _sslStream?.Dispose();
                _sslStream = null;
                _client?.Close();
                _client = null;
            }
            catch (Exception exc)
            {
                _log.Info(exc.Message);
            }
        }

        /// <summary>
        /// Returns false when Connect has not produced a stream. Otherwise it does one Read of at
        /// most 1024 bytes and decodes only the bytes actually read, so the code check sees none of
        /// the buffer's leftover zeros.
        /// </summary>
        public override bool CheckResponse(int expectedCode)
        {
            if (_sslStream == null) return false;
            byte[] responseInBytes = new byte[1024];
            int count = _sslStream.Read(responseInBytes, 0, responseInBytes.Length);
            string response = Encoding.UTF8.GetString(responseInBytes, 0, count);
            int code;
            // Replies shorter than three characters, or not starting with digits, count as a
            // mismatch rather than throwing.
            return response.Length >= 3 && int.TryParse(response.Substring(0, 3), out code) && code == expectedCode;
        }

        public override void SendData(string data)
        {
            byte[] dataToSend = Encoding.UTF8.GetBytes(data);
            _sslStream.Write(dataToSend, 0, dataToSend.Length);
            // Flush pushes the command through the TLS stream before the caller waits for the
            // reply.
            _sslStream.Flush();
        }
    }
}
