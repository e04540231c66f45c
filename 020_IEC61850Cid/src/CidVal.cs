/*
 * Reads and writes a Val element: its text content as value and an sGroup attribute defaulting to
 * 1. Save decides whether to emit sGroup by looking at how many Val siblings the same parent
 * holds.
 */
using System;
using System.Xml;
using System.Linq;
using System.Linq.Expressions;

namespace IEC61850.Cid
{
    public class CidVal:CidBase   
	{
        public string value;
        /// <summary>
        /// Defaults to 1, the same default that Load passes for a missing attribute.
        /// </summary>
        public uint sGroup = 1; // {minInclusive=1}{Default=1}

        public CidVal(XmlElement xmlElement = null) : base(CidEnums.CidNodeTypes.Val, xmlElement)
        {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);

            if (null == xmlElement || xmlElement.Name != NodeName)
                return;

            XmlElement attrElem = xmlElement;

            sGroup = this.GetAttrValueOptional(attrElem, () => sGroup, 1u);

            // InnerText joins the text of all descendant nodes, not only direct text.
            value = attrElem.InnerText;

        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            XmlElement selfElement = base.Save(doc, xmlElement);

            // sGroup 1 is written only when the parent holds more than one Val; for example, a
            // single Val with sGroup 1 omits it, two Vals both write sGroup="1", and sGroup 2 is
            // always written. With no parent the count is 0, so it is omitted.
            bool needSave = sGroup == 1 ? ((Parent?.Childs.OfType<CidVal>().Count() ?? 0) > 1) : true;
            
            if (needSave)
				this.AddAttr(doc, selfElement, () => sGroup);
            
            // An empty value leaves the element without text content.
            if (value != string.Empty)
                selfElement.InnerText = value;

            return selfElement;
        }

    }
}
