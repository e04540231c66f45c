/*
 * Drives a serial port for a device connection, built either from COM settings, where every line
 * parameter is configurable, or from USB settings, which supply a port name and baud rate at fixed
 * 8 data bits, no parity and one stop bit. Open rebuilds the SerialPort from the current settings
 * and, for USB, starts a watcher whose disconnect event closes the port. Read, Read(count) and
 * Write share a liveness check: each raises _timeouts before its I/O and clears it, with
 * _lastReadWriteTime, only on success. Reads fill the inherited ReadData list and raise PortHandle
 * events on overflow or serial errors.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using Melrevio.Gate.DeviceConnection.PhysicalPort.USB;
using Melrevio.Gate.Properties;
using NLog;

namespace Melrevio.Gate.DeviceConnection.PhysicalPort.COM
{
    internal class COMPort : Port, IDisposable
    {
        readonly Logger Log = LogManager.GetLogger("Melrevio.Gate");

        private SerialPort port;

        /// <summary>
        /// Milliseconds, 30 s, that must pass since the last successful read or write before
        /// ConnectionAborted can hold.
        /// </summary>
        const int PortClosedTimeOut = 30000;

        /// <summary>
        /// True once more than two I/O calls in a row failed before resetting _timeouts and over 30
        /// s passed since the last success; each Read, Read(count) and Write checks it first and
        /// closes the port when it holds.
        /// </summary>
        private bool ConnectionAborted
        {
            get
            {
                return (_timeouts > 2 && (DateTime.UtcNow - _lastReadWriteTime).TotalMilliseconds > PortClosedTimeOut);
            }
        }
        private DateTime _lastReadWriteTime;
        /// <summary>
        /// Incremented on entry to each I/O call and reset after success, so it only grows when the
        /// call throws in between, such as a SerialPort TimeoutException inside Read(count).
        /// </summary>
        private int _timeouts;

        /// <summary>
        /// Non-null only when built from USB settings; InitPort and Open use it to choose the USB
        /// path.
        /// </summary>
        private USBSettings _usbSettings;
        private USBWatcher _usbWatcher;

        public COMPort(COMPortSettings settings, DeviceConnectionObj owner)
            : base(settings, owner)
        {
            InitPort();
        }

        public COMPort(USBSettings settings, DeviceConnectionObj owner)
            : base(settings, owner)
        {
            // Must be assigned before InitPort, which branches on it.
            _usbSettings = settings;
            InitPort();
        }

        /// <summary>
        /// Builds a new SerialPort from the current PortSettings and copies the settings' timeout
        /// to both the read and the write timeout.
        /// </summary>
        private void InitPort()
        {
            if (_usbSettings != null)
            {
                var usbSetting = PortSettings as USBSettings;
                port = new SerialPort(usbSetting.ComName.Value, usbSetting.Baudrate.Value, Parity.None, 8, StopBits.One);
                var timeOut = (int)usbSetting.Timeout;
                port.WriteTimeout = timeOut;
                port.ReadTimeout = timeOut;
            }
            else
            {
                var comSettings = PortSettings as COMPortSettings;
                if (comSettings != null)
                {
                    port = new SerialPort(
                        comSettings.Name,
                        comSettings.Baudrate,
                        comSettings.Paritet,
                        comSettings.Datas,
                        comSettings.Stops
                                         );

                    var timeOut = (int)comSettings.Timeout;
                    port.WriteTimeout = timeOut;
                    port.ReadTimeout = timeOut;
                }
            }

            port.ErrorReceived += port_ErrorReceived;
        }

        /// <summary>
        /// SerialPort raises ErrorReceived on a separate thread; the handler forwards the error
        /// type as a PortHandle Error event.
        /// </summary>
        void port_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            OnPortHandle(new PortHandleEventArgs(PortHandleState.Error, string.Format(Resources.COMPort_port_ErrorReceived_1, e.EventType)));
        }

        public void Dispose()
        {
            Close();
        }

        protected internal override void Open()
        {
            try
            {
                // Any earlier SerialPort is disposed and rebuilt, so edited settings take effect
                // on every reopen.
                if (IsOpen) return;

                if (port != null) port.Dispose();
                InitPort();
                port.Open();

                IsOpen = port.IsOpen;
                // Bytes left in the driver from before the open are dropped, so the first Read
                // sees only new data.
                port.DiscardInBuffer();
                port.DiscardOutBuffer();

                // Starts the 30 s ConnectionAborted window at the moment of opening.
                _lastReadWriteTime = DateTime.UtcNow;

                // A new watcher is made on each USB open, and its DisconnectDevice event closes
                // the port.
                if (_usbSettings != null)
                {
                    _usbWatcher = new USBWatcher(_usbSettings.DisplayName);

                    _usbWatcher.DisconnectDevice += _usbWatcher_DisconnectDevice;
                }
            }
            catch (ObjectDisposedException e)
            {
                // These two exceptions are only logged and swallowed; IsOpen keeps its previous
                // value.
                Log.Info(e.Message);
            }
            catch (NullReferenceException e)
            {
                Log.Info(e.Message);
            }
            catch (Exception)
            {
                // Other failures bring IsOpen in line with the real port state before being
                // rethrown to the caller.
                IsOpen = port.IsOpen;
                throw;
            }
        }

        void _usbWatcher_DisconnectDevice(object sender, EventArgs e)
        {
            ((IPort)this).Close();
        }


        protected internal override void Close()
        {
            // The watcher is disposed on every close, so a later Open must create a new one.
            if (_usbWatcher != null)
                _usbWatcher.Dispose();

            // A SerialPort that is already closed only needs the flag cleared.
            if (!port.IsOpen)
            {
                if (IsOpen)
                    IsOpen = false;

                return;
            }

            try
            {
                DiscardInBuffer();
                DiscardOutBuffer();

                // port.Close is attempted only while the OS still lists this port name; once the
                // device behind it has vanished, the port is just marked closed.
                if (SerialPort.GetPortNames().FirstOrDefault(comName => comName.Equals(port.PortName, StringComparison.InvariantCulture)) != null)
                {
                    port.Close();
                    IsOpen = port.IsOpen;
                }
                else IsOpen = false;
            }
            catch (System.IO.IOException)
            {
                // An IOException is rethrown only while the port is still open and still listed;
                // otherwise it is treated as the port having gone away.
                if (port.IsOpen && SerialPort.GetPortNames().FirstOrDefault(comName => comName.Equals(port.PortName, StringComparison.InvariantCulture)) != null) throw;
                
                IsOpen = port.IsOpen; // если порт не открыт, значит другая задача его закрыла раньше, а IsOpen = true
            }
            catch (Exception)
            {
                // Any other failure is swallowed after syncing IsOpen with the SerialPort.
                IsOpen = port.IsOpen;
            }
        }

        protected internal override int Read()
        {
            // A closed port yields 0 without touching the counters.
            if (!port.IsOpen) return 0;

            if (ConnectionAborted) ((IPort)this).Close();
            _timeouts++;

            ReadData.Clear();

            // Drains whatever is already buffered without waiting for more, returning 0 when
            // nothing has arrived. With 300 bytes waiting and a limit of 256, one pass reads up to
            // 256 and the next the rest; ReadData ends at 300 and the overflow event fires while
            // reading goes on.
            while (port.IsOpen && port.BytesToRead > 0)
            {
                int n = port.Read(buffer, 0, MaxReadDataLen);
                ReadData.AddRange(buffer.Take(n));

                if (ReadData.Count > MaxReadDataLen) OnPortHandle(new PortHandleEventArgs(PortHandleState.ReadOverflow, Resources.COMPort_Read_1));
            }

            _lastReadWriteTime = DateTime.UtcNow;
            _timeouts = 0;

            return ReadData.Count;
        }

        protected internal override int Read(int count)
        {
            if (!port.IsOpen) return 0;

            if (ConnectionAborted) ((IPort)this).Close();
            _timeouts++;

            ReadData.Clear();

            // Each port.Read blocks up to ReadTimeout and throws TimeoutException when nothing
            // comes, leaving _timeouts raised. With back-to-back 3000 ms timeouts, three failures
            // take only about 9 s, so the 30 s window needs about ten failed calls before the next
            // call closes the port.
            while (ReadData.Count < MaxReadDataLen && ReadData.Count < count && port.IsOpen)
            {
                // Asks only for the missing bytes: count 10 after 4 received requests 6.
                int countToRead = count - ReadData.Count;
                var n = port.Read(buffer, 0, countToRead);

                ReadData.AddRange(buffer.Take(n));

                if (ReadData.Count > MaxReadDataLen) OnPortHandle(new PortHandleEventArgs(PortHandleState.ReadOverflow, Resources.COMPort_Read_1));
            }

            // Falling short of count for any reason, such as the port closing mid-loop, ends in
            // TimeoutException.
            if (ReadData.Count < count) throw new TimeoutException();

            _lastReadWriteTime = DateTime.UtcNow;
            _timeouts = 0;

            return ReadData.Count;
        }


        protected internal override void Write(List<byte> data)
        {
            if (!port.IsOpen) return;
            if (ConnectionAborted) ((IPort)this).Close();
            _timeouts++;

            // Sends the whole list; WriteData records it only after port.Write returns.
            port.Write(data.ToArray(), 0, data.Count);
            WriteData = data;

            _lastReadWriteTime = DateTime.UtcNow;
            _timeouts = 0;
        }

        protected internal override void DiscardInBuffer()
        {
            port.DiscardInBuffer();
        }

        protected internal override void DiscardOutBuffer()
        {
            port.DiscardOutBuffer();
        }
    }
}
