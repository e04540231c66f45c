/*
 * Models an SDI element that has a name and an optional ix and can nest further SDI and DAI
 * elements. Load builds CidSdi and CidDai children from those nested elements, and each new CidSdi
 * loads its own children in turn, so the whole subtree is built. DaiList and SdiList filter the
 * shared childs collection by type, and this Save adds only the name and ix attributes.
 */
using System.Linq;
using System.Xml;

namespace IEC61850.Cid {
    public class CidSdi : CidUnNaming {
        #region Child

        /// <summary>
        /// Each access builds a new list from childs, so adding to or removing from the returned
        /// list does not change the children.
        /// </summary>
        public System.Collections.Generic.List<CidDai> DaiList { get { return childs.OfType<CidDai>().ToList(); } }
        public System.Collections.Generic.List<CidSdi> SdiList { get { return childs.OfType<CidSdi>().ToList(); } }
        #endregion
        #region Data

        public string name;
        public uint ix;
        #endregion
        #region Constructor, loading and saving

        public CidSdi(XmlElement xmlElement = null) : base(CidEnums.CidNodeTypes.SDI, xmlElement) {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement) {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName) return;

            var xe = xmlElement;

            name = GetAttrValue(xe, () => name, "", false);
            ix = GetAttrValueOptional(xe, () => ix, 0u);

            var xes = xe.ChildNodes.OfType<XmlElement>();

            AddChilds(xes.Where(x => x.Name == "SDI").Select(x => new CidSdi(x)));
            AddChilds(xes.Where(x => x.Name == "DAI").Select(x => new CidDai(x)));
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement) {
            var xe = base.Save(doc, xmlElement);

            AddAttr(doc, xe, () => name);
            // An ix of 0 matches the load default and is left out, so a stated ix="0" does not
            // come back on save.
            if (ix != 0) AddAttr(doc, xe, () => ix);

            return xe;
        }
        #endregion
    }
}
