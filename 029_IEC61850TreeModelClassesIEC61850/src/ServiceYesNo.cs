/*
 * Internal node for a service that carries no value of its own. Its presence is the whole
 * information, and its name is the text of its node type. Packing only picks the matching CID node
 * type for one of fourteen node types. The inherited PackToCid(CidBase) then fills the element,
 * since this class does not override it.
 */
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Enums;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    internal class ServiceYesNo : BaseElement61850
    {
        public override string Name
        {
            get { return Node61850Type.ToString(); }
            set { }
        }

        public ServiceYesNo(Node61850Type elType) : base(elType)
        {
        }

        /// <summary>
        /// Adds nothing beyond base(node).
        /// </summary>
        public ServiceYesNo(ServiceYesNo node)
            : base(node)
        {
        }

        /// <summary>
        /// Maps the node type to the CidNodeTypes member of the same name, for example SGEdit to
        /// CidNodeTypes.SGEdit, and creates an empty CidServiceYesNo of that type.
        /// </summary>
        public override CidBase PackToCid()
        {
            CidNodeTypes cidType;
            switch (Node61850Type)
            {
                case Node61850Type.SGEdit:
                    cidType = CidNodeTypes.SGEdit;
                    break;
                case Node61850Type.ConfSG:
                    cidType = CidNodeTypes.ConfSG;
                    break;
                case Node61850Type.GetDirectory:
                    cidType = CidNodeTypes.GetDirectory;
                    break;
                case Node61850Type.GetDataObjectDefinition:
                    cidType = CidNodeTypes.GetDataObjectDefinition;
                    break;
                case Node61850Type.DataObjectDirectory:
                    cidType = CidNodeTypes.DataObjectDirectory;
                    break;
                case Node61850Type.GetDataSetValue:
                    cidType = CidNodeTypes.GetDataSetValue;
                    break;
                case Node61850Type.SetDataSetValue:
                    cidType = CidNodeTypes.SetDataSetValue;
                    break;
                case Node61850Type.DataSetDirectory:
                    cidType = CidNodeTypes.DataSetDirectory;
                    break;
                case Node61850Type.ReadWrite:
                    cidType = CidNodeTypes.ReadWrite;
                    break;
                case Node61850Type.TimerActivatedControl:
                    cidType = CidNodeTypes.TimerActivatedControl;
                    break;
                case Node61850Type.GetCBValues:
                    cidType = CidNodeTypes.GetCBValues;
                    break;
                case Node61850Type.GSEDir:
                    cidType = CidNodeTypes.GSEDir;
                    break;
                case Node61850Type.FileHandling:
                    cidType = CidNodeTypes.FileHandling;
                    break;
                case Node61850Type.ConfLdName:
                    cidType = CidNodeTypes.ConfLdName;
                    break;
                // Any node type outside the fourteen listed throws ArgumentException.
                default:
                    throw new System.ArgumentException("Node61850Type");
            }
            var cid = new CidServiceYesNo(cidType);
            return PackToCid(cid);
        }

        internal static BaseElement61850 GetServiceYesNo(CidServiceYesNo cid, Node61850Type node61850Type)
        {
            // Only the node type is used; nothing is read from cid.
            var res = new ServiceYesNo(cid, node61850Type);
            return res;
        }

        /// <summary>
        /// elem is accepted but not read, so a node built from CID is the same as one built from
        /// its type alone.
        /// </summary>
        public ServiceYesNo(CidServiceYesNo elem, Node61850Type type)
            : this(type)
        {
        }
    }
}
