/*
 * Loads and saves an IED element and builds its child objects. Load reads the attributes, using
 * standard defaults for the original SCL version, revision, release and engRight. It then wraps
 * the first Services child and every AccessPoint child in objects added to childs. When
 * PrivateMelrevio is set, it also attaches a DataSetList. Save writes name always and leaves out
 * every other attribute equal to its load default, so defaulted values round-trip as absent.
 */
using System.Linq;
using System.Xml;

namespace IEC61850.Cid {
	public class CidIed : CidUnNaming {
		#region Attributes

		public string name;
		public string type;
		public string manufacturer;
		public string configVersion;
		public string originalSclVersion;
		public string originalSclRevision;
		public int originalSclRelease;
		public CidEnums.RightEnum engRight;
		public string owner;
		public string dataTypeTemplatesID;

		#endregion

		public CidServices Services;
		/// <summary>
		/// Builds a new list from childs on each access, so changing the returned list does not
		/// change the IED.
		/// </summary>
		public System.Collections.Generic.List<CidAccessPoint> AccessPointList { get { return childs.OfType<CidAccessPoint>().ToList(); } }

		public CidIed(XmlElement xmlElement = null)
			: base(CidEnums.CidNodeTypes.IED, xmlElement) {
			Load(xmlElement);
		}

		public override void Load(XmlElement xmlElement) {
			base.Load(xmlElement);
			if (xmlElement == null || xmlElement.Name != NodeName) return;
			var v = xmlElement;
			name = GetAttrValue<string>(v, () => name, string.Empty);
			type = GetAttrValueOptional(v, () => type, string.Empty);
			manufacturer = GetAttrValueOptional(v, () => manufacturer, string.Empty);
			configVersion = GetAttrValueOptional(v, () => configVersion, string.Empty);
			originalSclVersion = GetAttrValueOptional(v, () => originalSclVersion, "2003");
			originalSclRevision = GetAttrValueOptional(v, () => originalSclRevision, "A");
			originalSclRelease = GetAttrValueOptional(v, () => originalSclRelease, 1);
			engRight = GetAttrValueOptional(v, () => engRight, CidEnums.RightEnum.full);
			owner = GetAttrValueOptional(v, () => owner, string.Empty);
			//get childs
			var ln = v.ChildNodes.OfType<System.Xml.XmlElement>();

			// Only the first Services element is kept. It is both stored in the field and added to
			// childs.
			this.Services = ln.Where(x => x.Name == "Services").Select(x => new CidServices(x)).FirstOrDefault();
			if (this.Services != null) AddChild(this.Services);
			AddChilds(ln.Where(x => x.Name == "AccessPoint").Select(x => new CidAccessPoint(x)));
			// DataSetList is matched by LocalName and attached under PrivateMelrevio, not under
			// this IED, so AccessPointList and Services never see it.
			if (PrivateMelrevio != null) {
				var ds = ln.Where(x => x.LocalName == "DataSetList").FirstOrDefault();
				if (ds != null)
					PrivateMelrevio.AddChild(new CidDataSetList(ds));
			}
		}

		public override XmlElement Save(XmlDocument doc, XmlElement xmlElement) {
			var node = base.Save(doc, xmlElement);

			AddAttr(doc, node, () => name);
			if (type != string.Empty) AddAttr(doc, node, () => type);
			if (manufacturer != string.Empty) AddAttr(doc, node, () => manufacturer);
			if (configVersion != string.Empty) AddAttr(doc, node, () => configVersion);
			// A value equal to its load default is not written. For example, originalSclRelease 1
			// is left out, while 2 gives originalSclRelease="2".
			if (originalSclVersion != "2003") AddAttr(doc, node, () => originalSclVersion);
			if (originalSclRevision != "A") AddAttr(doc, node, () => originalSclRevision);
			if (originalSclRelease != 1) AddAttr(doc, node, () => originalSclRelease);
			if (engRight != CidEnums.RightEnum.full) AddAttr(doc, node, () => engRight);
			if (owner != string.Empty) AddAttr(doc, node, () => owner);
			return node;
		}
	}
}
