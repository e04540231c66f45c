/*
 * Wraps a Text element and adds an optional source attribute on top of the base class handling;
 * Load reads it with an empty-string default and Save writes it only when it is not empty.
 */
using System.Xml;

namespace IEC61850.Cid
{
    public class CidText:CidAnyContentFromOtherNamespace   
	{

		public string source;// {Default=""} Optional

        /// <summary>
        /// Unlike the sibling classes, an element argument is required here; there is no
        /// parameterless form.
        /// </summary>
        public CidText(XmlElement xmlElement):base(CidEnums.CidNodeTypes.Text, xmlElement) 
        {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);

            if (null == xmlElement || xmlElement.Name != NodeName)
                return;

            XmlElement attrElem = xmlElement;

            source = this.GetAttrValueOptional(attrElem, () => source, string.Empty);
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            XmlElement selfElement = base.Save(doc, xmlElement);

            // The empty string is the default, so it is left out of the output.
            if (source != string.Empty )
				this.AddAttr(doc, selfElement, () => source);
            
            return selfElement;

        }

    }
}
