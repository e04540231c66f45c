/*
 * Extends control elements with a confRev attribute and IEDName children. Load chains through
 * CidControl first, so name and datSet are set before these.
 */
using System.Linq;
using System.Xml;
using System.Collections.Generic;

namespace IEC61850.Cid {
public abstract class CidControlWithIEDName : CidControl {
    public uint confRev;
    public List<CidIEDName> IEDNameList {get {return childs.OfType<CidIEDName>().ToList();}}
    public CidControlWithIEDName(CidEnums.CidNodeTypes nType = CidEnums.CidNodeTypes.ControlWithIEDName, XmlElement xmlElement = null) : base(nType, xmlElement) { }

    public override void Load(XmlElement xmlElement) {
      base.Load(xmlElement);
      if (xmlElement == null || xmlElement.Name != NodeName) return;
      var elm = xmlElement;
      // confRev is optional with default 0. Save writes it only when it is non-zero, so a value of
      // 0 and an absent attribute both save without it.
      confRev = GetAttrValueOptional(elm, ()=>confRev, 0u);
      AddChilds(elm.ChildNodes.OfType<XmlElement>().Where(x => x.Name == "IEDName").Select(x => new CidIEDName(x)));
    }

    public override XmlElement Save(XmlDocument doc, XmlElement xmlElement) {
      var res = base.Save(doc, xmlElement);
      if (confRev != 0u) AddAttr(doc, res, () => confRev);
      return res;
    }
  }
}
