/*
 * Represents a log control block whose settings live in Parameter objects. They are exposed both
 * as typed properties and as editable PropParameter entries. GetLogControl copies fields from a
 * CidLogControl and keeps the logical-device instance only as text in ldInst. OnLinkInnerObject
 * resolves that text to a LogicalDevice in the same IED, falling back to the enclosing device.
 * PackToCid writes the fields back, turning the linked device into its instance name.
 * UpdateProperties rebuilds the editor entries and files uncategorised ones under the control's
 * name.
 */
using System.Collections.Generic;
using System.Linq;
using IEC61850.Cid;
using static IEC61850.Types.Veryfyers;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class LogControl:  tControlWithTriggerOpt
    {
        /// <summary>
        /// Backing parameters for the properties below. The named ones carry validators, such as
        /// tLNClassEnum and tPrefix, passed at creation.
        /// </summary>
        public Parameter<uint> bufTimeParam;
        public Parameter<LogicalDevice> ldParam;
        public Parameter<string> lnClassParam;
        public Parameter<string> lnInstParam;
        public Parameter<bool> logEnaParam;
        public Parameter<string> logNameParam;
        public Parameter<string> prefixParam;
        public Parameter<bool> reasonCodeParam;
        /// <summary>
        /// Each property reads or writes its parameter's Value directly, with no checks of its own.
        /// </summary>
        public uint bufTime { get { return bufTimeParam.Value; } set { bufTimeParam.Value = value; } }
        /// <summary>
        /// Holds the instance name read from CID until it is linked to a LogicalDevice; only
        /// GetLogControl sets it.
        /// </summary>
        private string ldInst { get; set; }
        public LogicalDevice ld { get { return ldParam.Value; } set { ldParam.Value = value; } }
        public string lnClass { get { return lnClassParam.Value; } set { lnClassParam.Value = value; } }
        public string lnInst { get { return lnInstParam.Value; } set { lnInstParam.Value = value; } }
        public bool logEna { get { return logEnaParam.Value; } set { logEnaParam.Value = value; } }
        public string logName { get { return logNameParam.Value; } set { logNameParam.Value = value; } }
        public string prefix { get { return prefixParam.Value; } set { prefixParam.Value = value; } }
        public bool reasonCode { get { return reasonCodeParam.Value; } set { reasonCodeParam.Value = value; } }

        public LogControl(string name = "")
            : base(Node61850Type.LogControl)
        {
            Name = name;

            bufTimeParam = CreateParameter<uint>(0u);
            ldParam = CreateParameter<LogicalDevice>();
            // Defaults point the log at LLN0 with an empty instance and prefix, logging and reason
            // codes enabled, and zero buffer time.
            lnClassParam = CreateParameter("LLN0", tLNClassEnum);
            lnClassParam.Name = "lnClass";
            lnInstParam = CreateParameter("", tLNInst);
            lnInstParam.Name = "lnInst";
            logEnaParam = CreateParameter(true);
            logNameParam = CreateParameter("", tLogName);
            logNameParam.Name = "logName";
            prefixParam = CreateParameter("", tPrefix);
            prefixParam.Name = "prefix";
            reasonCodeParam = CreateParameter(true);
            UpdateProperties();
        }

        protected override void OnLinkInnerObject()
        {
            // An explicit ld wins. Otherwise the stored name is matched against Inst of each
            // LogicalDevice in the IED, and the first match is taken.
            if (this.ld == null && !string.IsNullOrEmpty(this.ldInst))
                this.ld = this.GetLogicDevices().FirstOrDefault(x => x.Inst == this.ldInst);
            // If the name is empty or no device matches, the control falls back to the
            // LogicalDevice it sits under, which may also be null.
            if (this.ld == null)
                this.ld = this.GetParent<LogicalDevice>();
        }


        private List<LogicalDevice> GetLogicDevices()
        {
            var ied = this.GetParent<IED>();
            // Outside an IED the list is empty, so both the ldInst lookup and the editor's choice
            // list find nothing.
            return ied != null ? ied.GetAllSubElements().OfType<LogicalDevice>().ToList() : new List<LogicalDevice>();
        }

        public static LogControl GetLogControl(CidLogControl elem)
        {
            // ld is not set here; only the ldInst text is kept, for OnLinkInnerObject to resolve.
            LogControl res = new LogControl
            {
                Desc = elem.desc,
                datSet = elem.datSet,
                Name = elem.name,
                IntgPd = elem.intgPd,
                bufTime = elem.bufTime,
                ldInst = elem.ldInst,
                lnClass = elem.lnClass,
                lnInst = elem.lnInst,
                logEna = elem.logEna,
                logName = elem.logName,
                prefix = elem.prefix,
                reasonCode = elem.reasonCode
            };
            return res;
        }

        public override CidBase PackToCid()
        {
            CidLogControl cidLogControl = new CidLogControl();
            this.PackToCid(cidLogControl);
            return cidLogControl;
        }

        public override CidBase PackToCid(CidBase cid)
        {
            CidLogControl cidLogControl = cid as CidLogControl;
            // A target of another type returns null instead of throwing.
            if (cidLogControl == null) return null;


            cidLogControl.bufTime = this.bufTime;
            // Packing may set ld as a side effect. With no linked or parent device, ldInst is
            // written as an empty string.
            if (this.ld == null) this.ld = this.GetParent<LogicalDevice>();
            cidLogControl.ldInst = this.ld != null ? this.ld.Inst : "";
            cidLogControl.lnClass = this.lnClass;
            cidLogControl.lnInst = this.lnInst;
            cidLogControl.logEna = this.logEna;
            cidLogControl.logName = this.logName;
            cidLogControl.prefix = this.prefix;
            cidLogControl.reasonCode = this.reasonCode;

            return base.PackToCid(cidLogControl);
        }

        public override void UpdateProperties()
        {
            base.UpdateProperties();

            // Each setter lambda casts the editor's value and returns false when the cast throws,
            // leaving the field unchanged; true means the value was stored.
            this.AddReplaceProperty(
                new PropParameter(this, "bufTime", o =>
                {
                    try
                    {
                        this.bufTime = (uint)o;
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                }, () => this.bufTime, this.bufTime.GetType(), false));

            this.AddReplaceProperty(
                new PropParameter(this, "ldInst", o =>
                {
                    try
                    {
                        this.ld = (LogicalDevice)o;
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                }, () => this.ld, typeof(LogicalDevice), false)
                {
                    // The editor offers every LogicalDevice in the IED as a choice. The value held
                    // is the device itself, converted to its instance only when packing.
                    GetValues = () => this.GetLogicDevices().Cast<object>().ToList()
                });

            this.AddReplaceProperty(
                new PropParameter(this, "lnClass", o =>
                {
                    try
                    {
                        this.lnClass = (string)o;
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                }, () => this.lnClass, this.lnClass.GetType(), false));

            this.AddReplaceProperty(
                new PropParameter(this, "lnInst", o =>
                {
                    try
                    {
                        this.lnInst = (string)o;
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                }, () => this.lnInst, this.lnInst.GetType(), false));

            this.AddReplaceProperty(
                new PropParameter(this, "logEna", o =>
                {
                    try
                    {
                        this.logEna = (bool)o;
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                }, () => this.logEna, this.logEna.GetType(), false));

            this.AddReplaceProperty(
                new PropParameter(this, "logName", o =>
                {
                    try
                    {
                        this.logName = (string)o;
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                }, () => this.logName, this.logName.GetType(), false));

            this.AddReplaceProperty(
                new PropParameter(this, "prefix", o =>
                {
                    try
                    {
                        this.prefix = (string)o;
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                }, () => this.prefix, this.prefix.GetType(), false));

            this.AddReplaceProperty(
                new PropParameter(this, "reasonCode", o =>
                {
                    try
                    {
                        this.reasonCode = (bool)o;
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                }, () => this.reasonCode, this.reasonCode.GetType(), false));

            // Entries with no category are grouped under "!" plus the control name, for example
            // "!log1". Entries the base already categorised keep their category.
            this.PropertiesParam.Where(x => string.IsNullOrEmpty(x.Category)).ToList().
                ForEach(x => x.Category = "!" + this.Name);

            // Raised once, after the whole set is rebuilt.
            this.OnPropChanged();
        }
    }
}
