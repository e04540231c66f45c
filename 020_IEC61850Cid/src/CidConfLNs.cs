/*
 * Reads the two ConfLNs flags from a matching element and writes each back only when it is true.
 * After a save, false and absent therefore look the same.
 */
using System.Xml;

namespace IEC61850.Cid {
 public	class CidConfLNs : CidBase {
     public bool fixPrefix;
     public bool fixLnInst;
    
    public CidConfLNs(XmlElement xmlElement = null) : base(CidEnums.CidNodeTypes.ConfLNs,xmlElement) { Load(xmlElement);}

    public override void Load(XmlElement xmlElement) {
      base.Load(xmlElement);
      if (xmlElement == null || xmlElement.Name != NodeName) return;
      var elm = xmlElement;
      // Both flags are optional and default to false.
      fixPrefix = GetAttrValueOptional(elm, ()=>fixPrefix, false);
      fixLnInst = GetAttrValueOptional(elm, ()=>fixLnInst, false); 
    }

    public override XmlElement Save(XmlDocument doc, XmlElement xmlElement) {
      var res = base.Save(doc, xmlElement);
      if(fixPrefix) AddAttr(doc, res, ()=>fixPrefix);
      if(fixLnInst) AddAttr(doc, res, ()=>fixLnInst);
      return res;
    }
  }
}
