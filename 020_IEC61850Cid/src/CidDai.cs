/*
 * Represents a DAI element with name, index, value kind and short address attributes. Its Val
 * children are added by Load in order of sGroup.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace IEC61850.Cid {
  public class CidDai : CidUnNaming {
    public string name;
    public uint ix;
    public CidEnums.ValKindEnum valKind;
    public string sAddr;
    public List<CidVal> ValList {get {return childs.OfType<CidVal>().ToList();}}
    public CidDai(XmlElement xmlElement = null) : base(CidEnums.CidNodeTypes.DAI,xmlElement) { Load(xmlElement);}
    public override void Load(XmlElement xmlElement) {
      base.Load(xmlElement);
      if (xmlElement == null || xmlElement.Name != NodeName) return;
      var elm = xmlElement;
      name = GetAttrValue(elm, ()=>name, "");
      ix = GetAttrValueOptional(elm, ()=>ix, 0u);
      valKind = GetAttrValueOptional(elm, ()=>valKind, CidEnums.ValKindEnum.NotSpecified);
      sAddr = GetAttrValueOptional(elm, ()=>sAddr, "");
      // OrderBy is stable, so Val elements with equal sGroup keep their document order. For
      // example, sGroup values 2, 1, 1 in the file yield 1, 1, 2, with the two 1s in their
      // original order.
      AddChilds(elm.ChildNodes.OfType<XmlElement>().Where(x => x.Name=="Val").Select(x => new CidVal(x)).OrderBy(x => x.sGroup));
    }

    public override XmlElement Save(XmlDocument doc, XmlElement xmlElement) {
      var res = base.Save(doc, xmlElement);
      AddAttr(doc, res, ()=>name);
      if (!string.IsNullOrEmpty(sAddr)) AddAttr(doc, res, ()=>sAddr);
      // valKind is written only when its underlying enum value is non-zero and ix only when it is
      // non-zero. sAddr is written only when non-empty, while name is always written.
      if (valKind != 0) AddAttr(doc, res, ()=>valKind);
      if (ix != 0u) AddAttr(doc, res,()=>ix);
      return res;
    }

  }
}
