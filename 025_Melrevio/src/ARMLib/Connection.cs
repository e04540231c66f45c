/*
 * Abstract transport to an endpoint held as a 4-byte address and a port. Send, Recieve, Open and
 * Close throw NotSupportedException unless a subclass overrides them.
 */
using System;
using System.Collections.Generic;

using Melrevio.Common;

namespace Melrevio.ARMLib
{
    public abstract class Connection
    {
        public event BeforeSendEventHandler BeforeSendHandler = null;

        protected byte[] m_Address;
        protected int m_Port;

        protected Connection(byte[] address, int port)
        {
            m_Address = new byte[4];
            // CopyTo throws if address is longer than 4 bytes; a shorter one leaves the trailing
            // bytes zero.
            address.CopyTo(m_Address, 0);
            m_Port = port;
        }

        public int invokeBeforeSendHandler(BeforeSendEventArgs e)
        {
            var handler = BeforeSendHandler;
            // Returns 0 when there are no subscribers; with several, it returns the last invoked
            // one's value.
            return handler != null ? handler(this, e) : 0;
        }

        public virtual void Send(byte[] data, int count)
        {
            throw new NotSupportedException();
        }

        public virtual void Recieve(ref byte[] data, int count)
        {
            throw new NotSupportedException();
        }

        public virtual void Open()
        {
            throw new NotSupportedException();
        }

        public virtual void Close()
        {
            throw new NotSupportedException();
        }
    }
}
