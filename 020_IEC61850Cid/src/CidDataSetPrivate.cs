/*
 * Reads and writes a DataSet element that sits in its own namespace and prefix, set by the three
 * overrides below. Load fills the name and structType attributes and turns each "item" child into
 * a CidDataSetItem held as a child node. Save writes both attributes back every time, with no
 * default-skipping. The constructor runs Load, so passing an element gives a filled object.
 */
using System.Linq;
using System.Xml;
using static IEC61850.CidEnums;

namespace IEC61850.Cid
{
    /// <summary>
    /// DataSet - собственный тип данных
    /// </summary>
    public class CidDataSetPrivate : CidBase
    {
        public string name;
        public DataSetStructType structType;

        /// <summary>
        /// NodeNamespace, NodeNamespacePrefix and NodeName together give the qualified element this
        /// class matches and emits.
        /// </summary>
        protected override string NodeNamespace => sybenor3Namespace;
        protected override string NodeNamespacePrefix => melrevio;
        protected override string NodeName => "DataSet";

        public CidDataSetPrivate(XmlElement xmlElement = null) : base(CidNodeTypes.DataSetPrivate, xmlElement)
        {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            // LocalName is compared, not Name, so a prefix on the element does not stop the match.
            if (xmlElement == null || xmlElement.LocalName != NodeName)
                return;

            var node = xmlElement;
            name = GetAttrValue(node, () => name, string.Empty, false);
            // 4U is the fallback passed when the attribute is read; the result is cast to the
            // enum.
            structType = (DataSetStructType)GetAttrValue(node, () => structType, 4U, false);

            AddChilds(node.ChildNodes.OfType<XmlElement>().Where(x => x.LocalName == "item").Select(x => new CidDataSetItem(x)));
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var node = base.Save(doc, xmlElement);
            AddAttr(doc, node, () => name);
            AddAttr(doc, node, () => structType, (uint)structType);

            return node;
        }
    }
}
