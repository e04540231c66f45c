/*
 * Two readers for EnumType elements. CidEnum keeps its id and its ord-to-text pairs in plain
 * fields, while CidEnumType holds each EnumVal as a CidEnumVal child that can be saved back.
 * CidEnum has no Save override of its own.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace IEC61850.Cid
{
    public class CidEnum : CidIDNaming
    {
        public string Id;
        protected override string NodeName
        {
            get
            {
                return "EnumType";
            }
        }
        public List<KeyValuePair<string, string>> Values = new List<KeyValuePair<string, string>>();
        public CidEnum(XmlElement xmlElement = null) : base(CidEnums.CidNodeTypes.EnumType, xmlElement)
        {
            this.Load(xmlElement);
        }

        public override void Load(System.Xml.XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != this.NodeName) return;
            XmlElement e = xmlElement;
            // Indexing a missing id attribute returns null, so .Value throws; the same happens for
            // a missing ord on any EnumVal.
            Id = e.Attributes["id"].Value;
            // Each EnumVal becomes (ord, text of its first child), so <EnumVal
            // ord="1">on</EnumVal> gives ("1", "on") and an empty EnumVal gives empty text.
            // AddRange appends, so loading twice duplicates the entries.
            Values.AddRange(e.ChildNodes.OfType<XmlElement>().Where(x=>x.Name == "EnumVal").Select(val => new KeyValuePair<string, string>(val.Attributes["ord"].Value, (val.FirstChild != null) ? val.FirstChild.InnerText : string.Empty)));
        }
    }
    public class CidEnumType : CidIDNaming
    {
        public List<CidEnumVal> EnumValList { get { return childs.OfType<CidEnumVal>().ToList(); } }
        public CidEnumType(System.Xml.XmlElement xmlElement = null) : base(CidEnums.CidNodeTypes.EnumType, xmlElement)
        {
            this.Load(xmlElement);
        }
        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != this.NodeName) return;
            XmlElement e = xmlElement;
            var cnList = e.ChildNodes.OfType<XmlElement>();
            AddChilds(cnList.Where(x => x.Name == "EnumVal").Select(x => new CidEnumVal(x)));
        }
        public override System.Xml.XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var ret = base.Save(doc, xmlElement);
            return ret;
        }
    }
}
