/*
 * Abstract base for service-setting elements that carry two enum attributes, cbName and datSet.
 * Load reads both with Fix as the default value, and Save writes each one only when it differs
 * from Fix, so defaults are left out of the output. Unlike its sibling service classes, its
 * constructor does not call Load itself.
 */
namespace IEC61850.Cid
{
    #region >> using

    using System.Xml;

    #endregion

    public abstract class CidServiceSettings : CidBase
    {
        #region >> variables

        public CidEnums.ServiceSettingsEnum cbName;
        public CidEnums.ServiceSettingsEnum datSet;

        #endregion

        public CidServiceSettings(CidEnums.CidNodeTypes nType, XmlElement xmlElement) :
            base(nType, xmlElement)
        {
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName) return;

            XmlElement e = xmlElement;

            cbName = GetAttrValueOptional(e, () => cbName, CidEnums.ServiceSettingsEnum.Fix);
            datSet = GetAttrValueOptional(e, () => datSet, CidEnums.ServiceSettingsEnum.Fix);
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var element = base.Save(doc, xmlElement);

            // Skipping Fix here mirrors the default that Load passes in, so an absent attribute
            // stays absent after a round trip.
            if (this.cbName != CidEnums.ServiceSettingsEnum.Fix)
                AddAttr(doc, element, () => cbName);

            if (this.datSet != CidEnums.ServiceSettingsEnum.Fix)
                AddAttr(doc, element, () => datSet);

            return element;
        }
    }
}
