/*
 * Sampled value control block in the tree model. Each SV attribute lives in its own Parameter, is
 * exposed through a plain property and is listed by UpdateProperties. Constructors build the
 * parameters first and register properties last. GetSvControl turns a parsed
 * CidSampledValueControl into a node. PackToCid writes the node back, adding an SmvOpts child for
 * four option flags before the inherited chain fills name, description, data set and revision.
 */
using IEC61850;
using IEC61850.Cid;
using static IEC61850.CidEnums;

using IEC61850TreeModel.Enums;

using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project {
    public sealed class SVControl : tControlWithIEDName {
        /// <summary>
        /// Every property below reads or writes .Value of its Parameter field, so CreateParams has
        /// to run before any of them is touched; until then the field is null and access throws
        /// NullReferenceException.
        /// </summary>
        public Parameter<bool> MulticastParam;
        public Parameter<uint> SmpRateParam;
        public Parameter<SmpMod> SmpModParam;
        public Parameter<uint> NofASDUParam;
        public Parameter<string> SmvIdParam;
        public Parameter<bool> RefreshTimeParam;
        public Parameter<bool> SampleRateParam;
        public Parameter<bool> DataSetParam;
        public Parameter<bool> SecurityParam;
        public Parameter<bool> DataRefParam;

        public bool Multicast {
            get { return MulticastParam.Value; }
            set { MulticastParam.Value = value; }
        }
        public uint SmpRate {
            get { return SmpRateParam.Value; }
            set { SmpRateParam.Value = value; }
        }
        public SmpMod SmpMod {
            get { return SmpModParam.Value; }
            set { SmpModParam.Value = value; }
        }
        public uint NofASDU {
            get { return NofASDUParam.Value; }
            set { NofASDUParam.Value = value; }
        }


	    public string SmvId { 
		    get{ return SmvIdParam.Value; }
		    set{ SmvIdParam.Value = value;}
	    }


        public bool RefreshTime {
            get { return RefreshTimeParam.Value; }
            set { RefreshTimeParam.Value = value; }
        }
        public bool SampleRate {
            get { return SampleRateParam.Value; }
            set { SampleRateParam.Value = value; }
        }
        public bool DataSet {
            get { return DataSetParam.Value; }
            set { DataSetParam.Value = value; }
        }
        public bool Security {
            get { return SecurityParam.Value; }
            set { SecurityParam.Value = value; }
        }
        public bool DataRef {
            get { return DataRefParam.Value; }
            set { DataRefParam.Value = value; }
        }

        public Parameter<bool> SampleSynchronizedParam;
        public bool SampleSynchronized {
            get { return SampleSynchronizedParam.Value; }
            set { SampleSynchronizedParam.Value = value; }
        }

        /// <summary>
        /// Declared new, not override, so it hides tControlWithIEDName.UpdateProperties. A call
        /// through a base-typed reference runs only the inherited chain and adds none of these SV
        /// entries. It runs that chain first, then adds or replaces its own entries.
        /// </summary>
        public new void UpdateProperties() {
            base.UpdateProperties();

            // No setter delegate is passed, and the getter always returns the constant text
            // "SVControl".
            AddReplaceProperty(new PropParameter(this, "NodeType", null,
                () => "SVControl", typeof(string)));
            // Each setter casts the incoming object and reports failure instead of throwing. A
            // boxed int 5 sent to SmpRate fails to unbox as uint, the catch returns false and the
            // value stays unchanged. The type argument comes from GetType() on the current value,
            // so Name and SmvId must be non-null here.
            AddReplaceProperty(new PropParameter(this, "Name", o => { try{ Name = (string)o; } catch { return false; } return true; },
                () => Name, Name.GetType()));
            AddReplaceProperty(new PropParameter(this, "SmvId", o => { try { SmvId = (string)o; } catch { return false; } return true; },
                () => SmvId, SmvId.GetType()));
            AddReplaceProperty(new PropParameter(this, "SmpRate", o => { try { SmpRate = (uint) o; } catch { return false; } return true; },
                () => SmpRate, SmpRate.GetType()));
            AddReplaceProperty(new PropParameter(this, "Multicast", o => { try { Multicast = (bool) o; } catch { return false; } return true; },
                () => Multicast, Multicast.GetType()));
            AddReplaceProperty(new PropParameter(this, "NofASDU", o => { try { NofASDU = (uint) o; } catch { return false; } return true; },
                () => NofASDU, NofASDU.GetType()));
            AddReplaceProperty(new PropParameter(this, "SmpMod", o => { try { SmpMod = (SmpMod) o; } catch { return false; } return true; },
                () => SmpMod, SmpMod.GetType()));

            // The SmvOpts$ prefix ties these four keys to the option flags that PackToCid writes
            // into the SmvOpts child.
            AddReplaceProperty(new PropParameter(this, "SmvOpts$RefreshTime", o => { try { RefreshTime = (bool) o; } catch { return false; } return true; },
                () => RefreshTime, RefreshTime.GetType()));
            AddReplaceProperty(new PropParameter(this, "SmvOpts$SampleRate", o => { try { SampleRate = (bool) o; } catch { return false; } return true; },
                () => SampleRate, SampleRate.GetType()));
            AddReplaceProperty(new PropParameter(this, "SmvOpts$DataSet", o => { try { DataSet = (bool) o; } catch { return false; } return true; },
                () => DataSet, DataSet.GetType()));
            AddReplaceProperty(new PropParameter(this, "SmvOpts$Security", o => { try { Security = (bool) o; } catch { return false; } return true; },
                () => Security, Security.GetType()));
        }

        /// <summary>
        /// Defaults: SmvId is empty and checked by the normalizedString verifier; Multicast and
        /// SampleRate are true; every other flag is false; SmpRate and NofASDU are 0; SmpMod takes
        /// its zero value.
        /// </summary>
        private void CreateParams() {
            SmvIdParam = CreateParameter("", IEC61850.Types.Veryfyers.normalizedString);
            SmvIdParam.Name = "SmvId";
            MulticastParam = CreateParameter(true);
            SmpRateParam = CreateParameter(0U);
            NofASDUParam = CreateParameter(0U);
            SmpModParam = CreateParameter(default(SmpMod));
            RefreshTimeParam = CreateParameter(false);
            DataSetParam = CreateParameter(false);
            SecurityParam = CreateParameter(false);
            DataRefParam = CreateParameter(false);
            SampleSynchronizedParam = CreateParameter(false);
            SampleRateParam = CreateParameter(true);
        }

        public SVControl() : base(Node61850Type.SampledValueControl) {
            CreateParams();
            UpdateProperties();
        }

        /// <summary>
        /// Fresh parameters are created first so the setters below have targets; then the values
        /// are copied one by one and the property list is built.
        /// </summary>
        public SVControl(SVControl node) : base(node) {
            CreateParams();
            SmvId = node.SmvId;
            Multicast = node.Multicast;
            SmpRate = node.SmpRate;
            NofASDU = node.NofASDU;
            SmpMod = node.SmpMod;

            RefreshTime = node.RefreshTime;
            DataSet = node.DataSet;
            Security = node.Security;
            DataRef = node.DataRef;
            SampleRate = node.SampleRate;
            UpdateProperties();
        }

        /// <summary>
        /// Copies this node's own values through the copy constructor; unlike TrgOps.Clone, it does
        /// not call CloneChilds.
        /// </summary>
        public override BaseElement61850 Clone() {
            SVControl el = new SVControl(this);
            return el;
        }

        /// <summary>
        /// Starts from a new, empty CidSampledValueControl and hands it to the overload below.
        /// </summary>
        public override CidBase PackToCid() {
            CidSampledValueControl elem = new CidSampledValueControl(null);
            return PackToCid(elem);
        }
        /// <summary>
        /// Any other Cid type throws ArgumentException. Scalar attributes go on elem directly, the
        /// four flags on a new CidSmvOpts child added to it, and base.PackToCid fills the inherited
        /// fields and returns the result.
        /// </summary>
        public override CidBase PackToCid(CidBase cid) {
            CidSampledValueControl elem = cid as CidSampledValueControl;
            if (elem == null)
                throw new System.ArgumentException();

            elem.smvID = SmvId;
            elem.multicast = Multicast;
            elem.smpRate = SmpRate;
            elem.nofASDU = NofASDU;
            elem.smpMod = SmpMod;

            CidSmvOpts td = new CidSmvOpts(null);
            td.refreshTime = RefreshTime;
            td.sampleRate = SampleRate;
            td.dataSet = DataSet;
            td.security = Security;
            elem.AddChild(td);
            return base.PackToCid(cid);
        }

        /// <summary>
        /// The initializer runs after the default constructor, so parameters and entries already
        /// exist, and the entries' getters then show the loaded values. Setting datSet rather than
        /// DataSetName skips OnLinkInnerObject, so DatSet stays null until that method runs.
        /// </summary>
        public static SVControl GetSvControl(CidSampledValueControl elem) {
            SVControl el = new SVControl {
                Name = elem.name,
                Desc = elem.desc,
                ConfRev = elem.confRev,
                datSet = elem.datSet,

                SmvId = elem.smvID,
                Multicast = elem.multicast,
                SmpRate = elem.smpRate,
                NofASDU = elem.nofASDU,
                SmpMod = elem.smpMod,
                RefreshTime = elem.SmvOpts.refreshTime,
                SampleRate = elem.SmvOpts.sampleRate,
                DataSet = elem.SmvOpts.dataSet,
                Security = elem.SmvOpts.security
            };
            return el;
        }
    }
}
