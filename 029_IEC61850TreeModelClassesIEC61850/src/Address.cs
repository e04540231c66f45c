/*
 * Represents an Address node of the project tree and packs it back into a CidAddress. The bool
 * constructor, given true, seeds four P children with fixed default values. Packing builds an
 * empty CidAddress and lets the base class fill it after the overload has checked the target type.
 */
using IEC61850.Cid;

using IEC61850TreeModel.Enums;
using IEC61850TreeModel.Intefaces;

using System;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class Address : BaseElement61850
    {
        public override string Name { get { return "Address"; } set { } }

        public Address(bool isNew = false) : base(Node61850Type.Address)
        {
            if (isNew)
            {
                AddElement(new P() { Type = "MAC-Address", Value = "01-0c-cd-01-00-00" });
                AddElement(new P() { Type = "APPID", Value = "3FFE" });
                AddElement(new P() { Type = "VLAN-ID", Value = "0" });
                AddElement(new P() { Type = "VLAN-PRIORITY", Value = "4" });
            }
        }

        public Address(CidAddress address)
            : base(Node61850Type.Address)
        {
        }

        public static Address GetAddres(CidAddress elem)
        {
            return elem == null ? null : new Address(elem);
        }

        public override CidBase PackToCid()
        {
            CidBase cid = new CidAddress(null);
            return PackToCid(cid);
        }

        public override CidBase PackToCid(CidBase cid)
        {
            CidAddress cidAddress = cid as CidAddress;

            // A target of any other Cid type makes the cast yield null and is rejected with
            // ArgumentException.
            if (cidAddress == null)
            {
                throw new ArgumentException();
            }

            return base.PackToCid(cid);
        }

    }
}
