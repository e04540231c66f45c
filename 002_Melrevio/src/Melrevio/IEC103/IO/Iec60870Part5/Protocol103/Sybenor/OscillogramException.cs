/*
 * Exception type that the oscillogram loading code throws when a protocol step gets no reply, the
 * wrong reply or inconsistent data.
 */
using System;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103.Sybenor
{
    public class OscillogramException : Exception
    {
        public OscillogramException()
        {
        }

        public OscillogramException(string message) : base(message)
        {
        }

        public OscillogramException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
