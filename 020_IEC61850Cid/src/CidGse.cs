/*
 * Extends the control-block mapping for a GSE element with the optional MinTime and MaxTime
 * durations. Each is taken from the first child element of that name and is kept both in a named
 * field and in the child collection.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Xml;

namespace IEC61850.Cid
{
    public class CidGse : CidControlBlock
    {
        public CidDurationInMilliSec MinTime;
        public CidDurationInMilliSec MaxTime;

        public CidGse(XmlElement xmlElement = null)
            : base(CidEnums.CidNodeTypes.GSE, xmlElement)
        {
            Load(xmlElement);
        }

        #region load/save
        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName) return;
            var el = xmlElement;

            var childElements = el.ChildNodes.OfType<XmlElement>();
            // FirstOrDefault sets MinTime to null when no such child exists and ignores any
            // further MinTime elements; the null check keeps null out of the children.
            MinTime = childElements.Where(x => x.Name == "MinTime").Select(x => new CidDurationInMilliSec(CidEnums.CidNodeTypes.MinTime, x)).FirstOrDefault();
            if (MinTime != null) AddChild(MinTime);
            MaxTime = childElements.Where(x => x.Name == "MaxTime").Select(x => new CidDurationInMilliSec(CidEnums.CidNodeTypes.MaxTime, x)).FirstOrDefault();
            if (MaxTime != null) AddChild(MaxTime);
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var el = base.Save(doc, xmlElement);
            return el;
        }
        #endregion
    }
}
