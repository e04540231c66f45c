/*
 * Client side of a length-prefixed TCP link: every message starts with a 4-byte Int32 count of the
 * bytes that follow it. A dedicated receive thread waits on receiveInProgress, resets it and calls
 * Recieve, which starts one asynchronous read. RecieveCallback then chains further reads until a
 * message is complete, queues it, raises PacketHandler and sets the event again so the thread
 * issues the next read. Open must be called once to connect and to start both that thread and a
 * 3-second liveness timer. Close is guarded by the Disconnecting flag, and a socket reset, abort
 * or refusal anywhere raises DisconnectHandler and closes the link.
 */
namespace Melrevio.ARMLib
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading;
    using Melrevio.Common;
    using Melrevio.ARMLib.Debug;
    using Melrevio.ARMLib.Properties;
    using NLog;
    using CommonResources = Melrevio.Common.Properties.Resources;
    using System.Globalization;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public delegate void PacketEventHandler(object sender, PacketHandleEventArgs e);
    public delegate void ConnectEventHandler(object sender, ConnectEventArgs e);

    public delegate void DisconnectEventHandler(object sender, DisconnectEventArgs e);

    public class TCPConnection : Connection
    {
        private readonly Logger Log = LogManager.GetLogger("Melrevio.ARMLib");
        #region public properties

        public bool Blocked{ get; set; }

        public bool Closing{ get; set; }

        #endregion public properties

        #region public events

        public event PacketEventHandler PacketHandler = null;

        public event ConnectEventHandler ConnectHandler = null;

        public event DisconnectEventHandler DisconnectHandler = null;

        #endregion public events

        #region public constructors

        /// <summary>
        /// A call that passes only address and port binds to the two-argument constructor below, so
        /// this one runs only when line is given. It keeps the TcpClient's default send and receive
        /// timeouts.
        /// </summary>
        public TCPConnection(byte[] address, int port,int line = 0)
            : base(address, port)
        {
            // Starts signalled so that the receive thread's first WaitOne passes at once after
            // Open starts it.
            receiveInProgress.Set();
            tcpClient = new TcpClient();
            // The thread is created here but started only in Open. A Thread can be started once,
            // so a second successful Open would fail at Start.
            m_ThreadRecieve = new Thread(RecieveThreadFunction);
            _line = line;
        }

        /// <summary>
        /// Chosen for every call with just address and port. It sets 2-second socket timeouts,
        /// which Open later clears, and leaves Line at 0.
        /// </summary>
        public TCPConnection(byte[] address, int port)
            : base(address, port)
        {
            try
            {
                receiveInProgress.Set();
                tcpClient = new TcpClient();
                tcpClient.ReceiveTimeout = tcpClient.SendTimeout = 2000;
                m_ThreadRecieve = new Thread(RecieveThreadFunction);
            }
            catch (Exception ex)
            {
              // Construction errors are logged and swallowed, so tcpClient or the receive thread
              // can be left null.
              Log.Error( ex.Message+Environment.NewLine+ex.StackTrace);
            }
        }

        /// <summary>
        /// Single read buffer shared by every BeginReceive; each read request is capped at 1024
        /// bytes to fit it.
        /// </summary>
        private byte[] frombuf = new byte[1024];

        /// <summary>
        /// Bytes of the message being assembled, including its 4-byte length prefix.
        /// </summary>
        private List<byte> fromdata = new List<byte>();
        /// <summary>
        /// Completed messages waiting for HandlePacket, accessed under Monitor on the queue itself.
        /// </summary>
        private Queue<List<byte>> m_GetPacketsQueue = new Queue<List<byte>>();
        /// <summary>
        /// True while the 4-byte prefix is still being read.
        /// </summary>
        private bool m_GetSize = false;
        /// <summary>
        /// Body bytes still expected for the current message; 0 means the next Recieve starts a new
        /// prefix.
        /// </summary>
        private int m_CurrentCount = 0;
        #endregion public constructors

        #region public properties
        public TcpClient tcpClient { get; set; }

        public int Line
        {
            get
            {
                return _line;
            }
        }

        public int TCPPort
        {
            get
            {
                return m_Port;
            }
        }

        /// <summary>
        /// Returns an empty string unless the socket is connected with an IP endpoint, so
        /// IsConnectedTo is false while disconnected.
        /// </summary>
        public string RemoteIPAddress
        {
            get
            {
                if(tcpClient != null)
                    if(tcpClient.Client != null && tcpClient.Connected)
                        if(tcpClient.Client.RemoteEndPoint as IPEndPoint != null)
                            return (tcpClient.Client.RemoteEndPoint as IPEndPoint).Address.ToString();
            
               return string.Empty;
                
            }
        }


        public bool IsLocal { get; set; }

        #endregion public properties

        #region public methods

        /// <summary>
        /// For each pending SetError call, Open throws a SocketException once without touching the
        /// socket and decrements the counter. For example, after two SetError calls the first two
        /// Open calls throw and the third one connects.
        /// </summary>
        public override void Open()
        {
            if (m_ErrorCounter > 0)
            {
                m_ErrorCounter--;
                throw new System.Net.Sockets.SocketException();
            }

            if (tcpClient != null)
            {
                var ipaddr = new IPAddress(m_Address);
                var ipEndPoint = new IPEndPoint(ipaddr, m_Port);
                // Synchronous connect; a failure throws out of Open before the thread or the timer
                // is started.
                tcpClient.Client.Connect(ipEndPoint);
                // A value of 0 removes the 2-second timeouts that the constructor set, for the
                // rest of the connection.
                tcpClient.ReceiveTimeout = tcpClient.SendTimeout = 0;
                m_ErrorCounter = 0;
                // Copies the caller's UI culture so that resource messages logged from the receive
                // thread use the same language.
                m_ThreadRecieve.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
                m_ThreadRecieve.Start();

                if (tcpClient.Connected)
                {
                    OnConnect(null);
                    // Polls every 3 seconds with tcpClient as its state; Close disposes it first.
                    _connectedCheckTimer = new Timer(ConnectedCheckCallback, tcpClient, 3000, 3000);
                }
            }
        }

        /// <summary>
        /// Boxed bool that serves as the lock for Close and as the shutdown flag read by the
        /// receive thread and the liveness check.
        /// </summary>
        private Object Disconnecting = false;
 
        /// <summary>
        /// The timer is stopped on every call, repeated calls included. Only the first call shuts
        /// the socket down and releases the receive thread; later calls log a message and return.
        /// </summary>
        public override void Close()
        {
            lock (Disconnecting)
            {
                if (_connectedCheckTimer != null)
                {
                    _connectedCheckTimer.Dispose();
                    _connectedCheckTimer = null;
                }

                if ((bool)(Disconnecting))
                {
                    DebugManager.AppendDebugMessageWithLevel(Resources.TCPConnection_Close_Disconnection, DebugLevel.SystemMessage);
                    return;
                }

                Disconnecting = true;

                if (tcpClient != null && tcpClient.Client != null && tcpClient.Connected)
                {
                    // Shutting down the send side before closing lets the peer see an orderly end
                    // of stream.
                    tcpClient.Client.Shutdown(SocketShutdown.Send);
                    tcpClient.Client.Close();
                    tcpClient.Close();
                }
                if (m_ThreadRecieve != null && !(m_ThreadRecieve.ThreadState == System.Threading.ThreadState.Unstarted))
                {
                    // Wakes the receive thread if it is blocked in WaitOne, so it can come round
                    // to the Disconnecting check and return.
                    receiveInProgress.Set();
                    // The join runs on a pool task because Close can be reached from Recieve on
                    // the receive thread itself, where a direct Join would never return.
                    Task.Factory.StartNew(() =>
                    {
                        DebugManager.AppendDebugMessageWithLevel(string.Format(CommonResources.TCPConnection_BlockingThread, m_Port), DebugLevel.SystemMessage);
                        m_ThreadRecieve.Join();
                        DebugManager.AppendDebugMessageWithLevel(string.Format(CommonResources.TCPConnection_ThreadCompleted, m_Port), DebugLevel.SystemMessage);
                    });
                }

            }
        }
        
        /// <summary>
        /// Sends the whole of data asynchronously, with completion handled in SendCallback. When
        /// there is no socket it logs a message and returns without sending.
        /// </summary>
        public override void Send(byte[] data, int count)
        {
            if(tcpClient==null || tcpClient.Client == null)
            {
                DebugManager.AppendDebugMessageWithLevel(CommonResources.Melrevio_ARM_TCPClientDisconn , DebugLevel.ServerMessage);
                return;
            }
            var byteslength = data.Length;
            // The copy lets the caller reuse data while the asynchronous send is still reading
            // from its buffer.
            var newdata = new byte[byteslength];
            try
            {
                data.CopyTo(newdata, 0);
                tcpClient.Client.BeginSend(newdata, 0, newdata.Length, SocketFlags.None, SendCallback, tcpClient);
            }
            catch (SocketException se)
            {
                var err = se.SocketErrorCode;
                // Only reset, abort and refusal are treated as a lost connection; other socket
                // errors end the call with no further action.
                if (err == SocketError.ConnectionReset || err == SocketError.ConnectionAborted || err == SocketError.ConnectionRefused)
                {
                    OnDisconnect(new DisconnectEventArgs(se));
                    Close();
                    return;
                }
            }
            catch (Exception ex)
            {
                DebugManager.AppendDebugMessageWithLevel(CommonResources.Melrevio_ARM_TCPCanntSendData + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, DebugLevel.ServerMessage);
            }
        }

        /// <summary>
        /// Starts one asynchronous read into frombuf and returns. For a new message it requests
        /// exactly the 4 prefix bytes; otherwise it requests up to 1024 of the remaining body
        /// bytes.
        /// </summary>
        public override void Recieve(ref byte[] data, int count)
        {
            try
            {
                // Discards any partial bytes left over from an earlier read chain.
                fromdata.Clear();
                if (tcpClient == null || tcpClient.Client == null || tcpClient.Client.Connected == false)
                    return;
                if (m_CurrentCount == 0)
                {
                    m_GetSize = true;
                    tcpClient.Client.BeginReceive(frombuf, 0, 4, SocketFlags.None, RecieveCallback, tcpClient);
                }
                else
                {
                    // For example, with 2500 bytes remaining, 1024 are requested.
                    int rcount = m_CurrentCount < 1024 ? m_CurrentCount : 1024;
                    tcpClient.Client.BeginReceive(frombuf, 0, rcount, SocketFlags.None, RecieveCallback, tcpClient);
                }
            }
            catch (SocketException se)
            {
                var err = se.SocketErrorCode;
                if (err == SocketError.ConnectionReset || err == SocketError.ConnectionAborted || err == SocketError.ConnectionRefused)
                {
                    OnDisconnect(new DisconnectEventArgs(se));
                    Close();
                    return;
                }
            }
            catch (Exception ex)
            {
                DebugManager.AppendDebugMessageWithLevel(Resources.TCPConnection_Recieve_Error + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, DebugLevel.ServerMessage);
            }
        }

        private int m_ErrorCounter = 0;
        /// <summary>
        /// Timer callback on a pool thread. The link counts as lost only when no shutdown is under
        /// way, the socket reports it is not connected and no bytes are waiting; then
        /// DisconnectHandler is raised with a null exception and the connection is closed.
        /// </summary>
        private void ConnectedCheckCallback(object stateInfo)
        {
            var client = (TcpClient)stateInfo;
            if (client == null) return;
            lock (client)
            {
                if (((bool)(Disconnecting) ||
                    (client.Client != null && client.Client.Connected) ||
                    client.Available > 0))
                    return;
                else
                {
                    OnDisconnect(new DisconnectEventArgs(null));
                    Close();
                }
            }
        }

        
        /// <summary>
        /// Assembles one message across as many reads as it needs. Example: a prefix holding 2500
        /// arrives whole, so m_CurrentCount becomes 2500 and fromdata holds the 4 prefix bytes.
        /// Reads of up to 1024 bytes then follow, each subtracting its length, until the count
        /// reaches 0 and the 2504-byte message is queued.
        /// </summary>
        private void RecieveCallback(IAsyncResult asyncResult)
        {
            try
            {
                var client = (TcpClient)asyncResult.AsyncState;
                
                if (client == null || client.Client == null || !client.Connected) return;

                int recieved = tcpClient.Client.EndReceive(asyncResult);

                if (recieved > 0)
                {
                    // Partial prefix: keep the bytes received and ask only for the rest, for
                    // example 3 more after receiving 1.
                    if (m_GetSize && fromdata.Count + recieved < 4)
                    {
                        for (int i = 0; i < recieved; i++)
                            fromdata.Add(frombuf[i]);
                        client.Client.BeginReceive(frombuf, 0, 4 - fromdata.Count, SocketFlags.None, RecieveCallback, client);
                        return;
                    }
                    if (m_GetSize)
                    {
                        // Rebuilds the prefix from bytes kept earlier plus this read; BitConverter
                        // uses the machine's byte order.
                        var size = new byte[4];
                        fromdata.CopyTo(size);
                        Array.Copy(frombuf, 0, size, fromdata.Count, recieved);
                        m_CurrentCount = BitConverter.ToInt32(size, 0);
                        m_GetSize = false;
                    }
                    else
                        m_CurrentCount -= recieved;
                    // The prefix bytes are kept too, so each queued message starts with its own
                    // length field.
                    for (int i = 0; i < recieved; i++)
                        fromdata.Add(frombuf[i]);
                    if (m_CurrentCount > 0)
                    {
                        int rcount = m_CurrentCount < 1024 ? m_CurrentCount : 1024;
                        client.Client.BeginReceive(frombuf, 0, rcount, SocketFlags.None, RecieveCallback, client);
                    }
                    else
                    {
                        // Message complete: reset for the next prefix, queue a copy, deliver the
                        // oldest queued message and let the receive thread issue the next read.
                        m_GetSize = true;
                        List<byte> packet = new List<byte>();
                        packet.AddRange(fromdata.ToArray());
                        AddPacketToQueue(packet);
                        fromdata.Clear();
                        HandlePacket();
                        receiveInProgress.Set();
                    }
                }
                else
                {
                    // A zero-byte read means the peer ended the stream. The UI culture is set from
                    // the configured language so that the resource text logged below uses it.
                    Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(Melrevio.Common.ResourceHelper.GetParameter(CommonParamType.Language).ToString());
                    // With more than one byte pending, the next queued message is delivered
                    // instead of disconnecting; otherwise the disconnect is reported and the
                    // connection closed.
                    if (fromdata.Count > 1)
                    {
                        HandlePacket();
                    }
                    else
                    {
                        DebugManager.AppendDebugMessageWithLevel(Resources.TCPConnection_RecieveCallback_Disconnect, DebugLevel.ServerMessage);
                        OnDisconnect(new DisconnectEventArgs(null));
                        Close();
                    }
                    // Set in both branches so the receive thread wakes; after Close it exits at
                    // its Disconnecting check.
                    receiveInProgress.Set();
                }
            }
            catch (SocketException se)
            {
                var err = se.SocketErrorCode;
                if ( err == SocketError.ConnectionReset || err == SocketError.ConnectionAborted || err == SocketError.ConnectionRefused)
                {
                    OnDisconnect(new DisconnectEventArgs(se));
                    Close();
                    return;
                }
                DebugManager.AppendDebugMessageWithLevel(Resources.TCPConnection_Recieve_Error + Environment.NewLine + se.Message + Environment.NewLine + se.StackTrace, DebugLevel.ServerMessage);
                // Any other failure abandons the current message, so the next Recieve starts again
                // with a fresh prefix.
                m_CurrentCount = 0;
                receiveInProgress.Set();
            }
            catch (Exception ex)
            {
                DebugManager.AppendDebugMessageWithLevel(Resources.TCPConnection_Recieve_Error + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, DebugLevel.ServerMessage);
                m_CurrentCount = 0;
                receiveInProgress.Set();
            }
        }

        /// <summary>
        /// Completes BeginSend; errors that surface here get the same handling as in Send.
        /// </summary>
        private void SendCallback(IAsyncResult asyncResult)
        {
            try
            {
                var client = (TcpClient)asyncResult.AsyncState;
                if(client != null && client.Client != null)
                    client.Client.EndSend(asyncResult);
                 
            }
            catch (SocketException se)
            {
                var err = se.SocketErrorCode;
                if (err == SocketError.ConnectionReset || err == SocketError.ConnectionAborted || err == SocketError.ConnectionRefused)
                {
                    OnDisconnect(new DisconnectEventArgs(se));
                    Close();
                    return;
                }
            }
            catch (Exception ex)
            {
                DebugManager.AppendDebugMessageWithLevel(CommonResources.Melrevio_ARM_TCPCanntSendData + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, DebugLevel.ServerMessage);
            }
        }

        /// <summary>
        /// Body of the receive thread: wait until no read is outstanding, reset the event and start
        /// one read. RecieveCallback sets the event again when a message completes or fails, so at
        /// most one read chain runs at a time. The loop ends when Disconnecting is true or when any
        /// exception is caught and logged.
        /// </summary>
        private void RecieveThreadFunction()
        {
            try
            {
                while (true)
                {
                    if ((bool)(Disconnecting))
                        return;
                    receiveInProgress.WaitOne();
                    receiveInProgress.Reset();
                    Recieve(ref frombuf, 0);
                }
            }
            catch (AbandonedMutexException ex)
            {
                DebugManager.AppendDebugMessageWithLevel(string.Format("{0}\n{1}", ex.Message, ex.StackTrace), DebugLevel.ServerMessage);
            }
            catch (Exception ex)
            {
                DebugManager.AppendDebugMessageWithLevel(Resources.TCPConnection_Recieve_Error + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, DebugLevel.ServerMessage);
            }
        }

        #endregion public methods

        #region private methods

        /// <summary>
        /// Delivers at most one queued message per call, oldest first.
        /// </summary>
        private void HandlePacket()
        {
            var packetdata = GetNextPacket();
            if (packetdata != null)
                OnPacketRecieve(new PacketHandleEventArgs(packetdata));
        }

        private List<byte> GetNextPacket()
        {
            if (!(m_GetPacketsQueue.Count > 0)) return null;

            List<byte> packet = null;
            System.Threading.Monitor.Enter(m_GetPacketsQueue);
            packet = m_GetPacketsQueue.Dequeue();
            System.Threading.Monitor.Exit(m_GetPacketsQueue);

            return packet;
        }

        /// <summary>
        /// Queues any message that holds at least its 4-byte prefix. A prefix that differs from the
        /// remaining length is logged, but the message is still queued; for example, a prefix of 10
        /// with 14 bytes in total passes silently. Shorter input is logged and dropped.
        /// </summary>
        private void AddPacketToQueue(List<byte> packet)
        {
            System.Threading.Monitor.Enter(m_GetPacketsQueue);

            if(packet.Count >= 4)
            {
                int size = BitConverter.ToInt32(packet.ToArray(),0);
                if (size != packet.Count - 4)
                    DebugManager.AppendDebugMessageWithLevel(CommonResources.Melrevio_ARM_TCPConnWrongPacketSize + Environment.NewLine + "Error at TCPConnection.AddPacketToQueue()", DebugLevel.ServerMessage);
           
                m_GetPacketsQueue.Enqueue(packet);
            }
            else
                DebugManager.AppendDebugMessageWithLevel(CommonResources.TCPConnection_PacketSizeSmall, DebugLevel.ServerMessage);

            System.Threading.Monitor.Exit(m_GetPacketsQueue);
        }

        private void OnConnect(ConnectEventArgs e)
        {
            if (ConnectHandler!=null)
                ConnectHandler(this, e);
        }

        /// <summary>
        /// Raised only while connected and subscribed; otherwise the message is discarded.
        /// </summary>
        private void OnPacketRecieve(PacketHandleEventArgs e)
        {
            if(tcpClient != null && tcpClient.Client != null && tcpClient.Connected && PacketHandler!=null)
                PacketHandler(this, e);
        }

        /// <summary>
        /// Logs the remote endpoint when a socket object still exists, otherwise ServVersion, and
        /// then notifies subscribers.
        /// </summary>
        private void OnDisconnect(DisconnectEventArgs e)
        {
            if (tcpClient != null && tcpClient.Client!=null)
                DebugManager.AppendDebugMessageWithLevel(string.Format(CommonResources.Melrevio_ARM_ServDisconnect, tcpClient.Client.RemoteEndPoint.ToString()), DebugLevel.ServerMessage);
            else
                DebugManager.AppendDebugMessageWithLevel(string.Format(CommonResources.Melrevio_ARM_ServDisconnect, this.ServVersion), DebugLevel.ServerMessage);
            if (DisconnectHandler != null)
                DisconnectHandler(this, e);
        }
        
        #endregion private methods

        #region public fields

        /// <summary>
        /// Written into the disconnect log line when no socket is available.
        /// </summary>
        public string ServVersion = string.Empty;
        #endregion public fields

        #region public methods


        /// <summary>
        /// Matches on the address's text form and on the port given at construction. It returns
        /// false for a null ip or while disconnected.
        /// </summary>
        public bool IsConnectedTo(System.Net.IPAddress ip, int port)
        {
            if(ip == null)
                return false;

            return ip.ToString().Equals(RemoteIPAddress) && port == m_Port;
        }

        #endregion public methods

        /// <summary>
        /// Each call makes one later Open throw a SocketException instead of connecting.
        /// </summary>
        public void SetError()
        {
            m_ErrorCounter++;
        }

        #region private fields

        /// <summary>
        /// Signalled means the receive thread may start the next read; it stays reset while a read
        /// chain is outstanding.
        /// </summary>
        ManualResetEvent receiveInProgress = new ManualResetEvent(false);
        
        private Thread m_ThreadRecieve = null;

        private Timer _connectedCheckTimer = null;

        /// <summary>
        /// Readonly and set only by the three-argument constructor; Line exposes it.
        /// </summary>
        private readonly int _line = 0;


        #endregion private fields
        
    }
}
