/*
 * Shows one SwitchMonReportControl per switch of a terminal, stacked top-docked with splitters.
 * The form width, auto-hide portion and column widths are kept in an XML file under the given
 * profile folder. Setting Terminal rebuilds the grids. Settings load in the constructor and save
 * on FormClosing. SetGridColumnProperties pushes the stored column widths into every grid after
 * loading and after each rebuild. Refresh makes each grid re-read its switch.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARMForms.Controls;
using Melrevio.ARMLib.Switch;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using Melrevio.Common.Properties;
using static Melrevio.Common.Types;

namespace Melrevio.ARMForms.Switch
{
    /// <summary>
    /// Monitoring report panel of SwitchRegForm: one SwitchMonReportControl per switch of the
    /// terminal (built from the last switch back, docked at the top), refreshed from the switch
    /// manager; its width, auto-hide portion and column widths are kept in the profile folder.
    /// </summary>
    public class SwitchMonReportForm : SwitchReportBaseForm, ISettingsSupport, IFontSupport
    {
        private const string SettingsFileName = "SwitchMonReportForm.xml";
        private readonly List<SwitchMonReportControl> m_Grids = new List<SwitchMonReportControl>();
        private List<int> m_GridWidthes = new List<int>();
        private Terminal m_Terminal;
        private Font m_UserFont;

        public SwitchMonReportForm(string settingsprofile)
        {
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            Name = "SwitchMonReportForm";
            // The handler reads FormSettingsFileName only when the form closes, so assigning it on
            // the next line is early enough.
            FormClosing += (sender, e) => ((ISettingsSupport)this).SaveSettings(FormSettingsFileName);
            FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;
            ((ISettingsSupport)this).LoadSettings(FormSettingsFileName);
        }

        public Terminal Terminal
        {
            get { return m_Terminal; }
            set
            {
                // Reassigning the same terminal keeps the existing grids and their state.
                if (m_Terminal == value)
                    return;
                m_Terminal = value;
                // Only splitters and report grids are removed, so the base form's other controls
                // stay. ToList takes a snapshot before Controls is changed.
                foreach (var control in Controls.OfType<Control>().Where(c => c is Splitter || c is SwitchMonReportControl).ToList())
                    Controls.Remove(control);
                m_Grids.Clear();
                if (m_Terminal == null || m_Terminal.SwitchManager == null)
                    return;
                // A top-docked control added later sits above the earlier ones. For two switches
                // the order added is splitter, grid 1, splitter, grid 0, which shows grid 0,
                // splitter, grid 1, splitter from the top. m_Grids therefore holds the grids from
                // the last switch to the first.
                for (int i = m_Terminal.SwitchManager.DeviceSwitches.Count - 1; i >= 0; i--)
                {
                    Controls.Add(new Splitter { Dock = DockStyle.Top });
                    var deviceSwitch = m_Terminal.SwitchManager.DeviceSwitches[i];
                    var grid = new SwitchMonReportControl(deviceSwitch.CZGSwitch.Name, deviceSwitch);
                    // Each grid takes its preferred height, and the form's AutoScroll handles any
                    // overflow.
                    grid.Height = grid.PreferredSize.Height;
                    grid.Dock = DockStyle.Top;
                    Controls.Add(grid);
                    m_Grids.Add(grid);
                }
                SetGridColumnProperties();
            }
        }

        public List<SwitchMonReportControl> ReportControls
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

        public string FormSettingsFileName { get; set; }

        void ISettingsSupport.LoadSettings(string fileName)
        {
            if (!File.Exists(fileName))
                return;
            try
            {
                var settings = LoadSwitchReportSettings(fileName);
                // A zero or negative stored value keeps the current width or auto-hide portion.
                if (settings.FormWidth > 0)
                    Width = settings.FormWidth;
                if (settings.AHPortion > 0)
                    AutoHidePortion = settings.AHPortion;
                // Column widths are stored even when no grids exist yet, so a later Terminal
                // assignment still applies them.
                m_GridWidthes = settings.ColWidthes;
                SetGridColumnProperties();
            }
            catch (Exception ex)
            {
                Common.Common.ShowError(Resources.Melrevio_ARM_CantLoadFormSettings, ex);
            }
        }

        void ISettingsSupport.SaveSettings(string fileName)
        {
            try
            {
                SaveSwitchReportSettings(new SwitchReportSettings
                {
                    FormWidth = Width,
                    AHPortion = AutoHidePortion,
                    ColWidthes = m_Grids.Any() ? m_Grids[0].ColWidthes : null
                }, fileName);
            }
            catch (Exception ex)
            {
                Common.Common.ShowError(Resources.Melrevio_ARM_CantSaveFormSettings, ex);
            }
        }

        private void SetGridColumnProperties()
        {
            foreach (var grid in m_Grids)
                grid.ColWidthes = m_GridWidthes;
        }

        /// <summary>
        /// Each grid refreshes from the device switch it was built with.
        /// </summary>
        public void Refresh(SwitchManager switchManager)
        {
            foreach (var grid in m_Grids)
                grid.RefreshSwitch();
        }
    }
}
