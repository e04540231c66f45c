/*
 * Models an IED node in the IEC 61850 tree, holding its SCL attributes as verified Parameter
 * objects behind plain properties and property-grid entries. An IED is either built with defaults
 * or converted from a CidIed, along with its children and an optional private data set list, and
 * PackToCid writes the same attributes and data set list back. After linking, LinkFCDA resolves
 * each FCDA's text reference to the deepest matching tree node and groups quality and time signals
 * with the signal before them. The address getters search the parent's ConnectedAP entries that
 * point at this IED's APs.
 */
using System;
using System.Linq;
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Enums;
using IEC61850.Types;
using MementoMaster.Classes;
using MementoMaster.Interfaces;
using Microsoft.Win32;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class IED : UnNaming
    {
        #region Parameters

        /// <summary>
        /// Each attribute lives in a Parameter that carries its value, display name and verifier;
        /// the properties below only read and write Parameter.Value.
        /// </summary>
        public Parameter<string> TypeParam;
        public Parameter<string> ManufacturerParam;
        public Parameter<string> ConfigVersionParam;
        public Parameter<string> OriginalSclVersionParam;
        public Parameter<string> OriginalSclRevisionParam;
        public Parameter<int> OriginalSclReleaseParam;
        public Parameter<RightEnum> EngRightParam;
        public Parameter<string> OwnerParam;

        #endregion
        #region fields
        private CidDataTypeTemplates cidDataTypeTemplates;

        #endregion
        #region Base64

        /// <summary>
        /// Текущее значение объекта в строковом представлении
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        #endregion

        #region Path
        public override string Name
        {
            get { return base.Name; }
            // Assigning the same name returns without notification. A real change raises
            // OnPathChanged, because Path here is the name itself.
            set
            {
                if (base.Name == value) return;

                base.Name = value;
                OnPathChanged(this);
            }
        }
        public override string Path
        {
            get
            {
                // The IED's path is just its name, with no parent prefix.
                return Name;
            }
        }
        #endregion
        #region Selectors

        public string Type
        {
            get { return TypeParam.Value; }
            set
            {
                TypeParam.Value = value;
            }
        }

        public string Manufacturer
        {
            get { return ManufacturerParam.Value; }
            set { ManufacturerParam.Value = value; }
        }

        public string ConfigVersion
        {
            get { return ConfigVersionParam.Value; }
            set { ConfigVersionParam.Value = value; }
        }

        public string OriginalSclVersion
        {
            get { return OriginalSclVersionParam.Value; }
            set { OriginalSclVersionParam.Value = value; }
        }

        public string OriginalSclRevision
        {
            get { return OriginalSclRevisionParam.Value; }
            set { OriginalSclRevisionParam.Value = value; }
        }

        public int OriginalSclRelease
        {
            get { return OriginalSclReleaseParam.Value; }
            set { OriginalSclReleaseParam.Value = value; }
        }

        public RightEnum EngRight
        {
            get { return EngRightParam.Value; }
            set { EngRightParam.Value = value; }
        }

        public string Owner
        {
            get { return OwnerParam.Value; }
            set { OwnerParam.Value = value; }
        }

        public DataSetList DataSetList
        {
            get { return SubElements.OfType<DataSetList>().FirstOrDefault(); }
        }


        #endregion

        #region Objects

        public CidDataTypeTemplates CidDataTypeTemplates
        {
            get { return cidDataTypeTemplates; }
            set
            {
                cidDataTypeTemplates = value;
                // Each non-null assignment overwrites the templates object's id with a new GUID
                // string, so assigning the same templates object twice gives it two different ids.
                if (cidDataTypeTemplates != null)
                    cidDataTypeTemplates.id = Guid.NewGuid().ToString();
            }
        }

        #endregion

        #region Optimization

        public override Lib61850 Library { get; set; }

        #endregion

        #region Update

        public override void UpdateProperties()
        {
            base.UpdateProperties();

            // NodeType is read-only: its setter is null and its getter always returns "IED".
            AddReplaceProperty(new PropParameter(this, "NodeType", null, () => "IED", typeof(string)));
            // Each setter lambda casts the incoming object and assigns it, returning false when
            // the cast or the assignment throws and true otherwise. The type argument comes from
            // the current value's runtime type.
            AddReplaceProperty(new PropParameter(this, "Name", o =>
            {
                try
                {
                    Name = (string)o;
                }
                catch
                {
                    return false;
                }
                return true;
            }, () => Name, Name.GetType()));

            AddReplaceProperty(new PropParameter(this, "Type", o =>
            {
                try
                {
                    Type = (string)o;
                }
                catch
                {
                    return false;
                }
                return true;
            }, () => Type, Type.GetType()));

            PropertiesParam.Add(new PropParameter(this, "Manufacturer", o =>
            {
                try
                {
                    Manufacturer = (string)o;
                }
                catch
                {
                    return false;
                }
                return true;
            }, () => Manufacturer, Manufacturer.GetType()));

            AddReplaceProperty(new PropParameter(this, "ConfigVersion", o =>
            {
                try
                {
                    ConfigVersion = (string)o;
                }
                catch
                {
                    return false;
                }
                return true;
            }, () => ConfigVersion, ConfigVersion.GetType()));

            AddReplaceProperty(new PropParameter(this, "OriginalSclVersion", o =>
            {
                try
                {
                    OriginalSclVersion = (string)o;
                }
                catch
                {
                    return false;
                }
                return true;
            }, () => OriginalSclVersion, Manufacturer.GetType()));

            AddReplaceProperty(new PropParameter(this, "OriginalSclRevision", o =>
            {
                try
                {
                    OriginalSclRevision = (string)o;
                }
                catch
                {
                    return false;
                }
                return true;
            }, () => OriginalSclRevision, OriginalSclRevision.GetType()));


            AddReplaceProperty(new PropParameter(this, "OriginalSclRelease", o =>
            {
                try
                {
                    // Unboxing requires a boxed int, so a boxed long throws and yields false. An
                    // unchanged value succeeds without writing. The verifier is checked before
                    // assigning, so with the 1 to 65535 range, 0 or 70000 returns false and leaves
                    // the release unchanged.
                    var val = (int)o;
                    if (OriginalSclRelease == val) return true;

                    if (!OriginalSclReleaseParam.ValueVerifyer.Verify(val, out var err)) return false;

                    OriginalSclRelease = val;
                }
                catch
                {
                    return false;
                }
                return true;
            }, () => OriginalSclRelease, OriginalSclRelease.GetType()));


            AddReplaceProperty(new PropParameter(this, "EngRight", o =>
            {
                try
                {
                    EngRight = (RightEnum)o;
                }
                catch
                {
                    return false;
                }
                return true;
            }, () => EngRight, EngRight.GetType()));

            AddReplaceProperty(new PropParameter(this, "Owner", o =>
            {
                try
                {
                    Owner = (string)o;
                }
                catch
                {
                    return false;
                }
                return true;
            }, () => Owner, Owner.GetType()));

        }

        #endregion

        #region Navigation

        public override BaseElement61850 GetParent()
        {
            // Returns the direct parent, which can be null for a detached IED.
            return Parent;
        }

        #endregion

        #region Remove

        public override void Remove()
        {
            // Delegates removal to the parent; on an IED with no parent, this throws
            // NullReferenceException.
            Parent.RemoveElement(this);
        }

        #endregion

        #region constructor

        public IED(string name = "", bool isNew = false, bool isDefault = false) :
            base(Node61850Type.IED)
        {
            // The name verifier and display name are set before Name is assigned further down.
            NameParam.ValueVerifyer = Veryfyers.tIEDName;
            NameParam.Name = "Name";

            // Defaults for a fresh IED: empty Type and Owner, ConfigVersion "1.0",
            // OriginalSclVersion "2007", OriginalSclRevision "B" and OriginalSclRelease 4, each
            // paired with its verifier.
            TypeParam = CreateParameter("", Veryfyers.normalizedString);
            TypeParam.Name = "Type";

            ManufacturerParam = CreateParameter("SYBENOR", Veryfyers.normalizedString);
            ManufacturerParam.Name = "Manufacturer";

            ConfigVersionParam = CreateParameter("1.0", Veryfyers.normalizedString);
            ConfigVersionParam.Name = "ConfigVersion";

            OriginalSclVersionParam = CreateParameter("2007", Veryfyers.tSclVersion);
            OriginalSclVersionParam.Name = "OriginalSclVersion";

            OriginalSclRevisionParam = CreateParameter("B", Veryfyers.tSclRevision);
            OriginalSclRevisionParam.Name = "OriginalSclRevision";

            // Release values are limited to 1 to 65535, and the UpdateProperties setter checks
            // this explicitly.
            OriginalSclReleaseParam = CreateParameter(4, new MinMaxVerifyer<int>(1, 65535));
            OriginalSclReleaseParam.Name = "OriginalSclRelease";

            EngRightParam = CreateParameter(default(RightEnum));

            OwnerParam = CreateParameter("", Veryfyers.normalizedString);
            OwnerParam.Name = "Owner";

            Name = name;

            // An AP is created only for a new or default IED, and isDefault is passed on to it.
            // The loading constructor, which calls this() with both flags false, gets no AP.
            if (isNew | isDefault)
            {
                var ap = new AP(isDefault);
                AddElement(ap);
            }

            // Runs after every parameter is created, because the property entries read Type, Owner
            // and the other values (and their GetType) immediately.
            UpdateProperties();
        }

        /// <summary>
        /// Copies the file attributes onto a fresh default device. The element's owner value is
        /// copied too, and PackToCid writes Owner back out.
        /// </summary>
        public IED(CidIed elem) : this()
        {
            // this() has produced a nameless IED without an AP, so each file attribute overwrites
            // a default; Name again goes through its change check.
            Name = elem.name;
            Desc = elem.desc;
            Type = elem.type;
            Manufacturer = elem.manufacturer;
            ConfigVersion = elem.configVersion;
            OriginalSclVersion = elem.originalSclVersion;
            OriginalSclRevision = elem.originalSclRevision;
            OriginalSclRelease = elem.originalSclRelease;
            EngRight = elem.engRight;
            Owner = elem.owner;
            // Goes through the CidDataTypeTemplates setter, so the file's templates object
            // receives a fresh id.
            CidDataTypeTemplates = elem.CidScl.DataTypeTemplates;
        }

        public static IED GetIed(CidIed elem, bool genByTemplate = false)
        {
            // A null element gives a null IED instead of throwing.
            if (elem == null) return null;
            var res = new IED(elem);
            // Each Cid child is converted and attached in file order, then the whole IED is linked
            // against the shared library.
            elem.Childs.ForEach(x => res.AddElement(CidProjectConverter.ExtractElement(x, genByTemplate)));
            LibTreeModelLinker.Link(res , Lib61850.Library);
            // The data set list is read from the private section after linking, and only its first
            // CidDataSetList is used.
            if (elem.PrivateMelrevio != null)
            {
                var ctrl = elem.PrivateMelrevio.Childs.OfType<CidDataSetList>().FirstOrDefault();
                if (ctrl != null)
                    res.AddElement(CidProjectConverter.ExtractElement(ctrl, genByTemplate));
            }

            return res;
        }

        public override CidBase PackToCid()
        {
            var ied = new CidIed();
            return PackToCid(ied);
        }

        public override CidBase PackToCid(CidBase cid)
        {
            var ied = cid as CidIed;
            if (ied == null) throw new ArgumentException();

            // Desc is not written in this override.
            ied.name = Name;
            ied.type = Type;
            ied.manufacturer = Manufacturer;
            ied.configVersion = ConfigVersion;
            ied.originalSclVersion = OriginalSclVersion;
            ied.originalSclRevision = OriginalSclRevision;
            ied.originalSclRelease = OriginalSclRelease;
            ied.engRight = EngRight;
            ied.owner = Owner;

            // When a data set list exists, it is packed into a CidPrivate of type IED_OTHER_DATA
            // attached to the Cid IED. It is then marked SkipPack before base.PackToCid processes
            // the children.
            if (DataSetList != null)
            {
                var ctrlBlock = new CidPrivate { type = PrivateTypes.IED_OTHER_DATA };

                ied.AddChild(ctrlBlock);
                if (DataSetList != null)
                {
                    var cidChild = DataSetList.PackToCid();
                    if (cidChild != null)
                        ctrlBlock.AddChild(cidChild);
                    DataSetList.SkipPack = true;
                }
            }

            return base.PackToCid(cid);
        }


        protected override void OnLinkInnerObject()
        {
            base.OnLinkInnerObject();
            LinkFCDA();
        }

        private void LinkFCDA()
        {
            // Both lists are built once, and the dictionary maps each logical device to its
            // AnyLNs, so per-FCDA lookups do not rescan the tree.
            var allFcdas = GetAllSubElements<FCDA>().ToList();
            var allLogicalDevices = GetAllSubElements<LogicalDevice>().ToList();
            var logicalDevicesInnerAnyLn = allLogicalDevices.ToDictionary(x => (BaseElement61850)x, x => x.GetAllSubElements<AnyLN>());

            foreach (var fcda in allFcdas)
            {
                // Resolution goes from the LD (matched by Inst) to the LN (matched by name) to
                // each DO part and then each DA part; Node always holds the deepest match reached.
                // Example: LdInst "LD0", LnName "MMXU1", DoName "A.phsA" and DaName "cVal.mag"
                // walk the tree six steps down to the "mag" node. If no LD matches, Node stays
                // null; if "phsA" is missing, Node stays on "A" and the DA walk is skipped.
                fcda.Node = allLogicalDevices.FirstOrDefault(x => x.Inst == fcda.LdInst);
                if (fcda.Node == null) continue;

                BaseElement61850 el = logicalDevicesInnerAnyLn[fcda.Node].FirstOrDefault(x => x.Name == fcda.LnName);
                if (el == null) continue;
                fcda.Node = el;

                var doSplit = fcda.DoName.Split('.').ToList();
                foreach (var name in doSplit)
                {
                    el = el.SubElements.FirstOrDefault(e => e.Name == name);
                    if (el == null) break;

                    fcda.Node = el;
                }

                if (el == null) continue;

                // The DA part is optional; an empty DaName leaves Node on the last DO element
                // found.
                if (!string.IsNullOrEmpty(fcda.DaName))
                {
                    var daSplit = fcda.DaName.Split('.').ToList();
                    foreach (var name in daSplit)
                    {
                        el = el.SubElements.FirstOrDefault(e => e.Name == name);
                        if (el == null) break;
                        fcda.Node = el;
                    }
                }
            }

            // Работа с группами Fcda
            var fcdaGroup = new FcdaGroup();

            // FCDAs are visited in the order collected. Each one that is neither Q nor T starts a
            // new group, and Q or T entries join the current group. For example, stVal, q and t
            // share one group. A leading q or t before any other signal uses the group created
            // above the loop.
            foreach (var fc in allFcdas)
            {
                // Если сигнал не Q и не T, то создаем новую группу
                if (!(fc.IsQ || fc.IsT))
                    fcdaGroup = new FcdaGroup();
                fc.FcdaGroup = fcdaGroup;
            }

        }



        public string GetIp()
        {
            return GetAddressByType("IP");
        }

        public string GetTransportSelector()
        {
            return GetAddressByType("OSI-TSEL");
        }

        public string GetSessionSelector()
        {
            return GetAddressByType("OSI-SSEL");
        }

        public string GetPresentationSelector()
        {
            return GetAddressByType("OSI-PSEL");
        }


        public string GetAddressByType(string _type)
        {
            // Returns null when the IED has no parent to search or when no type is given.
            if (Parent == null || string.IsNullOrEmpty(_type)) return null;

            var APs = SubElements.OfType<AP>().ToList();

            // Searches ConnectedAPs anywhere under the parent, keeping only those whose Ap is one
            // of this IED's direct AP children; only the first Address of each is read.
            foreach (var connectedAP in (Parent.GetAllSubElements<ConnectedAP>().Where(x => APs.Contains(x.Ap))).ToList())
            {
                var address = connectedAP.SubElements.OfType<Address>().FirstOrDefault();
                if (address == null) continue;

                foreach (var val in address.SubElements.OfType<P_Base>())
                {
                    // Types are compared case-insensitively, and empty values are skipped so a
                    // later non-empty match can still be returned. The first non-empty match wins,
                    // so GetIp gives the first non-empty P of type "IP" across the matching
                    // ConnectedAPs.
                    if (val.Type.ToLower() == _type.ToLower() && !string.IsNullOrEmpty(val.Value)) return val.Value;
                }
            }

            return null;
        }
        #endregion
    }
}
