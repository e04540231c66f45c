/*
 * Holds an Inputs element. Load wraps each direct ExtRef child in a CidExtRef and adds it to
 * childs, and ExtRefList filters childs again on every call.
 */
using System.Linq;
using System.Xml;

namespace IEC61850.Cid {
	public class CidInputs : CidUnNaming {
		public System.Collections.Generic.List<CidExtRef> ExtRefList { get { return childs.OfType<CidExtRef>().ToList(); } }
		public CidInputs(XmlElement xmlElement = null)
			: base(CidEnums.CidNodeTypes.Inputs, xmlElement) {
			Load(xmlElement);
		}
		public override void Load(XmlElement xmlElement) {
			base.Load(xmlElement);
			if (xmlElement == null || xmlElement.Name != NodeName) return;
			var v = xmlElement;
			// Only direct children named exactly "ExtRef" are taken, in document order. Other
			// children are ignored.
			AddChilds(v.ChildNodes.OfType<XmlElement>().Where(x => x.Name == "ExtRef").Select(x => new CidExtRef(x)));
		}
	}
}
