/*
 * A link node for Control elements that loads at construction and reports Control as the NodeName
 * used by the name checks.
 */
using System.Xml;

namespace IEC61850.Cid {
 public	class CidControlPrivate : CidLink {
    public CidControlPrivate(XmlElement xmlElement = null) : base(CidEnums.CidNodeTypes.ControlPrivate,xmlElement) { Load(xmlElement); }
    protected override string NodeName {get {return "Control";}}
  }
}
