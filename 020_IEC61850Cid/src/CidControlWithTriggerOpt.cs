/*
 * Extends control elements with an integrity period and a TrgOps child, both read after CidControl
 * has set name and datSet.
 */
using System.Linq;
using System.Xml;

namespace IEC61850.Cid {
 public	abstract class CidControlWithTriggerOpt : CidControl {
    public uint intgPd;
    public CidTrgOps TrgOps;
    protected CidControlWithTriggerOpt(CidEnums.CidNodeTypes nType, XmlElement xmlElement = null) : base(nType, xmlElement) { }

    public override void Load(XmlElement xmlElement) {
      base.Load(xmlElement);
      if (xmlElement == null || xmlElement.Name != NodeName) return;
      var elm = xmlElement;
      // intgPd defaults to 0, and Save below treats 0 as "do not write".
      intgPd = GetAttrValueOptional(elm, ()=>intgPd, 0u);
      // Only the first TrgOps element is used, and it becomes a child only when found.
      TrgOps = elm.ChildNodes.OfType<XmlElement>().Where(x => x.Name == "TrgOps").Select(x => new CidTrgOps(x)).FirstOrDefault();
      if (TrgOps != null) AddChild(TrgOps); 
    }

    public override XmlElement Save(XmlDocument doc, XmlElement xmlElement) {
      var res = base.Save(doc, xmlElement);
      if (intgPd != 0u) AddAttr(doc, res, ()=>intgPd);
      return res;
    }
  }
}
