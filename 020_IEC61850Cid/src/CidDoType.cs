/*
 * Represents a DOType template. Load reads the optional iedType and the cdc attribute, which falls
 * back to SPS, then wraps each SDO and DA child element as a CidSdo or CidDa child. Save writes
 * iedType only when it is non-empty but always writes cdc.
 */
using static IEC61850.CidEnums;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace IEC61850.Cid
{
    public class CidDoType : CidIDNaming
    {
        public string iedType;
        public CidEnums.CDCEnum cdc;
        /// <summary>
        /// Both list properties filter the children on each access and return a fresh list holding
        /// a single kind, so the SDO-before-DA load order does not change their contents.
        /// </summary>
        public List<CidDa> DaList { get { return childs.OfType<CidDa>().ToList(); } }
        public List<CidSdo> SdoList { get { return childs.OfType<CidSdo>().ToList(); } }
        public CidDoType(System.Xml.XmlElement xmlElement = null) : base(CidEnums.CidNodeTypes.DOType, xmlElement)
        {
            this.Load(xmlElement);
        }
        public override void Load(System.Xml.XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != this.NodeName) return;

            XmlElement e = xmlElement;

            iedType = GetAttrValueOptional(e, () => iedType, string.Empty);
            cdc = GetAttrValue(e, () => cdc, CidEnums.CDCEnum.SPS, false);
            var cnList = e.ChildNodes.OfType<XmlElement>();
            AddChilds(cnList.Where(x => x.Name == "SDO").Select(x => new CidSdo(x)));
            AddChilds(cnList.Where(x => x.Name == "DA").Select(x => new CidDa(x)));
        }
        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var ret = base.Save(doc, xmlElement);
            if (!string.IsNullOrEmpty(iedType)) AddAttr(doc, ret, () => iedType);
            AddAttr(doc, ret, () => cdc);
            return ret;
        }
    }
}
