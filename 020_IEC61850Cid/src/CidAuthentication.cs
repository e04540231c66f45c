/*
 * Models an Authentication element as five flags. Load falls back to true for none and to false
 * for the other four. Save writes a flag only when it differs from that fallback, so a default
 * object writes no flag attributes. For example, none=false and password=true writes only none and
 * password.
 */
using System.Linq.Expressions;
using System.Xml;

namespace IEC61850.Cid
{
    public class CidAuthentication : CidBase
    {
        public bool none;
        public bool password;
        public bool weak;
        public bool strong;
        public bool certificates;

        public CidAuthentication(XmlElement xmlElement = null)
            : base(CidEnums.CidNodeTypes.Authentication, xmlElement)
        {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName)
                return;

            var el = xmlElement;

            none = GetAttrValueOptional<bool>(el, () => none, true);
            password = GetAttrValueOptional<bool>(el, () => password, false);
            weak = GetAttrValueOptional<bool>(el, () => weak, false);
            strong = GetAttrValueOptional<bool>(el, () => strong, false);
            certificates = GetAttrValueOptional<bool>(el, () => certificates, false);
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var el = base.Save(doc, xmlElement);

            // The test is inverted for none because its fallback is true.
            if (!none) AddAttr(doc, el, () => none);
            if (password) AddAttr(doc, el, () => password);
            if (weak) AddAttr(doc, el, () => weak);
            if (strong) AddAttr(doc, el, () => strong);
            if (certificates) AddAttr(doc, el, () => certificates);
            
            return el;
        }
    }
}
