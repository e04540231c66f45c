/*
 * A data attribute with a functional constraint and three change-trigger flags. They are loaded
 * after the base attribute fields and saved after them.
 */
using System.Xml;

namespace IEC61850.Cid {
 public	class CidDa : CidAbstractDataAttribute {
    public CidEnums.FCEnum fc;
    public bool dchg;
    public bool qchg;
    public bool dupd;
    
    public CidDa(XmlElement xmlElement = null) : base(CidEnums.CidNodeTypes.DA, xmlElement) {Load(xmlElement);}
    public override void Load(XmlElement xmlElement) {
      base.Load(xmlElement);
      if (xmlElement == null || xmlElement.Name != NodeName) return;
      var elm = xmlElement;
      // The three flags are optional and default to false, while fc goes through GetAttrValue with
      // ST as its default.
      dchg = GetAttrValueOptional(elm, ()=>dchg, false);
      qchg = GetAttrValueOptional(elm, ()=>qchg, false);
      dupd = GetAttrValueOptional(elm, ()=>dupd, false);
      fc = GetAttrValue(elm, ()=>fc, CidEnums.FCEnum.ST);
    }

    public override XmlElement Save(XmlDocument doc, XmlElement xmlElement) {
      var res = base.Save(doc, xmlElement);
      // Each flag is written with the literal value true, and only when it is set. fc is always
      // written last.
      if(dchg) AddAttr(doc, res, ()=>dchg, "true");
      if(qchg) AddAttr(doc, res, ()=>qchg, "true");
      if(dupd) AddAttr(doc, res, ()=>dupd, "true");
      AddAttr(doc, res, ()=>fc);
      return res;
    }
  }
}
