/*
 * Holds report service settings: five ServiceSettingsEnum choices and the resvTms flag, each kept
 * in an undoable parameter and exposed as an editable descriptor. LoadFromCid and PackToCid copy
 * the same six values between this node and a CidReportSettings, each calling the ServiceSettings
 * base for its own part. GetReportSettings chains construction and loading.
 */
namespace IEC61850TreeModel.Classes.IEC61850Project
{
    using System;
    using MementoMaster.Classes;
    using IEC61850.Cid;
    using static IEC61850.CidEnums;
    using IEC61850TreeModel.Enums;

    public class ReportSettings : ServiceSettings
    {
        /// <summary>
        /// There is one parameter per CID attribute, and each backs the property of the same name
        /// below along with its descriptor.
        /// </summary>
        public Parameter<ServiceSettingsEnum> rptIDParam;
        public Parameter<ServiceSettingsEnum> optFieldsParam;
        public Parameter<ServiceSettingsEnum> bufTimeParam;
        public Parameter<ServiceSettingsEnum> trgOpsParam;
        public Parameter<ServiceSettingsEnum> intgPdParam;
        /// <summary>
        /// Plain bool, unlike the other five settings.
        /// </summary>
        public Parameter<bool> resvTmsParam;

        public ServiceSettingsEnum rptID
        {
            get => rptIDParam.Value;
            set => rptIDParam.Value = value;
        }
        public ServiceSettingsEnum optFields
        {
            get => optFieldsParam.Value;
            set => optFieldsParam.Value = value;
        }
        public ServiceSettingsEnum bufTime
        {
            get => bufTimeParam.Value;
            set => bufTimeParam.Value = value;
        }
        public ServiceSettingsEnum trgOps
        {
            get => trgOpsParam.Value;
            set => trgOpsParam.Value = value;
        }
        public ServiceSettingsEnum intgPd
        {
            get => intgPdParam.Value;
            set => intgPdParam.Value = value;
        }
        public bool resvTms
        {
            get => resvTmsParam.Value;
            set => resvTmsParam.Value = value;
        }

        /// <summary>
        /// Each descriptor setter unboxes its argument; an object of another type, such as the
        /// string "Fix", makes the cast throw, and the setter returns false without changing the
        /// value.
        /// </summary>
        public override void UpdateProperties()
        {
            // Base descriptors are added first, then the six below are added or replaced.
            base.UpdateProperties();
            AddReplaceProperty(new PropParameter(this, "rptID", o => {
                try
                {
                    rptID = (ServiceSettingsEnum)o;
                }
                catch { return false; }
                return true;
            }, () => rptID, rptID.GetType()));
            AddReplaceProperty(new PropParameter(this, "optFields", o => {
                try
                {
                    optFields = (ServiceSettingsEnum)o;
                }
                catch { return false; }
                return true;
            }, () => optFields, optFields.GetType()));
            AddReplaceProperty(new PropParameter(this, "bufTime", o => {
                try
                {
                    bufTime = (ServiceSettingsEnum)o;
                }
                catch { return false; }
                return true;
            }, () => bufTime, bufTime.GetType()));
            AddReplaceProperty(new PropParameter(this, "trgOps", o => {
                try
                {
                    trgOps = (ServiceSettingsEnum)o;
                }
                catch { return false; }
                return true;
            }, () => trgOps, trgOps.GetType()));
            AddReplaceProperty(new PropParameter(this, "intgPd", o => {
                try
                {
                    intgPd = (ServiceSettingsEnum)o;
                }
                catch { return false; }
                return true;
            }, () => intgPd, intgPd.GetType()));
            AddReplaceProperty(new PropParameter(this, "resvTms", o => {
                try
                {
                    resvTms = (bool)o;
                }
                catch { return false; }
                return true;
            }, () => resvTms, resvTms.GetType()));
        }


        /// <summary>
        /// Each enum setting starts as Fix and resvTms as false until LoadFromCid overwrites them.
        /// </summary>
        public ReportSettings() : base(Node61850Type.ReportSettings)
        {
            rptIDParam = CreateParameter<ServiceSettingsEnum>(ServiceSettingsEnum.Fix);
            optFieldsParam = CreateParameter<ServiceSettingsEnum>(ServiceSettingsEnum.Fix);
            bufTimeParam = CreateParameter<ServiceSettingsEnum>(ServiceSettingsEnum.Fix);
            trgOpsParam = CreateParameter<ServiceSettingsEnum>(ServiceSettingsEnum.Fix);
            intgPdParam = CreateParameter<ServiceSettingsEnum>(ServiceSettingsEnum.Fix);
            resvTmsParam = CreateParameter<bool>(false);

            // Descriptors are built only after all parameters exist, since building them reads
            // each current value.
            UpdateProperties();
        }

        public override void LoadFromCid(CidBase cidBase)
        {
            var cid = cidBase as CidReportSettings;
            // A wrong or null argument throws before the base class or any field is touched.
            if (cid == null) throw new ArgumentException("cid");
            // The base part loads first, then the six values are copied.
            base.LoadFromCid(cid);
            rptID = cid.rptID;
            optFields = cid.optFields;
            bufTime = cid.bufTime;
            trgOps = cid.trgOps;
            intgPd = cid.intgPd;
            resvTms = cid.resvTms;
        }

        public static ReportSettings GetReportSettings(CidReportSettings cid)
        {
            // A null cid therefore throws ArgumentException from LoadFromCid.
            var settings = new ReportSettings();
            settings.LoadFromCid(cid);
            return settings;
        }

        public override CidBase PackToCid()
        {
            // The new node gets all six values plus whatever the base overload writes.
            var cidp = new CidReportSettings(null);
            return PackToCid(cidp);
        }

        public override CidBase PackToCid(CidBase cid)
        {
            var cidSettings = cid as CidReportSettings;
            // A wrong target type throws before any value is written.
            if (cidSettings == null) throw new ArgumentException();
            cidSettings.rptID = rptID;
            cidSettings.optFields = optFields;
            cidSettings.bufTime = bufTime;
            cidSettings.trgOps = trgOps;
            cidSettings.intgPd = intgPd;
            cidSettings.resvTms = resvTms;
            // The six values are set first, and the base overload finishes the same node.
            return base.PackToCid(cid);
        }
    }



}
