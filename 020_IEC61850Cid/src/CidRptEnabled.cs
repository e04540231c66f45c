/*
 * Maps an RptEnabled element: the max attribute and one CidClientLN child for each "ClientLN"
 * element. Load falls back to 1 for max. Save writes max only when it is not 1, so max="3"
 * round-trips while max="1" or a missing max saves with no attribute.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using static IEC61850.CidEnums;


namespace IEC61850.Cid
{
    public class CidRptEnabled : CidUnNaming
    {
        public uint max;

        /// <summary>
        /// Each access builds a new list from childs, so changes to the list do not reach the
        /// children.
        /// </summary>
        public List<CidClientLN> ClientLN => childs.OfType<CidClientLN>().ToList();

        public CidRptEnabled(XmlElement xmlElement = null) : base(CidNodeTypes.RptEnabled, xmlElement)
        {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName)
                return;

            var node = xmlElement;

            max = GetAttrValueOptional(node, () => max, (uint)1);

            // Only direct ClientLN children are taken, in document order.
            AddChilds(node.ChildNodes.OfType<XmlElement>().Where(x => x.Name == "ClientLN").Select(x => new CidClientLN(x)));
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var node = base.Save(doc, xmlElement);
            if (max != 1) AddAttr(doc, node, () => max);

            return node;
        }
    }
}
