/*
 * Maps a PhysConn element: a required type attribute and one CidP child for each "P" element. Save
 * writes only the type attribute itself.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using static IEC61850.CidEnums;


namespace IEC61850.Cid
{
    public class CidPhysConn : CidUnNaming
    {
        public string type;

        /// <summary>
        /// Returns a fresh list on each access, so changes to it do not reach the children.
        /// </summary>
        public List<CidP> PList => childs.OfType<CidP>().ToList();

        public CidPhysConn(XmlElement xmlElement = null) : base(CidNodeTypes.PhysConn, xmlElement)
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

            // Only direct children named "P" are kept, and other child elements are ignored.
            AddChilds(node.ChildNodes.OfType<XmlElement>().Where(x => x.Name == "P").Select(x => new CidP(x)));
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var node = base.Save(doc, xmlElement);
            AddAttr(doc, node, () => type);

            return node;
        }
    }
}
