/*
 * Reads and writes a SettingControl element's numOfSGs and actSG attributes, passing 1 as the
 * default for both, and always writes both back on save.
 */
namespace IEC61850.Cid
{
    #region >> using

    using System.Xml;

    #endregion

    public class CidSettingControl : CidUnNaming
    {
        #region >> variables

        public uint numOfSGs;
        public uint actSG;

        #endregion

        public CidSettingControl(XmlElement xmlElement = null) :
            base(CidEnums.CidNodeTypes.SettingControl, xmlElement)
        {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            // This compares LocalName, so unlike Services, a namespace-prefixed SettingControl tag
            // still loads.
            if (xmlElement == null || xmlElement.LocalName != NodeName) return;

            XmlElement e = xmlElement;

            // numOfSGs is read through GetAttrValue and actSG through GetAttrValueOptional.
            numOfSGs = GetAttrValue(e, () => numOfSGs, (uint)1);
            actSG = GetAttrValueOptional(e, () => actSG, (uint)1);
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var element = base.Save(doc, xmlElement);

            AddAttr(doc, element, () => numOfSGs);
            AddAttr(doc, element, () => actSG);

            return element;
        }
    }
}
