/*
 * Models a ConnectedAP element. Load reads iedName, apName and redProt, then wraps the first
 * Address element and every GSE, SMV and PhysConn element as child nodes. Save writes the
 * attributes onto the element saved by the base class. The typed lists are filtered snapshots of
 * that shared childs collection, rebuilt on each access.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace IEC61850.Cid {
  public class CidConnectedAp : CidUnNaming {
    public string iedName;
    public string redProt;
    public string apName;
    public CidAddress Address;
    public List<CidGse> GseList {get {return childs.OfType<CidGse>().ToList();}}
    public List<CidPhysConn> PhysConnList {get {return childs.OfType<CidPhysConn>().ToList();}}
    public List<CidSmv> SmvList {get{return childs.OfType<CidSmv>().ToList();}}
    public CidConnectedAp(XmlElement xmlElement = null) : base(CidEnums.CidNodeTypes.ConnectedAP,xmlElement) { Load(xmlElement);}
    public override void Load(XmlElement xmlElement) {
      base.Load(xmlElement);
      if (xmlElement == null || xmlElement.Name != NodeName) return;
      var elm = xmlElement;
      iedName = GetAttrValue(elm, ()=>iedName, string.Empty);
      apName = GetAttrValue(elm, ()=>apName, string.Empty);
      // redProt is loaded here and written back by Save when set.
      redProt = GetAttrValue(elm, ()=>redProt, string.Empty);
      // Only the first Address element is kept. It is added as a child only when present, so
      // Address stays null otherwise.
      Address = elm.ChildNodes.OfType<XmlElement>().Where(x => x.Name == "Address").Select(x => new CidAddress(x)).FirstOrDefault();
      if (Address != null) AddChild(Address);
      // After Address, children are appended grouped by kind, GSE then SMV then PhysConn, whatever
      // their order in the source element.
      AddChilds(elm.ChildNodes.OfType<XmlElement>().Where(x => x.Name == "GSE").Select(x => new CidGse(x)));
      AddChilds(elm.ChildNodes.OfType<XmlElement>().Where(x => x.Name == "SMV").Select(x => new CidSmv(x)));
      AddChilds(elm.ChildNodes.OfType<XmlElement>().Where(x => x.Name == "PhysConn").Select(x => new CidPhysConn(x)));
    }

    public override XmlElement Save(XmlDocument doc, XmlElement xmlElement) {
      var res = base.Save(doc, xmlElement);
      // iedName, apName and a set redProt are written here; children are saved through the base class.
      AddAttr(doc, res, ()=>iedName);
      AddAttr(doc, res, ()=>apName);
      if (!string.IsNullOrEmpty(redProt)) AddAttr(doc, res, ()=>redProt);
      return res;
    }

  }
}
