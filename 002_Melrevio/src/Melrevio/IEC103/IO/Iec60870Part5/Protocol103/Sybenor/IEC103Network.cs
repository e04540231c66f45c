/*
 * Keeps the slaves that share one SerialIO built over a single port, at most one per address;
 * newSlave, slaveByAdr and removeSlave all find slaves by address.
 */
namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103.Sybenor
{
    using System.Collections.Generic;
    using System.Linq;
    using Melrevio.IEC103.IO.Iec60870Part5.IO;
    using Melrevio.UUtils;

    public class IEC103Network
    {
        private readonly SerialIO io;
        private readonly List<IEC103Slave> slaves = new List<IEC103Slave>();

        public IEC103Network(IBasePort port)
        {
            io = new SerialIO(port);
        }

        public IEnumerable<IEC103Slave> Slaves
        {
            // Returns the live list itself, so it changes as slaves are added or removed.
            get { return slaves; }
        }

        public void newSlave(byte adress)
        {
            // Replaces any slave at the same address; the old one is disposed so
            // its worker task stops.
            removeSlave(adress);
            slaves.Add(new IEC103Slave(io, adress));
        }

        public IEC103Slave slaveByAdr(byte adress)
        {
            // Returns null when no slave has that address.
            return slaves.FirstOrDefault(sl => sl.Adress == adress);
        }

        public void removeSlave(byte adress)
        {
            var sl = slaveByAdr(adress);
            if (sl != null)
            {
                sl.Dispose();
                slaves.Remove(sl);
            }
        }
    }
}
