/*
 * Represents one EnumVal. ord and the optional desc come from attributes and value comes from the
 * element text. Save always writes ord, writes desc only when it is non-empty and sets the text
 * only when value is not the empty string.
 */
using System.Xml;

namespace IEC61850.Cid
{
    public class CidEnumVal : CidBase
    {
        public int ord;
        public string desc;
        public string value;

        public CidEnumVal(System.Xml.XmlElement xmlElement = null) : base(CidEnums.CidNodeTypes.EnumVal, xmlElement)
        {
            this.Load(xmlElement);
        }
        public override void Load(System.Xml.XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != this.NodeName) return;

            var e = xmlElement;

            // ord falls back to 0, so a missing ord saves as ord="0".
            ord = GetAttrValue(e, () => ord, 0, isOptional: true );
            desc = GetAttrValueOptional(e, () => desc, "");
            value = e.InnerText;
        }
        public override System.Xml.XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var ret = base.Save(doc, xmlElement);
            AddAttr(doc, ret, () => ord);
            if (!string.IsNullOrEmpty(desc)) AddAttr(doc, ret, () => desc);
            if (value != "") ret.InnerText = value;
            return ret;
        }
    }

}
