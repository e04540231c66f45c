/*
 * Reads and writes one "Hitem" history entry. Load reads version, revision and when through
 * GetAttrValue, and who, what and why as optional attributes that default to empty. Save writes
 * the first three every time and the last three only when they are not empty.
 */
using System.Xml;

namespace IEC61850.Cid {
  public class CidHItem : CidAnyContentFromOtherNamespace {
    public string version;
    public string revision;
    public string when;
    public string who;
    public string what;
    public string why;

    #region Properties

    protected override string NodeName { get { return "Hitem"; } }

    #endregion
    public CidHItem(XmlElement xmlElement = null) : base(CidEnums.CidNodeTypes.HItem, xmlElement) {
      Load(xmlElement);
    }

    #region Other methods
    public override void Load(XmlElement xmlElement) {
      base.Load(xmlElement);
      // Matches on the qualified Name, so a prefixed "Hitem" element is not loaded here.
      if (xmlElement == null || xmlElement.Name != NodeName) return;
      var v = xmlElement;
      version = GetAttrValue<string>(v, () => version);
      revision = GetAttrValue<string>(v, () => revision);
      when = GetAttrValue<string>(v, () => when);
      who = GetAttrValueOptional(v, () => who, string.Empty);
      what = GetAttrValueOptional(v, () => what, string.Empty);
      why = GetAttrValueOptional(v, () => why, string.Empty);
    }

    public override XmlElement Save(XmlDocument doc, XmlElement xmlElement) {
      XmlElement node = base.Save(doc, xmlElement);
      AddAttr(doc, node, () => version);
      AddAttr(doc, node, () => revision);
      AddAttr(doc, node, () => when);
      // An empty who, what or why is left out. An attribute that was missing on load therefore
      // stays missing, and one present but set to "" is dropped.
      if (who != string.Empty) AddAttr(doc, node, () => who);
      if (what != string.Empty) AddAttr(doc, node, () => what);
      if (why != string.Empty) AddAttr(doc, node, () => why);
      return node;
    }
    #endregion
  }
}
