using static IEC61850.CidEnums;
using System.Xml;

namespace IEC61850.Cid
{
    /// <summary>
    /// Abstract base that adds the name and desc attributes to an element. The constructor does not
    /// call Load. Each concrete class shown here calls Load from its own constructor, so the Load
    /// chain runs once the whole object is built.
    /// </summary>
    public abstract class CidNaming : CidBaseElement
    {
        public string desc;

        public string name;

        public CidNaming(CidNodeTypes nType, XmlElement xmlElement = null) : base(nType, xmlElement)
        { }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName)
                return;

            var node = xmlElement;

            // desc is optional with an empty fallback; name is read as a required attribute.
            desc = GetAttrValueOptional(node, () => desc, "");
            name = GetAttrValue(node, () => name, "", false);
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var node = base.Save(doc, xmlElement);

            // name is always written first; desc follows only when it is neither null nor empty.
            AddAttr(doc, node, () => name);
            if (!string.IsNullOrEmpty(desc)) AddAttr(doc, node, () => desc);

            return node;
        }
    }
}
