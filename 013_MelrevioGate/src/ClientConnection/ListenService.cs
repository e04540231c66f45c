/*
 * Listens for TCP clients on all local addresses at the given port and raises AcceptClientHandler
 * with each accepted TcpClient. Run starts the listener and moves the accept loop to a task. The
 * loop issues one BeginAcceptTcpClient at a time and then blocks on a ManualResetEvent until the
 * accept callback sets it. Close clears the started flag, stops the listener and sets the event,
 * so the waiting loop wakes and ends. Errors are written to the owning device connection's log.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Melrevio.Gate.DeviceConnection;
using Melrevio.Gate.Properties;
using NLog;
using Melrevio.Common;
using System.Diagnostics.CodeAnalysis;

namespace Melrevio.Gate.ClientConnection
{
    class ListenService
    {        
        private readonly Logger Log = LogManager.GetLogger("Melrevio.Cate");
        private readonly int _port;

        /// <summary>
        /// Read by both the accept loop and the callback; clearing it in Close stops further
        /// accepts.
        /// </summary>
        private bool _started;

        /// <summary>
        /// Reset before each accept and set by the callback's finally block or by Close, so only
        /// one accept is pending at a time.
        /// </summary>
        private readonly ManualResetEvent _tcpClientConnected = new ManualResetEvent(false);

        public TcpListener Listener { get; private set; }

        public DeviceConnectionObj Owner { get; private set; }

        public event EventHandler<AcceptClientEventArgs> AcceptClientHandler;

        public ListenService(DeviceConnectionObj owner, int port)
        {
            Owner = owner;
            _port = port;
        }

        public void Run()
        {
            try
            {
                Listener = new TcpListener(IPAddress.Any, _port);
                Listener.Start();
                _started = true;

                Owner.AppendToLog(LogLevel.Info, Resources.ListenService_Run_ServerForListeningCreated_);
                // The loop runs on its own task, so Run returns as soon as the listener is
                // started.
                Task.Factory.StartNew(Start, Listener);
            }
            catch (Exception ex)
            {
                Owner.AppendToLog(LogLevel.Error, string.Format(Resources.ListenService_Run_Error1_), ex);
            }
        }

        public void Close()
        {
            try
            {
                _started = false;
                if (Listener != null)
                    Listener.Stop();
                // Setting the event releases the loop from WaitOne; it then finds _started false
                // and leaves.
                _tcpClientConnected.Set();
                Owner.AppendToLog(LogLevel.Info, Resources.ListenService_Close_);
            }
            catch (Exception ex)
            {
                Owner.AppendToLog(LogLevel.Error, string.Format(Resources.ListenService_Close_Error), ex);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = @"<Ожидание>")]
        private void Start(object stateInfo)
        {
            Settings.ApplyLanguage();

            try
            {
                while (_started)
                {
                    _tcpClientConnected.Reset();
                    Listener.BeginAcceptTcpClient(AcceptTcpClientCallback, Listener); 
                    _tcpClientConnected.WaitOne();
                }                  
            }
            catch (Exception exception)
            {
                Log.Info(exception.Message);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "<Ожидание>")]
        [SuppressMessage("Microsoft.Design", "CA1062:Проверить аргументы или открытости методов", Justification = "<Ожидание>")]
        private void AcceptTcpClientCallback(IAsyncResult ar)
        {
            Settings.ApplyLanguage();

            var listener = (TcpListener)ar.AsyncState;

            try
            {
                // After Close, stopping the listener completes the pending accept. Because
                // _started is then false, no client is taken and the event is not raised.
                if (_started)
                {

                    var client = listener.EndAcceptTcpClient(ar);
                    OnAcceptClient(new AcceptClientEventArgs(client));
                }
            }
            catch (Exception ex)
            {
                Owner.AppendToLog(LogLevel.Error, string.Format(Resources.ListenService_AcceptTcpClientCallback, ex.Message, ex.StackTrace));
                var soc = ex as SocketException;
                if (soc != null)
                    Owner.AppendToLog(LogLevel.Error, string.Format(@"SocketErrorCode={0}", soc.SocketErrorCode));
            }
            finally
            {
                // Always set, even after an error, so the loop can issue the next accept or notice
                // that it should stop.
                _tcpClientConnected.Set();
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "<Ожидание>")]
        private void OnAcceptClient(AcceptClientEventArgs e)
        {
            AcceptClientHandler?.Invoke(this, e);
        }
    }
}
