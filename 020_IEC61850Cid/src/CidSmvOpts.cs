/*
 * Maps the five boolean attributes of an SmvOpts element onto fields. Load runs the base load,
 * checks that the element name matches NodeName, then reads each attribute with its default: true
 * for sampleSynchronized and false for the other four. Save mirrors this by writing an attribute
 * only when its value differs from that default.
 */
using System.Xml;
using System.Linq.Expressions;

namespace IEC61850.Cid
{
    public class CidSmvOpts:CidBase   
	{

        public bool refreshTime; // = false;
        public bool sampleSynchronized; // = true;
        public bool sampleRate; // = false;
		public bool dataSet; // = false;
		public bool security; // = false;

        public CidSmvOpts(XmlElement xmlElement = null) : base(CidEnums.CidNodeTypes.SmvOpts, xmlElement)
        {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);

            if (null == xmlElement || xmlElement.Name != NodeName)
                return;

            XmlElement attrElem = xmlElement;

            refreshTime = this.GetAttrValueOptional(attrElem, () => refreshTime, false);

            // Unlike the other flags, a missing attribute yields true here.
            sampleSynchronized = this.GetAttrValueOptional(attrElem, () => sampleSynchronized, true);

            sampleRate = this.GetAttrValueOptional(attrElem, () => sampleRate, false);

            dataSet = this.GetAttrValueOptional(attrElem, () => dataSet, false);

            security = this.GetAttrValueOptional(attrElem, () => security, false);

        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            XmlElement selfElement = base.Save(doc, xmlElement);

            if(refreshTime)
				this.AddAttr(doc, selfElement, () => refreshTime);
            
            // The test is inverted because the default is true: with the attribute absent Load
            // gives true and nothing is written; only false is emitted.
            if (!sampleSynchronized)
				this.AddAttr(doc, selfElement, () => sampleSynchronized);
            
            if (sampleRate)
				this.AddAttr(doc, selfElement, () => sampleRate);
            
            if (dataSet)
				this.AddAttr(doc, selfElement, () => dataSet);
            
            if (security)
				this.AddAttr(doc, selfElement, () => security);
            
            return selfElement;
        }
    }
}
