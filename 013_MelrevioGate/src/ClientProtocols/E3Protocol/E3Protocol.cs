/*
 * Implements the client protocol over a TcpClient whose packets are a 4-byte length prefix
 * followed by that many bytes. A background task waits on receiveInProgress and then starts an
 * asynchronous read. RecieveCallback first collects the 4 length bytes, then reads the body in
 * chunks of up to 1024 bytes. When nothing is left to read, it queues the whole frame with its
 * prefix, raises PacketHandler and sets receiveInProgress so the loop starts the next frame. Send
 * issues an asynchronous send of a copy of the caller's bytes. Every connection loss goes through
 * OnDisconnect, which raises DisconnectHandler once and then closes the socket on another task.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Melrevio.ARMLib;
using NLog;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.Gate.ClientConnection;
using Melrevio.Gate.Exceptions;
using Melrevio.Gate.Properties;
using Melrevio.UUtils;

namespace Melrevio.Gate.ClientProtocols.E3Protocol
{
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
    class E3Protocol : IClientProtocol
    {        
        private readonly Logger Log = LogManager.GetLogger("Melrevio.Gate");
        /// <summary>
        /// Complete frames waiting to be handled, accessed under Monitor on the queue itself.
        /// </summary>
        private readonly Queue<List<byte>> GetPacketsQueue = new Queue<List<byte>>();
        /// <summary>
        /// Created unstarted in the constructor; Open starts it.
        /// </summary>
        private readonly Task TaskRecieve;
        private readonly CancellationTokenSource TaskRecieveTS = new CancellationTokenSource();
        /// <summary>
        /// Set when no read is in flight and reset by the loop before it starts one. It starts out
        /// set, so the first frame is read right after Open.
        /// </summary>
        private readonly ManualResetEvent receiveInProgress = new ManualResetEvent(false);
        /// <summary>
        /// Bytes of the current frame gathered so far, length prefix included.
        /// </summary>
        private readonly List<byte> fromdata = new List<byte>();

        /// <summary>
        /// Boxed bool that becomes true once a disconnect starts. The receive loop and OnDisconnect
        /// check it.
        /// </summary>
        private object Disconnecting = false;

        /// <summary>
        /// Body bytes still expected for the current frame; 0 means the next read starts a new
        /// frame with its length prefix.
        /// </summary>
        private int CurrentCount;
        /// <summary>
        /// True while the 4 length bytes are being read.
        /// </summary>
        private bool GetSize;
        /// <summary>
        /// Shared receive buffer; each BeginReceive asks for at most its 1024 bytes.
        /// </summary>
        private byte[] frombuf = new byte[1024];

        public E3Protocol(TcpClient tcpClient)
        {
            receiveInProgress.Set();
            Client = tcpClient;

            TaskRecieve = new Task(RecieveThreadFunction, TaskRecieveTS.Token);
        }

        public event PacketEventHandler PacketHandler;
        public event DisconnectEventHandler DisconnectHandler;

        #region Публичные методы
        [SuppressMessage("Microsoft.Design", "CA1062:Проверить аргументы или открытости методов", Justification = "<Ожидание>")]
        public void Send(byte[] data, int count)
        {
            if (Client == null || Client.Client == null || !Client.Connected) return;

            var length = data.Length;
            var buffer = new byte[length];

            try
            {
                data.CopyTo(buffer, 0);
                Client.Client.BeginSend(buffer, 0, buffer.Length, SocketFlags.None, SendCallback, Client);
            }
            catch (SocketException soc)
            {
                var code = soc.SocketErrorCode;
                // Only aborted, reset or refused connections are treated as a disconnect; other
                // socket error codes are ignored here.
                if (code == SocketError.ConnectionAborted || code == SocketError.ConnectionReset || code == SocketError.ConnectionRefused)
                    OnDisconnect(new DisconnectEventArgs(soc));
            }
            catch (Exception ex)
            {
                Gate.Log.ErrorException(Melrevio.Common.Properties.Resources.Melrevio_ARM_TCPCanntSendData + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, ex);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Проверить аргументы или открытости методов", Justification = "<Ожидание>")]
        private void SendCallback(IAsyncResult asyncResult)
        {
            Settings.ApplyLanguage();

            try
            {
                var client = (TcpClient)asyncResult.AsyncState;
                if (client != null && client.Client != null)
                    client.Client.EndSend(asyncResult);
            }
            catch (SocketException soc)
            {
                var code = soc.SocketErrorCode;
                if (code == SocketError.ConnectionAborted || code == SocketError.ConnectionReset || code == SocketError.ConnectionRefused)
                    OnDisconnect(new DisconnectEventArgs(soc));
            }
            catch (Exception ex)
            {
                Gate.Log.ErrorException(Melrevio.Common.Properties.Resources.Melrevio_ARM_TCPCanntSendData + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, ex);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Проверить аргументы или открытости методов", Justification = "<Ожидание>")]
        public void Recieve(ref byte[] data, int count)
        {
            try
            {
                fromdata.Clear();
                if (Client.Client.Connected)
                {
                    if (CurrentCount == 0)
                    {
                        GetSize = true;
                        Client.Client.BeginReceive(frombuf, 0, 4, SocketFlags.None, RecieveCallback, Client);
                    }
                    else
                    {
                        int length;
                        if (CurrentCount < 1024)
                            length = CurrentCount;
                        else
                            length = 1024;
                        Client.Client.BeginReceive(frombuf, 0, length, SocketFlags.None, RecieveCallback, Client);
                    }
                }
            }
            catch (SocketException soc)
            {
                var code = soc.SocketErrorCode;
                if (code == SocketError.ConnectionAborted || code == SocketError.ConnectionReset || code == SocketError.ConnectionRefused)
                    OnDisconnect(new DisconnectEventArgs(soc));
            }
            catch (Exception ex)
            {
                Gate.Log.ErrorException(
                    Resources.E3Protocol_RecieveCallback_Err + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, ex);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Проверить аргументы или открытости методов", Justification = "<Ожидание>")]
        private void RecieveCallback(IAsyncResult asyncResult)
        {
            Settings.ApplyLanguage();

            try
            {
                var client = (TcpClient)asyncResult.AsyncState;               
                if (client != null && client.Client != null && client.Connected)
                {
                    var size = client.Client.EndReceive(asyncResult);

                    if (size > 0)
                    {
                        // Short header read: for example, 2 of 4 bytes arrive. They are stored and
                        // a read for the remaining 2 is issued, with GetSize still true.
                        if (GetSize && fromdata.Count + size < 4)
                        {
                            for (int i = 0; i < size; i++)
                                fromdata.Add(frombuf[i]);
                            client.Client.BeginReceive(frombuf, 0, 4 - fromdata.Count, SocketFlags.None, RecieveCallback, client);
                            return;
                        }
                        if (GetSize)
                        {
                            // The length is taken from the stored partial bytes plus the newly
                            // read ones, in machine byte order.
                            var info = fromdata.Concat(frombuf.Take(size)).ToArray();
                            CurrentCount = BitConverter.ToInt32(info, 0);
                            GetSize = false;
                        }
                        else CurrentCount -= size;                        

                        for (int i = 0; i < size; i++)
                            fromdata.Add(frombuf[i]);                       

                        // The next chunk is capped at 1024, the size of frombuf.
                        if (CurrentCount > 0)
                        {
                            int length;

                            if (CurrentCount < 1024)
                                length = CurrentCount;
                            else
                                length = 1024;

                            client.Client.BeginReceive(frombuf, 0, length, SocketFlags.None, RecieveCallback, client);
                        }
                        else
                        {
                            // Frame complete. A copy is queued (AddPacketToQueue rejects a prefix
                            // that does not match), PacketHandler runs on this callback thread,
                            // and only then is the loop released to read the next frame.
                            GetSize = true;

                            var packet = new List<byte>();
                            packet.AddRange(fromdata.ToArray());
                            AddPacketToQueue(packet);

                            fromdata.Clear();
                            
                            HandlePacket();                          

                            receiveInProgress.Set();
                        }

                    }
                    else
                    {
                        // A zero-byte read means the peer has closed. If a packet is still queued,
                        // that one packet is handed on; otherwise a disconnect is raised.
                        if (GetPacketsQueue.Count > 0)
                        {
                            HandlePacket();                            
                        }
                        else
                        {
                            OnDisconnect(new DisconnectEventArgs(null));
                        }
                        receiveInProgress.Set();
                    }
                }
            }
            catch (SocketException soc)
            {
                var code = soc.SocketErrorCode;
                if (code == SocketError.ConnectionAborted || code == SocketError.ConnectionReset || code == SocketError.ConnectionRefused)
                    OnDisconnect(new DisconnectEventArgs(soc));
                else
                {
                    Gate.Log.ErrorException(
                        Resources.E3Protocol_RecieveCallback_Err + Environment.NewLine + soc.Message + Environment.NewLine + soc.StackTrace, soc);
                    // For other socket errors and all other exceptions, the partial frame is given
                    // up. CurrentCount is reset and the loop released, and Recieve clears fromdata
                    // before the next read.
                    CurrentCount = 0;
                    receiveInProgress.Set();
                }
            }
            catch (Exception ex)
            {
                Gate.Log.ErrorException(
                    Resources.E3Protocol_RecieveCallback_Err + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, ex);
                CurrentCount = 0;
                receiveInProgress.Set();
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "<Ожидание>")]
        [SuppressMessage("Microsoft.Design", "CA1062:Проверить аргументы или открытости методов", Justification = "<Ожидание>")]
        public void RecieveThreadFunction()
        {
            Settings.ApplyLanguage();

            try
            {
                while (true)
                {
                    if (Client?.Client?.Connected != true) OnDisconnect(new DisconnectEventArgs(null));

                    lock (Disconnecting)
                    {
                        if ((bool)Disconnecting)
                            break;
                    }
                    receiveInProgress.WaitOne();
                    receiveInProgress.Reset();
                    lock (Disconnecting)
                    {
                        if ((bool)Disconnecting)
                            break;
                    }
                    Recieve(ref frombuf, 0);
                }
            }
            catch (Exception exception)
            {
                Gate.Log.Error(Resources.E3Protocol_RecieveThreadFunction_Err, exception.Message, exception.StackTrace);
            }
        }

        /// <summary>
        /// Rejects a packet whose 4-byte prefix does not equal the number of bytes after it; for
        /// example, a 14-byte packet must start with 10.
        /// </summary>
        public void AddPacketToQueue(List<byte> packet)
        {
            var length = BitConverter.ToInt32(packet.ToArray(), 0);
            if (length != packet.Count - 4)
                throw new GateException("[E3Protocol.cs:]" + Melrevio.Common.Properties.Resources.Melrevio_ARM_TCPConnWrongPacketSize);
            Monitor.Enter(GetPacketsQueue);
            GetPacketsQueue.Enqueue(packet);
            Monitor.Exit(GetPacketsQueue);
        }

        public void HandlePacket()
        {
            // Raises PacketHandler with the oldest queued packet. The queue must not be empty,
            // because Queue.Dequeue throws on an empty queue.
            OnPacketRecieve(new PacketHandleEventArgs(GetNextPacket()));
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "<Ожидание>")]
        private void OnPacketRecieve(PacketHandleEventArgs e)
        {
            // Once the socket is closed or disconnected, the dequeued packet is dropped without
            // raising the event.
            if (Client != null && Client.Client != null && Client.Connected)
                PacketHandler?.Invoke(this, e);
        }

        public List<byte> GetNextPacket()
        {
            Monitor.Enter(GetPacketsQueue);
            var Packet = GetPacketsQueue.Dequeue();
            Monitor.Exit(GetPacketsQueue);
            return Packet;
        }

        public TcpClient Client { get; set; }

        /// <summary>
        /// Does nothing if there is no TcpClient. A Task can be started only once, so Open is a
        /// one-time call per instance.
        /// </summary>
        public void Open()
        {
            if (Client == null) return;
            lock (Disconnecting)
            {
                Disconnecting = false;
            }

            TaskRecieve.Start();
        }

        /// <summary>
        /// Closing goes through OnDisconnect, so DisconnectHandler subscribers are told about it as
        /// well.
        /// </summary>
        public void Close()
        {
            OnDisconnect(new DisconnectEventArgs(null));
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "<Ожидание>")]
        [SuppressMessage("Microsoft.Design", "CA1062:Проверить аргументы или открытости методов", Justification = "<Ожидание>")]
        private void DoClose()
        {
            Settings.ApplyLanguage();

            if (Client != null && Client.Client != null)
                if (Client.Client.Connected)
                {
                    try
                    {
                        Client.Client.Shutdown(SocketShutdown.Send);
                    }
                    catch (SocketException exception)
                    {
                        Log.Info(exception.Message);
                    }
                    finally
                    {
                        Client.Client.Dispose();
                        Client.Close();
                    }
                }
            TaskRecieveTS.Cancel();          
            receiveInProgress.Set();
        }

        /// <summary>
        /// Only the first call goes on. It sets Disconnecting, notifies DisconnectHandler, and then
        /// starts DoClose on a separate task instead of the caller's thread.
        /// </summary>
        private void OnDisconnect(DisconnectEventArgs e)
        {
            lock (Disconnecting)
            {
                if ((bool)Disconnecting)
                    return;
            }

            lock (Disconnecting)
            {
                Disconnecting = true;
            }

            DisconnectHandler?.Invoke(this, e);          

            Task.Factory.StartNew(DoClose);
        }
        #endregion публичные методы

        #region пакетные преобразователи
        /// <summary>
        /// Decodes the frame with PutModBusPacket and builds an idle user task due now, carrying
        /// the command, period, terminal address and data. The sending connection is added as the
        /// subscriber together with its own task ID, which later replies echo back.
        /// </summary>
        public BaseTask ParsePacketToTask(byte[] packet, ClientConnectionObj connection)
        {
            var pmb = PutModBusPacket.FromByteArray(packet);
            var task = new BaseTask
            {
                Command = pmb.Command,
                Period = pmb.Period,
                State = TaskState.Idle,
                Type = TaskType.User,
                Address = pmb.TerminalId,
                NextHandleTime = DateTime.Now,
                TaskParams = pmb.Data.ToArray()
            };

            task.Subscribers.Add(new BaseTask.TaskSubscriber  {
                ClientConnection = connection,
                ClientTaskId = pmb.TaskId
            });
            
            return task;
        }
        #endregion
    }
}
