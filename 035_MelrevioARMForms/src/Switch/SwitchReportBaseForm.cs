using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.ARMForms.Switch
{
    /// <summary>
    /// What a switch report panel keeps in its settings file: its width, its auto-hide portion and
    /// the column widths of its grids.
    /// </summary>
    public class SwitchReportSettings
    {
        public int FormWidth { get; set; }
        public double AHPortion { get; set; }
        public List<int> ColWidthes { get; set; }
    }

    /// <summary>
    /// Base of the switch report panels of SwitchRegForm: the layout of their settings file
    /// (root, Form with Width and AHPortion, Report with ColWidth0..n) and its reading and writing.
    /// Numbers are written with the invariant culture, as the panels read them.
    /// </summary>
    public class SwitchReportBaseForm : DockContent
    {
        protected const string RootTagName = "SwitchReportForm";
        protected const string FormTagName = "Form";
        protected const string ReportTagName = "Report";
        protected const string FormWidthAttributeName = "Width";
        protected const string AHPortionAttributeName = "AHPortion";
        protected const string GridColWidthAttributeName = "ColWidth";

        protected static void SaveSwitchReportSettings(SwitchReportSettings settings, string fileName)
        {
            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement(RootTagName);
            document.AppendChild(root);
            XmlElement form = document.CreateElement(FormTagName);
            form.SetAttribute(FormWidthAttributeName, settings.FormWidth.ToString(CultureInfo.InvariantCulture));
            form.SetAttribute(AHPortionAttributeName, settings.AHPortion.ToString(CultureInfo.InvariantCulture));
            root.AppendChild(form);
            XmlElement report = document.CreateElement(ReportTagName);
            if (settings.ColWidthes != null)
                for (int i = 0; i < settings.ColWidthes.Count; i++)
                    report.SetAttribute(GridColWidthAttributeName + i, settings.ColWidthes[i].ToString(CultureInfo.InvariantCulture));
            root.AppendChild(report);
            document.Save(fileName);
        }

        /// <summary>
        /// Reads what SaveSwitchReportSettings wrote; attributes that are missing keep their
        /// defaults, and the column widths stop at the first missing index.
        /// </summary>
        protected static SwitchReportSettings LoadSwitchReportSettings(string fileName)
        {
            var settings = new SwitchReportSettings { ColWidthes = new List<int>() };
            XmlDocument document = new XmlDocument();
            document.Load(fileName);
            XmlElement root = document.DocumentElement;
            if (root == null) return settings;
            var form = root.GetElementsByTagName(FormTagName).Item(0) as XmlElement;
            if (form != null && form.HasAttribute(FormWidthAttributeName))
                settings.FormWidth = Convert.ToInt32(form.GetAttribute(FormWidthAttributeName), CultureInfo.InvariantCulture);
            if (form != null && form.HasAttribute(AHPortionAttributeName))
                settings.AHPortion = Convert.ToDouble(form.GetAttribute(AHPortionAttributeName), CultureInfo.InvariantCulture);
            var report = root.GetElementsByTagName(ReportTagName).Item(0) as XmlElement;
            for (int i = 0; report != null && report.HasAttribute(GridColWidthAttributeName + i); i++)
                settings.ColWidthes.Add(Convert.ToInt32(report.GetAttribute(GridColWidthAttributeName + i), CultureInfo.InvariantCulture));
            return settings;
        }
    }
}
