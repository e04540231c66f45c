/*
 * Reads and writes an SMVSettings XML element: three ServiceSettingsEnum attributes, one boolean,
 * and SmpRate, SamplesPerSec and SecPerSamples child elements kept as typed child nodes. The
 * constructor calls Load, which first runs the base load and then returns early unless the element
 * exists and its name equals NodeName, so a null element leaves every field at its C# default.
 * Save writes an attribute only when it differs from its default (Fix or false), so defaults are
 * left out of the output. The three list properties are derived on each read from the shared
 * childs collection.
 */
using System.Linq;
using System.Collections.Generic;
using System.Xml;

namespace IEC61850.Cid
{
    public class CidSMVSettings:CidServiceSettings   
	{

		public CidEnums.ServiceSettingsEnum svID; // = CidEnums.ServiceSettingsEnum.Fix
		public CidEnums.ServiceSettingsEnum optFields; // = CidEnums.ServiceSettingsEnum.Fix
		public CidEnums.ServiceSettingsEnum smpRate; // = CidEnums.ServiceSettingsEnum.Fix
		public bool samplesPerSec; // = false

        /// <summary>
        /// Each read filters childs by type and builds a new list, so adding to or removing from
        /// the returned list does not change this node.
        /// </summary>
        public List<CidSmpRate> SmpRateList { get { return childs.OfType<CidSmpRate>().ToList(); } }
        public List<CidSamplesPerSec> SamplesPerSecList { get { return childs.OfType<CidSamplesPerSec>().ToList(); } }
        public List<CidSecPerSamples> SecPerSamplesList { get { return childs.OfType<CidSecPerSamples>().ToList(); } }

        public CidSMVSettings(XmlElement xmlElement =null) : base(CidEnums.CidNodeTypes.SMVSettings, xmlElement)
        {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);

            // Name includes any namespace prefix, so the match is on the qualified name; on a
            // mismatch the fields keep whatever values they already held.
            if (null == xmlElement || xmlElement.Name != NodeName)
                return;

            XmlElement attrElem = xmlElement;

            svID = this.GetAttrValueOptional(attrElem, () => svID, CidEnums.ServiceSettingsEnum.Fix);

            optFields = this.GetAttrValueOptional(attrElem, () => optFields, CidEnums.ServiceSettingsEnum.Fix);

            smpRate = this.GetAttrValueOptional(attrElem, () => smpRate, CidEnums.ServiceSettingsEnum.Fix);

            samplesPerSec = this.GetAttrValueOptional(attrElem, () => samplesPerSec,false);

            // Only element nodes are kept, so text and comment nodes are skipped.
            var childElems = attrElem.ChildNodes.OfType<XmlElement>();


            //SmpRate
            AddChilds(childElems.Where(x => x.Name == "SmpRate").Select(x => new CidSmpRate(x)));

            AddChilds(childElems.Where(x => x.Name == "SamplesPerSec").Select(x => new CidSamplesPerSec(x)));

            AddChilds(childElems.Where(x => x.Name == "SecPerSamples").Select(x => new CidSecPerSamples(x)));

        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            XmlElement selfElement = base.Save(doc, xmlElement);

            // Fix is treated as the default, so any other enum value is the only case that
            // produces an svID attribute.
            if (svID!=CidEnums.ServiceSettingsEnum.Fix)
                this.AddAttr(doc, selfElement, ()=>svID);

            if (optFields != CidEnums.ServiceSettingsEnum.Fix)
				this.AddAttr(doc, selfElement, ()=>optFields);
            
            if (smpRate != CidEnums.ServiceSettingsEnum.Fix)
				this.AddAttr(doc, selfElement, ()=>smpRate);
            
            // samplesPerSec defaults to false, so only true is written.
            if (samplesPerSec)
				this.AddAttr(doc, selfElement, ()=>samplesPerSec);
            
            return selfElement;
        }
    }
}
