/*
 * Represents a logical device node that owns a reports folder and serializes itself as an LD
 * element. Save writes the name, instance and description, plus nested DS elements and one Reports
 * element. Load reads the same layout back, reusing the folder the constructor created.
 */
#region

using System.Linq;
using System.Xml;
using IEC61850TreeModel.Enums;
using IEC61850TreeModel.Properties;
using IEC61850.Cid;

#endregion

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class MMS_LD : LogicalDevice
    {
        /// <summary>
        /// Sets its node type after the base constructor, then creates the reports folder both as
        /// the ReportFolder property and as a sub-element, so Save finds it through SubElements.
        /// </summary>
        public MMS_LD(string inst = "") : base(inst)
        {
            Node61850Type = Node61850Type.MMS_LD;
            this.AddElement(ReportFolder = new MMS_ReportsFolder());
        }

        public MMS_ReportsFolder ReportFolder { get; set; }
        
        public override void Save(XmlDocument doc, XmlElement xmlElement)
        {
            var elLD = doc.CreateElement("LD");
            xmlElement.AppendChild(elLD);

            CidBase.AddAttr(doc, elLD, "LDName", Name);
            CidBase.AddAttr(doc, elLD, "Inst", Inst);
            CidBase.AddAttr(doc, elLD, "Desc", Desc);

            foreach (var ds in SubElements.OfType<MMS_DS>())
            {
                ds.Save(doc,elLD);
            }

           // Only the first reports folder among the sub-elements is written.
           MMS_ReportsFolder repFold = SubElements.OfType<MMS_ReportsFolder>().FirstOrDefault();
            if (repFold != null) 
                repFold.Save(doc, elLD);
        }

        public override void Load(XmlElement node)
        {
            Name = CidBase.GetAttrValue<string>(node, "LDName", "");
            Inst = CidBase.GetAttrValue<string>(node, "Inst", "");
            // Desc is read whenever the XML has it, whatever the current Desc is.
            if (node.HasAttribute("Desc"))
                Desc = CidBase.GetAttrValue<string>(node, "Desc", "");
            foreach (XmlElement attrDSElement in node.ChildNodes.OfType<XmlElement>().Where(x => x.Name == "DS")) {

                MMS_DS ds = new MMS_DS();
                ds.Load(attrDSElement);
                AddElement(ds);
            }

            // Only the first direct Reports child is read. Its contents go into the folder the
            // constructor made; a new folder is created and attached only if ReportFolder is null.
            XmlElement rptCtrlsFold = node.ChildNodes.OfType<XmlElement>().FirstOrDefault(x => x.Name == "Reports");
            if (rptCtrlsFold != null)
            {
                if (ReportFolder == null)
                {
                    ReportFolder = new MMS_ReportsFolder();
                    AddElement(ReportFolder);
                }
                ReportFolder.Load(rptCtrlsFold);
            }
        }

        /// <summary>
        /// Drops the LdName entry and relabels the base entries with resource strings. It relies on
        /// the base call having set NodeTypeProperty, PathProperty, DescProperty and InstProperty.
        /// </summary>
        public override void UpdateProperties()
        {
            base.UpdateProperties();
            RemoveProperty("LdName");

            NodeTypeProperty.Name = Resources.LogicalDevice_TypeElementProperty_Name;
            PathProperty.Name = Resources.LogicalDevice_PathProperty_Name;
            DescProperty.Name = Resources.LogicalDevice_DescProperty_Name;
            InstProperty.Name = Resources.MMS_LD_InstProperty_Name;
        }
    }
}
