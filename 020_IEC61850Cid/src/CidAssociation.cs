/*
 * Models an Association element, which names a logical node through iedName, ldInst, prefix,
 * lnClass and lnInst and adds a kind, an optional associationID and a desc. Load reads every
 * attribute. Save writes them back in a fixed order and skips desc, prefix and associationID when
 * they are empty.
 */
using System;
using System.Linq.Expressions;
using System.Xml;

namespace IEC61850.Cid
{
    public class CidAssociation : CidBase
    {
        //attributes
        public CidEnums.AssociationKindEnum kind;
        public string associationID;
        public string prefix;
        public string lnClass;
        public string lnInst;
        public string iedName;
        public string ldInst;
        public string desc;


        public CidAssociation(XmlElement xmlElement = null): base(CidEnums.CidNodeTypes.Association, xmlElement)
        {
            Load(xmlElement); 
        }

        public override void Load(XmlElement xmlElement)
        {
            base.Load(xmlElement);
            if (xmlElement == null || xmlElement.Name != NodeName)
                return;

            var el = xmlElement;

            // A missing or unread kind falls back to preestablished.
            kind = GetAttrValue(el, () => kind, CidEnums.AssociationKindEnum.preestablished);
            associationID = GetAttrValueOptional<string>(el, () => associationID, "");
            prefix = GetAttrValueOptional<string>(el, () => prefix, "");
            lnClass = GetAttrValue<string>(el, () => lnClass, "");
            lnInst = GetAttrValue<string>(el, () => lnInst, "");
            iedName = GetAttrValue<string>(el, () => iedName, "");
            ldInst = GetAttrValue<string>(el, () => ldInst, "");
            desc = GetAttrValueOptional<string>(el, () => desc, "");
        }

        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var el = base.Save(doc, xmlElement);

            // desc is skipped when null or empty; prefix and associationID below are skipped only
            // when they equal the empty string, which is the fallback Load gives them.
            if(!String.IsNullOrEmpty(desc))AddAttr(doc, el, () => desc);
            // The call order here sets the attribute order in the output: iedName, ldInst, prefix,
            // lnClass, lnInst, kind, associationID.
            AddAttr(doc, el, () => iedName);
            AddAttr(doc, el, () => ldInst);
            if(prefix!=String.Empty)AddAttr(doc, el, () => prefix);
            AddAttr(doc, el, () => lnClass);
            AddAttr(doc, el, () => lnInst);
            AddAttr(doc, el, () => kind);
            if(associationID!=String.Empty)AddAttr(doc, el, () => associationID);
            
            return el;
        }
    }
}
