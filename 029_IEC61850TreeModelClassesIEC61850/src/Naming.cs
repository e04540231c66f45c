/*
 * Abstract base for tree nodes that carry a name and a description. Both constructors attach the
 * tName and normalizedString verifiers to the name and description parameters, and the copy
 * constructor then takes the values from the source node. UpdateProperties adds editable Name and
 * Desc entries on top of the base grid. PackToCid writes both values into a CidNaming before
 * handing it to the base packing.
 */
using MementoMaster.Classes;
using IEC61850.Types;
using System;
using IEC61850TreeModel.Enums;
using IEC61850.Cid;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public abstract class Naming : BaseElement61850
    {
        public override void UpdateProperties()
        {
            base.UpdateProperties();

            // Each setter casts its input to string. A value of another type throws, and the
            // setter then returns false and leaves the field unchanged, while null casts without
            // error.
            AddReplaceProperty(new PropParameter(this, "Name",
                                                 (o) =>
                                                     {
                                                         try
                                                         {
                                                             Name = (string) o;
                                                         }
                                                         catch (Exception)
                                                         {
                                                             return false;
                                                         }
                                                         return true;
                                                     },
                                                 () => Name, Name.GetType()));
            AddReplaceProperty(new PropParameter(this, "Desc",
                                                 (o) =>
                                                     {
                                                         try
                                                         {
                                                             Desc = (string) o;
                                                         }
                                                         catch (Exception)
                                                         {
                                                             return false;
                                                         }
                                                         return true;
                                                     },
                                                 () => Desc, Desc.GetType()));
        }

        protected Naming(Node61850Type nt) : base(nt)
        {
            NameParam.ValueVerifyer = Veryfyers.tName;
            DescParam.ValueVerifyer = Veryfyers.normalizedString;
        }

        /// <summary>
        /// The verifiers are attached before Name and Desc are copied from the source node.
        /// </summary>
        protected Naming(Naming node) : base(node)
        {
            NameParam.ValueVerifyer = Veryfyers.tName;
            DescParam.ValueVerifyer = Veryfyers.normalizedString;
            Name = node.Name;
            Desc = node.Desc;
        }

        public override CidBase PackToCid(CidBase cid)
        {
            var hitem = cid as CidNaming;
            // Only CidNaming targets are accepted; any other CidBase, or null, throws
            // ArgumentException.
            if (hitem == null) throw new ArgumentException();

            // Name and description are written onto the target before the base packing runs on the
            // same object.
            hitem.desc = Desc;
            hitem.name = Name;
            return base.PackToCid(hitem);
        }
    }
}
