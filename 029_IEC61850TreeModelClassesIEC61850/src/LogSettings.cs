/*
 * Holds three service-capability flags for logging, each a ServiceSettingsEnum defaulting to Dyn,
 * and maps them to and from a CidLogSettings element. LoadFromCid and PackToCid both require that
 * exact CID type and delegate the inherited fields to ServiceSettings. GetLogSettings is a
 * shorthand for constructing and then loading.
 */
using System;
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class LogSettings : ServiceSettings
    {
        public Parameter<ServiceSettingsEnum> logEnaParam;
        public Parameter<ServiceSettingsEnum> trgOpsParam;
        public Parameter<ServiceSettingsEnum> intgPdParam;
 
        public ServiceSettingsEnum logEna { get { return logEnaParam.Value; } set { logEnaParam.Value = value; } }
        public ServiceSettingsEnum trgOps { get { return trgOpsParam.Value; } set { trgOpsParam.Value = value; } }
        public ServiceSettingsEnum intgPd { get { return intgPdParam.Value; } set { intgPdParam.Value = value; } }

        public override void UpdateProperties()
        {
            base.UpdateProperties();

            // A failed cast makes the setter return false and leaves the value unchanged; the
            // other two entries work the same way.
            this.AddReplaceProperty(
                new PropParameter(this, "logEna", o =>
                {
                    try
                    {
                        this.logEna = (ServiceSettingsEnum)o;
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                }, () => this.logEna, this.logEna.GetType(), false));

            this.AddReplaceProperty(
                new PropParameter(this, "trgOps", o =>
                {
                    try
                    {
                        this.trgOps = (ServiceSettingsEnum)o;
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                }, () => this.trgOps, this.trgOps.GetType(), false));

            this.AddReplaceProperty(
                new PropParameter(this, "intgPd", o =>
                {
                    try
                    {
                        this.intgPd = (ServiceSettingsEnum)o;
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                }, () => this.intgPd, this.intgPd.GetType(), false));

        }

        public LogSettings()
            : base(Node61850Type.LogSettings)
        {
            // The parameters must exist before UpdateProperties runs, because its getters read
            // them.
            logEnaParam = CreateParameter(ServiceSettingsEnum.Dyn);
            trgOpsParam = CreateParameter(ServiceSettingsEnum.Dyn);
            intgPdParam = CreateParameter(ServiceSettingsEnum.Dyn);

            UpdateProperties();
        }


        public override void LoadFromCid(CidBase cidBase)
        {
            CidLogSettings logSet = cidBase as CidLogSettings;
            // Passing null or another CID type throws before anything is changed.
            if (logSet == null) throw new ArgumentException("cid");

            // Inherited fields load first, then the three flags overwrite their Dyn defaults.
            base.LoadFromCid(logSet);

            logEna = logSet.logEna;
            trgOps = logSet.trgOps;
            intgPd = logSet.intgPd;
        }

        public static LogSettings GetLogSettings(CidLogSettings cid)
        {
            LogSettings res = new LogSettings();
            res.LoadFromCid(cid);
            return res;
        }

        public override CidBase PackToCid()
        {
            // Starts from a fresh CidLogSettings built with a null argument, which the following
            // call fills in.
            CidLogSettings cidLogSettings = new CidLogSettings(null);
            return this.PackToCid(cidLogSettings);
        }

        public override CidBase PackToCid(CidBase cid)
        {
            CidLogSettings cidLogSettings = cid as CidLogSettings;
            // Unlike LogControl, a wrong target type throws here rather than returning null.
            if (cidLogSettings == null) throw new ArgumentException();

            cidLogSettings.logEna = this.logEna;
            cidLogSettings.trgOps = this.trgOps;
            cidLogSettings.intgPd = this.intgPd;

            return base.PackToCid(cidLogSettings);
        }
    }
}
