/*
 * Abstract base for elements identified by an id with an optional desc. Load reads desc as
 * optional with "" as its default and id with GetAttrValue. Save writes id first, then desc only
 * when it is non-null and non-empty. The constructor does not call Load, so each subclass has to.
 */
using System.Xml;

namespace IEC61850.Cid {
	public abstract class CidIDNaming : CidBaseElement {

		#region Attributes

		public string desc;
		public string id;

		#endregion

		protected CidIDNaming(CidEnums.CidNodeTypes nType, XmlElement xmlElement = null)
			: base(nType, xmlElement) {
		}

		public override void Load(XmlElement xmlElement) {
			base.Load(xmlElement);
			if (xmlElement == null || xmlElement.Name != NodeName) return;
			var v = xmlElement;
			//Get not required attributes
			desc = GetAttrValueOptional(v, () => desc, "");
			id = GetAttrValue<string>(v, () => id);
		}

		public override XmlElement Save(XmlDocument doc, XmlElement xmlElement) {
			var node = base.Save(doc, xmlElement);

			AddAttr(doc, node, () => id);
			// A desc of null or "" produces no attribute.
			if (!string.IsNullOrEmpty(desc)) AddAttr(doc, node, () => desc);
			return node;
		}
	}
}
