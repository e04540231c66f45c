/*
 * LinkPrivate ties a tree element to an Attribute61850, keeping that attribute's IsLinked flag in
 * step as the link is re-pointed or removed. Its attribute, object type and current value live in
 * Parameter objects made by CreateParameters. LoadFromCid and PackToCid move path, index,
 * sub-index and type to and from a CidLink. Changing Type or ObjectValue ends by calling the
 * overridable SyncSignal, and a value change first notifies the nearest DevContainer ancestor.
 * MenuItemTag.GetTagList lists the child types the library still allows under an LD, LN, LN0, DO
 * or SDI node inside an IED.
 */
using System;
using System.Linq;
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Classes.IEC61850Project;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes
{
    public class LinkPrivate : BaseElement61850
    {
        public String AttributePath { get; set; }
        public Attribute61850 Attribute
        {
            get { return AttributeParam.Value; }
            // The previously linked attribute loses IsLinked before the new one gains it, so
            // assigning null only unlinks the old attribute.
            set { if (Attribute != null) Attribute.IsLinked=false;
                AttributeParam.Value = value;
                if (Attribute != null) Attribute.IsLinked=true;
            }
        }
        public ObjectTypesEnum Type
        {
            get { return TypeParam.Value; }
            // The early return means SyncSignal runs only on a real change.
            set { if (TypeParam.Value==value) return;
                TypeParam.Value = value;
                SyncSignal();
            }
        }
        public object ObjectValue
        {
            get { return ObjectValueParam.Value; }
            set {
                // Object == compares references, so a boxed value equal to the stored one but held
                // in a different object still counts as a change.
                if (ObjectValueParam.Value == value) return;
                ObjectValueParam.Value = value;
                // The DevContainer is told about the change before SyncSignal runs; the attribute
                // passed may be null.
                DevContainer dp = GetParent<DevContainer>();
                if (dp != null)
                    dp.OnLinkSignalChanged(Attribute, value);
                SyncSignal();
            }
        }

        public Int32 Index { get; set; }
        public Int32 SubIndex { get; set; }
        public Parameter<Attribute61850> AttributeParam;
        public Parameter<ObjectTypesEnum> TypeParam;
        public Parameter<object> ObjectValueParam;


        public object SignalDO;

        public LinkPrivate(Node61850Type elType) : base(elType)
        {
            // Index and SubIndex stay -1 until LoadFromCid or a caller sets them.
            Index=SubIndex=-1;
            SignalDO = new object();
        }

        public LinkPrivate(BaseElement61850 node):base(node)
        {
            Index = SubIndex = -1;
            SignalDO = new object();
        }

        protected override void CreateParameters()
        {
            AttributeParam = CreateParameter<Attribute61850>(null);
            ObjectValueParam = CreateParameter<object>(null);
            TypeParam = CreateParameter(default(ObjectTypesEnum));
            // This class's parameters are created before the base class creates its own.
            base.CreateParameters();
        }

        public override void LoadFromCid(CidBase cid)
        {
            CidLink link = cid as CidLink;
            // Only a CidLink is accepted.
            if (link==null) throw new ArgumentException("cid");
            base.LoadFromCid(cid);
            AttributePath = link.path;
            Index=link.index;
            SubIndex=link.subIndex;
            ObjectTypesEnum tp;
            // The match ignores case. If link.type does not parse, Type keeps its previous value;
            // a successful parse goes through the setter, so SyncSignal runs if the type differs.
            if (Enum.TryParse(link.type, true, out tp))
                Type = tp;
        }

        public override CidBase PackToCid(CidBase cid)
        {
            CidLink link = cid as CidLink;
            if (link==null) throw new ArgumentException();
            // The saved path is this element's Path, kept current by OnRecalcParams; a loaded link
            // whose Path was never set keeps the AttributePath read at load time.
            link.path = string.IsNullOrEmpty(Path) ? AttributePath ?? Path : Path;
            link.index = Index;
            link.subIndex = SubIndex;
            // Type is saved by name, which the case-insensitive parse in LoadFromCid reads back.
            link.type = Type.ToString();
            return base.PackToCid(cid);
        }

        public override void Remove()
        {
            // Removal only detaches this link from its nearest AnyLN ancestor; without one,
            // nothing happens.
            AnyLN parent = GetParent<AnyLN>();
            if (parent!=null) parent.RemoveElement(this);
        }

        /// <summary>
        /// Empty hook for subclasses, called after Type or ObjectValue changes.
        /// </summary>
        public virtual void SyncSignal()
        {
            
        }

        public override void ElementRemoving(BaseElement61850 node)
        {
            // The link removes itself when the element being removed is its attribute or contains
            // it, so no link is left pointing at a removed attribute.
            if (Attribute==node || node.GetAllSubElements().Contains(Attribute)) Remove();
            base.ElementRemoving(node);
        }

        public override void AfterRemove()
        {
            base.AfterRemove();
            // Clearing IsLinked here frees the attribute, though the Attribute property still
            // refers to it.
            if (Attribute!=null) Attribute.IsLinked = false;
        }
    }

    public class MenuItemTag
    {
        public String Name;
        public String Class;
        public Lib61850Class NType;
        public Node61850Type NodeType;
        /// <summary>
        /// The constructor taking a Lib61850Type leaves this false.
        /// </summary>
        public Boolean UseNumericSuffix =false;

        public MenuItemTag(string name, string _class, Lib61850Class type, Node61850Type nType,
            Boolean useSuffix)
        {
            Name = name;
            Class = _class;
            NType = type;
            NodeType = nType;
            UseNumericSuffix = useSuffix;
        }
        public MenuItemTag(Lib61850Type type, Node61850Type nType)
        {
            Name = type.Name;
            Class = type.Class;
            NType = type.Type;
            NodeType = nType;
        }

        /// <summary>
        /// An empty list comes back when the node is not under an IED, has another node type, or
        /// has no matching library type.
        /// </summary>
        public static System.Collections.Generic.List<MenuItemTag> GetTagList(BaseElement61850 node)
        {
            System.Collections.Generic.List<MenuItemTag> lst = new System.Collections.Generic.List<MenuItemTag>();
            IED ied = node.GetParent<IED>();
            if (ied==null) return lst;
            var lib = Lib61850.Library;
            switch (node.Node61850Type)
            {
                case Node61850Type.LD:
                {
                    // The LN class names are not made distinct. Each tag's suffix flag comes from
                    // the first library type with that class.
                    var lnams = lib.LnTypes.Select(x => x.LnClass).ToList();
                    lnams.Sort();
                    lst.AddRange(lnams.Select(x =>
                    {
                        Boolean suffix = lib.LnTypes.FirstOrDefault(t => t.LnClass == x)?.UseNumericSuffix ?? false;

                        MenuItemTag tag = new MenuItemTag(x, x,
                            Lib61850Class.LN, Node61850Type.LN, suffix);
                        return tag;
                    }));
                }
                    break;
                case Node61850Type.LN:
                case Node61850Type.LN0:
                {
                    AnyLN cn = (AnyLN) node;
                    Lib61850LNodeType cl = lib.LnTypes.FirstOrDefault(x => x.LnClass == cn.LnClass);
                    if (cl == null)
                    {
                        break;
                    }
                    // A DO is offered when it is optional and not yet present by name. A DO that
                    // uses a numeric suffix is always offered, even if it is mandatory or already
                    // present; for example, a present DO with Use "m" is dropped.
                    var dos = cl.DoList.Where(x => (((x.Use.ToUpper()!="M" && node.ContainsWithName(x.Name)==false)) || x.UseNumericSuffix));
                    lst.AddRange(dos.Select(x => new MenuItemTag(x.Name, x.Class, Lib61850Class.DO, Node61850Type.DO, x.UseNumericSuffix)));
                }
                    break;
                case Node61850Type.DO:
                {
                    DO _do = (DO) node;
                    Lib61850DOType cl = lib.DoTypes.FirstOrDefault(x => x.Id == _do.LibType);
                    if (cl == null)
                    {
                        break;
                    }

                    lst.AddRange(cl.OtherDList.Where(x => (node.ContainsWithName(x.Name)==false)).
                        Select(x => new MenuItemTag(x, Node61850Type.Attribute)));
                }
                    break;
                case Node61850Type.SDI:
                {
                    SDI sdi = (SDI)node;
                    // A struct SDI looks up its type among DA types, otherwise among DO types.
                    // Only the non-struct branch limits the name check to Attribute children.
                    if (sdi.IsStruct)
                    {
                        Lib61850DAType cls = lib.DaTypes.FirstOrDefault(x => x.Id == sdi.LibType);
                        if (cls == null)
                        {
                            break;
                        }
                        lst.AddRange(cls.OtherDList.Where(x => (node.ContainsWithName(x.Name) == false)).
                        Select(x => new MenuItemTag(x, Node61850Type.Attribute)));
                    }
                    else
                    {
                        Lib61850DOType cls = lib.DoTypes.FirstOrDefault(x => x.Id == sdi.LibType);
                        if (cls == null)
                        {
                            break;
                        }

                        lst.AddRange(cls.OtherDList.Where(x => (node.ContainsWithName(Node61850Type.Attribute,x.Name) == false)).
                        Select(x => new MenuItemTag(x, Node61850Type.Attribute)));
                    }
                }
                    
                    break;
                default:
                    return lst;
            }

            return lst;
        }
    }
}
