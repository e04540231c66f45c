/*
 * Represents a structured data node in an IEC 61850 tree, built from CID type templates and
 * instances and packed back to CID. The static GetSDI overloads walk a DO type, DA, BDA or DA type
 * template. They pair each template child with the instance SDI or DAI of the same name, recurse
 * for struct members and attach the results through AddElement. Fc and the trigger flags push
 * their values down into child SDIs and attributes each time they are set, so they must be set or
 * refreshed after the children exist. UpdateAllSDIType later renumbers TypeID across a device so
 * that SDIs with equal type hashes share a type name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IEC61850;
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Intefaces;
using MementoMaster.Classes;
using ProjectDataProvider.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public sealed class SDI : UnNaming, ICdc
    {
        public Parameter<string> TypeParam;

        /// <summary>
        /// Joins the parent path and Name with '$'. A node without a parent has an empty path, so
        /// its non-struct Type is empty too.
        /// </summary>
        public override string Path
        {
            get { return Parent != null ? Parent.Path + "$" + Name : ""; }
        }

        public bool IsStruct
        {
            get { return Cdc == CDCEnum.Data; }
        }

        public bool IsSDO
        {
            get { return Cdc == CDCEnum.SingleUserDefined; }
        }

        public string LibType { get; set; }

        public string FinalType { get; set; }

        public string Type
        {
            get
            {
                // Struct SDIs build their type from the base id plus TypeID, so base "Vec" with
                // TypeID 3 gives "Vec_3". Other SDIs take it from Path, so "LD/LN$DO$x" becomes
                // "LD.LN.DO.x". The setter stores only the base part.
                return IsStruct ? string.Format("{0}_{1}", TypeParam.Value, TypeID) : Path.Replace('/', '.').Replace('$', '.');
            }
            set { TypeParam.Value = value; }
        }

        public CDCEnum Cdc { get; set; }

        private FCEnum _fc;

        public FCEnum Fc
        {
            get { return _fc; }
            set
            {
                _fc = value;
                // Pushes the new value to the direct child attributes and child SDIs. Child SDIs
                // repeat this, so the value spreads down the SDI subtree. Children added later
                // don't get it until UpdateFC runs or the property is set again.
                SubElements.OfType<Attribute61850>().ToList().ForEach(x => x.Fc = _fc);
                SubElements.OfType<SDI>().ToList().ForEach(x => x.Fc = _fc);
            }
        }

        private bool _dchg;
        public bool Dchg
        {
            get { return _dchg; }
            set
            {
                _dchg = value;
                // Spreads down the subtree in the same way as Fc.
                SubElements.OfType<Attribute61850>().ToList().ForEach(x => x.Dchg = _dchg);
                SubElements.OfType<SDI>().ToList().ForEach(x => x.Dchg = _dchg);
            }
        }

        private bool _qchg;
        public bool Qchg
        {
            get { return _qchg; }
            set
            {
                _qchg = value;
                SubElements.OfType<Attribute61850>().ToList().ForEach(x => x.Qchg = _qchg);
                SubElements.OfType<SDI>().ToList().ForEach(x => x.Qchg = _qchg);
            }
        }

        private bool _dupd;
        public bool Dupd
        {
            get { return _dupd; }
            set
            {
                _dupd = value;
                SubElements.OfType<Attribute61850>().ToList().ForEach(x => x.Dupd = _dupd);
                SubElements.OfType<SDI>().ToList().ForEach(x => x.Dupd = _dupd);
            }
        }

        public Parameter<uint> IxParam;

        public uint Ix
        {
            get { return IxParam.Value; }
            set { IxParam.Value = value; }
        }

        private int _typeId;
        public int TypeID
        {
            get { return _typeId; }
            set { _typeId = value; }
        }

        public bool IsOper
        {
            get { return Name.Equals("Oper"); }
        }

        public bool IsRangeCDbSupport { get { return LibType == "CMV"; } }

        public bool IsRangeC
        {
            get { return Name.Equals("rangeC"); }
        }

        private void CreateParams()
        {
            // TypeID starts at 1, the same fallback that SetTypeAndId and SetSdiTypeId use.
            _typeId = 1;
            IxParam = CreateParameter<uint>(0);
            TypeParam = CreateParameter("");
        }

        public SDI() : base(Enums.Node61850Type.SDI)
        {
            CreateParams();
            UpdateProperties();
        }

        public SDI(SDI node) : base(node)
        {
            CreateParams();
            Ix = node.Ix;
            // Copies only the base part of the type. TypeID is copied separately, so the clone's
            // Type matches the original.
            Type = node.TypeParam.Value;
            Cdc = node.Cdc;
            Fc = node.Fc;
            Dupd = node.Dupd;
            Qchg = node.Qchg;
            Dchg = node.Dchg;
            LibType = node.LibType;
            _typeId = node.TypeID;
            UpdateProperties();
        }

        public override void UpdateProperties()
        {
            base.UpdateProperties();
            AddReplaceProperty(new PropParameter(this, "Name", null, () => Name, Name.GetType()));
            AddReplaceProperty(new PropParameter(this, "Ix", null, () => Ix, Ix.GetType()));
        }

        public void UpdateFC()
        {
            // The self-assignment re-runs the Fc setter, so children added since the last set take
            // the current FC.
            Fc = Fc;
        }

        public override BaseElement61850 Clone()
        {
            SDI clone = new SDI(this);
            // The copy constructor copies only this node's values; the children are cloned onto
            // the copy here.
            CloneChilds(clone);
            return clone;
        }

        public override CidBase PackToCid()
        {
            CidSdi _cid = new CidSdi(null);
            return PackToCid(_cid);
        }

        public override int GetTypeHash(bool consideringName)
        {
            // Struct SDIs leave out the CDC, so their hash rests on the base hash and, when asked,
            // the Name. Non-struct SDIs also add their CDC. The pieces are joined as text and
            // hashed as one string.
            string all = base.GetTypeHash(true) + (consideringName ? Name : string.Empty) + (IsStruct ? string.Empty : Cdc.ToString());
            return all.GetHashCode();
        }

        public override CidBase PackToCid(CidBase cid)
        {
            CidSdi _cidsdi = cid as CidSdi;
            // Only a CidSdi target can receive name and ix; any other CID type is rejected.
            if (_cidsdi == null) throw new ArgumentException();
            _cidsdi.name = Name;
            _cidsdi.ix = Ix;
            return base.PackToCid(cid);
        }

        /// <summary>
        /// Splits a trailing numeric suffix off the type id. For "Vec_3" the base is "Vec" and
        /// TypeID is 3. "Vec" or "Vec_x" parse as 0, so the whole id is kept and TypeID becomes 1.
        /// A suffix that parses to a negative number also yields 0-or-less and keeps the whole id.
        /// </summary>
        private static void SetTypeAndId(SDI res, string typeId)
        {
            string[] name = typeId.Split('_');
            int lastNumber;
            int.TryParse(name.Last(), out lastNumber);
            res.Type = lastNumber == 0 ? typeId : string.Join("_", name.Take(name.Length - 1));
            res.TypeID = lastNumber > 0 ? lastNumber : 1;
        }

        /// <summary>
        /// Builds an unnamed struct SDI from a DA type template; the caller sets Name and Desc. A
        /// struct BDA recurses through its template and is skipped if that template can't be
        /// resolved. Any other BDA becomes an attribute paired with the same-named DAI of the
        /// instance, and is added only if it has a non-blank name. With a null instance, every
        /// member keeps its template defaults.
        /// </summary>
        public static SDI GetSDI(CidSdi sdi, CidDaType daType)
        {
            if (daType == null) return null;
            var res = new SDI() { Cdc = CDCEnum.Data };
            SetTypeAndId(res, daType.id);
            var cid = daType.GetParent<Cid>();
            daType.BdaList.ForEach(bda =>
            {
                if (bda.bType == BType.Struct)
                {
                    var _dType = cid.DataTypeTemplates.GetDaType(bda.type);
                    if (_dType == null) return;
                    var _sdi = sdi?.SdiList?.FirstOrDefault(x => x.name == bda.name);
                    var _res = GetSDI(_sdi, _dType);
                    _res.Name = bda.name;
                    _res.Desc = bda.desc;
                    res.AddElement(_res);
                }
                else
                {
                    var _dai = sdi?.DaiList.FirstOrDefault(x => x.name == bda.name);
                    var _res = (Attribute61850)Attribute61850.GetDA(_dai, bda);
                    if (!string.IsNullOrWhiteSpace(_res?.Name)) res.AddElement(_res);
                }
            });
            return res;
        }

        /// <summary>
        /// Builds a struct SDI for a DA inside a DO type and copies FC and the trigger flags from
        /// the DA. The initializer sets Fc before any child exists, so those setters reach nothing.
        /// The loop therefore copies the values onto each child, and UpdateFC at the end spreads FC
        /// once more.
        /// </summary>
        public static SDI GetSDI(CidSdi sdi, CidDa da)
        {
            if (da == null) return null;
            var res = new SDI
            {
                Name = da.name,
                Desc = da.desc,
                Cdc = CDCEnum.Data,
                Fc = da.fc,
                Dupd = da.dupd,
                Qchg = da.qchg,
                Dchg = da.dchg
            };
            SetTypeAndId(res, da.type);
            // Ix stays 0 when there is no instance.
            if (sdi != null) res.Ix = sdi.ix;
            var cid = da.GetParent<Cid>();
            // If the Cid or a DA type with this id can't be found, the SDI ends up with no
            // children.
            var type = cid?.DataTypeTemplates.DaTypes.FirstOrDefault(x => x.id == da.type);
            type?.BdaList.ForEach(bda =>
            {
                if (bda.bType == BType.Struct)
                {
                    var _dType = cid.DataTypeTemplates.GetDaType(bda.type);
                    if (_dType == null) return;
                    var _sdi = sdi?.SdiList.FirstOrDefault(x => x.name == bda.name);
                    var _res = GetSDI(_sdi, _dType);
                    _res.Name = bda.name;
                    _res.Desc = bda.desc;
                    _res.Fc = da.fc;
                    _res.Dupd = da.dupd;
                    _res.Qchg = da.qchg;
                    _res.Dchg = da.dchg;
                    res.AddElement(_res);
                }
                else
                {
                    var _dai = sdi?.DaiList.FirstOrDefault(x => x.name == bda.name);
                    var _res = (Attribute61850)Attribute61850.GetDA(_dai, bda);
                    if (_res != null)
                    {
                        _res.Fc = da.fc;
                        _res.Qchg = da.qchg;
                        _res.Dchg = da.dchg;
                        _res.Dupd = da.dupd;
                    }
                    res.AddElement(_res);
                }
            });
            res.UpdateFC();
            return res;
        }

        /// <summary>
        /// Works like the DA overload but for a nested BDA, and sets no FC or trigger flags.
        /// SetTypeAndId overwrites the Type from the initializer and splits off the TypeID suffix.
        /// </summary>
        public static SDI GetSDI(CidSdi sdi, CidBda bda)
        {
            if (bda == null) return null;
            var res = new SDI
            {
                Name = bda.name,
                Desc = bda.desc,
                Type = bda.type,
                Cdc = CDCEnum.Data
            };
            SetTypeAndId(res, bda.type);
            if (sdi != null) res.Ix = sdi.ix;
            var cid = bda.GetParent<Cid>();
            var type = cid?.DataTypeTemplates.DaTypes.FirstOrDefault(x => x.id == bda.type);
            type?.BdaList.ForEach(_bda =>
            {
                if (_bda.bType == BType.Struct)
                {
                    var _dType = cid.DataTypeTemplates.GetDaType(_bda.type);
                    if (_dType == null) return;
                    var _sdi = sdi?.SdiList.FirstOrDefault(x => x.name == _bda.name);
                    var _res = GetSDI(_sdi, _dType);
                    _res.Name = _bda.name;
                    _res.Desc = _bda.desc;
                    res.AddElement(_res);
                }
                else
                {
                    var _dai = sdi?.DaiList.FirstOrDefault(x => x.name == _bda.name);
                    var _res = (Attribute61850)Attribute61850.GetDA(_dai, _bda);
                    res.AddElement(_res);
                }
            });
            return res;
        }

        /// <summary>
        /// Builds an SDI for a DO type, taking its CDC from the template. Type holds the template
        /// id as it is, with no TypeID split. A struct DA goes through the CidDa overload once its
        /// DA type resolves; any other DA becomes an attribute.
        /// </summary>
        public static SDI GetSDI(CidSdi sdi, CidDoType doType)
        {
            if (doType == null) return null;
            var res = new SDI()
            {
                Ix = (uint) (sdi?.ix ?? 0),
                Type = doType.id,
                Cdc = doType.cdc
            };
            var cid = doType.GetParent<Cid>();
            doType.DaList.ForEach(da =>
            {
                if (da.bType == BType.Struct)
                {
                    var _dType = cid.DataTypeTemplates.GetDaType(da.type);
                    if (_dType == null) return;
                    var _sdi = sdi?.SdiList.FirstOrDefault(x => x.name == da.name);
                    var _res = GetSDI(_sdi, da);
                    res.AddElement(_res);
                }
                else
                {
                    var _dai = sdi?.DaiList.FirstOrDefault(x => x.name == da.name);
                    var _res = Attribute61850.GetDA(_dai, da);
                    res.AddElement(_res);
                }
            });
            doType.SdoList.ForEach(sdo =>
            {
                var sdiSdo = sdi?.SdiList.FirstOrDefault(x => x.name == sdo.name);
                // When an instance is given, only the SDOs it actually contains are built. With no
                // instance, every SDO of the template is built with defaults.
                if (sdiSdo == null && sdi != null) return;
                // The SDO's DO type is looked up by id across all of the Cid's children.
                var sdoType = cid.AllChilds.OfType<CidDoType>().FirstOrDefault(dat => dat.id == sdo.type);
                var _res = GetSDI(sdiSdo, sdoType);
                _res.Name = sdo.name;
                _res.Desc = sdo.desc;
                res.AddElement(_res);
            });
            return res;
        }

        /// <summary>
        /// Returns the position of elem, by name, in the library type's member list. It returns -1
        /// when there is no library, no type with this Type id, or no member of that name. Struct
        /// SDIs look in the DA types and the others in the DO types.
        /// </summary>
        public override int GetSortIndex(BaseElement61850 elem)
        {
            if (IsStruct)
            {
                var dat = Library?.DaTypes.FirstOrDefault(x => x.Id == Type);
                var at = dat?.DList.FirstOrDefault(x => x.Name == elem.Name);
                if (at == null) return -1;
                var index = dat.DList.IndexOf(at);
                return index;
            }
            else
            {
                var dot = Library?.DoTypes.FirstOrDefault(x => x.Id == Type);
                var at = dot?.DList.FirstOrDefault(x => x.Name == elem.Name);
                if (at == null) return -1;
                var index = dot.DList.IndexOf(at);
                return index;
            }
        }

        public override void AddElement(BaseElement61850 element)
        {
            base.AddElement(element);
            DevContainer container = this.GetParent<DevContainer>();
            // The container is told only about db attributes under a CMV-typed SDI and about child
            // SDIs named rangeC. Without a container, nothing is notified.
            if ((IsRangeCDbSupport && (element as Attribute61850)?.IsDb == true) || (element as SDI)?.IsRangeC == true)
            {
                container?.OnElementAdded(this, element);
            }
        }

        /// <summary>
        /// Присваивает все типы для структурированных SDI
        /// </summary>
        public static void UpdateAllSDIType(DevContainer dev)
        {
            // All on an empty set is true, so leaf SDIs with no SDI below them land in this list
            // whether they are struct or not. SDIs whose nested SDIs are all non-struct land here
            // too.
            List<SDI> SDINotSubStruct = dev.GetAllSubElements<SDI>().Where(x => x.GetAllSubElements<SDI>().All(z => !z.IsStruct)).Select(x => x).ToList();
            // Holds the remaining struct SDIs, those with at least one nested struct SDI. This
            // list is numbered after the first one.
            List<SDI> SDIStruct = dev.GetAllSubElements<SDI>().Where(x => x.IsStruct && !SDINotSubStruct.Any(a => a.Equals(x))).Select(x => x).ToList();
            SetSdiTypeId(SDINotSubStruct);
            SetSdiTypeId(SDIStruct);
        }

        private static void SetSdiTypeId(List<SDI> sdiList)
        {
            // Hashes are taken once, before any TypeID in this pass changes, and stay
            // index-aligned with sdiList.
            List<int> allHash = sdiList.Select(x => x.GetTypeHash(false)).ToList();
            for (int i = 0; i < allHash.Count; i++)
            {
                // Looks for another SDI with the same hash. If an earlier SDI has that SDI's Type
                // and TypeID and the same hash, the current SDI reuses the TypeID of the first SDI
                // in the list with this hash.
                SDI sdi = sdiList.FirstOrDefault(x => x.GetTypeHash(false).Equals(allHash[i]) && !x.Equals(sdiList[i]));
                if (sdi != null && sdiList.Take(i).Where(x => x.Type.Equals(sdi.Type) && x.TypeID.Equals(sdi.TypeID)).Any(x => x.GetTypeHash(false).Equals(allHash[i])))
                {
                    sdiList[i].TypeID = sdiList.FirstOrDefault(x => x.GetTypeHash(false).Equals(allHash[i]))?.TypeID ?? 1;
                }
                else
                {
                    // Otherwise it takes the smallest number from 1 to 255 not used by earlier
                    // SDIs with the same LibType and Name, skipping the matched SDI. If all are
                    // taken, FirstOrDefault gives 0, and a null LibType matches nothing, so it
                    // gets 1. Example: A, B and C share LibType and Name, and A and C hash alike.
                    // A gets 1 and B gets 2, then C finds A earlier with the same hash and takes
                    // 1.
                    sdiList[i].TypeID = Enumerable.Range(1, 255).FirstOrDefault(x => sdiList.Take(i).Where(sdiQuery => sdiQuery.LibType != null && sdiQuery.LibType.Equals(sdiList[i].LibType) && sdiQuery.Name.Equals(sdiList[i].Name) && !sdiQuery.Equals(sdi)).All(a => a.TypeID != x));
                }
            }
        }
    }
}
