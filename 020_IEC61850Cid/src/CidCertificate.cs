/*
 * Models a certificate entry whose node type, chosen by the caller, makes it GOOSESecurity or
 * SMVSecurity. Load reads xferNumber and serialNumber and wraps the first Subject and IssuerName
 * children as CidCert nodes of those types. Save writes xferNumber only when it is nonzero and
 * always writes serialNumber.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Xml;

namespace IEC61850.Cid
{
    public class CidCertificate : CidNaming
    {
        public CidCert Subject;
        public CidCert IssuerName;
        public UInt32 xferNumber;
        public string serialNumber;

        public CidCertificate(CidEnums.CidNodeTypes nType, XmlElement xmlElement = null)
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

            // The fallback of 0 is the same value Save treats as absent, so a missing xferNumber
            // stays missing after a save.
            xferNumber = GetAttrValueOptional<UInt32>(el, () => xferNumber, 0);
            serialNumber = GetAttrValue<string>(el, () => serialNumber, "");

            var xmlChilds = el.ChildNodes.OfType<XmlElement>();

            // Only the first Subject is kept; without one, Subject stays null and no child is
            // added. IssuerName below follows the same rule.
            Subject = xmlChilds.Where(x=>x.Name=="Subject").Select(x=>new CidCert(CidEnums.CidNodeTypes.Subject, x)).FirstOrDefault();
            if (Subject != null)
                AddChild(Subject);

            IssuerName = xmlChilds.Where(x=>x.Name=="IssuerName").Select(x=> new CidCert(CidEnums.CidNodeTypes.IssuerName, x)).FirstOrDefault();
            if (IssuerName != null)
                AddChild(IssuerName);
        }


        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var el = base.Save(doc, xmlElement);

            if (xferNumber!=0)AddAttr(doc, el, () => xferNumber);
            AddAttr(doc, el, () => serialNumber);

            return el;
        }
    }
}
