/*
 * Represents an IEDName element: five optional reference attributes plus the element's text. Load
 * defaults each missing attribute to string.Empty. Save writes only the ones that differ from
 * string.Empty, then puts value back as the node's text.
 */
using System.Xml;

namespace IEC61850.Cid {
	public class CidIEDName : CidBaseElement {
		#region Attributes
		public string apRef;
		public string ldInst;
		public string prefix;
		public string lnClass;
		public string lnInst;
		public string value; //Content of the xml node
		#endregion

		/// <summary>
		/// The element argument has no default here, unlike most sibling classes.
		/// </summary>
		public CidIEDName(XmlElement xmlElement)
			: base(CidEnums.CidNodeTypes.IEDName, xmlElement) {
			Load(xmlElement);
		}

		public override void Load(XmlElement xmlElement) {
			base.Load(xmlElement);
			if (xmlElement == null || xmlElement.Name != NodeName) return;
			var v = xmlElement;
			apRef = GetAttrValueOptional(v, () => apRef, string.Empty);
			ldInst = GetAttrValueOptional(v, () => ldInst, string.Empty);
			prefix = GetAttrValueOptional(v, () => prefix, string.Empty);
			lnClass = GetAttrValueOptional(v, () => lnClass, string.Empty);
			lnInst = GetAttrValueOptional(v, () => lnInst, string.Empty);
			// InnerText joins the text of all descendants, so any nested markup is flattened into
			// value.
			value = xmlElement.InnerText;
		}

		public override XmlElement Save(XmlDocument doc, XmlElement xmlElement) {
			var node = base.Save(doc, xmlElement);
			if (apRef != string.Empty) AddAttr(doc, node, () => apRef);
			if (ldInst != string.Empty) AddAttr(doc, node, () => ldInst);
			if (prefix != string.Empty) AddAttr(doc, node, () => prefix);
			if (lnClass != string.Empty) AddAttr(doc, node, () => lnClass);
			if (lnInst != string.Empty) AddAttr(doc, node, () => lnInst);
			// Setting InnerText replaces all existing child content of the node with a single text
			// node.
			node.InnerText = value;
			return node;
		}
	}
}
