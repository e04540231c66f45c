/*
 * Extends ServiceWithMax with a second unsigned limit, maxAttributes, default 0, and converts to
 * and from CidServiceWithMaxAndMaxAttributes. Packing without a target supports only DynDataSet.
 * Its constructor follows the same deferred registration as its base, so a subclass can add
 * parameters before anything is registered.
 */
using System;
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class ServiceWithMaxAndMaxAttributes : ServiceWithMax
    {
        public Parameter<uint> maxAttributesParam;

        public uint maxAttributes
        {
            get { return maxAttributesParam.Value; }
            set { maxAttributesParam.Value = value; }
        }

        public override void UpdateProperties()
        {
            base.UpdateProperties();
            AddReplaceProperty(new PropParameter(this, "maxAttributes",
                o =>
                {
                    try
                    {
                        maxAttributes = (uint)o;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                    return true;
                },
                () => maxAttributes,
                maxAttributes.GetType()
                ));
        }

        /// <summary>
        /// Always passes false to the base and registers here, after maxAttributesParam exists. A
        /// subclass in turn passes false and registers after its own parameters.
        /// </summary>
        public ServiceWithMaxAndMaxAttributes(Node61850Type type, bool update = true) : base(type,false)
        {
            maxAttributesParam = CreateParameter<uint>(0);
            if (update) UpdateProperties();
        }

        public override void LoadFromCid(CidBase cidBase)
        {
            var elem = cidBase as CidServiceWithMaxAndMaxAttributes;
            // Checked before the base load, so a wrong element throws before max is touched.
            if (elem == null) throw new ArgumentException("cid");

            base.LoadFromCid(cidBase);
            maxAttributes = elem.maxAttributes;
        }

        /// <summary>
        /// The parameter is typed CidServiceWithMax, but LoadFromCid requires a
        /// CidServiceWithMaxAndMaxAttributes and throws ArgumentException for any other element.
        /// </summary>
        public static ServiceWithMaxAndMaxAttributes GetServiceWithMaxAndMaxAttributes(CidServiceWithMax elem, Node61850Type type)
        {
            var res = new ServiceWithMaxAndMaxAttributes(type);
            res.LoadFromCid(elem);
            return res;
        }

        public override CidBase PackToCid()
        {
            CidNodeTypes cidType;
            switch (Node61850Type)
            {
                case Node61850Type.DynDataSet:
                    cidType = CidNodeTypes.DynDataSet;
                    break;

                default:
                    throw new ArgumentException("Node61850Type");
            }

            var cid = new CidServiceWithMaxAndMaxAttributes(cidType);
            return PackToCid(cid);
        }

        public override CidBase PackToCid(CidBase cid)
        {
            var item = cid as CidServiceWithMaxAndMaxAttributes;
            if (item == null) throw new ArgumentException();
            // Writes maxAttributes, then ServiceWithMax writes max into the same element.
            item.maxAttributes = maxAttributes;
            return base.PackToCid(item);
        }
    }
}
