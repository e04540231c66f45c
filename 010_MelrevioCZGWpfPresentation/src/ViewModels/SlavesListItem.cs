/*
 * List entry that wraps a CzgIec103Slave and exposes its Name by applying Maybe to the Slave
 * reference.
 */
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class SlavesListItem
    {
       
        public string Name => Slave.Maybe(s=>s.Name);
        public CzgIec103Slave Slave { get; set; }

        public SlavesListItem(CzgIec103Slave slave)
        {
            Slave = slave;
        }
    }
}
