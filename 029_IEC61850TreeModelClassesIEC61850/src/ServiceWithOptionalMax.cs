/*
 * Internal node for a service with one unsigned Max value, default 0, named after its node type.
 * It is built either empty or from a CidServiceWithOptionalMax and packed back into one. Packing
 * without a target supports only the DynAssociation node type.
 */
using System;
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    internal class ServiceWithOptionalMax : BaseElement61850
    {
        public Parameter<uint> MaxParam;

        public override string Name
        {
            get { return Node61850Type.ToString(); }
            set { }
        }
        public uint Max
        {
            get { return MaxParam.Value; }
            set { MaxParam.Value = value; }
        }

        public ServiceWithOptionalMax(CidServiceWithOptionalMax elem, Node61850Type type)
            : this(type)
        {
            Max = elem.max;
        }

        public ServiceWithOptionalMax(Node61850Type type) : base(type)
        {
            MaxParam = CreateParameter<uint>(0);
            UpdateProperties();
        }

        /// <summary>
        /// Declared new, not override, so it hides the inherited UpdateProperties: a call through a
        /// BaseElement61850 reference runs the base version. It also does not call
        /// base.UpdateProperties, so it registers only Max.
        /// </summary>
        public new void UpdateProperties()
        {
            AddReplaceProperty(new PropParameter(this, "Max",
                o =>
                {
                    try
                    {
                        Max = (uint)o;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                    return true;
                },
                () => Max,
                Max.GetType()
            ));
        }

        internal static BaseElement61850 GeServiceWithOptionalMax(CidServiceWithOptionalMax elem,
            Node61850Type node61850Type)
        {
            var res = new ServiceWithOptionalMax(elem, node61850Type);
            return res;
        }

        public override CidBase PackToCid()
        {
            CidNodeTypes cidType;
            switch (Node61850Type)
            {
                case Node61850Type.DynAssociation:
                    cidType = CidNodeTypes.DynAssociation;
                    break;

                default:
                    // Any node type other than DynAssociation throws.
                    throw new ArgumentException("Node61850Type");
            }

            var cid = new CidServiceWithOptionalMax(cidType);
            return PackToCid(cid);
        }

        public override CidBase PackToCid(CidBase cid)
        {
            var item = cid as CidServiceWithOptionalMax;
            if (item == null) throw new ArgumentException();
            // Max is copied into the element, then the base fills in its part.
            item.max = Max;
            return base.PackToCid(item);
        }
    }
}
