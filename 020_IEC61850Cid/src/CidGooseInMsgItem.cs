/*
 * Maps one incoming GOOSE message "item" element in the vendor namespace to public fields and
 * back. The constructor passes the element to the base and then calls Load, which fills every
 * field from an attribute of the same name. Save first lets the base build the node, then writes
 * all 24 fields in a fixed order. Because Load matches the element by LocalName, a prefixed
 * element such as melrevio:item is still recognised. Save never skips a field, unlike most sibling
 * classes, so zero and empty values are written too.
 */
using System.Xml;

namespace IEC61850.Cid {
  public class CidGooseInMsgItem : CidBase {
    #region Attributes

    public uint num;
    public CidEnums.GooseInMsgItemType type;
    // UDP/IP
    public int param0;		// IP_0
    public int param1;		// IP_1
    public int param2;		// IP_2
    public int param3;		// IP_3
    // virtual
    public int param4;
    public int param5;
    // Common
    public string iedName;		// "LsmPO_1ED21A30Q0220"
    public string ldInst;		// "ED21A30Q0220SWICH"	
    public string prefix;		// ""	
    public string lnClass;		// "LPHD"	
    public string lnInst;		// "1"	
    public string doName;		// "PHyHealth"
    public string daName;		// "stVal"
    public string desc;			// "DODSCALL - PHyHealth - Good"

    // OSI services
    public string serviceType;	// "GOOSE"
    public string srcLDInst;	// "ED21A30Q0220PROT"
    public string srcPrefix;	// ""
    public string srcLNClass;	// "LLN0"
    public string srcLNInst;	// ""
    public string srcCBName;	// "ED21A30Q0220PROT/LLN0$GO$general"

    // JUST FOR SET
    public int intAddr;
    public string mmsName;

    /// <summary>
    /// Puts the node in sybenor3Namespace under the melrevio prefix, which is why Load compares
    /// LocalName rather than the qualified Name.
    /// </summary>
    protected override string NodeNamespace {
      get { return sybenor3Namespace; }
    }
    protected override string NodeNamespacePrefix {
      get { return melrevio; }
    }
    #endregion
    public CidGooseInMsgItem(XmlElement xmlElement = null)
      : base(CidEnums.CidNodeTypes.GooseInMsgItem, xmlElement) {
      Load(xmlElement);
    }

    public override void Load(XmlElement xmlElement) {
      base.Load(xmlElement);
      // base.Load always runs first. For a null element or one not named "item", every field keeps
      // its current value (default zero or null on a new object).
      if (xmlElement == null || xmlElement.LocalName != NodeName) return;
      var v = xmlElement;
      num = GetAttrValue<uint>(v, () => num);
      // Passes none as the third argument of the type lookup. No other attribute in this Load is
      // given one.
      type = GetAttrValue<CidEnums.GooseInMsgItemType>(v, () => type, CidEnums.GooseInMsgItemType.none);
      param0 = GetAttrValue<int>(v, () => param0);
      param1 = GetAttrValue<int>(v, () => param1);
      param2 = GetAttrValue<int>(v, () => param2);
      param3 = GetAttrValue<int>(v, () => param3);
      param4 = GetAttrValue<int>(v, () => param4);
      param5 = GetAttrValue<int>(v, () => param5);
      iedName = GetAttrValue<string>(v, () => iedName);
      ldInst = GetAttrValue<string>(v, () => ldInst);
      prefix = GetAttrValue<string>(v, () => prefix);
      lnClass = GetAttrValue<string>(v, () => lnClass);
      lnInst = GetAttrValue<string>(v, () => lnInst);
      doName = GetAttrValue<string>(v, () => doName);
      daName = GetAttrValue<string>(v, () => daName);
      desc = GetAttrValue<string>(v, () => desc);
      serviceType = GetAttrValue<string>(v, () => serviceType);
      srcLDInst = GetAttrValue<string>(v, () => srcLDInst);
      srcPrefix = GetAttrValue<string>(v, () => srcPrefix);
      srcLNClass = GetAttrValue<string>(v, () => srcLNClass);
      srcLNInst = GetAttrValue<string>(v, () => srcLNInst);
      srcCBName = GetAttrValue<string>(v, () => srcCBName);
      intAddr = GetAttrValue<int>(v, () => intAddr);
      mmsName = GetAttrValue<string>(v, () => mmsName);
    }

    protected override string NodeName { get { return "item"; } }

    public override XmlElement Save(XmlDocument doc, XmlElement xmlElement) {
      var node = base.Save(doc, xmlElement);

      // Every attribute is written, even when it is 0 or null. A Load followed by a Save can
      // therefore add attributes that the source element lacked.
      AddAttr(doc, node, () => num);
      // The enum is written as its member name via ToString, not as a number.
      AddAttr(doc, node, () => type, type.ToString());
      AddAttr(doc, node, () => param0);
      AddAttr(doc, node, () => param1);
      AddAttr(doc, node, () => param2);
      AddAttr(doc, node, () => param3);
      AddAttr(doc, node, () => param4);
      AddAttr(doc, node, () => param5);
      AddAttr(doc, node, () => iedName);
      AddAttr(doc, node, () => ldInst);
      AddAttr(doc, node, () => prefix);
      AddAttr(doc, node, () => lnClass);
      AddAttr(doc, node, () => lnInst);
      AddAttr(doc, node, () => doName);
      AddAttr(doc, node, () => daName);
      AddAttr(doc, node, () => desc);
      AddAttr(doc, node, () => serviceType);
      AddAttr(doc, node, () => srcLDInst);
      AddAttr(doc, node, () => srcPrefix);
      AddAttr(doc, node, () => srcLNClass);
      AddAttr(doc, node, () => srcLNInst);
      AddAttr(doc, node, () => srcCBName);
      AddAttr(doc, node, () => intAddr);
      AddAttr(doc, node, () => mmsName);

      return node;
    }
  }
}
