/*
 * Holds the data type templates section and serves as the lookup point for type ids. Load reads
 * the optional id attribute, then wraps LNodeType, DOType, DAType and EnumType child elements as
 * typed children, and the Enums, DaTypes, DoTypes and LNodeTypes views filter those children by
 * class. The Get methods search those views by id, which is how other nodes resolve their type
 * reference, for example CidDo through CidScl.DataTypeTemplates. DttCompaper compares two template
 * sections by id alone.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml;

namespace IEC61850.Cid
{
    /// <summary>
    /// Data type templates
    /// </summary>
    public class CidDataTypeTemplates : CidBase
    {
        public string id { get; set; }
        /// <summary>
        /// EnumTypes
        /// </summary>
        public List<CidEnumType> Enums{ get { return childs.OfType<CidEnumType>().ToList(); } }
        /// <summary>
        /// DaTypes
        /// </summary>
        public List<CidDaType> DaTypes { get { return childs.OfType<CidDaType>().ToList(); } }
        /// <summary>
        /// DoTypes
        /// </summary>
        public List<CidDoType> DoTypes { get { return childs.OfType<CidDoType>().ToList(); } }
        /// <summary>
        /// LNodeTypes
        /// </summary>
        public List<CidLNodeType> LNodeTypes { get { return childs.OfType<CidLNodeType>().ToList(); } }
        public override void Load(System.Xml.XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName) return;
            // id falls back to an empty string when the attribute is absent, and Save always
            // writes it.
            id = GetAttrValueOptional(xmlElement, () => id, string.Empty);
            // The loaders are called kind by kind in this fixed order, each one adding only the
            // child elements with its own name.
            LoadLNodeTypes(xmlElement);
            LoadDoTypes(xmlElement);
            LoadDaTypes(xmlElement);
            LoadEnums(xmlElement);
        }
        public CidDataTypeTemplates(XmlElement xmlElement) : base(CidEnums.CidNodeTypes.DataTypeTemplates, xmlElement)
        {
            Load(xmlElement); 
        }
        /// <summary>
        /// Builds an empty section without reading any XML, so id stays null until it is set.
        /// </summary>
        public CidDataTypeTemplates():base(CidEnums.CidNodeTypes.DataTypeTemplates, null)
        {
        }
        private void LoadEnums(System.Xml.XmlElement xmlElement)
        {
            if (xmlElement == null) return;
            AddChilds(xmlElement.ChildNodes.OfType<XmlElement>().Where(x => x.Name == "EnumType").Select(x => new CidEnumType(x)));
        }
        private void LoadDaTypes(System.Xml.XmlElement xmlElement)
        {
            if (xmlElement == null) return;
            AddChilds(xmlElement.ChildNodes.OfType<XmlElement>().Where(x => x.Name == "DAType").Select(x => new CidDaType(x)));
        }
        private void LoadDoTypes(System.Xml.XmlElement xmlElement)
        {
            if (xmlElement == null) return;
            AddChilds(xmlElement.ChildNodes.OfType<XmlElement>().Where(x => x.Name == "DOType").Select(x => new CidDoType(x)));
        }
        private void LoadLNodeTypes(System.Xml.XmlElement xmlElement)
        {
            if (xmlElement == null) return;
            AddChilds(xmlElement.ChildNodes.OfType<XmlElement>().Where(x=>x.Name == "LNodeType").Select(x => new CidLNodeType(x)));
        }
        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var ret = base.Save(doc,xmlElement);
            AddAttr(doc, ret,() => id);
            return ret;
        }
        /// <summary>
        /// Rebuilds the Enums list on each call and returns the first entry whose id equals _id, or
        /// null when none matches; with duplicate ids the earlier child wins, and the other three
        /// Get methods work the same way.
        /// </summary>
        public CidEnumType GetEnumType(string _id)
        {
            return Enums.FirstOrDefault(x => x.id == _id);
        }
        public CidDaType GetDaType(string _id)
        {
            return DaTypes.FirstOrDefault(x => x.id == _id);
        }
        public CidDoType GetDoType(string _id)
        {
            return DoTypes.FirstOrDefault(x => x.id == _id);
        }
        public CidLNodeType GetLNodeType(string _id)
        {
            return LNodeTypes.FirstOrDefault(x => x.id == _id);
        }
    }
    public class DttCompaper : IEqualityComparer<CidDataTypeTemplates>
    {
        /// <summary>
        /// The same reference, including both null, counts as equal and a single null does not;
        /// otherwise only id is compared, so two sections with id "A" and different content are
        /// equal.
        /// </summary>
        public bool Equals(CidDataTypeTemplates x, CidDataTypeTemplates y)
        {
            if (x == y) return true;
            if (x == null || y == null) return false;
            return x.id == y.id;
        }
        public int GetHashCode(CidDataTypeTemplates dtt)
        {
            // Returns 0 for a null section or a null id, which keeps hashing consistent with
            // Equals treating two null ids as equal.
            if (dtt == null || dtt.id == null) return 0;
            return dtt.id.GetHashCode();
        }
    }
}
