/*
 * Shows, for one switch, a grid of how many switch-offs or switch-ons each phase counted at each
 * current threshold, and turns that grid into text reports. The Switch setter builds the columns
 * (currents, then one per phase) and a first row of phase names, and copies that layout into an
 * off-screen grid. RefreshTable and RefreshTestTable then add the threshold rows, a thin black
 * separator row and a bold totals row. The terminal's test mode decides which grid gets the test
 * counts: the visible one when it is on, the off-screen one otherwise. RefreshData and
 * RefreshTestData only rewrite values within that layout, so a full refresh must run before them,
 * while CellPainting draws the phase headers as one centred caption.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Melrevio.ARMLib.Switch;
using Melrevio.Common.Properties;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.UUtils;


namespace Melrevio.ARMForms.Controls
{
	public partial class SwitchTable : UserControl
	{
		#region Constants

		private const int CurrentsColIndex = 0;
		private const int FirstPhaseColIndex = 1;
		private const int PhaseTitleRowIndex = 0;

		#endregion

		#region Properties

		/// <summary>
		/// Off-screen grid that is never added to Controls. The Switch setter builds it with the
		/// same columns and title row as dataGridView. It receives the test counts when test mode
		/// is off, and GetTestModeReport formats it. It stays null until a non-null switch is
		/// assigned.
		/// </summary>
		private DataGridView TestGridVirtual;

		public string Title
		{
			get { return collapsablePanel.Title; }
			set
			{
				// Skips the assignment when the text is unchanged.
				if (!collapsablePanel.Title.Equals(value))
					collapsablePanel.Title = value;
			}
		}

		SwitchTableInfoType m_SwitchTableType = SwitchTableInfoType.Off;
		public SwitchTableInfoType SwitchTableType
		{
			get { return m_SwitchTableType; }
			set
			{
				// On a change, only the rows and the column 0 header are refreshed, and only when
				// a switch is present. The columns themselves are created by the Switch setter
				// from the type in force at that moment, which is why the constructor sets the
				// type first.
				if (m_SwitchTableType != value)
				{
					m_SwitchTableType = value;
					if (m_DeviceSwitch != null)
					{
						RefreshTable();
						// The test refresh runs after the normal one so that, in test mode, the
						// visible grid ends up showing test counts rather than the normal ones.
						RefreshTestTable();
					}
				}
			}
		}

		/// <summary>
		/// The switch whose tables and phases are displayed; it is null until one is assigned.
		/// </summary>
		ArmDeviceSwitch m_DeviceSwitch;
		public ArmDeviceSwitch Switch
		{
			get
			{
				return m_DeviceSwitch;
			}
			set
			{
				// Assigning the same switch again does nothing. Assigning null leaves the previous
				// rows and columns on screen.
				if (m_DeviceSwitch != value)
				{
					m_DeviceSwitch = value;
					if (m_DeviceSwitch != null)
					{
						dataGridView.Rows.Clear();
						dataGridView.Columns.Clear();
						string columnName = Resources.Melrevio_ARM_SwitchOffCount;
						switch (SwitchTableType)
						{
							case SwitchTableInfoType.Off:
								// Column 0 holds the current thresholds. Sorting is turned off
								// because later code finds rows by position: title, data,
								// separator, totals.
								int firstRow = dataGridView.Columns.Add(Resources.Melrevio_ARM_SwitchOffCurrents, Resources.Melrevio_ARM_SwitchOffCurrents);
								dataGridView.Columns[firstRow].SortMode = DataGridViewColumnSortMode.NotSortable;
								columnName = Resources.Melrevio_ARM_SwitchOffCount;
								break;
							case SwitchTableInfoType.On:
								int secondRow = dataGridView.Columns.Add(Resources.Melrevio_ARM_SwitchOnCurrents, Resources.Melrevio_ARM_SwitchOnCurrents);
								dataGridView.Columns[secondRow].SortMode = DataGridViewColumnSortMode.NotSortable;
								columnName = Resources.Melrevio_ARM_SwitchOnCount;
								break;
						}
						// Row 0 is the phase title row. It is added with four blank values, and
						// its phase cells are overwritten in the loop below; data rows follow from
						// index 1.
						int currentRow = dataGridView.Rows.Add(new[] { string.Empty, string.Empty, string.Empty, string.Empty });
						for (int i = 0; i < m_DeviceSwitch.CZGSwitchPhases.Count; i++)
						{
							// Adds one count column per phase, all with the same header text,
							// which CellPainting draws once across them. Example: three phases
							// give columns 1 to 3, and row 0 cells 1 to 3 get the phase-name
							// prefix plus each phase's name.
							int column = dataGridView.Columns.Add(columnName, columnName);
							dataGridView.Columns[column].SortMode = DataGridViewColumnSortMode.NotSortable;
							dataGridView.Rows[currentRow].Cells[i + 1].Value = Resources.Melrevio_ARM_SwitchPhaseName + m_DeviceSwitch.CZGSwitchPhases[i].SwitchPhase.Name;
						}

						//Создадим аналог DataGridView в для симуляции
						TestGridVirtual = new DataGridView { AllowUserToAddRows = false, AllowUserToDeleteRows = false };

						// Columns are cloned for their settings. Rows are cloned next and their
						// cell values copied one by one, so the off-screen grid starts with the
						// same title row.
						foreach (DataGridViewColumn item in dataGridView.Columns)
							TestGridVirtual.Columns.Add((DataGridViewColumn)item.Clone());
						TestGridVirtual.Rows.Clear();

						foreach (DataGridViewRow item in dataGridView.Rows)
						{
							int row = TestGridVirtual.Rows.Add((DataGridViewRow)item.Clone());
							for (int i = 0; i < item.Cells.Count; i++)
								TestGridVirtual.Rows[row].Cells[i].Value = item.Cells[i].Value;
						}



						RefreshTable();
						RefreshTestTable();
					}
				}
			}
		}

		/// <summary>
		/// The getter lists every column width in column index order. The setter ignores null,
		/// applies widths by index and skips entries beyond the column count. Example: [120, 60] on
		/// a four-column grid sets only columns 0 and 1.
		/// </summary>
		public List<int> ColWidthes
		{
			get
			{
				List<int> widthes = new List<int>();
				for (int i = 0; i < dataGridView.Columns.Count; i++)
					widthes.Add(dataGridView.Columns[i].Width);
				return widthes;
			}
			set
			{
				if (value != null)
				{
					for (int i = 0; i < value.Count; i++)
					{
						if (dataGridView.Columns.Count > i)
							dataGridView.Columns[i].Width = value[i];
					}
				}
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// Pairs the private inner grid with the original column event, so a listener can see which
		/// grid and which column changed.
		/// </summary>
		public class DataGridColumnResizeEventArgs
		{
			public DataGridViewColumnEventArgs DGVColumnEventArgs;
			public DataGridView DataGridV;

			public DataGridColumnResizeEventArgs(DataGridView dataGridV, DataGridViewColumnEventArgs dGVColumnEventArgs)
			{
				DataGridV = dataGridV;
				DGVColumnEventArgs = dGVColumnEventArgs;
			}
		}

		public delegate void DataGridColumnResizeEventHandler(object sender, DataGridColumnResizeEventArgs e);
		/// <summary>
		/// Raised from ColumnWidthChanged with this control as the sender.
		/// </summary>
		public event DataGridColumnResizeEventHandler DataGridColumnResizeHandler = null;

		#endregion

		#region Constructors

		/// <summary>
		/// The type is set before Switch so that the Switch setter builds its columns for the
		/// requested type. Because Switch is still null at that point, setting the type triggers no
		/// refresh.
		/// </summary>
		public SwitchTable(ArmDeviceSwitch deviceSwitch, SwitchTableInfoType type)
		{
			InitializeComponent();
			
			SwitchTableType = type;
			Switch = deviceSwitch;
			// A panel resize, such as a collapse, re-fits this control's height. The designer
			// already hooks the control's own Resize to the same handler.
			collapsablePanel.Resize += collapsablePanel_Resize;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Rebuilds the visible grid's rows from the live normal counts: one row per entry of the
		/// switch's off or on table, then a 5-pixel black separator, then a bold totals row, and
		/// finally re-fits the heights. Example, starting from the title row alone with three table
		/// entries: rows 1–3 hold data, row 4 is the separator and row 5 holds the totals.
		/// </summary>
		void RefreshTable()
		{
			//Раз таблица обновляется, зачистим её первым делом
			while (dataGridView.Rows.Count > 2)
				dataGridView.Rows.RemoveAt(2);
			
			if (m_DeviceSwitch == null)
				return;
			
			switch (SwitchTableType)
			{
				case SwitchTableInfoType.Off:
					// Primary switches get the alternate caption; the threshold formula below
					// depends on the same flag.
					dataGridView.Columns[0].HeaderText = m_DeviceSwitch.IsPrimary? Resources.Melrevio_ARM_SwitchOffCurrentsK : Resources.Melrevio_ARM_SwitchOffCurrents;
					for (int i = 0; i < m_DeviceSwitch.CZGSwitch.SwitchTableOff.Count; i++)
					{
						// Threshold text uses four decimals. For a primary switch whose first
						// phase has at least one vector, it is the table value times 1000 divided
						// by that vector's Transformation; otherwise it is the raw value. Example:
						// value 5 with Transformation 200 gives 5000 / 200 = 25, shown as 25.0000.
						// The three "0" entries are placeholders that the per-phase loop
						// overwrites.
						int currentRow = dataGridView.Rows.Add(new[] { string.Format("{0:F4}", (m_DeviceSwitch.IsPrimary) &&
							m_DeviceSwitch.CZGSwitchPhases[0].SwitchPhase.SwitchVectors.Count > 0? (m_DeviceSwitch.CZGSwitch.SwitchTableOff[i].SwitchValue * 1000) / m_DeviceSwitch.CZGSwitchPhases[0].SwitchPhase.SwitchVectors[0].Transformation : m_DeviceSwitch.CZGSwitch.SwitchTableOff[i].SwitchValue), "0", "0", "0" });
						// Cell j+1 takes phase j's count for threshold i, so each phase's count
						// list needs at least as many entries as the switch table.
						for (int j = 0; j < m_DeviceSwitch.CZGSwitchPhases.Count; j++)
							dataGridView.Rows[currentRow].Cells[j + 1].Value = m_DeviceSwitch.CZGSwitchPhases[j].SwitchOffCounts[i].ToString();
					}
					{
						// Thin black row between the data and the totals. FontChanged relies on it
						// being the second-to-last row.
						int currentRow = dataGridView.Rows.Add(new[] { string.Empty, string.Empty, string.Empty, string.Empty });
						dataGridView.Rows[currentRow].DefaultCellStyle.BackColor = Color.Black;
						dataGridView.Rows[currentRow].Height = 5;
					}
					{
						// Totals row, added last; FontChanged re-bolds whatever row is last.
						int currentRow = dataGridView.Rows.Add(new[] { Resources.Melrevio_ARM_SwitchTotalOffs, "0", "0", "0" });
						dataGridView.Rows[currentRow].DefaultCellStyle.Font = new Font(dataGridView.Font, FontStyle.Bold);
						for (int i = 0; i < m_DeviceSwitch.CZGSwitchPhases.Count; i++)
							dataGridView.Rows[currentRow].Cells[i + 1].Value = m_DeviceSwitch.CZGSwitchPhases[i].SwitchOffCount.ToString();
					}
					break;
				case SwitchTableInfoType.On:
					// Same layout as the off branch, using the on table, on counts and on
					// captions.
					dataGridView.Columns[0].HeaderText = m_DeviceSwitch.IsPrimary ? Resources.Melrevio_ARM_SwitchOnCurrentsK : Resources.Melrevio_ARM_SwitchOnCurrents;
					for (int i = 0; i < m_DeviceSwitch.CZGSwitch.SwitchTableOn.Count; i++)
					{
						int currentRow = dataGridView.Rows.Add(new[] { string.Format("{0:F4}", (m_DeviceSwitch.IsPrimary) &&
							m_DeviceSwitch.CZGSwitchPhases[0].SwitchPhase.SwitchVectors.Count > 0 ? (m_DeviceSwitch.CZGSwitch.SwitchTableOn[i].SwitchValue * 1000) / m_DeviceSwitch.CZGSwitchPhases[0].SwitchPhase.SwitchVectors[0].Transformation : m_DeviceSwitch.CZGSwitch.SwitchTableOn[i].SwitchValue), "0", "0", "0" });
						for (int j = 0; j < m_DeviceSwitch.CZGSwitchPhases.Count; j++)
							dataGridView.Rows[currentRow].Cells[j + 1].Value = m_DeviceSwitch.CZGSwitchPhases[j].SwitchOnCounts[i].ToString();
					}
					{
						int currentRow = dataGridView.Rows.Add(new[] { string.Empty, string.Empty, string.Empty, string.Empty });
						dataGridView.Rows[currentRow].DefaultCellStyle.BackColor = Color.Black;
						dataGridView.Rows[currentRow].Height = 5;
					}
					{
						int currentRow = dataGridView.Rows.Add(new[] { Resources.Melrevio_ARM_SwitchTotalOns, "0", "0", "0" });
						dataGridView.Rows[currentRow].DefaultCellStyle.Font = new Font(dataGridView.Font, FontStyle.Bold);
						for (int i = 0; i < m_DeviceSwitch.CZGSwitchPhases.Count; i++)
							dataGridView.Rows[currentRow].Cells[i + 1].Value = m_DeviceSwitch.CZGSwitchPhases[i].SwitchOnCount.ToString();
					}
					break;
			}
			// Sizes innermost first (grid, then panel, then control), so each outer preferred
			// height is read after its content has been resized.
			dataGridView.Height = dataGridView.PreferredSize.Height;
			collapsablePanel.CollapsableHeight = collapsablePanel.PreferredSize.Height;
			Height = PreferredSize.Height;
		}

		/// <summary>
		/// Rewrites values in place without adding rows. It needs a non-null switch and the layout
		/// built by RefreshTable for a table of the same length; otherwise the row indexing fails.
		/// Entry i sits at row i+1, just after the title row.
		/// </summary>
		public void RefreshData()
		{
			switch (SwitchTableType)
			{
				case SwitchTableInfoType.Off:
					dataGridView.Columns[0].HeaderText = m_DeviceSwitch.IsPrimary ? Resources.Melrevio_ARM_SwitchOffCurrentsK : Resources.Melrevio_ARM_SwitchOffCurrents;
					for (int i = 0; i < m_DeviceSwitch.CZGSwitch.SwitchTableOff.Count; i++)
					{
						dataGridView.Rows[i + 1].Cells[0].Value = string.Format("{0:F4}", (m_DeviceSwitch.IsPrimary) &&
							m_DeviceSwitch.CZGSwitchPhases[0].SwitchPhase.SwitchVectors.Count > 0 ? (m_DeviceSwitch.CZGSwitch.SwitchTableOff[i].SwitchValue * 1000) / m_DeviceSwitch.CZGSwitchPhases[0].SwitchPhase.SwitchVectors[0].Transformation : m_DeviceSwitch.CZGSwitch.SwitchTableOff[i].SwitchValue);
						for (int j = 0; j < m_DeviceSwitch.CZGSwitchPhases.Count; j++)
							dataGridView.Rows[i + 1].Cells[j + 1].Value = m_DeviceSwitch.CZGSwitchPhases[j].SwitchOffCounts[i].ToString();
					}
					{
						// Skips the separator. With four entries, data fills rows 1–4, the
						// separator is row 5 and the totals are at 4 + 1 + 1 = 6.
						int currentRow = m_DeviceSwitch.CZGSwitch.SwitchTableOff.Count + 1 + 1;
						for (int i = 0; i < m_DeviceSwitch.CZGSwitchPhases.Count; i++)
							dataGridView.Rows[currentRow].Cells[i + 1].Value = m_DeviceSwitch.CZGSwitchPhases[i].SwitchOffCount.ToString();
					}
					break;
				case SwitchTableInfoType.On:
					dataGridView.Columns[0].HeaderText = m_DeviceSwitch.IsPrimary ? Resources.Melrevio_ARM_SwitchOnCurrentsK : Resources.Melrevio_ARM_SwitchOnCurrents;
					for (int i = 0; i < m_DeviceSwitch.CZGSwitch.SwitchTableOn.Count; i++)
					{
						dataGridView.Rows[i + 1].Cells[0].Value = string.Format("{0:F4}", (m_DeviceSwitch.IsPrimary) &&
							m_DeviceSwitch.CZGSwitchPhases[0].SwitchPhase.SwitchVectors.Count > 0 ? (m_DeviceSwitch.CZGSwitch.SwitchTableOn[i].SwitchValue * 1000) / m_DeviceSwitch.CZGSwitchPhases[0].SwitchPhase.SwitchVectors[0].Transformation : m_DeviceSwitch.CZGSwitch.SwitchTableOn[i].SwitchValue); 
						for (int j = 0; j < m_DeviceSwitch.CZGSwitchPhases.Count; j++)
							dataGridView.Rows[i + 1].Cells[j + 1].Value = m_DeviceSwitch.CZGSwitchPhases[j].SwitchOnCounts[i].ToString();
					}
					{
						int currentRow = m_DeviceSwitch.CZGSwitch.SwitchTableOn.Count + 1 + 1;
						for (int i = 0; i < m_DeviceSwitch.CZGSwitchPhases.Count; i++)
							dataGridView.Rows[currentRow].Cells[i + 1].Value = m_DeviceSwitch.CZGSwitchPhases[i].SwitchOnCount.ToString();
					}
					break;
			}
		}

		public Image GetImage()
		{
			// Passes only the grid, not the panel with its title, to the image helper.
			return ControlUtils.GetControlImage(dataGridView, true);
		}

		public string GetReportStrings()
		{
			// Formats the visible grid, so the report reads the normal count lists rather than the
			// test ones.
			return GetReportStrings(this.dataGridView);
		}
		
		/// <summary>
		/// Builds two text tables from the same grid and returns the start-switch table followed by
		/// the count table, each under a title line with the switch name. Cell text comes from the
		/// grid, but phase cells in data rows and in the last row are replaced with values read
		/// from the switch phases. The test lists are used only when grid is TestGridVirtual.
		/// </summary>
		public string GetReportStrings(DataGridView grid)
		{
			bool isTestView = grid == TestGridVirtual;
			string result = string.Empty;
			switch (SwitchTableType)
			{
				case SwitchTableInfoType.Off:
					result += Environment.NewLine + Resources.Melrevio_ARM_SwitchResCurrOffTable + " " + Switch.CZGSwitch.Name + Environment.NewLine;
					break;
				case SwitchTableInfoType.On:
					result += Environment.NewLine + Resources.Melrevio_ARM_SwitchResCurrOnTable + " " + Switch.CZGSwitch.Name + Environment.NewLine;
					break;
			}
			List<int> colWidths = new List<int>();
			for (int i = 0; i < grid.Columns.Count; i++)
			{
				// A column's width is the longest of its header and cell texts, plus one. Example:
				// a 7-character header and a longest cell of "12.5000" give a width of 8.
				colWidths.Add(grid.Columns[i].HeaderText != null ? grid.Columns[i].HeaderText.Length : 0);
				for (int j = 0; j < grid.Rows.Count; j++)
					if (grid.Rows[j].Cells[i].Value != null && grid.Rows[j].Cells[i].Value.ToString().Length > colWidths[i])
						colWidths[i] = grid.Rows[j].Cells[i].Value.ToString().Length;
				colWidths[i]++;
			}
			string line = "+";
			string header = "|";
			int headersWidth = 0;
			// Span of the merged phase caption: the phase column widths plus one for each bar
			// between them. Example: three phase columns 6 wide give 18 + (4 - 2) = 20, which is
			// exactly three cells and their two inner bars.
			for (int i = 1; i < grid.Columns.Count; i++)
				headersWidth += colWidths[i];
			headersWidth += grid.Columns.Count - 2;
			string phaseName = string.Empty;
			// Draws the border segment for every column. The header row prints column 0's text
			// normally and keeps only the last phase header, which is printed once across all
			// phase columns.
			for (int i = 0; i < grid.Columns.Count; i++)
				if (colWidths[i] > 0)
				{
					line += "-".PadRight(colWidths[i], '-') + "+";
					string header1 = grid.Columns[i].HeaderText ?? string.Empty;
					if (i < 1)
						header += header1.PadRight(colWidths[i], ' ') + "|";
					else
						phaseName = header1;
				}
				else
				{
					line += "+";
					if (i < 1)
						header += "|";
				}
			// Centres the caption: pad on the left to the span minus half the free space, then pad
			// on the right to the full span. Example: a span of 20 and a 5-character caption give
			// (20 - 5) / 2 = 7, so PadLeft(13) adds 8 leading spaces and PadRight adds 7 trailing
			// ones.
			phaseName = phaseName.PadLeft(headersWidth - (headersWidth - phaseName.Length) / 2, ' ');
			header += phaseName.PadRight(headersWidth, ' ') + "|";
			result += line + Environment.NewLine + header + Environment.NewLine;
			// Each row is preceded by a border line, so the title, data, separator and totals rows
			// each sit in their own box; the closing line is added after the loop.
			for (int i = 0; i < grid.Rows.Count; i++)
			{
				string line1 = "|";
				for (int j = 0; j < grid.Columns.Count; j++)
					if (colWidths[j] > 0)
					{
						string row = grid.Rows[i].Cells[j].Value != null ? grid.Rows[i].Cells[j].Value.ToString() : string.Empty;
						// In phase columns of data rows, the grid text is replaced by the count
						// for threshold i-1 (row 0 holds titles). This applies only while i-1 is
						// within that phase's start-switch list for the current type. Test counts
						// are used for the off-screen grid.
						if (j > 0 && i > 0 && ((SwitchTableType == SwitchTableInfoType.Off && i - 1 < m_DeviceSwitch.CZGSwitchPhases[j - 1].SwitchPhase.SwitchStartSwitchesOff.Count)
							|| ((SwitchTableType == SwitchTableInfoType.On && i - 1 < m_DeviceSwitch.CZGSwitchPhases[j - 1].SwitchPhase.SwitchStartSwitchesOn.Count))))
							switch (SwitchTableType)
							{
								case SwitchTableInfoType.Off:
									row = (!isTestView ? m_DeviceSwitch.CZGSwitchPhases[j-1].SwitchOffCounts[i-1] : m_DeviceSwitch.CZGSwitchPhases[j-1].TestSwitchOffCounts[i-1]).ToString();
									break;
								case SwitchTableInfoType.On:
									row = (!isTestView ? m_DeviceSwitch.CZGSwitchPhases[j-1].SwitchOnCounts[i-1] : m_DeviceSwitch.CZGSwitchPhases[j-1].TestSwitchOnCounts[i-1]).ToString();
									break;
							}
						else if (j > 0 && i == grid.RowCount - 1)
						{
							switch (SwitchTableType)
							{
								case SwitchTableInfoType.Off:
									row = isTestView ? m_DeviceSwitch.CZGSwitchPhases[j-1].TestSwitchOffCount.ToString() : m_DeviceSwitch.CZGSwitchPhases[j-1].SwitchOffCount.ToString();
									break;
								case SwitchTableInfoType.On:
									row = isTestView ? m_DeviceSwitch.CZGSwitchPhases[j-1].TestSwitchOnCount.ToString() : m_DeviceSwitch.CZGSwitchPhases[j-1].SwitchOnCount.ToString();
									break;
							}
						}
						line1 += row.PadRight(colWidths[j], ' ') + "|";
					}
					else
						line1 += "|";
				result += line + Environment.NewLine + line1 + Environment.NewLine;
			}
			result += line + Environment.NewLine;
			// Sets the count table aside; the start-switch table built next goes in front of it.
			string tableReport = result;
			result = string.Empty;
			switch (SwitchTableType)
			{
				case SwitchTableInfoType.Off:
					result += Environment.NewLine + Resources.Melrevio_ARM_SwitchResStartOffTable + " " + Switch.CZGSwitch.Name + Environment.NewLine;
					break;
				case SwitchTableInfoType.On:
					result += Environment.NewLine + Resources.Melrevio_ARM_SwitchResStartOnTable + " " + Switch.CZGSwitch.Name + Environment.NewLine;
					break;
			}
			// Widths are recomputed from the same grid text, so both tables share the same column
			// widths; these widths are measured from the cell text, not from the values
			// substituted into the rows.
			colWidths.Clear();
			for (int i = 0; i < grid.Columns.Count; i++)
			{
				colWidths.Add(grid.Columns[i].HeaderText != null ? grid.Columns[i].HeaderText.Length : 0);
				for (int j = 0; j < grid.Rows.Count; j++)
					if (grid.Rows[j].Cells[i].Value != null && grid.Rows[j].Cells[i].Value.ToString().Length > colWidths[i])
						colWidths[i] = grid.Rows[j].Cells[i].Value.ToString().Length;
				colWidths[i]++;
			}
			line = "+";
			header = "|";
			headersWidth = 0;
			for (int i = 1; i < grid.Columns.Count; i++)
				headersWidth += colWidths[i];
			headersWidth += grid.Columns.Count - 2;
			phaseName = string.Empty;
			for (int i = 0; i < grid.Columns.Count; i++)
				if (colWidths[i] > 0)
				{
					line += "-".PadRight(colWidths[i], '-') + "+";
					string header1 = grid.Columns[i].HeaderText ?? string.Empty;
					if (i < 1)
						header += header1.PadRight(colWidths[i], ' ') + "|";
					else
						phaseName = header1;
				}
				else
				{
					line += "+";
					if (i < 1)
					header += "|";
				}
			phaseName = phaseName.PadLeft(headersWidth - (headersWidth - phaseName.Length) / 2, ' ');
			header += phaseName.PadRight(headersWidth, ' ') + "|";
			result += line + Environment.NewLine + header + Environment.NewLine;
			for (int i = 0; i < grid.Rows.Count; i++)
			{
				string line1 = "|";
				for (int j = 0; j < grid.Columns.Count; j++)
					if (colWidths[j] > 0)
					{
						string row = grid.Rows[i].Cells[j].Value != null ? grid.Rows[i].Cells[j].Value.ToString() : string.Empty;
						// Same position rule as in the count table, but cells take the
						// start-switch entries themselves and the last row takes the start totals;
						// there is no test variant.
						if (j > 0 && i > 0 && ((SwitchTableType == SwitchTableInfoType.Off && i - 1 < m_DeviceSwitch.CZGSwitchPhases[j - 1].SwitchPhase.SwitchStartSwitchesOff.Count)
							|| SwitchTableType == SwitchTableInfoType.On && (i - 1 < m_DeviceSwitch.CZGSwitchPhases[j-1].SwitchPhase.SwitchStartSwitchesOn.Count)))
							switch (SwitchTableType)
							{
								case SwitchTableInfoType.Off:
									row = m_DeviceSwitch.CZGSwitchPhases[j - 1].SwitchPhase.SwitchStartSwitchesOff[i - 1].ToString();
									break;
								case SwitchTableInfoType.On:
									row = m_DeviceSwitch.CZGSwitchPhases[j - 1].SwitchPhase.SwitchStartSwitchesOn[i - 1].ToString();
									break;
							}
						else if (j > 0 && i == grid.RowCount - 1)
						{
							switch (SwitchTableType)
							{
								case SwitchTableInfoType.Off:
									row = m_DeviceSwitch.CZGSwitchPhases[j - 1].StartSwitchOffCount.ToString();
									break;
								case SwitchTableInfoType.On:
									row = m_DeviceSwitch.CZGSwitchPhases[j - 1].StartSwitchOnCount.ToString();
									break;
							}
						}
						line1 += row.PadRight(colWidths[j], ' ') + "|";
					}
					else
						line1 += "|";
				result += line + Environment.NewLine + line1 + Environment.NewLine;
			}
			result += line + Environment.NewLine;
			// Start-switch table first, count table after it.
			result += tableReport;
			return result;
		}

		/// <summary>
		/// Re-fits the height whenever the panel or the control resizes; assigning a height that is
		/// already current raises no further Resize.
		/// </summary>
		void collapsablePanel_Resize(object sender, EventArgs e)
		{
			Height = PreferredSize.Height;
		}

		void dataGridView_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
		{
			OnDataGridColumnResize(new DataGridColumnResizeEventArgs(dataGridView, e));
		}

		/// <summary>
		/// Notifies listeners first, then repaints column 1, because the merged phase header is
		/// drawn from column 1's bounds and its width depends on every phase column.
		/// </summary>
		void OnDataGridColumnResize(DataGridColumnResizeEventArgs e)
		{
			if (DataGridColumnResizeHandler != null)
				DataGridColumnResizeHandler(this, e);
			if (dataGridView.RowCount > 0)
				dataGridView.InvalidateColumn(1);
		}

		/// <summary>
		/// Rows have fixed heights. AllCells autosizing is switched on briefly to measure them at
		/// the new font, the measured heights are recorded, and they are set back explicitly once
		/// autosizing is off. The separator, second to last, is then forced back to 5 pixels. This
		/// needs at least two rows, with the totals row last.
		/// </summary>
		private void SwitchTable_FontChanged(object sender, EventArgs e)
		{
			// The totals row's bold font is rebuilt from the new grid font, because an explicit
			// row font does not follow the grid's font.
			dataGridView.Rows[dataGridView.Rows.Count - 1].DefaultCellStyle.Font = new Font(dataGridView.Font, FontStyle.Bold);
			dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
			List<int> heights = new List<int>();
			for (int i = 0; i < dataGridView.Rows.Count; i++)
				heights.Add(dataGridView.Rows[i].Height);
			dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
			for (int i = 0; i < dataGridView.Rows.Count; i++)
				dataGridView.Rows[i].Height = heights[i];
			dataGridView.Rows[dataGridView.Rows.Count - 2].Height = 5;
		}

		/// <summary>
		/// Fills each cell with its background first. Column header cells of the phase columns
		/// (RowIndex -1) are painted as one merged header: the rectangle starts at column 1's
		/// header, is widened to the sum of all phase column widths, and gets column 1's header
		/// text centred and a border. Example: phase widths of 80, 90 and 100 give a 270-pixel
		/// caption. Other cells fall back to default painting.
		/// </summary>
		void dataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			ClearCell(e.Graphics, e.CellBounds, e.CellStyle.BackColor);
			if ((e.ColumnIndex >= 1) && (e.ColumnIndex <= 1 + m_DeviceSwitch.CZGSwitchPhases.Count) && (e.RowIndex == -1))
			{
				Rectangle cellBounds = dataGridView.GetCellDisplayRectangle(1, e.RowIndex, false);
				int width = m_DeviceSwitch.CZGSwitchPhases.Select((t, i) => dataGridView.GetCellDisplayRectangle(1 + i, e.RowIndex, false).Width).Sum();
				cellBounds.Width = width;
				string text = dataGridView.Columns[1].HeaderText ?? string.Empty;
				DrawHorizontalTextInCellCenter(e.Graphics, text, cellBounds, e.CellStyle.Font, e.CellStyle.ForeColor);
				DrawCellGrid(e.Graphics, cellBounds, dataGridView.GridColor, 1);
				e.Handled = true;
			}
			else
				e.Handled = false;
		}

		private void dataGridView_CellStateChanged(object sender, DataGridViewCellStateChangedEventArgs e)
		{
			// A change in a cell's state repaints its whole row and column.
			dataGridView.InvalidateRow(e.Cell.RowIndex);
			dataGridView.InvalidateColumn(e.Cell.ColumnIndex);
		}

		private void dataGridView_SelectionChanged(object sender, EventArgs e)
		{
			// A selection change repaints column 1 so the merged phase header is redrawn; this is
			// skipped when the grid has no rows.
			if (dataGridView.RowCount > 0)
				dataGridView.InvalidateColumn(1);
		}

		private static void ClearCell(Graphics g, Rectangle cellBounds, Color backColor)
		{
			using (Brush b = new SolidBrush(backColor))
				g.FillRectangle(b, cellBounds);
		}

		private static void DrawCellGrid(Graphics g, Rectangle cellBounds, Color gridColor, int width)
		{
			// Width and height are reduced by one because DrawRectangle covers one pixel past the
			// given size, which keeps the border inside the cell.
			using (Pen p = new Pen(gridColor, width))
				g.DrawRectangle(p, cellBounds.Left, cellBounds.Top, cellBounds.Width - 1, cellBounds.Height - 1);
		}

		/// <summary>
		/// Centres horizontally on the measured text width and vertically on the font height.
		/// Example: 270-pixel bounds and 60-pixel text start at Left + 105.
		/// </summary>
		private static void DrawHorizontalTextInCellCenter(Graphics g, string text, Rectangle cellBounds, Font font, Color color)
		{
			using (Brush b = new SolidBrush(color))
			{
				SizeF size = g.MeasureString(text, font);
				g.DrawString(text, font, b, cellBounds.Left + (cellBounds.Width - size.Width) / 2, cellBounds.Top + (cellBounds.Height - font.Height) / 2f);
			}
		}

		#endregion

		#region Test Mode Methods

		/// <summary>
		/// Fills test counts into the visible grid when the terminal's test mode is on, or into the
		/// off-screen grid otherwise, using the same layout as RefreshTable. It first removes every
		/// row except the title row. It needs TestGridVirtual to exist, which the Switch setter
		/// ensures before calling it.
		/// </summary>
		private void RefreshTestTable()
		{
			if (m_DeviceSwitch == null)
				return;
			
			//DataGridView для какой по итогу таблицы будем использовать...
			DataGridView testGrid = m_DeviceSwitch.Terminal.SwitchManager.TestMode ? dataGridView : TestGridVirtual;

			//Раз таблица обновляется, зачистим её первым делом
			while (testGrid.Rows.Count > 1)
				testGrid.Rows.RemoveAt(1);

			switch (SwitchTableType)
			{
				case SwitchTableInfoType.Off:
					testGrid.Columns[0].HeaderText = m_DeviceSwitch.IsPrimary ? Resources.Melrevio_ARM_SwitchOffCurrentsK : Resources.Melrevio_ARM_SwitchOffCurrents;
					for (int i = 0; i < m_DeviceSwitch.CZGSwitch.SwitchTableOff.Count; i++)
					{
						int currentRow = testGrid.Rows.Add(new[] { string.Format("{0:F4}", (m_DeviceSwitch.IsPrimary) &&
							m_DeviceSwitch.CZGSwitchPhases[0].SwitchPhase.SwitchVectors.Count > 0 ? (m_DeviceSwitch.CZGSwitch.SwitchTableOff[i].SwitchValue * 1000) / m_DeviceSwitch.CZGSwitchPhases[0].SwitchPhase.SwitchVectors[0].Transformation : m_DeviceSwitch.CZGSwitch.SwitchTableOff[i].SwitchValue), "0", "0", "0" });
						for(int j = 0; j < m_DeviceSwitch.CZGSwitchPhases.Count; j++)
							testGrid.Rows[currentRow].Cells[j + 1].Value = m_DeviceSwitch.CZGSwitchPhases[j].TestSwitchOffCounts[i].ToString();
					}
					{
						int currentRow = testGrid.Rows.Add(new[] { string.Empty, string.Empty, string.Empty, string.Empty });
						testGrid.Rows[currentRow].DefaultCellStyle.BackColor = Color.Black;
						testGrid.Rows[currentRow].Height = 5;
					}
					{
						int currentRow = testGrid.Rows.Add(new[] { Resources.Melrevio_ARM_SwitchTotalOffs, "0", "0", "0" });
						testGrid.Rows[currentRow].DefaultCellStyle.Font = new Font(testGrid.Font, FontStyle.Bold);
						for (int i = 0; i < m_DeviceSwitch.CZGSwitchPhases.Count; i++)
							testGrid.Rows[currentRow].Cells[i + 1].Value = m_DeviceSwitch.CZGSwitchPhases[i].TestSwitchOffCount.ToString();
					}
					break;
				case SwitchTableInfoType.On:
					testGrid.Columns[0].HeaderText = m_DeviceSwitch.IsPrimary ? Resources.Melrevio_ARM_SwitchOnCurrentsK : Resources.Melrevio_ARM_SwitchOnCurrents;
					for (int i = 0; i < m_DeviceSwitch.CZGSwitch.SwitchTableOn.Count; i++)
					{
						int currentRow = testGrid.Rows.Add(new[] { string.Format("{0:F4}", (m_DeviceSwitch.IsPrimary) &&
							m_DeviceSwitch.CZGSwitchPhases[0].SwitchPhase.SwitchVectors.Count > 0 ? (m_DeviceSwitch.CZGSwitch.SwitchTableOn[i].SwitchValue * 1000) / m_DeviceSwitch.CZGSwitchPhases[0].SwitchPhase.SwitchVectors[0].Transformation : m_DeviceSwitch.CZGSwitch.SwitchTableOn[i].SwitchValue), "0", "0", "0" });
						for(int j = 0; j < m_DeviceSwitch.CZGSwitchPhases.Count; j++)
							testGrid.Rows[currentRow].Cells[j + 1].Value = m_DeviceSwitch.CZGSwitchPhases[j].TestSwitchOnCounts[i].ToString();
					}
					{
						int currentRow = testGrid.Rows.Add(new[] { string.Empty, string.Empty, string.Empty, string.Empty });
						testGrid.Rows[currentRow].DefaultCellStyle.BackColor = Color.Black;
						testGrid.Rows[currentRow].Height = 5;
					}
					{
						int currentRow = testGrid.Rows.Add(new[] { Resources.Melrevio_ARM_SwitchTotalOns, "0", "0", "0" });
						testGrid.Rows[currentRow].DefaultCellStyle.Font = new Font(testGrid.Font, FontStyle.Bold);
						for (int i = 0; i < m_DeviceSwitch.CZGSwitchPhases.Count; i++)
							testGrid.Rows[currentRow].Cells[i + 1].Value = m_DeviceSwitch.CZGSwitchPhases[i].TestSwitchOnCount.ToString();
					}
					break;
			}
			// When testGrid is the off-screen grid, the panel and the control are re-fitted around
			// the unchanged visible grid.
			testGrid.Height = testGrid.PreferredSize.Height;
			collapsablePanel.CollapsableHeight = collapsablePanel.PreferredSize.Height;
			Height = PreferredSize.Height;
		}

		/// <summary>
		/// Updates test values in place at the same row positions as RefreshData. It needs a
		/// non-null switch and rows built by RefreshTestTable, and returns early when the chosen
		/// grid has no columns.
		/// </summary>
		public void RefreshTestData()
		{
			//DataGridView для какой по итогу таблицы будем использовать...
			DataGridView testGrid = m_DeviceSwitch.Terminal.SwitchManager.TestMode ? dataGridView : TestGridVirtual;

			if (testGrid.Columns.Count <= 0)
				return;
			switch (SwitchTableType)
			{
				case SwitchTableInfoType.Off:
					testGrid.Columns[0].HeaderText = m_DeviceSwitch.IsPrimary ? Resources.Melrevio_ARM_SwitchOffCurrentsK : Resources.Melrevio_ARM_SwitchOffCurrents;
					for (int i = 0; i < m_DeviceSwitch.CZGSwitch.SwitchTableOff.Count; i++)
					{
						int currentRow = i + 1;
						testGrid.Rows[currentRow].Cells[0].Value = string.Format("{0:F4}", (m_DeviceSwitch.IsPrimary) &&
							m_DeviceSwitch.CZGSwitchPhases[0].SwitchPhase.SwitchVectors.Count > 0 ? (m_DeviceSwitch.CZGSwitch.SwitchTableOff[i].SwitchValue * 1000) / m_DeviceSwitch.CZGSwitchPhases[0].SwitchPhase.SwitchVectors[0].Transformation : m_DeviceSwitch.CZGSwitch.SwitchTableOff[i].SwitchValue);
						for (int j = 0; j < m_DeviceSwitch.CZGSwitchPhases.Count; j++)
							testGrid.Rows[currentRow].Cells[j + 1].Value = m_DeviceSwitch.CZGSwitchPhases[j].TestSwitchOffCounts[i].ToString();
					}
					{
						// Totals sit past the separator: with two entries, data fills rows 1 and
						// 2, the separator is row 3 and the totals are in row 4.
						int currentRow = m_DeviceSwitch.CZGSwitch.SwitchTableOff.Count + 1 + 1;
						for (int i = 0; i < m_DeviceSwitch.CZGSwitchPhases.Count; i++)
							testGrid.Rows[currentRow].Cells[i + 1].Value = m_DeviceSwitch.CZGSwitchPhases[i].TestSwitchOffCount.ToString();
					}
					break;
				case SwitchTableInfoType.On:
					testGrid.Columns[0].HeaderText = m_DeviceSwitch.IsPrimary ? Resources.Melrevio_ARM_SwitchOnCurrentsK : Resources.Melrevio_ARM_SwitchOnCurrents;
					for (int i = 0; i < m_DeviceSwitch.CZGSwitch.SwitchTableOn.Count; i++)
					{
						int currentRow = i + 1;
						testGrid.Rows[currentRow].Cells[0].Value = string.Format("{0:F4}", (m_DeviceSwitch.IsPrimary) &&
							m_DeviceSwitch.CZGSwitchPhases[0].SwitchPhase.SwitchVectors.Count > 0 ? (m_DeviceSwitch.CZGSwitch.SwitchTableOn[i].SwitchValue * 1000) / m_DeviceSwitch.CZGSwitchPhases[0].SwitchPhase.SwitchVectors[0].Transformation : m_DeviceSwitch.CZGSwitch.SwitchTableOn[i].SwitchValue);
						for (int j = 0; j < m_DeviceSwitch.CZGSwitchPhases.Count; j++)
							testGrid.Rows[currentRow].Cells[j + 1].Value = m_DeviceSwitch.CZGSwitchPhases[j].TestSwitchOnCounts[i].ToString();
					}
					{
						int currentRow = m_DeviceSwitch.CZGSwitch.SwitchTableOn.Count + 1 + 1;
						for (int i = 0; i < m_DeviceSwitch.CZGSwitchPhases.Count; i++)
							testGrid.Rows[currentRow].Cells[i + 1].Value = m_DeviceSwitch.CZGSwitchPhases[i].TestSwitchOnCount.ToString();
					}
					break;
			}
		}
		
		public string GetTestModeReport()
		{
			// Refreshes the test values, then formats the off-screen grid, which makes the report
			// read the test count lists.
			RefreshTestData();
			return GetReportStrings(TestGridVirtual);
		}
		#endregion
	}

}
