/*
 * Loads an LDevice with its inst and optional ldName attributes. It builds child objects for the
 * first LN0, every LN and the first AccessControl, and adds each to childs. When PrivateMelrevio
 * is set, Load also looks inside that element's own XML for the first GoosePublisher and
 * GooseSubscriber and attaches them under PrivateMelrevio. Save writes inst always and ldName only
 * when it is non-empty.
 */
using System.Linq;
using System.Xml;

namespace IEC61850.Cid {
	public class CidLDevice : CidUnNaming {
		#region Attributes
		public string inst;
		public string ldName;
		#endregion

		public CidLn0 Ln0;
		public System.Collections.Generic.List<CidLn> LnList { get { return childs.OfType<CidLn>().ToList(); } }
		public CidAccessControl AccessControl;

		public CidLDevice(XmlElement xmlElement = null)
			: base(CidEnums.CidNodeTypes.LDevice, xmlElement) {
			Load(xmlElement);
		}

		public override void Load(XmlElement xmlElement) {
			base.Load(xmlElement);
			if (xmlElement == null || xmlElement.Name != NodeName) return;
			var v = xmlElement;
			inst = GetAttrValue<string>(v, () => inst);
			ldName = GetAttrValueOptional(v, () => ldName, string.Empty);
			var ln = v.ChildNodes.OfType<XmlElement>();

			// Only the first LN0 is used. Any later LN0 elements are ignored.
			Ln0 = ln.Where(x => x.Name == "LN0").Select(x => new CidLn0(x)).FirstOrDefault();
			if (Ln0 != null) AddChild(Ln0);
			AddChilds(ln.Where(x => x.Name == "LN").Select(x => new CidLn(x)));

			AccessControl = ln.Where(x => x.Name == "AccessControl").Select(x => new CidAccessControl(x)).FirstOrDefault();
			if (AccessControl != null) AddChild(AccessControl);

			//PrivateMelrevio containt both goose in and out messages
			if (PrivateMelrevio != null) {
				// Searches the children of PrivateMelrevio's own XmlElement, not the LDevice's
				// direct children, and reuses the ln variable for that.
				ln = PrivateMelrevio.XmlElement.ChildNodes.OfType<XmlElement>();
				//GooseOut
				var gseOut = ln.Where(x => x.LocalName == "GoosePublisher").FirstOrDefault();
				if (gseOut != null) PrivateMelrevio.AddChild(new CidGoosePublisher(gseOut));
				//GooseIn
				var gseIn = ln.Where(x => x.LocalName == "GooseSubscriber").FirstOrDefault();
				if (gseIn != null) PrivateMelrevio.AddChild(new CidGooseSubscriber(gseIn));
			}
		}

		public override XmlElement Save(XmlDocument doc, XmlElement xmlElement) {
			var node = base.Save(doc, xmlElement);

			AddAttr(doc, node, () => inst);
			if (!string.IsNullOrEmpty(ldName)) AddAttr(doc, node, () => ldName);
			return node;
		}
	}
}
