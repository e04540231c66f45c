/*
 * Maps a LogControl element: the logical node it targets (ldInst, prefix, lnClass, lnInst), the
 * log name and the logging flags and buffer time. Load passes a fallback for each optional
 * attribute. Save leaves out any attribute still equal to that fallback, so a file that omits
 * attributes saves without them, and only logName is always written.
 */
using System.Xml;

using static IEC61850.CidEnums;


namespace IEC61850.Cid
{
    public class CidLogControl : CidControlWithTriggerOpt
    {
        public string ldInst;

        public string prefix;

        public string lnClass;

        public string lnInst;

        public string logName;

        public bool logEna;

        public bool reasonCode;

        public uint bufTime;

        public CidLogControl(XmlElement xmlElement = null) : base(CidNodeTypes.LogControl, xmlElement)
        {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName)
                return;

            var node = xmlElement;

            ldInst = GetAttrValueOptional(node, () => ldInst, string.Empty);
            prefix = GetAttrValueOptional(node, () => prefix, string.Empty);
            // "LLN0" is the lnClass fallback, and Save drops lnClass when it still holds this
            // value.
            lnClass = GetAttrValueOptional(node, () => lnClass, "LLN0");
            lnInst = GetAttrValueOptional(node, () => lnInst, string.Empty);
            logName = GetAttrValue(node, () => logName, string.Empty, false);
            // logEna and reasonCode fall back to true, so Save writes them only when they are
            // false.
            logEna = GetAttrValueOptional(node, () => logEna, true);
            reasonCode = GetAttrValueOptional(node, () => reasonCode, true);
            // bufTime falls back to 0; a value such as 500 is written back, while 0 is dropped.
            bufTime = GetAttrValueOptional(node, () => bufTime, (uint)0);
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var node = base.Save(doc, xmlElement);

            if (ldInst != string.Empty) AddAttr(doc, node, () => ldInst);
            if (prefix != string.Empty) AddAttr(doc, node, () => prefix);
            if (lnClass != "LLN0") AddAttr(doc, node, () => lnClass);
            if (lnInst != string.Empty) AddAttr(doc, node, () => lnInst);
            // logName is read as a required attribute, so it is the one attribute written without
            // a check.
            AddAttr(doc, node, () => logName);
            if (!logEna) AddAttr(doc, node, () => logEna);
            if (!reasonCode) AddAttr(doc, node, () => reasonCode);
            if (bufTime != 0) AddAttr(doc, node, () => bufTime);

            return node;
        }
    }
}
