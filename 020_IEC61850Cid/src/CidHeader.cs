/*
 * Maps the Header element and its History list. CidHeader reads id, version, revision, toolID and
 * nameStructure, plus the first Text child and the first History child. CidHistory turns its Hitem
 * children into CidHItem objects. Save on the header writes its attributes and leaves out those
 * that are empty or equal to their default.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Xml;

namespace IEC61850.Cid
{
    public class CidHeader : CidBase
    {
        public string id;
        public string version;
        public string revision;
        public string toolID;
        public CidHistory History;
        public CidText Text;
        /// <summary>
        /// The initializer matches the load default, so a header built without an element also
        /// reports IEDName, and Save leaves the attribute out.
        /// </summary>
        public string nameStructure = "IEDName";

        public CidHeader(XmlElement xmlElement = null)
            : base(CidEnums.CidNodeTypes.Header, xmlElement)
        {
            Load(xmlElement);
        }

        #region load/save
        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName) return;
            XmlElement el = xmlElement;
            // id is the only attribute here read with GetAttrValue; the other four use the
            // optional reader.
            id = GetAttrValue<string>(el, () => id, string.Empty, false);
            version = GetAttrValueOptional(el, () => version, string.Empty);
            revision = GetAttrValueOptional(el, () => revision, string.Empty);
            toolID = GetAttrValueOptional(el, () => toolID, string.Empty);
            nameStructure = GetAttrValueOptional(el, () => nameStructure, "IEDName");
            var childElements = el.ChildNodes.OfType<XmlElement>(); ;
            // Text and History are null when the element has no child of that name; only the first
            // of each is loaded and added to the children.
            Text = childElements.Where(x => x.Name == "Text").Select(x => new CidText(x)).FirstOrDefault();
            if (Text != null) AddChild(Text);
            History = childElements.Where(x => x.Name == "History").Select(x => new CidHistory(x)).FirstOrDefault();
            if (History != null) AddChild(History);
        }


        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var el = base.Save(doc, xmlElement);
            AddAttr(doc, el, () => id);
            // version is skipped when it is null or empty, while revision and toolID are skipped
            // only when they equal string.Empty.
            if (!String.IsNullOrEmpty(version))
                AddAttr(doc, el, () => version);
            if (revision != string.Empty)
                AddAttr(doc, el, () => revision);
            if ( toolID != string.Empty )
                AddAttr(doc, el, () => toolID);
            if (nameStructure != "IEDName")
                AddAttr(doc, el, () => nameStructure);

            return el;
        }

        #endregion
    }

    public class CidHistory : CidBase
    {
        public List<CidHItem> HItemList { get { return childs.OfType<CidHItem>().ToList(); } }

        public CidHistory(XmlElement xmlElement = null)
            : base(CidEnums.CidNodeTypes.History, xmlElement)
        {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName) return;
            var el = xmlElement;
            // The match is on the exact, case-sensitive name Hitem; each matching child becomes a
            // CidHItem in childs, which HItemList filters back out.
            AddChilds(el.ChildNodes.OfType<XmlElement>().Where(x => x.Name == "Hitem").Select(x => new CidHItem(x)));

        }
    }
}
