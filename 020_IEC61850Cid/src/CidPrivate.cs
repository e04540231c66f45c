/*
 * Maps a Private element and keeps its type both as a PrivateTypes value and as the raw string. A
 * type name that does not parse becomes PrivateTypes.Other. In that case the raw name and the
 * element's inner XML are kept so Save can write them back as they were read. Known types are
 * written from the enum value and do not carry inner XML from Load.
 */
using static IEC61850.CidEnums;
using System;
using System.Xml;

namespace IEC61850.Cid
{
    public class CidPrivate : CidAnyContentFromOtherNamespace
    {

        /// <summary> Private type </summary>
        public PrivateTypes type;
        public string source;

        public string InnerXml;

        public string typeName;

        public CidPrivate(XmlElement xmlElement = null) : base(CidNodeTypes.Private, xmlElement)
        {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName)
                return;

            var node = xmlElement;
            // The raw string is stored in typeName, and the enum field is filled by the parse
            // below.
            typeName = GetAttrValue(node, () => type, string.Empty, false);
            // The parse ignores case, so "Foo" and "foo" give the same member. As with
            // Enum.TryParse in general, a numeric string also parses.
            if (!Enum.TryParse<PrivateTypes>(typeName, true, out type))
                type = PrivateTypes.Other;

            source = GetAttrValueOptional(node, () => source, string.Empty);
            // Inner XML is only captured for Other, so content under a recognised type is not
            // kept.
            if (type == PrivateTypes.Other)
                InnerXml = xmlElement.InnerXml;
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var node = base.Save(doc, xmlElement);

            // Other writes typeName, the text that was read; any other type writes the enum value.
            if (type != PrivateTypes.Other)
                AddAttr(doc, node, () => type);
            else
                AddAttr(doc, node, () => type, typeName);

            if (!string.IsNullOrEmpty(source)) AddAttr(doc, node, () => source);
            if (!string.IsNullOrEmpty(InnerXml))
                node.InnerXml = InnerXml;

            return node;
        }

    }
}
