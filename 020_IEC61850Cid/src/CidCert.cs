/*
 * Models a certificate name entry with commonName and idHierarchy. The caller supplies the node
 * type, which lets CidCertificate use this class for both Subject and IssuerName. Load reads both
 * attributes and Save always writes both.
 */
using System.Linq.Expressions;
using System.Xml;

namespace IEC61850.Cid
{
    public class CidCert : CidBase
    {
        public string commonName;
        public string idHierarchy;
        

        public CidCert(CidEnums.CidNodeTypes nType, XmlElement xmlElement)
            : base(nType, xmlElement)
        {
            Load(xmlElement);
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName)
                return;

            var el = xmlElement;

            commonName = GetAttrValue<string>(el, () => commonName, string.Empty);
            idHierarchy = GetAttrValue<string>(el, () => idHierarchy, string.Empty);
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var el = base.Save(doc, xmlElement);

            AddAttr(doc, el, () => commonName);
            AddAttr(doc, el, () => idHierarchy);
            
            return el;
        }
    }
}
