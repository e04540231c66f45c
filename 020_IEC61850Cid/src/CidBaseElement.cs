/*
 * Abstract base that gives derived nodes Text and Private children. Load wraps the first Text
 * element and the Private elements as child nodes, and PrivateMelrevio picks one of them by type.
 * Save adds nothing beyond the base.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml;

namespace IEC61850.Cid
{
    public abstract class CidBaseElement : CidAnyContentFromOtherNamespace
    {
        //childs
        public CidText Text;
        public List<CidPrivate> PrivateList { get { return childs.OfType<CidPrivate>().ToList(); } }
        /// <summary>
        /// Recomputed on each access; it is null when no Private child has that type.
        /// </summary>
        public CidPrivate PrivateMelrevio { get { return childs.OfType<CidPrivate>().FirstOrDefault(x => x.type == CidEnums.PrivateTypes.MELREVIO); } }

        protected CidBaseElement(CidEnums.CidNodeTypes nType, XmlElement xmlElement = null)
            : base(nType, xmlElement)
        {
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            // The name check uses LocalName, unlike the Name checks in the derived Load methods,
            // so a prefixed element still passes here.
            if (xmlElement == null || xmlElement.LocalName != NodeName)
                return;

            var xmlChilds = xmlElement.ChildNodes.OfType<XmlElement>();

            // Only the first Text child is kept; without one, Text stays null.
            Text = xmlChilds.Where(x => x.Name == "Text").Select(x => new CidText(x)).FirstOrDefault();
            if (Text != null) AddChild(Text);

            // Every Private element is loaded, whatever its type; PrivateMelrevio picks the first
            // of type MELREVIO.
            AddChilds(xmlElement.ChildNodes.OfType<XmlElement>().Where(x => x.Name == "Private").Select(x=>new CidPrivate(x)));
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var el = base.Save(doc, xmlElement);

            return el;
        }
    }
}
