/*
 * Models a report control block. Its attributes live in undoable parameters, while the optional
 * RptEnabled and OptFields children contribute their own property descriptors, which
 * UpdateProperties merges into the report's list. UseRptEnabled adds or removes the RptEnabled
 * child together with those merged descriptors. GetReportControl builds a report from a
 * CidReportControl's attributes, and PackToCid writes them back, leaving the control fields it
 * does not set to the base class.
 */
namespace IEC61850TreeModel.Classes.IEC61850Project
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MementoMaster.Classes;
    using MementoMaster.Interfaces;
    using IEC61850.Cid;
    using IEC61850TreeModel.Enums;
    using IEC61850.Types;

    public class Report : tControlWithTriggerOpt
    {
        public Parameter<string> RptIDParam;
        public Parameter<uint> ConfRevParam;
        public Parameter<bool> BufferedParam;
        public Parameter<uint> BufTimeParam;
        public Parameter<bool> IndexedParam;

        public string RptID
        {
            get => RptIDParam.Value;
            set => RptIDParam.Value = value;
        }
        public uint ConfRev
        {
            get => ConfRevParam.Value;
            set => ConfRevParam.Value = value;
        }
        public bool Buffered
        {
            get => BufferedParam.Value;
            set => BufferedParam.Value = value;
        }
        public uint BufTime
        {
            get => BufTimeParam.Value;
            set => BufTimeParam.Value = value;
        }
        public bool Indexed
        {
            get => IndexedParam.Value;
            set => IndexedParam.Value = value;
        }
        public bool UseRptEnabled
        {
            // True when at least one RptEnabled child exists.
            get => SubElements.OfType<RptEnabled>().Any();
            set
            {
                var elem = RptEnabled;
                if (value)
                {
                    // Setting true twice does not add a second child.
                    if (!SubElements.OfType<RptEnabled>().Any())
                        AddElement(new RptEnabled());
                }
                else
                {
                    if (elem != null)
                    {
                        // UpdateProperties merged the child's descriptors into this report, so
                        // they are removed here before the child is dropped.
                        elem.PropertiesParam.ForEach(RemoveProperty);
                        SubElements.Remove(elem);
                    }
                }
                PropChanged();
            }
        }

        public PropParameter UseRptEnabledProperty { get; private set; }
        /// <summary>
        /// Null when no OptFields child exists; with several, the first is returned.
        /// </summary>
        public OptFields OptFields => SubElements.OfType<OptFields>().FirstOrDefault();

        public string GetPathUseFC()
        {
            // Strips the parent LN path out of Path and puts it back in front with a BR or RP
            // marker. Example: LN path "X/LLN0" and Path "X/LLN0.rcb" give "X/LLN0$BR.rcb" when
            // buffered and "X/LLN0$RP.rcb" otherwise. Replace removes every occurrence of the LN
            // path, not only a leading one.
            string res = Path;
            var ln = this.GetParent<AnyLN>();
            // Without an AnyLN ancestor, the result is an empty string.
            if (ln == null) return "";
            var parLn = ln.Path;
            res = res.Replace(parLn, "");
            return parLn + '$' + (Buffered ? "BR" : "RP") + res;
        }

        public RptEnabled RptEnabled => SubElements.OfType<RptEnabled>().FirstOrDefault();

        public Report(string name = "", bool addOptFields = false) : base(Node61850Type.ReportControl)
        {
            Name = name;
            RptIDParam = CreateParameter<string>("", Veryfyers.tRptID);
            RptIDParam.Name = "RptID";
            ConfRevParam = CreateParameter<uint>(0);
            BufferedParam = CreateParameter<bool>(false);
            BufTimeParam = CreateParameter<uint>(0);
            IndexedParam = CreateParameter<bool>(false);

            // Otherwise no OptFields child exists until AddOptFields is called.
            if (addOptFields) AddOptFields();

            // Runs after OptFields is added, so its descriptors get merged.
            UpdateProperties();
        }

        public static Report GetReportControl(CidReportControl elem)
        {
            // Copies attributes only; no OptFields, RptEnabled or other child is created from
            // elem, and a null elem throws NullReferenceException.
            var rc = new Report()
            {
                Desc = elem.desc,
                Name = elem.name,
                datSet = elem.datSet,
                IntgPd = elem.intgPd,
                RptID = elem.rptID,
                ConfRev = elem.confRev,
                Buffered = elem.buffered,
                BufTime = elem.bufTime,
                Indexed = elem.indexed,
            };
            return rc;
        }

        public void AddOptFields()
        {
            AddElement(new OptFields());
        }

        public override void UpdateProperties()
        {
            base.UpdateProperties();

            AddReplaceProperty(new PropParameter(this, "rptID", o => {
                try
                {
                    RptID = (string)o;
                }
                catch
                {
                    return false;
                }
                return true;
            }, () => RptID, RptID.GetType()));
            AddReplaceProperty(new PropParameter(this, "confRev", o => {
                try
                {
                    // This is an unboxing cast: a boxed int such as 5 is not a uint, so it throws
                    // and the setter returns false.
                    ConfRev = (uint)o;
                }
                catch
                {
                    return false;
                }
                return true;
            }, () => ConfRev, ConfRev.GetType()));
            AddReplaceProperty(new PropParameter(this, "buffered", o => {
                try
                {
                    Buffered = (bool)o;
                }
                catch
                {
                    return false;
                }
                return true;
            }, () => Buffered, Buffered.GetType()));
            AddReplaceProperty(new PropParameter(this, "bufTime", o => {
                try
                {
                    BufTime = (uint)o;
                }
                catch
                {
                    return false;
                }
                return true;
            }, () => BufTime, BufTime.GetType()));
            AddReplaceProperty(new PropParameter(this, "indexed", o => {
                try
                {
                    Indexed = (bool)o;
                }
                catch
                {
                    return false;
                }
                return true;
            }, () => Indexed, Indexed.GetType()));

            // Descriptors from this class or the base that still have no category are grouped
            // under "!" + Name; for a report named rcb1 that is "!rcb1".
            PropertiesParam.Where(x => string.IsNullOrEmpty(x.Category))
                .ToList().ForEach(x => x.Category = "!" + Name);

            var useRptEnaProp = new PropParameter(this, "Use RptEnabled", o => {
                try
                {
                    UseRptEnabled = (bool)o;
                }
                catch
                {
                    return false;
                }
                return true;
            }, () => UseRptEnabled, typeof(bool))
            { Category = "!RptEnabled" };
            // The reference is kept in a public property so the toggle descriptor stays reachable.
            AddReplaceProperty(UseRptEnabledProperty = useRptEnaProp);

            var rptEnabled = SubElements.OfType<RptEnabled>().FirstOrDefault();
            // RptEnabled and OptFields descriptors are added after the category pass, so it does
            // not rename them.
            rptEnabled?.PropertiesParam.ForEach(AddReplaceProperty);

            var optFields = SubElements.OfType<OptFields>().FirstOrDefault();
            optFields?.PropertiesParam.ForEach(AddReplaceProperty);

            OnPropChanged();
        }

        public override CidBase PackToCid()
        {
            var report = new CidReportControl(null);
            // The typed overload's return value is ignored, and the same node is returned.
            PackToCid(report);
            return report;
        }

        public override CidBase PackToCid(CidBase cid)
        {
            var cidReport = cid as CidReportControl;
            // A target that is not a CidReportControl yields null rather than an exception.
            if (cidReport == null)
                return null;
            cidReport.rptID = RptID;
            cidReport.confRev = ConfRev;
            cidReport.buffered = Buffered;
            cidReport.bufTime = BufTime;
            cidReport.indexed = Indexed;
            return base.PackToCid(cidReport);
        }
    }
}
