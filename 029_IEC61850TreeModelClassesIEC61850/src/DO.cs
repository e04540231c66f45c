/*
 * Represents an IEC 61850 data object node in the tree model. It is built from a CID instance
 * (DOI) together with its DO type, can be cloned, exposes editable properties, and packs back into
 * a CidDoi. GetDO creates the node and then walks the type's attributes: struct attributes become
 * SDI children and the rest become attribute children. It then adds sub-data objects, resolving
 * each one's type by id in the enclosing Cid. The library definition is found through the parent
 * logical node's class. That definition drives removal rules, class checks and child sort order.
 * Adding the DO, or adding deadband or range children to it, can trigger further elements or
 * container notifications.
 */
using System;
using System.Linq;
using MementoMaster.Classes;
using MementoMaster.Interfaces;
using IEC61850.Cid;
using IEC61850.Types;
using IEC61850TreeModel.Enums;
using IEC61850TreeModel.Intefaces;
using static IEC61850.CidEnums;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public sealed class DO : UnNaming, ICdc
    {
        /// <summary>
        /// Joins the parent path with "$". For example, parent "LD1/LLN0" and name "Mod" give
        /// "LD1/LLN0$Mod". A DO with no parent has an empty path.
        /// </summary>
        public override string Path => (Parent != null) ? (Parent.Path + "$" + Name) : "";

        /// <summary>
        /// Created in CreateParams, so Ix reads and writes depend on that having run first.
        /// </summary>
        public Parameter<uint> IxParam;

        public uint Ix
        {
            get { return IxParam.Value; }
            set { IxParam.Value = value; }
        }

        public Parameter<string> TypeParam;

        public CDCEnum Cdc { get; set; }                     // Common data class

        public string LibType { get; set; }

        public string FinalType { get; set; }

        public Parameter<string> AccessControlParam;

        /// <summary>
        /// Derived from Path by turning '/' and '$' into '.', so "LD1/LLN0$Mod" becomes
        /// "LD1.LLN0.Mod". Assignments are ignored.
        /// </summary>
        public string Type
        {
            get { return Path.Replace('/', '.').Replace('$', '.'); }
            set { }
        }

        public string AccessControl
        {
            get { return AccessControlParam.Value; }
            set { AccessControlParam.Value = value; }
        }

        /// <summary>
        /// Every constructor calls this before touching Ix or AccessControl, because those
        /// properties dereference the parameters created here.
        /// </summary>
        private void CreateParams()
        {
            NameParam.ValueVerifyer = Veryfyers.tDataName;
            IxParam = CreateParameter(0u);
            AccessControlParam = CreateParameter("", Veryfyers.normalizedString);
            AccessControlParam.Name = "AccessControl";
        }

        public DO() : base(Node61850Type.DO)
        {
            CreateParams();
            UpdateProperties();
        }

        /// <summary>
        /// Copies only Ix, AccessControl, Cdc and LibType from the source node. Child elements are
        /// not copied here; Clone adds them afterwards.
        /// </summary>
        public DO(DO node) : base(node)
        {
            CreateParams();
            UpdateProperties();
            NameParam.ValueVerifyer = Veryfyers.tDataName;
            Ix = node.Ix;
            AccessControl = node.AccessControl;
            Cdc = node.Cdc;
            LibType = node.LibType;
        }

        public override BaseElement61850 Clone()
        {
            var doElem = new DO(this);
            CloneChilds(doElem);
            return doElem;
        }

        /// <summary>
        /// doi may be null when only the type is known. In that case the name comes from the DO
        /// definition, Desc and AccessControl are empty, and Ix is 0. Cdc is set only when the DO
        /// type resolved.
        /// </summary>
        public DO(CidDoi doi, CidDo _do) : this()
        {
            Desc = doi?.desc ?? string.Empty;
            Name = doi?.name ?? _do.name;
            Ix = (uint)(doi?.ix ?? 0);
            if (_do.DOType != null)
                Cdc = _do.DOType.cdc;
            AccessControl = doi?.accessControl ?? string.Empty;
        }

        /// <summary>
        /// Builds the DO and its whole subtree. When the DO type is unresolved, the result has no
        /// children.
        /// </summary>
        public static DO GetDO(CidDoi doi, CidDo _do)
        {
            var res = new DO(doi, _do);

            if (_do.DOType != null)
            {
                _do.DOType.DaList.ForEach(da =>
                {
                    // Struct attributes become SDI nodes, with their dchg, qchg and dupd triggers
                    // copied from the type. The matching instance SDI is looked up by name and may
                    // be null.
                    if (da.bType == BType.Struct)
                    {
                        var sdi = doi?.SdiList.FirstOrDefault(x => x.name == da.name);
                        var sdiObj = SDI.GetSDI(sdi, da);
                        sdiObj.Dchg = da.dchg;
                        sdiObj.Qchg = da.qchg;
                        sdiObj.Dupd = da.dupd;
                        res.AddElement(sdiObj);
                    }
                    else
                    {
                        var dai = doi?.DaiList.FirstOrDefault(x => x.name == da.name);
                        res.AddElement(Attribute61850.GetDA(dai, da));
                    }
                });

                // The enclosing Cid is needed to find each sub-data object's DOType by its type
                // id.
                var cid = _do.GetParent<Cid>();
                _do.DOType.SdoList.ForEach(sdo =>
                {
                    var sdi = doi?.SdiList.FirstOrDefault(x => x.name == sdo.name);
                    // If an instance exists but has no SDI for this sub-data object, it is
                    // skipped. With no instance at all, every sub-data object in the type is
                    // created.
                    if (sdi == null && doi != null) return;
                    CidDoType dat = cid.AllChilds.OfType<CidDoType>().FirstOrDefault(x => x.id == sdo.type);
                    var sdoObj = SDI.GetSDI(sdi, dat);
                    sdoObj.Name = sdo.name;
                    sdoObj.Desc = sdo.desc;
                    res.AddElement(sdoObj);
                });
            }
            return res;
        }

        public bool UseNumericSuffix => DoClass?.UseNumericSuffix ?? false;

        /// <summary>
        /// Non-mandatory DOs (Necessity other than "M") can always be removed. A mandatory DO is
        /// removable only under a numeric-suffix scheme and only when its name differs from the
        /// class name plus SInst, where SInst 0 adds nothing. For example, with class "Ind" and
        /// SInst 1, "Ind1" stays and "Ind2" can be removed. A null DoClass makes UseNumericSuffix
        /// false, so doClass is never dereferenced.
        /// </summary>
        public override bool CanBeRemoved
        {
            get
            {
                if (Necessity != "M") return true;
                Lib61850DO doClass = DoClass;
                return UseNumericSuffix && Name != doClass.Name + (doClass.SInst == 0 ? string.Empty : doClass.SInst.ToString());
            }
        }

        /// <summary>
        /// Empty when no library definition matches, which makes every Is* check below false.
        /// </summary>
        public string DoClassName
        {
            get
            {
                Lib61850DO doClass = DoClass;
                return doClass == null ? string.Empty : doClass.Name;
            }
        }

        public bool IsLEDRs => DoClassName.Equals("LEDRs");

        public bool IsRcdTrg => DoClassName.Equals("RcdTrg");

        public bool IsDPCSO => DoClassName.Equals("DPCSO");

        public bool IsPos => DoClassName.Equals("Pos");

        /// <summary>
        /// SPCSO1 and SPCSO2 share the class name, so the instance name tells them apart.
        /// </summary>
        public bool IsSPCSO1 => DoClassName.Equals("SPCSO") && Name == "SPCSO1";

        public bool IsSPCSO2 => DoClassName.Equals("SPCSO") && Name == "SPCSO2";

        public bool IsPhyHealth => DoClassName.Equals("PhyHealth");

        public bool IsNamPlt => DoClassName.Equals("NamPlt");

        public bool IsLoc => DoClassName.Equals("Loc");

        public bool IsLockey => DoClassName.Equals("Lockey");

        public bool IsLocSta => DoClassName.Equals("LocSta");

        public bool IsSelOpn => DoClassName.Equals("SelOpn");

        public bool IsSelCls => DoClassName.Equals("SelCls");

        public bool IsOpCnt => DoClassName.Equals("OpCnt");

        public bool IsSumSwARs => DoClassName.Equals("SumSwARs");

        public bool IsCBOpCap => DoClassName.Equals("CBOpCap");

        public bool IsSwTyp => DoClassName.Equals("SwTyp");

        public bool IsSwOpCap => DoClassName.Equals("SwOpCap");

        /// <summary>
        /// Only MV and CMV library types enable the deadband/range notification in AddElement.
        /// </summary>
        public bool IsRangeCDbSupport => LibType == "MV" || LibType == "CMV";

        /// <summary>
        /// Finds the library LN type whose class matches the parent LN, then the DO by this node's
        /// name. Returns null when the library has no LN types or nothing matches.
        /// </summary>
        public Lib61850DO DoClass
        {
            get
            {
                AnyLN ln = GetParent<AnyLN>();
                return Lib61850.Library.LnTypes
                    ?.FirstOrDefault(x => x.LnClass == ln.LnClass)
                    ?.GetDoTypeByName(Name);
            }
        }

        /// <summary>
        /// Always passes true to the base hash regardless of consideringName. Mixing in the class
        /// name and CDC makes otherwise identical structures hash differently.
        /// </summary>
        public override int GetTypeHash(bool consideringName)
        {
            string str = base.GetTypeHash(true) + DoClassName + Cdc;
            return str.GetHashCode();
        }

        /// <summary>
        /// NodeType, Name, Type and CDC have null setters, so they are read-only. The Ix and
        /// AccessControl setters return false when the cast fails; for example, a boxed int given
        /// to Ix throws on the uint unbox.
        /// </summary>
        public override void UpdateProperties()
        {
            base.UpdateProperties();
            AddReplaceProperty(new PropParameter(this, "NodeType", null, () => "DO", typeof(string)));
            AddReplaceProperty(new PropParameter(this, "Name", null, () => Name, Name.GetType()));
            AddReplaceProperty(new PropParameter(this, "Ix", o =>
            {
                try
                {
                    Ix = (uint)o;
                }
                catch { return false; }
                return true;
            }, () => Ix, Ix.GetType()));
            AddReplaceProperty(new PropParameter(this, "AccessControl", o =>
            {
                try
                {
                    AccessControl = (string)o;
                }
                catch { return false; }
                return true;
            }, () => AccessControl, AccessControl.GetType()));
            AddReplaceProperty(new PropParameter(this, "Type", null, () => Type, Type.GetType()));
            AddReplaceProperty(new PropParameter(this, "CDC", null, () => Cdc, Cdc.GetType()));

            OnPropChanged();
        }

        public override CidBase PackToCid()
        {
            var doi = new CidDoi(null);
            return PackToCid(doi);
        }

        /// <summary>
        /// Accepts only a CidDoi and throws ArgumentException otherwise. Own fields are written
        /// before the base packs the children.
        /// </summary>
        public override CidBase PackToCid(CidBase cid)
        {
            var doi = cid as CidDoi;
            if (doi == null)
                throw new ArgumentException();

            doi.name = Name;
            doi.ix = Ix;
            doi.accessControl = AccessControl;

            return base.PackToCid(cid);
        }

        /// <summary>
        /// A child's index is its position in the library DO type's DList, matched by LibType and
        /// then by child name. The result is -1 when the library, the type or the name is missing.
        /// </summary>
        public override int GetSortIndex(BaseElement61850 elem)
        {
            if (Library == null) return -1;
            Lib61850DOType doType = Library.DoTypes.FirstOrDefault(x => x.Id == LibType);
            if (doType == null) return -1;
            Lib61850Type dElem = doType.DList.FirstOrDefault(x => x.Name == elem.Name);
            if (dElem == null) return -1;
            return doType.DList.IndexOf(dElem);
        }

        /// <summary>
        /// A LEDRs DO under LN0 gets an Ena0 control entry on the LN. A RcdTrg DO under a recorder
        /// LN gets a Rcd control entry.
        /// </summary>
        public override void AfterAdded()
        {
            base.AfterAdded();
            AnyLN ln = Parent as AnyLN;
            if (ln is LN0 && IsLEDRs)
                ln.AddElement(new ControlPrivate() { Path = Name, TypeControl = ControlTypes.Ena0 });
            else if (ln != null && ln.IsRDRE && IsRcdTrg)
                ln.AddElement(new ControlPrivate() { Path = Name, TypeControl = ControlTypes.Rcd });

            // A NamPlt DO under LN0 gets a configRev child built from the library type when it has
            // none yet.
            if (ln is LN0 && IsNamPlt)
            {
                Attribute61850 configRevAttr = SubElements.OfType<Attribute61850>().FirstOrDefault(x => x.IsConfigRev);
                var namePltType = Lib61850.Library.GetDoTypeById(DoClass?.Class);
                if (configRevAttr == null && namePltType != null)
                {
                    var configRevType = namePltType.DList.FirstOrDefault(x => x.Name == "configRev");
                    if (configRevType != null)
                    {
                        BaseElement61850 configRevElem = IEC61850StructureBuilder.CreateDA_SDI(configRevType);
                        AddElement(configRevElem);
                    }
                }
            }
        }

        public override void AddElement(BaseElement61850 element)
        {
            base.AddElement(element);
            // After the normal add, the device container is notified, but only when this DO
            // supports deadbands and the new element is a db/dbRef attribute or a rangeC SDI.
            if (IsRangeCDbSupport && (element as Attribute61850 is var attr && (attr != null && (attr.IsDb || attr.IsDbRef) || element as SDI is var sdi && sdi != null && sdi.IsRangeC)))
            {
                DevContainer devContainer = GetParent<DevContainer>();
                devContainer?.OnElementAdded(this, element);
            }
        }
    }
}
