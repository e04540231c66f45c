/*
 * Models an AccessPoint element. Load reads name, router and clock, then builds child nodes for
 * the first Server, every LN, the first ServerAt, the first Services and every GOOSESecurity and
 * SMVSecurity element, adding each to the shared child collection. The list properties filter that
 * collection by type on each access, so each call returns a new list. Save writes name always and
 * router and clock only when true.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml;

namespace IEC61850.Cid
{
    public class CidAccessPoint : CidUnNaming
    {
        // attributes
        public string name;
        public bool router; // Distinguishes routers. See IEC 61850-8-1.
        public bool clock; // Whether the Access Point has access to an external clock specified in a Time element. Default is false.

        // childs
        public CidServer Server;
        public CidServerAt ServerAt;
        public CidServices Services;

        public List<CidLn> LnList { get { return childs.OfType<CidLn>().ToList(); } }
        /// <summary>
        /// GOOSESecurity and SMVSecurity entries share the CidCertificate class, so the two lists
        /// are told apart only by the NodeType given to each certificate in Load.
        /// </summary>
        public List<CidCertificate> GOOSESecurityList { get { return childs.OfType<CidCertificate>().Where(x => x.NodeType == CidEnums.CidNodeTypes.GOOSESecurity).ToList(); } }
        public List<CidCertificate> SMVSecurity { get { return childs.OfType<CidCertificate>().Where(x => x.NodeType == CidEnums.CidNodeTypes.SMVSecurity).ToList(); } }


        /// <summary>
        /// The element may be null; Load then stops after base.Load and every field keeps its
        /// default.
        /// </summary>
        public CidAccessPoint(XmlElement xmlElement = null)
            : base(CidEnums.CidNodeTypes.AccessPoint, xmlElement)
        {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            // When the element is missing or its name differs from NodeName, the attributes and
            // children below are left unread.
            if (xmlElement == null || xmlElement.Name != NodeName)
                return;

            var el = xmlElement;

            name = GetAttrValue<string>(el, () => name, string.Empty);
            router = GetAttrValueOptional<bool>(el, () => router, false);
            clock = GetAttrValueOptional<bool>(el, () => clock, false);

            var xmlChilds = el.ChildNodes.OfType<XmlElement>();

            // Only the first Server child is kept; any further Server elements are skipped, and
            // none leaves Server null.
            Server = xmlChilds.Where(x => x.Name=="Server").Select(x => new CidServer(x)).FirstOrDefault();
            if (Server != null) AddChild(Server);

            AddChilds(xmlChilds.Where(x => x.Name == "LN").Select(x => new CidLn(x)));

            ServerAt = xmlChilds.Where(x => x.Name=="ServerAt").Select(x => new CidServerAt(x)).FirstOrDefault();
            if (ServerAt != null) AddChild(ServerAt);

            Services = xmlChilds.Where(x => x.Name=="Services").Select(x => new CidServices(x)).FirstOrDefault();
            if (Services != null) AddChild(Services);

            // The node type passed here is what later routes each certificate into
            // GOOSESecurityList or SMVSecurity.
            AddChilds(xmlChilds.Where(x => x.Name == "GOOSESecurity").Select(x => new CidCertificate(CidEnums.CidNodeTypes.GOOSESecurity, x)));
            AddChilds(xmlChilds.Where(x => x.Name == "SMVSecurity").Select(x => new CidCertificate(CidEnums.CidNodeTypes.SMVSecurity, x)));
        }


        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var el = base.Save(doc, xmlElement);

            AddAttr(doc, el, () => name);
            // Load falls back to false for router and clock, so writing them only when true keeps
            // an absent attribute absent after a save.
            if (router) AddAttr(doc, el, () => router);
            if (clock) AddAttr(doc, el, () => clock);
            
            return el;
        }
    }
}
