/*
 * Adds the appID and dataLabel service settings of a GSESettings element to what
 * CidServiceSettings already handles. Both are loaded with Fix passed as the default. Save writes
 * each one only when it differs from Fix, so an absent attribute and Fix mean the same thing.
 */
using System.Linq.Expressions;
using System.Xml;

namespace IEC61850.Cid
{
    public class CidGSESettings : CidServiceSettings
    {
        public CidEnums.ServiceSettingsEnum appID;
        public CidEnums.ServiceSettingsEnum dataLabel;

        public CidGSESettings(XmlElement xmlElement = null)
            : base(CidEnums.CidNodeTypes.GSESettings, xmlElement)
        {
            Load(xmlElement);
        }

        #region load/save
        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName) return;
            var el = xmlElement;
            appID = GetAttrValueOptional(el, () => appID, CidEnums.ServiceSettingsEnum.Fix);
            dataLabel = GetAttrValueOptional(el, () => dataLabel, CidEnums.ServiceSettingsEnum.Fix);
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var el = base.Save(doc, xmlElement);
            // An explicit appID="Fix" in the input is therefore dropped when the element is saved.
            if (appID != CidEnums.ServiceSettingsEnum.Fix)
                AddAttr(doc, el, () => appID);
            if (dataLabel != CidEnums.ServiceSettingsEnum.Fix)
                AddAttr(doc, el, () => dataLabel);
            return el;
        }
        #endregion
    }
}
