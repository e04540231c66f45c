/*
 * A namespaced container that turns each child element with local name DataSet into a
 * CidDataSetPrivate node. It has no attributes and no Save override.
 */
using System.Linq;
using System.Xml;

namespace IEC61850.Cid {
 public	class CidDataSetList : CidBase {
    protected override string NodeNamespace { get { return CidBase.sybenor3Namespace; } }
    protected override string NodeNamespacePrefix { get { return CidBase.melrevio; } }
    public CidDataSetList(XmlElement xmlElement = null) : base(CidEnums.CidNodeTypes.DataSetList,xmlElement) { Load(xmlElement);}
    public override void Load(XmlElement xmlElement) {
      base.Load(xmlElement);
      // Matching uses local names, so namespace prefixes on this element and on its DataSet
      // children do not affect the checks.
      if (xmlElement == null || xmlElement.LocalName != NodeName) return;
      var elm = xmlElement;
      AddChilds(elm.ChildNodes.OfType<XmlElement>().Where(x => x.LocalName == "DataSet").Select(x => new CidDataSetPrivate(x)));
    }
  }
}
