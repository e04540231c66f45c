/*
 * Maps a Log element whose only own attribute is an optional name. Save writes that name only when
 * it is neither null nor empty.
 */
using static IEC61850.CidEnums;
using System.Xml;


namespace IEC61850.Cid
{
    public class CidLog : CidUnNaming
    {
        public string name;

        public CidLog(XmlElement xmlElement) : base(CidNodeTypes.Log, xmlElement)
        {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName)
                return;

            var node = xmlElement;

            // The fallback is string.Empty, which the check in Save treats the same as a missing
            // attribute.
            name = GetAttrValueOptional(node, () => name, string.Empty);
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var node = base.Save(doc, xmlElement);
            if (!string.IsNullOrEmpty(name)) AddAttr(doc, node, () => name);

            return node;
        }
    }
}
