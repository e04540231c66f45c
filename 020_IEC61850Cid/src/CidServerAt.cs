/*
 * Models a ServerAt element whose only attribute of its own is apName, which is read on Load and
 * added on Save.
 */
using System.Xml;

namespace IEC61850.Cid {
    public class CidServerAt : CidUnNaming {
        #region Data

        public string apName;
        #endregion
        #region Constructor, loading and saving

        public CidServerAt(XmlElement xmlElement = null) : base(CidEnums.CidNodeTypes.ServerAt, xmlElement) {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement) {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName) return;

            var xe = xmlElement;

            apName = GetAttrValue(xe, () => apName, "", false);
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement) {
            var xe = base.Save(doc, xmlElement);

            // apName is added with no default check, unlike the optional attributes in the other
            // elements.
            AddAttr(doc, xe, () => apName);

            return xe;
        }
        #endregion
    }
}
