/*
 * Keeps the configuration-wide list of SMV addresses, saved under the component name
 * List_MAC_svID. New entries start with the default SV MAC address. Removing an entry also clears
 * every ASDU in the configuration's SV blocks whose SVID is that same object.
 */
using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.Blocks.SV
{
    /// Список уникальных адресов SMV.
    [Serializable]
    public class CzgSmvBlockAddressIdentifierList: CzgElementListComponent2<CzgSmvBlockAddressIdentifier>
    {
        public override string ComponentName
        {
            get { return "List_MAC_svID"; }
        }

        public CzgSmvBlockAddressIdentifierList(CzgConfig2 owner) : base(owner)
        {
        }

        public void Add()
        {
            // Only the MAC address gets a default value; SMV_ID is left unset.
            Add(new CzgSmvBlockAddressIdentifier(this) {MAC_Address = CzgFeaturesSv.DefaultMacAddressSv});
        }

        public void RemoveAt(int index)
        {
            // The item is read before it is removed so that its ASDU references can still be found
            // and cleared afterwards.
            var id = this[index];
            Remove(id);
            var svSensorBlocks = Owner.BlockList.OfType<CzgSvBlock>();
            foreach (CzgSvBlock svBlock in svSensorBlocks)
                svBlock.ASDUs
                    .Where(asdu => ReferenceEquals(asdu.SVID, id))
                    .Each(asdu => asdu.SVID = null);
        }

        public void RemoveObj(CzgSmvBlockAddressIdentifier obj)
        {
            // The ASDU references are cleared even when obj was not in the list, because only the
            // Remove call is guarded by Contains.
            if (Contains(obj)) Remove(obj);
            var svSensorBlocks = Owner.BlockList.OfType<CzgSvBlock>();
            foreach (CzgSvBlock svBlock in svSensorBlocks)
                svBlock.ASDUs
                    .Where(asdu => ReferenceEquals(asdu.SVID, obj))
                    .Each(asdu => asdu.SVID = null);
        }

        public new void Clear()
        {
            base.Clear();
        }
    }
}
