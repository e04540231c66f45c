/*
 * Represents one data attribute in an IEC 61850 tree. It classifies the attribute by name, path
 * suffix, concrete subclass and functional constraint, holds trigger flags and addressing
 * parameters, and converts to and from the CID model. The static GetDA factories take a CidDa, or
 * a CidBda wrapped into one, plus an optional CidDai instance. They choose a concrete subclass by
 * bType, load one value per group from the instance, and then copy addressing and type settings.
 * Setting Fc, Dchg, Qchg or Dupd pushes the same value into every Attribute61850 child, so the
 * members of a structured attribute stay in step. The base SetValue and GetValue store nothing;
 * subclasses do the conversion.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850.Types;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;
using MementoMaster.Interfaces;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public abstract class Attribute61850 : UnNaming
    {
        /// <summary>
        /// Name given to the value PropParameter that ValueAttribute&lt;T&gt; and EDAttribute build
        /// in UpdateProperties.
        /// </summary>
        protected const string propValueName = "propValue";

        /// <summary>
        /// Stays null until a subclass's UpdateProperties builds it; the base SetValue overloads
        /// only test whether its setters exist.
        /// </summary>
        public PropParameter PropValueParam { get; set; }

        /// <summary>
        /// Created in CreateParams, so it is set after either constructor; it backs IsLinked and
        /// through that Node61850Type.
        /// </summary>
        public Parameter<bool> IsLinkedParam;

        private FCEnum _fc;

        /// <summary>
        /// Whether an entry (FCDA) of a data set of this server points at this attribute.
        /// </summary>
        public bool IsDataSetItem => GetParent<Server>()?.GetAllSubElements<FCDA>().Any(x => x.Node == this) ?? false;

        /// <summary>
        /// Tells whether the attribute may be linked. Matching control values are granted first,
        /// then state values of certain data objects and whole counter objects are refused.
        /// Otherwise only ST or MX attributes that are not q or t pass. Example: stVal under Pos in
        /// an XCBR with FC ST is not ctlVal, is not refused, and is ST, so the result is true.
        /// </summary>
        public bool CanLink
        {
            get
            {
                var doLn = GetParent<DO>();
                var dataClass = GetParent<AnyLN>();

                var ln = dataClass as LN;

                // This branch can only grant; a ctlVal that matches none of the combinations
                // continues to the checks below.
                if (IsCtlVal)
                {
                    var sdi = Parent as SDI;
                    // Every alternative, including the SPV common data class, also needs an LN, a
                    // DO and an Oper parent SDI.
                    if (ln != null && doLn != null && sdi != null && sdi.IsOper &&
                        (((ln.IsGAPC && doLn.IsDPCSO) || ((ln.IsXCBR || ln.IsXSWI || ln.IsCSWI) && doLn.IsPos)
                        || (ln.IsGGIO && ((doLn.IsSPCSO1 || doLn.IsSPCSO2) && ln.IsAllowControl)))
                        || doLn.Cdc == CDCEnum.SPV
                        ))
                        return true;
                }
                // These refusals apply only to stVal and need both a DO and a logical node above
                // it.
                if (IsStVal && doLn != null && dataClass != null)
                {
                    if (
                        (doLn.IsPhyHealth && dataClass.IsLPHD) ||
                        (doLn.IsLocSta || doLn.IsSelOpn) ||
                        doLn.IsSelCls //Данные атрибуты информируют о состоянии привода 
                        )
                        return false;
                }

                // Refuses any attribute of these data objects, whatever its name or FC.
                if (doLn != null && (doLn.IsOpCnt || doLn.IsSumSwARs || doLn.IsCBOpCap || doLn.IsSwOpCap))
                {
                    return false;
                }
                // Final rule: FC must be ST or MX, and quality and timestamp attributes are
                // excluded even then.
                List<FCEnum> allowFc = new List<FCEnum>
                {
                    FCEnum.ST,
                    FCEnum.MX
                };
                return allowFc.Contains(Fc) && !IsQ && !IsT;
            }
        }

        /// <summary>
        /// True for the configuration-type FCs CF, DC, SP, SV and SG, again leaving out q and t.
        /// </summary>
        public bool IsConfiguring
        {
            get
            {
                return new List<FCEnum>
                {
                    FCEnum.CF,
                    FCEnum.DC,
                    FCEnum.SP,
                    FCEnum.SV,
                    FCEnum.SG
                }.Contains(Fc) && !(IsQ || IsT);
            }
        }
        /// <summary>
        /// The name tests below also require the matching subclass, so an attribute named stVal
        /// that is not a ValueAttribute gives false.
        /// </summary>
        public bool IsStVal
        {
            get { return Name == "stVal" && this is ValueAttribute; }
        }
        public bool IsGeneral
        {
            get { return Name == "general" && this is ValueAttribute; }
        }
        public bool IsT
        {
            get { return Name == "t" && this is AttributeTimeStamp; }
        }
        public bool IsQ
        {
            get { return Name == "q" && this is AttributeQuality; }
        }

        public bool IsdU
        {
            get { return Name == "dU" && this is AttributeUnicode255; }
        }
        public bool IsCtlVal
        {
            get { return Name == "ctlVal" && this is ValueAttribute; }
        }
        public bool IsCntVal
        {
            get { return Name == "cnt" && this is ValueAttribute; }
        }
        public bool IsActVal
        {
            get { return Name == "actVal" && this is ValueAttribute; }
        }
        /// <summary>
        /// Combines name tests and path-suffix tests, so it is not the same as checking for the
        /// ValueAttribute subclass.
        /// </summary>
        public bool IsValueAttribute
        {
            get
            {
                return IsStVal || IsMagF || IsMxValF || IsAngF || IsInstMagF||IsGeneral || IsCntVal || IsActVal || IsValWTPosVal;
            }
        }
        /// <summary>
        /// The suffix tests rely on Path joining names with "$". Note that a path ending
        /// "$cVal$mag$f" also ends with "$mag$f", so IsMagF is true alongside IsCvalMagF.
        /// </summary>
        public bool IsMagF
        {
            get { return Path.EndsWith("$mag$f"); }
        }
        /// <summary>
        /// The suffix has no leading "$", so it matches posVal under any element whose name ends in
        /// "valWTr".
        /// </summary>
        public bool IsValWTPosVal
        {
            get { return Path.EndsWith("valWTr$posVal"); }
        }
        public bool IsMagI
        {
            get { return Path.EndsWith("$mag$i"); }
        }
        public bool IsMxValF
        {
            get { return Path.EndsWith("$mxVal$f"); }
        }
        public bool IsCvalMagF
        {
            get { return Path.EndsWith("$cVal$mag$f"); }
        }
        public bool IsCvalMagI
        {
            get { return Path.EndsWith("$cVal$mag$i"); }
        }
        public bool IsAngF
        {
            get { return Path.EndsWith("$ang$f"); }
        }
        public bool IsInstMagF
        {
            get { return Path.EndsWith("$instMag$f"); }
        }
        public bool IsCtlModel
        {
            get { return Name == "ctlModel" && this is EDAttribute; }
        }
        /// <summary>
        /// Needs both the Pos parent in the path and the enumerated subclass, unlike IsCtlModel,
        /// which checks only the name.
        /// </summary>
        public bool IsPosCtlModel
        {
            get { return Path.EndsWith("Pos$ctlModel") && this is EDAttribute; }
        }
        public bool IsConfigRev
        {
            get { return Name == "configRev"; }
        }
        public bool IsSwRev
        {
            get { return Name == "swRev"; }
        }
        public bool IsVendor
        {
            get { return Name == "vendor"; }
        }
        public bool IsDb => Name.Equals("db", StringComparison.InvariantCulture);

        public bool IsDbRef => Name.Equals("dbRef", StringComparison.InvariantCulture);

        /// <summary>
        /// Only SG attributes write one value per group when packed (see
        /// ValueAttribute&lt;T&gt;.PackToCid).
        /// </summary>
        public bool IsGroupSupport
        {
            get { return Fc == FCEnum.SG; }
        }

        /// <summary>
        /// Returns true only when the property parameter and its single-value setter exist;
        /// subclasses call this first as a guard before converting and storing.
        /// </summary>
        public virtual bool SetValue(object value)
        {
            return PropValueParam?.SetValue != null;
        }

        /// <summary>
        /// Same guard for the per-group setter.
        /// </summary>
        public virtual bool SetValue(object value, int i)
        {
            return PropValueParam?.SetGroupValue != null;
        }

        /// <summary>
        /// The base has no stored value; ValueAttribute&lt;T&gt; returns its Value here.
        /// </summary>
        public virtual object GetValue()
        {
            return null;
        }

        public virtual object GetValue(int i)
        {
            return null;
        }

        /// <summary>
        /// The base always reports one group and ignores assignment; ValueAttribute&lt;T&gt; maps
        /// this to its parameter's value count.
        /// </summary>
        public virtual int GroupsCount
        {
            get
            {
                return 1;
            }
            set
            {

            }
        }

        /// <summary>
        /// No-op in the base; ValueAttribute&lt;T&gt; moves the parameter's active index.
        /// </summary>
        public virtual void SetActiveGroup(int i)
        {

        }

        /// <summary>
        /// A linked attribute gets its own node type, except q and t, which keep the plain type
        /// even when IsLinked is set.
        /// </summary>
        public override Enums.Node61850Type Node61850Type
        {
            get
            {
                return IsLinked && !IsQ && !IsT ? Enums.Node61850Type.Attribute_Linked : Enums.Node61850Type.Attribute;
            }
        }

        public bool IsLinked
        {
            get { return IsLinkedParam.Value; }
            set { IsLinkedParam.Value = value; }
        }

        public virtual BType bType { get; set; }

        /// <summary>
        /// An attribute without a parent yields an empty path, not its bare name.
        /// </summary>
        public override string Path
        {
            get
            {
                return Parent != null ? Parent.Path + "$" + Name : "";
            }
        }

        /// <summary>
        /// Inserts the FC right after the logical node's path. Example: lnPath "A", Path
        /// "A$Pos$stVal" and Fc ST give "A$ST$Pos$stVal". With no AnyLN ancestor it returns an
        /// empty string, and Replace removes every occurrence of lnPath, not only the prefix.
        /// </summary>
        public string GetPathUseFC()
        {
            var path = Path;
            var ln = GetParent<AnyLN>();
            if (ln == null)
                return string.Empty;
            var lnPath = ln.Path;
            
            path = path.Replace(lnPath, string.Empty);
            return lnPath + "$" + Fc + path;
        }

        private bool _dchg;
        /// <summary>
        /// Holds the CID type name copied from da.type in GetDA. IsDbpos compares this text, not
        /// bType.
        /// </summary>
        public string Type { get; set; }

        public bool IsDbpos
        {
            get
            {
                return Type == "Dbpos";
            }
        }

        /// <summary>
        /// Each child's setter does the same, so assigning Fc to a structured attribute overwrites
        /// the FC of every nested descendant.
        /// </summary>
        public FCEnum Fc
        {
            get { return _fc; }
            set
            {
                _fc = value;

                foreach (var subElement in SubElements.OfType<Attribute61850>())
                {
                    subElement.Fc = _fc;
                }
            }
        }
        /// <summary>
        /// Dchg, Qchg and Dupd follow the same cascade, so a value set on a parent replaces
        /// whatever its children had.
        /// </summary>
        public bool Dchg
        {
            get { return _dchg; }
            set
            {
                _dchg = value;
                foreach (var subElement in SubElements.OfType<Attribute61850>())
                {
                    subElement.Dchg = _dchg;
                }
            }
        }

        private bool _qchg;
        public bool Qchg
        {
            get { return _qchg; }
            set
            {
                _qchg = value;
                foreach (var subElement in SubElements.OfType<Attribute61850>())
                {
                    subElement.Qchg = _qchg;
                }
            }
        }

        private bool _dupd;

        public bool Dupd
        {
            get { return _dupd; }
            set
            {
                _dupd = value;
                foreach (var subElement in SubElements.OfType<Attribute61850>())
                {
                    subElement.Dupd = _dupd;
                }
            }
        }

        /// <summary>
        /// Empty in the base; subclasses return a label such as "BOOL".
        /// </summary>
        public virtual string AttributeType => string.Empty;

        /// <summary>
        /// The sAddr, Ix and ValKind properties dereference their parameters, so CreateParams must
        /// run before they are used, which both constructors ensure.
        /// </summary>
        public Parameter<string> sAddrParam;
        public string sAddr
        {
            get { return sAddrParam.Value; }
            set { sAddrParam.Value = value; }
        }

        public Parameter<uint> IxParam;
        public uint Ix
        {
            get { return IxParam.Value; }
            set { IxParam.Value = value; }
        }

        public Parameter<ValKindEnum> ValKindParam;
        public ValKindEnum ValKind
        {
            get { return ValKindParam.Value; }
            set { ValKindParam.Value = value; }
        }

        /// <summary>
        /// NotSet in the base, so IsDiscreteOrAnalog is false unless a subclass overrides it;
        /// AttributeBool and EDAttribute return Discrete.
        /// </summary>
        public virtual TypeSignal TypeSignal { get { return TypeSignal.NotSet; } }
        public bool IsDiscreteOrAnalog
        {
            get { return TypeSignal == TypeSignal.Discrete || TypeSignal == TypeSignal.Analog; }
        }

        #region GetTypeHash

        /// <summary>
        /// Appends FC, bType, Type, Name and ValKind to the base hash string, which is computed
        /// without the name, and hashes the result. Name is therefore always part of the hash,
        /// whatever consideringName says.
        /// </summary>
        public override int GetTypeHash(bool consideringName)
        {
            string typeHashStr = base.GetTypeHash(false) + Fc.ToString() + bType + Type + Name + ValKind;
            return typeHashStr.GetHashCode();
        }

        #endregion

        /// <summary>
        /// Type and bType are set before CreateParams. Fc starts as NotSpecified and is normally
        /// overwritten by GetDA.
        /// </summary>
        protected Attribute61850() : base(Enums.Node61850Type.Attribute)
        {
            Type = string.Empty;
            bType = BType.NotSpecified;
            CreateParams();
            Necessity = "M";
            Fc = FCEnum.NotSpecified;
        }

        /// <summary>
        /// CreateParams must come before the sAddr, ValKind and Ix assignments because their
        /// setters write into those parameters. Child elements are copied afterwards by the
        /// subclass's Clone through CloneChilds.
        /// </summary>
        public Attribute61850(Attribute61850 attr) : base(attr)
        {
            Type = attr.Type;
            bType = attr.bType;
            CreateParams();
            Necessity = attr.Necessity;

            Fc = attr.Fc;
            Dupd = attr.Dupd;
            Dchg = attr.Dchg;
            Qchg = attr.Qchg;
            sAddr = attr.sAddr;
            ValKind = attr.ValKind;
            Ix = attr.Ix;
        }

        /// <summary>
        /// Rebuilds the property list from scratch: a read-only Path goes in through
        /// AddReplaceProperty, then FC. Subclasses call this first and append their own entries.
        /// </summary>
        public override void UpdateProperties()
        {
            PropertiesParam.Clear();
            var props = new List<PropParameter>()
            {
                new PropParameter(this, "FC", null,
                    () => Fc, Fc.GetType(), false, null, null)
            };

            AddReplaceProperty(new PropParameter(this, "Path", null, () => Path, typeof (string), false, null, null));
            PropertiesParam.AddRange(props);
        }

        void CreateParams()
        {
            sAddrParam = CreateParameter("",
                Veryfyers.normalizedString);
            sAddrParam.Name = "sAddr";
            ValKindParam = CreateParameter(ValKindEnum.NotSpecified);
            IxParam = CreateParameter(0u);
            IsLinkedParam = CreateParameter(false);
        }

        /// <summary>
        /// Fills a fresh DAI element that has no parent.
        /// </summary>
        public override CidBase PackToCid()
        {
            var cid = new CidDai(null);
            return PackToCid(cid);
        }

        /// <summary>
        /// Accepts only a CidDai and throws ArgumentException for anything else. It copies name,
        /// ix, valKind and sAddr, then lets the base fill the rest; ValueAttribute&lt;T&gt; adds
        /// Val children before calling this.
        /// </summary>
        public override CidBase PackToCid(CidBase cid)
        {
            var childCid = cid as CidDai;
            if (childCid == null)
                throw new ArgumentException();
            childCid.name = Name;
            childCid.ix = Ix;
            childCid.valKind= ValKind;
            childCid.sAddr = sAddr;
            return base.PackToCid(cid);
        }

        /// <summary>
        /// dai may be null, in which case only the type description is used and constructor
        /// defaults stay. For each value type, GroupsCount is set to the number of Val entries and
        /// entry i is loaded into group i; three entries give groups 0, 1 and 2. NotSpecified and
        /// Struct leave newDa null, and unknown types return null directly.
        /// </summary>
        public static BaseElement61850 GetDA(CidDai dai,CidDa da)
        {
            Attribute61850 newDa = null;

            switch (da.bType)
            {
                case BType.BOOLEAN:
                    newDa = new AttributeBool();
                    if (dai != null)
                    {
                        newDa.GroupsCount = dai.ValList.Count;
                    for (int i = 0; i < dai.ValList.Count; i++)
                        {
                            // A trimmed "1", or "true" in any letter case, becomes true; anything
                            // else, including null, becomes false.
                            var strBool = dai.ValList[i].value?.Trim();
                            var val = strBool == "1" || "true".Equals(strBool,StringComparison.CurrentCultureIgnoreCase);
                            newDa.SetValue(val,i);
                        }
                    }
                    break;
                case BType.Quality:
                    newDa = new AttributeQuality(FCEnum.NotSpecified);
                    break;
                case BType.Unicode255:
                    newDa = new AttributeUnicode255("");
                    if (dai != null)
                    {
                        newDa.GroupsCount = dai.ValList.Count;
                    for (int i = 0; i < dai.ValList.Count; i++)
                        {
                            var str = dai.ValList[i].value??string.Empty;
                            newDa.SetValue(str,i);
                        }
                    }
                    break;
                case BType.FLOAT32:
                    newDa = new AttributeFLOAT32(0f);
                    if (dai != null)
                    {
                        newDa.GroupsCount = dai.ValList.Count;
                        for (int i = 0; i < dai.ValList.Count; i++)
                        {
                            // A comma is turned into a point and invariant culture is used, so
                            // "1,5" and "1.5" both give 1.5 on any system locale. A null value
                            // falls back to the default.
                            float val = float.TryParse(dai.ValList[i].value?.Replace(',','.'), NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0f;
                            newDa.SetValue(val,i);
                        }
                    }
                    break;
                case BType.BTIME6:
                    newDa = new AttributeTimeStamp();
                    if (dai != null)
                    {
                        newDa.GroupsCount = dai.ValList.Count;
                        for (int i = 0; i < dai.ValList.Count; i++)
                        {
                            var str = dai.ValList[i].value??string.Empty;
                            newDa.SetValue(str,i);
                        }
                    }
                    break;
                case BType.INT8:
                    newDa = new AttributeINT8(0);
                    if (dai != null)
                    {
                        newDa.GroupsCount = dai.ValList.Count;
                        for (int i = 0; i < dai.ValList.Count; i++)
                        {
                            // As with the other numeric types, unparsable text stores zero.
                            var val = short.TryParse(dai.ValList[i].value, out var v) ? v : (short) 0;
                            newDa.SetValue(val, i);
                        }
                    }
                    break;
                case BType.INT8U:
                    newDa = new AttributeINT8((short)0);
                    if (dai !=null)
                    {
                        newDa.GroupsCount = dai.ValList.Count;
                        for (int i = 0; i < dai.ValList.Count; i++)
                        {
                            var val = byte.TryParse(dai.ValList[i].value, out var v) ? v : (byte)0;
                            newDa.SetValue(val, i);
                        }
                    }
                    break;
                case BType.INT32:
                    newDa = new AttributeINT32(0);
                    if (dai != null)
                    {
                        newDa.GroupsCount = dai.ValList.Count;
                        for (int i = 0; i < dai.ValList.Count; i++)
                        {
                            var val = Int32.TryParse(dai.ValList[i].value, out var v) ? v : 0;
                            newDa.SetValue(val,i);
                        }
                    }
                    break;
                case BType.INT32U:
                    newDa = new AttributeINT32U(0);
                    if (dai != null)
                    {
                        newDa.GroupsCount = dai.ValList.Count;
                        for (int i = 0; i < dai.ValList.Count; i++)
                        {
                            var val = UInt32.TryParse(dai.ValList[i].value, out var v) ? v : 0U;
                            newDa.SetValue(val, i);
                        }
                    }
                    break;
                case BType.INT64:
                    newDa = new AttributeINT64(0);
                    if (dai != null)
                    {
                        newDa.GroupsCount = dai.ValList.Count;
                        for (int i = 0; i < dai.ValList.Count; i++)
                        {
                            var val = Int64.TryParse(dai.ValList[i].value, out var v) ? v : 0;
                            newDa.SetValue(val, i);
                        }
                    }
                    break;
                case BType.INT128:
                    newDa = new AttributeINT128(0);
                    if (dai != null)
                    {
                        newDa.GroupsCount = dai.ValList.Count;
                        for (int i = 0; i < dai.ValList.Count; i++)
                        {
                            var val = System.Numerics.BigInteger.TryParse(dai.ValList[i].value, out var v) ? v : 0;
                            newDa.SetValue(val, i);
                        }
                    }
                    break;
                case BType.VisString32:
                case BType.VisString64:
                case BType.VisString65:
                case BType.VisString255:
                    newDa = new AttributeString("");
                    if (dai != null)
                    {
                        newDa.GroupsCount = dai.ValList.Count;
                        for (int i = 0; i < dai.ValList.Count; i++)
                        {
                            // VisString values are passed on unchanged, including null.
                            newDa.SetValue(dai.ValList[i].value,i);
                        }
                    }
                    break;
                case BType.ObjRef:
                    newDa = new AttributeObjRef("");
                    if (dai != null)
                    {
                        newDa.GroupsCount = dai.ValList.Count;
                        for (int i = 0; i < dai.ValList.Count; i++)
                        {
                            var val = dai.ValList[i].value??string.Empty;
                            newDa.SetValue(val,i);
                        }
                    }
                    break;
                case BType.Validity:
                    newDa = new AttributeValidity(Validity.Good);
                    if (dai != null)
                    {
                        newDa.GroupsCount = dai.ValList.Count;
                        for (int i = 0; i < dai.ValList.Count; i++)
                        {
                            // Parses by enum member name; text that fails to parse stores the enum
                            // value numbered 0.
                            var val = Enum.TryParse(dai.ValList[i].value, out Validity v) ? v : 0;
                            newDa.SetValue(val,i);
                        }
                    }
                    break;
                case BType.NotSpecified:
                    break;
                case BType.Struct:
                    break;
                case BType.Dbpos:
                case BType.Tcmd:
                case BType.Check:
                    // Enum entries come from the DA's own EnumType when present, otherwise from
                    // the library enum whose Id equals the bType name. If neither exists the list
                    // is empty, and every later SetValue on the EDAttribute returns false.
                    var enumSource = Lib61850.Library.Enums.FirstOrDefault(x => x.Id == da.bType.ToString());
                    var list = new List<KeyValuePair<int, string>>();
                    if (da.EnumType != null)
                        list.AddRange(da.EnumType.EnumValList.Select(x => new KeyValuePair<int, string>(x.ord, x.value)));
                    else if (enumSource != null)
                        list.AddRange(enumSource.Values.Select(x => new KeyValuePair<int, string>(x.Ord, x.Val)));
                    newDa = new EDAttribute(list);
                    if (dai != null)
                    {
                        newDa.GroupsCount = dai.ValList.Count;
                        for (int i = 0; i < dai.ValList.Count; i++)
                        {
                            var val = dai.ValList[i].value;
                            newDa.SetValue(val, i);
                        }
                    }
                    break;
                default:
                    return null;
            }
            // Reached for NotSpecified and Struct, which create no attribute.
            if (newDa == null)
                return null;
            // Addressing comes from the instance first. A valKind given on the type description
            // overrides the instance's value further down.
            if (dai != null)
            {
                newDa.ValKind = dai.valKind;
                newDa.sAddr = dai.sAddr;
                newDa.Ix = dai.ix;
            }
            newDa.Type = da.type;
            newDa.bType = da.bType;
            newDa.Fc = da.fc;
            newDa.Dupd = da.dupd;
            newDa.Dchg = da.dchg;
            newDa.Qchg = da.qchg;
            // The name is assigned only after values are loaded, so name-based checks such as
            // IsStVal are false while the loop runs.
            newDa.Name = da.name;
            if (da.valKind != ValKindEnum.NotSpecified)
                newDa.ValKind = da.valKind;
            return newDa;
        }

        /// <summary>
        /// A BDA carries no FC, so the wrapped DA gets NotSpecified. A later Fc assignment on an
        /// enclosing attribute fills it in through the cascade once this attribute is among its
        /// children.
        /// </summary>
        public static BaseElement61850 GetDA(CidDai dai, CidBda bda)
        {
            var cidDai = dai;
            var cidDa = new CidDa(null)
            {
                name = bda.name,
                bType = bda.bType,
                fc = FCEnum.NotSpecified,
                type = bda.type,
                CidScl = bda.CidScl
            };
            return GetDA(cidDai,cidDa);
        }

    }
}
