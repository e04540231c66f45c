/*
 * A namespaced item element that describes one data set entry by number, signal type, index and
 * optional sub-index. The NodeNamespace, NodeNamespacePrefix and NodeName overrides give it its
 * identity as item.
 */
using System.Xml;

namespace IEC61850.Cid {
 public	class CidDataSetItem : CidBase {
     public uint num;
     public CidEnums.ObjectTypesEnum signalType;
     public int index;
     public int subIndex;

    protected override string NodeNamespace { get { return CidBase.sybenor3Namespace; } }
    protected override string NodeNamespacePrefix { get { return CidBase.melrevio; } }
    public CidDataSetItem(XmlElement xmlElement = null) : base(CidEnums.CidNodeTypes.DataSetItem,xmlElement) { Load(xmlElement);}
    protected override string NodeName{get {return "item";}}

    public override void Load(XmlElement xmlElement) {
      base.Load(xmlElement);
      // LocalName is compared because the element carries a namespace prefix, which Name would
      // include.
      if (xmlElement == null || xmlElement.LocalName != NodeName) return;
      var elm = xmlElement;
      num = GetAttrValue(elm, ()=>num, 0u);
      signalType = GetAttrValue(elm, ()=>signalType, CidEnums.ObjectTypesEnum.Imos);
      index = GetAttrValue(elm, ()=>index, 0);
      // subIndex defaults to -1, and Save writes it only when it is non-negative, so -1 stands for
      // an absent sub-index. A value of 0 or above, for example 3, is written.
      subIndex = GetAttrValueOptional(elm, ()=>subIndex, -1);     
    }

    public override XmlElement Save(XmlDocument doc, XmlElement xmlElement) {
      var res = base.Save(doc, xmlElement);
      AddAttr(doc, res, ()=>num);
      AddAttr(doc, res, ()=>signalType);
      AddAttr(doc, res, ()=>index);
      if(subIndex >= 0) AddAttr(doc, res, ()=>subIndex);
      return res;
    }
  }
}
