/*
 * Lets the IEC 103 application layer run over a generic ITransport by wrapping it in a private
 * ISerialIO adapter. Assigning Transport builds a new adapter and installs it as the base class's
 * SerialIO, so every later send and receive goes through that transport. Sends turn the buffer
 * into an array and write it in one call. Receives read what is already there, then poll in 1 ms
 * steps until the requested count arrives or a timeout scaled by TimeoutRate runs out.
 */
using System;
using System.Threading;
using Melrevio.IEC103.IO.Iec60870Part5.IO;
using Melrevio.IEC103.IO.AuxClasses;

namespace Melrevio.IEC103.IO.IEC103
{
    public class ApplicationLayer : Melrevio.IEC103.IO.Iec60870Part5.Protocol103.ApplicationLayer
    {
        private ITransport _transport;

        public ApplicationLayer()
        { }

        public ITransport Transport
        {
            get
            {
                return _transport;
            }
            set
            {
                // Assigning the same instance again returns early, so the current adapter and its
                // TimeoutRate stay in place.
                if (_transport == value)

                    return;
                _transport = value;
                // A new transport gets a new adapter, so any TimeoutRate set on the previous
                // adapter goes back to 1.
                SerialIO = new SerialTransport(_transport);
            }
        }

        private class SerialTransport : ISerialIO
        {
            private readonly ITransport _transport;
            /// <summary>
            /// Scales the 50 ms polling window in Receive and is not range-checked here. For
            /// example, 2 gives a 100 ms window.
            /// </summary>
            private float _timeoutRate = 1f;
            public SerialTransport(ITransport transport)
            {
                _transport = transport;
            }

            public ITransport Transport
            {
                get { return _transport; }
            }

            public float TimeoutRate
            {
                get { return _timeoutRate; }
                set { _timeoutRate = value; }
            }

            public void Send(System.Collections.Generic.IList<byte> buffer)
            {
                // A byte[] argument is passed through without a copy. Any other list is first
                // turned into an array by AuxArray.
                byte[] data = (buffer as byte[]) ?? AuxArray.GetArray(buffer);
                _transport.Write(data);
            }

            public byte[] Receive(int count)
            {
                var data = new byte[count];
                // The first read is made before any wait, so bytes already buffered are returned
                // without delay.
                var rec = _transport.Read(data);
                if (rec >= count)
                    return data;

                int start_time = Environment.TickCount;
                int delay = (int)(50 * TimeoutRate);
                while ((Environment.TickCount - start_time) < delay)
                {
                    Thread.Sleep(1);
                    // Each read fills the buffer from offset rec and asks only for the bytes still
                    // missing, so partial reads accumulate in order.
                    rec += _transport.Read(data, rec, count - rec);
                    if (rec >= count)
                        return data;
                }
                throw new TimeoutException("Тайм-аут по приему байт.");
            }

            public byte Receive()
            {
                return Receive(1)[0];
            }

            bool ISerialIO.isOpen
            {
                // The adapter always reports itself as open, whatever state the wrapped transport
                // is in.
                get { return true; }
            }
        }
    }
}
