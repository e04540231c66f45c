/*
 * Maps a ReportControl element: report attributes plus at most one OptFields and one RptEnabled
 * child. Load reads attributes with fallbacks and keeps only the first child of each kind. Save
 * writes confRev always and each other attribute only when it differs from its fallback.
 */
using System.Linq;
using System.Xml;
using static IEC61850.CidEnums;

namespace IEC61850.Cid
{
    public class CidReportControl : CidControlWithTriggerOpt
    {
        public string rptID;

        public uint confRev;

        public bool buffered;

        public uint bufTime;

        public bool indexed;

        public CidOptFields OptFields;

        public CidRptEnabled RptEnabled;

        public CidReportControl(XmlElement xmlElement = null) : base(CidNodeTypes.ReportControl, xmlElement)
        {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName)
                return;

            var node = xmlElement;

            rptID = GetAttrValueOptional(node, () => rptID, string.Empty);
            // confRev is read as a required attribute and is always written back, even when it is
            // 0.
            confRev = GetAttrValue(node, () => confRev, 0U, false);
            buffered = GetAttrValueOptional(node, () => buffered, false);
            bufTime = GetAttrValueOptional(node, () => bufTime, (uint)0);
            // indexed falls back to true, so Save writes it only when it is false.
            indexed = GetAttrValueOptional(node, () => indexed, true);

            var wChildList = node.ChildNodes.OfType<XmlElement>();
            // FirstOrDefault keeps only the first OptFields element, and it gives null when there
            // is none.
            OptFields = wChildList.Where(x => x.Name == "OptFields").Select(x => new CidOptFields(x)).FirstOrDefault();
            AddChild(OptFields);

            RptEnabled = wChildList.Where(x => x.Name == "RptEnabled").Select(x => new CidRptEnabled(x)).FirstOrDefault();
            // RptEnabled is added as a child only when one was found.
            if (RptEnabled != null)
                AddChild(RptEnabled);
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var node = base.Save(doc, xmlElement);
            // rptID is dropped when it equals the empty fallback; buffered and bufTime are dropped
            // at false and 0.
            if (rptID != string.Empty) AddAttr(doc, node, () => rptID);
            AddAttr(doc, node, () => confRev);
            if (buffered) AddAttr(doc, node, () => buffered);
            if (bufTime != 0) AddAttr(doc, node, () => bufTime);
            if (!indexed) AddAttr(doc, node, () => indexed);

            return node;
        }
    }
}
