/*
 * Models a data set node in the MMS tree that can be bound to one report and owns FCDA and report
 * children. Selecting a report pushes that report's source fields into every child FCDA through
 * SyncSrcParameters, and adding any child repeats that push. The selection can be made through the
 * MMSReport property or through the editable report path property built in UpdateProperties. Save
 * writes the DS element followed by its report and FCDA children. Load reads them back but only
 * stores the report path, which OnLinkInnerObject later resolves against ReportsList into the
 * selected report, marking that report with UseRptEnabled.
 */
namespace IEC61850TreeModel.Classes.IEC61850Project
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MementoMaster.Classes;
    using MementoMaster.Interfaces;
    using IEC61850TreeModel.Enums;
    using IEC61850TreeModel.Properties;
    using System.Xml;
    using IEC61850.Cid;

    public class MMS_DS : DS
    {
        #region MMSReport

        /// <summary>
        /// Holds the selected report; null means none is bound. It is created with a null value in
        /// CreateParameters.
        /// </summary>
        public MementoMaster.Classes.Parameter<MMS_Report> MMSReportParam;

        /// <summary>
        /// Assigning an equal value returns early, so no resync happens; any change reassigns the
        /// parameter and rewrites the src fields of all child FCDAs.
        /// </summary>
        public MMS_Report MMSReport
        {
            get { return MMSReportParam.Value; }
            set
            {
                if (MMSReportParam.Value == value)
                    return;

                MMSReportParam.Value = value;
                SyncSrcParameters();
            }
        }

        /// <summary>
        /// Report path read by Load, kept only until OnLinkInnerObject matches it against
        /// ReportsList.
        /// </summary>
        private string MMSReportPath { get; set; }

        #endregion MMSReport

        public MMS_DS()
        {
            Node61850Type = Node61850Type.MMS_DS;
            Name = "DS";
        }

        public override string Path
        {
            // Dots in the name become dollar signs before it is appended to the parent path, e.g.
            // parent path A/B and name X.Y give A/B/X$Y; a node with no parent has an empty path.
            get { return (Parent != null) ? Parent.Path + "/" + Name.Replace(".", "$") : ""; }            
        }

        protected override void CreateParameters()
        {
            base.CreateParameters();

            MMSReportParam = CreateParameter<MMS_Report>(null);
        }

        private void SyncSrcParameters()
        {
            // With no report selected, each FCDA gets empty source fields. Because AddElement
            // calls this while Load adds FCDAs and no report is linked yet, their loaded src
            // values are blanked until OnLinkInnerObject selects a report.
            foreach (var item in SubElements.OfType<MMS_Fcda>())
            {
                if (MMSReport == null)
                {
                    item.srcLDinst = item.srcPrefix = item.srcLNClass = item.srcLNinst = item.srcCBName = string.Empty;
                    continue;
                }
                // srcLDinst comes from the Inst of the report's MMS_LD ancestor; with no such
                // ancestor the FCDA keeps its previous srcLDinst, and the FCDA's setter stores
                // empty when the value equals its own ldInst.
                var parent = MMSReport.GetParent<MMS_LD>();
                if (parent != null)
                    item.srcLDinst = parent.Inst;
                item.srcPrefix = MMSReport.srcPrefix;
                item.srcLNClass = MMSReport.srcLNClass;
                item.srcLNinst = MMSReport.srcLNinst;
                // The control block name is the report's Name, not its Path.
                item.srcCBName = MMSReport.Name;
            }
        }

        public override void UpdateProperties()
        {
            base.UpdateProperties();
            // The inherited structure type entry is dropped, and the report path entry below is
            // added or replaced in the data set settings category.
            RemoveProperty("Structure type");
            SetCategory(Resources.MMS_DS_DataSetSettingsCategory_Name);

            AddReplaceProperty(new PropParameter(
                                    this,
                                    Resources.MMS_DS_MmsReportPathProperty_Name,
                                    value =>
                                    {
                                        // ReportsList always starts with a null placeholder, so a
                                        // count of 1 means no report is reachable. Whatever value
                                        // was passed, the current report's properties are then
                                        // removed from this node, it is disabled and the selection
                                        // is cleared.
                                        var reports = ReportsList;
                                        if (reports.Count <= 1)
                                        {
                                            if (MMSReport != null)
                                            {
                                                MMSReport.PropertiesParam.ForEach(RemoveProperty);
                                                MMSReport.UseRptEnabled = false;
                                            }
                                            MMSReport = null;

                                            return true;
                                        }
                                        try
                                        {
                                            // The previous report is disabled before switching, so
                                            // only the newly chosen one is marked by this data
                                            // set; a null value, or one matching no report Path,
                                            // leaves nothing selected.
                                            if (MMSReport != null)
                                                MMSReport.UseRptEnabled = false;

                                            MMSReport = value == null
                                                            ? null
                                                            : reports.FirstOrDefault(x => x != null && x.Path == (string)value);

                                            if (MMSReport != null)
                                                MMSReport.UseRptEnabled = true;
                                        }
                                        catch
                                        {
                                            // Any exception during the switch is reported to the
                                            // caller as false.
                                            return false;
                                        }
                                        return true;
                                    },
                                    () => MMSReport != null ? MMSReport.Path : string.Empty,
                                    typeof(string),
                                    false,
                                    null,
                                    null)
                                    {
                                        // Choices come from GetReports, whose first entry, the
                                        // empty string, stands for no report.
                                        GetValues = GetReports,
                                        Category = Resources.MMS_DS_DataSetSettingsCategory_Name,
                                    });


            PathProperty.Name = Resources.LogicalDevice_PathProperty_Name;
            DescProperty.Name = Resources.LogicalDevice_DescProperty_Name;
            NodeTypeProperty.Name = Resources.LogicalDevice_TypeElementProperty_Name;
            NameProperty.Name = Resources.MMS_DS_NameProperty_Name;
        }

        protected List<MMS_Report> ReportsList
        {
            get
            {
                // The leading null is the no-report choice and keeps index 0 for it in GetReports
                // and GetIndexSelectReport.
                var reports = new List<MMS_Report> { null };
                reports.AddRange(SubElements.OfType<MMS_Report>());

                // Reports from this node's own children come first, then those in the first
                // MMS_ReportsFolder among the parent's children; without a parent only the own
                // children are listed.
                var rFolder = Parent?.SubElements.OfType<MMS_ReportsFolder>().FirstOrDefault();
                if (rFolder != null)
                    reports.AddRange(rFolder.SubElements.OfType<MMS_Report>());
                return reports;
            }
        }

        private List<object> GetReports()
        {
            // Keeps ReportsList order, mapping the placeholder to an empty string and each report
            // to its Path.
            return ReportsList.Select(x => x == null ? string.Empty : x.Path).ToList<object>();
        }

        public int GetIndexSelectReport()
        {
            // With nothing selected the empty string is looked up and gives 0, the placeholder; a
            // selected report whose Path is not in the list gives -1.
            return GetReports()?.IndexOf(MMSReport?.Path ?? string.Empty) ?? 0;
        }

        #region Cid save\load


        public override void Save(XmlDocument doc, XmlElement xmlElement)
        {
            var eleDS = doc.CreateElement("DS");
            xmlElement.AppendChild(eleDS);

            CidBase.AddAttr(doc, eleDS, "Name", Name);
            CidBase.AddAttr(doc, eleDS, "Desc", Desc);
            CidBase.AddAttr(doc, eleDS, "Path", Path);
            // The report is stored by Path, or as an empty string when none is selected.
            CidBase.AddAttr(doc, eleDS, "Report", MMSReport != null ? MMSReport.Path : "");

            // Report children are written before FCDA children.
            foreach (var item in this.SubElements.OfType<MMS_Report>())
                item.Save(doc, eleDS);
            foreach (var item in this.SubElements.OfType<MMS_Fcda>())
                item.Save(doc, eleDS);
        }

        public override void Load(XmlElement node)
        {
            Name = CidBase.GetAttrValue<string>(node, "Name", "", false);
            // Only the path is kept here; the report object is looked up in OnLinkInnerObject.
            MMSReportPath = CidBase.GetAttrValue<string>(node, "Report","", false);
            Desc = CidBase.GetAttrValue<string>(node, "Desc","", false);

            // FCDA elements are read before Report elements, the reverse of the order Save writes
            // them.
            foreach (var item in node.ChildNodes.OfType<XmlElement>().Where(x => x.Name == "FCDA"))
            {
                var fcda61850 = new MMS_Fcda();
                fcda61850.Load(item);
                AddElement(fcda61850);
            }
            foreach (var item in node.ChildNodes.OfType<XmlElement>().Where(x => x.Name == "Report"))
            {
                var report = new MMS_Report();
                report.Load(item);
                AddElement(report);
            }
        }

        protected override void OnLinkInnerObject()
        {
            // Goes through the MMSReport setter, so a match rewrites the src fields of all FCDAs
            // before the report is marked; no match leaves the selection null.
            MMSReport = ReportsList.FirstOrDefault(r => r != null && r.Path == MMSReportPath);
            if (MMSReport != null)
                MMSReport.UseRptEnabled = true;
        }
        #endregion Cid save\load

        public override void AddElement(BaseElement61850 element)
        {
            // Every added element, FCDA or not, triggers a resync of all FCDAs. The folder is then
            // told of a path change, receiving null when the element is not an MMS_Fcda.
            base.AddElement(element);
            SyncSrcParameters();
            var folder = this.GetParent<FolderIEC61850>();
            folder?.OnFcdaPathChanged(element as MMS_Fcda);
        }
    }
}
