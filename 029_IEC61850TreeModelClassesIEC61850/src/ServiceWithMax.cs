/*
 * Models a service described by one unsigned max value, default 0, and named after its node type.
 * It registers max as an editable property, loads it from CidServiceWithMax, and packs by mapping
 * its node type to a CID node type. Subclasses add parameters and override the same methods, each
 * calling this version.
 */
using System;
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class ServiceWithMax : BaseElement61850
    {

        public Parameter<uint> maxParam;
        public override string Name
        {
            get { return Node61850Type.ToString(); }
            set { }
        }
        public uint max
        {
            get { return maxParam.Value; }
            set { maxParam.Value = value; }
        }

        public override void UpdateProperties()
        {
            base.UpdateProperties();
            AddReplaceProperty(new PropParameter(this, "max",
                o =>
                {
                    try
                    {
                        max = (uint)o;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                    return true;
                },
                () => max,
                max.GetType()
            ));
        }

        /// <summary>
        /// update lets a subclass defer registration. The subclass passes false, creates its own
        /// parameters and then calls UpdateProperties itself; otherwise its override would run
        /// before those parameters exist.
        /// </summary>
        public ServiceWithMax(Node61850Type type, bool update = true) : base(type)
        {
            maxParam = CreateParameter<uint>(0);
            if (update) UpdateProperties();
        }

        public override void LoadFromCid(CidBase cidBase)
        {
            var elem = cidBase as CidServiceWithMax;
            // Checked before the base load, so a wrong element type changes nothing.
            if (elem == null) throw new ArgumentException("cid");

            base.LoadFromCid(cidBase);
            max = elem.max;
        }

        public static ServiceWithMax GetServiceWithMax(CidServiceWithMax elem, Node61850Type type)
        {
            // Built with update true, so properties are registered before the value is loaded.
            var res = new ServiceWithMax(type);
            res.LoadFromCid(elem);
            return res;
        }

        public override CidBase PackToCid()
        {
            CidNodeTypes cidType;
            switch (Node61850Type)
            {
                case Node61850Type.ConfLogControl:
                    cidType = CidNodeTypes.ConfLogControl;
                    break;
                case Node61850Type.GOOSE:
                    cidType = CidNodeTypes.GOOSE;
                    break;
                case Node61850Type.GSSE:
                    cidType = CidNodeTypes.GSSE;
                    break;
                case Node61850Type.SMVsc:
                    cidType = CidNodeTypes.SMVsc;
                    break;
                case Node61850Type.SupSubscription:
                    cidType = CidNodeTypes.SupSubscription;
                    break;
                case Node61850Type.ConfSigRef:
                    cidType = CidNodeTypes.ConfSigRef;
                    break;

                default:
                    // Only the six listed node types map to a CID node type; any other throws.
                    throw new ArgumentException("Node61850Type");
            }

            var cid = new CidServiceWithMax(cidType);
            return PackToCid(cid);
        }

        public override CidBase PackToCid(CidBase cid)
        {
            var item = cid as CidServiceWithMax;
            if (item == null) throw new ArgumentException();
            // max is written first, then the base fills its part of the same element.
            item.max = max;
            return base.PackToCid(item);
        }
    }
}
