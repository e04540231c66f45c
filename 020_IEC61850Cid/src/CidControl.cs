/*
 * Abstract base for control elements that carries name and an optional datSet. Its constructor
 * does not call Load, so fields are filled only when a derived constructor calls Load.
 */
using System.Xml;

namespace IEC61850.Cid {
 public	abstract class CidControl : CidUnNaming {
    public string name;
    public string datSet;
    
    protected CidControl(CidEnums.CidNodeTypes nType, XmlElement xmlElement = null) : base(nType, xmlElement) { }

    public override void Load(XmlElement xmlElement) {
      base.Load(xmlElement);
      if (xmlElement == null || xmlElement.Name != NodeName) return;
      var elm = xmlElement;
      name = GetAttrValue(elm, ()=>name, string.Empty);
      datSet = GetAttrValueOptional(elm, ()=>datSet, string.Empty);
    }

    public override XmlElement Save(XmlDocument doc, XmlElement xmlElement) {
      var res = base.Save(doc,xmlElement);
      AddAttr(doc, res, ()=>name);
      // datSet is omitted when it is null or empty, while name is always written.
      if (!string.IsNullOrEmpty(datSet)) AddAttr(doc, res, ()=>datSet);
      return res;
    }
  }
}
