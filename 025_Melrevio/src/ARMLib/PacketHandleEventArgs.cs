/*
 * Event arguments carrying one received message as a list of bytes.
 */
namespace Melrevio.ARMLib
{
    using System;
    using System.Collections.Generic;

    public class PacketHandleEventArgs : EventArgs
    {
        #region public constructors

        public PacketHandleEventArgs()
        {
        }

        public PacketHandleEventArgs(List<byte> packetdata)
        {
            // Copies the bytes into this object's own list, so the caller may go on changing its
            // list; a null argument leaves PacketData empty.
            if (packetdata != null)
                PacketData.AddRange(packetdata.ToArray());
        }

        #endregion public constructors

        #region public methods

        #endregion public methods

        #region public fields

        public List<byte> PacketData = new List<byte>();

        #endregion public fields
    }
}
