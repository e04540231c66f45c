/*
 * Shows one switch device as a grid inside a collapsible panel and turns that grid into a
 * plain-text report. Assigning DeviceSwitch builds a fixed row layout: start resource, two title
 * rows, an event block, rest resource and four counters, with thin black separator rows between
 * them. It also builds an off-screen clone of that layout. RefreshSwitch and GetTestModeReport
 * rebuild only the event block and rewrite the rows after it by their offset from the block's end.
 * GetReportStrings renders either grid as a bordered text table, and the paint handlers draw the
 * title cells as merged. The row-index fields set by the DeviceSwitch setter are read by all of
 * these.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using Melrevio.ARMLib.Switch;
using Melrevio.Switch;
using Melrevio.UUtils;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.Common.Properties;
using Melrevio.CZGLib.CZG;

namespace Melrevio.ARMForms.Controls
{
    public partial class SwitchReportControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Columns 0 and 1 hold the event date and state, headed by the switch name and an empty
        /// header; phase columns start here. RefreshSwitch and GetTestModeReport also use the
        /// literal 2 and the offset SwitchPhaseNo + 2 for this same position, so a SwitchPhaseNo of
        /// 0 lands in this column.
        /// </summary>
        const int FirstPhaseColIndex = 2;

        /// <summary>
        /// Event rows of the visible grid fill the half-open range from m_FirstIndex to
        /// m_LastIndex. Both start one row after the second title row, so an empty range means no
        /// events are shown.
        /// </summary>
        private int m_FirstIndex;
        private int m_LastIndex;
        /// <summary>
        /// The same range for TestGrid, copied from the visible indices when the clone is built,
        /// since both grids start with identical rows.
        /// </summary>
        private int m_TestFirstIndex;
        private int m_TestLastIndex;
        private ArmDeviceSwitch m_DeviceSwitch;

        /// <summary>
        /// These defaults are replaced when DeviceSwitch is assigned. The start-resource row
        /// becomes 0, the table-name row 1, and the two title rows 3 and 4, because a black
        /// separator row sits at index 2.
        /// </summary>
        private int StartResRowIndex = 0;
        private int EventsTableNameRowIndex = 1;
        private int EventsTitleRowIndex1 = 2;
        private int EventsTitleRowIndex2 = 3;
        /// <summary>
        /// An off-screen copy of the grid, never added to a control. GetTestModeReport refills it
        /// with test-mode data, so the visible grid keeps its own contents.
        /// </summary>
        private DataGridView TestGrid;
        #endregion Fields

        #region Properties
        public string Title
        {
            get { return collapsablePanel.Title; }
            // Assigns only when the text differs, so the panel is not set again with the same
            // title.
            set
            {
                if (!collapsablePanel.Title.Equals(value))
                    collapsablePanel.Title = value;
            }
        }
        public ArmDeviceSwitch DeviceSwitch
        {
            get
            {
                return m_DeviceSwitch;
            }
            // Both grids are rebuilt only when a different switch is assigned. Assigning null
            // stores null but leaves the existing rows and TestGrid as they were.
            set
            {
                if (m_DeviceSwitch != value)
                {
                    m_DeviceSwitch = value;

                    if (m_DeviceSwitch != null)
                    {
                        dataGridView.Rows.Clear();
                        dataGridView.Columns.Clear();

                        // The first column is headed by the switch name and the second by an empty
                        // header. Each phase then gets a column headed by the phase-name prefix
                        // plus the phase name.
                        int col = dataGridView.Columns.Add(m_DeviceSwitch.CZGSwitch.Name, m_DeviceSwitch.CZGSwitch.Name);
                        dataGridView.Columns[col].SortMode = DataGridViewColumnSortMode.NotSortable;
                        col = dataGridView.Columns.Add(string.Empty, string.Empty);
                        dataGridView.Columns[col].SortMode = DataGridViewColumnSortMode.NotSortable;

                        foreach (SwitchPhaseInfo sphase in m_DeviceSwitch.CZGSwitchPhases)
                        {
                            col = dataGridView.Columns.Add(Resources.Melrevio_ARM_SwitchPhaseName + sphase.SwitchPhase.Name, Resources.Melrevio_ARM_SwitchPhaseName + sphase.SwitchPhase.Name);
                            dataGridView.Columns[col].SortMode = DataGridViewColumnSortMode.NotSortable;
                        }

                        // The start-resource row. Its placeholder numbers are overwritten at once
                        // with each phase's StartResource to two decimals, e.g. 87.456 becomes
                        // "87.46".
                        int row = dataGridView.Rows.Add(new object[] { Resources.Melrevio_ARM_SwitchStartResource, string.Empty, 100d, 100d, 100d });
                        StartResRowIndex = row;
                        for (int i = 0; i < m_DeviceSwitch.CZGSwitchPhases.Count; i++)
                            dataGridView.Rows[row].Cells[i + FirstPhaseColIndex].Value = String.Format("{0:F2}", m_DeviceSwitch.CZGSwitchPhases[i].StartResource);

                        // An empty row whose index GetReportStrings uses to close the upper text
                        // table.
                        row = dataGridView.Rows.Add(new object[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty });
                        EventsTableNameRowIndex = row;
                        // A thin black separator row, 5 pixels high; FontChanged restores this
                        // height after auto-sizing the rows.
                        row = dataGridView.Rows.Add(new object[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty });
                        dataGridView.Rows[row].DefaultCellStyle.BackColor = Color.Black;
                        dataGridView.Rows[row].Height = 5;

                        // The two title rows repeat the date and state labels in columns 0 and 1,
                        // so the paint handler can draw each label as one cell spanning both rows.
                        // The first row carries the lost-resource label only in the first phase
                        // column, and it is drawn across all phase columns. The second row names
                        // each phase.
                        row = dataGridView.Rows.Add(new object[] { Resources.Melrevio_ARM_SwitchEventDate, Resources.Melrevio_ARM_SwitchState, Resources.Melrevio_ARM_SwitchLostRes, string.Empty, string.Empty });
                        EventsTitleRowIndex1 = row;
                        row = dataGridView.Rows.Add(new object[] { Resources.Melrevio_ARM_SwitchEventDate, Resources.Melrevio_ARM_SwitchState, string.Empty, string.Empty, string.Empty });
                        for (int i = 0; i < m_DeviceSwitch.CZGSwitchPhases.Count; i++)
                            dataGridView.Rows[row].Cells[i + FirstPhaseColIndex].Value = Resources.Melrevio_ARM_SwitchPhaseName + m_DeviceSwitch.CZGSwitchPhases[i].SwitchPhase.Name;
                        EventsTitleRowIndex2 = row;

                        // No events yet, so the event block is empty and starts right after the
                        // second title row, at index 5.
                        m_FirstIndex = row + 1;
                        m_LastIndex = m_FirstIndex;

                        // From here rows are found relative to m_LastIndex: a separator at +0,
                        // rest resource at +1, a separator at +2 and the four counters at +3 to
                        // +6. RefreshSwitch and GetTestModeReport write by those offsets, so this
                        // row order must stay as it is.
                        row = dataGridView.Rows.Add(new object[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty });
                        dataGridView.Rows[row].DefaultCellStyle.BackColor = Color.Black;
                        dataGridView.Rows[row].Height = 5;

                        // The rest-resource row, filled with each phase's current Resource and
                        // shown in bold using the control's font.
                        row = dataGridView.Rows.Add(new object[] { Resources.Melrevio_ARM_SwitchRestResource, string.Empty, 100d, 100d, 100d });
                        for (int i = 0; i < m_DeviceSwitch.CZGSwitchPhases.Count; i++)
                            dataGridView.Rows[row].Cells[i + FirstPhaseColIndex].Value = String.Format("{0:F2}", m_DeviceSwitch.CZGSwitchPhases[i].Resource);
                        dataGridView.Rows[row].DefaultCellStyle.Font = new Font(Font, FontStyle.Bold);

                        row = dataGridView.Rows.Add(new object[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty });
                        dataGridView.Rows[row].DefaultCellStyle.BackColor = Color.Black;
                        dataGridView.Rows[row].Height = 5;

                        // The counters fill only columns 0 and 1 here. Outside test mode,
                        // RefreshSwitch later writes per-phase counts into the phase columns.
                        dataGridView.Rows.Add(new object[] { Resources.Melrevio_ARM_SwitchTotalSwitchesOff, m_DeviceSwitch.SwitchCountOff });
                        dataGridView.Rows.Add(new object[] { Resources.Melrevio_ARM_SwitchTotalSwitchesOn, m_DeviceSwitch.SwitchCountOn });
                        dataGridView.Rows.Add(new object[] { Resources.Melrevio_ARM_SwitchIdleOffs, m_DeviceSwitch.IdleSwitchCountOff });
                        dataGridView.Rows.Add(new object[] { Resources.Melrevio_ARM_SwitchIdleOns, m_DeviceSwitch.IdleSwitchCountOn });


                        //Clone Grid
                        TestGrid = new DataGridView();
                        // The clone copies each column definition and then every row, setting each
                        // cell value explicitly after cloning the row. It therefore matches the
                        // visible grid row for row, and the stored row indices apply to both
                        // grids.
                        TestGrid.AllowUserToAddRows = false;
                        TestGrid.AllowUserToDeleteRows = false;
                        foreach (DataGridViewColumn col1 in dataGridView.Columns)
                            TestGrid.Columns.Add((DataGridViewColumn)col1.Clone());
                        TestGrid.Rows.Clear();

                        //Clone rows
                        foreach (DataGridViewRow row1 in dataGridView.Rows)
                        {
                            int ind = TestGrid.Rows.Add((DataGridViewRow)row1.Clone());
                            for (int i = 0; i < row1.Cells.Count; i++)
                                TestGrid.Rows[ind].Cells[i].Value = row1.Cells[i].Value;
                        }

                        // The clone differs in one respect: its start-resource row shows
                        // TestStartResource instead of StartResource.
                        for (int i = 0; i < m_DeviceSwitch.CZGSwitchPhases.Count; i++)
                            TestGrid.Rows[StartResRowIndex].Cells[i + FirstPhaseColIndex].Value = String.Format("{0:F2}", m_DeviceSwitch.CZGSwitchPhases[i].TestStartResource);

                        // Both grids share one layout, so the test block starts and ends where the
                        // visible one does.
                        m_TestFirstIndex = m_FirstIndex;
                        m_TestLastIndex = m_LastIndex;
                    }
                }
            }
        }

        /// <summary>
        /// column width getter (to initialize other control for alignment columns)
        /// and setter (to align columns 
        /// </summary>
        public List<int> ColWidthes
        {
            // A fresh list is built on each read, so editing it does not resize any column; pass
            // it back through the setter instead.
            get
            {
                List<int> widths = new List<int>();
                for (int i = 0; i < dataGridView.Columns.Count; i++)
                    widths.Add(dataGridView.Columns[i].Width);
                return widths;
            }
            set
            {
                // A null list is ignored. Widths past the last column are dropped, and columns
                // beyond the list keep their width, e.g. a list of four applied to five columns
                // leaves the fifth unchanged.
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
        #endregion Properties

        #region Constructors

        public SwitchReportControl(string title, ArmDeviceSwitch deviceSwitch)
        {
            // The designer controls must exist before DeviceSwitch is assigned, because the setter
            // fills dataGridView. A null deviceSwitch leaves the grid without rows or columns.
            InitializeComponent();

            DeviceSwitch = deviceSwitch;
            Title = title;
        }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Rebuilds the event block, rewrites the rows after it for the current mode, then resizes
        /// the control to fit. The terminal's switch manager TestMode flag chooses between test and
        /// normal events, resources and counters.
        /// </summary>
        public void RefreshSwitch()
        {
            if (DeviceSwitch != null)
            {
                // Primary switches get the alternative lost-resource title, which matches the
                // Ktr-scaled values written below.
                dataGridView.Rows[EventsTitleRowIndex1].Cells[FirstPhaseColIndex].Value = DeviceSwitch.IsPrimary ? Resources.Melrevio_ARM_SwitchLostResK : Resources.Melrevio_ARM_SwitchLostRes;

                // Each RemoveAt at m_FirstIndex moves the next row up into that index. Removing
                // the block's length there deletes exactly the old event rows, e.g. first 5 and
                // last 8 removes three rows.
                int del_cnt = 0;
                if (m_LastIndex > m_FirstIndex) del_cnt = m_LastIndex - m_FirstIndex;

                while (del_cnt > 0)
                {
                    dataGridView.Rows.RemoveAt(m_FirstIndex);
                    del_cnt--;
                }

                m_LastIndex = m_FirstIndex;

                // Events are grouped per unique timestamp and each non-empty group becomes one
                // row. Empty groups are skipped without moving m_LastIndex.
                List<SwitchEvent> luniques = DeviceSwitch.GetUniqueEvents(DeviceSwitch.Terminal.SwitchManager.TestMode);
                List<List<SwitchEvent>> levents = DeviceSwitch.GetSwitchEventsPerUniqueTime(luniques);

                foreach (List<SwitchEvent> sev in levents)
                {
                    if (sev.Count > 0)
                    {
                        // Inserting at m_LastIndex places each new row before the separator, so
                        // the rows below keep fixed offsets from m_LastIndex. The time shows
                        // milliseconds padded to three digits, e.g. 7 ms gives "12:30:05.007".
                        // Phase cells start as "-" and the state starts as the off label.
                        dataGridView.Rows.Insert(m_LastIndex, new[] { sev[0].Date.ToString("dd-MM-yyyy HH:mm:ss") + "." + sev[0].Date.Millisecond.ToString().PadLeft(3, '0'), Resources.Melrevio_ARM_RegSignalOff, "-", "-", "-" });

                        // The group's first event decides the state text and row colour: on states
                        // pink, off states pale green, reset states red text. Test and normal
                        // variants share a case, and Unknown shows "???" with default colours.
                        switch (sev[0].State)
                        {
                            case SwitchState.Unknown:
                                dataGridView.Rows[m_LastIndex].Cells[1].Value = "???";
                                break;
                            case SwitchState.On:
                            case SwitchState.TestOn:
                                dataGridView.Rows[m_LastIndex].Cells[1].Value = Resources.Melrevio_ARM_RegSignalOn;
                                dataGridView.Rows[m_LastIndex].DefaultCellStyle.BackColor = Color.Pink;
                                break;
                            case SwitchState.Off:
                            case SwitchState.TestOff:
                                dataGridView.Rows[m_LastIndex].Cells[1].Value = Resources.Melrevio_ARM_RegSignalOff;
                                dataGridView.Rows[m_LastIndex].DefaultCellStyle.BackColor = Color.PaleGreen;
                                break;
                            case SwitchState.ResetPhase:
                            case SwitchState.TestResetPhase:
                                dataGridView.Rows[m_LastIndex].Cells[1].Value = "Reset";
                                dataGridView.Rows[m_LastIndex].DefaultCellStyle.ForeColor = Color.Red;
                                break;
                        }

                        // Each event writes only its own phase column, so phases without an event
                        // in the group keep "-". For primary switches the value is scaled by Ktr /
                        // 1000, e.g. Ktr 2000, value 1.5 and lost resource 12.5 give "3.0000
                        // (12.50%)".
                        foreach (SwitchEvent ev in sev)
                            dataGridView.Rows[m_LastIndex].Cells[ev.SwitchPhaseNo + 2].Value = String.Format("{0:F4}  ({1:F2}%)", DeviceSwitch.IsPrimary ? ((ev.Ktr / 1000d) * ev.Value) : ev.Value, ev.LostResource);
                        // After the loop m_LastIndex is one past the last event row, so it points
                        // at the separator above the rest-resource row.
                        m_LastIndex++;
                    }
                }

                // In test mode the rest and start resources come from the test values and the
                // counters from the test totals. Only column 1 of the counter rows is written; the
                // per-phase count cells are left untouched.
                if (DeviceSwitch.Terminal.SwitchManager.TestMode)
                {
                    for (int i = 0; i < DeviceSwitch.CZGSwitchPhases.Count; i++)
                    {
                        // The resource colour bands are red below 10 and lime green from 10 to
                        // below 50; otherwise the colour is not changed. For example, 35.2 is
                        // shown as "35.20" in lime green.
                        dataGridView.Rows[m_LastIndex + 1].Cells[i + 2].Value = String.Format("{0:F2}", DeviceSwitch.CZGSwitchPhases[i].TestResource);
                        if (DeviceSwitch.CZGSwitchPhases[i].TestResource < 10)
                            dataGridView.Rows[m_LastIndex + 1].Cells[i + 2].Style.ForeColor = Color.Red;
                        else if (DeviceSwitch.CZGSwitchPhases[i].TestResource < 50)
                            dataGridView.Rows[m_LastIndex + 1].Cells[i + 2].Style.ForeColor = Color.LimeGreen;

                        dataGridView.Rows[StartResRowIndex].Cells[i + 2].Value = String.Format("{0:F2}", m_DeviceSwitch.CZGSwitchPhases[i].TestStartResource);
                    }

                    dataGridView.Rows[m_LastIndex + 3].Cells[1].Value = DeviceSwitch.TotalTestSwitchCountOff;
                    dataGridView.Rows[m_LastIndex + 4].Cells[1].Value = DeviceSwitch.TotalTestSwitchCountOn;
                    dataGridView.Rows[m_LastIndex + 5].Cells[1].Value = DeviceSwitch.TestIdleSwitchCountOff;
                    dataGridView.Rows[m_LastIndex + 6].Cells[1].Value = DeviceSwitch.TestIdleSwitchCountOn;
                }
                else
                {

                    // Normal mode mirrors the test branch with the live resources, then writes
                    // per-phase switch counts beside each total.
                    for (int i = 0; i < DeviceSwitch.CZGSwitchPhases.Count; i++)
                    {
                        dataGridView.Rows[m_LastIndex + 1].Cells[i + 2].Value = String.Format("{0:F2}", DeviceSwitch.CZGSwitchPhases[i].Resource);
                        if (DeviceSwitch.CZGSwitchPhases[i].Resource < 10)
                            dataGridView.Rows[m_LastIndex + 1].Cells[i + 2].Style.ForeColor = Color.Red;
                        else if (DeviceSwitch.CZGSwitchPhases[i].Resource < 50)
                            dataGridView.Rows[m_LastIndex + 1].Cells[i + 2].Style.ForeColor = Color.LimeGreen;

                        dataGridView.Rows[StartResRowIndex].Cells[i + 2].Value = String.Format("{0:F2}", m_DeviceSwitch.CZGSwitchPhases[i].StartResource);
                    }

                    dataGridView.Rows[m_LastIndex + 3].Cells[1].Value = DeviceSwitch.TotalSwitchCountOff;
                    // The pre-increment sends the first phase to column 2 (1 + 1), the second to
                    // column 3 and so on, matching the phase columns.
                    int col_idx = 0;
                    foreach (SwitchPhaseInfo sinfo in m_DeviceSwitch.CZGSwitchPhases)
                        dataGridView.Rows[m_LastIndex + 3].Cells[1 + (++col_idx)].Value = sinfo.SwitchOffCount;

                    dataGridView.Rows[m_LastIndex + 4].Cells[1].Value = DeviceSwitch.TotalSwitchCountOn;
                    col_idx = 0;
                    foreach (SwitchPhaseInfo sinfo in m_DeviceSwitch.CZGSwitchPhases)
                        dataGridView.Rows[m_LastIndex + 4].Cells[1 + (++col_idx)].Value = sinfo.SwitchOnCount;

                    dataGridView.Rows[m_LastIndex + 5].Cells[1].Value = DeviceSwitch.IdleSwitchCountOff;
                    col_idx = 0;
                    foreach (SwitchPhaseInfo sinfo in m_DeviceSwitch.CZGSwitchPhases)
                        dataGridView.Rows[m_LastIndex + 5].Cells[1 + (++col_idx)].Value = sinfo.IdleSwitchOffCount;

                    dataGridView.Rows[m_LastIndex + 6].Cells[1].Value = DeviceSwitch.IdleSwitchCountOn;
                    col_idx = 0;
                    foreach (SwitchPhaseInfo sinfo in m_DeviceSwitch.CZGSwitchPhases)
                        dataGridView.Rows[m_LastIndex + 6].Cells[1 + (++col_idx)].Value = sinfo.IdleSwitchOnCount;
                }

                // The panel is expanded and its expandable height taken from its preferred size,
                // so added or removed event rows become visible. The control's own height then
                // follows.
                collapsablePanel.Collapsed = false;
                collapsablePanel.CollapsableHeight = collapsablePanel.PreferredSize.Height;
                
                Height = PreferredSize.Height;
            }
        }


        /// <summary>
        /// Keeps the grid at its preferred height so it shows every row without scrolling.
        /// RowsAdded also calls this, so the control grows with each added row.
        /// </summary>
        private void dataGridView_Resize(object sender, EventArgs e)
        {
            dataGridView.Height = dataGridView.PreferredSize.Height;
            Height = PreferredSize.Height;
        }

        /// <summary>
        /// Returns an image of the grid made by ControlUtils.GetControlImage.
        /// </summary>
        public Image GetImage()
        {
            return ControlUtils.GetControlImage(dataGridView, true);
        }
        /// <summary>
        /// Renders the visible grid; GetTestModeReport passes TestGrid to the overload instead.
        /// </summary>
        public string GetReportStrings()
        {
            return GetReportStrings(dataGridView);
        }
        /// <summary>
        /// Builds the text report: the client configuration pairs, the switch name, one line per
        /// phase describing its first switch condition, then the grid as a bordered text table. The
        /// row-index fields are applied to whichever grid is passed, which works because TestGrid
        /// shares the visible layout.
        /// </summary>
        public string GetReportStrings(DataGridView grid)
        {
            string res = string.Empty;

            // Each pair becomes one line with the key left-aligned in 30 characters.
            foreach (KeyValuePair<string, string> kvPair in DeviceSwitch.Terminal.Config.GetClientReport())
                res += kvPair.Key.PadRight(30, ' ') + ": " + kvPair.Value + Environment.NewLine;

            res += Environment.NewLine;

            // Only the colon is padded to 30 characters, so the name follows the colon after 29
            // spaces.
            res += Resources.Melrevio_ARM_SwitchRepSwitch.Trim() + ":".PadRight(30, ' ') + DeviceSwitch.CZGSwitch.Name + Environment.NewLine;
            res += Resources.Melrevio_ARM_SwitchStrDiscreteChanell + Environment.NewLine;
            foreach (SwitchPhaseInfo sinfo in DeviceSwitch.CZGSwitchPhases)
            {
                // Each phase label is right-aligned in 15 characters.
                res += (Resources.Melrevio_ARM_SwitchPhaseName + sinfo.SwitchPhase.Name + ": ").PadLeft(15, ' ') + " ";
                // Only the first condition of each phase is examined. None throws
                // ArgumentException, and ImosAnalyzing writes "I" plus the parameter's Index and
                // Name. Any other type appends nothing, not even a line break.
                switch (sinfo.SwitchPhase.SwitchConditions[0].Type)
                {
                    case SwitchConditionType.None:
                        throw new ArgumentException(Resources.Melrevio_ARM_SwitchThrowNoCond);
                    case SwitchConditionType.ImosAnalyzing:
                        res += String.Format("I{0} ", ((ICzgImos)sinfo.SwitchPhase.SwitchConditions[0].Parameters[0]).Index) + ((ICzgImos)sinfo.SwitchPhase.SwitchConditions[0].Parameters[0]).Name + Environment.NewLine;
                        break;
                }
            }

            //рассчитываем ширину колонок
            List<int> ColLength = new List<int>();
            // Each column's width is the longest of its header and its cell texts, plus one. The
            // first title row is left out because its text is spread across all phase columns.
            // E.g. a 7-character header and a 12-character longest cell give 13.
            for (int i = 0; i < grid.Columns.Count; i++)
            {
                ColLength.Add(grid.Columns[i].HeaderText != null ? grid.Columns[i].HeaderText.Length : 0);

                for (int j = 0; j < grid.Rows.Count; j++)
                    if (grid.Rows[j].Cells[i].Value != null && grid.Rows[j].Cells[i].Value.ToString().Length > ColLength[i] && j != EventsTitleRowIndex1) ColLength[i] = grid.Rows[j].Cells[i].Value.ToString().Length;
                ColLength[i]++;
            }
            //align collumns phase

            //to align columns for phases of switch to the greatest
            int max = 0;
            // All phase columns take the widest phase width so they line up, e.g. widths 13, 17
            // and 15 all become 17.
            for (int i = FirstPhaseColIndex; i < ColLength.Count; i++)
                if (ColLength[i] > max) max = ColLength[i];
            for (int i = FirstPhaseColIndex; i < ColLength.Count; i++)
                ColLength[i] = max;
            //~end

            ///формируем строку подчерков
            string RowBrtr = "+";
            string HeadText = "|";
            // The border line joins one run of dashes per column with '+', e.g. width 5 gives
            // "-----+". The header line pads each header to its width between '|' marks.
            for (int i = 0; i < grid.Columns.Count; i++)
            {
                if (ColLength[i] <= 0)
                {
                    RowBrtr += "+";
                    HeadText += "|";
                }
                else
                {
                    RowBrtr += "-".PadRight(ColLength[i], '-') + "+";
                    string hdText = grid.Columns[i].HeaderText ?? string.Empty;
                    HeadText += hdText.PadRight(ColLength[i], ' ') + "|";
                }
            }
            res += RowBrtr + Environment.NewLine;
            res += HeadText + Environment.NewLine;

            // Every printed row is preceded by the border line. The table-name row, the separator
            // after it and the row five from the end print no content; they only close or open a
            // table.
            for (int i = 0; i < grid.Rows.Count; i++)
            {
                string rowstr = "|";
                bool rowcomplete = false; // skip row
                if (i == EventsTableNameRowIndex || i == EventsTableNameRowIndex + 1)
                {
                    rowcomplete = true;
                }
                else if (i == EventsTitleRowIndex1)
                {
                    // The first title row prints columns 0 and 1 normally, then one cell spanning
                    // all phase columns with the title centred in it.
                    string strCell = grid.Rows[i].Cells[0].Value != null ? grid.Rows[i].Cells[0].Value.ToString() : string.Empty;
                    rowstr += strCell.PadRight(ColLength[0], ' ') + "|";
                    strCell = grid.Rows[i].Cells[1].Value != null ? grid.Rows[i].Cells[1].Value.ToString() : string.Empty;
                    rowstr += strCell.PadRight(ColLength[1], ' ') + "|";
                    strCell = grid.Rows[i].Cells[FirstPhaseColIndex].Value != null ? grid.Rows[i].Cells[FirstPhaseColIndex].Value.ToString() : string.Empty;
                    // The merged width is the sum of the phase widths plus the '|' marks that
                    // would have separated them (column count minus 3). With three phases of width
                    // 17 that is 51 + 2 = 53. A 10-character title is then padded left to 10 + 21
                    // = 31 and right to 53.
                    int sum = 0;
                    for (int j = FirstPhaseColIndex; j < ColLength.Count; j++) sum += ColLength[j];
                    sum += ColLength.Count - 3;
                    string StrCell = strCell.PadLeft((strCell.Length + (sum - strCell.Length) / 2), ' ');
                    rowstr += StrCell.PadRight(sum, ' ') + "|";
                }
                else if (i == EventsTitleRowIndex2) //TimeEvent Action
                {
                    // The second title row leaves columns 0 and 1 blank, since their labels were
                    // already printed in the first title row, and prints the phase names.
                    string cell_val = string.Empty;
                    rowstr += cell_val.PadRight(ColLength[0], ' ') + "|";
                    cell_val = string.Empty;
                    rowstr += cell_val.PadRight(ColLength[1], ' ') + "|";
                    for (int j = FirstPhaseColIndex; j < ColLength.Count; j++)
                    {
                        cell_val = grid.Rows[i].Cells[j].Value != null ? grid.Rows[i].Cells[j].Value.ToString() : string.Empty;
                        rowstr += cell_val.PadRight(ColLength[j], ' ') + "|";
                    }
                }
                else if (i == grid.RowCount - 3 - 2)
                {
                    // In this layout the row five from the end is the separator after the
                    // rest-resource row; it ends the events table.
                    rowcomplete = true;
                }
                else
                {
                    // Every other row prints all its cells padded to their column widths, with
                    // null cells shown as blanks. This covers the event rows, both resource rows,
                    // the counters and the separator above the rest row.
                    for (int j = 0; j < grid.Columns.Count; j++)
                    {
                        if (ColLength[j] <= 0)
                        {
                            rowstr += "|";
                        }
                        else
                        {
                            string cellString = grid.Rows[i].Cells[j].Value != null ? grid.Rows[i].Cells[j].Value.ToString() : string.Empty;
                            rowstr += cellString.PadRight(ColLength[j], ' ') + "|";
                        }
                    }
                }

                // The table-name row and the lower separator emit a border and a blank line. The
                // separator after the table-name row emits only a blank line. Every other row
                // emits its top border and then its content.
                if (rowcomplete && (i == EventsTableNameRowIndex || i == grid.RowCount - 3 - 2))
                    res += RowBrtr + Environment.NewLine + Environment.NewLine;
                else if (rowcomplete && i == EventsTableNameRowIndex + 1)
                    res += Environment.NewLine;
                else
                    res += RowBrtr + Environment.NewLine + rowstr + Environment.NewLine;
            }

            // The final border closes the last table, the counters.
            res += RowBrtr + Environment.NewLine;
            return res;
        }

        /// <summary>
        /// Refits row heights after a font change. The indices assume the layout built by
        /// DeviceSwitch: with no events there are twelve rows, and the separators sit at 2, five
        /// from the end and seven from the end.
        /// </summary>
        private void SwitchReportControl_FontChanged(object sender, EventArgs e)
        {
            // The row five from the end is the separator after the rest-resource row; it gets a
            // bold version of the grid font.
            dataGridView.Rows[dataGridView.Rows.Count - 3 - 2].DefaultCellStyle.Font = new Font(dataGridView.Font, FontStyle.Bold);

            // The rows are auto-sized once to measure heights for the new font. Auto-sizing is
            // then turned off and the measured heights are set back, so later edits do not resize
            // the rows.
            dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            List<int> heights = new List<int>();
            for (int i = 0; i < dataGridView.Rows.Count; i++)
                heights.Add(dataGridView.Rows[i].Height);
            dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            for (int i = 0; i < dataGridView.Rows.Count; i++)
                dataGridView.Rows[i].Height = heights[i];

            // Measuring enlarges the three black separator rows, so each is forced back to 5
            // pixels.
            dataGridView.Rows[2].Height = 5;
            dataGridView.Rows[dataGridView.Rows.Count - 3 - 2].Height = 5;
            dataGridView.Rows[dataGridView.Rows.Count - 5 - 2].Height = 5;
        }

        /// <summary>
        /// Draws the title rows as merged cells. Every cell's background is filled first; cells
        /// outside the title rows fall through with Handled false, so the grid paints them
        /// normally.
        /// </summary>
        private void dataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            ClearCell(e.Graphics, e.CellBounds, e.CellStyle.BackColor);
            // Each of the two date and state title cells draws its text over an area that starts
            // at the first title row and is as tall as both rows. Because both rows hold the same
            // text, they appear as one merged cell.
            if (e.ColumnIndex < FirstPhaseColIndex &&
                (e.RowIndex == EventsTitleRowIndex1 || e.RowIndex == EventsTitleRowIndex2))
            {
                Rectangle area = dataGridView.GetCellDisplayRectangle(e.ColumnIndex, EventsTitleRowIndex1, false);
                area.Height += dataGridView.GetCellDisplayRectangle(e.ColumnIndex, EventsTitleRowIndex2, false).Height;
                DrawHorizontalTextInCell(e.Graphics, e.Value != null ? e.Value.ToString() : string.Empty, area, e.CellStyle.Font, e.CellStyle.ForeColor);
                DrawCellGrid(e.Graphics, area, dataGridView.GridColor, 1);
                e.Handled = true;
            }
            else if (e.ColumnIndex >= FirstPhaseColIndex && e.ColumnIndex <= FirstPhaseColIndex + m_DeviceSwitch.CZGSwitchPhases.Count &&
                    e.RowIndex == EventsTitleRowIndex1)
            {
                // Every phase cell of the first title row draws the first phase cell's text
                // centred across the summed widths of all phase columns. Whichever of those cells
                // is repainted therefore shows the whole title.
                Rectangle area = dataGridView.GetCellDisplayRectangle(FirstPhaseColIndex, EventsTitleRowIndex1, false);
                int sum = m_DeviceSwitch.CZGSwitchPhases.Select((t, i) => dataGridView.GetCellDisplayRectangle(FirstPhaseColIndex + i, EventsTitleRowIndex1, false).Width).Sum();
                area.Width = sum;
                string text = dataGridView.Rows[EventsTitleRowIndex1].Cells[FirstPhaseColIndex].Value != null ? dataGridView.Rows[EventsTitleRowIndex1].Cells[FirstPhaseColIndex].Value.ToString() : string.Empty;
                DrawHorizontalTextInCellCenter(e.Graphics, text, area, e.CellStyle.Font, e.CellStyle.ForeColor);
                DrawCellGrid(e.Graphics, area, dataGridView.GridColor, 1);
                e.Handled = true;
            }
            else if ((e.ColumnIndex >= FirstPhaseColIndex && e.ColumnIndex <= FirstPhaseColIndex + m_DeviceSwitch.CZGSwitchPhases.Count) &&
                    e.RowIndex == EventsTitleRowIndex2)
            {
                // The phase cells of the second title row get left-aligned text and a border from
                // the same helpers, since default painting is replaced throughout both title rows.
                DrawHorizontalTextInCell(e.Graphics, e.Value != null ? e.Value.ToString() : string.Empty, e.CellBounds, e.CellStyle.Font, e.CellStyle.ForeColor);
                DrawCellGrid(e.Graphics, e.CellBounds, dataGridView.GridColor, 1);
                e.Handled = true;
            }
            else
                e.Handled = false;
        }
        /// <summary>
        /// A cell state change repaints that cell's whole row and column, so merged title areas
        /// spanning several cells are redrawn in full.
        /// </summary>
        private void dataGridView_CellStateChanged(object sender, DataGridViewCellStateChangedEventArgs e)
        {
            dataGridView.InvalidateRow(e.Cell.RowIndex);
            dataGridView.InvalidateColumn(e.Cell.ColumnIndex);
        }

        /// <summary>
        /// This handler is wired to both SelectionChanged and CurrentCellChanged. It invalidates
        /// the two title rows so their merged areas are redrawn whole after the current cell or
        /// selection changes.
        /// </summary>
        private void dataGridView_SelectionChanged(object sender, EventArgs e)
        {
            dataGridView.InvalidateRow(EventsTitleRowIndex1);
            dataGridView.InvalidateRow(EventsTitleRowIndex2);
        }

        /// <summary>
        /// Each added row resizes the grid and the control through the resize handler.
        /// </summary>
        private void dataGridView_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            dataGridView_Resize(dataGridView, System.EventArgs.Empty);
        }

        /// <summary>
        /// Handles both the panel's and the control's Resize, pinning the control's height to its
        /// preferred height.
        /// </summary>
        private void collapsablePanel_Resize(object sender, System.EventArgs e)
        {
            Height = PreferredSize.Height;
        }

        /// <summary>
        /// Runs the same rebuild as RefreshSwitch, but on TestGrid and always with test events,
        /// test resources and test counters, then returns TestGrid's text report. It returns an
        /// empty string when no switch is set. TestGrid exists whenever DeviceSwitch is non-null,
        /// because the setter creates it.
        /// </summary>
        public string GetTestModeReport()
        {
            if (DeviceSwitch != null)
            {
                TestGrid.Rows[EventsTitleRowIndex1].Cells[FirstPhaseColIndex].Value = DeviceSwitch.IsPrimary ? Resources.Melrevio_ARM_SwitchLostResK : Resources.Melrevio_ARM_SwitchLostRes;

                int del_cnt = 0;
                if (m_TestLastIndex > m_TestFirstIndex) del_cnt = m_TestLastIndex - m_TestFirstIndex;

                while (del_cnt > 0)
                {
                    TestGrid.Rows.RemoveAt(m_TestFirstIndex);
                    del_cnt--;
                }

                m_TestLastIndex = m_TestFirstIndex;

                List<SwitchEvent> luniques = DeviceSwitch.GetUniqueEvents(true);
                List<List<SwitchEvent>> levents = DeviceSwitch.GetSwitchEventsPerUniqueTime(luniques);

                // Only test states get their own state text here. A group whose first event is On,
                // Off or ResetPhase keeps the placeholder off label, and no row colours are set.
                foreach (List<SwitchEvent> sev in levents.Where(t => t.Count > 0))
                {
                    TestGrid.Rows.Insert(m_TestLastIndex, new[] { sev[0].Date.ToString("dd-MM-yyyy HH:mm:ss") + "." + sev[0].Date.Millisecond.ToString().PadLeft(3, '0'), Resources.Melrevio_ARM_RegSignalOff, "-", "-", "-" });

                    switch (sev[0].State)
                    {
                        case SwitchState.Unknown:
                            TestGrid.Rows[m_TestLastIndex].Cells[1].Value = "???";
                            break;
                        case SwitchState.TestOn:
                            TestGrid.Rows[m_TestLastIndex].Cells[1].Value = Resources.Melrevio_ARM_RegSignalOn;
                            break;
                        case SwitchState.TestOff:
                            TestGrid.Rows[m_TestLastIndex].Cells[1].Value = Resources.Melrevio_ARM_RegSignalOff;
                            break;
                        case SwitchState.TestResetPhase:
                            TestGrid.Rows[m_TestLastIndex].Cells[1].Value = "Reset";
                            break;
                    }

                    foreach (SwitchEvent ev in sev)
                        TestGrid.Rows[m_TestLastIndex].Cells[ev.SwitchPhaseNo + 2].Value = String.Format("{0:F4}  ({1:F2}%)", DeviceSwitch.IsPrimary ? ev.Ktr / 1000d * ev.Value : ev.Value, ev.LostResource);
                    m_TestLastIndex++;
                }

                // The rows after the block are reached by the same offsets as in the visible grid.
                for (int i = 0; i < DeviceSwitch.CZGSwitchPhases.Count; i++)
                {
                    TestGrid.Rows[m_TestLastIndex + 1].Cells[i + FirstPhaseColIndex].Value = String.Format("{0:F2}", DeviceSwitch.CZGSwitchPhases[i].TestResource);
                    if (DeviceSwitch.CZGSwitchPhases[i].TestResource < 10)
                        TestGrid.Rows[m_TestLastIndex + 1].Cells[i + FirstPhaseColIndex].Style.ForeColor = Color.Red;
                    else if (DeviceSwitch.CZGSwitchPhases[i].TestResource < 50)
                        TestGrid.Rows[m_TestLastIndex + 1].Cells[i + FirstPhaseColIndex].Style.ForeColor = Color.LimeGreen;

                    TestGrid.Rows[StartResRowIndex].Cells[i + FirstPhaseColIndex].Value = String.Format("{0:F2}", m_DeviceSwitch.CZGSwitchPhases[i].TestStartResource);
                }

                TestGrid.Rows[m_TestLastIndex + 3].Cells[1].Value = DeviceSwitch.TotalTestSwitchCountOff;
                TestGrid.Rows[m_TestLastIndex + 4].Cells[1].Value = DeviceSwitch.TotalTestSwitchCountOn;
                TestGrid.Rows[m_TestLastIndex + 5].Cells[1].Value = DeviceSwitch.TestIdleSwitchCountOff;
                TestGrid.Rows[m_TestLastIndex + 6].Cells[1].Value = DeviceSwitch.TestIdleSwitchCountOn;

                // The visible panel and the control are also resized from their preferred sizes
                // here.
                collapsablePanel.CollapsableHeight = collapsablePanel.PreferredSize.Height;
                Height = PreferredSize.Height;

                return GetReportStrings(TestGrid);
            }
            else return string.Empty;
        }


        /// <summary>
        /// Fills the whole cell with its back colour, so hand-drawn text is not laid over earlier
        /// paint.
        /// </summary>
        private static void ClearCell(Graphics g, Rectangle cellBounds, Color backColor)
        {
            using (Brush brush = new SolidBrush(backColor))
                g.FillRectangle(brush, cellBounds);
        }

        /// <summary>
        /// Width and height are reduced by one because DrawRectangle covers one pixel more than its
        /// size; this keeps the right and bottom edges inside the area.
        /// </summary>
        private static void DrawCellGrid(Graphics g, Rectangle cellBounds, Color gridColor, int width)
        {
            using (Pen pen = new Pen(gridColor, width))
                g.DrawRectangle(pen, cellBounds.Left, cellBounds.Top, cellBounds.Width - 1, cellBounds.Height - 1);
        }

        /// <summary>
        /// Text starts at the left edge and is centred vertically, e.g. a 40-pixel area and a
        /// 13-pixel font give a top offset of 13.5.
        /// </summary>
        private static void DrawHorizontalTextInCell(Graphics g, string text, Rectangle cellBounds, Font font, Color color)
        {
            using (Brush brush = new SolidBrush(color))
                g.DrawString(text, font, brush, cellBounds.Left, cellBounds.Top + (cellBounds.Height - font.Height) / 2f);
        }

        /// <summary>
        /// Horizontal centring uses the measured text width, e.g. a 200-pixel area and 80-pixel
        /// text start 60 pixels in.
        /// </summary>
        private static void DrawHorizontalTextInCellCenter(Graphics g, string text, Rectangle cellBounds, Font font, Color color)
        {
            using (Brush brush = new SolidBrush(color))
            {
                SizeF sz = g.MeasureString(text, font);
                g.DrawString(text, font, brush, cellBounds.Left + (cellBounds.Width - sz.Width) / 2, cellBounds.Top + (cellBounds.Height - font.Height) / 2f);
            }
        }
        #endregion Methods
    }
}
