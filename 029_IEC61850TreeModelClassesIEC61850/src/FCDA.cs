/*
 * Tree element for a data-set member that points at another node in the tree. The LD, LN, DO and
 * DA strings are derived on demand by walking up from that node, and PackToCid writes them, with
 * Fc and Ix, to a CidFcda. GetFCDA does not resolve a node. It only fills the plain LdInst,
 * Prefix, LnClass, LnInst, DoName and DaName properties from the CID, and PackToCid does not read
 * those properties.
 */
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850.Types;
using MementoMaster.Interfaces;
using System.Collections.Generic;
using IEC61850TreeModel.Enums;
using MementoMaster;
using System.Linq;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class FCDA : BaseElement61850
    {
        /// <summary>
        /// Holds the referenced tree node, which is null until set. The derived name properties
        /// treat null as empty, but PackToCid needs a node.
        /// </summary>
        public MementoMaster.Classes.Parameter<BaseElement61850> NodeParam;
        public MementoMaster.Classes.Parameter<FCEnum> FcParam;
        public MementoMaster.Classes.Parameter<uint> IxParam;
        public MementoMaster.Classes.Parameter<FcdaGroup> FcdaGroupParam;

        public BaseElement61850 Node { get { return NodeParam.Value; } set { NodeParam.Value = value; } }
        public string LD
        {
            get
            {
                if (Node == null)
                    return string.Empty;

                LogicalDevice ld = Node.GetParent<LogicalDevice>();
                return ld != null ? ld.Inst : string.Empty;
            }
        }
        public string LN
        {
            get
            {
                if (Node == null)
                    return string.Empty;

                AnyLN ln = Node.GetParent<AnyLN>();
                return ln != null ? ln.Name : string.Empty;
            }
        }

        public string DO
        {
            get
            {
                if (Node == null)
                    return string.Empty;
                
                // GetParentDataObject gives the starting item. The loop then climbs until it
                // reaches a DO node and collects the items it passes in top-down order.
                var parent = SignalsTypes.GetParentDataObject(Node);
                if (parent == null)
                    return string.Empty;

                var item = parent;

                List<BaseElement61850> nodes = new List<BaseElement61850>();

                while (item.Node61850Type != Node61850Type.DO)
                {
                    nodes.Insert(0, item);
                    item = item.Parent;
                }

                var res = string.Empty;
                // Only DO and SDI names are kept. Example: if the start item is an SDI "phsA"
                // whose parent is DO "A", nodes holds phsA and the result is "A.phsA". If the
                // start item is itself a DO, only its name is returned.
                nodes.Where(x => x.Node61850Type == Node61850Type.DO || x.Node61850Type == Node61850Type.SDI).ToList().ForEach(x => res += "." + x.Name);
                return item.Name + res;
            }
        }
        public string DA
        {
            get
            {
                // Only attributes and SDIs have a DA path; any other node, or null, gives an empty
                // string.
                if (!(Node is Attribute61850) && !(Node is SDI))
                    return string.Empty;

                List<BaseElement61850> nodes = new List<BaseElement61850>();

                var parent = SignalsTypes.GetParentDataObject(Node);
                if (parent == null)
                    return string.Empty;


                var item = Node;
                // Climbs from Node up to, but not including, the data-object item. With start item
                // X and chain X > mag > f, Node f gives "mag.f".
                while (item != parent)
                {
                    nodes.Insert(0, item);
                    item = item.Parent;
                }

                return string.Join(".", nodes.Select(x => x.Name));

            }
        }
        /// <summary>
        /// These flags are false unless Node is an Attribute61850.
        /// </summary>
        public bool IsStVal { get { return Node is Attribute61850 ? ((Attribute61850)(Node)).IsStVal : false; } }
        public bool IsValueAttribute { get { return Node is Attribute61850 ? ((Attribute61850)(Node)).IsValueAttribute : false; } }
        public bool IsQ { get { return Node is Attribute61850 ? ((Attribute61850)(Node)).IsQ : false; } }
        public bool IsT { get { return Node is Attribute61850 ? ((Attribute61850)(Node)).IsT : false; } }

        public string LdInst { get; set; }
        public string Prefix { get; set; }
        /// <summary>
        /// Concatenates the stored parts, so an empty prefix, class "MMXU" and instance "1" give
        /// "MMXU1".
        /// </summary>
        public string LnName { get { return Prefix + LnClass + LnInst; } }
        public string LnClass { get; set; }
        public string LnInst { get; set; }
        public string DoName { get; set; }
        public string DaName { get; set; }
        public FCEnum Fc
        {
            get {
                // An attribute node's own Fc takes precedence. FcParam is read only for other
                // nodes, so setting Fc has no visible effect while Node is an attribute.
                return Node is Attribute61850 ? ((Attribute61850)(Node)).Fc : FcParam.Value ;
            }
            set { FcParam.Value = value; }
        }
        public uint Ix { get { return IxParam.Value; } set { IxParam.Value = value; } }
        public FcdaGroup FcdaGroup { get { return FcdaGroupParam.Value; } set { FcdaGroupParam.Value = value; } }
       
        /// <summary>
        /// Every constructor must call this before any property is used, since each property
        /// dereferences its parameter. The null verifier is cast to select the overload that takes
        /// an IValueVerifyer.
        /// </summary>
        private void CreateParams()
        {
            FcParam = CreateParameter<FCEnum>(FCEnum.NotSpecified);
            IxParam = CreateParameter<uint>(0);
            NodeParam = CreateParameter<BaseElement61850>((IValueVerifyer)null);
            FcdaGroupParam = CreateParameter<FcdaGroup>((IValueVerifyer)null);
        }

        public FCDA() : base(Node61850Type.FCDA)
        {
            CreateParams();
        }

        /// <summary>
        /// base(node) runs first, then fresh parameters are created and filled. Fc is read through
        /// the getter, so the copy stores the source node's attribute Fc when there is one.
        /// </summary>
        public FCDA(FCDA node) :base(node)
        {
            CreateParams();

            this.Fc = node.Fc;
            this.Ix = node.Ix;
            this.Node = node.Node;
        }

        public override CidBase PackToCid()
        {
            CidFcda cidFcda = new CidFcda((System.Xml.XmlElement)null);
            return PackToCid(cidFcda);
        }

        public override CidBase PackToCid(CidBase cid)
        {
            CidFcda cidFcda = cid as CidFcda;
            if (cidFcda == null)
                throw new System.ArgumentException();

            // Node must be set here, because GetParent is called on it directly.
            LogicalDevice ld = Node.GetParent<LogicalDevice>();
            cidFcda.ldInst = ld != null ? ld.Inst : string.Empty;

            AnyLN ln = Node.GetParent<AnyLN>();
            // LN0 has no prefix, so only other logical nodes are cast to LN to read one.
            cidFcda.prefix = ln == null || ln.Node61850Type == Node61850Type.LN0? string.Empty : ((LN)ln).Prefix;

            cidFcda.lnClass = ln == null ? string.Empty : ln.LnClass;
            cidFcda.lnInst = ln == null ? string.Empty : ln.Inst;

            // DO and DA come from the derived properties, not from the stored DoName and DaName.
            cidFcda.doName = DO;
            cidFcda.daName = DA;

            cidFcda.fc = Fc;
            cidFcda.ix = Ix;

            return base.PackToCid(cid);
        }

        public static FCDA GetFCDA(CidFcda elem)
        {

            FCDA fcda = new FCDA() { LdInst = elem.ldInst, Prefix = elem.prefix, LnClass = elem.lnClass, LnInst = elem.lnInst, DoName = elem.doName, DaName = elem.daName, Fc = elem.fc, Ix = elem.ix };


            return fcda;
        }

        public string GetPath()
        {
            // Returns an empty string when no node is referenced.
            return Node != null ? Node.Path : string.Empty;
        }



    }

    /// <summary>
    /// Has no members; FcdaGroupParam holds a reference of this type.
    /// </summary>
    public class FcdaGroup
    {
    }

}
