/*
 * Trigger-option flags of a control block: six booleans, each held in a Parameter, wrapped by a
 * property and listed under the "!TrgOps" category. GetTrgOps reads a parsed CidTrgOps into a node
 * and PackToCid writes the flags back. tControlWithTriggerOpt merges this node's property entries
 * into its own list.
 */
using System;

using IEC61850.Cid;

using IEC61850TreeModel.Enums;

using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project {
    public class TrgOps : BaseElement61850 {
        /// <summary>
        ///     dchg
        /// </summary>
        public Parameter<bool> DchgParam;
        /// <summary>
        ///     qchg
        /// </summary>
        public Parameter<bool> QchgParam;
        /// <summary>
        ///     dupd
        /// </summary>
        public Parameter<bool> DupdParam;
        /// <summary>
        ///     period
        /// </summary>
        public Parameter<bool> PeriodParam;
        /// <summary>
        ///     GI
        /// </summary>
        public Parameter<bool> GiParam;
        /// <summary>
        /// Backs the includeAll flag like the five above; it defaults to false.
        /// </summary>
        public Parameter<bool> IncludeAllParam;

        /// <summary>
        /// Handles to the entries UpdateProperties creates. Each call replaces them with new
        /// objects, so references cached elsewhere go stale after a rebuild.
        /// </summary>
        public PropParameter DchgProperty { get; private set; }
        public PropParameter QchgProperty { get; private set; }
        public PropParameter DupdProperty { get; private set; }
        public PropParameter PeriodProperty { get; private set; }
        public PropParameter GiProperty { get; private set; }
        public PropParameter IncludeAllProperty { get; private set; }

        /// <summary>
        ///     dchg
        /// </summary>
        public bool Dchg {
            get { return DchgParam.Value; }
            set { DchgParam.Value = value; }
        }

        /// <summary>
        ///     qchg
        /// </summary>
        public bool Qchg {
            get { return QchgParam.Value; }
            set { QchgParam.Value = value; }
        }

        /// <summary>
        ///     dupd
        /// </summary>
        public bool Dupd {
            get { return DupdParam.Value; }
            set { DupdParam.Value = value; }
        }

        /// <summary>
        ///     period
        /// </summary>
        public bool Period {
            get { return PeriodParam.Value; }
            set { PeriodParam.Value = value; }
        }

        /// <summary>
        ///     GI
        /// </summary>
        public bool Gi {
            get { return GiParam.Value; }
            set { GiParam.Value = value; }
        }

        public bool IncludeAll {
            get { return IncludeAllParam.Value; }
            set { IncludeAllParam.Value = value; }
        }

        /// <summary>
        /// Gi defaults to true and the other five flags to false.
        /// </summary>
        public TrgOps()
            : base(Node61850Type.TrgOps) {
            CreateParams();
            UpdateProperties();
        }

        void CreateParams() {
            DchgParam = CreateParameter(false);
            QchgParam = CreateParameter(false);
            DupdParam = CreateParameter(false);
            PeriodParam = CreateParameter(false);
            GiParam = CreateParameter(true);
            IncludeAllParam = CreateParameter(false);
        }

        /// <summary>
        /// UpdateProperties runs before the values are copied. This works because every entry's
        /// getter reads the live property, and the setters below write into this node's own
        /// parameters.
        /// </summary>
        public TrgOps(TrgOps node)
            : base(node) {
            CreateParams();
            UpdateProperties();
            Dchg = node.Dchg;
            Qchg = node.Qchg;
            Dupd = node.Dupd;
            Period = node.Period;
            Gi = node.Gi;
            IncludeAll = node.IncludeAll;
        }

        /// <summary>
        /// Unlike SVControl.Clone, this also hands the copy to CloneChilds.
        /// </summary>
        public override BaseElement61850 Clone() {
            TrgOps el = new TrgOps(this);
            CloneChilds(el);
            return el;
        }

        /// <summary>
        /// The initializer overwrites all six defaults, including Gi's true, with the parsed
        /// values.
        /// </summary>
        public static TrgOps GetTrgOps(CidTrgOps elem) {
            TrgOps el = new TrgOps {
                Dchg = elem.dchg,
                Qchg = elem.qchg,
                Dupd = elem.dupd,
                Period = elem.period,
                Gi = elem.gi,
                IncludeAll = elem.includeAll
            };
            return el;
        }

        /// <summary>
        /// Clears the list and does not call base.UpdateProperties, so the node ends with exactly
        /// these six entries, keyed by lower-case names such as "dchg". A non-bool value fails the
        /// cast and makes the setter return false. SetCategory runs after all six are added, and
        /// its text matches the category tControlWithTriggerOpt gives its "Use TrgOps" entry.
        /// </summary>
        public override void UpdateProperties() {
            PropertiesParam.Clear();
            // A single local is reused for each entry: it is stored in the matching handle
            // property and then registered.
            PropParameter trgProperty;
            DchgProperty = trgProperty = new PropParameter(this, "dchg", o => { try { Dchg = (bool) o; } catch { return false; } return true; },
                () => Dchg, Dchg.GetType());
            AddReplaceProperty(trgProperty);

            QchgProperty = trgProperty = new PropParameter(this, "qchg", o => { try { Qchg = (bool)o; } catch { return false; } return true; },
                () => Qchg, Qchg.GetType());
            AddReplaceProperty(trgProperty);
            DupdProperty = trgProperty = new PropParameter(this, "dupd", o => { try { Dupd = (bool) o; } catch { return false; } return true;  },
                () => Dupd, Dupd.GetType());
            AddReplaceProperty(trgProperty);
            PeriodProperty = trgProperty = new PropParameter(this, "period", o => { try { Period = (bool) o; } catch { return false; } return true; },
                () => Period, Period.GetType());
            AddReplaceProperty(trgProperty);
            GiProperty = trgProperty = new PropParameter(this, "gi", o => { try { Gi = (bool) o; } catch { return false; } return true; }, () => Gi,
                Gi.GetType());
            AddReplaceProperty(trgProperty);
            IncludeAllProperty = trgProperty = new PropParameter(this, "includeAll", o => { try { IncludeAll = (bool) o; } catch { return false; } return true; },
                () => IncludeAll, IncludeAll.GetType());
            AddReplaceProperty(trgProperty);
            SetCategory("!TrgOps");
        }
        /// <summary>
        /// Creates a new empty CidTrgOps and has the overload below fill it.
        /// </summary>
        public override CidBase PackToCid() {
            CidTrgOps elem = new CidTrgOps(null);
            return PackToCid(elem);
        }

        /// <summary>
        /// Throws ArgumentException for any other Cid type; otherwise copies the six flags and lets
        /// the base class finish.
        /// </summary>
        public override CidBase PackToCid(CidBase cid) {
            CidTrgOps elem = cid as CidTrgOps;
            if (elem == null)
                throw new ArgumentException();
            elem.dchg = Dchg;
            elem.qchg = Qchg;
            elem.dupd = Dupd;
            elem.period = Period;
            elem.gi = Gi;
            elem.includeAll = IncludeAll;
            return base.PackToCid(cid);
        }
    }
}
