/*
 * Describes the report-control service. On top of the inherited max it holds a buffer mode and a
 * bufConf flag, edits all three as properties, and converts to and from
 * CidServiceConfReportControl. Loading and packing handle this class's two fields and delegate to
 * ServiceWithMax for max. Packing without a target accepts only the ConfReportControl node type.
 */
using System;
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class ServiceConfReportControl : ServiceWithMax
    {
        public Parameter<ServiceConfReportControlBufMode> bufModeParam;
        public Parameter<bool> bufConfParam;

        public ServiceConfReportControlBufMode bufMode
        {
            get { return bufModeParam.Value; }
            set { bufModeParam.Value = value; }
        }

        public bool bufConf
        {
            get { return bufConfParam.Value; }
            set { bufConfParam.Value = value; }
        }

        public override void UpdateProperties()
        {
            base.UpdateProperties();
            AddReplaceProperty(new PropParameter(this, "bufMode",
                o =>
                {
                    try
                    {
                        bufMode = (ServiceConfReportControlBufMode)o;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                    return true;
                },
                () => bufMode,
                bufMode.GetType()
                ));
            AddReplaceProperty(new PropParameter(this, "bufConf",
                o =>
                {
                    try
                    {
                        bufConf = (bool)o;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                    return true;
                },
                () => bufConf,
                bufConf.GetType()
                ));
        }

        /// <summary>
        /// Passes update false so the base constructor does not call UpdateProperties. That virtual
        /// call would reach this override while bufModeParam is still null and throw. Both
        /// parameters are created first, and one UpdateProperties call then registers max, bufMode
        /// and bufConf.
        /// </summary>
        public ServiceConfReportControl(Node61850Type type) : base(type, false)
        {
            // default() gives the enum's zero value.
            bufModeParam = CreateParameter<ServiceConfReportControlBufMode>(default(ServiceConfReportControlBufMode));
            bufConfParam = CreateParameter<bool>(false);
            UpdateProperties();
        }

        public override void LoadFromCid(CidBase cidBase)
        {
            var elem = cidBase as CidServiceConfReportControl;
            // The type is checked before base.LoadFromCid, so a wrong element throws before max is
            // changed.
            if (elem == null) throw new ArgumentException("cid");

            base.LoadFromCid(cidBase);
            bufMode = elem.bufMode;
            bufConf = elem.bufConf;
        }

        public static ServiceConfReportControl GetServiceConfReportControl(CidServiceConfReportControl elem, Node61850Type type)
        {
            var res = new ServiceConfReportControl(type);
            res.LoadFromCid(elem);
            return res;
        }

        public override CidBase PackToCid()
        {
            CidNodeTypes cidType;
            switch (Node61850Type)
            {
                case Node61850Type.ConfReportControl:
                    cidType = CidNodeTypes.ConfReportControl;
                    break;

                default:
                    // Any other node type throws, because ConfReportControl is the only one mapped
                    // to a CID node type here.
                    throw new ArgumentException("Node61850Type");
            }

            var cid = new CidServiceConfReportControl(cidType);
            return PackToCid(cid);
        }

        public override CidBase PackToCid(CidBase cid)
        {
            var item = cid as CidServiceConfReportControl;
            if (item == null) throw new ArgumentException();
            // Writes this class's fields first. The ServiceWithMax override then writes max before
            // handing the element on to its own base.
            item.bufMode = bufMode;
            item.bufConf = bufConf;
            return base.PackToCid(item);
        }
    }
}
