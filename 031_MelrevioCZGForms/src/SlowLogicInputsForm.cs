/*
 * Shows a grid that links slow-logic inputs, drawn as columns, to discrete signals, drawn as rows,
 * and lets the user edit those links. UpdateView rebuilds the grid from CZGConfig. Signals filters
 * the matrix entries by the current type filter, InitInputsGrid sizes the fixed area and works out
 * how many input columns fit, and the loops in UpdateView fill in captions, header buttons and
 * true/false link flags. The grid is painted by hand in dgvSignalsMap_CellPainting, which reads
 * the current cell to highlight related headers, so selection and scroll changes repaint the whole
 * grid. Clicks, the Space key, toolbar actions and dialogs pass each change to viewModel and then
 * call UpdateView again; the horizontal scroll bar sets inputOffset, the index of the first input
 * shown.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Melrevio.Common;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGForms.ViewModels;
using Melrevio.CZGForms.Views;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.SlowLogic;

namespace Melrevio.CZGForms
{
    public partial class SlowLogicInputsForm : CzgDocumentView2
    {
        /// <summary>
        /// Row index of the oscillography flags. It lies between the type and address rows 0–1 and
        /// the header row 3, and UpdateView hides it when CZGConfig.SlowLogicInputsOscillography()
        /// returns false.
        /// </summary>
        private const int rowOscillography = 2;
        /// <summary>
        /// Width in pixels of each input column, set in the constructor from the grid font: a font
        /// height of 13 gives 13 + 10 = 23.
        /// </summary>
        private int cbCollumnWidth = 0;
        // Количество видимых столбцов для объекта
        private int showColCnt = 0;
        /// <summary>
        /// Number of fixed descriptive columns (source, data type, number, description); input
        /// column i of the visible window sits at index i + 4.
        /// </summary>
        private const int collumnOffset = 4;
        /// <summary>
        /// Number of fixed header rows; signal j of Signals sits in row j + 4.
        /// </summary>
        private const int rowOffset = 4;
        // Смещение элементов в массиве
        private int inputOffset = 0;
        /// <summary>
        /// Bitmap that MarkCell draws centred in cells whose value is true.
        /// </summary>
        private Bitmap bmpGalka;
        private SlowLogicInputsViewModel viewModel;
        // Номер строки шапки
        private const int headerRowIndex = 3;
        /// <summary>
        /// Padding added to sbInputs.Maximum above scrollMaxValue. A scroll bar's user-reachable
        /// Value stops LargeChange − 1 below Maximum, so Maximum has to sit above the last offset
        /// wanted.
        /// </summary>
        private const int additionalSize = 8;

        /// <summary>
        /// Signal types shown as rows. The list starts as every CzgDiscreteSignalType except the
        /// four listed, and actFilter_Execute replaces it with the user's choice from
        /// SignalTypeDialog.
        /// </summary>
        private System.Collections.Generic.List<CzgDiscreteSignalType> signaltypes =
            Enum.GetValues(typeof (CzgDiscreteSignalType)).OfType<CzgDiscreteSignalType>().Except(new[]
        {
            CzgDiscreteSignalType.nnUNKNOWN,
            CzgDiscreteSignalType.nnLOCKOUT,
            CzgDiscreteSignalType.nnIN_RIN_GOOSE,
            CzgDiscreteSignalType.nnOUT_GOOSE
        }).ToList();

        public SlowLogicInputsForm()
        {
            InitializeComponent();
            // These handlers are added to those the designer attaches (ColumnAdded, Scroll,
            // SelectionChanged and KeyDown).
            dgvSignalsMap.Resize += dgvSignalsMap_Resize;
            dgvSignalsMap.CellClick += dgvSignalsMap_CellClick;
            dgvSignalsMap.CellMouseEnter += dgvSignalsMap_CellMouseEnter;
            dgvSignalsMap.CellMouseLeave += dgvSignalsMap_CellMouseLeave;
            dgvSignalsMap.CellPainting += dgvSignalsMap_CellPainting;
            dgvSignalsMap.Resize += dgvSignalsMap_Resize;
            dgvSignalsMap.RowHeadersVisible = false;
            dgvSignalsMap.ColumnHeadersVisible = false;
            // Users cannot add, delete, reorder or resize, because UpdateView maps rows and
            // columns to signals and inputs purely by index.
            dgvSignalsMap.AllowUserToAddRows =
                dgvSignalsMap.AllowUserToDeleteRows =
                    dgvSignalsMap.AllowUserToOrderColumns =
                        dgvSignalsMap.AllowUserToResizeColumns =

                            false;
            // Загрузка картинки из ресурсов
            bmpGalka = Properties.Resources.Galka;
            // Magenta pixels become transparent, so the cell background shows around the mark that
            // MarkCell draws.
            bmpGalka.MakeTransparent(Color.Magenta);
            // Double buffering is switched on for the grid, and every cell of it except the "..."
            // buttons is painted by hand in dgvSignalsMap_CellPainting.
            Melrevio.Common.SetControlDoubleBuffered.SetDoubleBufferedValue(dgvSignalsMap, true);
            cbCollumnWidth = dgvSignalsMap.Font.Height + 10;
        }

        /// <summary>
        /// Every edit handler below goes through this view model, which is built around this form.
        /// </summary>
        protected override void OnInitalizing()
        {
            viewModel = new SlowLogicInputsViewModel(this);
        }

        /// <summary>
        /// The base view's update request is answered by a full rebuild of the grid.
        /// </summary>
        protected override void OnUpdatingView()
        {
            UpdateView();
        }

        /// <summary>
        /// Signals listed as rows are matrix entries that have a discrete signal, are not
        /// slow-logic outputs and have a type in signaltypes; a CzgMmsFcdaSignal also needs InCalc
        /// set. Each read builds a new list, so callers keep one snapshot in a local variable.
        /// </summary>
        private System.Collections.Generic.List<CzgImos2> Signals
        {
            get
            {
                return CZGConfig.Matrix.ImosList.Where(x => x.DiscreteSignal != null
                                                            && !x.IsSlowLogicOutput
                                                            &&
                                                            signaltypes.Contains(x.DiscreteSignal.SignalType)
                                                            &&
                                                            ((x.DiscreteSignal is CzgMmsFcdaSignal &&
                                                              (x.DiscreteSignal as CzgMmsFcdaSignal).InCalc) ||
                                                             !(x.DiscreteSignal is CzgMmsFcdaSignal))).ToList();
            }
        }

        /// <summary>
        /// Инициализация сетки с сигналами
        /// </summary>
        /// <param name="recalcClmnWidth">Пересчитывать ширину столбцов</param>
        private void InitInputsGrid(bool recalcClmnWidth = false)
        {
            var signals = Signals;
            var list = CZGConfig.SlowLogicInputs;
            var grid = dgvSignalsMap;
            // At least the four fixed columns and rows must exist before the header captions are
            // written into row 3.
            grid.ColumnCount = Math.Max(collumnOffset, grid.ColumnCount);
            grid.RowCount = Math.Max(rowOffset, grid.RowCount);
            // The form's Graphics object is used only to measure text for column widths and row
            // heights, and the using block disposes it.
            using (Graphics g = CreateGraphics())
            {
                grid[0, 3].Value = Properties.Resources.SlowLogicSource;
                grid[1, 3].Value = Properties.Resources.SlowLogicDataType;
                grid[2, 3].Value = Properties.Resources.SlowLogicNumber;
                grid[2, 3].Value = Properties.Resources.SlowLogicInputsFormSignal;

                // With recalcClmnWidth, columns 2 and 3 are fitted to the longest of the header
                // text and the signals' group numbers or names, plus 5 pixels.
                if (recalcClmnWidth)
                {
                    grid.Columns[2].Width = Math.Max((int) g.MeasureString(grid[2, 2].Value.ToString(),
                        grid.Font).Width, signals.Select((x,i) => (int)g.MeasureString(x.GroupNumber, 
                            grid.Font).Width).Max()) + 5;

                    grid[3, 3].Value = Properties.Resources.SlowLogicDescription;
                    grid.Columns[3].Width = Math.Max((int) g.MeasureString(grid[3, 2].Value.ToString(),
                        grid.Font).Width, signals.Select((x,i) => (int)g.MeasureString(x.Name, 
                            grid.Font).Width).Max()) + 5;
                }
                // Row 0 holds the rotated signal type text at a fixed height of 30 pixels.
                dgvSignalsMap.Rows[0].Height = 30;
                // Row 1 holds "n: address" turned on its side, so the widest such text sets its
                // height, plus 5 pixels. The height is capped at a quarter of the grid height,
                // which is 100 for a 400-pixel grid. With no inputs the height stays as it was.
                if (list.Any())
                    grid.Rows[1].Height = Math.Min(list.Select((x,i) => (int)g.MeasureString((i+1) + ": " + x.Address,
                        grid.Font).Width).Max() + 5, grid.Height >> 2);
            }
            // The free width after the fixed columns (each counted with 2 extra pixels) is divided
            // by the input column width, minus one column. Example: a 600-pixel grid with fixed
            // widths 100, 80, 60 and 150 uses 398, which leaves 202; 202 / 23 = 8, minus 1 gives
            // 7.
            showColCnt = (grid.Width - grid.Columns.OfType<DataGridViewColumn>().Where(c => c.Index < collumnOffset).
                Select(c => c.Width + 2).Sum())/cbCollumnWidth - 1;
            // The count is clamped so it is never negative and never exceeds the inputs left after
            // inputOffset; with 5 inputs and inputOffset 3 the limit is 2.
            showColCnt = Math.Max(0, Math.Min(showColCnt, list.Count - inputOffset));
            // Changing ColumnCount adds or drops input columns, and each added column passes
            // through dgvSignalsMap_ColumnAdded.
            grid.ColumnCount = showColCnt + collumnOffset;
            grid.Columns.Cast<DataGridViewColumn>().ToList().ForEach(c =>
            {
                if (c.Index < collumnOffset)
                    return;
                // Input columns share one width and are read-only; their values change only
                // through InvertCellValue, on a click or the Space key.
                c.Width = cbCollumnWidth;
                c.ReadOnly = true;
            });
            // The handler is detached and attached again, which leaves exactly one subscription
            // however often this method runs.
            sbInputs.Scroll -= sbInputs_Scroll;
            // The range is list.Count − showColCnt + 1, but at least 1. For example, 20 inputs
            // with 7 shown give 14. Value is pulled down to this limit when the list has shrunk.
            int scrollMaxValue = list.Count - showColCnt + 1;
            scrollMaxValue = scrollMaxValue < 1 ? 1 : scrollMaxValue;
            sbInputs.Maximum = scrollMaxValue + additionalSize;
            sbInputs.Value = sbInputs.Value > scrollMaxValue ? scrollMaxValue : sbInputs.Value;
            sbInputs.Scroll += sbInputs_Scroll;
            // Setting the fixed columns explicitly resizable overrides the grid-wide
            // AllowUserToResizeColumns = false for them.
            Enumerable.Range(0, collumnOffset).Cast<int>()
                .ToList().ForEach(c => grid.Columns[c].Resizable = DataGridViewTriState.True);
            // The user can resize row 1 to reveal long addresses beyond the automatic height.
            grid.Rows[1].Resizable = DataGridViewTriState.True;
        }
        /// <summary>
        /// Обновление вида таблицы
        /// </summary>
        private void UpdateView()
        {
            var signals = Signals;
            var list = CZGConfig.SlowLogicInputs;
            // The grid gets one row per signal plus the four fixed rows.
            dgvSignalsMap.RowCount = signals.Count + rowOffset;
            dgvSignalsMap.Rows[rowOscillography].Visible = CZGConfig.SlowLogicInputsOscillography();
            // InitInputsGrid has to run after RowCount is set and before the loops below, which
            // depend on the showColCnt it computes.
            InitInputsGrid();
            dgvSignalsMap.Columns.OfType<DataGridViewColumn>().ToList().ForEach(c => c.SortMode = DataGridViewColumnSortMode.NotSortable);
            for (int j = 0; j < signals.Count; j++)
            {
                // The row Tag holds the signal itself; InvertCellValue reads it back to learn
                // which signal a clicked row stands for.
                dgvSignalsMap.Rows[j + rowOffset].Tag = signals[j];
                dgvSignalsMap.Rows[j + rowOffset].Cells[0].Value = signals[j].DiscreteSignal.SourceCaption;
                dgvSignalsMap.Rows[j + rowOffset].Cells[1].Value = signals[j].DiscreteSignal.SignalTypeCaption;
                dgvSignalsMap.Rows[j + rowOffset].Cells[2].Value = signals[j].GroupNumber;
                // A goose input signal shows its packet name in the description column; every
                // other signal shows its own name.
                dgvSignalsMap.Rows[j + rowOffset].Cells[3].Value = signals[j].DiscreteSignal is CzgInGooseSignal
                    ? (signals[j].DiscreteSignal as CzgInGooseSignal).Signal.PacketName
                    : signals[j].Name;
            }
            dgvSignalsMap.Columns.OfType<DataGridViewColumn>().ToList().ForEach(c => c.SortMode = DataGridViewColumnSortMode.NotSortable);
            for (int i = 0; i < signals.Count; i++)
            {
                dgvSignalsMap.Rows[i + rowOffset].Tag = signals[i];
                dgvSignalsMap.Rows[i + rowOffset].Cells[1].Value = signals[i].DiscreteSignal.SignalTypeCaption;
                dgvSignalsMap.Rows[i + rowOffset].Cells[2].Value = signals[i].GroupNumber;
                dgvSignalsMap.Rows[i + rowOffset].Cells[3].Value = signals[i].DiscreteSignal is CzgInGooseSignal
                    ? (signals[i].DiscreteSignal as CzgInGooseSignal).Signal.PacketName
                    : signals[i].Name;
            }

            // Visible column i shows list item i + inputOffset. With inputOffset 3, item 3 lands
            // in column 4 and is labelled "4: address".
            for (int i = 0; i < showColCnt; i++)
            {
                int currIndex = i + inputOffset;
                // The column Tag holds the input item, which the click, paint and toolbar handlers
                // read back; fixed columns carry no item.
                dgvSignalsMap.Columns[i + collumnOffset].Tag = list[currIndex];
                dgvSignalsMap.Rows[0].Cells[i + collumnOffset].Value = list[currIndex].SignalType.ToString();
                dgvSignalsMap.Rows[1].Cells[i + collumnOffset].Value = (currIndex + 1) + ": " + list[currIndex].Address;
                DataGridViewCell cell = dgvSignalsMap.Rows[headerRowIndex].Cells[i + collumnOffset];
                // In input columns the row 3 cells become "..." buttons that open
                // LogicSignalEditorDialog. An existing button cell is kept; any other cell is
                // disposed and replaced.
                if (!(cell is DataGridViewButtonCell))
                {
                    cell.Dispose();
                    dgvSignalsMap.Rows[headerRowIndex].Cells[i + collumnOffset]
                        = new DataGridViewButtonCell {Value = "..."};
                }
            }
            // Row 2 gets each input's oscillography flag. A signal row gets true only where the
            // input's Imos is that row's signal.
            for (int i = 0; i < showColCnt; i++)
            {
                dgvSignalsMap[i + collumnOffset, rowOscillography].Value = list[i + inputOffset].Oscillography;
                for (int j = 0; j < signals.Count; j++)
                    dgvSignalsMap[i + collumnOffset, j + rowOffset].Value = (list[i + inputOffset].Imos == signals[j]);
            }
            // Header rows and fixed columns are frozen and read-only, so they stay in view while
            // the grid scrolls.
            for (int i = 0; i < rowOffset; i++)
            {
                dgvSignalsMap.Rows[i].DefaultCellStyle.BackColor = SystemColors.Control;
                dgvSignalsMap.Rows[i].ReadOnly = dgvSignalsMap.Rows[i].Frozen = true;
            }
            for (int i = 0; i < collumnOffset; i++)
            {
                dgvSignalsMap.Columns[i].DefaultCellStyle.BackColor = SystemColors.Control;
                dgvSignalsMap.Columns[i].ReadOnly = dgvSignalsMap.Columns[i].Frozen = true;
            }
            dgvSignalsMap.Rows[headerRowIndex].DefaultCellStyle.BackColor = Color.AliceBlue;
            dgvSignalsMap.Invalidate();
        }
        /// <summary>
        /// Изменение размеров сетки
        /// </summary>
        private void dgvSignalsMap_Resize(object sender, EventArgs e)
        {
            // After the helper call, the grid is rebuilt, because showColCnt depends on the grid's
            // width.
            Utils.DataGridViewHelper.SetFrozenRowsOnResizeDataGridView(sender as DataGridView, 1);
            UpdateView();
        }
        /// <summary>
        /// Подсветка строки и столбца под курсором
        /// </summary>
        private void dgvSignalsMap_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Only signal rows in input columns react. The hovered column's rows 0–1 and the
            // hovered row's columns 1–3 get a GreenYellow style, which CellPainting picks up
            // through e.CellStyle.
            var dgv = sender as DataGridView;
            if (dgv == null || e.RowIndex < 4 || e.ColumnIndex < 4 || (e.RowIndex >= dgv.RowCount)
                || (e.ColumnIndex >= dgv.ColumnCount)) return;
            dgv[e.ColumnIndex, 0].Style.BackColor = dgv[e.ColumnIndex, 1].Style.BackColor 
                = dgv[1, e.RowIndex].Style.BackColor = dgv[2, e.RowIndex].Style.BackColor 
                = dgv[3, e.RowIndex].Style.BackColor = Color.GreenYellow;
        }
        /// <summary>
        /// Процедура нарисовывают "галочку"
        /// </summary>
        protected void MarkCell(Graphics g, Rectangle cellRect)
        {
            // Вычисляем координаты иконки по центру ячейки
            Rectangle rect = new Rectangle(cellRect.Left + (cellRect.Width - bmpGalka.Width) / 2,
                cellRect.Top + (cellRect.Height - bmpGalka.Height) / 2, bmpGalka.Width, bmpGalka.Height);
            // Рисуем эмблему
            g.DrawImage(bmpGalka, rect);
        }
        /// <summary>
        /// Снятие подсветки строки и столбца
        /// </summary>
        private void dgvSignalsMap_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            var dgv = sender as DataGridView;
            if (dgv == null || e.RowIndex < 4 || e.ColumnIndex < 4 || (e.RowIndex >= dgv.RowCount)
                || (e.ColumnIndex >= dgv.ColumnCount)) return;
            // The styles set on mouse enter are reset to SystemColors.Control, within the same
            // bounds.
            dgv[e.ColumnIndex, 0].Style.BackColor = dgv[e.ColumnIndex, 1].Style.BackColor 
                = dgv[1, e.RowIndex].Style.BackColor = dgv[2, e.RowIndex].Style.BackColor
                = dgv[3, e.RowIndex].Style.BackColor = SystemColors.Control;
        }
        /// <summary>
        /// Отрисовка ячейки сетки
        /// </summary>
        private void dgvSignalsMap_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Every cell except the "..." buttons is painted here, and the event is marked handled
            // so the grid's default painting is skipped.
            var dgv = sender as DataGridView;
            if (dgv == null) return;
            if (e.ColumnIndex >= dgv.ColumnCount || e.RowIndex >= dgv.RowCount || e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            if (dgv[e.ColumnIndex, e.RowIndex] is DataGridViewButtonCell) return;
            var cell = dgv[e.ColumnIndex, e.RowIndex];
            Rectangle br = e.CellBounds;
            Graphics gr = e.Graphics;

            Color Bk_cignal_pana = e.CellStyle.BackColor;
            Color FG_cignal_pana = e.CellStyle.ForeColor;
            Color Bk_cignal_line = dgv.GridColor;
            DataGridViewCell currentCell = dgv.CurrentCell;

            // Cells are highlighted if they are the current cell itself, columns 1–3 of the
            // current signal row, or rows 0–1 of the current input column. Column 0 is never
            // highlighted.
            if (e.ColumnIndex != 0 && (e.ColumnIndex >= collumnOffset || e.RowIndex >= rowOffset)
                && (currentCell != null
                    && !((e.ColumnIndex >= collumnOffset || e.RowIndex != currentCell.RowIndex || e.RowIndex < rowOffset)
                        && (e.RowIndex >= rowOscillography || e.ColumnIndex != currentCell.ColumnIndex ||
                            e.ColumnIndex < collumnOffset)) || cell == currentCell))
            {
                FG_cignal_pana = SystemColors.Control;
                Bk_cignal_pana = SystemColors.Highlight;
            }
            // Input columns and rows 0–1 first get a background with grid lines.
            if (e.ColumnIndex >= collumnOffset || e.RowIndex < rowOscillography)
                DataGridViewPainter.DrawCell(gr, br, Bk_cignal_pana, Bk_cignal_line, 
                    e.RowIndex >= rowOscillography || e.ColumnIndex >= collumnOffset);

            var item = dgvSignalsMap.Columns[e.ColumnIndex].Tag as CzgSlowLogicInputItem;
            // When an input's Imos_Parameter reports IsChanged, its signal-row cells are tinted
            // with the color from the settings.
            if (item != null && item.Imos_Parameter?.IsChanged == true
                && e.ColumnIndex >= collumnOffset && !(e.RowIndex < rowOffset))
                DataGridViewPainter.DrawCell(gr,br, Melrevio.CZGForms.Properties.Settings.Default.BackColorOfDataGridVeiwCellWithCnangedValue, Bk_cignal_line, true);

            // The rotated-text branch changes the shared Graphics transform, so the transform is
            // saved here and restored before returning.
            var MatrixSave = gr.Transform;
            // The block where fixed columns meet header rows is filled without borders.
            if (e.ColumnIndex >= 0 && e.ColumnIndex < collumnOffset && e.RowIndex >= 0 && e.RowIndex < rowOffset)
                DataGridViewPainter.DrawCell(gr, br, Bk_cignal_pana, Bk_cignal_line,
                    DataGridViewPainter.BorderFlags.None);
            // Column 0 from row 3 down shows the source caption once per run of equal rows, so
            // each group of signals reads as one block.
            if (e.ColumnIndex == 0 && !(e.RowIndex < headerRowIndex))//вывод первого столбца
            {
                int firstIndex = dgv.FirstDisplayedScrollingRowIndex;
                // A caption and bottom border are drawn on the first scrolling row in view, on row
                // 0, or where the value is not the same object as the one above; other rows get a
                // borderless fill. After a scroll, the top visible signal row therefore repeats
                // its caption.
                if (firstIndex == e.RowIndex || e.RowIndex == 0
                    || dgv[e.ColumnIndex, e.RowIndex - 1].Value
                    != dgv[e.ColumnIndex, e.RowIndex].Value)
                {
                    DataGridViewPainter.DrawCell(gr, br, Bk_cignal_pana, Bk_cignal_line,
                        DataGridViewPainter.BorderFlags.Bottom);
                    DataGridViewPainter.DrawStringInCell(Common.Common.CutTextByWidth((cell?.Value ?? string.Empty).ToString(), gr, e.CellStyle.Font, br.Width), gr, br, e.CellStyle.Font, FG_cignal_pana, 3);
                }
                else
                    DataGridViewPainter.DrawCell(gr, br, Bk_cignal_pana, Bk_cignal_line, 
                        DataGridViewPainter.BorderFlags.None);
            }
            else
            {
                if (e.RowIndex == rowOscillography)
                {
                    // In this row, columns 3 and up get Aquamarine; column 3 carries the label and
                    // input columns carry the flags.
                    if (e.ColumnIndex >= 3)
                        Bk_cignal_pana = Color.Aquamarine;
                    if (e.ColumnIndex == 3)
                    {
                        DataGridViewPainter.DrawCell(gr, br, Bk_cignal_pana, Bk_cignal_line,
                                    DataGridViewPainter.BorderFlags.All);
                        DataGridViewPainter.DrawStringInCell(Common.Common.CutTextByWidth(Properties.Resources.SlowLogicInputsForm_Oscillography, gr, e.CellStyle.Font, br.Width), gr, br, e.CellStyle.Font, FG_cignal_pana, 3);
                    }
                    else if (e.ColumnIndex >= collumnOffset)
                    {
                        DataGridViewPainter.DrawCell(gr, br, Bk_cignal_pana, Bk_cignal_line,
                            DataGridViewPainter.BorderFlags.All);
                        // A true flag draws the mark; any other value fills the cell with its own
                        // Style color.
                        if (cell.Value is bool && (bool) cell.Value)
                            MarkCell(gr, br);
                        else
                            using (SolidBrush brush = new SolidBrush(cell.Style.BackColor))
                            {
                                gr.FillRectangle(brush, br);
                            }
                    }
                }
                else if (new int[] {1, 2, 3}.Contains(e.ColumnIndex) && !(e.RowIndex < headerRowIndex))
                {
                    DataGridViewPainter.DrawCell(gr, br, Bk_cignal_pana, Bk_cignal_line, 
                        DataGridViewPainter.BorderFlags.All);
                    DataGridViewPainter.DrawStringInCell(Common.Common.CutTextByWidth((cell?.Value??string.Empty).ToString(), gr, e.CellStyle.Font, br.Width), gr, br, e.CellStyle.Font,  FG_cignal_pana, 3);
                }

                else if (e.ColumnIndex >= collumnOffset && e.RowIndex < rowOscillography)
                {
                    // For rows 0–1 of input columns, the origin moves to the cell's bottom-left
                    // corner and rotates 90 degrees anticlockwise. The text then runs upward in a
                    // rectangle whose width is the cell height, and it is cut to that height.
                    gr.TranslateTransform(br.Left, br.Bottom);
                    gr.RotateTransform(-90);
                    DataGridViewPainter.DrawStringInCell(Common.Common.CutTextByWidth((cell?.Value ?? string.Empty).ToString(), gr, e.CellStyle.Font, br.Height), gr, new Rectangle(0, 0, br.Height, br.Width), e.CellStyle.Font, FG_cignal_pana, 3);

                }
                else if (e.ColumnIndex >= collumnOffset && !(e.RowIndex < rowOffset))
                {
                    // Signal rows in input columns show the mark where the link flag is true and a
                    // plain fill otherwise.
                    if (cell?.Value is bool && (bool) cell.Value)
                        MarkCell(gr, br);
                    else
                        using (SolidBrush brush = new SolidBrush(cell.Style.BackColor))
                        {
                            gr.FillRectangle(brush, br);
                        }
                }
            }
            gr.Transform = MatrixSave;
            e.Handled = true;
        }
        /// <summary>
        /// Инвертирует значение ячейки, если это ячейка отмеки
        /// </summary>
        private void dgvSignalsMap_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv;
            // The "..." button of an input column opens the type and address editor. A click on
            // row 2 or a signal row of an input column toggles that flag.
            if ((dgv = sender as DataGridView)!= null && e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                var cell = dgv[e.ColumnIndex, e.RowIndex];
                CzgSlowLogicInputItem item;
                if (cell is DataGridViewButtonCell
                    && (item = dgvSignalsMap.Columns[e.ColumnIndex].Tag as CzgSlowLogicInputItem) != null)
                {
                    using (var dlg = new LogicSignalEditorDialog()
                    {
                        Address = item.Address,
                        SignalType = item.SignalType
                    })
                    {
                        // Cancel leaves the item unchanged and the grid as it is.
                        if (dlg.ShowDialog() != DialogResult.OK)
                            return;
                        viewModel.ChangeTypeAndAddress(item, dlg.SignalType, dlg.Address);
                        UpdateView();
                    }
                }
                else if ((e.RowIndex == rowOscillography && e.ColumnIndex >= collumnOffset) ||
                         (e.ColumnIndex >= collumnOffset && !(e.RowIndex < rowOffset)))
                {
                    InvertCellValue(cell);
                    // The clicked cell becomes current, so the highlight of its row and column
                    // headers follows it.
                    dgv.CurrentCell = cell;
                    dgv.InvalidateCell(cell.ColumnIndex, cell.RowIndex);
                }
            }
        }
        /// <summary>
        /// Инвертирует значение ячейки, если это ячейка отмеки
        /// </summary>
        private void InvertCellValue(DataGridViewCell cell)
        {
            // The new value is true only when the cell now holds false; null or any other non-bool
            // value gives false.
            if (cell == null) return;
            var item = dgvSignalsMap.Columns[cell.ColumnIndex].Tag as CzgSlowLogicInputItem;
            if (item == null)
                return;
            bool newVal;
            newVal = cell.Value is bool && !(bool)cell.Value;
            // Row 2 sets the input's oscillography flag. A signal row links the input to that
            // row's signal, or clears the link with null.
            if (cell.RowIndex == rowOscillography && cell.ColumnIndex >= collumnOffset)
            {
                viewModel.ChangeOscillography(item, newVal);
            }
            else
            {
                var signal = dgvSignalsMap.Rows[cell.RowIndex].Tag as CzgImos2;
                if (signal == null)
                    return;
                // When the view model rejects the change, the grid is not rebuilt.
                if (!viewModel.ChangeImos(item, newVal ? signal : null))
                    return;
            }
            UpdateView();
        }
        /// <summary>
        /// Инвертирует значение ячейки при нажатии пробела
        /// </summary>
        private void dgvSignalsMap_KeyDown(object sender, KeyEventArgs e)
        {
            var dgv = sender as DataGridView;
            // Space toggles only signal rows in input columns. Row 2 is below rowOffset, so only a
            // mouse click toggles it.
            if (dgv == null || dgv.CurrentCellAddress.X < collumnOffset || dgv.CurrentCellAddress.Y < rowOffset ||
                e.KeyCode != Keys.Space) return;
            DataGridViewCell cell = dgv[dgv.CurrentCellAddress.X, dgv.CurrentCellAddress.Y];
            InvertCellValue(cell);
            dgv.InvalidateCell(dgv.CurrentCellAddress.X, dgv.CurrentCellAddress.Y);
        }

        private void dgvSignalsMap_SelectionChanged(object sender, EventArgs e)
        {
            // The whole grid is repainted, because CellPainting highlights header cells of the
            // current row and column, not just the current cell.
            dgvSignalsMap.Invalidate();
        }

        private void actAddBool_Execute(object sender, EventArgs e)
        {
            AddOutputs(LogicSignalType.@bool);
        }

        private void actAddFloat_Execute(object sender, EventArgs e)
        {
            AddOutputs(LogicSignalType.@float);
        }

        private void actAddDP_Execute(object sender, EventArgs e)
        {
            AddOutputs(LogicSignalType.dp);
        }

        private void actRemove_Execute(object sender, EventArgs e)
        {
            DataGridViewCell cell = dgvSignalsMap.CurrentCell;
            if (cell == null)
                return;
            CzgSlowLogicInputItem item = dgvSignalsMap.Columns[cell.ColumnIndex].Tag as CzgSlowLogicInputItem;
            if (item == null)
                return;
            viewModel.Remove(item);
            UpdateView();
        }

        private void AddOutputs(LogicSignalType sType)
        {
            decimal str;
            // The user is asked for a count from 1 to 1000; the decimal result is truncated to
            // int, and Cancel adds nothing.
            if(InputNumberDialog.Show(Properties.Resources.SignalsNumber,
                Properties.Resources.SignalsNumber, 1, 1000, out str) != DialogResult.OK)
                return;
            viewModel.AddInput(sType,(int) str);
            UpdateView();
        }

        private void actAutoLink_Execute(object sender, EventArgs e)
        {
            viewModel.AutoLink();
            UpdateView();
        }

        private void dgvSignalsMap_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
            // The grid caps the sum of FillWeight over all columns at 65535. With the default of
            // 100 per column, a few hundred input columns would reach that, so each new column
            // gets 1.
            e.Column.FillWeight = 1f;
        }

        private void sbInputs_Scroll(object sender, ScrollEventArgs e)
        {
            // The scroll value becomes the index of the first input shown.
            inputOffset = sbInputs.Value;
            UpdateView();
        }

        private void actFilter_Execute(object sender, EventArgs e)
        {
            using (var dlg = new SignalTypeDialog())
            {
                // The dialog starts from the current filter, and OK replaces it, which changes the
                // rows that Signals returns.
                dlg.Types = signaltypes;
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;
                signaltypes = dlg.Types;
                UpdateView();   
            }
        }

        private void dgvSignalsMap_Scroll(object sender, ScrollEventArgs e)
        {
            // Scrolling changes FirstDisplayedScrollingRowIndex, which decides where column 0
            // repeats the source caption, so every cell is repainted.
            dgvSignalsMap.Invalidate();
        }

        private void actRemove_Update(object sender, EventArgs e)
        {
            actRemove.Enabled = CanMoveRemove();
        }

        /// <summary>
        /// Returns true only when the current cell is in row 0 or 1 of a column tagged with an
        /// input item. This gates removing and moving in both directions.
        /// </summary>
        private bool CanMoveRemove()
        {
            DataGridViewCell cell = dgvSignalsMap.CurrentCell;
            if (cell == null)
                return false;
            if (cell.RowIndex > 1 || !(dgvSignalsMap.Columns[cell.ColumnIndex].Tag is CzgSlowLogicInputItem))
                return false;
            return true;
        }

        private void actMoveLeft_Update(object sender, EventArgs e)
        {
            actMoveLeft.Enabled = CanMoveRemove();
        }

        private void actMoveRight_Update(object sender, EventArgs e)
        {
            actMoveRight.Enabled = CanMoveRemove();
        }

        private void actMoveRight_Execute(object sender, EventArgs e)
        {
            DataGridViewCell cell = dgvSignalsMap.CurrentCell;
            if (cell == null)
                return;
            CzgSlowLogicInputItem item;
            if((item = dgvSignalsMap.Columns[cell.ColumnIndex].Tag as CzgSlowLogicInputItem) == null)
                return;
            viewModel.Move(item, 1);
            // The current cell follows the moved input into the next column. At the right edge
            // it stays in the last visible column.
            dgvSignalsMap.CurrentCell = dgvSignalsMap.Rows[0].Cells[Math.Min(cell.ColumnIndex + 1, dgvSignalsMap.ColumnCount - 1)];
            UpdateView();
        }

        private void actMoveLeft_Execute(object sender, EventArgs e)
        {
            DataGridViewCell cell = dgvSignalsMap.CurrentCell;
            if (cell == null)
                return;
            CzgSlowLogicInputItem item;
            if((item = dgvSignalsMap.Columns[cell.ColumnIndex].Tag as CzgSlowLogicInputItem) == null)
                return;
            viewModel.Move(item, -1);
            // The current cell moves one column left in row 0, following the input that was moved.
            dgvSignalsMap.CurrentCell = dgvSignalsMap.Rows[0].Cells[cell.ColumnIndex - 1];
            UpdateView();
        }
    }
}
