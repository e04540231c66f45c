/*
 * Describes the data-set configuration service. It adds a modify flag, default true, on top of max
 * and maxAttributes, and converts to and from CidServiceForConfDataSet. Loading and packing pass
 * through this class, then ServiceWithMaxAndMaxAttributes, then ServiceWithMax, each handling its
 * own fields.
 */
using System;
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class ServiceForConfDataSet : ServiceWithMaxAndMaxAttributes
    {
        public Parameter<bool> modifyParam;

        public bool modify
        {
            get { return modifyParam.Value; }
            set { modifyParam.Value = value; }
        }

        public override void UpdateProperties()
        {
            base.UpdateProperties();
            AddReplaceProperty(new PropParameter(this, "modify",
                o =>
                {
                    try
                    {
                        modify = (bool)o;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                    return true;
                },
                () => modify,
                modify.GetType()
                ));
        }

        /// <summary>
        /// update false stops the base from registering properties before modifyParam exists. The
        /// call below then registers max, maxAttributes and modify, in that order.
        /// </summary>
        public ServiceForConfDataSet(Node61850Type type) : base(type,false)
        {
            modifyParam = CreateParameter<bool>(true);
            UpdateProperties();
        }

        public override void LoadFromCid(CidBase cidBase)
        {
            var elem = cidBase as CidServiceForConfDataSet;
            // Checked first, so an element of another type throws before any field is loaded.
            if (elem == null) throw new ArgumentException("cid");

            base.LoadFromCid(cidBase);
            modify = elem.modify;
        }

        public static ServiceForConfDataSet GetServiceForConfDataSet(CidServiceForConfDataSet elem, Node61850Type type)
        {
            var res = new ServiceForConfDataSet(type);
            // The element type is checked inside LoadFromCid, not here.
            res.LoadFromCid(elem);
            return res;
        }

        public override CidBase PackToCid()
        {
            CidNodeTypes cidType;
            switch (Node61850Type)
            {
                case Node61850Type.ConfDataSet:
                    cidType = CidNodeTypes.ConfDataSet;
                    break;

                default:
                    // Only ConfDataSet maps to a CID node type; any other type throws.
                    throw new ArgumentException("Node61850Type");
            }

            var cid = new CidServiceForConfDataSet(cidType);
            return PackToCid(cid);
        }

        public override CidBase PackToCid(CidBase cid)
        {
            var item = cid as CidServiceForConfDataSet;
            if (item == null) throw new ArgumentException();
            item.modify = modify;
            return base.PackToCid(item);
        }
    }
}
