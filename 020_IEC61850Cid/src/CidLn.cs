/*
 * Reads and writes an LN element's lnClass, inst and optional prefix on top of what the base
 * handles. Save writes the attributes in the order prefix, lnClass, inst.
 */
using System.Xml;

namespace IEC61850.Cid {
	public class CidLn : CidAnyLn {
		#region Attributes

		public string lnClass;
		public string inst;
		public string prefix;
		#endregion

		public CidLn(XmlElement xmlElement = null)
			: base(CidEnums.CidNodeTypes.LN, xmlElement) {
			Load(xmlElement);
		}

		public override void Load(XmlElement xmlElement) {
			base.Load(xmlElement);
			if (xmlElement == null || xmlElement.Name != NodeName) return;
			var v = xmlElement;
			lnClass = GetAttrValue<string>(v, () => lnClass);
			inst = GetAttrValue<string>(v, () => inst);
			prefix = GetAttrValueOptional(v, () => prefix, string.Empty);
		}

		public override XmlElement Save(XmlDocument doc, XmlElement xmlElement) {
			var node = base.Save(doc, xmlElement);
			// A prefix of null or "" produces no attribute.
			if (!string.IsNullOrEmpty(prefix)) AddAttr(doc, node, () => prefix);
			AddAttr(doc, node, () => lnClass);
			AddAttr(doc, node, () => inst);
			return node;
		}
	}
}
