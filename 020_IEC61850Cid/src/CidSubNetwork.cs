/*
 * Reads and writes a SubNetwork element with an optional type attribute, at most one BitRate child
 * and ConnectedAP children. Load runs the base load, checks the element name, then wraps the
 * matching child elements and registers them in the shared childs collection.
 */
using System.Linq;
using System.Collections.Generic;
using System.Xml;

namespace IEC61850.Cid
{
    public class CidSubNetwork:CidNaming   
	{
        public string type; // {Default=""} Optional
        /// <summary>
        /// BitRate is kept both in this field and in childs, so it is also reachable through the
        /// generic child list.
        /// </summary>
        public CidBitRate BitRate; // Optional (min=0, max=1)

        public List<CidConnectedAp> ConnectedAPList { get { return childs.OfType<CidConnectedAp>().ToList(); } } // min=1  max=unbounded

        public CidSubNetwork(XmlElement xmlElement=null) : base(CidEnums.CidNodeTypes.SubNetwork,xmlElement)
        {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);

            if (null == xmlElement || xmlElement.Name != NodeName)
                return;

            XmlElement attrElem = xmlElement;

            type = this.GetAttrValueOptional(attrElem, () => type, string.Empty);

            var childElems = xmlElement.ChildNodes.OfType<XmlElement>();

            //BitRate
            BitRate = childElems.Where(x => x.Name == "BitRate").Select(x => new CidBitRate(x)).FirstOrDefault();
            // The null check keeps a missing BitRate out of childs.
            if (BitRate!=null)
                AddChild(BitRate);

            //ConnectedAP
            AddChilds(childElems.Where(x => x.Name == "ConnectedAP").Select(x => new CidConnectedAp(x)));

        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            XmlElement selfElement = base.Save(doc, xmlElement);

            // Both null and empty type skip the attribute, matching the empty-string default used
            // by Load.
            if (!string.IsNullOrEmpty(type))
                this.AddAttr(doc, selfElement, () => type);

            return selfElement;
        }

    }
}
