/*
 * Maps a ClientLN element to and from public string fields. Load fills them from attributes only
 * when the element is non-null and its name equals NodeName, after base.Load has run. Save appends
 * them to the element that the base class produces.
 */
using System.Xml;

namespace IEC61850.Cid {
  public	class CidClientLN : CidBase {
    public string apRef;
    public string prefix;
    public string lnClass;
    public string lnInst;
    public string iedName;
    public string ldInst;
    public string desc;
    
    public CidClientLN(XmlElement xmlElement = null) : base(CidEnums.CidNodeTypes.ClientLN,xmlElement) { Load(xmlElement);}

    public override void Load(XmlElement xmlElement) {
      base.Load(xmlElement);
      if (xmlElement == null || xmlElement.Name != NodeName) return;
      var elm = xmlElement;

      // apRef, prefix and desc go through the optional reader, and the other four go through
      // GetAttrValue, all with an empty-string default.
      apRef = GetAttrValueOptional(elm, ()=>apRef, "");
      prefix = GetAttrValueOptional(elm, ()=>prefix, "");
      lnClass = GetAttrValue(elm, ()=>lnClass, "");
      lnInst= GetAttrValue(elm, ()=>lnInst, "");
      iedName = GetAttrValue(elm, ()=>iedName, "");
      ldInst = GetAttrValue(elm, ()=>ldInst, "");
      desc = GetAttrValueOptional(elm, ()=>desc, "");
    }

    public override XmlElement Save(XmlDocument doc, XmlElement xmlElement) {
      var res = base.Save(doc, xmlElement);
      // Attributes are written in this order, not the load order. desc, prefix and apRef are
      // skipped when they equal the empty string, while the other four are always written.
      if(desc != "") AddAttr(doc, res, ()=>desc);
      AddAttr(doc, res, ()=>iedName);
      AddAttr(doc, res, ()=>ldInst);
      if(prefix != "") AddAttr(doc, res, ()=>prefix);
      AddAttr(doc, res, ()=>lnClass);
      AddAttr(doc, res, ()=>lnInst);
      if(apRef != "") AddAttr(doc, res, ()=>apRef);
      return res;
    }
  }
}
