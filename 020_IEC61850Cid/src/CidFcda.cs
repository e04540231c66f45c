/*
 * Reads and writes an FCDA element, which is one data-attribute reference inside a data set. Load
 * fills six name strings, the functional-constraint enum fc and the index ix from attributes. Save
 * writes them back onto the element from CidBase.Save. Save leaves out each name string that is
 * empty and an ix of 0, but always writes fc, so a loaded element does not gain empty attributes
 * when written again.
 */
using System.Linq.Expressions;
using System.Xml;

namespace IEC61850.Cid
{
    public class CidFcda : CidBase
    {
        public string ldInst;
        public string prefix;
        public string lnClass;
        public string lnInst;
        public string doName;
        public string daName;
        public CidEnums.FCEnum fc;
        public uint ix;

        public CidFcda(XmlElement xmlElement = null)
            : base(CidEnums.CidNodeTypes.FCDA, xmlElement)
        {
            Load(xmlElement);
        }

        #region load/save
        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName) return;
            XmlElement el = xmlElement;
            ldInst = GetAttrValueOptional(el, () => ldInst, string.Empty);
            prefix = GetAttrValueOptional(el, () => prefix, string.Empty);
            lnClass = GetAttrValueOptional(el, () => lnClass, string.Empty);
            lnInst = GetAttrValueOptional(el, () => lnInst, string.Empty);
            doName = GetAttrValueOptional(el, () => doName, string.Empty);
            daName = GetAttrValueOptional(el, () => daName, string.Empty);
            // Unlike the other fields, fc is read with GetAttrValue rather than the optional
            // reader, and NotSpecified is passed as its default value.
            fc = GetAttrValue(el, () => fc, CidEnums.FCEnum.NotSpecified, false);
            ix = GetAttrValueOptional(el, () => ix, 0u);
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var el = base.Save(doc, xmlElement);
            if (ldInst != string.Empty)
                AddAttr(doc, el, () => ldInst);
            if (prefix != string.Empty)
                AddAttr(doc, el, () => prefix);
            if (lnClass != string.Empty)
                AddAttr(doc, el, () => lnClass);
            if (lnInst != string.Empty)
                AddAttr(doc, el, () => lnInst);
            if (doName != string.Empty)
                AddAttr(doc, el, () => doName);
            if (daName != string.Empty)
                AddAttr(doc, el, () => daName);
            AddAttr(doc, el, () => fc);
            // An ix of 0 is treated as absent: an element with ix="0" loads as 0 and is then saved
            // without the attribute.
            if (ix != 0)
                AddAttr(doc, el, () => ix);
            return el;
        }
        #endregion
    }
}
