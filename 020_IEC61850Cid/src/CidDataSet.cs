/*
 * Loads a DataSet element's name and its FCDA and FCCB children. When the node has a
 * PrivateMelrevio part, the first DataSet child element of that part is wrapped and attached under
 * the private node.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace IEC61850.Cid {
  public class CidDataSet : CidUnNaming {
    public string name;
    public List<CidFcda> FcdaList {get {return childs.OfType<CidFcda>().ToList();}}
    public List<CidFccb> FccbList {get {return childs.OfType<CidFccb>().ToList();}}
    
    public CidDataSet(XmlElement xmlElement = null) : base(CidEnums.CidNodeTypes.DataSet, xmlElement) { Load(xmlElement);}
    public override void Load(XmlElement xmlElement) {
      base.Load(xmlElement);
      if (xmlElement == null || xmlElement.Name != NodeName) return;

      var elm = xmlElement;
      name = GetAttrValue(elm, ()=>name, string.Empty);

      // PrivateMelrevio is read after base.Load. The match uses LocalName, so a prefixed DataSet
      // element is still found. The new node goes into PrivateMelrevio's children rather than into
      // this data set's.
      if(PrivateMelrevio != null) {
        var sybenorData = PrivateMelrevio.XmlElement.ChildNodes.OfType<XmlElement>().Where(x => x.LocalName == "DataSet").FirstOrDefault();
        if(sybenorData != null) {
          PrivateMelrevio.AddChild(new CidDataSetPrivate(sybenorData));
        }
      }

      // This local variable hides the inherited childs field for the rest of the method, but
      // AddChilds still adds to the node itself. All FCDA children are added before any FCCB
      // child.
      var childs = elm.ChildNodes.OfType<XmlElement>();
      AddChilds(childs.Where(x => x.Name == "FCDA").Select(x => new CidFcda(x)));
      AddChilds(childs.Where(x => x.Name == "FCCB").Select(x => new CidFccb(x)));
    }

    public override XmlElement Save(XmlDocument doc, XmlElement xmlElement) {
      var res = base.Save(doc, xmlElement);
      AddAttr(doc, res, ()=>name);
      return res;
    }
  }
}
