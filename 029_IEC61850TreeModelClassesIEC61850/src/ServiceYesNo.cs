using IEC61850.Cid;
using IEC61850.CidEnums;
using IEC61850TreeModel.Enums;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    /// <summary>
    /// Presence-only capability entry with no values; the node type alone decides which element is
    /// written.
    /// </summary>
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

        public ServiceYesNo(ServiceYesNo node)
            : base(node)
        {
        }

        /// <summary>
        /// Fourteen node types map to element types; any other type throws on save.
        /// </summary>
        public override CidBase PackToCid()
        {
            CidNodeTypes cidType;
            switch (Node61850Type)
            {
                case Node61850Type.SGEdit:
                    cidType = CidNodeTypes.SERVICE_SG_EDIT;
                    break;
                case Node61850Type.ConfSG:
                    cidType = CidNodeTypes.SERVICE_CONF_SG;
                    break;
                case Node61850Type.GetDirectory:
                    cidType = CidNodeTypes.SERVICE_GET_DIRECTORY;
                    break;
                case Node61850Type.GetDataObjectDefinition:
                    cidType = CidNodeTypes.SERVICE_GET_DATA_OBJECT_DEFINITION;
                    break;
                case Node61850Type.DataObjectDirectory:
                    cidType = CidNodeTypes.SERVICE_DATA_OBJECT_DIRECTORY;
                    break;
                case Node61850Type.GetDataSetValue:
                    cidType = CidNodeTypes.SERVICE_GET_DATA_SET_VALUE;
                    break;
                case Node61850Type.SetDataSetValue:
                    cidType = CidNodeTypes.SERVICE_SET_DATA_SET_VALUE;
                    break;
                case Node61850Type.DataSetDirectory:
                    cidType = CidNodeTypes.SERVICE_DATA_SET_DIRECTORY;
                    break;
                case Node61850Type.ReadWrite:
                    cidType = CidNodeTypes.SERVICE_READ_WRITE;
                    break;
                case Node61850Type.TimerActivatedControl:
                    cidType = CidNodeTypes.SERVICE_TIMER_ACTIVATED_CONTROL;
                    break;
                case Node61850Type.GetCBValues:
                    cidType = CidNodeTypes.SERVICE_GET_CB_VALUES;
                    break;
                case Node61850Type.GSEDir:
                    cidType = CidNodeTypes.SERVICE_GSE_DIR;
                    break;
                case Node61850Type.FileHandling:
                    cidType = CidNodeTypes.SERVICE_FILE_HANDLING;
                    break;
                case Node61850Type.ConfLdName:
                    cidType = CidNodeTypes.SERVICE_CONF_LD_NAME;
                    break;
                default:
                    throw new System.ArgumentException("Node61850Type");
            }
            var cid = new CidServiceYesNo(cidType);
            return PackToCid(cid);
        }

        internal static BaseElement61850 GetServiceYesNo(CidServiceYesNo cid, Node61850Type node61850Type)
        {
            var res = new ServiceYesNo(cid, node61850Type);
            return res;
        }

        /// <summary>
        /// The element carries no values to copy, so only the node type is kept.
        /// </summary>
        public ServiceYesNo(CidServiceYesNo elem, Node61850Type type)
            : this(type)
        {
        }
    }
}
