/*
 * Maps a ReportSettings service element: five settings that fall back to ServiceSettingsEnum.Fix
 * and the boolean resvTms, which falls back to false. Save writes each setting only when it
 * differs from Fix and writes resvTms only when it is true. A loaded element with no attributes
 * therefore saves with none, and one with intgPd set to another value saves with only that
 * attribute.
 */
using System.Xml;

using static IEC61850.CidEnums;


namespace IEC61850.Cid
{
    public class CidReportSettings : CidServiceSettings
    {
        public ServiceSettingsEnum rptID;
        public ServiceSettingsEnum optFields;
        public ServiceSettingsEnum bufTime;
        public ServiceSettingsEnum trgOps;
        public ServiceSettingsEnum intgPd;

        public bool resvTms;

        public CidReportSettings(XmlElement xmlElement = null) : base(CidNodeTypes.ReportSettings, xmlElement)
        {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName)
                return;

            var node = xmlElement;

            // Every enum setting shares the same fallback, Fix, which is also the value Save
            // checks against.
            rptID = GetAttrValueOptional(node, () => rptID, ServiceSettingsEnum.Fix);
            optFields = GetAttrValueOptional(node, () => optFields, ServiceSettingsEnum.Fix);
            bufTime = GetAttrValueOptional(node, () => bufTime, ServiceSettingsEnum.Fix);
            trgOps = GetAttrValueOptional(node, () => trgOps, ServiceSettingsEnum.Fix);
            intgPd = GetAttrValueOptional(node, () => intgPd, ServiceSettingsEnum.Fix);

            // resvTms is a plain boolean, unlike the five settings above.
            resvTms = GetAttrValueOptional(node, () => resvTms, false);
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var node = base.Save(doc, xmlElement);
            if (rptID != ServiceSettingsEnum.Fix) AddAttr(doc, node, () => rptID);
            if (optFields != ServiceSettingsEnum.Fix) AddAttr(doc, node, () => optFields);
            if (bufTime != ServiceSettingsEnum.Fix) AddAttr(doc, node, () => bufTime);
            if (trgOps != ServiceSettingsEnum.Fix) AddAttr(doc, node, () => trgOps);
            if (intgPd != ServiceSettingsEnum.Fix) AddAttr(doc, node, () => intgPd);
            // A false resvTms equals its fallback and is left out.
            if (resvTms) AddAttr(doc, node, () => resvTms);

            return node;
        }
    }
}
