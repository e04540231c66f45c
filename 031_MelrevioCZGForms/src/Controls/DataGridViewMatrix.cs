/*
 * Shows a two-dimensional matrix of cells inside a single WinForms DataGridView. Grid row 0 holds
 * the column captions, and grid columns 0 and 1 hold the row captions and a hidden control-signal
 * name. Every public method takes zero-based matrix indices and shifts them by the header offsets
 * before touching the grid. Sizing of rows and columns runs after each change unless BeginUpdate
 * was called, in which case EndUpdate runs it all once. Grid events are filtered by region and
 * raised again as matrix events, and subscribers paint data cell content through
 * MatrixCellContentPainting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Threading.Tasks;
using Syrotec.AltFXtension;
using Melrevio.CZGForms.Utils;
using Melrevio.Common;

namespace Melrevio.CZGForms.Controls
{
    /// <summary>
    /// A user control that wraps one DataGridView as a captioned matrix. Callers work in matrix
    /// coordinates, while the grid uses raw indices that include the header row and the two header
    /// columns. The control draws the header row, the row header column and the data cells itself
    /// in CellPainting. BeginInit and EndInit do nothing here.
    /// </summary>
    public class DataGridViewMatrix : UserControl, ISupportInitialize
    {
        /// <summary>
        /// One grid row sits above the data, so matrix row r lives in grid row r +
        /// RowIndex_DataStart.
        /// </summary>
        protected const int RowsCount_ColumnsHeader = 1;
        protected const int RowIndex_ColumnHeader = 0;
        protected const int RowIndex_DataStart = 1;

        /// <summary>
        /// Grid column 0 is the row caption and grid column 1 is the control-signal name. Matrix
        /// column c therefore lives in grid column c + 2.
        /// </summary>
        protected const int ColumnsCount_RowsHeader = 1;
        protected const int ColIndex_RowHeader = 0;
        protected const int ControlSignalNameIndex_RowHeader = 1;
        protected const int ColIndex_DataStart = 2;

        /// <summary>
        /// Padding in pixels added to both caption column widths after their text is measured.
        /// </summary>
        protected const int AdditionalWidth = 30;
        /// <summary>
        /// Padding added to data row heights and data column widths. Despite the name, it is used
        /// for widths as well.
        /// </summary>
        protected const int AdditionalHeight = 4;
        /// <summary>
        /// Cap in pixels on measured caption widths and on the header row height. Both row caption
        /// column width methods also use it as their width limit.
        /// </summary>
        protected const int MaxHeight = 500;
        /// <summary>
        /// Width limit passed to MeasureTextHeight when sizing data columns. Because captions are
        /// drawn rotated, this bounds the header text's line length.
        /// </summary>
        protected const int MaxWidth = 50;

        private DataGridView dataGridView;
        /// <summary>
        /// Lazily loaded and shared by every instance; BmpChecked fills it on first use.
        /// </summary>
        private static Bitmap m_BmpChecked;

        private int m_MatrixColumnsCount = 0;
        private int m_MatrixRowsCount = 0;

        /// <summary>
        /// Loads the check mark once and makes magenta pixels transparent. DrawChecked then draws
        /// it over any cell background.
        /// </summary>
        private static Bitmap BmpChecked
        {
            get
            {
                if (m_BmpChecked == null)
                {
                    m_BmpChecked = Properties.Resources.Galka;
                    m_BmpChecked.MakeTransparent(Color.Magenta);
                }
                return m_BmpChecked;
            }
        }

        private static Bitmap m_BmpThreeState;
        /// <summary>
        /// Same lazy pattern as BmpChecked, for the mark drawn by DrawThreeState.
        /// </summary>
        private static Bitmap BmpThreeState
        {
            get
            {
                if (m_BmpThreeState == null)
                {
                    m_BmpThreeState = Properties.Resources.ThirdStateMark;
                    m_BmpThreeState.MakeTransparent(Color.Magenta);
                }
                return m_BmpThreeState;
            }
        } 

        /// <summary>
        /// Идет перенастройка матрицы
        /// </summary>
        protected bool InUpdating
        {
            // Set by BeginUpdate and cleared by EndUpdate. While it is true, the add, remove,
            // set-header and count-changed paths skip their automatic sizing.
            get;
            private set;
        }
        
        #region множество свойств

        /// <summary>
        /// Setting this resizes the grid to 1 + value rows. New rows are blank, and sizing runs
        /// through OnMatrixRowsCountChanged. Assigning the current value does nothing.
        /// </summary>
        [Category("Matrix")]
        [DefaultValue(0)]
        public int MatrixRowsCount
        {
            get { return m_MatrixRowsCount; }
            set
            {
                if (m_MatrixRowsCount != value)
                {
                    m_MatrixRowsCount = value;
                    // The header row is always kept, so a value of 0 leaves just grid row 0.
                    this.dataGridView.RowCount = RowsCount_ColumnsHeader + m_MatrixRowsCount;
                    OnMatrixRowsCountChanged();
                }
            }
        }
        /// <summary>
        /// Setting this resizes the grid to 2 + value columns, which keeps both header columns.
        /// Width and header height sizing then run through OnMatrixCoulumnsCountChanged.
        /// </summary>
        [Category("Matrix")]
        [DefaultValue(0)]
        public int MatrixColumnsCount
        {
            get { return m_MatrixColumnsCount; }
            set
            {
                if (m_MatrixColumnsCount != value)
                {
                    m_MatrixColumnsCount = value;
                    this.dataGridView.ColumnCount = ColIndex_DataStart + m_MatrixColumnsCount;
                    OnMatrixCoulumnsCountChanged();
                }
            }
        }

        /// <summary>
        /// Matrix row of the grid's current cell. This is -1 when the header row is current, and -2
        /// when there is no current cell, because the grid then reports -1.
        /// </summary>
        [Browsable(false)]
        public int CurrentMatrixRowIndex
        {
            get { return this.dataGridView.CurrentCellAddress.Y - RowIndex_DataStart; }
        }
        /// <summary>
        /// Matrix column of the current cell. Values below 0 mean a header column or no current
        /// cell, for example -3 when the grid reports -1.
        /// </summary>
        [Browsable(false)]
        public int CurrentMatrixColumnIndex
        {
            get { return this.dataGridView.CurrentCellAddress.X - ColIndex_DataStart; }
        }

        #endregion

        #region ресурсы

        public DataGridView DataGridView
        {
            get { return dataGridView; }
        }

        /// <summary>
        /// Write-only shortcut to the control's Font. The sizing methods measure with that font.
        /// </summary>
        public Font SetFont
        {
            set { this.Font = value; }
        }

        #endregion

        /// <summary>
        /// The designer sets up the grid. The constructor then hides the control-signal column, so
        /// only the caption column and data columns show. Double buffering is turned on for the
        /// grid.
        /// </summary>
        public DataGridViewMatrix()
        {
            InitializeComponent();
            this.dataGridView.Columns[ControlSignalNameIndex_RowHeader].Visible = false;
            SetControlDoubleBuffered.SetDoubleBufferedValue(this.dataGridView, true);
        }

        /// <summary>
        /// Добавить строку
        /// </summary>
        /// <param name="rowHeader">заголовок строки</param>
        public void AddMatrixRow(String rowHeader)
        {
            // Appends a grid row and gives its caption cell the look of a row header cell. The
            // count field is raised directly rather than through MatrixRowsCount, so RowCount is
            // not changed a second time.
            int j = dataGridView.Rows.Add();
            dataGridView.Rows[j].Cells[ColIndex_RowHeader].Value = rowHeader;
            dataGridView.Rows[j].Cells[ColIndex_RowHeader].Style = dataGridView.Rows[j].HeaderCell.InheritedStyle;
            m_MatrixRowsCount++;

            // Unlike OnMatrixRowsCountChanged, this path does not resize the control-signal
            // column. EndUpdate does resize it.
            if (!InUpdating)
            {
                AdjustDataRowsHeigths();
                AdjustRowsHeaderColumnWidth();
            }
        }

       
        public void RemoveMatrixRow(int index)
        {
            // Grid row index + 1 is matrix row index, because RowIndex_DataStart is 1. The count
            // change then drives the usual row sizing.
            dataGridView.Rows.RemoveAt(index + 1);
            m_MatrixRowsCount--;
            OnMatrixRowsCountChanged();
        }

        /// <summary>
        /// Добавить столбец
        /// </summary>
        /// <param name="columnHeader">заголовок столбца</param>
        public void AddMatrixColumn(String columnHeader)
        {
            // Appends a new text column and styles its header-row cell like a column header. The
            // count field is raised directly, so ColumnCount is not set again before sizing runs.
            int i = dataGridView.Columns.Add(new DataGridViewTextBoxColumn());
            dataGridView[i, RowIndex_ColumnHeader].Value = columnHeader;
            dataGridView[i, RowIndex_ColumnHeader].Style = dataGridView.Columns[i].HeaderCell.InheritedStyle;
            m_MatrixColumnsCount++;
            OnMatrixCoulumnsCountChanged();
        }

        /// <summary>
        /// Removes a grid column and lowers the count. Column sizing is skipped while InUpdating is
        /// set.
        /// </summary>
        public void RemoveMatrixColumn(int index)
        {
            dataGridView.Columns.RemoveAt(index + 1);
            m_MatrixColumnsCount--;

            if (!InUpdating)
            {
                AdjustDataColumnsWidths();
                AdjustColumnsHeaderRowHeight();
            }
        }

        /// <summary>
        /// Задает размер строк и столбцов таким образом, чтоб в них поместился текст
        /// </summary>
        public void SetMatrixRowHeightWidth()
        {
            AdjustRowsHeaderColumnWidth();
            AdjustDataRowsHeigths();
        }

        /// <summary>
        /// Установить заголовок строки
        /// </summary>
        /// <param name="rowIndex">Номер строки</param>
        /// <param name="rowHeader">Заголовок строки</param>
        public void SetMatrixRowHeader(int rowIndex, string rowHeader, String controlSignalName = "", int count = 0)
        {
            GetMatrixRow(rowIndex).Cells[ColIndex_RowHeader].Value = rowHeader;
            GetMatrixRow(rowIndex).Cells[ControlSignalNameIndex_RowHeader].Value = controlSignalName;
            GetMatrixRow(rowIndex).Cells[ColIndex_RowHeader].Style.BackColor = SystemColors.Control;
            if (!InUpdating && rowIndex >= count)
                InvalidateMatrixRow(rowIndex);
        }

        /// <summary>
        /// Stores the caption of the control-signal column in the header row. That cell is painted
        /// rotated like the data column captions.
        /// </summary>
        public void SetMatrixControlSignalColumnHeader(string columnHeader)
        {
            dataGridView[ControlSignalNameIndex_RowHeader, RowIndex_ColumnHeader].Value = columnHeader;
        }

        /// <summary>
        /// Установить заголовок столбца
        /// </summary>
        /// <param name="columnIndex">Номер столбца</param>
        /// <param name="columnHeader">Заголовок столбца</param>
        public void SetMatrixColumnHeader(int columnIndex, string columnHeader, int count = 0)
        {
            // Returns silently when the header row or the target grid column does not exist yet.
            if (dataGridView.Rows.Count - 1 < RowIndex_ColumnHeader || dataGridView.Columns.Count - 1 < ColIndex_DataStart + columnIndex) return;

            dataGridView[ColIndex_DataStart + columnIndex, RowIndex_ColumnHeader].Value = columnHeader;
            dataGridView[ColIndex_DataStart + columnIndex, RowIndex_ColumnHeader].Style.BackColor = SystemColors.Control;
            // With count = 0 the test always passes for a non-negative index. When count is the
            // column total N, only the last column (N - 1) triggers the full resize, which spares
            // a loop that sets every header the sizing work.
            if (!InUpdating && columnIndex >= count - 1)
            {
                AdjustDataColumnsWidths();
                AdjustColumnsHeaderRowHeight();
                InvalidateMatrixColumn(columnIndex);
            }
        }

        /// <summary>
        /// Starts a batch. Until EndUpdate, adds, removes and header changes skip their sizing.
        /// </summary>
        public void BeginUpdate()
        {
            InUpdating = true;
        }

        public void EndUpdate()
        {
            // Runs every sizing step once while InUpdating is still true. The Adjust methods do
            // not check the flag, so the order only affects which measurements come first.
            AdjustDataColumnsWidths();
            AdjustColumnsHeaderRowHeight();
            AdjustDataRowsHeigths();
            AdjustRowsHeaderColumnWidth();
            AdjustSignalNameRowsHeaderColumnWidth();
            InUpdating = false;
        }

        /// <summary>
        /// Получить ячейку матрицы
        /// </summary>
        /// <param name="columnIndex">Номер столбца</param>
        /// <param name="rowIndex">Номер строки</param>
        /// <returns></returns>
        public DataGridViewCell GetMatrixCell(int columnIndex, int rowIndex)
        {
            // Shifts a matrix cell into the grid; for example matrix (0, 0) is grid cell (2, 1).
            // Out-of-range indices are passed straight to the grid indexer.
            return dataGridView[ColIndex_DataStart + columnIndex, RowIndex_DataStart + rowIndex];
        }

        public DataGridViewColumn GetMatrixColumn(int columnIndex)
        {
            return dataGridView.Columns[ColIndex_DataStart + columnIndex];
        }

        /// <summary>
        /// The hidden grid column 1 that holds control-signal names.
        /// </summary>
        public DataGridViewColumn GetMatrixControlSignalColumn()
        {
            return dataGridView.Columns[ControlSignalNameIndex_RowHeader];
        }

        public DataGridViewRow GetMatrixRow(int rowIndex)
        {
            return dataGridView.Rows[RowIndex_DataStart + rowIndex];
        }
        /// <summary>
        /// Grid row 0, which holds the column captions.
        /// </summary>
        public DataGridViewRow GetMatrixHeaderRow()
        {
            return dataGridView.Rows[RowIndex_ColumnHeader];
        }

        public static void DrawImageInCell(Graphics g, Rectangle cellBounds, Image image)
        {
            // Centers the image in the cell without scaling. For example, a 16×16 image in a 40×20
            // cell at (100, 50) is drawn at (112, 52). If the image is larger than the cell, the
            // offsets go negative and the image overflows the cell on every side.
            Rectangle pinRect = new Rectangle(cellBounds.Left + (cellBounds.Width - image.Width) / 2, cellBounds.Top + (cellBounds.Height - image.Height) / 2, image.Width, image.Height);
            g.DrawImage(image, pinRect);
        }

        public static void DrawDisabled(Graphics g, Rectangle cellBounds)
        {
            // Fills one pixel short on the right and bottom so the grid lines drawn by DrawCell
            // stay visible.
            Rectangle rec = new Rectangle(cellBounds.Left, cellBounds.Top, cellBounds.Width-1, cellBounds.Height-1);
            g.FillRectangle(Brushes.LightGray, rec);
        }

        public static void DrawChecked(Graphics g, Rectangle cellBounds)
        {
            DrawImageInCell(g, cellBounds, BmpChecked);
        }

        public static void DrawThreeState(Graphics g, Rectangle cellBounds)
        {
            DrawImageInCell(g, cellBounds, BmpThreeState);
        }

        public void InvalidateMatrixColumn(int columnIndex)
        {
            this.dataGridView.InvalidateColumn(columnIndex + ColIndex_DataStart);
        }
        public void InvalidateMatrixRow(int rowIndex)
        {
            this.dataGridView.InvalidateRow(rowIndex + RowIndex_DataStart);
        }
        public void InvalidateMatrixCell(int columnIndex, int rowIndex)
        {
            this.dataGridView.InvalidateCell(columnIndex + ColIndex_DataStart, rowIndex + RowIndex_DataStart);
        }

        public void SetMatrixColumnsReadOnly(bool isReadOnly)
        {
            // Applies ReadOnly to every grid column through Each, including both header columns.
            this.dataGridView.Columns.OfType<DataGridViewColumn>().Each(x => x.ReadOnly = isReadOnly);
        }

        /// <summary>
        /// Gives every data column the same width. Captions are drawn rotated by -90 degrees, so
        /// the width must fit the text's height.
        /// </summary>
        protected virtual void AdjustDataColumnsWidths()
        {
            int columnsCount = ColIndex_DataStart + MatrixColumnsCount;
            // Skips sizing when the header row is missing or the grid has fewer columns than
            // MatrixColumnsCount implies, for example during a count change.
            if (dataGridView.Rows.Count - 1 < RowIndex_ColumnHeader || dataGridView.Columns.Count < columnsCount) return;

            using (Graphics gr = this.CreateGraphics())
            {
                // Starting from a scaled floor of 12, the widest rotated caption wins. Measured
                // heights of 14 and 28 give 28, then + 4 = 32, and each column becomes 32 plus its
                // divider width.
                int maxWidth = DpiScale.GetScaledSize(12);
                for (int i = ColIndex_DataStart; i < columnsCount; i++)
                {
                    DataGridViewCell headerCell = this.dataGridView[i, RowIndex_ColumnHeader];
                    int measuredWidth = DataGridViewCell.MeasureTextHeight(gr, (String)headerCell.FormattedValue, this.Font, MaxWidth, TextFormatFlags.Default);
                    if (measuredWidth > maxWidth)
                        maxWidth = measuredWidth;
                }
                maxWidth += AdditionalHeight;
                for (int i = ColIndex_DataStart; i < columnsCount; i++)
                {
                    dataGridView.Columns[i].Width = maxWidth + dataGridView.Columns[i].DividerWidth;
                }
            }
        }

        /// <summary>
        /// Sets the header row height from the longest caption's text width, because rotation turns
        /// that width into height. The measurement is limited to 500.
        /// </summary>
        private void AdjustColumnsHeaderRowHeight()
        {
            int columnsCount = ColIndex_DataStart + MatrixColumnsCount;
            if (dataGridView.Rows.Count - 1 < RowIndex_ColumnHeader || dataGridView.Columns.Count < columnsCount) return;

            using (Graphics gr = this.CreateGraphics())
            {
                // The floor is a scaled 15. After the loop, 5 pixels are added, so a 120-pixel
                // widest caption gives 125.
                int maxHeight = DpiScale.GetScaledSize(15);
                for (int i = ColIndex_DataStart; i < columnsCount; i++)
                {
                    DataGridViewCell headerCell = this.dataGridView[i, RowIndex_ColumnHeader];
                    int measuredHeight = DataGridViewCell.MeasureTextWidth(gr, (String)headerCell.FormattedValue, this.Font, MaxHeight, TextFormatFlags.Default);
                    if (measuredHeight > maxHeight)
                        maxHeight = measuredHeight;
                }
                maxHeight += 5;

                // The height is capped at half the parent form's height so a long caption cannot
                // take over the form.
                dataGridView.Rows[RowIndex_ColumnHeader].Height = Math.Min(maxHeight, (this.ParentForm?.Height ?? 0) / 2);
            }
        }

        /// <summary>
        /// Gives every data row one uniform height: the larger of a scaled 15 and the font height,
        /// plus the header row divider and 4. With a font height of 20, above the floor, and a
        /// divider of 0, rows become 24.
        /// </summary>
        public void AdjustDataRowsHeigths()
        {
            int rowsCount = RowIndex_DataStart + MatrixRowsCount;
            if (dataGridView.Rows.Count < rowsCount || dataGridView.Columns.Count - 1 < ColIndex_RowHeader) return;

            // The header row divider is added to every data row height, not the data rows' own
            // dividers.
            int existingRowsHeigth = Math.Max(DpiScale.GetScaledSize(15), this.Font.Height) + dataGridView.Rows[RowIndex_ColumnHeader].DividerHeight + AdditionalHeight;

            // rowsCount - RowIndex_DataStart equals MatrixRowsCount, which is the grid index of
            // the last data row. When both the first and last rows already have the target height,
            // the loop is skipped.
            if (dataGridView.Rows.Count > RowIndex_DataStart && dataGridView.Rows[RowIndex_DataStart].Height == existingRowsHeigth && dataGridView.Rows[rowsCount - RowIndex_DataStart].Height == existingRowsHeigth)
                return;
            for (int i = RowIndex_DataStart; i < rowsCount; i++)
                dataGridView.Rows[i].Height = existingRowsHeigth;
        }

        /// <summary>
        /// Sizes the caption column to its longest caption, up to a 500-pixel limit. If the longest
        /// caption is wider, every caption reaching the computed length is cut and ends in "...".
        /// Passing a font measures with it instead of the control's font.
        /// </summary>
        public void AdjustRowsHeaderColumnWidth(Font font = null)
        {
            int rowsCount = RowIndex_DataStart + MatrixRowsCount;
            if (dataGridView.Rows.Count < rowsCount || dataGridView.Columns.Count - 1 < ColIndex_RowHeader) return;

            using (Graphics gr = this.CreateGraphics())
            {
                Font f = font ?? this.Font;

                int maxCaptionLengthRowIndex = 0;
                // Captions must be longer than the digit count of MatrixRowsCount to win (for
                // example, more than 3 characters for 120 rows). If none qualify, index 0 stays
                // and the header row's own caption cell is measured.
                int maxCaptionLength = this.MatrixRowsCount.ToString().Length;

                // Chooses by character count, not pixels, so a shorter caption in wider glyphs can
                // lose to a longer one.
                for (int i = RowIndex_DataStart; i < rowsCount; i++)
                {
                    DataGridViewCell headerCell = this.dataGridView[ColIndex_RowHeader, i];
                    if (headerCell.FormattedValue != null && !string.IsNullOrEmpty(headerCell.FormattedValue.ToString()))
                    {
                        string caption = headerCell.FormattedValue.ToString();
                        if (caption.Length > maxCaptionLength)
                        {
                            maxCaptionLengthRowIndex = i;
                            maxCaptionLength = caption.Length;
                        }

                    }
                }
                string maxCaption = this.dataGridView[ColIndex_RowHeader, maxCaptionLengthRowIndex].FormattedValue?.ToString() ?? string.Empty;
                int measuredWidth = DataGridViewCell.MeasureTextWidth(gr, maxCaption, f, MaxHeight, TextFormatFlags.Default);
                if (measuredWidth > MaxHeight)
                {
                    // Binary search for the longest prefix that fits in 500 pixels. The step
                    // halves each pass, and the index moves back when the prefix is too wide and
                    // forward when it still has room.
                    int ceilSearchStep = maxCaptionLength >> 1;

                    int ceilSearchIndex = ceilSearchStep;

                    while (ceilSearchIndex < maxCaptionLength && ceilSearchStep != 0)
                    {
                        ceilSearchStep = ceilSearchStep >> 1;
                        String leftTestString = maxCaption.Substring(0, ceilSearchIndex);
                        int leftMeasuredTestWidth = DataGridViewCell.MeasureTextWidth(gr, leftTestString, f, MaxHeight, TextFormatFlags.Default);
                        if (leftMeasuredTestWidth > MaxHeight)
                            ceilSearchIndex -= ceilSearchStep;
                        else
                        {
                            // A fitting prefix is accepted once adding about one average character
                            // width would reach the limit, or once the step is exhausted. For
                            // example, at 20 px per character on a 40-character caption, the index
                            // goes 20 → 30 (too wide) → 25, where 500 + 500/24 ≥ 500, and captions
                            // are cut at 25 characters.
                            if (leftMeasuredTestWidth + leftMeasuredTestWidth / (ceilSearchIndex - 1) >= MaxHeight || ceilSearchStep == 0)
                            {
                                for (int z = 1; z < rowsCount; z++)
                                {
                                    // A data row with no caption value is read as empty. A caption
                                    // that was cut before keeps its full text in the tooltip.
                                    string rowCaption = dataGridView[0, z].Value?.ToString() ?? string.Empty;
                                    // Rebuilding from the tooltip lets a repeated call cut the
                                    // full text again instead of shortening an already cut
                                    // caption.
                                    string fullCaption = dataGridView[0, z].ToolTipText;
                                    if (!string.IsNullOrEmpty(fullCaption) && rowCaption.EndsWith("...") && fullCaption.StartsWith(rowCaption.Substring(0, rowCaption.Length - 3)))
                                        rowCaption = fullCaption;
                                    // Captions shorter than the cut length are left as they are.
                                    // The others keep their full text in the tooltip.
                                    if (rowCaption.Length >= ceilSearchIndex)
                                    {
                                        dataGridView[0, z].ToolTipText = rowCaption;
                                        dataGridView[0, z].Value = rowCaption.Substring(0, ceilSearchIndex) + "...";
                                    }
                                }
                                break;
                            }
                            else
                            {
                                ceilSearchIndex += ceilSearchStep;
                            }
                        }
                    }

                }
                // measuredWidth is that of the uncut caption, so the limit of 500 is applied here.
                // The result is at least a scaled 20, plus 30 padding.
                dataGridView.Columns[0].Width = Math.Min(Math.Max(DpiScale.GetScaledSize(20), measuredWidth), MaxHeight) + AdditionalWidth;
            }
        }

        /// <summary>
        /// Same measure-and-cut procedure as AdjustRowsHeaderColumnWidth, applied to the
        /// control-signal column (grid column 1).
        /// </summary>
        public void AdjustSignalNameRowsHeaderColumnWidth(Font font = null)
        {
            int rowsCount = RowIndex_DataStart + MatrixRowsCount;
            if (dataGridView.Rows.Count < rowsCount || dataGridView.Columns.Count - 1 < ControlSignalNameIndex_RowHeader) return;

            using (Graphics gr = this.CreateGraphics())
            {
                Font f = font ?? this.Font;

                // Starts from the first data row when one exists, and from the header row when the
                // grid has only that row.
                int maxCaptionLengthRowIndex = Math.Min(RowIndex_DataStart, dataGridView.RowCount - 1);
                int maxCaptionLength = this.MatrixRowsCount.ToString().Length;

                for (int i = RowIndex_DataStart; i < rowsCount; i++)
                {
                    DataGridViewCell headerCell = this.dataGridView[ControlSignalNameIndex_RowHeader, i];
                    if (headerCell.FormattedValue != null && !string.IsNullOrEmpty(headerCell.FormattedValue.ToString()))
                    {
                        string caption = headerCell.FormattedValue.ToString();
                        if (caption.Length > maxCaptionLength)
                        {
                            maxCaptionLengthRowIndex = i;
                            maxCaptionLength = caption.Length;
                        }

                    }
                }
                String maxCaption = this.dataGridView[ControlSignalNameIndex_RowHeader, maxCaptionLengthRowIndex].FormattedValue?.ToString() ?? string.Empty;
                int measuredWidth = DataGridViewCell.MeasureTextWidth(gr, maxCaption, f, MaxHeight, TextFormatFlags.Default);
                if (measuredWidth > MaxHeight)
                {
                    int ceilSearchStep = maxCaptionLength >> 1;

                    int ceilSearchIndex = ceilSearchStep;

                    while (ceilSearchIndex < maxCaptionLength && ceilSearchStep != 0)
                    {
                        ceilSearchStep = ceilSearchStep >> 1;
                        String leftTestString = maxCaption.Substring(0, ceilSearchIndex);
                        int leftMeasuredTestWidth = DataGridViewCell.MeasureTextWidth(gr, leftTestString, f, MaxHeight, TextFormatFlags.Default);
                        if (leftMeasuredTestWidth > MaxHeight)
                            ceilSearchIndex -= ceilSearchStep;
                        else
                        {
                            // Same acceptance rule as for the caption column: stop when one more
                            // average character would reach 500 pixels or the step is used up.
                            if (leftMeasuredTestWidth + leftMeasuredTestWidth / (ceilSearchIndex - 1) >= MaxHeight || ceilSearchStep == 0)
                            {
                                for (int z = 1; z < rowsCount; z++)
                                {
                                    // Empty or null names are read as empty. Names cut before are
                                    // restored from their tooltip before being cut again.
                                    string rowCaption = dataGridView[ControlSignalNameIndex_RowHeader, z].Value?.ToString() ?? string.Empty;
                                    string fullCaption = dataGridView[ControlSignalNameIndex_RowHeader, z].ToolTipText;
                                    if (!string.IsNullOrEmpty(fullCaption) && rowCaption.EndsWith("...") && fullCaption.StartsWith(rowCaption.Substring(0, rowCaption.Length - 3)))
                                        rowCaption = fullCaption;
                                    if (rowCaption.Length >= ceilSearchIndex)
                                    {
                                        dataGridView[ControlSignalNameIndex_RowHeader, z].ToolTipText = rowCaption;
                                        dataGridView[ControlSignalNameIndex_RowHeader, z].Value = rowCaption.Substring(0, ceilSearchIndex) + "...";
                                    }
                                }
                                break;
                            }
                            else
                            {
                                ceilSearchIndex += ceilSearchStep;
                            }
                        }
                    }

                }
                // Width comes from the uncut name's measurement, kept between a scaled 20 and 500,
                // plus 30.
                dataGridView.Columns[ControlSignalNameIndex_RowHeader].Width = Math.Min(Math.Max(DpiScale.GetScaledSize(20), measuredWidth), MaxHeight) + AdditionalWidth;
            }
        }

        #region события

        /// <summary>
        /// Raised for mouse clicks, Space and Shift on data cells only. The event carries matrix
        /// indices.
        /// </summary>
        [Category("Matrix")]
        public event EventHandler<MatrixCellClickEventArgs> MatrixCellClick;
        protected virtual void OnMatrixCellClick(int colIndex, int rowIndex)
        {
            var evt = MatrixCellClick;
            if (evt != null)
            {
                // Converts grid indices to matrix indices, so grid (2, 1) reaches handlers as (0,
                // 0).
                MatrixCellClickEventArgs e = new MatrixCellClickEventArgs(colIndex - ColIndex_DataStart, rowIndex - RowIndex_DataStart);
                evt(this, e);
            }
        }

        /// <summary>
        /// Raised for every mouse button press anywhere on the grid.
        /// </summary>
        [Category("Matrix")]
        public event EventHandler<MatrixMouseDownEventArgs> MatrixMouseDown;
        protected virtual void OnMatrixMouseDown(MouseButtons button, int colIndex, int rowIndex)
        {
            var evt = MatrixMouseDown;
            if (evt != null)
            {
                // A press outside any cell hit-tests to -1, -1, so handlers receive (-3, -2) and
                // must check for negative indices.
                MatrixMouseDownEventArgs e = new MatrixMouseDownEventArgs(button, colIndex - ColIndex_DataStart, rowIndex - RowIndex_DataStart);
                evt(this, e);
            }
        }

        [Category("Matrix")]
        public event EventHandler<EventArgs> MatrixHeaderRowDoubleClick;
        /// <summary>
        /// The indices are not passed on; subscribers get EventArgs.Empty and must read the current
        /// cell themselves.
        /// </summary>
        protected virtual void OnMatrixHeaderRowDoubleClick(int colIndex, int rowIndex)
        {
            this.MatrixHeaderRowDoubleClick?.Invoke(this, EventArgs.Empty);
        }

        [Category("Matrix")]
        public event EventHandler<MatrixCellContentPaintingEventArgs> MatrixCellContentPainting;
        /// <summary>
        /// Called by CellPainting with matrix indices, after the cell background and grid lines are
        /// drawn and before the focus rectangle.
        /// </summary>
        protected virtual void OnMatrixCellContentPainting(int colIndex, int rowIndex, Graphics g, Rectangle cellBounds, DataGridViewCellStyle cellStyle)
        {
            this.MatrixCellContentPainting?.Invoke(this, new MatrixCellContentPaintingEventArgs(colIndex, rowIndex, g, cellBounds, cellStyle));
        }
        [Category("Matrix")]
        public event EventHandler<MatrixCellFormattingEventArgs> MatrixCellFormatting;
        /// <summary>
        /// Receives matrix indices from CellFormatting for data cells only. Changes to cellStyle
        /// affect how the cell is painted.
        /// </summary>
        protected virtual void OnMatrixCellFormatting(int columnIndex, int rowIndex, DataGridViewCellStyle cellStyle)
        {
            this.MatrixCellFormatting?.Invoke(this, new MatrixCellFormattingEventArgs(columnIndex, rowIndex, cellStyle));
        }
        [Category("Matrix")]
        public event EventHandler<MatrixCellFormattingEventArgs> MatrixHeaderRowCellFormatting;
        /// <summary>
        /// Called with rowIndex already shifted, so handlers receive row -1 and a matrix column
        /// index.
        /// </summary>
        protected virtual void OnMatrixHeaderRowCellFormatting(int columnIndex, int rowIndex, DataGridViewCellStyle cellStyle)
        {
            this.MatrixHeaderRowCellFormatting?.Invoke(this, new MatrixCellFormattingEventArgs(columnIndex, rowIndex, cellStyle));
        }
        [Category("Matrix")]
        public event EventHandler<MatrixCellFormattingEventArgs> MatrixFormattingCell;
        /// <summary>
        /// Raised for every formatted cell, header cells included, with raw grid indices rather
        /// than matrix indices.
        /// </summary>
        protected virtual void OnMatrixFormattingCell(int columnIndex, int rowIndex, DataGridViewCellStyle cellStyle)
        {
            this.MatrixFormattingCell?.Invoke(this, new MatrixCellFormattingEventArgs(columnIndex, rowIndex, cellStyle));
        }
        [Category("Matrix")]
        public event EventHandler<MatrixCellClickEventArgs> MatrixCellEdit;
        /// <summary>
        /// Called from CellEndEdit with grid indices: column 1 and the grid row, not the matrix
        /// row.
        /// </summary>
        protected virtual void OnMatrixCellEdit(int columnIndex, int rowIndex)
        {
            this.MatrixCellEdit?.Invoke(this, new MatrixCellClickEventArgs(columnIndex, rowIndex));
        }
        /// <summary>
        /// Resizes data column widths and the header row height, unless a batch is open.
        /// </summary>
        protected virtual void OnMatrixCoulumnsCountChanged()
        {
            if (!InUpdating)
            {
                AdjustDataColumnsWidths();
                AdjustColumnsHeaderRowHeight();
            }
        }
        /// <summary>
        /// Resizes row heights and both caption column widths, unless a batch is open.
        /// </summary>
        protected virtual void OnMatrixRowsCountChanged()
        {
            if (!InUpdating)
            {
                AdjustDataRowsHeigths();
                AdjustRowsHeaderColumnWidth();
                AdjustSignalNameRowsHeaderColumnWidth();
            }
        }
        [Category("Matrix")]
        public event EventHandler<EventArgs> MatrixHeaderColumnDoubleClick;
        /// <summary>
        /// Raised for double-clicks in the caption column, including the header row's corner cell.
        /// Indices are not passed on.
        /// </summary>
        protected virtual void OnMatrixHeaderColumnDoubleClick(int colIndex, int rowIndex)
        {
            this.MatrixHeaderColumnDoubleClick?.Invoke(this, EventArgs.Empty);
        }

        #endregion


        #region Component Designer generated code
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here. The grid is a child control and goes
            // with the Controls collection in base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeColumns = false;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.RowCount = 1;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Empty;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Empty;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Empty;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Empty;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView.ColumnHeadersVisible = false;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1});
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.Location = new System.Drawing.Point(0, 0);
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.Size = new System.Drawing.Size(308, 311);
            this.dataGridView.TabIndex = 0;
            this.dataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellClick);
            this.dataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellDoubleClick);
            this.dataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView_CellFormatting);
            this.dataGridView.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellMouseMove);
            this.dataGridView.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellMouseLeave);
            this.dataGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellEndEdit);
            this.dataGridView.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridView_CellPainting);
            this.dataGridView.CellStateChanged += new System.Windows.Forms.DataGridViewCellStateChangedEventHandler(this.dataGridView_CellStateChanged);
            this.dataGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView_KeyDown);
            this.dataGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridView_MouseDown);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // DataGridViewMatrix
            // 
            this.Controls.Add(this.dataGridView);
            this.Name = "DataGridViewMatrix";
            this.Size = new System.Drawing.Size(308, 311);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        private void dataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            // CurrentCellAddress is (-1, -1) when no cell is current, which the data-cell tests
            // below reject.
            DataGridView dgv = (DataGridView)sender;
            int colIndex = dgv.CurrentCellAddress.X;
            int rowIndex = dgv.CurrentCellAddress.Y;
            // Space and Shift report a click only on a data cell.
            if (e.KeyCode == Keys.Space && colIndex >= ColIndex_DataStart && rowIndex >= RowIndex_DataStart)
                OnMatrixCellClick(colIndex, rowIndex);
            // A Shift key press alone counts as a click on the current data cell, just like Space.
            if (e.KeyCode == Keys.ShiftKey && colIndex >= ColIndex_DataStart && rowIndex >= RowIndex_DataStart)
                OnMatrixCellClick(colIndex, rowIndex);
        }

        private void dataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on the header row or either caption column are not raised as matrix clicks.
            if (e.ColumnIndex >= ColIndex_DataStart && e.RowIndex >= RowIndex_DataStart)
                OnMatrixCellClick(e.ColumnIndex, e.RowIndex);
        }

        private void dataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            // The hit test runs before any selection change so the event reports the cell under
            // the pointer.
            DataGridView.HitTestInfo hit = dataGridView.HitTest(e.X, e.Y);
            // A right click makes the cell under the pointer current, or clears the current cell
            // when the pointer is outside any cell.
            if (e.Button == MouseButtons.Right)
                dataGridView.CurrentCell = (hit.Type == DataGridViewHitTestType.Cell) ? dataGridView[hit.ColumnIndex, hit.RowIndex] : null;

            OnMatrixMouseDown(e.Button, hit.ColumnIndex, hit.RowIndex);
        }

        private void dataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double-click in the header row over a data column reports a column caption. A
            // double-click in column 0 reports a row caption.
            if (e.ColumnIndex >= ColIndex_DataStart && e.RowIndex == RowIndex_ColumnHeader)
                OnMatrixHeaderRowDoubleClick(e.ColumnIndex, e.RowIndex);
            else if (e.RowIndex >= 0 && e.ColumnIndex == ColIndex_RowHeader)
                OnMatrixHeaderColumnDoubleClick(e.ColumnIndex, e.RowIndex);
        }

        /// <summary>
        /// Wired to CellMouseEnter. It highlights the hovered cell's row caption and column caption
        /// together.
        /// </summary>
        private void dataGridView_CellMouseMove(object sender, DataGridViewCellEventArgs e)
        {
            dataGridView[ColIndex_RowHeader, e.RowIndex].Style.BackColor = dataGridView[e.ColumnIndex, RowIndex_ColumnHeader].Style.BackColor = Color.GreenYellow;
        }

        private void dataGridView_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            // Puts both captions back to SystemColors.Control, the same background the header
            // setters assign.
            dataGridView[ColIndex_RowHeader, e.RowIndex].Style.BackColor = dataGridView[e.ColumnIndex, RowIndex_ColumnHeader].Style.BackColor = SystemColors.Control;
        }

        private void dataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            const int ColIndex_ControlSignalName = 1;
            // Only edits to the control-signal name on data rows are reported.
            if (e.ColumnIndex != ColIndex_ControlSignalName || e.RowIndex <= RowIndex_ColumnHeader) return;
            OnMatrixCellEdit(ColIndex_ControlSignalName, e.RowIndex);
        }

        /// <summary>
        /// Paints three regions itself and marks them handled. Any other cell, such as the corner
        /// cell and the control-signal cells of data rows, gets default painting. Overrides can
        /// replace the whole scheme.
        /// </summary>
        protected virtual void dataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rect = e.CellBounds;

            // Header row cells from column 1 on are drawn with rotated text. That includes the
            // control-signal caption, which otherwise has no custom painting.
            if (e.RowIndex == RowIndex_ColumnHeader && e.ColumnIndex >= ControlSignalNameIndex_RowHeader)
            {
                // Saves the transform so the finally block restores it even if drawing throws.
                // Otherwise later cells would paint rotated.
                Matrix matrix = g.Transform;
                try
                {
                    DataGridViewPainter.DrawCell(g, e.CellBounds, e.CellStyle.BackColor, dataGridView.GridColor, true);
                    // After translating to the bottom-left corner and turning by -90 degrees,
                    // local x runs upward. So the text box is height × width and reads bottom to
                    // top, which is why sizing swaps text width and height.
                    g.TranslateTransform(rect.X, rect.Bottom);
                    g.RotateTransform(-90);
                    DataGridViewPainter.DrawStringInCell((String)dataGridView[e.ColumnIndex, e.RowIndex].FormattedValue, g, new Rectangle(0, 0, rect.Height, rect.Width), e.CellStyle.Font, e.CellStyle.ForeColor, 3);
                    e.Handled = true;
                }
                finally
                {
                    g.Transform = matrix;
                }
            }
            else if (e.ColumnIndex == ColIndex_RowHeader && e.RowIndex >= RowIndex_DataStart)
            {
                // Row captions are drawn unrotated within the cell bounds.
                DataGridViewPainter.DrawCell(g, e.CellBounds, e.CellStyle.BackColor, dataGridView.GridColor, true);
                DataGridViewPainter.DrawStringInCell((String)dataGridView[e.ColumnIndex, e.RowIndex].FormattedValue, g, rect, e.CellStyle.Font, e.CellStyle.ForeColor, 3);
                e.Handled = true;
            }
            else if (e.ColumnIndex >= ColIndex_DataStart && e.RowIndex >= RowIndex_DataStart)
            {
                // Background first, then subscriber content from MatrixCellContentPainting, then
                // the focus rectangle on top.
                DataGridViewPainter.DrawCell(g, e.CellBounds, e.CellStyle.BackColor, dataGridView.GridColor, true);
                OnMatrixCellContentPainting(e.ColumnIndex - ColIndex_DataStart, e.RowIndex - RowIndex_DataStart, e.Graphics, e.CellBounds, e.CellStyle);

                // The current cell gets a dotted black border inset to stay inside the grid lines.
                // The grid's own focus drawing is skipped because the event is handled.
                bool IsCurrent = dataGridView.CurrentCellAddress.X == e.ColumnIndex && dataGridView.CurrentCellAddress.Y == e.RowIndex;
                if (IsCurrent)
                {
                    using (Pen pen = new Pen(Color.Black, 1))
                    {
                        pen.DashStyle = DashStyle.Dot;
                        g.DrawRectangle(pen, rect.Left, rect.Top, rect.Width - 2, rect.Height - 2);
                    }
                }
                
                e.Handled = true;
            }
        }

        private void dataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Highlights the captions of the current cell's column and row by swapping in the
            // selection colors. CellStateChanged causes these cells to repaint when selection
            // moves.
            DataGridView dgv = (DataGridView)sender;
            if (e.RowIndex == RowIndex_ColumnHeader && e.ColumnIndex >= ColIndex_DataStart)
            {
                // Header formatting handlers run before the current-column highlight, so the
                // highlight wins for the current column.
                OnMatrixHeaderRowCellFormatting(e.ColumnIndex - ColIndex_DataStart, e.RowIndex - RowIndex_DataStart, e.CellStyle);
                bool IsCurrent = dgv.CurrentCellAddress.X == e.ColumnIndex;
                if (IsCurrent)
                {
                    e.CellStyle.BackColor = e.CellStyle.SelectionBackColor;
                    e.CellStyle.ForeColor = e.CellStyle.SelectionForeColor;
                }
            }
            else if (e.ColumnIndex == ColIndex_RowHeader && e.RowIndex >= RowIndex_DataStart)
            {
                // Only the row caption of the current row is highlighted; the control-signal cell
                // is not.
                bool IsCurrent = dgv.CurrentCellAddress.Y == e.RowIndex;
                if (IsCurrent)
                {
                    e.CellStyle.BackColor = e.CellStyle.SelectionBackColor;
                    e.CellStyle.ForeColor = e.CellStyle.SelectionForeColor;
                }
            }
            else if (e.ColumnIndex >= ColIndex_DataStart && e.RowIndex >= RowIndex_DataStart)
            {
                OnMatrixCellFormatting(e.ColumnIndex - ColIndex_DataStart, e.RowIndex - RowIndex_DataStart, e.CellStyle);
            }
            // Runs last for every cell and sees the style after the handlers and highlights above.
            OnMatrixFormattingCell(e.ColumnIndex, e.RowIndex, e.CellStyle);
        }

        private void dataGridView_CellStateChanged(object sender, DataGridViewCellStateChangedEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;

            // On any selection change, the cell and both of its captions are repainted so
            // CellFormatting can apply or clear the highlight.
            if ((e.StateChanged & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected)
            {
                dgv.InvalidateCell(e.Cell);
                dgv.InvalidateCell(e.Cell.ColumnIndex, RowIndex_ColumnHeader);
                // The first argument is a column index. RowIndex_ColumnHeader is 0, which is also
                // the caption column, so this repaints the row caption.
                dgv.InvalidateCell(RowIndex_ColumnHeader, e.Cell.RowIndex);
            }
        }

#endregion

        #endregion

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }





    }

    /// <summary>
    /// Base for matrix events. It holds a column and row index that only the constructor sets.
    /// Depending on the event, they may be matrix or raw grid indices.
    /// </summary>
    public class MatrixCellEventArgs : EventArgs
    {
        public int ColumnIndex { get; private set; }
        public int RowIndex { get; private set; }

        public MatrixCellEventArgs(int columnIndex, int rowIndex)
        {
            ColumnIndex = columnIndex;
            RowIndex = rowIndex;
        }
    }

    public class MatrixCellClickEventArgs : MatrixCellEventArgs
    {
        public MatrixCellClickEventArgs(int columnIndex, int rowIndex) : base(columnIndex, rowIndex) { }
    }

    /// <summary>
    /// Adds the pressed mouse button to the cell indices.
    /// </summary>
    public class MatrixMouseDownEventArgs : MatrixCellEventArgs
    {
        public MouseButtons Button { get; private set; }

        public MatrixMouseDownEventArgs(MouseButtons button, int columnIndex, int rowIndex) : base(columnIndex, rowIndex)
        {
            Button = button;
        }
    }

    /// <summary>
    /// Carries the grid's live cell style, so changes a handler makes to CellStyle affect the cell
    /// being formatted or painted.
    /// </summary>
    public class MatrixCellFormattingEventArgs : MatrixCellEventArgs
    {
        public DataGridViewCellStyle CellStyle { get; private set; }

        public MatrixCellFormattingEventArgs(int columnIndex, int rowIndex, DataGridViewCellStyle cellStyle) : base(columnIndex, rowIndex)
        {
            CellStyle = cellStyle;
        }
    }

    /// <summary>
    /// Adds the Graphics and bounds for drawing a data cell's content. They are valid only during
    /// the handler call.
    /// </summary>
    public class MatrixCellContentPaintingEventArgs : MatrixCellFormattingEventArgs
    {
        public Graphics Graphics { get; private set; }
        public Rectangle CellBounds { get; private set; }

        public MatrixCellContentPaintingEventArgs(int columnIndex, int rowIndex, Graphics graphics, Rectangle cellBounds, DataGridViewCellStyle cellStyle)
            : base(columnIndex, rowIndex, cellStyle)
        {
            Graphics = graphics;
            CellBounds = cellBounds;
        }
    }
}
