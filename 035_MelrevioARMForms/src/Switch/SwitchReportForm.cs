/*
 * Shows one report grid per device switch of the terminal, stacked top to bottom with splitters
 * between them. It also saves and restores the form width, auto-hide portion and grid column
 * widths in an XML file under a settings profile folder. Settings load in the constructor, before
 * any grids exist, so loaded column widths are kept and applied when Terminal later builds the
 * grids. Settings are saved when the form closes, and Refresh makes every grid reload its switch
 * data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Melrevio.ARMForms.Controls;
using Melrevio.ARMLib.Switch;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using Melrevio.Common.Properties;
using static Melrevio.Common.Types;

namespace Melrevio.ARMForms.Switch
{
    public partial class SwitchReportForm : SwitchReportBaseForm, ISettingsSupport, IFontSupport
    {
        #region Constants and Fields

        private const string SettingsFileName = "SwitchReportForm.xml";
        /// <summary>
        /// Column widths read from the settings file, applied to every grid by
        /// SetGridColumnProperties.
        /// </summary>
        private readonly List<int> m_GridWidthes = new List<int>();
        private readonly List<SwitchReportControl> m_Grids = new List<SwitchReportControl>();
        private string m_FormSettingsFileName = String.Empty;
        private Terminal m_Terminal;
        private Font m_UserFont;

        #endregion

        #region Properties

        public Terminal Terminal
        {
            get { return m_Terminal; }
            set
            {
                // Setting the same terminal is ignored, so the grids are not rebuilt.
                if (m_Terminal == value) 
                    return;
                m_Terminal = value;

                // The index advances only when nothing is removed, because RemoveAt shifts the
                // next control into position i.
                for (int i = 0; i < Controls.Count; )
                {
                    if(Controls[i] is Splitter)
                        Controls.RemoveAt(i);
                    else
                        i++;
                }

                foreach (var switchReportControl in m_Grids) 
                    Controls.Remove(switchReportControl);

                m_Grids.Clear();

                // With a null terminal or switch manager, the old grids and splitters are removed
                // and none are added.
                if(null!=m_Terminal && null!=m_Terminal.SwitchManager)
                {
                    // Switches are added from last to first, each as a splitter and then a grid
                    // docked to the top; that direction sets how the grids stack on screen.
                    for (int i = m_Terminal.SwitchManager.DeviceSwitches.Count - 1; i >= 0; i--)
                    {
                        Splitter splitter = new Splitter {Dock = DockStyle.Top};
                        Controls.Add(splitter);

                        var grid = new SwitchReportControl(((global::Melrevio.Switch.DeviceSwitch)m_Terminal.SwitchManager.DeviceSwitches[i]).CZGSwitch.Name,m_Terminal.SwitchManager.DeviceSwitches[i]);
                        // Each grid starts at its preferred height.
                        grid.Height = grid.PreferredSize.Height;

                        grid.Dock = DockStyle.Top;
                        Controls.Add(grid);
                        m_Grids.Add(grid);
                    }
                    // Applies the loaded column widths to the new grids.
                    SetGridColumnProperties();
                }
            }
        }

        public List<SwitchReportControl> ReportControls
        {
            get { return m_Grids; }
        }

        public Font UserFont
        {
            get { return m_UserFont; }
            set
            {
                m_UserFont = value;
                Font = value;
            }
        }


        public string FormSettingsFileName
        {
            get { return m_FormSettingsFileName; }
            set { m_FormSettingsFileName = value; }
        }

        #endregion

        #region Constructor

        public SwitchReportForm(string settingsprofile)
                    : base()
        {
            InitializeComponent();
            // The settings file path is the profile folder joined with SwitchReportForm.xml.
            FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;

            ((ISettingsSupport)this).LoadSettings(FormSettingsFileName);
        }

        #endregion

        #region Methods

        void ISettingsSupport.LoadSettings(string fileName)
        {
            // A missing file keeps the defaults without any error.
            if(!File.Exists(fileName)) 
                return;
            XmlDocument document = new XmlDocument();
            try
            {
                document.Load(fileName);
                XmlElement root = document.DocumentElement;

                if(null!=root)
                {
                    var formNode = root.GetElementsByTagName(FormTagName).Item(0);
                    if(null!=formNode)
                    {
                        if(null!=formNode.Attributes)
                        {
                            // Numbers are parsed with the invariant culture, matching the format
                            // in the saved file.
                            if (formNode.Attributes[FormWidthAttributeName] != null)
                                Width = Convert.ToInt32(formNode.Attributes[FormWidthAttributeName].Value, CultureInfo.InvariantCulture);
                            if (formNode.Attributes.GetNamedItem(AHPortionAttributeName) != null)
                                AutoHidePortion = Convert.ToDouble(formNode.Attributes.GetNamedItem(AHPortionAttributeName).Value, CultureInfo.InvariantCulture);
                        }
                    }
                    formNode =  root.GetElementsByTagName(ReportTagName).Item(0);
                    if (null != formNode)
                    {
                        m_GridWidthes.Clear();
                        int i = 0;
                        if (null != formNode.Attributes)
                        while (formNode.Attributes.GetNamedItem(GridColWidthAttributeName + i) != null)
                        {
                            m_GridWidthes.Add(Convert.ToInt32(formNode.Attributes.GetNamedItem(GridColWidthAttributeName + i).Value, CultureInfo.InvariantCulture));
                            ++i;
                        }
                    }
                    // With no grids yet, as when called from the constructor, this only stores the
                    // widths.
                    SetGridColumnProperties();
                }
            }
            catch (Exception ex)
            {
                // A malformed file or unparsable value is reported and does not stop the form from
                // opening.
                Common.Common.ShowError(Resources.Melrevio_ARM_CantLoadFormSettings, ex);
            }
        }

        /// <summary>
        /// Column widths come from the first grid alone. Without grids the settings hold only the
        /// form width and auto-hide portion.
        /// </summary>
        void ISettingsSupport.SaveSettings(string fileName)
        {
            SwitchReportSettings reportFormSettings = new SwitchReportSettings {FormWidth = Width, AHPortion = AutoHidePortion};
            if(m_Grids.Any() && null!=m_Grids[0])
                reportFormSettings.ColWidthes = m_Grids[0].ColWidthes;

            try
            {
                SaveSwitchReportSettings(reportFormSettings, fileName);
            }
            catch (Exception ex)
            {
                Common.Common.ShowError(Resources.Melrevio_ARM_CantSaveFormSettings, ex);
            }
        }

        /// <summary>
        /// Every grid receives the same width list, m_GridWidthes.
        /// </summary>
        private void SetGridColumnProperties()
        {
            if (m_Grids.Count > 0)
            {
                foreach (var switchReportControl in m_Grids)
                    switchReportControl.ColWidthes = m_GridWidthes;
            }
        }

        /// <summary>
        /// Saving on close keeps the current layout for the next form built with the same profile.
        /// </summary>
        private void SwitchReportForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ((ISettingsSupport)this).SaveSettings(FormSettingsFileName);
        }

        /// <summary>
        /// Each grid reloads from the switch it was built with; switchManager is not read.
        /// </summary>
        public void Refresh(SwitchManager switchManager)
        {
            foreach (var grid in m_Grids)
                grid.RefreshSwitch();
        }
        #endregion

    }
}
