/*
 * Shows a terminal's analogue measurements in an owner-drawn seven-column list: name, primary,
 * secondary, related, angle, frequency and average. Setting Term or calling UpdateConfig runs
 * InitializeConfig, which subscribes the form to the terminal's measures manager and rebuilds the
 * rows. The manager then pushes data through HandleMeasures, HandleAnalogueInputs and
 * HandleCalcMeasures, which update rows in place by position and make angles relative to the
 * base-vector row. BaseVectorIndex, SelectedChains, Digits and SelectedColumns are shared by the
 * toolbar handlers, the mouse handlers and the painting code. Column widths, toolbar state and
 * font size are read from an XML settings file in the constructor and written back when the form
 * closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Melrevio.ARM.Forms;
using Melrevio.ARM.FormsBaseClasses;
using Melrevio.ARM.Properties;
using Melrevio.ARMLib;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.Blocks;
using NLog;

namespace Melrevio.ARM.Forms2
{
	/// <summary>
	/// Column indexes 0..6 are fixed by the order in which InitializeComponent adds the headers,
	/// and every handler below addresses subitems by those indexes.
	/// </summary>
	public class AnalogueMeasuresForm2 : AnalogueMeasuresFormBase, ISettingsSupport, ITerminalSupport, IToolStripMenuSupport, IFontSupport, IAnMeasuresSubscriber
	{
		private const string FontAttributeSize = "FontSize";
		private const string CharDash = "-";
		/// <summary>
		/// Sample text measured for the angle column (index 4) in UpdateColumnsWidth, so that
		/// column fits a signed three-digit angle with two decimals whatever its header text is.
		/// </summary>
		private const string AngleColumnFormat = "-000.00";

		private readonly Logger Log = LogManager.GetLogger("Melrevio.ARM");
		/// <summary>
		/// Chains picked in the vector-selection dialog. When Filtered is on, a chain's position in
		/// this list is the row it occupies, as HandleAnalogueInputs shows.
		/// </summary>
		private readonly List<CzgChain2> SelectedChains = new List<CzgChain2>();
		/// <summary>
		/// Decimals used for the secondary and related values. The toolbar keeps it within 1..7,
		/// and a value saved in the settings file can replace it.
		/// </summary>
		private int Digits = 4;
		/// <summary>
		/// Row index of the base vector, or -1 for none; change it only through BaseVectorIndex so
		/// that the row colours and the status label follow.
		/// </summary>
		private int m_BaseVectorIndex = -1;
		private string m_FormSettingsFileName = string.Empty;
		/// <summary>
		/// Replaced as a whole by HandleCalcMeasures and read only by the text report, which
		/// indexes it by each calculated measure's ValueIndex.
		/// </summary>
		private List<double> calculatedMeasuresList = new List<double>();

		/// <summary>
		/// Number of analogue-input rows at the top of the list; protection-vector rows follow
		/// them.
		/// </summary>
		private int AnInputCount;
		private Font SaveFont;
		/// <summary>
		/// Kept current by the list's KeyDown and KeyUp handlers; a left click reads it to choose
		/// between clearing the selection and toggling one row.
		/// </summary>
		private bool m_CtrlKeyPressed;
		/// <summary>
		/// Row currently marked as base, or null. A left click keeps this row's colours, and
		/// AllShow keeps the current base index while this is set.
		/// </summary>
		private ListViewItem m_LastBaseItem;
		/// <summary>
		/// Set after a right click that changed the base, so that further right clicks don't copy
		/// the list selection into m_SelectedItems again.
		/// </summary>
		private bool m_LastRightDown;
		/// <summary>
		/// Font size for which column widths were last computed. LoadSettings also fills it from
		/// the file, so a later UpdateColumnsWidth with that same size does nothing.
		/// </summary>
		private float _fontSize;
		private Terminal _Term;
		private bool m_AllShow;
		private bool m_Filtered;
		private Font m_UserFont;

		private IContainer components;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader3;
		private ColumnHeader columnHeader4;
		private ColumnHeader columnHeader5;
		private ColumnHeader columnHeader6;
		private ColumnHeader columnHeader7;
		private ToolStrip toolStripAnMeas;
		private ToolStripButton toolStripButtonAllShow;
		private ToolStripButton toolStripButtonIncrDig;
		private ToolStripButton toolStripButtonDecrDig;
		private ToolStripButton toolStripButtonShowSelected;
		private ToolStripButton toolStripButtonIncFont;
		private ToolStripButton toolStripButtonDecFont;
		private ToolStripButton toolStripButtonSelColumns;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripButton toolStripButtonSaveMeasures;
		private StatusStrip statusStrip;
		private ToolStripStatusLabel toolStripStatusLabel;

		public event FormToolStateChangeEventHandler FormToolStateChangeHandler;

		/// <summary>
		/// Setting true rebuilds the list with only the chains in SelectedChains, in configuration
		/// order. Setting false restores the saved font and shows every chain again.
		/// </summary>
		public bool Filtered
		{
			get => m_Filtered;
            set
			{
				m_Filtered = value;
				toolStripButtonAllShow.Enabled = !m_Filtered;
				if (m_Filtered)
				{
					listViewMeasures.Items.Clear();
					var item = 1;
					var unit = string.Empty;
					foreach (var czgChain in ((CzgConfig2) _Term.Config).ChainList)
					{
						switch (czgChain.SensorInputType)
						{
							case SensorInputType.Voltage:
								unit = Resources.MeasureVoltageStr;
								break;
							case SensorInputType.Additional:
								unit = Resources.MeasureInputStr;
								break;
							default:
								unit = string.Empty;
								break;
						}

						if (SelectedChains.Contains(czgChain))
						{
							var listViewItem =
								listViewMeasures.Items.Add(string.Format("{0}, {1}", (czgChain.Index + 1) + "." +
								                                                     czgChain.ChainGroup.Name + " " + czgChain.Name_Param.Value, unit));
							// Zero placeholder in the current culture, for example "0,0" or "0.0".
							var nullStr = string.Format("0{0}0", Application.CurrentCulture.NumberFormat.NumberDecimalSeparator);
							listViewItem.SubItems.Add(nullStr);
							listViewItem.SubItems.Add(nullStr);
							listViewItem.SubItems.Add(nullStr);
							listViewItem.SubItems.Add(nullStr);
							listViewItem.SubItems.Add(nullStr);
							listViewItem.SubItems.Add(nullStr);
							listViewItem.UseItemStyleForSubItems = false;
							// Frequency column starts green, the colour HandleMeasures uses for
							// frequency group 0 and for chains without a group.
							listViewItem.SubItems[5].ForeColor = Color.Green;
							// Tag layout is {measurement data, chain}. BaseVectorItem, the mouse
							// handler and HandleMeasures read element 1 as the chain.
							listViewItem.Tag = new object[] {new AnalogueInputData(), czgChain};
							item++;
						}
					}

					SaveFont = listViewMeasures.Font;
					// If the first eligible row keeps the old index, the setter does nothing, so
					// the recreated row is repainted as base explicitly below.
					BaseVectorIndex = BaseVectorItem == null ? -1 : BaseVectorItem.Index;
					if (m_BaseVectorIndex >= 0)
					{
						listViewMeasures.Items[m_BaseVectorIndex].BackColor = Color.Red;
						listViewMeasures.Items[m_BaseVectorIndex].ForeColor = Color.Yellow;
						listViewMeasures.Items[m_BaseVectorIndex].UseItemStyleForSubItems = true;
					}
				}
				else
				{
					listViewMeasures.Font = SaveFont;
					listViewMeasures.Items.Clear();
					if (Term != null && Term.Config != null)
					{
						ShowDefaultVectors(Term.Config as CzgConfig2);
					}
				}
			}
		}

		/// <summary>
		/// Turning AllShow off drops a base index that points past the analogue-input rows. The
		/// list is then rebuilt from the configuration's chains, and a new base is chosen only when
		/// no base row is remembered.
		/// </summary>
		public bool AllShow
		{
			get => m_AllShow;
            set
			{
				if (value == false)
					if (BaseVectorIndex >= AnInputCount)
						BaseVectorIndex = -1;

				m_AllShow = value;
				if (Term == null || Term.Config == null)
					return;
				listViewMeasures.Items.Clear();
				ShowDefaultVectors(Term.Config as CzgConfig2);
				if (m_LastBaseItem != null)
					return;
				BaseVectorIndex = BaseVectorItem == null ? -1 : BaseVectorItem.Index;
			}
		}

		/// <summary>
		/// Repaints the old base row with the list colours and the new one red on yellow, and
		/// updates the status label. An index outside the current rows is still stored but reads as
		/// "no base" and clears m_LastBaseItem.
		/// </summary>
		public int BaseVectorIndex
		{
			get => m_BaseVectorIndex;
            set
			{
				if (m_BaseVectorIndex != value)
				{
					if (m_BaseVectorIndex >= 0 && listViewMeasures.Items.Count > m_BaseVectorIndex)
					{
						listViewMeasures.Items[m_BaseVectorIndex].BackColor = listViewMeasures.BackColor;
						listViewMeasures.Items[m_BaseVectorIndex].ForeColor = listViewMeasures.ForeColor;
						listViewMeasures.Items[m_BaseVectorIndex].UseItemStyleForSubItems = false;
					}

					m_BaseVectorIndex = value;

					if (m_BaseVectorIndex >= 0 && listViewMeasures.Items.Count > m_BaseVectorIndex)
					{
						listViewMeasures.Items[m_BaseVectorIndex].BackColor = Color.Red;
						listViewMeasures.Items[m_BaseVectorIndex].ForeColor = Color.Yellow;
						listViewMeasures.Items[m_BaseVectorIndex].UseItemStyleForSubItems = true;
						toolStripStatusLabel.Text = Common.Properties.Resources.Melrevio_ARM_BaseVector + listViewMeasures.Items[m_BaseVectorIndex].Text;
						m_LastBaseItem = listViewMeasures.Items[m_BaseVectorIndex];
					}
					else
					{
						toolStripStatusLabel.Text = Common.Properties.Resources.Melrevio_ARM_BaseVectorNo;
						m_LastBaseItem = null;
					}
				}
			}
		}

		public ToolStripItemCollection ToolStripItems => toolStripAnMeas.Items;

		/// <summary>
		/// Items offered to the host for merging; the save-report button is not among them.
		/// </summary>
		public ToolStripItem[] FormToolStripItems
		{
			get
			{
				return new ToolStripItem[]
				{
					toolStripButtonAllShow, toolStripButtonDecrDig, toolStripButtonIncrDig, toolStripButtonUseRC,
					toolStripButtonShowSelected, toolStripButtonIncFont, toolStripButtonDecFont, toolStripButtonSelColumns,
					toolStripSeparator1, toolStripSeparator2
				};
			}
		}

		/// <summary>
		/// First row whose tag carries a chain not in arccosine mode. It is null for an empty list
		/// or when every tag's chain slot is empty, as in the rows InitializeConfig creates.
		/// </summary>
		private ListViewItem BaseVectorItem
		{
			get
			{
				ListViewItem baseVectorItem = null;
				if (listViewMeasures.Items.Count > 0)
				{
					foreach (var item in listViewMeasures.Items.OfType<ListViewItem>().Where(item => item.Tag != null))
					{
						var tag = item.Tag as object[];
						if (tag != null && tag.Length > 1 && tag[1] != null)
						{
							var czgChain2 = tag[1] as CzgChain2;
							if (czgChain2 != null && czgChain2.SensorInputMode.Equals(InputSensorMode.Arccosine) == false)
							{
								baseVectorItem = item;
								break;
							}
						}
					}
				}

				return baseVectorItem;
			}
		}

		/// <summary>
		/// Applies the font to the form and recomputes column widths from it.
		/// </summary>
		public Font UserFont
		{
			get => m_UserFont;
            set
			{
				m_UserFont = value;
				Font = value;
				UpdateColumnsWidth(Font);
			}
		}

		public string FormSettingsFileName
		{
			get => m_FormSettingsFileName;
            set => m_FormSettingsFileName = value;
        }

		/// <summary>
		/// Assigning the same terminal again does nothing. A null terminal is stored but leaves the
		/// rows as they are.
		/// </summary>
		public Terminal Term
		{
			get => _Term;
            set
			{
				if (_Term == value)
					return;

				_Term = value;
				if (_Term != null)
					InitializeConfig(_Term, _Term.Config as CzgConfig2);
			}
		}

		public ToolStrip FormToolStrip => toolStripAnMeas;

		/// <summary>
		/// InitializeComponent must come first because LoadSettings writes into the columns and
		/// buttons. InitializeForm comes after so that default columns apply only when the file
		/// supplied none.
		/// </summary>
		public AnalogueMeasuresForm2(string settingsprofile)
		{
			InitializeComponent();
			FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;
			((ISettingsSupport) this).LoadSettings(FormSettingsFileName);
			InitializeForm();
		}

		public void OnFormToolStateChange(FormToolStateChangeEventArgs e)
		{
			FormToolStateChangeHandler?.Invoke(this, e);
		}

		/// <summary>
		/// Appends one row per chain and doesn't clear the list, so callers clear it first. Callers
		/// pass Term.Config through an as-cast, so a config of another type arrives here as null
		/// and throws.
		/// </summary>
		private void ShowDefaultVectors(CzgConfig2 config)
		{
			if (config == null)
				throw new ARMException("Configuration argument can not be null.");

			var stringUnit = string.Empty;
			foreach (var czgChain in config.ChainList)
			{
				switch (czgChain.SensorInputType)
				{
					case SensorInputType.Voltage:
						stringUnit = Resources.MeasureVoltageStr;
						break;
					case SensorInputType.Additional:
						stringUnit = Resources.MeasureInputStr;
						break;
					default:
						stringUnit = string.Empty;
						break;
				}

				// Row text is the 1-based chain number, a dot, the group and parameter name, then
				// the unit; for chain Index 0 in group "A" named "B" with unit "V" it is "1.A B,
				// V". toolStripButtonShowSelected_Click reads the number back by splitting on the
				// dot.
				var listViewItem = listViewMeasures.Items.Add(string.Format("{0}, {1}",
					(czgChain.Index + 1) + "." + czgChain.ChainGroup.Name + " " + czgChain.Name_Param.Value,
					stringUnit));
				var nullStr = string.Format("0{0}0", Application.CurrentCulture.NumberFormat.NumberDecimalSeparator);
				listViewItem.SubItems.Add(nullStr);
				listViewItem.SubItems.Add(nullStr);
				listViewItem.SubItems.Add(nullStr);
				listViewItem.SubItems.Add(nullStr);
				listViewItem.SubItems.Add(nullStr);
				listViewItem.SubItems.Add(nullStr);
				listViewItem.UseItemStyleForSubItems = false;
				listViewItem.SubItems[5].ForeColor = Color.Green;
				listViewItem.Tag = new object[] {new AnalogueInputData(), czgChain};
			}
		}

		/// <summary>
		/// Makes all seven columns visible when the settings file gave no selected-column list.
		/// </summary>
		private void InitializeForm()
		{
			if (SelectedColumns.Count <= 0)
			{
				SelectedColumns.Add(0);
				SelectedColumns.Add(1);
				SelectedColumns.Add(2);
				SelectedColumns.Add(3);
				SelectedColumns.Add(4);
				SelectedColumns.Add(5);
				SelectedColumns.Add(6);
			}

			ValidateDigitsButtons(true);
		}

		/// <summary>
		/// The increase button is enabled while Digits &lt; 7 and the decrease button while Digits
		/// &gt; 1. Outside initialization it also resizes the secondary and related columns
		/// (columnHeader3 and columnHeader4) to their headers.
		/// </summary>
		private void ValidateDigitsButtons(bool initialize)
		{
			toolStripButtonIncrDig.Enabled = Digits < 7;
			toolStripButtonDecrDig.Enabled = Digits > 1;
			if (initialize)
				return;
			columnHeader3.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
			columnHeader4.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
		}

		/// <summary>
		/// Метод обновления ширины колонок списка.
		/// <note type="note">Высчитывает ширину с учётом шрифта формы измерений. Обязателен к вызову после
		///                   каждой операции с использованием размера шрифта списка измерений.</note>
		/// </summary>
		private void UpdateColumnsWidth(Font font)
		{
			// Width is recomputed only when the size differs from _fontSize.
			if (font.Size.Equals(_fontSize))
				return;
			_fontSize = font.Size;
			using (var graphics = CreateGraphics())
			{
				// Each width is the measured text width times 1.21, truncated: a header measuring
				// 50 px gets (int)60.5 = 60.
				listViewMeasures.Columns.OfType<ColumnHeader>().ToList().ForEach(c => c.Width = (int) (graphics.MeasureString(
					c.Index.Equals(4) ? AngleColumnFormat : c.Text, font).Width * 1.21));
			}
		}

		/// <summary>
		/// With no file it returns after clearing DictColWidths, leaving the designer widths.
		/// Otherwise the designer widths are recorded first and the saved attributes are applied
		/// one by one. A malformed value throws into the catch, and only the attributes before it
		/// stay applied.
		/// </summary>
		void ISettingsSupport.LoadSettings(string fileName)
		{
			XmlDocument document = new XmlDocument();
			DictColWidths.Clear();
			if (!File.Exists(fileName))
				return;
			try
			{
				// DictColWidths was cleared above, so these keys can't already be present.
				DictColWidths.Add(0, listViewMeasures.Columns[0].Width);
				DictColWidths.Add(1, listViewMeasures.Columns[1].Width);
				DictColWidths.Add(2, listViewMeasures.Columns[2].Width);
				DictColWidths.Add(3, listViewMeasures.Columns[3].Width);
				DictColWidths.Add(4, listViewMeasures.Columns[4].Width);
				DictColWidths.Add(5, listViewMeasures.Columns[5].Width);
				DictColWidths.Add(6, listViewMeasures.Columns[6].Width);
				document.Load(fileName);
				XmlElement documentElement = document.DocumentElement;
				if (documentElement != null)
				{
					if (documentElement.Attributes[NameColumnWidthNameAttributeName] != null)
						listViewMeasures.Columns[0].Width =
							Convert.ToInt32(documentElement.Attributes[NameColumnWidthNameAttributeName].Value);
					if (documentElement.Attributes[PrimaryColumnWidthAttributeName] != null)
						listViewMeasures.Columns[1].Width =
							Convert.ToInt32(documentElement.Attributes[PrimaryColumnWidthAttributeName].Value);
					if (documentElement.Attributes[SecondaryColumnWidthAttributeName] != null)
						listViewMeasures.Columns[2].Width =
							Convert.ToInt32(documentElement.Attributes[SecondaryColumnWidthAttributeName].Value);
					if (documentElement.Attributes[RelatedColumnWidthAttributeName] != null)
						listViewMeasures.Columns[3].Width =
							Convert.ToInt32(documentElement.Attributes[RelatedColumnWidthAttributeName].Value);
					if (documentElement.Attributes[AngleColumnWidthAttributeName] != null)
						listViewMeasures.Columns[4].Width =
							Convert.ToInt32(documentElement.Attributes[AngleColumnWidthAttributeName].Value);
					if (documentElement.Attributes[FreqColumnWidthAttributeName] != null)
						listViewMeasures.Columns[5].Width =
							Convert.ToInt32(documentElement.Attributes[FreqColumnWidthAttributeName].Value);
					// Average column width is applied only when that column exists.
					if (documentElement.Attributes[AverageColumnWidthAttributeName] != null &&
					    listViewMeasures.Columns.Count > 6)
						listViewMeasures.Columns[6].Width =
							Convert.ToInt32(documentElement.Attributes[AverageColumnWidthAttributeName].Value);
					if (documentElement.Attributes[AllShowAttributeName] != null)
						toolStripButtonAllShow.Checked =
							Convert.ToBoolean(documentElement.Attributes[AllShowAttributeName].Value);
					if (documentElement.Attributes[UseRCChainAttributeName] != null)
						toolStripButtonUseRC.Checked =
							Convert.ToBoolean(documentElement.Attributes[UseRCChainAttributeName].Value);
					if (documentElement.Attributes[DigitsAttributeName] != null)
						Digits = Convert.ToInt32(documentElement.Attributes[DigitsAttributeName].Value);
					if (documentElement.Attributes[SelectedColumnsIndexesAttributeName] != null)
					{
						var str = documentElement.Attributes[SelectedColumnsIndexesAttributeName].Value;
						// "0,2,4" becomes [0, 2, 4]. An empty or non-numeric item makes
						// Convert.ToInt32 throw, which ends in the catch below.
						var strArray = str.Split(new string[1] {","}, StringSplitOptions.None);
						var list = strArray.Select(t => Convert.ToInt32(t)).ToList();
						SelectedColumns = list;
					}

					var location = toolStripAnMeas.Location;
					if (documentElement.Attributes[ToolStripXAttributeName] != null)
						location.X = Convert.ToInt32(documentElement.Attributes[ToolStripXAttributeName].Value);
					if (documentElement.Attributes[ToolStripYAttributeName] != null)
						location.Y = Convert.ToInt32(documentElement.Attributes[ToolStripYAttributeName].Value);
					toolStripAnMeas.Location = new Point(location.X, location.Y);
					// Only _fontSize is set here; the list font itself is not changed.
					if (documentElement.Attributes[FontAttributeSize] != null)
						_fontSize = float.Parse(documentElement.Attributes[FontAttributeSize].Value,
							CultureInfo.InvariantCulture.NumberFormat);
				}
			}
			catch (Exception ex)
			{
				Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_CantLoadFormSettings, ex);
			}
		}

		/// <summary>
		/// The attribute returned by SaveUserSettings is reused to carry the comma-joined selected
		/// column indexes.
		/// </summary>
		void ISettingsSupport.SaveSettings(string fileName)
		{
			var xmlDocument = new XmlDocument();
			try
			{
				xmlDocument.AppendChild(xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", null));
				var element = xmlDocument.CreateElement(RootTagName);
				var attribute = xmlDocument.CreateAttribute(NameColumnWidthNameAttributeName);
				setValues(Term, AllShow);
				attribute = SaveUserSettings(xmlDocument, element, attribute);
				// For [0, 1, 2] the fold gives "0,1,2," and Remove drops the trailing comma to
				// give "0,1,2".
				var str = SelectedColumns.Aggregate(string.Empty,
					(current, t) => current + t + ",");
				str = str.Remove(str.Length - 1);
				attribute.Value = str;
				element.Attributes.Append(attribute);
				attribute = xmlDocument.CreateAttribute(ToolStripXAttributeName);
				attribute.Value = toolStripAnMeas.Location.X.ToString();
				element.Attributes.Append(attribute);
				attribute = xmlDocument.CreateAttribute(ToolStripYAttributeName);
				attribute.Value = toolStripAnMeas.Location.Y.ToString();
				element.Attributes.Append(attribute);
				attribute = xmlDocument.CreateAttribute(FontAttributeSize);
				// Written in the invariant culture to match the invariant float.Parse in
				// LoadSettings.
				attribute.Value = Font.Size.ToString(CultureInfo.InvariantCulture);
				element.Attributes.Append(attribute);
				xmlDocument.AppendChild(element);
				xmlDocument.Save(fileName);
			}
			catch (Exception ex)
			{
				Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_CantSaveFormSettings, ex);
			}
		}

		/// <summary>
		/// Writes the settings to the same path the constructor loaded them from.
		/// </summary>
		private void AnalogueMeasuresForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			((ISettingsSupport) this).SaveSettings(FormSettingsFileName);
		}

		/// <summary>
		/// A right click toggles the base vector on the row under the cursor, skipping rows without
		/// a chain and arccosine rows. A left click without Ctrl clears selection and colours on
		/// every row except the base row. A left click with Ctrl toggles the clicked row in
		/// m_SelectedItems.
		/// </summary>
		private void listViewMeasures_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// The first right click after a left click copies the list's current selection
				// into m_SelectedItems, skipping items already there.
				if (!m_LastRightDown)
					m_SelectedItems.AddRange(listViewMeasures.SelectedItems.OfType<ListViewItem>().ToList()
						.Where(selitem => !m_SelectedItems.Contains(selitem)));
				var itemAt = listViewMeasures.GetItemAt(e.X, e.Y);
				if (itemAt == null || itemAt.Tag == null)
					return;
				var tag = itemAt.Tag as object[];
				if (tag != null && tag.Length > 1 && tag[1] != null)
				{
					var czgChain2 = tag[1] as CzgChain2;
					if (czgChain2 == null || czgChain2.SensorInputMode.Equals(InputSensorMode.Arccosine))
						return;
					// Right-clicking the current base row again clears the base.
					if (BaseVectorIndex == itemAt.Index)
						BaseVectorIndex = -1;
					else
						BaseVectorIndex = itemAt.Index;
					m_LastBaseItem = itemAt;
					m_LastRightDown = true;
				}
			}
			else
			{
				if (e.Button != MouseButtons.Left)
					return;
				if (!m_CtrlKeyPressed)
				{
					foreach (ListViewItem listViewItem in listViewMeasures.Items)
					{
						listViewItem.Selected = false;
						if (listViewItem != m_LastBaseItem)
						{
							listViewItem.BackColor = listViewMeasures.BackColor;
							listViewItem.ForeColor = listViewMeasures.ForeColor;
							listViewItem.UseItemStyleForSubItems = false;
						}
					}

					m_SelectedItems.Clear();
				}
				else
				{
					var listViewItem = listViewMeasures.GetItemAt(e.X, e.Y);
					if (listViewItem != null)
					{
						// Membership is tested by row text, so two rows with equal text count as
						// one.
						if (m_SelectedItems.All(a => a.Text != listViewItem.Text))
							m_SelectedItems.Add(listViewItem);
						else
							m_SelectedItems.Remove(listViewItem);
					}
				}

				m_LastRightDown = false;
			}
		}

		private void toolStripButtonAllShow_Click(object sender, EventArgs e)
		{
			// CheckOnClick has already flipped Checked when this runs.
			AllShow = toolStripButtonAllShow.Checked;
		}

		private void toolStripButtonIncrDig_Click(object sender, EventArgs e)
		{
			// No upper clamp is applied here; the button is disabled once Digits reaches 7. The
			// new value is also saved in the application settings.
			Digits++;
			Settings.Default.Digits++;
			Settings.Default.Save();
			ValidateDigitsButtons(false);
		}

		private void toolStripButtonDecrDig_Click(object sender, EventArgs e)
		{
			Digits--;
			// Kept at 1 or more; the value is then stored in the application settings.
			if (Digits < 1)
				Digits = 1;
			Settings.Default.Digits = Digits;
			Settings.Default.Save();
			ValidateDigitsButtons(false);
		}

		/// <summary>
		/// On first use, SelectedChains is seeded from the visible rows: "3.A B, V" splits on the
		/// dot to 3 and selects ChainList[2]. Numbers outside 1..ChainList.Count are skipped. Only
		/// an OK result replaces the selection.
		/// </summary>
		private void toolStripButtonShowSelected_Click(object sender, EventArgs e)
		{
			var czgConfig = Term.Config as CzgConfig2;
			if (czgConfig == null)
				return;
			using (var selectVectorsForm2 = new SelectVectorsForm2())
			{
				selectVectorsForm2.AllVisibility = AllShow;
				selectVectorsForm2.czgConfig = czgConfig;
				if (SelectedChains.Count == 0)
				{
					foreach (ListViewItem listViewItem in listViewMeasures.Items)
						if (!string.IsNullOrEmpty(listViewItem.Text))
						{
							var strArray = listViewItem.Text.Split('.');
							var result = -1;
							if (strArray.Length != 0 && int.TryParse(strArray[0], out result) &&
							    czgConfig.ChainList.Count >= result && result > 0)
								SelectedChains.Add(czgConfig.ChainList[result - 1]);
						}
				}

				selectVectorsForm2.CheckedVectors = SelectedChains;
				if (selectVectorsForm2.ShowDialog() != DialogResult.OK)
					return;
				SelectedChains.Clear();
				SelectedChains.AddRange(selectVectorsForm2.CheckedVectors.ToArray());
				// Choosing every vector unchecks the button and turns filtering off, which
				// restores the full list.
				toolStripButtonShowSelected.Checked = !selectVectorsForm2.AllChecked;
				Filtered = toolStripButtonShowSelected.Checked;
			}
		}

		private void toolStripButtonIncFont_Click(object sender, EventArgs e)
		{
			// Each click grows the font by one point and recomputes column widths.
			listViewMeasures.Font = new Font(listViewMeasures.Font.FontFamily, listViewMeasures.Font.Size + 1f);
			UpdateColumnsWidth(listViewMeasures.Font);
		}

		private void toolStripButtonDecFont_Click(object sender, EventArgs e)
		{
			// A step that would go below one point is refused; for example 1.5 would become 0.5.
			if (listViewMeasures.Font.Size - 1f < 1f)
				return;
			listViewMeasures.Font = new Font(listViewMeasures.Font.FontFamily, listViewMeasures.Font.Size - 1f);
			UpdateColumnsWidth(listViewMeasures.Font);
		}

		/// <summary>
		/// Cancels dragging the width of a column that isn't selected, so hidden columns stay
		/// hidden.
		/// </summary>
		private void listViewMeasures_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
		{
			if (SelectedColumns.Contains(e.ColumnIndex))
				return;
			e.Cancel = true;
		}

		private void listViewMeasures_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
		{
			// Widths set before the list has its handle (LoadSettings' saved widths) raise this only under Mono.
			if (SelectedColumns.Contains(e.ColumnIndex) || !listViewMeasures.IsHandleCreated)
				return;
			// A hidden column whose width changes anyway is forced back to 0, and DrawSubItem
			// skips zero-width columns.
			listViewMeasures.Columns[e.ColumnIndex].Width = 0;
		}

		private void toolStripButtonSelColumns_Click(object sender, EventArgs e)
		{
			var selectColumnsForm = new SelectColumnsForm();
			try
			{
				selectColumnsForm.SelectedColumns = SelectedColumns;
				if (Term != null && Term.Config.Versions[CZGLib.CZG.Version.CZGVersionType.CZG] >= (CZGLib.CZG.Version.CZGVersion) "4.0.2.0")
					selectColumnsForm.HideAverageCoulumnCheckbox();
				if (selectColumnsForm.ShowDialog() != DialogResult.OK)
					return;
				SelectedColumns = selectColumnsForm.SelectedColumns;
			}
			finally
			{
				selectColumnsForm.Dispose();
			}
		}

		/// <summary>
		/// Reports the form as inactive to the host through FormToolStateChangeHandler.
		/// </summary>
		private void AnalogueMeasuresForm_Leave(object sender, EventArgs e)
		{
			OnFormToolStateChange(new FormToolStateChangeEventArgs(FormID,
				FormToolState.Inactive));
		}

		/// <summary>
		/// Reports the form as active to the host through FormToolStateChangeHandler.
		/// </summary>
		private void AnalogueMeasuresForm_Enter(object sender, EventArgs e)
		{
			OnFormToolStateChange(new FormToolStateChangeEventArgs(FormID, FormToolState.Active));
		}

		/// <summary>
		/// Rows are matched to the data by position. Primary gets 2 decimals, both amplitudes get
		/// Digits decimals, and angle and frequency get 1, each with two leading spaces. With
		/// Digits 4, a Ch_amp of 1.23456 shows "  1.2346". Missing rows are appended, and creating
		/// row 0 makes it the base.
		/// </summary>
		public void HandleMeasures(List<AnalogueData> analoguedata)
		{
			var index = 0;
			foreach (var analogueData in analoguedata)
			{
				var primary = string.Format("  {0:F2}", analogueData.Primary);
				var chAmpAbs = string.Format("  {0:F" + Digits + "}", analogueData.Ch_amp_abs);
				var chAmp = string.Format("  {0:F" + Digits + "}", analogueData.Ch_amp);
				var angle = string.Format("  {0:F1}", analogueData.Angle);
				var f = string.Format("  {0:F1}", analogueData.F);
				var listViewItem = listViewMeasures.Items.Count > index ? listViewMeasures.Items[index] : null;
				if (listViewItem == null)
				{
					listViewItem = listViewMeasures.Items.Add(string.Format("{0}. {1} {2}", index + 1,
						(analogueData.Phase).ChainGroup.Name, (analogueData.Phase).Name));
					listViewItem.SubItems.Add(primary);
					listViewItem.SubItems.Add(chAmpAbs);
					listViewItem.SubItems.Add(chAmp);
					listViewItem.SubItems.Add(angle);
					listViewItem.SubItems.Add("-");
					listViewItem.SubItems.Add(f);
					if (index == 0)
						BaseVectorIndex = 0;
				}
				else
				{
					// A row whose chain is in arccosine mode shows "-" instead of an angle.
					var flag = listViewMeasures.Items[index].Tag != null &&
					           ((object[]) listViewMeasures.Items[index].Tag)[1] is CzgChain2 tagChain &&
					           tagChain.SensorInputMode.Equals(InputSensorMode.Arccosine);
					listViewItem.SubItems[1].Text = primary;
					listViewItem.SubItems[2].Text = chAmpAbs;
					listViewItem.SubItems[3].Text = chAmp;
					listViewItem.SubItems[4].Text = flag ? "-" : angle;
					// Average column shows "-" on every update.
					listViewItem.SubItems[6].Text = "-";
					listViewItem.SubItems[5].Text = f;
				}

				// Frequency colour follows FrequencyGroup.Index 0..4. Any other index leaves the
				// previous colour, and no group gives green.
				if (analogueData.Phase.FrequencyGroup != null)
					switch ((analogueData.Phase).FrequencyGroup.Index)
					{
						case 0:
							listViewItem.SubItems[5].ForeColor = Color.Green;
							break;
						case 1:
							listViewItem.SubItems[5].ForeColor = Color.Red;
							break;
						case 2:
							listViewItem.SubItems[5].ForeColor = Color.Maroon;
							break;
						case 3:
							listViewItem.SubItems[5].ForeColor = Color.Purple;
							break;
						case 4:
							listViewItem.SubItems[5].ForeColor = Color.Cyan;
							break;
					}
				else
					listViewItem.SubItems[5].ForeColor = Color.Green;

				++index;
			}

			// Rebasing runs after every row has its raw angle, then all rows are redrawn because
			// the list is owner-drawn.
			CorrectAnglesToBase(0, listViewMeasures.Items.Count);
			listViewMeasures.RedrawItems(0, listViewMeasures.Items.Count - 1, true);
		}

		/// <summary>
		/// Makes the angles of rows from..from+count-1 relative to the base row (as AnalogueMeasuresForm does),
		/// wrapped into -180..180; rows showing no angle ("-") and the base row itself are left as they are.
		/// </summary>
		private void CorrectAnglesToBase(int from, int count)
		{
			// The base angle is parsed from the base row's displayed text, so a base row showing
			// "-" or lying outside the range leaves every angle raw. With base 170, a row at -170
			// gives -340, wrapped to 20; a row at 30 with base -170 gives 200, wrapped to -160.
			double baseAngle;
			if (BaseVectorIndex < from || BaseVectorIndex >= from + count || BaseVectorIndex >= listViewMeasures.Items.Count ||
			    !double.TryParse(listViewMeasures.Items[BaseVectorIndex].SubItems[4].Text, out baseAngle))
				return;
			for (var i = from; i < from + count && i < listViewMeasures.Items.Count; i++)
			{
				double sourceAngle;
				if (i == BaseVectorIndex || !double.TryParse(listViewMeasures.Items[i].SubItems[4].Text, out sourceAngle))
					continue;
				sourceAngle -= baseAngle;
				if (sourceAngle > 180)
					sourceAngle -= 360;
				else if (sourceAngle < -180)
					sourceAngle += 360;
				listViewMeasures.Items[i].SubItems[4].Text = string.Format("  {0:F1}", sourceAngle);
			}
			// The base row is shown as 0.0 once the others are rebased.
			listViewMeasures.Items[BaseVectorIndex].SubItems[4].Text = string.Format("  {0:F1}", 0.0);
		}

		/// <summary>
		/// Keeps the caller's list itself; only the text report reads it.
		/// </summary>
		public void HandleCalcMeasures(List<double> calcMeasures)
		{
			calculatedMeasuresList = calcMeasures;
		}

		// This screen shows the analogue inputs only; the protection measures are not listed.
		public void HandleProtectMeasures(List<AnalogueInputData> protectMeasures) { }

		/// <summary>
		/// index1 points at the same position in the input descriptions, in analogueInputs and in
		/// Term.Config91.ChainList. Primary is Value × Transformation, secondary is Value, and
		/// related is Value / Nominal. With Digits 4, Value 57.7, Transformation 100 and Nominal
		/// 57.7 give 5770.0000, 57.7000 and 1.0000.
		/// </summary>
		public void HandleAnalogueInputs(List<AnalogueInputData> analogueInputs)
		{
			var index1 = 0;
			if (Term.MapMeasurements.AnaloguesDescription.AnalogueInputs.Any() == false)
				return;
			foreach (var analogueInput in Term.MapMeasurements.AnaloguesDescription.AnalogueInputs)
			{
				var listViewItem = listViewMeasures.Items.Count > index1 ? listViewMeasures.Items[index1] : null;
				// With filtering on, inputs whose chain index is not among SelectedChains are
				// skipped, and the row used is the chain's position in SelectedChains.
				if (Filtered)
				{
					var czgChain = SelectedChains.FirstOrDefault(ch => ch.Index == index1);
					if (czgChain == null)
					{
						++index1;
						continue;
					}

					listViewItem = listViewMeasures.Items.Count > SelectedChains.IndexOf(czgChain)
						? listViewMeasures.Items[SelectedChains.IndexOf(czgChain)]
						: null;
				}

				var czgChain2 = Term.Config91.ChainList[index1];
				var str1 = string.Format("  {0:F" + Digits + "}", analogueInputs[index1].Value*analogueInput.Transformation);
				var str2 = string.Format("  {0:F" + Digits + "}", analogueInputs[index1].Value);
				var str3 = string.Format("  {0:F" + Digits + "}", analogueInputs[index1].Value/analogueInput.Nominal);
				// Angle and frequency are shown only for AC chains or when no chain is found;
				// other inputs get "-" for angle and an empty frequency.
				var str4 = czgChain2 == null || czgChain2.SensorInputMode == InputSensorMode.AC
					? string.Format("  {0:F1}", analogueInputs[index1].Angle)
					: "-";
				var str5 = czgChain2 == null || czgChain2.SensorInputMode == InputSensorMode.AC
					? string.Format("  {0:F1}", analogueInputs[index1].Freq)
					: string.Empty;
				if (listViewItem == null)
				{
					listViewItem = listViewMeasures.Items.Add(string.Format("{0}. {1}", index1 + 1, analogueInput.Name));
					listViewItem.SubItems.Add(str1);
					listViewItem.SubItems.Add(str2);
					listViewItem.SubItems.Add(str3);
					listViewItem.SubItems.Add(str4);
					listViewItem.SubItems.Add("-");
					listViewItem.SubItems.Add(str5);
				}
				else
				{
					listViewItem.SubItems[1].Text = str1;
					listViewItem.SubItems[2].Text = str2;
					listViewItem.SubItems[3].Text = str3;
					listViewItem.SubItems[4].Text = str4;
					listViewItem.SubItems[6].Text = "-";
					listViewItem.SubItems[5].Text = str5;
				}

				// Replacing the tag with live data and the chain lets BaseVectorItem and the
				// arccosine checks see these rows.
				listViewItem.Tag = new object[] {analogueInputs[index1], czgChain2};
				++index1;
			}

			// Only the analogue-input rows are rebased here; protection-vector rows keep their
			// last text.
			CorrectAnglesToBase(0, AnInputCount);
			if (listViewMeasures.Items.Count > 0)
				listViewMeasures.RedrawItems(0, listViewMeasures.Items.Count - 1, true);
		}

		/// <summary>
		/// Rebuilds the rows and subscriptions for the new configuration.
		/// </summary>
		void ITerminalSupport.UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
		{
			InitializeConfig(terminal, newconfig as CzgConfig2);
		}

		/// <summary>
		/// The file name joins the monitor caption, the client's delivery name and name, a
		/// timestamp and the text extension. Every invalid file-name character becomes '_'. The
		/// file goes next to the terminal's local CZG file and overwrites any file with the same
		/// name.
		/// </summary>
		private void toolStripButtonSaveMeasures_Click(object sender, EventArgs e)
		{
			var invalidFileNameChars = Path.GetInvalidFileNameChars();
			var str = new StringBuilder(Common.Properties.Resources.Melrevio_ARM_MeasuresMonitor + "_" +
			                            Term.Config.Client.DeliveryName + "_" + Term.Config.Client.Name +
			                            DateTime.Now.ToString("_yyyy.MM.dd_HH-mm-ss") + CZGLib.Features.TxtFileExtension);

			foreach (var oldChar in invalidFileNameChars)
				str.Replace(oldChar, '_');
			var czgConfig = (CzgConfig2) Term.Config;
			var path = Path.Combine(Path.GetDirectoryName(Term.FullLocalCzgName) ?? string.Empty, str.ToString());
			using (TextWriter textWriter = new StreamWriter(path, false, Encoding.Default))
			{
				textWriter.WriteLine(DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString());
				foreach (var keyValuePair in Term.Config.GetClientReport())
					textWriter.WriteLine("{0}: {1}", keyValuePair.Key, keyValuePair.Value);
				textWriter.WriteLine("{0} {1}", Common.Properties.Resources.Melrevio_ARM_MeasuresNetAddress,
					czgConfig.Soft.TerminalNetworkSettings.NetworkAddress);
				// Name is padded to 30 characters and the other columns to 10. Average is printed
				// before frequency, matching the SubItems[6] then SubItems[5] order in the rows
				// below.
				textWriter.WriteLine(Environment.NewLine + string.Format("{0,-30:s} {1,-10:s} {2,-10:s} {3,-10:s} {4,-10:s} {5,-10:s} {6,-10:s}",
					                     Common.Properties.Resources.Melrevio_ARM_MeasuresName,
					                     Common.Properties.Resources.Melrevio_ARM_MeasuresPrimary,
					                     Common.Properties.Resources.Melrevio_ARM_MeasuresSecondary,
					                     Common.Properties.Resources.Melrevio_ARM_MeasuresRelated,
					                     Common.Properties.Resources.Melrevio_ARM_MeasuresAngle,
					                     Common.Properties.Resources.Melrevio_ARM_MeasuresAverage,
					                     Common.Properties.Resources.Melrevio_ARM_MeasuresFreq) +
				                     Environment.NewLine);
				for (var index = 0; index < listViewMeasures.Items.Count; ++index)
					textWriter.WriteLine("{0,-30:s} {1,-10:s} {2,-10:s} {3,-10:s} {4,-10:s} {5,-10:s} {6,-10:s} {7,-3:s}",
						(listViewMeasures.Items[index].SubItems[0].Text.Replace(char.ConvertFromUtf32(948), "d")
							.Replace(char.ConvertFromUtf32(916), "t")),
						listViewMeasures.Items[index].SubItems[1].Text,
						listViewMeasures.Items[index].SubItems[2].Text,
						listViewMeasures.Items[index].SubItems[3].Text,
						listViewMeasures.Items[index].SubItems[4].Text,
						listViewMeasures.Items[index].SubItems[6].Text,
						listViewMeasures.Items[index].SubItems[5].Text,
						BaseVectorIndex == index ? "*" : string.Empty);
				// Only protections that have calculated measures are listed. Each value is printed
				// with 5 decimals beside its nominal or regular unit name from the LZG unit list.
				// Entries whose ValueIndex is beyond calculatedMeasuresList are skipped.
				var list = Term.MapMeasurements.ProtectsDescription.Protects.Where(x => x.CalcMeasures.Count > 0)
					.ToList();
				if (list.Count > 0)
				{
					textWriter.WriteLine(Environment.NewLine);
					textWriter.WriteLine(Resources
						.AnalogueMeasuresForm2_toolStripButtonSaveMeasures_Click_Вычисляемые_измерения_защит_);
					foreach (var protectDesc in list)
					{
						textWriter.WriteLine();
						textWriter.WriteLine("[{0}]", protectDesc.Name);
						foreach (var calcMeasuresInfo in protectDesc.CalcMeasures)
							if (calculatedMeasuresList.Count() > calcMeasuresInfo.ValueIndex)
							{
								var index1 = string.Format("{0:F5}", calculatedMeasuresList[(int) calcMeasuresInfo.ValueIndex]);
								var name =
									string.Format("{0:F5}",
										calcMeasuresInfo.IsNominal
											? Term.Config91.LZGConfig.UnitList[(int) calcMeasuresInfo.MeasureType].NominalName
											: Term.Config91.LZGConfig.UnitList[(int) calcMeasuresInfo.MeasureType].Name);

								textWriter.WriteLine("{0,-10:s} {1,-10:s} {2,-10:s}", calcMeasuresInfo.Name, index1, name);
							}
					}
				}

				textWriter.Close();
			}
		}

		/// <summary>
		/// Clears the rows and, with a config, subscribes this form for analogue, power and
		/// analogue-input measures at the terminal's period. It then adds zero rows for each
		/// analogue input followed by each protection vector, numbered continuously. The closing
		/// AllShow assignment clears the list again and refills it from Term.Config's chains
		/// whenever Term and its config exist.
		/// </summary>
		private void InitializeConfig(Terminal terminal, CzgConfig2 config)
		{
			listViewMeasures.Items.Clear();
			if (config != null)
			{
				terminal.AnMeasuresManager.AddSubscriber(this, MeasureType.Analogue,
					terminal.TerminalMeasuresPeriod);
				terminal.AnMeasuresManager.AddSubscriber(this, MeasureType.Power,
					terminal.TerminalMeasuresPeriod);
				terminal.AnMeasuresManager.AddSubscriber(this, MeasureType.AnalogueInputs, terminal.TerminalMeasuresPeriod);
				if (terminal.MapMeasurements != null)
				{
					AnInputCount = 0;
					var index = 0;
					foreach (var anInputDesc in terminal.MapMeasurements.AnaloguesDescription.AnalogueInputs)
					{
						var listViewItem =
							listViewMeasures.Items.Add(string.Format("{0}. {1}", index + 1, anInputDesc.Name));
						listViewItem.SubItems.Add("0,0");
						listViewItem.SubItems.Add("0,0");
						listViewItem.SubItems.Add("0,0");
						listViewItem.SubItems.Add("0,0");
						listViewItem.SubItems.Add("0,0");
						listViewItem.SubItems.Add("0,0");
						// Chain slot is null, so BaseVectorItem and the right-click handler ignore
						// these rows until HandleAnalogueInputs fills them.
						listViewItem.Tag = new object[] {new AnalogueInputData(), null};
						++index;
					}

					AnInputCount = terminal.MapMeasurements.AnaloguesDescription.AnalogueInputs.Count;
					foreach (var protect in terminal.MapMeasurements.ProtectsDescription.Protects)
						foreach (var protectVector in protect.ProtectVectors)
						{
							var listViewItem = listViewMeasures.Items.Add(string.Format("{0}. {1}", index + 1,
								protectVector.VectorName));
							listViewItem.SubItems.Add("0,0");
							listViewItem.SubItems.Add("0,0");
							listViewItem.SubItems.Add("0,0");
							listViewItem.SubItems.Add("0,0");
							listViewItem.SubItems.Add("0,0");
							listViewItem.SubItems.Add("0,0");
							listViewItem.Tag = new object[] {new AnalogueInputData(), null};
							++index;
						}
				}

				toolStripButtonUseRC.Visible = true;
				// Average column is dropped from the selection, so ColumnWidthChanging and
				// ColumnWidthChanged keep it hidden.
				SelectedColumns.Remove(6);
			}

			AllShow = toolStripButtonAllShow.Checked;
		}

		private void listViewMeasures_KeyDown(object sender, KeyEventArgs e)
		{
			m_CtrlKeyPressed = e.Control;
		}

		private void listViewMeasures_KeyUp(object sender, KeyEventArgs e)
		{
			m_CtrlKeyPressed = e.Control;
		}

		/// <summary>
		/// Zero-width columns are not painted. An item index outside the list falls back to default
		/// drawing. Selected rows are painted white on blue, and other rows in their subitem
		/// colour. The base row is painted last, red with yellow text, over whatever was drawn
		/// before.
		/// </summary>
		private void listViewMeasures_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
		{
			if (listViewMeasures.Columns[e.ColumnIndex].Width == 0)
				return;
			if (e.ItemIndex >= listViewMeasures.Items.Count || e.ItemIndex < 0)
			{
				e.DrawDefault = true;
			}
			else
			{
				if ((e.ItemState & ListViewItemStates.Selected) == ListViewItemStates.Selected || e.Item.Selected)
				{
					e.Graphics.FillRectangle(Brushes.Blue, e.Bounds);
					e.Graphics.DrawString(e.SubItem.Text, e.Item.Font, Brushes.White, (RectangleF) e.Bounds,
						StringFormat.GenericDefault);
				}
				else
				{
					using (Brush brush = new SolidBrush(e.SubItem.ForeColor))
					{
						e.Graphics.DrawString(e.SubItem.Text, e.Item.Font, brush, (RectangleF) e.Bounds,
							StringFormat.GenericDefault);
					}
				}

				if (e.Item.Index != BaseVectorIndex)
					return;
				e.Graphics.FillRectangle(Brushes.Red, e.Bounds);
				e.Graphics.DrawString(e.SubItem.Text, e.Item.Font, Brushes.Yellow, (RectangleF) e.Bounds,
					StringFormat.GenericDefault);
			}
		}

		/// <summary>
		/// Column headers use the default drawing.
		/// </summary>
		private void listViewMeasures_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
		{
			e.DrawDefault = true;
		}

		/// <summary>
		/// Hovering repaints every row so the custom colours from DrawSubItem are drawn again.
		/// </summary>
		private void listViewMeasures_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
		{
			listViewMeasures.RedrawItems(0, listViewMeasures.Items.Count - 1, true);
		}

		/// <summary>
		/// Ctrl+M writes the report. KeyPreview is set, so the form gets the key before the list
		/// does.
		/// </summary>
		private void AnalogueMeasuresForm2_KeyDown(object sender, KeyEventArgs e)
		{
			if (!e.Control || e.KeyCode != Keys.M)
				return;
			toolStripButtonSaveMeasures_Click(null, null);
		}

		/// <summary>
		/// Disposes the designer's components container before the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The header order here fixes column indexes 0..6. OwnerDraw hands all
		/// subitem painting to listViewMeasures_DrawSubItem. The toolbar order differs from the
		/// FormToolStripItems array, and MergeIndex fixes where merged items go.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(AnalogueMeasuresForm2));
			listViewMeasures = new Common.AntiFlickerControls.ListViewNf();
			columnHeader1 = new ColumnHeader();
			columnHeader2 = new ColumnHeader();
			columnHeader3 = new ColumnHeader();
			columnHeader4 = new ColumnHeader();
			columnHeader5 = new ColumnHeader();
			columnHeader6 = new ColumnHeader();
			columnHeader7 = new ColumnHeader();
			toolStripAnMeas = new ToolStrip();
			toolStripButtonAllShow = new ToolStripButton();
			toolStripButtonSelColumns = new ToolStripButton();
			toolStripButtonUseRC = new ToolStripButton();
			toolStripSeparator1 = new ToolStripSeparator();
			toolStripButtonIncrDig = new ToolStripButton();
			toolStripButtonDecrDig = new ToolStripButton();
			toolStripSeparator2 = new ToolStripSeparator();
			toolStripButtonShowSelected = new ToolStripButton();
			toolStripButtonIncFont = new ToolStripButton();
			toolStripButtonDecFont = new ToolStripButton();
			toolStripButtonSaveMeasures = new ToolStripButton();
			statusStrip = new StatusStrip();
			toolStripStatusLabel = new ToolStripStatusLabel();
			toolStripAnMeas.SuspendLayout();
			statusStrip.SuspendLayout();
			SuspendLayout();
			// 
			// listViewMeasures
			// 
			listViewMeasures.Activation = ItemActivation.OneClick;
			listViewMeasures.Columns.AddRange(new[]
			{
				columnHeader1, columnHeader2, columnHeader3, columnHeader4, columnHeader5, columnHeader6, columnHeader7
			});
			resources.ApplyResources(listViewMeasures, "listViewMeasures");
			listViewMeasures.FullRowSelect = true;
			listViewMeasures.GridLines = true;
			listViewMeasures.Groups.AddRange(new[]
			{
				(ListViewGroup) resources.GetObject("listViewMeasures.Groups"),
				(ListViewGroup) resources.GetObject("listViewMeasures.Groups1")
			});
			listViewMeasures.Name = "listViewMeasures";
			listViewMeasures.OwnerDraw = true;
			listViewMeasures.ShowGroups = false;
			listViewMeasures.ShowItemToolTips = true;
			listViewMeasures.UseCompatibleStateImageBehavior = false;
			listViewMeasures.View = View.Details;
			listViewMeasures.ColumnWidthChanged += listViewMeasures_ColumnWidthChanged;
			listViewMeasures.ColumnWidthChanging += listViewMeasures_ColumnWidthChanging;
			listViewMeasures.DrawColumnHeader += listViewMeasures_DrawColumnHeader;
			listViewMeasures.DrawSubItem += listViewMeasures_DrawSubItem;
			listViewMeasures.ItemMouseHover += listViewMeasures_ItemMouseHover;
			listViewMeasures.KeyDown += listViewMeasures_KeyDown;
			listViewMeasures.KeyUp += listViewMeasures_KeyUp;
			listViewMeasures.MouseDown += listViewMeasures_MouseDown;
			// 
			// columnHeader1..7
			// 
			resources.ApplyResources(columnHeader1, "columnHeader1");
			resources.ApplyResources(columnHeader2, "columnHeader2");
			resources.ApplyResources(columnHeader3, "columnHeader3");
			resources.ApplyResources(columnHeader4, "columnHeader4");
			resources.ApplyResources(columnHeader5, "columnHeader5");
			resources.ApplyResources(columnHeader6, "columnHeader6");
			resources.ApplyResources(columnHeader7, "columnHeader7");
			// 
			// toolStripAnMeas
			// 
			toolStripAnMeas.Items.AddRange(new ToolStripItem[]
			{
				toolStripButtonAllShow, toolStripButtonSelColumns, toolStripButtonUseRC, toolStripSeparator1,
				toolStripButtonIncrDig, toolStripButtonDecrDig, toolStripSeparator2, toolStripButtonShowSelected,
				toolStripButtonIncFont, toolStripButtonDecFont, toolStripButtonSaveMeasures
			});
			resources.ApplyResources(toolStripAnMeas, "toolStripAnMeas");
			toolStripAnMeas.Name = "toolStripAnMeas";
			// 
			// toolStripButtonAllShow
			// 
			toolStripButtonAllShow.CheckOnClick = true;
			toolStripButtonAllShow.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonAllShow.Image = Resources.ShowAllMeasuresImage;
			resources.ApplyResources(toolStripButtonAllShow, "toolStripButtonAllShow");
			toolStripButtonAllShow.MergeIndex = 0;
			toolStripButtonAllShow.Name = "toolStripButtonAllShow";
			toolStripButtonAllShow.Click += toolStripButtonAllShow_Click;
			// 
			// toolStripButtonSelColumns
			// 
			toolStripButtonSelColumns.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonSelColumns.Image = Resources.SelectColumnsImage;
			resources.ApplyResources(toolStripButtonSelColumns, "toolStripButtonSelColumns");
			toolStripButtonSelColumns.MergeIndex = 7;
			toolStripButtonSelColumns.Name = "toolStripButtonSelColumns";
			toolStripButtonSelColumns.Click += toolStripButtonSelColumns_Click;
			// 
			// toolStripButtonUseRC
			// 
			toolStripButtonUseRC.CheckOnClick = true;
			toolStripButtonUseRC.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonUseRC.Image = Resources.UseRCImage;
			resources.ApplyResources(toolStripButtonUseRC, "toolStripButtonUseRC");
			toolStripButtonUseRC.MergeIndex = 1;
			toolStripButtonUseRC.Name = "toolStripButtonUseRC";
			// 
			// toolStripSeparator1
			// 
			toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
			// 
			// toolStripButtonIncrDig
			// 
			toolStripButtonIncrDig.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonIncrDig.Image = Resources.IncreaseDigitsImage;
			resources.ApplyResources(toolStripButtonIncrDig, "toolStripButtonIncrDig");
			toolStripButtonIncrDig.MergeIndex = 2;
			toolStripButtonIncrDig.Name = "toolStripButtonIncrDig";
			toolStripButtonIncrDig.Click += toolStripButtonIncrDig_Click;
			// 
			// toolStripButtonDecrDig
			// 
			toolStripButtonDecrDig.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonDecrDig.Image = Resources.DecreaseDigitImage;
			resources.ApplyResources(toolStripButtonDecrDig, "toolStripButtonDecrDig");
			toolStripButtonDecrDig.MergeIndex = 3;
			toolStripButtonDecrDig.Name = "toolStripButtonDecrDig";
			toolStripButtonDecrDig.Click += toolStripButtonDecrDig_Click;
			// 
			// toolStripSeparator2
			// 
			toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(toolStripSeparator2, "toolStripSeparator2");
			// 
			// toolStripButtonShowSelected
			// 
			toolStripButtonShowSelected.CheckOnClick = true;
			toolStripButtonShowSelected.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonShowSelected.Image = Resources.ShowSelectedImageNew;
			resources.ApplyResources(toolStripButtonShowSelected, "toolStripButtonShowSelected");
			toolStripButtonShowSelected.MergeIndex = 4;
			toolStripButtonShowSelected.Name = "toolStripButtonShowSelected";
			toolStripButtonShowSelected.Click += toolStripButtonShowSelected_Click;
			// 
			// toolStripButtonIncFont
			// 
			toolStripButtonIncFont.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonIncFont.Image = Resources.IncreaseFontImage;
			resources.ApplyResources(toolStripButtonIncFont, "toolStripButtonIncFont");
			toolStripButtonIncFont.MergeIndex = 5;
			toolStripButtonIncFont.Name = "toolStripButtonIncFont";
			toolStripButtonIncFont.Click += toolStripButtonIncFont_Click;
			// 
			// toolStripButtonDecFont
			// 
			toolStripButtonDecFont.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonDecFont.Image = Resources.DecreaseFontImage;
			resources.ApplyResources(toolStripButtonDecFont, "toolStripButtonDecFont");
			toolStripButtonDecFont.MergeIndex = 6;
			toolStripButtonDecFont.Name = "toolStripButtonDecFont";
			toolStripButtonDecFont.Click += toolStripButtonDecFont_Click;
			// 
			// toolStripButtonSaveMeasures
			// 
			toolStripButtonSaveMeasures.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonSaveMeasures.Image = Resources.MeasMonitorImage;
			resources.ApplyResources(toolStripButtonSaveMeasures, "toolStripButtonSaveMeasures");
			toolStripButtonSaveMeasures.Name = "toolStripButtonSaveMeasures";
			toolStripButtonSaveMeasures.Click += toolStripButtonSaveMeasures_Click;
			// 
			// statusStrip
			// 
			statusStrip.Items.AddRange(new ToolStripItem[] {toolStripStatusLabel});
			resources.ApplyResources(statusStrip, "statusStrip");
			statusStrip.Name = "statusStrip";
			// 
			// toolStripStatusLabel
			// 
			toolStripStatusLabel.Name = "toolStripStatusLabel";
			resources.ApplyResources(toolStripStatusLabel, "toolStripStatusLabel");
			// 
			// AnalogueMeasuresForm2
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(listViewMeasures);
			Controls.Add(statusStrip);
			Controls.Add(toolStripAnMeas);
			KeyPreview = true;
			Name = "AnalogueMeasuresForm2";
			TabText = Resources.AnalogueMeasuresForm2_InitializeComponent_Аналоговые_величины;
			FormClosing += AnalogueMeasuresForm_FormClosing;
			Enter += AnalogueMeasuresForm_Enter;
			KeyDown += AnalogueMeasuresForm2_KeyDown;
			Leave += AnalogueMeasuresForm_Leave;
			toolStripAnMeas.ResumeLayout(false);
			toolStripAnMeas.PerformLayout();
			statusStrip.ResumeLayout(false);
			statusStrip.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
