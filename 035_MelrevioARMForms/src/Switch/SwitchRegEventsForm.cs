/*
 * Shows the events of a terminal's switches in a grouped list view and reports the event the user
 * selects. AppendSwitchEvents rebuilds the list from a SwitchManager. It makes one group per
 * switch that has events and one row per event, with time, phase, state, icon and, when phases
 * carry vectors, a current value. Selecting a row raises EventChangeHandler with the SwitchEvent
 * stored in the row's Tag. Column widths live in an XML file under the settings profile folder;
 * the constructor reads it and the form writes it when it closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Melrevio.ARMLib.Switch;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.Common;
using Melrevio.Common.Properties;
using static Melrevio.Common.Types;
using Melrevio.Switch;
using Melrevio.Registrator;
using System.Drawing;

namespace Melrevio.ARMForms.Switch
{
    /// <summary>
    /// Cобытия переключателей
    /// </summary>
    public partial class SwitchRegEventsForm : BaseForm, ISettingsSupport, IFontSupport
    {
        private string m_FormSettingsFileName = String.Empty;
        /// <summary>
        /// This is the fourth list column, the value column; AppendSwitchEvents removes it when no
        /// switch has phase vectors.
        /// </summary>
        private const int VectorValueColumnIndex = 3;

        /// <summary>
        /// These are positions in imageList: 0 on, 1 off, 2 reset, matching the order of its image
        /// keys. The state switch in AppendSwitchEvents uses the same numbers as literals.
        /// </summary>
        private const int OnImageIndex = 0;     // Индекс изображения для сигнала ВКЛ
        private const int OffImageIndex = 1;    // Индекс изображения для сигнала ОТКЛ
        private const int ResetImageIndex = 2;

        //Файл формы
        private const string SettingsFileName = "SwitchRegEventsForm.xml";

        //Теги формы
        private const string RootTagName = "SwitchRegEventsForm";
        /// <summary>
        /// These are attribute names on the root element, one per column width; LoadSettings and
        /// SaveSettings must use the same names.
        /// </summary>
        private const string DateTimeColWidthAttributeName = "DateTimeColWidth";
        private const string PhaseColWidthAttributeName = "PhaseColWidth";
        private const string StateColWidthAttributeName = "StateColWidth";
        private const string ValueColWidthAttributeName = "ValueColWidth";

        private Font m_UserFont;
        /// <summary>
        /// Mirrors the visibility of the progress panel.
        /// </summary>
        private bool _progressBarVisible;

        /// <summary>
        /// Raised on selection with the chosen event; it is null while nobody subscribes.
        /// </summary>
        public event EventChangeEventHandler EventChangeHandler = null;


        public delegate void EventChangeEventHandler(
            object sender,
            EventChangeEventArgs e);

        public class EventChangeEventArgs : EventArgs
        {
            /// <summary>
            /// This is the selected row's Tag, which is null if the row held no SwitchEvent.
            /// </summary>
            public SwitchEvent Event;
            public EventChangeEventArgs(SwitchEvent ev)
            {
                Event = ev;
            }
        }


        public Font UserFont
        {
            get
            {
                return m_UserFont;
            }
            set
            {
                m_UserFont = value;
                // Assigning Form.Font also changes the font of child controls that do not set
                // their own.
                this.Font = value;
            }
        }

        public bool ProgressBarVis
        {
            get { return _progressBarVisible; }
            // The chained assignment gives the field and the panel's Visible the same value.
            set { _progressBarVisible = ProgerssBarPanel.Visible =  value; }
        }

        public string FormSettingsFileName
        {
            get
            {
                return m_FormSettingsFileName;
            }
            set
            {
                m_FormSettingsFileName = value;
            }
        }

        public SwitchRegEventsForm(string settingsprofile)
        {
            InitializeComponent();
            // The path is the profile folder plus the fixed file name. Loading follows
            // InitializeComponent because the column headers it resizes must already exist.
            FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;
            ((ISettingsSupport)this).LoadSettings(FormSettingsFileName);
        }

        private void OnEventChange(EventChangeEventArgs e)
        {
            // Nothing is raised when there are no subscribers.
            if (EventChangeHandler != null)
            {
                EventChangeHandler(this, e);
            }
        }


        private void listViewSwitchEvents_ColumnClick(object sender, ColumnClickEventArgs e)
        {
        }

        /// <summary>
        /// Заполнение списка событий переключателей.
        /// </summary>
        public void AppendSwitchEvents(SwitchManager switchManager)
        {
            // Items and groups are cleared first, so each call replaces the previous contents
            // instead of adding to them.
            listViewSwitchEvents.Items.Clear();
            listViewSwitchEvents.Groups.Clear();

            // The column is removed at most once. After removal the count is 3, so this branch no
            // longer runs on later calls, even if vectors appear.
            if (listViewSwitchEvents.Columns.Count > VectorValueColumnIndex)
            {
                // Если фаз нет или фазы не содержат векторов номинального тока
                bool isPhaseVectors = switchManager.DeviceSwitches.Any(
                        t => t.CZGSwitch.PhaseCount > 0 && t.CZGSwitch.GetPhase(0).SwitchVectors.Count > 0);
                if (!isPhaseVectors)
                {
                    listViewSwitchEvents.Columns.RemoveAt(VectorValueColumnIndex);
                }
            }

            // Clearing the sorter keeps rows in the order they are added: switch by switch, then
            // in the order GetUniqueEvents returns them.
            listViewSwitchEvents.ListViewItemSorter = null;

            // The value header is set inside the loop, so it ends up with the current or
            // scaled-current caption of the last switch.
            foreach (DeviceSwitch sw in switchManager.DeviceSwitches)
            {
                // Устанавливаем заголовок колонки со списком векторов
                columnValue.Text = sw.IsPrimary ? Resources.Melrevio_ARM_SwitchCurrentK : Resources.Melrevio_ARM_SwitchCurrent;
                List<SwitchEvent> lstSwitchEvents = sw.GetUniqueEvents(switchManager.TestMode);
                // A group is created only for a switch with events, and it is keyed and titled by
                // the switch name.
                var swGroup = lstSwitchEvents.Any() ? listViewSwitchEvents.Groups.Add(sw.CZGSwitch.Name, string.Format("{0} {1}", Resources.Melrevio_ARM_SwitchEvents, sw.CZGSwitch.Name)) : null;

                foreach (SwitchEvent ev in lstSwitchEvents)
                {
                    // Milliseconds are padded to three digits, so a time with 7 ms ends in .007.
                    ListViewItem item = listViewSwitchEvents.Items.Add(
                                ev.Date.ToString("dd.MM.yyyy HH:mm:ss.") + ev.Date.Millisecond.ToString().PadLeft(3, '0'));

                    // The phase name comes from the terminal's configured phase list, indexed by
                    // the event's phase number.
                    item.SubItems.Add(((CZGElementListComponent<CZGSwitchPhase>)switchManager.Terminal.Config.SwitchPhaseList)[ev.SwitchPhaseNo].Name);

                    // Command and test variants reuse the on and off icons and add a suffix to the
                    // text; Unknown gets text but no icon.
                    switch (ev.State)
                    {
                        case SwitchState.Unknown:
                            item.SubItems.Add("???");
                            break;

                        case SwitchState.On:
                            item.ImageIndex = 0; item.SubItems.Add(Resources.Melrevio_ARM_RegSignalOn);
                            break;

                        case SwitchState.CmdOn:
                            item.ImageIndex = 0; item.SubItems.Add(Resources.Melrevio_ARM_RegSignalOn + "(Cmd)");
                            break;

                        case SwitchState.Off:
                            item.ImageIndex = 1; item.SubItems.Add(Resources.Melrevio_ARM_RegSignalOff);
                            break;

                        case SwitchState.CmdOff:
                            item.ImageIndex = 1; item.SubItems.Add(Resources.Melrevio_ARM_RegSignalOff + "(Cmd)");
                            break;

                        case SwitchState.TestOn:
                            item.ImageIndex = 0; item.SubItems.Add(Resources.Melrevio_ARM_RegSignalOn + "(Test)");
                            break;

                        case SwitchState.TestCmdOn:
                            item.ImageIndex = 0; item.SubItems.Add(Resources.Melrevio_ARM_RegSignalOn + "(Test Cmd)");
                            break;

                        case SwitchState.TestOff:
                            item.ImageIndex = 1; item.SubItems.Add(Resources.Melrevio_ARM_RegSignalOff + "(Test)");
                            break;

                        case SwitchState.TestCmdOff:
                            item.ImageIndex = 1; item.SubItems.Add(Resources.Melrevio_ARM_RegSignalOff + "(Test Cmd)");
                            break;

                        case SwitchState.ResetPhase:
                            item.ImageIndex = 2; item.SubItems.Add("Reset");
                            break;

                        case SwitchState.TestResetPhase:
                            item.ImageIndex = 2; item.SubItems.Add("TestResetPhase");
                            break;
                    }

                    // This is the same test as the column check, but per switch: only switches
                    // whose first phase has vectors get a value cell.
                    if (sw.CZGSwitch.PhaseCount > 0 && sw.CZGSwitch.GetPhase(0).SwitchVectors.Count > 0)
                    { 
                        // Primary switches show Ktr / 1000 times the value: Ktr 600 and value 2.5
                        // give 0.6 × 2.5, printed as 1.5000. Other switches show the raw value
                        // with four decimals.
                        item.SubItems.Add(string.Format("{0:F4}", (sw.IsPrimary) ? ev.Ktr / 1000.0 * ev.Value : ev.Value));
                    }

                    // The Tag carries the event back to listeners on selection; a null group
                    // leaves the row ungrouped.
                    item.Tag = ev;
                    item.Group = swGroup;
                }
            }
        }

        private void listViewSwitchEvents_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndexChanged also fires when a selection is cleared; with nothing selected,
            // no event is raised.
            if (listViewSwitchEvents.SelectedItems.Count > 0)
            {
                OnEventChange(new EventChangeEventArgs(listViewSwitchEvents.SelectedItems[0].Tag as SwitchEvent));
            }
        }

        /// <summary>
        /// Widths are saved on every close, whatever the close reason, and overwrite the file.
        /// </summary>
        private void SwitchRegEventsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ((ISettingsSupport)this).SaveSettings(FormSettingsFileName);
        }

        void ISettingsSupport.LoadSettings(string fileName)
        {
            // A missing file leaves the designer widths in place, with no message.
            if (!File.Exists(fileName))
            {
                return;
            }

            XmlDocument doc = new XmlDocument();
            // With no resolver, the loader fetches no external DTDs or entities.
            doc.XmlResolver = null;

            try
            {
                doc.Load(fileName);

                XmlElement xmlRootElement = doc.DocumentElement;
                if (xmlRootElement != null)
                {
                    // Each attribute is optional. If one is not an integer it throws: widths
                    // applied before it stay, the rest are skipped, and the error is shown.
                    if (xmlRootElement.Attributes[DateTimeColWidthAttributeName] != null)
                        columnDateTime.Width = Convert.ToInt32(xmlRootElement.Attributes[DateTimeColWidthAttributeName].Value);

                    if (xmlRootElement.Attributes[StateColWidthAttributeName] != null)
                        columnState.Width = Convert.ToInt32(xmlRootElement.Attributes[StateColWidthAttributeName].Value);

                    if (xmlRootElement.Attributes[ValueColWidthAttributeName] != null)
                        columnValue.Width = Convert.ToInt32(xmlRootElement.Attributes[ValueColWidthAttributeName].Value);

                    if (xmlRootElement.Attributes[PhaseColWidthAttributeName] != null)
                        columnPhase.Width = Convert.ToInt32(xmlRootElement.Attributes[PhaseColWidthAttributeName].Value);
                }
            }
            catch (Exception exc)
            {
                Common.Common.ShowError(Resources.Melrevio_ARM_CantLoadFormSettings, exc);
            }
        }

        void ISettingsSupport.SaveSettings(string fileName)
        {
            XmlDocument doc = new XmlDocument();

            try
            {
                // The document is rebuilt from scratch each time, with all four widths as
                // attributes of one root element.
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));

                XmlElement rootElement = doc.CreateElement(RootTagName);
                doc.AppendChild(rootElement);

                XmlAttribute attr = doc.CreateAttribute(DateTimeColWidthAttributeName);
                attr.Value = columnDateTime.Width.ToString();
                rootElement.Attributes.Append(attr);

                attr = doc.CreateAttribute(StateColWidthAttributeName);
                attr.Value = columnState.Width.ToString();
                rootElement.Attributes.Append(attr);

                attr = doc.CreateAttribute(ValueColWidthAttributeName);
                attr.Value = columnValue.Width.ToString();
                rootElement.Attributes.Append(attr);

                attr = doc.CreateAttribute(PhaseColWidthAttributeName);
                attr.Value = columnPhase.Width.ToString();
                rootElement.Attributes.Append(attr);

                // Save replaces any existing file. A failure, such as a missing profile folder, is
                // reported through ShowError rather than thrown.
                doc.Save(fileName);
            }
            catch (Exception exc)
            {
                Common.Common.ShowError(Resources.Melrevio_ARM_CantSaveFormSettings, exc);
            }
        }
    }
}
