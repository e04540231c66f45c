/*
 * Carries a device connection over a TCP client socket to the host and port named in TCPSettings.
 * Open connects on a background task and reports failures through PortHandle events instead of
 * throwing, so IsOpen turns true only some time after Open returns. Read collects whatever arrives
 * within TimeOut, while Read(count) blocks until exactly count bytes come in. Reads and Write
 * close the port on connection-loss socket errors, and the reads turn socket timeouts into
 * TimeoutException. Discarding buffers does nothing here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using Melrevio.Gate.Properties;
using System.Threading.Tasks;

namespace Melrevio.Gate.DeviceConnection.PhysicalPort.Ethernet
{
    internal class TCPPort : Port
    {
        private TcpClient _tcpClient;
        /// <summary>
        /// Set while a connect attempt runs on the worker task, so Open calls made during that time
        /// return without starting another.
        /// </summary>
        private bool _opening = false;

        /// <summary>
        /// The settings given to the constructor must be TCPSettings, since this property casts
        /// them and Open reads Host, RemotePort and Timeout through it.
        /// </summary>
        public TCPSettings PortSettings
        {
            get { return (TCPSettings)base.PortSettings; }
            set { base.PortSettings = value; }
        }

        public TCPPort(PortSettings portSettings, DeviceConnectionObj owner)
            : base(portSettings, owner)
        {}
      
        protected internal override void Open()
        {
            // Connection happens on a background task, so Open returns at once; callers learn the
            // outcome from IsOpen or the PortHandle event.
            Task.Factory.StartNew(() =>
            {
                Settings.ApplyLanguage();

                if (IsOpen || _opening) return;

                // A fresh TcpClient is made for each attempt, with send and receive timeouts taken
                // from the settings.
                _tcpClient = new TcpClient
                                 {
                                     ReceiveTimeout = (int)PortSettings.Timeout,
                                     SendTimeout = (int)PortSettings.Timeout
                                 };
                _opening = true;
                try
                {
                    _tcpClient.Connect((PortSettings.Host.Value), (PortSettings.RemotePort.Value));
                    IsOpen = true;
                }
                catch (Exception err)
                {
                    // Connect failures are recorded in LastHandleState and raised as an OpenError
                    // event; nothing reaches the caller, and IsOpen stays false.
                    LastHandleState = PortHandleState.OpenError;
                    OnPortHandle(new PortHandleEventArgs(PortHandleState.OpenError, String.Format(Resources.TCPPort_Open_Err, err.Message, err.StackTrace)));
                }
                finally
                {
                    _opening = false;
                }
            });
        }

        protected internal override void Close()
        {
            if (!IsOpen) return;

            // TcpClient.Close disposes the client, so the next Open builds a new one.
            _tcpClient.Close();
            IsOpen = false;
        }

        protected internal override int Read()
        {
            if (!IsOpen) throw new InvalidOperationException("Port is not opened.");

            ReadData.Clear();

            try
            {
                int nBytes = 0;
                // A local buffer sized to the socket's receive buffer, separate from the inherited
                // buffer that Read(count) uses.
                byte[] buffer = new byte[_tcpClient.ReceiveBufferSize];

                var lastSignal = DateTime.UtcNow;
                // Polls Available in a busy loop until any byte arrives or TimeOut ms pass; with
                // TimeOut 3000 and a silent peer it spins about 3 s and returns 0 without
                // throwing. Once bytes arrive it returns what came in that round, which may be
                // only part of a message.
                while (true)
                {
                    while (_tcpClient.Available > 0)
                    {
                        int n = _tcpClient.Client.Receive(buffer, 0, buffer.Length, SocketFlags.None);
                        ReadData.AddRange(buffer.Take(n));
                        nBytes += n;
                    }

                    if (nBytes > 0 || (DateTime.UtcNow - lastSignal).TotalMilliseconds > TimeOut)
                    {
                        break;
                    }
                }
            }
            catch (SocketException exc)
            {
                switch (exc.SocketErrorCode)
                {
                    // Connection-loss errors close the port and return whatever was collected so
                    // far.
                    case SocketError.Interrupted:
                    case SocketError.ConnectionAborted:
                    case SocketError.ConnectionReset:
                    case SocketError.ConnectionRefused:
                        ((IPort)this).Close();
                        break;
                    case SocketError.TimedOut:
                        throw new System.TimeoutException(exc.Message, exc);
                    default:
                        throw;
                }
            }

            return ReadData.Count;
        }

        /// <summary>
        /// Reads exactly count bytes, blocking on Receive up to TimeOut for each chunk.
        /// </summary>
        protected internal override int Read(int count)
        {
            // count must lie between 0 and MaxReadDataLen; 0 returns at once with nothing read.
            if (count < 0 || count > MaxReadDataLen) throw new ArgumentOutOfRangeException("count");
            if (!IsOpen) throw new InvalidOperationException("Port is not opened.");

            ReadData.Clear();
            // The port's TimeOut, as its users set it (the IEC 103 link layer's TimeoutRate, the
            // link test), not the socket's timeout of the line's opening.
            _tcpClient.Client.ReceiveTimeout = TimeOut;

            try
            {
                while (IsOpen && ReadData.Count < count)
                {
                    var countToRead = count - ReadData.Count;
                    // Asks only for the missing bytes: count 10 after 4 received requests 6.
                    var n = _tcpClient.Client.Receive(buffer, 0, countToRead, SocketFlags.None);

                    ReadData.AddRange(buffer.Take(n));

                    if (ReadData.Count > MaxReadDataLen) OnPortHandle(new PortHandleEventArgs(PortHandleState.ReadOverflow, Resources.TCPPort_Read_Overflow));

                    // Receive returning 0 means the peer closed the connection, so the port is
                    // closed and 0 returned.
                    if (n == 0)
                    {
                        ((IPort)this).Close();
                        return 0;
                    }
                }

                // The loop also ends if another caller closes the port; a short result then
                // surfaces as a timeout.
                if (ReadData.Count < count) throw new System.TimeoutException();
            }
            catch (SocketException exc)
            {
                switch (exc.SocketErrorCode)
                {
                    case SocketError.Interrupted:
                    case SocketError.ConnectionAborted:
                    case SocketError.ConnectionReset:
                    case SocketError.ConnectionRefused:
                        ((IPort)this).Close();
                        break;
                    // Mono reports a receive timeout as WouldBlock.
                    case SocketError.WouldBlock:
                    case SocketError.TimedOut:
                        throw new System.TimeoutException(exc.Message, exc);
                    default:
                        throw;
                }
            }

            return ReadData.Count;
        }

        protected internal override void Write(List<byte> data)
        {
            // Unlike COMPort, writing to a closed TCP port throws rather than returning quietly.
            if (!IsOpen) throw new InvalidOperationException("Port is not opened.");

            try
            {
                //отправляем данные на порт
                _tcpClient.Client.Send(data.ToArray(), 0, data.Count, SocketFlags.None);
                WriteData = data;
            }
            catch (SocketException exc)
            {
                // Only connection-loss errors close the port without throwing; a send timeout or
                // any other socket error reaches the caller as SocketException.
                switch (exc.SocketErrorCode)
                {
                    case SocketError.ConnectionAborted:
                    case SocketError.ConnectionReset:
                    case SocketError.ConnectionRefused:
                        ((IPort)this).Close();
                        break;
                    default:
                        throw;
                }
            }

        }

        /// <summary>
        /// Nothing is cleared for TCP; unread socket data stays queued for the next Read.
        /// </summary>
        protected internal override void DiscardInBuffer()
        {
        }

        protected internal override void DiscardOutBuffer()
        {
        }


    }
}
