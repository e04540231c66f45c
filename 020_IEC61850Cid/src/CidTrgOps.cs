/*
 * Maps the six trigger-option booleans of a TrgOps element onto fields. Load runs the base load,
 * checks the element name, then reads each flag with its default: true for gi and false for the
 * others. Save writes only flags that differ from those defaults, so a default TrgOps produces no
 * attributes.
 */
using System.Xml;
using System.Linq.Expressions;

namespace IEC61850.Cid
{
    public class CidTrgOps:CidBase   
	{
    
		public bool dchg; // = false;
		public bool qchg; // = false;
		public bool dupd; // = false;
		public bool period; // = false;
		/// <summary>
		/// The true initializer makes a node created without an element agree with the default that
		/// Load uses, so Save omits gi for it as well.
		/// </summary>
		public bool gi = true;
		public bool includeAll; // = false;

        public CidTrgOps(XmlElement xmlElement=null) : base(CidEnums.CidNodeTypes.TrgOps, xmlElement)
        {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);

            if (null == xmlElement || xmlElement.Name != NodeName)
                return;

            XmlElement attrElem = xmlElement;

            dchg = this.GetAttrValueOptional(attrElem, () => dchg, false);

            qchg = this.GetAttrValueOptional(attrElem, () => qchg, false);

            dupd = this.GetAttrValueOptional(attrElem, () => dupd,false);

            period = this.GetAttrValueOptional(attrElem, () => period, false);

            // Absence of the attribute gives true here, unlike the other five flags.
            gi = this.GetAttrValueOptional(attrElem, () => gi, true);

            includeAll = this.GetAttrValueOptional(attrElem, () => includeAll,false);

        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            XmlElement selfElement = base.Save(doc, xmlElement);

            if (dchg)
                this.AddAttr(doc, selfElement, () => dchg);

            if (qchg)
                this.AddAttr(doc, selfElement, () => qchg);

            if (dupd)
                this.AddAttr(doc, selfElement, () => dupd);
            
            if (period)
				this.AddAttr(doc, selfElement, () => period);
            
            // Inverted test: gi defaults to true, so only gi="false" is written; for example, an
            // element with no gi attribute loads as true and saves without it.
            if (!gi)
				this.AddAttr(doc, selfElement, () => gi);
            
            if (includeAll)
				this.AddAttr(doc, selfElement, () => includeAll);
            
            return selfElement;

        }
    }
}
