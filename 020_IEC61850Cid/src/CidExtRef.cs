/*
 * Represents an ExtRef element. Load reads every attribute as optional, defaulting strings to
 * empty and the two service types to NotSpecified, and Save skips any attribute still at those
 * defaults. Save emits the fields in three groups in a fixed order: the p-prefixed fields first,
 * then the address fields with serviceType and the src-prefixed fields, and finally intAddr and
 * desc.
 */
using System.Xml;

namespace IEC61850.Cid
{
    public class CidExtRef : CidBase
    {
        public string desc;
        public string ldInst;
        public string iedName;
        public string prefix;
        public string lnClass;
        public string lnInst;
        public string doName;
        public string daName;
        public string intAddr;
        /// <summary>
        /// NotSpecified marks an absent serviceType attribute, and Save treats it as unset and
        /// leaves it out.
        /// </summary>
        public CidEnums.ServiceType serviceType;
        /// <summary>
        /// The src-prefixed fields are read and saved independently of iedName and the other
        /// address fields, and each one is written only when it is non-empty.
        /// </summary>
        public string srcLDInst;
        public string srcPrefix;
        public string srcLNClass;
        public string srcLNInst;
        public string srcCBName;
        /// <summary>
        /// pLN, pDO, pDA and pServT use the same empty and NotSpecified defaults as the address
        /// fields.
        /// </summary>
        public string pLN;
        public string pDO;
        public string pDA;
        public CidEnums.ServiceType pServT;
        public CidExtRef(XmlElement xmlElement = null) : base(CidEnums.CidNodeTypes.ExtRef, xmlElement)
        {
            this.Load(xmlElement);
        }
        public override void Load(System.Xml.XmlElement xmlElement)
        {
            base.Load(xmlElement);
            // When the element is missing or has another name, this method sets no field, so the
            // string fields stay null rather than empty.
            if (xmlElement == null || xmlElement.Name != this.NodeName) return;
            XmlElement e = xmlElement;
            desc = GetAttrValueOptional(e, () => desc, string.Empty);
            iedName = GetAttrValueOptional(e, () => iedName, string.Empty);
            ldInst = GetAttrValueOptional(e, () => ldInst, string.Empty);
            prefix = GetAttrValueOptional(e, () => prefix, string.Empty);
            lnClass = GetAttrValueOptional(e, () => lnClass, string.Empty);
            lnInst = GetAttrValueOptional(e, () => lnInst, string.Empty);
            doName = GetAttrValueOptional(e, () => doName, string.Empty);
            daName = GetAttrValueOptional(e, () => daName, string.Empty);
            intAddr = GetAttrValueOptional(e, () => intAddr, string.Empty);
            // An absent serviceType loads as NotSpecified, which Save then leaves out, so the
            // round trip keeps the attribute absent.
            serviceType = GetAttrValueOptional(e, () => serviceType, CidEnums.ServiceType.NotSpecified);
            srcLDInst = GetAttrValueOptional(e, () => srcLDInst, string.Empty);
            srcPrefix = GetAttrValueOptional(e, () => srcPrefix, string.Empty);
            srcLNClass = GetAttrValueOptional(e, () => srcLNClass, string.Empty);
            srcLNInst = GetAttrValueOptional(e, () => srcLNInst, string.Empty);
            srcCBName = GetAttrValueOptional(e, () => srcCBName, string.Empty);
            pLN = GetAttrValueOptional(e, () => pLN, string.Empty);
            pDO = GetAttrValueOptional(e, () => pDO, string.Empty);
            pDA = GetAttrValueOptional(e, () => pDA, string.Empty);
            pServT = GetAttrValueOptional(e, () => pServT, CidEnums.ServiceType.NotSpecified);
        }
        public override System.Xml.XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            var ret = base.Save(doc, xmlElement);
            // pLN, pDO, pDA and pServT are written when set, and the address and source fields
            // are written as well. For example, an element with pLN and iedName saves with both.
            if (!string.IsNullOrEmpty(pLN) || !string.IsNullOrEmpty(pDO) || !string.IsNullOrEmpty(pDA) || pServT != CidEnums.ServiceType.NotSpecified)
            {
                // Each p field is checked again inside the block, so only the set ones are
                // written; for example, pDO="Pos" on its own writes just pDO.
                if(!string.IsNullOrEmpty(pLN)) AddAttr(doc, ret, () => pLN);
                if (!string.IsNullOrEmpty(pDO)) AddAttr(doc, ret, () => pDO);
                if (!string.IsNullOrEmpty(pDA)) AddAttr(doc, ret, () => pDA);
                if (pServT != CidEnums.ServiceType.NotSpecified) AddAttr(doc, ret, () => pServT);
                
            }
            {
                // Here a null field is not equal to string.Empty and would still reach
                // AddAttr; only empty strings are skipped.
                if(iedName != string.Empty) AddAttr(doc,ret,()=>iedName);
                if(ldInst!= string.Empty) AddAttr(doc,ret,()=>ldInst);
                if(prefix != string.Empty) AddAttr(doc,ret,()=>prefix);
                if(lnClass != string.Empty) AddAttr(doc,ret,()=>lnClass);
                if(lnInst != string.Empty) AddAttr(doc,ret,()=>lnInst);
                if(doName != string.Empty) AddAttr(doc,ret,()=>doName);
                if(daName != string.Empty) AddAttr(doc,ret,()=>daName);
                // serviceType sits between the address and source fields, so it is added after
                // daName and before srcLDInst.
                if(serviceType != CidEnums.ServiceType.NotSpecified) AddAttr(doc,ret,()=>serviceType);
                if(srcLDInst != string.Empty) AddAttr(doc,ret,()=>srcLDInst);
                if(srcPrefix != string.Empty) AddAttr(doc,ret,()=>srcPrefix);
                if(srcLNClass != string.Empty) AddAttr(doc,ret,()=>srcLNClass);
                if(srcLNInst != string.Empty) AddAttr(doc,ret,()=>srcLNInst);
                if(srcCBName != string.Empty) AddAttr(doc,ret,()=>srcCBName);
            }
            // intAddr and desc are written last, after the addressing attributes.
            if(intAddr != string.Empty ) AddAttr(doc,ret,()=>intAddr);
            // For example, an ExtRef loaded with only iedName, doName and intAddr saves those
            // three attributes and nothing else.
            if(desc != string.Empty) AddAttr(doc, ret, () => desc);
            return ret;
        }
    }
}
