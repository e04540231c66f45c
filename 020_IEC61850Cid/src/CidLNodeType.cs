/*
 * Maps an LNodeType element to an object holding iedType, lnClass and one CidDo child per "DO"
 * element. Load reads the attributes and builds the children. Save writes lnClass always and
 * iedType only when it is not the empty string, which is the value Load falls back to.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using static IEC61850.CidEnums;


namespace IEC61850.Cid
{
    public class CidLNodeType : CidIDNaming
    {
        public string iedType;
        public string lnClass;

        /// <summary>
        /// Each access builds a new List from childs, so adding to or removing from the returned
        /// list leaves the children unchanged.
        /// </summary>
        public List<CidDo> DoList => childs.OfType<CidDo>().ToList();

        public CidLNodeType(XmlElement xmlElement = null) : base(CidNodeTypes.LNodeType, xmlElement)
        {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName)
                return;

            var node = xmlElement;

            iedType = GetAttrValueOptional(node, () => iedType, string.Empty);
            lnClass = GetAttrValue(node, () => lnClass, string.Empty, false);

            AddChilds(node.ChildNodes.OfType<XmlElement>().Where(x => x.Name == "DO").Select(x => new CidDo(x)));
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var node = base.Save(doc, xmlElement);
           

            // An empty iedType, the Load fallback, is left out so a file without the attribute
            // saves without it.
            if (iedType != string.Empty) AddAttr(doc, node, () => iedType);
            AddAttr(doc, node, () => lnClass);

            return node;
        }
    }
}
