/*
 * Adapts a System.IO.Ports.SerialPort to ITransport and opens the port as soon as an instance is
 * constructed. Synchronous reads loop on SerialPort.Read until the requested count has arrived,
 * while writes and the asynchronous Begin/End calls go straight to the port's BaseStream. Timeouts
 * come from constructor arguments or later from SetParameters, which reads them out of a
 * dictionary. Dispose closes the port, logging any error from closing instead of rethrowing it.
 */
using System;
using System.Collections;
using System.IO.Ports;
using NLog;

namespace Melrevio.IEC103.IO.TransportLayer
{
    [Serializable]
    public class TransportSerialPort : ITransport, IDisposable
    {
        private readonly SerialPort serial;
        private readonly bool shared;

        private readonly Logger _log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Opens the port before returning, so a busy or missing port makes construction throw.
        /// </summary>
        public TransportSerialPort(string portName, int baudrate, Handshake flowControl, Parity parity, byte databits, StopBits stopbits)
        {
            serial = new SerialPort(portName, baudrate, parity, databits, stopbits);
            serial.Handshake = flowControl;
            serial.Open();            
            shared = false;
        }

        public TransportSerialPort(string portName, int baudrate, Handshake flowControl, Parity parity, byte databits,
            StopBits stopbits, int timeout)
            : this(portName, baudrate, flowControl, parity, databits, stopbits)
        {
            // The chained constructor has already opened the port, so these timeouts are applied
            // to a live port.
            serial.WriteTimeout = timeout;
            serial.ReadTimeout = timeout;
            shared = false;
        }

        public TransportSerialPort(string portName, int baudrate, Handshake flowControl, Parity parity, byte databits,
            StopBits stopbits, int ReadTimeout, int WriteTimeout)
            : this(portName, baudrate, flowControl, parity, databits, stopbits)
        {
            serial.ReadTimeout = ReadTimeout;
            serial.WriteTimeout = WriteTimeout;
            shared = false;
        }

        /// <summary>
        /// Leaves baud rate, parity, framing, handshake and timeouts at SerialPort's defaults.
        /// </summary>
        public TransportSerialPort(string portName, bool shared)
        {
            serial = new SerialPort(portName);
            serial.Open();
            this.shared = shared;
        }


        #region ITransport members

        #region Read methods
        public int Read(byte[] buffer)
        {
            return Read(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Blocks until count bytes are stored from offset on and then returns count; a
        /// TimeoutException from SerialPort.Read propagates, leaving the bytes read so far in the
        /// buffer.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            int restLength = count;
            // Each read starts after the bytes already received: with offset 0 and count 10, a
            // first read of 4 leaves restLength 6, so the next read fills from index 4.
            while (restLength > 0)
                restLength -= serial.Read(buffer, offset + count - restLength, restLength);
            return count;
        }
        #endregion


        #region Write methods
        public int Write(byte[] buffer)
        {
            return Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Returns -1 rather than a byte count, as EndWrite does.
        /// </summary>
        public int Write(byte[] buffer, int offset, int count)
        {
            serial.BaseStream.Write(buffer, offset, count);
            return -1;
        }
        #endregion


        #region Begin/end R/W methods
        public IAsyncResult BeginRead(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
        {
            return serial.BaseStream.BeginRead(buffer, offset, count, callback, state);
        }

        public int EndRead(IAsyncResult asyncResult)
        {
            return serial.BaseStream.EndRead(asyncResult);
        }

        public IAsyncResult BeginWrite(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
        {
            return serial.BaseStream.BeginWrite(buffer, offset, count, callback, state);
        }

        public int EndWrite(IAsyncResult asyncResult)
        {
            serial.BaseStream.EndWrite(asyncResult);
            return -1;
        }
        #endregion

        public bool Shared
        {
            get { return shared; }
        }

        public void Dispose()
        {
            try
            {
                serial.Close();
            } catch (Exception ex)
            {
                _log.Info(ex.Message);
            }
        }

        public void DiscardInBuffer()
        {
           
            serial.DiscardInBuffer();
        }

        public void DiscardOutBuffer()
        {
             serial.DiscardOutBuffer();
        }
#pragma warning disable 67
        public event ConnectDisconnect OnConnect;

        public event ConnectDisconnect OnDisconnect;
#pragma warning restore 67
        #endregion

        public void SetParameters(IDictionary param)
        {
            SetPortSettings(param);
            SetTimeouts(param);            
        }       
        
        /// <summary>
        /// Returns the value unboxed as int, or -1 (SerialPort.InfiniteTimeout) when the lookup or
        /// cast throws. That happens for a missing key that yields null, as Hashtable does, or for
        /// a value boxed as long; the message is logged either way.
        /// </summary>
        private int GetTimeoutsParameter(IDictionary param, string paramName)
        {
            int val = -1; // SerialPort.InfiniteTimeout

            try
            {
                val = (int) param[paramName];
            } catch (Exception ex)
            {
                _log.Info(ex.Message);
            }           
            return val;
        }

        /// <summary>
        /// Both timeouts are always overwritten, so a dictionary lacking these keys leaves the port
        /// with infinite timeouts.
        /// </summary>
        private void SetTimeouts(IDictionary param)
        {
            serial.ReadTimeout = GetTimeoutsParameter(param, "ReadTimeout");
            serial.WriteTimeout = GetTimeoutsParameter(param, "WriteTimeout");
        }

        private void SetPortSettings(IDictionary param)
        {
        }
    }
}
