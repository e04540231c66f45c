/*
 * Shows the recorder events of the chosen devices in a docked list with device, time, event and
 * state columns, and tells listeners the counts and the selected event through two events. Filter
 * rebuilds the list from each device's registrator, then sorts it by time through
 * listViewEvents_ColumnClick, which also blanks repeated timestamps; the number of non-blank time
 * cells is reported as slices and is counted again by SaveToFile. Ctrl plus right-click picks a
 * base item through BaseItem, after which GetRelDateTimeString shows every time relative to that
 * event. Column widths are read from an XML file in the settings profile in the constructor and
 * written back when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.ARM.Registrator;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common.Properties;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.ARMForms.Registrator
{
  public partial class RegEventsForm2 : DockContent, ISettingsSupport, IFontSupport
  {
    #region Nested types

    public delegate void ChangeRegStatEventHandler(object sender, ChangeRegStatEventArgs e);

    /// <summary>
    /// Carries list statistics: Events is the number of list rows, Slices the number of rows that
    /// show a time, which is the number of distinct timestamps after sorting, or 0 for progress
    /// updates raised during filtering.
    /// </summary>
    public class ChangeRegStatEventArgs
    {
      public int Events;
      public int Slices;

      public ChangeRegStatEventArgs(int events, int slices)
      {
        Events = events;
        Slices = slices;
      }
    }

    public delegate void ChangeCurEvEventHandler(object sender, ChangeCurEvEventArgs e);

    /// <summary>
    /// Carries the event whose row has just been selected.
    /// </summary>
    public class ChangeCurEvEventArgs
    {
      public RegEvent RegEvent;

      public ChangeCurEvEventArgs(RegEvent regevent)
      {
        RegEvent = regevent;
      }
    }
    #endregion
    #region Variables and properties

    /// <summary>
    /// True while Ctrl is held in the list; set by the key handlers and read by the mouse handler
    /// and CanOpenMainContext.
    /// </summary>
    private bool m_Control;
    private const string SettingsFileName = "RegEventsForm.xml";
    private const string RootTagName = "RegEventsForm";
    #region Form settings

    private ListViewItem m_BaseItem;

    /// <summary>
    /// Setting a different item makes its event time the base for relative times; setting the item
    /// that is already the base clears it and returns to absolute times, so a second
    /// Ctrl+right-click on the same row toggles it off. Every time cell is then rewritten and the
    /// list is sorted by time again, which blanks repeated timestamps.
    /// </summary>
    private ListViewItem BaseItem
    {
      get { return m_BaseItem; }
      set
      {
        if (m_BaseItem != value)
        {
          m_BaseItem = value;
          // An item whose Tag is not a RegEvent keeps the previous base time.
          if (m_BaseItem != null && m_BaseItem.Tag is RegEvent)
            m_BaseDateTime = (m_BaseItem.Tag as RegEvent).DateTime;
        }
        else
        {
          m_BaseItem = null;
          m_BaseDateTime = new DateTime();
        }
        for (int i = 0; i < listViewEvents.Items.Count; i++)
        {
          DateTime currentdatetime = ((RegEvent)listViewEvents.Items[i].Tag).DateTime;
          listViewEvents.Items[i].SubItems[1].Text = GetRelDateTimeString(currentdatetime);
        }
        listViewEvents_ColumnClick(listViewEvents, new ColumnClickEventArgs(1));
      }
    }

    private const string DeviceNameColWidthAttributeName = "DeviceNameColWidth";
    private const string DateTimeColWidthAttributeName = "DateTimeColWidth";
    private const string EventNameColWidthAttributeName = "EventNameColWidth";
    private const string StateColWidthAttributeName = "StateColWidth";
    #endregion
    #region Disable Auto ContexMenu

    /// <summary>
    /// False while Ctrl is held, so a Ctrl+right-click picks a base row instead of opening the main
    /// context menu.
    /// </summary>
    public bool CanOpenMainContext { get { return !m_Control; } }
    #endregion

    #endregion

    public RegEventsForm2(string settingsprofile)
    {
      InitializeComponent();
      // Settings are loaded only after InitializeComponent, because they set the widths of the
      // designer's columns.
      FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;
      ((ISettingsSupport)this).LoadSettings(FormSettingsFileName);
      // The dock tab caption copies the title applied from resources.
      TabText = Text;
    }

    private void RegEventsForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      ((ISettingsSupport)this).SaveSettings(FormSettingsFileName);
    }

    /// <summary>
    /// With no base time (Ticks is 0) returns an absolute time such as "05.03.2021 14:07:09.007",
    /// with milliseconds padded to three digits. With a base time it passes days, hours, minutes,
    /// seconds and milliseconds of the difference to the resource format. For an event 1.5 s before
    /// the base, the parts are 0, "00", "00", "01", "500", with "-" in front. On an exception it
    /// shows the error and returns an empty string.
    /// </summary>
    private string GetRelDateTimeString(DateTime datetime)
    {

      DateTime currentdatetime = datetime;
      string currentmilliseconds = datetime.Millisecond.ToString();
      try
      {
        // A default DateTime has zero ticks and means that no base item is set.
        if (m_BaseDateTime.Ticks > 0)
        {
          bool relativeless = currentdatetime.Ticks < m_BaseDateTime.Ticks;
          var interval = currentdatetime - m_BaseDateTime;
          if (relativeless)
          {
            // TimeSpan parts are all negative for a negative interval, so the absolute values are
            // formatted and the sign is written once in front.
            currentmilliseconds = "-" + string.Format(Resources.Melrevio_ARM_DateFormat1, Math.Abs(interval.Days),
                                    Math.Abs(interval.Hours).ToString().PadLeft(2, '0'),
                                    Math.Abs(interval.Minutes).ToString().PadLeft(2, '0'),
                                    Math.Abs(interval.Seconds).ToString().PadLeft(2, '0'),
                                    Math.Abs(interval.Milliseconds).ToString().PadLeft(3, '0'));

          }
          else
            currentmilliseconds = string.Format(Resources.Melrevio_ARM_DateFormat1, interval.Days,
                                    interval.Hours.ToString().PadLeft(2, '0'),
                                    interval.Minutes.ToString().PadLeft(2, '0'),
                                    interval.Seconds.ToString().PadLeft(2, '0'),
                                    interval.Milliseconds.ToString().PadLeft(3, '0'));
        }
        else
          currentmilliseconds =
            currentdatetime.ToString("dd.MM.yyyy HH:mm:ss.") + currentmilliseconds.PadLeft(3, '0');
      }
      catch (Exception ex)
      {
        Common.Common.ShowError(ex);
        return string.Empty;

      }
      return currentmilliseconds;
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

    public event ChangeCurEvEventHandler ChangeCurEvHandler = null;

    private void OnChangeCurEv(ChangeCurEvEventArgs e)
    {
      if (ChangeCurEvHandler != null)
        ChangeCurEvHandler(this, e);
    }

    private void listViewEvents_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        if (listViewEvents.SelectedItems.Count > 0)
        {
          RegEvent currentevent = listViewEvents.SelectedItems[0].Tag as RegEvent;
          if (currentevent != null)
            OnChangeCurEv(new ChangeCurEvEventArgs(currentevent));
        }
      }
      catch (Exception ex)
      {
        DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_RegSelectEventError, ex, DebugLevel.Error);
      }
    }
    /// <summary>
    /// Guards against re-entry, because Application.DoEvents inside Filter can dispatch another
    /// call to Filter.
    /// </summary>
    bool IsFiltering { get; set; }

    /// <summary>
    /// Clears the list and fills it again from the events of every device with a registrator, then
    /// sorts it by time, selects the last row and reports the totals. A call made while a filter is
    /// running returns at once.
    /// </summary>
    public void Filter(List<BaseTerminal> devices, DateTime from, DateTime to, List<int> eventgroups,
                       string nameEvent)
    {
      if (IsFiltering) return;

      IsFiltering = true;
      listViewEvents.Items.Clear();
      try
      {
        try
        {
          string signalOn = Resources.Melrevio_ARM_RegSignalOn;
          string signalOff = Resources.Melrevio_ARM_RegSignalOff;
          foreach (BaseTerminal device in devices)
          {
            if (device == null || device.Registrator == null)
              continue;


            var items = device.Registrator.Events.ToList();
            var registrator3 = device.Registrator as Registrator_3_0_0_1;
            if (registrator3 != null)
            {

              // For Registrator_3_0_0_1 the date range, groups, visibility, paging and name are
              // filtered here. Other registrators are filtered only by the date test in the loop
              // below.
              items = items.Where(regEvent => regEvent.DateTime >= @from && regEvent.DateTime <= to)
                           .ToList();

              // GroupNo starts at 1, while eventgroups holds zero-based group indices.
              items = items.Where(regEvent => eventgroups.Contains(regEvent.GroupNo - 1)).ToList();

              // OfType drops every event that is not RegEvent_3. Hidden events are kept unless
              // they are in group 1 or 6.
              items =
                items.OfType<RegEvent_3>()
                     .Where(
                       regEvent =>
                       regEvent.Visible ||
                       (regEvent.GroupNo != 1 && regEvent.GroupNo != 6))
                     .Cast<RegEvent>()
                     .ToList();


              // Paging is applied before the name filter, so FilterStartIndex and
              // MaxFilterCountEvents count events that have not yet been matched by name.
              items =
                items.Skip(registrator3.FilterStartIndex).Take(
                  (device.Registrator as Registrator_3_0_0_1).MaxFilterCountEvents).ToList();

              // Only the event name is lower-cased; nameEvent is matched as given.
              if (!string.IsNullOrWhiteSpace(nameEvent))
                items = items.Where(regEvent => regEvent.Name.ToLower().IndexOf(nameEvent) != (-1)).ToList();


            }

            Terminal baseTerminal3 = device as Terminal;

            // Only Terminal devices get a device name and a group prefix on the event name.
            string devname = (baseTerminal3 != null ? device.GetCaption() : string.Empty);
            foreach (var regEvent in items)
            {
              // DoEvents below can let the form close; the finally block still clears IsFiltering.
              if (IsDisposed)
                return;
              RegEvent currentevent = regEvent;
              if (regEvent.DateTime >= @from && regEvent.DateTime <= to)
              {
                if (baseTerminal3 != null
                    && (!(baseTerminal3.Config.CzgVersion < (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.3.0.0"
                          || !(currentevent is RegEvent_3) || ((RegEvent_3)currentevent).Visible)
                        || !eventgroups.Contains(currentevent.GroupNo - 1)))
                {
                  continue;
                }
                ListViewItem li = listViewEvents.Items.Add(devname);
                string currentmilliseconds = GetRelDateTimeString(currentevent.DateTime);
                li.SubItems.Add(currentmilliseconds);
                li.SubItems.Add(((baseTerminal3 != null) ? currentevent.GroupNo + Resources.Melrevio_ARM_RegGroupStr : "") +
                                currentevent.Name);
                li.SubItems.Add(device.Registrator.GetEventStateStringValue(currentevent));
                // The state value is used as an index into imageList1, which holds four images.
                li.ImageIndex = (int)device.Registrator.GetEventState(currentevent);
                li.ForeColor = currentevent.GetColor();
                // The Tag must hold the RegEvent: the comparer, the time rewriting and
                // DeleteEvents all read it.
                li.Tag = currentevent;
              }
              // This check also runs for events that were skipped, so progress is reported again
              // each time while the count is 0 or stays on a multiple of 100.
              if (listViewEvents.Items.Count % 100 == 0)
              {
                OnChangeRegStat(new ChangeRegStatEventArgs(listViewEvents.Items.Count, 0));
                Application.DoEvents();
              }
            }
          }
          // Sorting by column 1 orders the rows by event time and blanks repeated timestamps, so
          // the selected last row holds the latest event; selecting it raises ChangeCurEvHandler.
          listViewEvents_ColumnClick(listViewEvents, new ColumnClickEventArgs(1));
          if (listViewEvents.Items.Count > 0)
          {
            int selectedIndex = listViewEvents.Items.Count - 1;
            listViewEvents.Items[selectedIndex].Selected = true;
          }
          int slices = 0;
          for (int i = 0; i < listViewEvents.Items.Count; i++)
            if (listViewEvents.Items[i].SubItems.Count > 1 && listViewEvents.Items[i].SubItems[1].Text != string.Empty)
              slices++;
          OnChangeRegStat(new ChangeRegStatEventArgs(listViewEvents.Items.Count, slices));
        }
        catch (Exception ex)
        {
          // An exception caused by the form closing mid-filter is not shown.
          if (IsDisposed)
            return;

          Common.Common.ShowError(Resources.Melrevio_ARM_RegFilterError, ex);
        }
      }
      finally
      {
        IsFiltering = false;
      }
    }


    private DateTime m_BaseDateTime = new DateTime();

    /// <summary>
    /// Column 0 is compared by its text; every other column is compared by the event DateTime in
    /// the Tag, so sorting by event name or state orders rows by time. Rows missing the column
    /// compare as equal.
    /// </summary>
    private class ListViewItemComparer : System.Collections.IComparer
    {
      private readonly int col;

      public ListViewItemComparer(int column)
      {
        col = column;
      }

      public int Compare(object x, object y)
      {
        ListViewItem itemx = (ListViewItem)x;
        ListViewItem itemy = (ListViewItem)y;
        if (itemx.SubItems.Count <= col || itemy.SubItems.Count <= col)
          return 0;
        if (col == 0) //наиболее долгая операция
          return String.Compare(itemx.SubItems[col].Text, itemy.SubItems[col].Text);
        if (((RegEvent)itemx.Tag).DateTime > ((RegEvent)itemy.Tag).DateTime) return 1;
        if (((RegEvent)itemx.Tag).DateTime < ((RegEvent)itemy.Tag).DateTime) return -1;
        return 0;
      }
    }

    /// <summary>
    /// Setting ListViewItemSorter sorts the list. For the time column it then walks the rows in
    /// sorted order and writes a time only on the first row of each run of equal DateTimes: times
    /// 10:00:00.000, 10:00:00.000, 10:00:01.000 give text, empty, text. Other columns keep the time
    /// cells as they were.
    /// </summary>
    private void listViewEvents_ColumnClick(object sender, ColumnClickEventArgs e)
    {
      listViewEvents.ListViewItemSorter = new ListViewItemComparer(e.Column);

      // Starts at the default DateTime, so a row whose event has that value also gets an empty
      // time.
      DateTime currenttime = new DateTime();
      if (e.Column == 1) //DateTime c1
      {
        for (int i = 0; i < listViewEvents.Items.Count; i++)
        {
          RegEvent regEvent = (RegEvent)listViewEvents.Items[i].Tag;
          if (regEvent.DateTime != currenttime)
          {
            currenttime = regEvent.DateTime;
            listViewEvents.Items[i].SubItems[e.Column].Text = GetRelDateTimeString(currenttime);
          }
          else
            listViewEvents.Items[i].SubItems[e.Column].Text = "";
        }
      }
    }


    public event ChangeRegStatEventHandler ChangeRegStatHandler = null;

    private void OnChangeRegStat(ChangeRegStatEventArgs e)
    {
      if (ChangeRegStatHandler != null)
        ChangeRegStatHandler(this, e);
    }

    /// <summary>
    /// Removes the rows whose event belongs to the terminal's registrator.
    /// </summary>
    public void DeleteEvents(Terminal terminal)
    {
      for (int i = 0; i < listViewEvents.Items.Count; i++)
        if (((BaseTerminal)terminal).Registrator.Events.Contains(listViewEvents.Items[i].Tag as RegEvent))
        {
          listViewEvents.Items.Remove(listViewEvents.Items[i]);
          // Removing a row shifts later rows down, so the same index is checked again.
          i--;
        }
    }

    private void listViewEvents_MouseDown(object sender, MouseEventArgs e)
    {
      // Only Ctrl+right-click on a row changes the base item.
      if (e.Button == MouseButtons.Right && m_Control)
      {
        ListViewItem it = listViewEvents.GetItemAt(e.X, e.Y);

        if (it != null)
        {
          BaseItem = it;
        }
      }
    }




    /// <summary>
    /// Writes a plain-text report of the rows in their current order, overwriting the file with the
    /// system default encoding. With more than one device each row starts with a 45-character
    /// device column; with one device it starts with a 5-character row number from 1. Columns are
    /// padded on the right and longer text is not cut.
    /// </summary>
    public void SaveToFile(string filename)
    {
      try
      {
        using (TextWriter sw = new StreamWriter(filename, false, Encoding.Default))
        {
          List<string> devices = new List<string>();
          int priznaki = 0;
          // Collects the device names in order of first appearance and counts the rows that show a
          // time, which are the distinct timestamps.
          for (int i = 0; i < listViewEvents.Items.Count; i++)
          {
            if (!devices.Contains(listViewEvents.Items[i].SubItems[0].Text))
              devices.Add(listViewEvents.Items[i].SubItems[0].Text);
            if (listViewEvents.Items[i].SubItems[1].Text != string.Empty)
              priznaki++;
          }

          sw.WriteLine(Resources.Melrevio_ARM_RegReportTitle);
          sw.WriteLine(Resources.Melrevio_ARM_RegReportGenTime + DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString());
          sw.WriteLine(Resources.Melrevio_ARM_RegReportCountEventAndTag, listViewEvents.Items.Count,priznaki);
          sw.WriteLine(Resources.Melrevio_ARM_RegReportTerms);
          for (int i = 0; i < devices.Count; i++)
            sw.WriteLine((i + 1) + ")" + devices[i]);
          sw.WriteLine("");
          if (devices.Count > 1)
            sw.WriteLine("{0,-45:s}  {1,-25:s}  {2,-50:s}  {3,-5:s}", Resources.Melrevio_ARM_RegReportDevice, Resources.Melrevio_ARM_RegReportEventDateTime, Resources.Melrevio_ARM_RegReportEvent, Resources.Melrevio_ARM_RegReportEventValue);
          else
            sw.WriteLine("{0,-5:s}  {1,-25:s}  {2,-50:s}  {3,-5:s}", "№", Resources.Melrevio_ARM_RegReportEventDateTime, Resources.Melrevio_ARM_RegReportEvent, Resources.Melrevio_ARM_RegReportEventValue);
          for (int i = 0; i < listViewEvents.Items.Count; i++)
          {

            if (devices.Count > 1)
              sw.WriteLine("{0,-45:s}  {1,-25:s}  {2,-50:s}  {3,-5:s}", listViewEvents.Items[i].SubItems[0].Text, listViewEvents.Items[i].SubItems[1].Text, listViewEvents.Items[i].SubItems[2].Text, listViewEvents.Items[i].SubItems[3].Text);
            else
              sw.WriteLine("{0,-5:s}  {1,-25:s}  {2,-50:s}  {3,-5:s}", (i + 1).ToString(CultureInfo.InvariantCulture), listViewEvents.Items[i].SubItems[1].Text, listViewEvents.Items[i].SubItems[2].Text, listViewEvents.Items[i].SubItems[3].Text);
          }
          sw.Close();
        }
      }
      catch (UnauthorizedAccessException)
      {
        Common.Common.ShowError(string.Format(Melrevio.Common.Properties.Resources.FileFolderAccessError, filename));
      }
      catch (Exception ex)
      {
        // Other failures delete the partly written file; an access error leaves it alone.
        Common.Common.ShowError(string.Format(Melrevio.ARMLib.Properties.Resources.ADCServiceForm_ErrorSavingFile, ex.Message));
        try
        {
          if (File.Exists(filename))
            File.Delete(filename);
        }
        catch (IOException)
        {
          // The file stays when another program still holds it.
        }
      }
    }


    #region Settings

    #region Form settings

    private Font m_UserFont = null;
    private string m_FormSettingsFileName = string.Empty;

    #endregion

    #endregion

    private void listViewEvents_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.Control)
        m_Control = true;
    }

    private void listViewEvents_KeyUp(object sender, KeyEventArgs e)
    {
      // Releasing Ctrl reports no Control modifier, which clears the flag.
      m_Control = e.Control;
    }

    private const int DeviceNameColumnIndex = 0;
    private const int DateTimeSizeColumnIndex = 1;
    private const int EventNameColumnIndex = 2;
    private const int StateColumnIndex = 3;

    /// <summary>
    /// Without a file the designer widths stay. Each width attribute is optional; a value that
    /// cannot be converted stops loading there, keeps the widths already set and shows an error.
    /// </summary>
    void ISettingsSupport.LoadSettings(string fileName)
    {
      if (!File.Exists(fileName)) return;

      XmlDocument doc = new XmlDocument();
      // With no resolver, the loader does not fetch external resources that the file refers to.
      doc.XmlResolver = null;

      try
      {
        doc.Load(fileName);
        XmlElement root = doc.DocumentElement;
        if (root != null)
        {
          if (root.Attributes[DeviceNameColWidthAttributeName] != null)
            columnDevice.Width = Convert.ToInt32(root.Attributes[DeviceNameColWidthAttributeName].Value);
          if (root.Attributes[DateTimeColWidthAttributeName] != null)
            columnDateTime.Width = Convert.ToInt32(root.Attributes[DateTimeColWidthAttributeName].Value);
          if (root.Attributes[EventNameColWidthAttributeName] != null)
            columnEventName.Width = Convert.ToInt32(root.Attributes[EventNameColWidthAttributeName].Value);
          if (root.Attributes[StateColWidthAttributeName] != null)
            columnState.Width = Convert.ToInt32(root.Attributes[StateColWidthAttributeName].Value);
        }
      }
      catch (Exception e)
      {
        Common.Common.ShowError(Resources.Melrevio_ARM_CantLoadFormSettings, e);
      }
    }

    /// <summary>
    /// Rewrites the whole file with one root element carrying the four column widths in pixels; it
    /// is called when the form closes.
    /// </summary>
    void ISettingsSupport.SaveSettings(string fileName)
    {
      XmlDocument doc = new XmlDocument();

      try
      {
        doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));

        XmlElement root = doc.CreateElement(RootTagName);
        doc.AppendChild(root);

        XmlAttribute pixelXAttr;

        pixelXAttr = doc.CreateAttribute(DeviceNameColWidthAttributeName);
        pixelXAttr.Value = columnDevice.Width.ToString();
        root.Attributes.Append(pixelXAttr);

        pixelXAttr = doc.CreateAttribute(DateTimeColWidthAttributeName);
        pixelXAttr.Value = columnDateTime.Width.ToString();
        root.Attributes.Append(pixelXAttr);

        pixelXAttr = doc.CreateAttribute(EventNameColWidthAttributeName);
        pixelXAttr.Value = columnEventName.Width.ToString();
        root.Attributes.Append(pixelXAttr);

        pixelXAttr = doc.CreateAttribute(StateColWidthAttributeName);
        pixelXAttr.Value = columnState.Width.ToString();
        root.Attributes.Append(pixelXAttr);

        doc.Save(fileName);
      }

      catch (Exception e)
      {
        Common.Common.ShowError(Resources.Melrevio_ARM_CantSaveFormSettings, e);
      }
    }
  }
}
