/*
 * Adapts a LeftSerialStream to ITransport by forwarding reads, writes and the asynchronous
 * Begin/End calls to it. Port settings and timeouts are pushed into the stream once, in the
 * constructor, and SetTimeouts can replace the timeouts later. Dispose only closes the stream,
 * while the finalizer both closes and disposes it.
 */
using System;
using System.Collections;
using Melrevio.IEC103.IO.Serial.LeftSerialStream;

namespace Melrevio.IEC103.IO.TransportLayer
{
    [Serializable]
    public class TransportSerialStream : ITransport, IDisposable
    {
        [NonSerialized]
        private readonly LeftSerialStream ls;
        private readonly bool shared;

        /// <summary>
        /// Fills in no flow control, 8 data bits, one stop bit, a bit timeout of 50, and read and
        /// write timeouts of 1000.
        /// </summary>
        public TransportSerialStream(string COMString, uint baudrate, LeftSerialStream.Parity parity)
            : this(COMString, baudrate, LeftSerialStream.FlowControl.None, parity, 8, LeftSerialStream.StopBits.One, 50, 1000, 1000)
        {
        }
        [NonSerialized]
        private readonly NLog.Logger _log = NLog.LogManager.GetCurrentClassLogger();

        public TransportSerialStream(string COMString, uint baudrate, LeftSerialStream.FlowControl flowControl, LeftSerialStream.Parity parity, byte databits, LeftSerialStream.StopBits stopBits, int bitTimeout, int readTimeout, int writeTimeout)
        {

            ls = new LeftSerialStream(COMString);
            ls.SetPortSettings(baudrate, flowControl, parity, databits, stopBits);
            // Going by the parameter names of SetTimeouts below, bitTimeout becomes the read
            // interval timeout and both total-timeout multipliers are fixed at 1.
            ls.SetTimeouts(bitTimeout, 1, readTimeout, 1, writeTimeout);
            shared = false;
        }

        ~TransportSerialStream()
        {
            // The null-conditional calls matter because the finalizer also runs when the
            // LeftSerialStream constructor threw. It also runs after binary deserialization, where
            // ls stays null because it is NonSerialized.
            ls?.Close();
            ls?.Dispose();
        }

        #region Read methods

        public int Read(byte[] buffer)
        {
            return ls.Read(buffer);
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            return ls.Read(buffer, offset, count);
        }

        #endregion

        #region Write methods

        /// <summary>
        /// Returns 0 instead of the number of bytes written; the other Write overload and EndWrite
        /// do the same.
        /// </summary>
        public int Write(byte[] buffer)
        {
            ls.Write(buffer, 0, buffer.Length);
            return 0;
        }

        public int Write(byte[] buffer, int offset, int count)
        {
            ls.Write(buffer, offset, count);
            return 0;
        }

        #endregion

        #region Begin/end R/W methods

        public IAsyncResult BeginRead(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
        {
            return ls.BeginRead(buffer, offset, count, callback, state);
        }

        public int EndRead(IAsyncResult asyncResult)
        {
            return ls.EndRead(asyncResult);
        }

        public IAsyncResult BeginWrite(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
        {
            return ls.BeginWrite(buffer, offset, count, callback, state);
        }

        public int EndWrite(IAsyncResult asyncResult)
        {
            ls.EndWrite(asyncResult);
            return 0;
        }

        #endregion

        public void SetParameters(IDictionary param)
        {
        }

        /// <summary>
        /// Признак общего использыования подключения
        /// </summary>
        public bool Shared
        {
            get { return shared; }
        }

        public void DiscardInBuffer()
        {
        }

        public void DiscardOutBuffer()
        {
        }

        /// <summary>
        /// Закрыть поток
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Only closes ls, and a Close failure is logged at Info level and swallowed;
                // disposal of ls is left to the finalizer.
                ls.Close();
            } catch (Exception ex)
            {
                _log.Info(ex.Message);
            }
        }
#pragma warning disable 67
        public event ConnectDisconnect OnConnect;

        public event ConnectDisconnect OnDisconnect;
#pragma warning restore 67
        public void SetTimeouts(int readIntervalTimeout, int readTotalTimeoutMultiplier, int readTotalTimeoutConstant, int writeTotalTimeoutMultiplier, int writeTotalTimeoutConstant)
        {
            ls.SetTimeouts(readIntervalTimeout, readTotalTimeoutMultiplier, readTotalTimeoutConstant, writeTotalTimeoutMultiplier, writeTotalTimeoutConstant);
        }

    }

};
