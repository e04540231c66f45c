/*
 * Adds an optional modify flag to the service element that handles max and max attributes. The
 * flag defaults to true when the attribute is absent.
 */
using System.Xml;

namespace IEC61850.Cid {
    public class CidServiceForConfDataSet : CidServiceWithMaxAndMaxAttributes {
        #region Data

        public bool modify;
        #endregion
        #region Constructor, loading and saving

        public CidServiceForConfDataSet(CidEnums.CidNodeTypes nType, XmlElement xmlElement = null) : base(nType, xmlElement) {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement) {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName) return;

            var xe = xmlElement;

            modify = GetAttrValueOptional(xe, () => modify, true);
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement) {
            var xe = base.Save(doc, xmlElement);

            // Only a false modify is written, because true is the load default. A stated
            // modify="true" is therefore dropped on save.
            if (!modify) AddAttr(doc, xe, () => modify);

            return xe;
        }
        #endregion
    }
}
