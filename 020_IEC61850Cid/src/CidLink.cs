/*
 * Holds one link element in the vendor namespace, made of a path, a type and optional GOOSE
 * indexes. -1 marks an index as absent: Load sets it when the attribute is missing, and Save skips
 * any negative index.
 */
namespace IEC61850.Cid {
  public class CidLink : CidBase {
    public int index;		// GOOSE only
    public int subIndex;	// GOOSE only
    public string path;		// "ED21A21N1Q01/GOINGGIO1.GrpIn1GOOSE$ST$stVal"
    public string type;		// all types

    protected override string NodeNamespace {
      get { return sybenor3Namespace; }
    }
    protected override string NodeNamespacePrefix {
      get { return melrevio; }
    }
    /// <summary>
    /// The caller supplies the node type, and this constructor does not call Load, so a subclass or
    /// the caller has to.
    /// </summary>
    public CidLink(CidEnums.CidNodeTypes nType, System.Xml.XmlElement xmlElement = null)
      : base(nType, xmlElement) {
    }

    public override void Load(System.Xml.XmlElement xmlElement) {
      base.Load(xmlElement);
      if (xmlElement == null || xmlElement.LocalName != NodeName) return;
      var v = xmlElement;
      path = GetAttrValue<string>(v, () => path);
      // A missing index or subIndex becomes -1.
      index = GetAttrValueOptional(v, () => index, -1);
      subIndex = GetAttrValueOptional(v, () => subIndex, -1);
      type = GetAttrValue<string>(v, () => type);
    }

    public override System.Xml.XmlElement Save(System.Xml.XmlDocument doc, System.Xml.XmlElement xmlElement) {
      var node = base.Save(doc, xmlElement);
      AddAttr(doc, node, () => path);
      // An index of 0 is written as index="0". -1, or any other negative value, is left out, so an
      // absent index stays absent after a round trip.
      if (index >= 0)
        AddAttr(doc, node, () => index);
      if (subIndex >= 0)
        AddAttr(doc, node, () => subIndex);
      AddAttr(doc, node, () => type);
      return node;
    }
  }
}
