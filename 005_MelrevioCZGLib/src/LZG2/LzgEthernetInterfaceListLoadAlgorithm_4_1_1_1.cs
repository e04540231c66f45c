using System;
using System.Linq;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    class LzgEthernetInterfaceListLoadAlgorithm_4_1_1_1 : LzgEthernetInterfaceListLoadAlgorithm_4_1_0_9
    {
        protected override void Load(ETAL.IETALReader lzgReader, LzgEthernetInterfaceList ethernetInterfaceList)
        {
            base.Load(lzgReader, ethernetInterfaceList);

            // Counts the limits of type RadioButton. The three-interface branch below runs only
            // when the list holds at least that many entries.
            var qty = ethernetInterfaceList.Owner.LimitsList.Count(x => x.LimitType == LzgLimitType.RadioButton);
            // When there is no EthernetInterface_9 limit, the first interface becomes the gateway,
            // which requires the list to have at least one entry.
            if (ethernetInterfaceList.Owner.LimitsList["EthernetInterface_9"] == null)
            {
                ethernetInterfaceList[0].IsActiveGateWay = true;
            }
            else if (ethernetInterfaceList.Count >= qty)
            {
                // Each flag is true only when the limit's DefaultValue equals "1". Positions 0 to
                // 2 are paired with limits EthernetInterface_9, EthernetInterface2_3 and
                // EthernetInterface3_3.
                ethernetInterfaceList[0].IsActiveGateWay = ethernetInterfaceList.Owner.LimitsList["EthernetInterface_9"].DefaultValue.Equals("1");
                ethernetInterfaceList[1].IsActiveGateWay = ethernetInterfaceList.Owner.LimitsList["EthernetInterface2_3"].DefaultValue.Equals("1");
                ethernetInterfaceList[2].IsActiveGateWay = ethernetInterfaceList.Owner.LimitsList["EthernetInterface3_3"].DefaultValue.Equals("1");
            }
        }
    }
}
