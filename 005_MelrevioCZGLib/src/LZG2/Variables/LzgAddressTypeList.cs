/*
 * Holds LzgAddressType items for the AddressTypes component, with the owning LzgConfig2 passed to
 * the base list.
 */
using System;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG.Units;

namespace Melrevio.CZGLib.LZG2.Variables
{
    [Serializable]
    public class LzgAddressTypeList : LzgElementListComponent2<LzgAddressType>
    {
        public override string ComponentName
        {
            get { return "AddressTypes"; }
        }

        public LzgAddressTypeList(LzgConfig2 owner)
            : base(owner)
        {
        }
    }
}
