/*
 * Models the fixed-name Communication node. A node created with isNew adds one default SubNetwork,
 * while a node converted from CID starts with no children and gets its SubNetworks from the
 * converter's child loop. Packing writes only what the base class handles into a CidCommunication.
 */
#region

using System;
using System.Xml;
using IEC61850.Cid;
using IEC61850TreeModel.Enums;

#endregion

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class Communication : UnNaming
    {
        public Communication(bool isNew = false)
            : base(Node61850Type.Communication)
        {
            Name = "Communication";
            // Only a brand-new node gets a default SubNetwork. The SubNetwork's constructor also
            // receives isNew, which is true here.
            if (isNew)
                AddElement(new SubNetwork(isNew));
            UpdateProperties();
        }


        /// <summary>
        /// Chains to this(false), so no default SubNetwork is added. elem itself is not read here;
        /// GetCommunication sets Desc afterwards.
        /// </summary>
        public Communication(CidCommunication elem) : this(false)
        {
            UpdateProperties();
        }

        public static Communication GetCommunication(CidCommunication elem)
        {
            // A null element returns null here instead of throwing.
            if (elem == null)
                return null;
            var res = new Communication(elem)
                          {
                              Desc = elem.desc
                          };
            return res;
        }
        
        public override CidBase PackToCid()
        {
            var res = new CidCommunication((XmlElement) null);
            return PackToCid(res);
        }

        public override CidBase PackToCid(CidBase cid)
        {
            // Accepts only a CidCommunication and throws ArgumentException otherwise. Only the
            // base class's fields are packed.
            var temp = cid as CidCommunication;
            if (temp == null)
                throw new ArgumentException();

            return base.PackToCid(temp);
        }
    }
}
