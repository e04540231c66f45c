/*
 * Acts as a dockable filter panel for registrator data: the user picks terminals, a date range,
 * event groups, slice groups and a name substring, and the panel raises FilterHandler with a
 * FilterEventArgs built from the current selection. The Terminals setter fills the terminal list,
 * and the Terminal setter then fills both group lists from an E3 terminal's registrator. Each
 * checked list ends with an "all" item at its last index, which the snapshot loops skip and which
 * the ItemCheck handler keeps in step with the other items. The m_Init flag is shared state: it is
 * raised while code changes the lists, so ItemCheck ignores those changes. Panel heights, width
 * and auto-hide portion are written to XML when the form closes and read back the first time
 * UserFont is set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Melrevio.ARM.Registrator;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.CZGLib.CZG.Version;
using WeifenLuo.WinFormsUI.Docking;
using Resources = Melrevio.ARMForms.Properties.Resources;
using TerminalE3 = Melrevio.ARMLib.Terminals.TerminalE3;

namespace Melrevio.ARMForms.Registrator
{
	public partial class RegFilterForm2 : DockContent, ISettingsSupport, IFontSupport
	{
		#region Types

		public delegate void FilterEventHandler(Object sender, FilterEventArgs e);

		/// <summary>
		/// Tells the receiver which view a request targets: date, name and event-group changes send
		/// Events, slice-group clicks send Slices, and Blocks comes only from buttonBlocks.
		/// </summary>
		public enum RegForm
		{
			Events, Slices, Blocks
		}

		/// <summary>
		/// Snapshot of the selection; EventGroups and SliceGroups hold the indices of checked group
		/// items, never the trailing "all" index, and the field initializers are always overwritten
		/// by the constructor.
		/// </summary>
		public class FilterEventArgs
		{
			public FilterEventArgs(
				RegForm formtype,
				List<BaseTerminal> devices, DateTime from, DateTime to,
				List<Int32> eventgroups, List<Int32> slicegroups, string nameEvent)
			{
				FormType = formtype;
				Devices = devices;
				From = from;
				To = to;
				EventGroups = eventgroups;
				SliceGroups = slicegroups;
				NameEvent = nameEvent;
			}

			public RegForm FormType = RegForm.Events;
			public List<BaseTerminal> Devices;
			public DateTime From = DateTime.Now;
			public DateTime To = DateTime.Now;
			public List<int> EventGroups;
			public List<int> SliceGroups;
			public string NameEvent;
		}

		public class ShowFormEventArgs : EventArgs
		{
			public ShowFormEventArgs(RegForm formtype)
			{
				FormType = formtype;

			}

			public RegForm FormType = RegForm.Events;
		}

		/// <summary>
		/// Wraps a display string so the checked lists show it through ToString.
		/// </summary>
		private class RegGroupInfo
		{
			#region Fields

			private readonly string Name = string.Empty;

			#endregion

			#region Methods

			public RegGroupInfo(string name)
			{
				Name = name;
			}

			public override string ToString()
			{
				return Name;
			}

			#endregion
		}
		#endregion

		#region Fields

		/// <summary>
		/// The settings file has a RegFilterForm root with a PanelHeights element carrying three
		/// group-box heights and a Form element carrying Width and AHPortion.
		/// </summary>
		private const string SettingsFileName = "RegFilterForm.xml";
		private const string RootTagName = "RegFilterForm";
		private const string PanelHeightsTagName = "PanelHeights";
		private const string DeviceListHeightAttributeName = "DeviceListHeight";
		private const string EventFilterHeightAttributeName = "EventFilterHeight";
		private const string SliceFilterHeightAttributeName = "SliceFilterHeight";
		private const string AHPortionAttributeName = "AHPortion";
		private const string FormTagName = "Form";
		private const string FormWidthAttributeName = "Width";

		/// <summary>
		/// True while code fills or toggles the lists, so checkedListBoxEventGroups_ItemCheck
		/// returns at once instead of reacting to its own changes.
		/// </summary>
		bool m_Init;
		List<BaseTerminal> m_Terminals = new List<BaseTerminal>();
		/// <summary>
		/// The Terminal setter stores its value in whichever of m_Terminal and _terminalE1 matches
		/// its type; the getter prefers m_Terminal.
		/// </summary>
		TerminalE3.Terminal m_Terminal;
		private Font m_UserFont;
		private TerminalE1 _terminalE1;
		/// <summary>
		/// Records whether the previous name text was non-blank, so that clearing the box still
		/// triggers one more refilter.
		/// </summary>
		private bool OldTextSearchNameEventNotNull = false;

		#endregion

		#region Properties

		public List<BaseTerminal> Terminals
		{
			get { return m_Terminals; }
			// Assigning the same reference does nothing, and assigning null stores it but leaves
			// the list items as they were.
			set
			{
				if (m_Terminals != value)
				{
					m_Terminals = value;

					if (m_Terminals != null)
					{
						m_Init = true;
						try
						{
							checkedListBoxTerminals.Items.Clear();
							foreach (BaseTerminal t in m_Terminals)
								checkedListBoxTerminals.Items.Add(t);

							// The "all devices" entry always goes last, which is why every loop
							// over this list stops at Count - 1.
							checkedListBoxTerminals.Items.Add(Melrevio.Common.Properties.Resources.Melrevio_ARM_RegAllDevices);

							if (m_Terminal != null)
								for (Int32 i = 0; i < m_Terminals.Count; i++)
									if (checkedListBoxTerminals.Items[i] == m_Terminal)
										checkedListBoxTerminals.SetItemChecked(i, true);
						}
						finally
						{
							m_Init = false;
						}
					}
				}
			}
		}

		public BaseTerminal Terminal
		{
			get { return m_Terminal ?? (BaseTerminal)_terminalE1; }
			// Must run after Terminals has been assigned, because the loop below indexes the
			// terminal list's items up to m_Terminals.Count.
			set
			{
				m_Terminal = value as TerminalE3.Terminal;
				_terminalE1 = value as TerminalE1;
				
				m_Init = true;
				try
				{
					checkedListBoxEventGroups.Items.Clear();
					checkedListBoxSliceGroups.Items.Clear();

					// With no E3 terminal selected (for example an E1 one), the group lists come
					// from the first E3 terminal in Terminals, if there is one.
					TerminalE3.Terminal t = m_Terminal ??
						m_Terminals.OfType<TerminalE3.Terminal>().FirstOrDefault();

					if (t != null && t.Registrator != null)
					{
						List<String> groups = new List<String>();
						groups.AddRange(t.Registrator.GetGroups());
						groups.Add(Melrevio.Common.Properties.Resources.Melrevio_ARM_RegAllGroups);

						// For registrator groups ["A","B"] plus the "all" label, groups.Count is
						// 3: item 0 becomes "1"+GroupNo+"A", item 1 "2"+GroupNo+"B", and once grNo
						// reaches 3 the "all" label gets no prefix; ToList runs the lambda once
						// per item in order.
						int grNo = 1;
						List<RegGroupInfo> infos =
							groups.Select((t1, i1) => new RegGroupInfo(((grNo >= groups.Count) ? "" : grNo++ + Resources.RegFilterForm2_GroupNo) + t1)).ToList();

						checkedListBoxEventGroups.Items.AddRange(infos.ToArray());
						checkedListBoxSliceGroups.Items.AddRange(infos.ToArray());

						//При первом входе включаем вторую группу
						for (Int32 i = 0; i < infos.Count; i++)
						{
							// Each time a terminal is assigned, both lists end up with only index
							// 1 checked and every other item cleared.
							Boolean b = i == 1;
							checkedListBoxEventGroups.SetItemChecked(i, b);
							checkedListBoxSliceGroups.SetItemChecked(i, b);
						}
					}

					for (Int32 i = 0; i < m_Terminals.Count; i++)
						if (checkedListBoxTerminals.Items[i] == m_Terminal || checkedListBoxTerminals.Items[i] == _terminalE1)
							checkedListBoxTerminals.SetItemChecked(i, true);

					buttonBlocks.Visible = m_Terminal != null && m_Terminal.Config.CzgVersion < (CZGVersion)"4.1.0.0";
				}
				finally
				{
					m_Init = false;
				}
			}
		}

		public Font UserFont
		{
			get { return m_UserFont; }
			set
			{
				// Captured before assignment so that LoadSettings runs only on the first call,
				// after the new font has been applied.
				Boolean b = m_UserFont == null;

				m_UserFont = value;
				Font = value;

				//Если шрифт устанавливается первый раз, то загружаем настройки с учетом шрифта
				if (b)
					((ISettingsSupport) this).LoadSettings(FormSettingsFileName);
			}
		}

		private string m_FormSettingsFileName = String.Empty;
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

		#endregion

		#region Events

		public event FilterEventHandler FilterHandler = null;
		#endregion

		#region Methods

		public RegFilterForm2(String settingsprofile)
		{
			InitializeComponent();

			// Settings live in the profile directory as RegFilterForm.xml.
			FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;

			InitializeForm();

			// Text has already been set from resources by InitializeComponent.
			TabText = Text;
		}

		private void InitializeForm()
		{
			// Subtracting the ticks of 0001-01-01 hh:mm:ss removes the time of day, so 14:30:15
			// gives today 00:00:00, and To becomes today 23:59:59; the pickers' ValueChanged
			// handlers fire here, before any FilterHandler subscriber can exist.
			DateTime dt = DateTime.Now;
			dateTimePickerFromDate.Value = new DateTime(dt.Ticks - new DateTime(1, 1, 1, dt.Hour, dt.Minute, dt.Second).Ticks);
			dateTimePickerToDate.Value = new DateTime(dateTimePickerFromDate.Value.Ticks + new DateTime(1, 1, 1, 23, 59, 59).Ticks);
		}

		private void RegFilterForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			((ISettingsSupport)this).SaveSettings(FormSettingsFileName);
		}

		/// <summary>
		/// Shared by all three lists. ItemCheck fires before the control commits the new state, so
		/// e.NewValue stands in for the clicked item.
		/// </summary>
		private void checkedListBoxEventGroups_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (m_Init)
				return;

			CheckedListBox sndr = sender as CheckedListBox;
			if (sndr != null)
			{
				// A click on "all" copies its new state to every other item under m_Init, so the
				// handler does not re-enter for each item.
				if (e.Index == sndr.Items.Count - 1) //Нажали 'Все группы'
				{
					m_Init = true;
					try
					{
						for (Int32 i = 0; i < sndr.Items.Count - 1; i++)
							sndr.SetItemCheckState(i, e.NewValue);
					}
					finally
					{
						m_Init = false;
					}
				}
				else if (e.Index >= 0 && e.Index <= sndr.Items.Count) //Нажали одиночную группу
				{
					// The handler is unhooked so that setting the clicked item and the "all" item
					// does not recurse. With three groups plus "all", where 0 and 1 are checked,
					// checking 2 makes allChecked true and checks "all", and unchecking any group
					// clears it.
					sndr.ItemCheck -= checkedListBoxEventGroups_ItemCheck;
					sndr.SetItemCheckState(e.Index, e.NewValue);

					//Если нажали все, то включаем 'Все группы', в противном случае выключаем
					int count = sndr.Items.Count;
					Boolean allChecked = true;
					for (Int32 i = 0; i < count - 1; i++)
						if (i != e.Index)
							allChecked &= sndr.GetItemCheckState(i) == CheckState.Checked;
						else
							allChecked &= e.NewValue == CheckState.Checked;

					sndr.SetItemCheckState(count - 1, allChecked ? CheckState.Checked : CheckState.Unchecked);
					sndr.ItemCheck += checkedListBoxEventGroups_ItemCheck;
				}

				// For slice clicks, each RegData whose GroupNo lies in 0..Count-1 becomes
				// slice-visible only when it is enabled and its group item is checked.
				if (sndr == checkedListBoxSliceGroups)
					foreach (BaseTerminal t in m_Terminals)
						foreach (RegData rd in t.Registrator.RegDatas)
							if (rd.GroupNo >= 0 && checkedListBoxSliceGroups.Items.Count - 1 >= rd.GroupNo)
								rd.SliceVisible = rd.Enable && checkedListBoxSliceGroups.GetItemChecked(rd.GroupNo);
			}

			// The clicked item's state has already been applied above, or it is the excluded "all"
			// item, so the lists read here already show the new selection.
			List<BaseTerminal> terminals = new List<BaseTerminal>();
			List<Int32> eventgroups = new List<Int32>();
			List<Int32> slicegroups = new List<Int32>();

			if (checkedListBoxTerminals != null)
			{
				for (Int32 i = 0; i < checkedListBoxTerminals.Items.Count - 1; i++)
				{
					BaseTerminal t = checkedListBoxTerminals.Items[i] as BaseTerminal;
					if (checkedListBoxTerminals.GetItemChecked(i) && !terminals.Contains(t))
						terminals.Add(t);
				}
			}

			for (int i = 0; i < checkedListBoxEventGroups.Items.Count - 1; i++)
				if (checkedListBoxEventGroups.GetItemChecked(i))
					eventgroups.Add(i);

			if (checkedListBoxSliceGroups != null)
			{
				for (Int32 i = 0; i < checkedListBoxSliceGroups.Items.Count - 1; i++)
					if (checkedListBoxSliceGroups.GetItemChecked(i))
						slicegroups.Add(i);

				// A slice-list click sends Slices; clicks on terminals or event groups send
				// Events.
				RegForm tmp = sndr == checkedListBoxSliceGroups ? RegForm.Slices : RegForm.Events;

				OnFilter(new FilterEventArgs(tmp, terminals, dateTimePickerFromDate.Value, dateTimePickerToDate.Value,
					eventgroups, slicegroups, textBoxNameEvent.Text.ToLower().Trim()));
			}
		}		

		/// <summary>
		/// Does nothing when there are no subscribers.
		/// </summary>
		private void OnFilter(FilterEventArgs e)
		{
			if (FilterHandler != null)
				FilterHandler(this, e);
		}

		private void dateTimePickerFromDate_ValueChanged(object sender, EventArgs e)
		{
			PerformFilterChanges();
		}

		/// <summary>
		/// Re-sends the current selection through the same path as a date change.
		/// </summary>
		public void DefaultFilter()
		{
			dateTimePickerFromDate_ValueChanged(dateTimePickerFromDate, EventArgs.Empty);
		}

		/// <summary>
		/// Runs when the event-group box moves or resizes, and sizes the slice box to Items.Count +
		/// 2 item heights plus margin and padding, e.g. 4 items of height 15 give 90 plus margin
		/// and padding.
		/// </summary>
		private void groupBoxEvGroupFilter_Resize(object sender, EventArgs e)
		{
			groupBoxGroupsSl.Height =
				groupBoxGroupsSl.Margin.Vertical +
				groupBoxGroupsSl.Padding.Vertical +
				(checkedListBoxSliceGroups.Items.Count + 2) * checkedListBoxSliceGroups.GetItemHeight(0);
		}

		#region ISettingsSupport Members

		/// <summary>
		/// A missing file keeps the designer layout. Each attribute is optional and parsed with the
		/// invariant culture, and only the first Form and PanelHeights elements are read. Any XML
		/// or parse error is shown rather than thrown, and values applied before the error stay.
		/// </summary>
		void ISettingsSupport.LoadSettings(String fileName)
		{
			if (!File.Exists(fileName))
				return;

			XmlDocument xmldoc = new XmlDocument();
			try
			{
				xmldoc.Load(fileName);
				XmlElement xroot = xmldoc.DocumentElement;
				if (xroot != null)
				{
					XmlNode node = xroot.GetElementsByTagName(FormTagName).Item(0);
					if (node!= null)
					{
						if (node.Attributes != null && node.Attributes[FormWidthAttributeName] != null)
							Width = Convert.ToInt32(node.Attributes[FormWidthAttributeName].Value, CultureInfo.InvariantCulture);

						if (node.Attributes != null && node.Attributes.GetNamedItem(AHPortionAttributeName) != null)
							AutoHidePortion = Convert.ToDouble(node.Attributes.GetNamedItem(AHPortionAttributeName).Value, CultureInfo.InvariantCulture);
					}

					node = xroot.GetElementsByTagName(PanelHeightsTagName).Item(0);
					if (node != null)
					{
						if (node.Attributes != null && node.Attributes[DeviceListHeightAttributeName] != null)
							groupBoxDevices.Height = Convert.ToInt32(node.Attributes[DeviceListHeightAttributeName].Value, CultureInfo.InvariantCulture);

						if (node.Attributes != null && node.Attributes[EventFilterHeightAttributeName] != null)
							groupBoxEvGroupFilter.Height = Convert.ToInt32(node.Attributes[EventFilterHeightAttributeName].Value, CultureInfo.InvariantCulture);

						if (node.Attributes != null && node.Attributes[SliceFilterHeightAttributeName] != null)
							groupBoxGroupsSl.Height = Convert.ToInt32(node.Attributes[SliceFilterHeightAttributeName].Value, CultureInfo.InvariantCulture);
					}
				}
			}
			catch (Exception e)
			{
				Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantLoadFormSettings, e);
			}
		}

		/// <summary>
		/// Rebuilds and overwrites the whole file in the layout LoadSettings reads, with
		/// invariant-culture numbers, and shows any error instead of throwing it.
		/// </summary>
		void ISettingsSupport.SaveSettings(String fileName)
		{
			XmlDocument xmldoc = new XmlDocument();
			try
			{
				XmlNode xwindow = xmldoc.CreateXmlDeclaration("1.0", "UTF-8", null);
				xmldoc.AppendChild(xwindow);

				XmlElement xroot = xmldoc.CreateElement(RootTagName);
				xmldoc.AppendChild(xroot);

				XmlNode xpane = xmldoc.CreateElement(PanelHeightsTagName);

				XmlAttribute xattr = xmldoc.CreateAttribute(DeviceListHeightAttributeName);
				xattr.Value = groupBoxDevices.Height.ToString(CultureInfo.InvariantCulture);
				if (xpane.Attributes != null) xpane.Attributes.Append(xattr);

				xattr = xmldoc.CreateAttribute(EventFilterHeightAttributeName);
				xattr.Value = groupBoxEvGroupFilter.Height.ToString(CultureInfo.InvariantCulture);
				if (xpane.Attributes != null) xpane.Attributes.Append(xattr);

				xattr = xmldoc.CreateAttribute(SliceFilterHeightAttributeName);
				xattr.Value = groupBoxGroupsSl.Height.ToString(System.Globalization.CultureInfo.InvariantCulture);
				if (xpane.Attributes != null) xpane.Attributes.Append(xattr);

				xroot.AppendChild(xpane);

				XmlNode xform = xmldoc.CreateElement(FormTagName);
				xattr = xmldoc.CreateAttribute(FormWidthAttributeName);
				xattr.Value = (Width).ToString(CultureInfo.InvariantCulture);
				if (xform.Attributes != null) xform.Attributes.Append(xattr);

				xattr = xmldoc.CreateAttribute(AHPortionAttributeName);
				xattr.Value = AutoHidePortion.ToString(CultureInfo.InvariantCulture);
				if (xform.Attributes != null) xform.Attributes.Append(xattr);

				xroot.AppendChild(xform);

				xmldoc.Save(fileName);
			}
			catch (Exception e)
			{
				Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantSaveFormSettings, e);
			}
		}

		#endregion

		/// <summary>
		/// Raises the dock panel's left portion to 200 whenever it falls below that.
		/// </summary>
		private void RegFilterForm2_SizeChanged(object sender, EventArgs e)
		{
			if (DockPanel != null && DockPanel.DockLeftPortion < 200)
				DockPanel.DockLeftPortion = 200;

		}

		private void buttonSliсe_Click(object sender, EventArgs e)
		{
			if (ShowFormHandler != null)
				ShowFormHandler(this, new ShowFormEventArgs(RegForm.Slices));
		}

		private void buttonBlocks_Click(object sender, EventArgs e)
		{
			if (ShowFormHandler != null)
				ShowFormHandler(this, new ShowFormEventArgs(RegForm.Blocks));
		}

		private void textBoxNameEvent_TextChanged(object sender, EventArgs e)
		{
			// Going from "" to "  " does not refilter, but going from "ab" to "" does, once,
			// because the previous text was non-blank.
			if (!String.IsNullOrWhiteSpace(textBoxNameEvent.Text) || OldTextSearchNameEventNotNull)
				PerformFilterChanges();
			
			OldTextSearchNameEventNotNull = !String.IsNullOrWhiteSpace(textBoxNameEvent.Text);
		}

		/// <summary>
		/// Raised by the Slices and Blocks buttons with the view to open.
		/// </summary>
		public event EventHandler<ShowFormEventArgs> ShowFormHandler;

		/// <summary>
		/// Builds the same snapshot as the ItemCheck path: the trailing "all" items are skipped, a
		/// terminal listed twice is added once, and the form type is always Events.
		/// </summary>
		public void PerformFilterChanges()
		{
			List<BaseTerminal> terminals = new List<BaseTerminal>();
			List<Int32> eventgroups = new List<Int32>();
			List<Int32> slicegroups = new List<Int32>();

			for (Int32 i = 0; i < checkedListBoxTerminals.Items.Count - 1; i++)
			{
				BaseTerminal t = checkedListBoxTerminals.Items[i] as BaseTerminal;
				if (checkedListBoxTerminals.GetItemChecked(i) && !terminals.Contains(t))
					terminals.Add(t);
			}

			for (int i = 0; i < checkedListBoxEventGroups.Items.Count - 1; i++)
				if (checkedListBoxEventGroups.GetItemChecked(i))
					eventgroups.Add(i);

			for (Int32 i = 0; i < checkedListBoxSliceGroups.Items.Count - 1; i++)
				if (checkedListBoxSliceGroups.GetItemChecked(i))
					slicegroups.Add(i);

			OnFilter(new FilterEventArgs(RegForm.Events, terminals, dateTimePickerFromDate.Value, dateTimePickerToDate.Value,
				eventgroups, slicegroups, textBoxNameEvent.Text.ToLower().Trim()));
		}
		#endregion
	}
}
