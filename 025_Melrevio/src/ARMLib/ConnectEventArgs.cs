/*
 * Empty event arguments raised when a connection has been established.
 */
namespace Melrevio.ARMLib
{
    using System;

    public class ConnectEventArgs : EventArgs
    {
        #region public constructors

        public ConnectEventArgs()
        {
        }

        #endregion public constructors

        #region public methods

        #endregion public methods
    }
}
