/*
 * Abstract base for control block elements holding ldInst, cbName and an optional Address child.
 * Its constructor does not call Load, so loading is left to the derived type.
 */
using System.Linq;
using System.Xml;

namespace IEC61850.Cid {
public abstract class CidControlBlock : CidUnNaming {
    public string ldInst;
    public string cbName;
    public CidAddress Address;

    public CidControlBlock(CidEnums.CidNodeTypes nType, XmlElement xmlElement = null) : base(nType, xmlElement) { }

    public override void Load(XmlElement xmlElement) {
      base.Load(xmlElement);
      if (xmlElement == null || xmlElement.Name != NodeName) return;
      var elm = xmlElement;
      ldInst = GetAttrValue(elm, ()=>ldInst, string.Empty);
      cbName = GetAttrValue(elm, ()=>cbName, string.Empty);

      // The first Address child element, if any, becomes both the Address field and a child node.
      // Any later Address elements are ignored.
      Address = elm.ChildNodes.OfType<XmlElement>().Where(x => x.Name == "Address").Select(x => new CidAddress(x)).FirstOrDefault();
      if (Address != null) AddChild(Address); 
    }

    public override XmlElement Save(XmlDocument doc, XmlElement xmlElement) {
      var res = base.Save(doc, xmlElement);
      // Only the two attributes are written here, and the Address node sits in childs rather than
      // being saved by this method.
      AddAttr(doc, res, ()=>ldInst);
      AddAttr(doc, res, ()=>cbName);
      return res;
    }
  }
}
