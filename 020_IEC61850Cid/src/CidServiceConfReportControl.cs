/*
 * Adds two optional attributes, bufMode and bufConf, to the max-count service element. Each is
 * loaded with a default and written back only when it differs from that default, after the base
 * Load or Save has run.
 */
using System.Xml;

namespace IEC61850.Cid {
    public class CidServiceConfReportControl : CidServiceWithMax {
        #region Data

        public CidEnums.ServiceConfReportControlBufMode bufMode;
        public bool bufConf;
        #endregion
        #region Constructor, loading and saving

        /// <summary>
        /// The node type comes from the caller, so this class can back several element names. Load
        /// reads only an element whose name matches that type's NodeName.
        /// </summary>
        public CidServiceConfReportControl(CidEnums.CidNodeTypes nType, XmlElement xmlElement = null) : base(nType, xmlElement) {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement) {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName) return;

            var xe = xmlElement;

            bufMode = GetAttrValueOptional(xe, () => bufMode, CidEnums.ServiceConfReportControlBufMode.NotSpecified);
            bufConf = GetAttrValueOptional(xe, () => bufConf, false);
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement) {
            var xe = base.Save(doc, xmlElement);

            // The enum value 0 is left out on save, and any nonzero mode is written.
            if (bufMode != 0) AddAttr(doc, xe, () => bufMode);
            // bufConf is written only when true, since false is its load default.
            if (bufConf) AddAttr(doc, xe, () => bufConf);

            return xe;
        }
        #endregion
    }
}
