/*
 * Maps a ProtNs element: an optional type attribute and the element text held in value. Save
 * leaves out type when it equals the "8-MMS" fallback and always sets the inner text from value.
 */
using System.Xml;

namespace IEC61850.Cid
{
    public class CidProtNs : CidBase
    {

        public string value;
        public string type;

        public CidProtNs(XmlElement xmlElement) : base(CidEnums.CidNodeTypes.ProtNs, xmlElement)
        {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName)
                return;

            var node = xmlElement;
            // "8-MMS" is the fallback, and Save drops type when it still holds that string.
            type = GetAttrValueOptional(node, () => type, "8-MMS");
            value = node.InnerText;
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var node = base.Save(doc, xmlElement);
            if (type != "8-MMS") AddAttr(doc, node, () => type);

            // The text is set without an empty check, unlike the other text-bearing elements here.
            node.InnerText = value;

            return node;
        }
    }
}
