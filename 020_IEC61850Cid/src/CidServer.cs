/*
 * Models a Server element. Load reads timeout, which defaults to 30, then builds children from the
 * Authentication, LDevice and Association elements directly beneath it. Every child goes into the
 * shared childs collection, from which LDeviceList and Association are filtered on each access,
 * and Authentication is also kept in its own field.
 */
using System.Linq;
using System.Xml;

namespace IEC61850.Cid {
    public class CidServer : CidUnNaming {
        #region Child

        public System.Collections.Generic.List<CidLDevice> LDeviceList { get { return childs.OfType<CidLDevice>().ToList(); } }
        public System.Collections.Generic.List<CidAssociation> Association { get { return childs.OfType<CidAssociation>().ToList(); } }
        #endregion
        #region Data

        public uint timeout;
        #endregion
        #region HAS-A

        public CidAuthentication Authentication;
        #endregion
        #region Constructor, loading and saving

        public CidServer(XmlElement xmlElement = null) : base(CidEnums.CidNodeTypes.Server, xmlElement) {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement) {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName) return;

            var xe = xmlElement;

            timeout = GetAttrValueOptional(xe, () => timeout, 30u);

            var xes = xe.ChildNodes.OfType<XmlElement>();

            // Only the first Authentication element is used and any others are ignored.
            // FirstOrDefault sets the field to null when there is none, so no child is added.
            Authentication = xes.Where(x => x.Name == "Authentication").Select(x => new CidAuthentication(x)).FirstOrDefault();
            if (Authentication != null) AddChild(Authentication);

            AddChilds(xes.Where(x => x.Name == "LDevice").Select(x => new CidLDevice(x)));
            AddChilds(xes.Where(x => x.Name == "Association").Select(x => new CidAssociation(x)));
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement) {
            var xe = base.Save(doc, xmlElement);

            // The default of 30 is left out, so a file that states timeout="30" loses that
            // attribute when it is saved again.
            if (timeout != 30) AddAttr(doc, xe, () => timeout);

            return xe;
        }
        #endregion
    }
}
