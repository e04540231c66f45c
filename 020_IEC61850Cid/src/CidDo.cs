/*
 * Represents a DO element. Load reads name and type, the optional accessControl and the transient
 * flag. Save always writes name and type, writes accessControl only when it is non-empty and
 * writes transient only when it is true, so a false flag and an absent attribute save the same
 * way.
 */
using static IEC61850.CidEnums;
using System.Xml;

namespace IEC61850.Cid
{
    public class CidDo : CidUnNaming
    {
        public string name;
        public string type;
        public string accessControl;
        public bool transient;
        /// <summary>
        /// Looked up on every read through the shared static CidScl.DataTypeTemplates using type as
        /// the id; it is null when no DOType with that id exists.
        /// </summary>
        public CidDoType DOType
        {
            get
            {
                return CidScl.DataTypeTemplates.GetDoType(this.type);
            }
        }
        public CidDo(System.Xml.XmlElement xmlElement = null) : base(CidEnums.CidNodeTypes.DO, xmlElement)
        {
            this.Load(xmlElement);
        }
        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != this.NodeName) return;
            XmlElement e = xmlElement;
            name = GetAttrValue(e, () => name, string.Empty, isOptional: true);
            type = GetAttrValue(e, () => type, string.Empty, isOptional: true);
            accessControl = GetAttrValueOptional(e, () => accessControl, string.Empty);
            transient = GetAttrValueOptional(e, () => transient, false);
        }
        public override System.Xml.XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var ret = base.Save(doc, xmlElement);
            AddAttr(doc, ret, () => name);
            AddAttr(doc, ret, () => type);
            if (!string.IsNullOrEmpty(accessControl)) AddAttr(doc, ret, () => accessControl);
            if (transient) AddAttr(doc, ret, () => transient);
            return ret;
        }

    }
}
