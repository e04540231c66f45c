/*
 * Handles LN0. lnClass and inst are fixed, and direct GSEControl, SampledValueControl and
 * SettingControl children are wrapped in child objects added to childs. The list properties filter
 * childs again on each access.
 */
using System.Linq;
using System.Xml;

namespace IEC61850.Cid {
	public class CidLn0 : CidAnyLn {
		#region Attributes

		public string lnClass;
		public string inst;
		#endregion

		public System.Collections.Generic.List<CidGseControl> GseControlList { get { return childs.OfType<CidGseControl>().ToList(); } }
		public System.Collections.Generic.List<CidSampledValueControl> SvControlList { get { return childs.OfType<CidSampledValueControl>().ToList(); } }
		public CidSettingControl SettingControl;

		public CidLn0(XmlElement xmlElement = null)
			: base(CidEnums.CidNodeTypes.LN0, xmlElement) {
			Load(xmlElement);
		}

		public override void Load(XmlElement xmlElement) {
			base.Load(xmlElement);
			if (xmlElement == null || xmlElement.Name != NodeName) return;
			var v = xmlElement;
			// Fixed values are used whatever the element's attributes say. Save always writes
			// them, so inst is output as inst="".
			lnClass = "LLN0";
			inst = string.Empty;
			var ln = v.ChildNodes.OfType<XmlElement>();
			AddChilds(ln.Where(x => x.Name == "GSEControl").Select(x => new CidGseControl(x)));
			AddChilds(ln.Where(x => x.Name == "SampledValueControl").Select(x => new CidSampledValueControl(x)));
			// Only SettingControl is matched by LocalName, and only the first one is kept.
			// GSEControl and SampledValueControl are matched by their qualified Name.
			SettingControl = ln.Where(x => x.LocalName == "SettingControl").Select(x => new CidSettingControl(x)).FirstOrDefault();
			if (SettingControl != null) AddChild(SettingControl);
		}

		public override XmlElement Save(XmlDocument doc, XmlElement xmlElement) {
			var node = base.Save(doc, xmlElement);
			AddAttr(doc, node, () => lnClass);
			AddAttr(doc, node, () => inst);
			return node;
		}
	}
}
