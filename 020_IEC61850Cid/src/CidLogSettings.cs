/*
 * Maps a LogSettings service element with three settings: logEna, trgOps and intgPd. Each setting
 * falls back to ServiceSettingsEnum.Fix in Load. Save writes a setting only when it differs from
 * Fix, so an element that had no attributes saves with none.
 */
using static IEC61850.CidEnums;
using System.Xml;

namespace IEC61850.Cid
{
    public class CidLogSettings: CidServiceSettings
    {
        public ServiceSettingsEnum logEna;

        public ServiceSettingsEnum trgOps;

        public ServiceSettingsEnum intgPd;

        public CidLogSettings(XmlElement xmlElement) : base(CidNodeTypes.LogSettings, xmlElement)
        {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName)
                return;

            var node = xmlElement;

            // Each of the three settings uses Fix as its fallback, and Save compares against the
            // same value.
            logEna = GetAttrValueOptional(node, () => logEna, ServiceSettingsEnum.Fix);
            trgOps = GetAttrValueOptional(node, () => trgOps, ServiceSettingsEnum.Fix);
            intgPd = GetAttrValueOptional(node, () => intgPd, ServiceSettingsEnum.Fix);
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var node = base.Save(doc, xmlElement);
            // Skipping Fix values keeps the saved element equal to what was loaded when the
            // attributes were absent.
            if (logEna != ServiceSettingsEnum.Fix) AddAttr(doc, node, () => logEna);
            if (trgOps != ServiceSettingsEnum.Fix) AddAttr(doc, node, () => trgOps);
            if (intgPd != ServiceSettingsEnum.Fix) AddAttr(doc, node, () => intgPd);

            return node;
        }
    }
}
