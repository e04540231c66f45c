/*
 * Shows a switch device's event history in a read-only grid inside a collapsable panel and turns
 * that grid into a plain-text table report. Assigning a non-null DeviceSwitch builds four columns
 * and three trailing rows: a black 5-pixel separator row and two total rows. It also copies them
 * into a second grid that is never shown. RefreshSwitch refills the event rows of the visible grid
 * for the current mode, and GetTestModeReport refills the hidden grid with test events only. Each
 * refresh first removes the rows between the first/last index pair, then inserts new rows above
 * the separator. Resize and row-added handlers keep the control's height equal to its preferred
 * height.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using Melrevio.CZGForms.Controls;
using Melrevio.Switch;
using Melrevio.Common;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.ARMLib.Switch;
using System.Drawing;
using Melrevio.UUtils;

namespace Melrevio.ARMForms.Controls
{
    public partial class SwitchMonReportControl : UserControl
    {
        /// <summary>
        /// Column positions follow the order the DeviceSwitch setter adds them: 0 date, 1 state, 2
        /// on/off time, 3 state duration.
        /// </summary>
        private const int TimeColIndex = 2;
        private const int DurationColIndex = 3;

        /// <summary>
        /// Created in the DeviceSwitch setter and never added to Controls. It holds only the
        /// test-mode rows that GetTestModeReport formats as text.
        /// </summary>
        DataGridView TestGrid;
        #region Fields and Properties

        /// <summary>
        /// Event rows occupy indices m_FirstIndex up to m_LastIndex - 1. The separator is at
        /// m_LastIndex and the totals are at m_LastIndex + 1 and + 2; the test pair tracks the same
        /// layout in TestGrid.
        /// </summary>
        private int m_FirstIndex;
        private int m_LastIndex;
        private int m_TestFirstIndex;
        private int m_TestLastIndex;

        private ArmDeviceSwitch m_DeviceSwitch;
        /// <summary>
        /// The setter writes only when the text differs from the panel's current title.
        /// </summary>
        public string Title
        {
            get { return collapsablePanel.Title; }
            set
            {
                if (!collapsablePanel.Title.Equals(value))
                    collapsablePanel.Title = value;
            }
        }

        /// <summary>
        /// Rebuilds the grid only when a different, non-null switch is assigned. Assigning null
        /// keeps the old rows and columns.
        /// </summary>
        public ArmDeviceSwitch DeviceSwitch
        {
            get { return m_DeviceSwitch; }
            set
            {
                if (m_DeviceSwitch != value)
                {
                    m_DeviceSwitch = value;
                    if (m_DeviceSwitch != null)
                    {
                        dataGridView.Rows.Clear();
                        dataGridView.Columns.Clear();

                        // Sorting is disabled on every column because the report and refresh code
                        // rely on fixed row positions, which a user sort would reorder.
                        int colIdx = dataGridView.Columns.Add(Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchEventDate,
                                                              Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchEventDate);
                        dataGridView.Columns[colIdx].SortMode = DataGridViewColumnSortMode.NotSortable;
                        colIdx = dataGridView.Columns.Add(Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchState,
                                                          Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchState);
                        dataGridView.Columns[colIdx].SortMode = DataGridViewColumnSortMode.NotSortable;
                        colIdx = dataGridView.Columns.Add(Melrevio.Common.Properties.Resources.Melrevio_ARM_TimeOnOff,
                                                          Melrevio.Common.Properties.Resources.Melrevio_ARM_TimeOnOff);
                        dataGridView.Columns[colIdx].SortMode = DataGridViewColumnSortMode.NotSortable;
                        colIdx = dataGridView.Columns.Add(Melrevio.Common.Properties.Resources.Melrevio_ARM_StateDuration,
                                                          Melrevio.Common.Properties.Resources.Melrevio_ARM_StateDuration);
                        dataGridView.Columns[colIdx].SortMode = DataGridViewColumnSortMode.NotSortable;

                        // With no events yet, the separator is row 0 and the off/on totals are
                        // rows 1 and 2. Later event rows are inserted at index 0 upward, which
                        // pushes these three rows down.
                        m_FirstIndex = 0;
                        m_LastIndex = m_FirstIndex;
                        int row = dataGridView.Rows.Add(new object[] {String.Empty, String.Empty, String.Empty, String.Empty, String.Empty});
                        dataGridView.Rows[row].DefaultCellStyle.BackColor = Color.Black;
                        dataGridView.Rows[row].Height = 5;
                        dataGridView.Rows.Add(new object[] { Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchTotalSwitchesOff,
                                                             m_DeviceSwitch.SwitchCountOff });
                        dataGridView.Rows.Add(new object[] { Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchTotalSwitchesOn,
                                                             m_DeviceSwitch.SwitchCountOn });

                        //  Cпециальный грид для тестов.  ///////////////////////////////////////////////////
                        TestGrid = new DataGridView() {AllowUserToAddRows = false, AllowUserToDeleteRows = false};
                        // The columns are cloned first so the copied rows have matching cells to
                        // receive their values.
                        foreach (DataGridViewColumn column in dataGridView.Columns)
                            TestGrid.Columns.Add((DataGridViewColumn) column.Clone());
                        TestGrid.Rows.Clear();
                        foreach (DataGridViewRow row1 in dataGridView.Rows)
                        {
                            // Each cell value is assigned explicitly after cloning the row, so
                            // TestGrid starts with the same separator and total rows as the
                            // visible grid.
                            var rowIndex = TestGrid.Rows.Add((DataGridViewRow) row1.Clone());
                            for (int i = 0; i < row1.Cells.Count; i++)
                                TestGrid.Rows[rowIndex].Cells[i].Value = row1.Cells[i].Value;
                        }
                        // Both grids start with zero event rows, so the test indices mirror the
                        // visible ones.
                        m_TestFirstIndex = m_FirstIndex;
                        m_TestLastIndex = m_LastIndex;
                    }
                }
            }
        }

        /// <summary>
        /// The getter returns widths in column order. The setter ignores a null list and any
        /// entries beyond the current column count, so a saved list of five widths applied to four
        /// columns sets only the first four.
        /// </summary>
        public List<int> ColWidthes
        {
            get
            {
                var ret = new List<int>();
                for (int i = 0; i < dataGridView.Columns.Count; i++) 
                    ret.Add(dataGridView.Columns[i].Width);
                return ret;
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

        /// <summary>
        /// InitializeComponent must run first because both setters touch the designer-created panel
        /// and grid. A null deviceSwitch leaves the grid with no columns or rows.
        /// </summary>
        public SwitchMonReportControl(string title, ArmDeviceSwitch deviceSwitch)
        {
            InitializeComponent();
            DeviceSwitch = deviceSwitch;
            Title = title;
        }

        #region Methods

        /// <summary>
        /// Removes the previous event rows, inserts one row per group of events that share a time,
        /// then updates the totals and resizes the panel. Must only be called after a non-null
        /// switch has set up the trailing rows.
        /// </summary>
        public void RefreshSwitch()
        {
            if (DeviceSwitch != null)
            {
                int c = 0;
                // Repeated RemoveAt at the same index works because each removal shifts the next
                // event row into that spot. For example, with first 0 and last 4, row 0 is removed
                // four times, leaving the separator at row 0.
                if (m_LastIndex > m_FirstIndex)
                    c = m_LastIndex - m_FirstIndex;
                while (c > 0)
                {
                    dataGridView.Rows.RemoveAt(m_FirstIndex);
                    c--;
                }

                m_LastIndex = m_FirstIndex;

                // The TestMode flag selects which events are fetched. The events are then grouped
                // by their shared time, one inner list per row.
                List<SwitchEvent> uniEvents = m_DeviceSwitch.GetUniqueEvents(DeviceSwitch.Terminal.SwitchManager.TestMode);
                List<List<SwitchEvent>> listOfevents = m_DeviceSwitch.GetSwitchEventsPerUniqueTime(uniEvents);
                foreach (List<SwitchEvent> list in listOfevents)
                {
                    // Picks the first event in the group whose state belongs to the current mode.
                    // A group with no such event adds no row.
                    SwitchEvent ev = DeviceSwitch.Terminal.SwitchManager.TestMode
                                         ? list.Find(
                                             delegate (SwitchEvent e)
                                             { return e.State == SwitchState.TestOn || e.State == SwitchState.TestOff || e.State == SwitchState.TestResetPhase; })
                                         : list.Find(
                                             delegate(SwitchEvent e)
                                                 { return(e.State == SwitchState.On || e.State == SwitchState.Off || e.State == SwitchState.ResetPhase); });
                    if (ev != null && list.Count > 0)
                    {
                        // The date comes from the group's first event, formatted day-month-year
                        // with milliseconds padded to three digits, so 7 ms shows as ".007". The
                        // state cell starts as the "off" text until the switch below overwrites
                        // it.
                        dataGridView.Rows.Insert(m_LastIndex, new object[]
                                                              { list[0].Date.ToString("dd-MM-yyyy HH:mm:ss") + "." + list[0].Date.Millisecond.ToString().PadLeft(3, '0'), 
                                                                Melrevio.Common.Properties.Resources.Melrevio_ARM_RegSignalOff, 
                                                                "-", 
                                                                "-", 
                                                                "-" });

                        // On states get a pink row, off states a pale green row, and reset states
                        // the text "Reset" in red.
                        switch (ev.State)
                        {
                            case SwitchState.Unknown:
                                dataGridView.Rows[m_LastIndex].Cells[1].Value = "???";
                                break;
                            case SwitchState.On:
                            case SwitchState.TestOn:
                                dataGridView.Rows[m_LastIndex].Cells[1].Value = Melrevio.Common.Properties.Resources.Melrevio_ARM_RegSignalOn;
                                dataGridView.Rows[m_LastIndex].DefaultCellStyle.BackColor = Color.Pink;
                                break;
                            case SwitchState.Off:
                            case SwitchState.TestOff:
                                dataGridView.Rows[m_LastIndex].Cells[1].Value = Melrevio.Common.Properties.Resources.Melrevio_ARM_RegSignalOff;
                                dataGridView.Rows[m_LastIndex].DefaultCellStyle.BackColor = Color.PaleGreen;
                                break;
                            case SwitchState.ResetPhase:
                            case SwitchState.TestResetPhase:
                                dataGridView.Rows[m_LastIndex].Cells[1].Value = "Reset";
                                dataGridView.Rows[m_LastIndex].DefaultCellStyle.ForeColor = Color.Red;
                                break;
                        }
                        // Time columns are filled only for these two switch versions; other
                        // versions keep the "-" placeholders.
                        if (m_DeviceSwitch.Version == SwitchVersion.Sw_1_0_0_2 || m_DeviceSwitch.Version == SwitchVersion.Sw_1_1_0_0)
                        {
                            // Sums the Duration and StateChangeTime ticks of every event in the
                            // group, and the sums are then divided by the event count to give
                            // averages.
                            long pauseTicks = 0;
                            long durationTicks = 0;
                            foreach (SwitchEvent e in list)
                            {
                                pauseTicks += e.Duration.Ticks;
                                durationTicks += e.StateChangeTime.Ticks;
                            }

                            // The averaged Duration is shown as seconds and milliseconds. For
                            // example, 2.5 s averaged gives a DateTime with second 2 and
                            // millisecond 500, shown as "02.500".
                            var tmpDT = new DateTime(pauseTicks/list.Count);
                            dataGridView.Rows[m_LastIndex].Cells[TimeColIndex].Value = tmpDT.ToString("ss") + "." + tmpDT.Millisecond.ToString().PadLeft(3, '0');

                            // The averaged StateChangeTime is split into whole days from the tick
                            // count, plus hour, minute and second. For 90061 s that passes 1, 1,
                            // 1, 1 to the resource format string.
                            tmpDT = new DateTime(durationTicks/list.Count);
                            dataGridView.Rows[m_LastIndex].Cells[DurationColIndex].Value = String.Format(Melrevio.Common.Properties.Resources.Melrevio_ARM_DateFormat,
                                                                                                         new TimeSpan(tmpDT.Ticks).Days,  tmpDT.Hour, tmpDT.Minute, tmpDT.Second);
                        }
                        m_LastIndex++;
                    }
                }

                // After the loop, m_LastIndex points at the separator, so the off and on totals
                // sit one and two rows below it. Test-mode totals replace the normal ones while
                // the manager is in test mode.
                if (DeviceSwitch.Terminal.SwitchManager.TestMode)
                {
                    dataGridView.Rows[m_LastIndex + 1].Cells[1].Value = DeviceSwitch.TotalTestSwitchCountOff;
                    dataGridView.Rows[m_LastIndex + 2].Cells[1].Value = DeviceSwitch.TotalTestSwitchCountOn;
                }
                else
                {
                    dataGridView.Rows[m_LastIndex + 1].Cells[1].Value = DeviceSwitch.TotalSwitchCountOff;
                    dataGridView.Rows[m_LastIndex + 2].Cells[1].Value = DeviceSwitch.TotalSwitchCountOn;
                }
                // Expanding the panel and taking its preferred height lets all inserted rows show
                // without scrolling inside the panel.
                collapsablePanel.Collapsed = false;
                collapsablePanel.CollapsableHeight = collapsablePanel.PreferredSize.Height;
                Height = PreferredSize.Height;
            }
        }

        /// <summary>
        /// Fits the grid's height to its rows, then fits the control to the grid, so the control
        /// grows as rows are added.
        /// </summary>
        private void dataGridView_Resize(object sender, EventArgs e)
        {
            dataGridView.Height = dataGridView.PreferredSize.Height;
            Height = PreferredSize.Height;
        }
        public Image GetImage()
        {
            return ControlUtils.GetControlImage(dataGridView, true);
        }

        public string GetReportStrings()
        {
            return GetReportStrings(dataGridView);
        }

        /// <summary>
        /// Builds the text report in this order: client config pairs with keys padded to 30
        /// characters, the switch name, one line per phase, then a bordered table of the given
        /// grid's header and rows.
        /// </summary>
        public string GetReportStrings(DataGridView grid)
        {
            string ret = String.Empty;

            foreach (KeyValuePair<string, string> kvp in DeviceSwitch.Terminal.Config.GetClientReport())
                ret += kvp.Key.PadRight(30, ' ') + ": " + kvp.Value + Environment.NewLine;
            ret += Environment.NewLine;

            ret += Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchRepSwitch.Trim()
                + ":".PadRight(30, ' ')
                + DeviceSwitch.CZGSwitch.Name + Environment.NewLine;
            ret += Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchStrDiscreteChanell + Environment.NewLine;
            // Only the first condition of each phase is read. ImosAnalyzing writes "I" plus the
            // parameter index and name, while a None condition throws ArgumentException and aborts
            // the whole report.
            foreach (SwitchPhaseInfo switchPhaseInfo in DeviceSwitch.CZGSwitchPhases)
            {
                ret += (Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchPhaseName + switchPhaseInfo.SwitchPhase.Name + ": ").PadLeft(15, ' ') + " ";
                CZGSwitchCondition condition = switchPhaseInfo.SwitchPhase.SwitchConditions[0];
                if (condition != null)
                {
                    switch (condition.Type)
                    {
                        case SwitchConditionType.None:
                            throw new ArgumentException(
                                Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchThrowNoCond);
                        case SwitchConditionType.ImosAnalyzing:
                            if (condition.Parameters.Any() && condition.Parameters[0] != null)
                            {
                                var conditionParameter = (ICzgImos) condition.Parameters[0];
                                ret += String.Format("I{0} ", conditionParameter.Index) +
                                       conditionParameter.Name + Environment.NewLine;
                            }
                            break;
                    }
                }
            }
            ret += Environment.NewLine;

            // Each column's text width is the longest of its header and every cell's text, plus
            // one for spacing. For example, a 5-letter header with a 7-character longest cell
            // gives 8.
            var widthes = new List<int>();
            for (int colIdx = 0; colIdx < grid.Columns.Count; colIdx++)
            {
                widthes.Add((grid.Columns[colIdx].HeaderText != null) ? grid.Columns[colIdx].HeaderText.Length : 0);
                for (int rowIdx = 0; rowIdx < grid.Rows.Count; rowIdx++)
                {
                    if (grid.Rows[rowIdx].Cells[colIdx].Value != null)
                        if (grid.Rows[rowIdx].Cells[colIdx].Value.ToString().Length > widthes[colIdx])
                            widthes[colIdx] = grid.Rows[rowIdx].Cells[colIdx].Value.ToString().Length;
                }
                widthes[colIdx]++;
            }

            // The border line is "+" plus one run of dashes per column, each closed by "+". The
            // header line pads each header to the same width between "|" characters.
            string topLine = "+";
            string headerLine = "|";
            for (int colIdx = 0; colIdx < grid.Columns.Count; colIdx++)
            {
                if (widthes[colIdx] <= 0)
                {
                    topLine += "+";
                    headerLine += "|";
                }
                else
                {
                    topLine += "-".PadRight(widthes[colIdx], '-') + "+";
                    string gridHeaderText = grid.Columns[colIdx].HeaderText ?? String.Empty;
                    headerLine += (gridHeaderText.PadRight(widthes[colIdx], ' ') + "|");
                }
            }
            ret += topLine + Environment.NewLine + headerLine + Environment.NewLine;

            // Every row is printed beneath a border line. The row third from the end is the grid's
            // separator row, and it prints as a border line plus a blank line instead of cells.
            for (int rowIdx = 0; rowIdx < grid.Rows.Count; rowIdx++)
            {
                string line = "|";
                bool isSeparatingRow = false;
                // With two event rows, RowCount is 5 and row 2 is treated as the separator.
                if (rowIdx == grid.RowCount - 3)
                    isSeparatingRow = true;
                else
                {
                    for (int colIdx = 0; colIdx < grid.Columns.Count; colIdx++)
                    {
                        if (widthes[colIdx] <= 0)
                        {
                            line += "|";
                        }
                        else
                        {
                            string cellString = grid.Rows[rowIdx].Cells[colIdx].Value != null
                                                    ? grid.Rows[rowIdx].Cells[colIdx].Value.ToString()
                                                    : String.Empty;
                            line += (cellString.PadRight(widthes[colIdx], ' ') + "|");
                        }
                    }
                }
                if (isSeparatingRow && rowIdx == grid.RowCount - 3)
                    ret += topLine + Environment.NewLine + Environment.NewLine;
                else
                    ret += (topLine + Environment.NewLine + line + Environment.NewLine);
            }
            // A final border closes the table below the last total row.
            ret += topLine + Environment.NewLine;

            return ret;
        }

        #endregion
        #region Events

        /// <summary>
        /// Expects the three trailing rows to exist, since Rows.Count - 3 addresses the separator.
        /// That row gets a bold font, and its height is forced back to 5 pixels at the end.
        /// </summary>
        private void SwitchReportControl_FontChanged(object sender, EventArgs e)
        {
            dataGridView.Rows[dataGridView.Rows.Count - 3].DefaultCellStyle.Font
                = new Font(dataGridView.Font, FontStyle.Bold);
 
            // AllCells mode measures each row for the new font. The heights are recorded, then the
            // mode is switched to None and the heights reapplied, so rows keep the measured size
            // without being auto-sized again later.
            dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            var heights = new List<int>();
            for (int i = 0; i < dataGridView.Rows.Count; i++)
                heights.Add(dataGridView.Rows[i].Height);

            dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            for (int i = 0; i < dataGridView.Rows.Count; i++)
                dataGridView.Rows[i].Height = heights[i];

            dataGridView.Rows[dataGridView.Rows.Count - 3].Height = 5;
        }

        /// <summary>
        /// Repaints the whole row and column of the cell whose state changed, so selection
        /// highlighting is redrawn across them.
        /// </summary>
        private void dataGridView_CellStateChanged(object sender, DataGridViewCellStateChangedEventArgs e)
        {
            dataGridView.InvalidateRow(e.Cell.RowIndex);
            dataGridView.InvalidateColumn(e.Cell.ColumnIndex);
        }


        /// <summary>
        /// Each added row goes through the same height fitting as a grid resize.
        /// </summary>
        private void dataGridView_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            dataGridView_Resize(dataGridView, EventArgs.Empty);
        }

        /// <summary>
        /// Also wired to the control's own Resize event, so any resize snaps the height back to the
        /// preferred height.
        /// </summary>
        private void collapsablePanel_Resize(object sender, EventArgs e)
        {
            Height = PreferredSize.Height;
        }

        /// <summary>
        /// Repeats the RefreshSwitch steps on TestGrid, but always with test events and test
        /// totals, and without row colors. It then returns the text report of TestGrid, or an empty
        /// string when no switch is set.
        /// </summary>
        public string GetTestModeReport()
        {
            var ret = String.Empty;
            if (m_DeviceSwitch != null)
            {
                // Clears the test event rows from the previous call, using the same shifting
                // removal at m_TestFirstIndex as RefreshSwitch.
                int c = 0;    
                    if (m_TestLastIndex > m_TestFirstIndex)
                    c = m_TestLastIndex - m_TestFirstIndex;
                while (c > 0)
                {
                        TestGrid.Rows.RemoveAt(m_TestFirstIndex);
                    c--;
                }

                    m_TestLastIndex = m_TestFirstIndex;

                List<SwitchEvent> uniEvents = m_DeviceSwitch.GetUniqueEvents(true);
                List<List<SwitchEvent>> listOfevents = m_DeviceSwitch.GetSwitchEventsPerUniqueTime(uniEvents);
                foreach (List<SwitchEvent> list in listOfevents)
                {
                    SwitchEvent ev = list.Find(delegate(SwitchEvent e)
                                                   { return (e.State == SwitchState.TestOn || e.State == SwitchState.TestOff || e.State == SwitchState.TestResetPhase); });
                    // Groups without a test-state event are skipped, so only test events become
                    // rows.
                    if (ev != null && list.Count > 0)
                    {
                            TestGrid.Rows.Insert(m_TestLastIndex, new object[]
                                                              {
                                                                  list[0].Date.ToString("dd-MM-yyyy HH:mm:ss") + "." + list[0].Date.Millisecond.ToString().PadLeft(3, '0'), 
                                                                  Melrevio.Common.Properties.Resources.Melrevio_ARM_RegSignalOff, "-", "-", "-"
                                                              });

                        switch (ev.State)
                        {
                            case SwitchState.Unknown:
                                    TestGrid.Rows[m_TestLastIndex].Cells[1].Value = "???";
                                break;
                            case SwitchState.TestOn:
                                    TestGrid.Rows[m_TestLastIndex].Cells[1].Value = Melrevio.Common.Properties.Resources.Melrevio_ARM_RegSignalOn;
                                    break;
                            case SwitchState.TestOff:
                                    TestGrid.Rows[m_TestLastIndex].Cells[1].Value = Melrevio.Common.Properties.Resources.Melrevio_ARM_RegSignalOff;
                                    break;
                            case SwitchState.TestResetPhase:
                                    TestGrid.Rows[m_TestLastIndex].Cells[1].Value = "Reset";
                                    break;
                            case SwitchState.TestMask:
                            case SwitchState.InductiveSensorState:
                                     break;
                        }
                        if (m_DeviceSwitch.Version == SwitchVersion.Sw_1_0_0_2 || m_DeviceSwitch.Version == SwitchVersion.Sw_1_1_0_0)
                        {
                            long pauseTicks = 0;
                            long durationTicks = 0;
                            foreach (SwitchEvent e in list)
                            {
                                pauseTicks += e.Duration.Ticks;
                                durationTicks += e.StateChangeTime.Ticks;
                            }

                            var tmpDT = new DateTime(pauseTicks/list.Count);
                                TestGrid.Rows[m_TestLastIndex].Cells[TimeColIndex].Value = tmpDT.ToString("ss") + "." + tmpDT.Millisecond.ToString().PadLeft(3, '0');

                            // Unlike the visible grid, the averaged StateChangeTime here is
                            // written as a full date-time with milliseconds rather than in
                            // days-and-time form.
                            tmpDT = new DateTime(durationTicks/list.Count);
                                TestGrid.Rows[m_TestLastIndex].Cells[DurationColIndex].Value = tmpDT.ToString("dd-MM-yyyy HH:mm:ss") + "." + tmpDT.Millisecond.ToString().PadLeft(3, '0');
                        }
                            m_TestLastIndex++;
                    }
                }
                    // After the loop, m_TestLastIndex points at the separator row, so the test
                    // totals go one and two rows below it.
                    TestGrid.Rows[m_TestLastIndex + 1].Cells[1].Value = DeviceSwitch.TotalTestSwitchCountOff;
                    TestGrid.Rows[m_TestLastIndex + 2].Cells[1].Value = DeviceSwitch.TotalTestSwitchCountOn;

                // Resizes the visible control even though only TestGrid changed here.
                collapsablePanel.CollapsableHeight = collapsablePanel.PreferredSize.Height;
                Height = PreferredSize.Height;
                    ret += GetReportStrings(TestGrid);
            }
            return ret;
        }
        #endregion
    }
}
