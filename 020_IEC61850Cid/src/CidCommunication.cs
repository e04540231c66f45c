/*
 * Represents the Communication element as a container whose only loaded children are SubNetwork
 * nodes, one per SubNetwork child element, in document order. It adds no attributes and no Save
 * logic of its own.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace IEC61850.Cid {
  public class CidCommunication : CidUnNaming {
    /// <summary>
    /// The list is built fresh from childs on each access, so adding to the returned list does not
    /// add a child.
    /// </summary>
    public List<CidSubNetwork> SubNetworkList {get {return childs.OfType<CidSubNetwork>().ToList();}}
    
    public CidCommunication(XmlElement xmlElement = null) : base(CidEnums.CidNodeTypes.Communication,xmlElement) { Load(xmlElement);}
    public override void Load(XmlElement xmlElement) {
      base.Load(xmlElement);
      if (xmlElement == null || xmlElement.Name != NodeName) return;
      var elm = xmlElement;
      AddChilds(elm.ChildNodes.OfType<XmlElement>().Where(x => x.Name == "SubNetwork").Select(x => new CidSubNetwork(x)));
    }
  }
}
