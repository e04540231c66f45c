/*
 * Models an SDO element with name and type attributes and an optional count, which is kept as text
 * and defaults to "0".
 */
using System.Xml;

namespace IEC61850.Cid {
    public class CidSdo : CidUnNaming {
        #region Data

        public string name;
        public string count;
        public string type;
        #endregion
        #region Constructor, loading and saving

        public CidSdo(XmlElement xmlElement = null) : base(CidEnums.CidNodeTypes.SDO, xmlElement) {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement) {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName) return;

            var xe = xmlElement;

            name = GetAttrValue(xe, () => name, string.Empty, false);
            count = GetAttrValueOptional(xe, () => count, "0");
            type = GetAttrValue(xe, () => type, string.Empty, false);
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement) {
            var xe = base.Save(doc, xmlElement);

            AddAttr(doc, xe, () => name);
            AddAttr(doc, xe, () => type);

            // count is compared as a string, so only the exact text "0" is left out on save. Any
            // other text, even "00", is written.
            if (count != "0") AddAttr(doc, xe, () => count);

            return xe;
        }
        #endregion
    }
}
