/*
 * Abstract base that adds an optional desc attribute to CidBaseElement, loading it with an empty
 * default and saving it only when it is non-empty. Subclasses extend Load and Save by calling
 * these first.
 */
using System.Xml;
using System.Linq.Expressions;


namespace IEC61850.Cid
{
    public abstract class CidUnNaming:CidBaseElement  
	{
			
		public string desc; // {Default=""} Optional

        public CidUnNaming(CidEnums.CidNodeTypes nType, XmlElement xmlElement = null) : base(nType, xmlElement) { }


        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);

            // LocalName ignores any namespace prefix, so a prefixed element still matches NodeName
            // here, while the subclasses shown compare Name.
            if (null == xmlElement || xmlElement.LocalName != NodeName)
                return;

            XmlElement attrElem = xmlElement;

            desc = this.GetAttrValueOptional(attrElem, () => desc, "");

        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            XmlElement selfElement = base.Save(doc, xmlElement);

            // Null and empty desc are both treated as absent.
            if (!string.IsNullOrEmpty(desc))
                this.AddAttr(doc, selfElement, () => desc);

            return selfElement;
        }

    }
}
