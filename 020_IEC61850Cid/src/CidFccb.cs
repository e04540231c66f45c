/*
 * Maps an FCCB element of a CID file onto a plain object. The constructor passes the element to
 * CidBase and then runs Load, which copies eight attributes into public string fields. Save writes
 * all eight back onto the element returned by CidBase.Save. Load ignores a null element, and also
 * one whose qualified name is not NodeName, so in those cases the fields keep their defaults.
 */
using System.Linq.Expressions;
using System.Xml;

namespace IEC61850.Cid
{
    public class CidFccb : CidBase
    {
        public string ldInst;
        public string prefix;
        public string lnClass;
        public string lnInst;
        public string cbName;
        public string daName;
        public string fc;
        public string mustUnderstand;

        public CidFccb(XmlElement xmlElement = null)
            : base(CidEnums.CidNodeTypes.FCCB, xmlElement)
        {
            Load(xmlElement);
        }

        #region load/save
        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            // Name is the qualified name with any prefix, which is unlike the GOOSE classes that
            // compare LocalName instead.
            if (xmlElement == null || xmlElement.Name != NodeName) return;
            var el = xmlElement;
            ldInst = GetAttrValue<string>(el, () => ldInst, string.Empty, false);
            prefix = GetAttrValue(el, () => prefix, string.Empty, false);
            lnClass = GetAttrValue(el, () => lnClass, string.Empty, false);
            lnInst = GetAttrValue(el, () => lnInst, string.Empty, false);
            cbName = GetAttrValue(el, () => cbName, string.Empty, false);
            daName = GetAttrValue(el, () => daName, string.Empty, false);
            fc = GetAttrValue(el, () => fc, string.Empty, false);
            // mustUnderstand stays a string, and a missing attribute is given the text "false",
            // not a boolean.
            mustUnderstand = GetAttrValue(el, () => mustUnderstand, "false", false);
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var el = base.Save(doc, xmlElement);
            // Every attribute is written, empty strings included, whereas CidFcda leaves empty
            // ones out.
            AddAttr(doc, el, () => ldInst);
            AddAttr(doc, el, () => prefix);
            AddAttr(doc, el, () => lnClass);
            AddAttr(doc, el, () => lnInst);
            AddAttr(doc, el, () => cbName);
            AddAttr(doc, el, () => daName);
            AddAttr(doc, el, () => fc);
            AddAttr(doc, el, () => mustUnderstand);
            return el;
        }
        #endregion
    }
}
