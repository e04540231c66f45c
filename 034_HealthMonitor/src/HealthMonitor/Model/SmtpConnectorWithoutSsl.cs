/*
 * Plain-socket SMTP connector. Connect uses a literal IP directly, or else the first IPv4 address
 * from DNS. CheckResponse polls for data and compares the reply's first three characters with the
 * expected code. SendData writes the UTF-8 bytes unchanged.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Arm4.Model;

namespace HealthMonitor.Model
{
    internal class SmtpConnectorWithoutSsl : SmtpConnectorBase
    {
        private Socket _socket = null;

        public SmtpConnectorWithoutSsl(string smtpServerAddress, int port)
            : base(smtpServerAddress, port)
        {
        }

        public override void Connect()
        {
            IPAddress ipAddress;
            IPEndPoint endPoint;

            if (IPAddress.TryParse(SmtpServerAddress, out ipAddress))
            {
                endPoint = new IPEndPoint(ipAddress, Port);
            }
            else
            {
                var hostEntry = Dns.GetHostEntry(SmtpServerAddress);
                // First throws InvalidOperationException when the host has no IPv4 address, which
                // Check reports as a failure.
                endPoint = new IPEndPoint(hostEntry.AddressList.First(x => x.AddressFamily == AddressFamily.InterNetwork), Port);
            }

            _socket = new Socket(endPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

            _socket.Connect(endPoint);
        }

        /// <summary>
        /// Nulling the socket after closing makes repeated Dispose calls do nothing.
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
            catch (Exception ex)
            {
                Logging.Error(ex);
            }
        }

        /// <summary>
        /// Waits up to 30 s until some bytes arrive, and returns false if none do; then reads
        /// only what is there at that moment, up to the buffer size.
        /// </summary>
        public override bool CheckResponse(int expectedCode)
        {
            // Subtracting the two TickCount values still gives the elapsed time if the counter
            // wraps, under C#'s default unchecked arithmetic. Polling every 100 ms gives about 300
            // checks before the 30000 ms limit.
            var waitStart = Environment.TickCount;
            while (_socket.Available == 0)
            {
                if (Environment.TickCount - waitStart > 30000)
                    return false;
                Thread.Sleep(100);
            }
            var responseByteArray = new byte[1024];
            _socket.Receive(responseByteArray, 0, _socket.Available, SocketFlags.None);

            // The whole 1024-byte buffer is decoded, trailing zero bytes included, but only the
            // first three characters are parsed: "220 ready" gives 220.
            var responseString = Encoding.UTF8.GetString(responseByteArray);
            int responseCode;
            if (int.TryParse(responseString.Substring(0, 3), out responseCode))
            {
                if (responseCode == expectedCode)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// No line ending is added here; callers append EOF themselves.
        /// </summary>
        public override void SendData(string data)
        {
            var byteArray = Encoding.UTF8.GetBytes(data);
            _socket.Send(byteArray, 0, byteArray.Length, SocketFlags.None);
        }
    }
}
