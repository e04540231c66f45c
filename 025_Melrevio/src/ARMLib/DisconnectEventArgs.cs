/*
 * Event arguments for a lost connection, carrying the SocketException that caused it, or null when
 * the loss was detected without one.
 */
namespace Melrevio.ARMLib
{
    using System;
    using System.Net.Sockets;

    public class DisconnectEventArgs : EventArgs
    {
        #region public constructors

        public DisconnectEventArgs(SocketException socketexception)
        {
            SocketException = socketexception;
        }

        #endregion public constructors

        #region public methods

        #endregion public methods

        #region public fields

        public SocketException SocketException = null;

        #endregion public fields
    }
}
