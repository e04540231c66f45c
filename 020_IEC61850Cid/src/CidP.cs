/*
 * Maps a P element: a required type attribute plus the element's text, kept in Value. Save writes
 * type always and sets the inner text only when Value is neither null nor empty.
 */
using System.Xml;

namespace IEC61850.Cid
{
    public class CidP : CidBase
    {
        public string type;
        public string Value;

        public CidP(XmlElement xmlElement = null) : base(CidEnums.CidNodeTypes.P, xmlElement)
        {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName)
                return;

            var node = xmlElement;
            type = GetAttrValue(node, () => type, string.Empty, false);

            // InnerText joins all descendant text, so nested markup inside P is flattened to a
            // string.
            Value = node.InnerText;
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var node = base.Save(doc, xmlElement);
            AddAttr(doc, node, () => type);

            // An empty Value leaves the new element with no text node.
            if (!string.IsNullOrEmpty(Value)) node.InnerText = Value;

            return node;
        }
    }
}
