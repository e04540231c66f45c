/*
 * Represents a DOI instance element. Load reads name, the optional ix index and accessControl,
 * then wraps SDI children before DAI children, and DaiList and SdiList filter those children by
 * class. Save always writes name and skips the optional attributes when they are at their
 * defaults.
 */
using static IEC61850.CidEnums;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace IEC61850.Cid
{
    public class CidDoi : CidUnNaming
    {
        public string name;
        public uint ix;
        public string accessControl;
        public List<CidDai> DaiList { get { return childs.OfType<CidDai>().ToList(); } }
        public List<CidSdi> SdiList { get { return childs.OfType<CidSdi>().ToList(); } }
        public CidDoi(System.Xml.XmlElement xmlElement = null) : base(CidEnums.CidNodeTypes.DOI, xmlElement)
        {
            this.Load(xmlElement);
        }
        public override void Load(System.Xml.XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != this.NodeName) return;
            var e = xmlElement;
            name = GetAttrValue(e, () => name, string.Empty, isOptional: true);
            // ix defaults to 0 when absent, and Save omits it when it is 0, so an explicit ix="0"
            // in the input does not survive a round trip.
            ix = GetAttrValueOptional(e, () => ix, (uint)0);
            accessControl = base.GetAttrValueOptional(e, () => accessControl, string.Empty);
          
            AddChilds(e.ChildNodes.OfType<XmlElement>().Where(x=>x.Name == "SDI").Select(x=>new CidSdi(x)));
            AddChilds(e.ChildNodes.OfType<XmlElement>().Where(x => x.Name == "DAI").Select(x => new CidDai(x)));
        }
        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var ret = base.Save(doc, xmlElement);

            AddAttr(doc, ret, () => name);
            if (ix != 0) AddAttr(doc, ret, () => ix);
            // Both a null and an empty accessControl are skipped.
            if (!string.IsNullOrEmpty(accessControl)) AddAttr(doc, ret, () => accessControl);

            return ret;
        }
    }
}
