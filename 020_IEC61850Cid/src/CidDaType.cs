/*
 * Represents a DAType template node. Load reads the optional iedType attribute and wraps each BDA
 * and ProtNs child element as a CidBda or CidProtNs child. Save writes iedType back only when it
 * is not the empty string.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace IEC61850.Cid
{
    public class CidDaType : CidIDNaming
    {
        public string iedType;
        /// <summary>
        /// Each access filters the children again and builds a new list, so adding to or removing
        /// from the returned list leaves the children unchanged.
        /// </summary>
        public List<CidBda> BdaList { get { return Childs.OfType<CidBda>().ToList(); } }
        public List<CidProtNs> ProtNsList { get { return Childs.OfType<CidProtNs>().ToList(); } }
        public CidDaType(System.Xml.XmlElement xmlElement =null) : base(CidEnums.CidNodeTypes.DAType, xmlElement)
        {
            this.Load(xmlElement);
        }
        public override void Load(XmlElement xmlElement = null)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != this.NodeName) return;
            XmlElement e = xmlElement;

            iedType = GetAttrValueOptional(e, () => iedType, string.Empty);
          
            var cnList = e.ChildNodes.OfType<XmlElement>();
            AddChilds(cnList.Where(x => x.Name == "BDA").Select(x => new CidBda(x)));
            AddChilds(cnList.Where(x => x.Name == "ProtNs").Select(x => new CidProtNs(x)));
        }
        public override System.Xml.XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var ret = base.Save(doc, xmlElement);
            if(this.iedType != string.Empty) AddAttr(doc,ret,()=>iedType);

            return ret;
        }
    }
}
