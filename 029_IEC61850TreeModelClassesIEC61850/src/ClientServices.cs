/*
 * Models the ClientServices capability block as six boolean flags: goose, gsse, bufReport,
 * unbufReport, readLog and sv. Each flag is stored in a Parameter<bool> that defaults to false. A
 * node is built from a CidClientServices through the constructor or GetClientServices, exposed as
 * editable properties through UpdateProperties, and written back through PackToCid. The
 * parameterless constructor creates the parameters, and every other path relies on it having run
 * first.
 */
#region using

using System;
using System.Xml;
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

#endregion

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class ClientServices : BaseElement61850
    {
        public Parameter<bool>
            gooseParam, gsseParam, bufReportParam, unbufReportParam, readLogParam, svParam;

        /// <summary>
        /// The display name is always the text of Node61850Type. The setter does nothing, so
        /// assigning a name has no effect.
        /// </summary>
        public override string Name
        {
            get { return Node61850Type.ToString(); }
            set { }
        }


        public bool goose
        {
            get { return gooseParam.Value; }
            set { gooseParam.Value = value; }
        }

        public bool gsse
        {
            get { return gsseParam.Value; }
            set { gsseParam.Value = value; }
        }

        public bool bufReport
        {
            get { return bufReportParam.Value; }
            set { bufReportParam.Value = value; }
        }

        public bool unbufReport
        {
            get { return unbufReportParam.Value; }
            set { unbufReportParam.Value = value; }
        }

        public bool readLog
        {
            get { return readLogParam.Value; }
            set { readLogParam.Value = value; }
        }

        public bool sv
        {
            get { return svParam.Value; }
            set { svParam.Value = value; }
        }


        /// <summary>
        /// Registers one editable property per flag. Each setter unboxes the incoming object to
        /// bool, so only a boxed bool works. For example, a boxed int 1 or the string "true" fails
        /// the cast, and the setter returns false instead of throwing.
        /// </summary>
        public override void UpdateProperties()
        {
            base.UpdateProperties();

            AddReplaceProperty(new PropParameter
                (this, "goose",
                 o =>
                     {
                         try
                         {
                             goose = (bool) o;
                         }
                         catch
                         {
                             return false;
                         }
                         return true;
                     },
                 () => goose,
                 goose.GetType()));

            AddReplaceProperty(new PropParameter
                (this, "gsse",
                 o =>
                     {
                         try
                         {
                             gsse = (bool) o;
                         }
                         catch
                         {
                             return false;
                         }
                         return true;
                     },
                 () => gsse,
                 gsse.GetType()));

            AddReplaceProperty(new PropParameter
                (this, "bufReport",
                 o =>
                     {
                         try
                         {
                             bufReport = (bool) o;
                         }
                         catch
                         {
                             return false;
                         }
                         return true;
                     },
                 () => bufReport,
                 bufReport.GetType()));

            AddReplaceProperty(new PropParameter
                (this, "unbufReport",
                 o =>
                     {
                         try
                         {
                             unbufReport = (bool) o;
                         }
                         catch
                         {
                             return false;
                         }
                         return true;
                     },
                 () => unbufReport,
                 unbufReport.GetType()));

            AddReplaceProperty(new PropParameter
                (this, "readLog",
                 o =>
                     {
                         try
                         {
                             readLog = (bool) o;
                         }
                         catch
                         {
                             return false;
                         }
                         return true;
                     },
                 () => readLog,
                 readLog.GetType()));

            AddReplaceProperty(new PropParameter
                (this, "sv",
                 o =>
                     {
                         try
                         {
                             sv = (bool) o;
                         }
                         catch
                         {
                             return false;
                         }
                         return true;
                     },
                 () => sv,
                 sv.GetType()));
        }

        public ClientServices()
            : base(Node61850Type.ClientServices)
        {
            // All six parameters must exist before UpdateProperties runs, because it reads each
            // flag while registering it.
            gooseParam =  CreateParameter(false);
            gsseParam = CreateParameter(false);
            bufReportParam = CreateParameter(false);
            unbufReportParam =  CreateParameter(false);
            readLogParam =  CreateParameter(false);
            svParam = CreateParameter(false);
            UpdateProperties();
        }

        /// <summary>
        /// Chaining to this() creates the parameters and the property list before the six CID
        /// values are copied in. A null cid throws when its first flag is read.
        /// </summary>
        public ClientServices(CidClientServices cid)
            : this()
        {
            goose = cid.goose;
            gsse = cid.gsse;
            bufReport = cid.bufReport;
            unbufReport = cid.unbufReport;
            readLog = cid.readLog;
            sv = cid.sv;
        }

        public static ClientServices GetClientServices(CidClientServices cid)
        {
            return new ClientServices(cid);
        }

        /// <summary>
        /// Creates an empty CidClientServices with no XmlElement and returns whatever the overload
        /// returns.
        /// </summary>
        public override CidBase PackToCid()
        {
            var res = new CidClientServices((XmlElement) null);
            return PackToCid(res);
        }

        public override CidBase PackToCid(CidBase cid)
        {
            // Accepts only a CidClientServices and throws ArgumentException otherwise. The six
            // flags are copied before the base class packs its own fields.
            var temp = cid as CidClientServices;
            if (temp == null)
                throw new ArgumentException();

            temp.goose = goose;
            temp.gsse = gsse;
            temp.bufReport = bufReport;
            temp.unbufReport = unbufReport;
            temp.readLog = readLog;
            temp.sv = sv;
            return base.PackToCid(temp);
        }
    }
}
