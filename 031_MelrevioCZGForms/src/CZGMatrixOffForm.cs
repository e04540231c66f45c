/*
 * Shows an off matrix as a hand-painted DataGridView. There is one column per off circuit of the
 * CZGOffMatrix component and one row per IMOS that GetImosUsedByOffMatrix returns, and a cell
 * shows a mark when its value is ToCircuit or NotFixation. OnInitalizing fetches the components,
 * and OnUpdatingView rebuilds the grid's size, header texts and tooltips. CellPainting then draws
 * the merged header cells, the rotated circuit names and two button cells. Clicks, Space and
 * double clicks either toggle a cell through ChangeMatrixData or open the IMOS and off-circuit
 * editors, and UpdateView runs again afterwards. Matrix events also call UpdateView, but count and
 * name changes that come during a batch change are skipped, and BatchChangingComplete does the
 * single refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.Common;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// The grid has fixed areas. Rows 0–2 are frozen headers: row 0 holds each circuit's block
    /// list, and rows 1–2 hold its rotated name. Column 0 holds IMOS labels merged with column 1,
    /// and data starts at column 2, row 3. Column 0 row 2 and column 1 rows 0–1 are drawn as
    /// buttons. The paint, format, selection, key and mouse handlers all rely on the index
    /// constants below, so changing one needs matching changes in each handler.
    /// </summary>
    public class CZGMatrixOffForm : CzgDocumentViewBase
    {
        /// <summary>
        /// Возвращает или задает значения, регулирующие отоборажения кнопки вызова формы редактирования списка ИМОС
        /// </summary> 
        public Boolean ImosReadOnly { get; set; }
        
        /// <summary>
        /// Both are fetched from the config in OnInitalizing and stay null until then. The view
        /// update, painting, formatting and edit handlers all read them.
        /// </summary>
        protected CZGOffMatrix OffMatrix { get; private set; }
        protected ICzgMatrix Matrix { get; private set; }
        /// <summary>
        /// Casts the config to the concrete CZGConfig on every access, so any other config type
        /// raises InvalidCastException here. Event wiring and the batch checks go through this
        /// property.
        /// </summary>
        private CZGMatrix _matrix { get { return ((CZGConfig)CZGConfig).Matrix;}}
        /// <summary>
        /// Hides the base member and returns the same object, typed as CzgConfigBase.
        /// </summary>
        public new CzgConfigBase CZGConfig { get { return base.CZGConfig; } }

        /// <summary>
        /// The IMOS rows of the grid in display order: grid row r maps to list index r −
        /// RowIndex_Data. UpdateOffImosList clears and refills it at the start of every view
        /// update.
        /// </summary>
        protected List<ICzgImos> _offImosList = new List<ICzgImos>();
        /// <summary>
        /// Row 1 holds circuit names, painted merged with row 2. Data rows start at 3, so the IMOS
        /// at list index 0 sits in grid row 3.
        /// </summary>
        protected const int RowIndex_OffCircuitsNames = 1;
        protected const int RowIndex_Data = 3;
        /// <summary>
        /// Column 0 holds IMOS labels, painted merged with column 1. Off circuit j sits in grid
        /// column j + 2.
        /// </summary>
        protected const int ColIndex_Imos = 0;
        protected const int ColIndex_Data = 2;
        /// <summary>
        /// Number of header rows above the data. It is also passed to the resize helper that sets
        /// frozen rows.
        /// </summary>
        protected const int CountFrozenRows = 3;

        /// <summary>
        /// Row 0 carries the block and circuit list of each off circuit. Row 2 and column 1 are the
        /// narrow halves of the merged header cells.
        /// </summary>
        protected const int RowIndex_OffCircuitsAddress = 0;
        protected const int RowIndex_OffCircuitsNamesAdditional = 2;
        protected const int ColIndex_ImosAdditional = 1;

        private System.Windows.Forms.VisualStyles.PushButtonState _inputsButtonState = System.Windows.Forms.VisualStyles.PushButtonState.Normal;
        /// <summary>
        /// A new value repaints the inputs button at column 0, row 2; InvalidateCell takes the
        /// column first, so the argument order reads reversed. Setting an equal value does nothing.
        /// </summary>
        private System.Windows.Forms.VisualStyles.PushButtonState InputsButtonState
        {
            get { return _inputsButtonState; }
            set
            {
                if (_inputsButtonState == value) return;
                _inputsButtonState = value;
                if (dtGrdVwOffMatrix != null) dtGrdVwOffMatrix.InvalidateCell(RowIndex_OffCircuitsAddress, ColIndex_Data);
            }
        }

        private System.Windows.Forms.VisualStyles.PushButtonState _outputButtonState = System.Windows.Forms.VisualStyles.PushButtonState.Normal;
        /// <summary>
        /// Same pattern for the outputs button, which spans column 1, rows 0 and 1, so both of its
        /// cells are invalidated.
        /// </summary>
        private System.Windows.Forms.VisualStyles.PushButtonState OutputButtonState
        {
            get { return _outputButtonState; }
            set
            {
                if (_outputButtonState == value) return;
                _outputButtonState = value;
                if (dtGrdVwOffMatrix != null)
                {
                    dtGrdVwOffMatrix.InvalidateCell(ColIndex_ImosAdditional, RowIndex_OffCircuitsNames);
                    dtGrdVwOffMatrix.InvalidateCell(ColIndex_ImosAdditional, RowIndex_OffCircuitsAddress);
                }
            }
        }

        /// <summary>
        /// Marks for ToCircuit and NotFixation cells and for the two legend panels. The constructor
        /// loads them once with magenta made transparent.
        /// </summary>
        private readonly Bitmap bmpGalka;
        private readonly Bitmap bmp3dState;
        private ToolStripMenuItem tlStrpMnuItmEditImosList;
        private ToolStripMenuItem tlStrpMnuItmEditOffCircuits;
        private ToolStrip toolStrip1;
        private ToolStripButton tlStrpBtnOffCircuits;
        private ToolStripButton tlStrpBtnImoses;
        private Label label1;
        private FlowLayoutPanel flowLayoutPanel1;
        /// <summary>
        /// Флаг возглавляющий или нет мод в котором используются расширенные функции матрицы отключения
        /// </summary>
        private Boolean ExtendedMode      { get; set; }
        protected ContextMenuStrip  contextMenuStrip1;
        protected DataGridView      dtGrdVwOffMatrix;
        protected LinkLabel         lnkLblOffCircuitsNotCreated;
        protected LinkLabel         lnkLblImosesNotSelected;
        protected ToolStripButton   toolStripButtonModeActive;
        protected TableLayoutPanel tableLayoutPanel1;
        private IContainer components = null;

        /// <summary>
        /// Read from application settings once per type. One colour is for cells with a changed
        /// matrix bit, the other for circuits that IsCircuitAllowedToChange rejects.
        /// </summary>
        protected static readonly Color ChangedCellBackColor = CZGForms.Properties.Settings.Default.BackColorOfDataGridVeiwCellWithCnangedValue;
        protected static readonly Color DisabledCellBackColor = CZGForms.Properties.Settings.Default.DisabledDataGridViewCellBackColor;
        private Panel panelGalka;
        private Panel panel3dState;
        private Label label2;
        private Label label3;

        public CZGMatrixOffForm()
        {
            this.InitializeComponent();
            
            // Docking is set in code after InitializeComponent has applied the designer resources,
            // so it overrides any docking those resources set.
            dtGrdVwOffMatrix.Dock = DockStyle.Fill;
            bmpGalka = CZGForms.Properties.Resources.Galka;
            bmpGalka.MakeTransparent(Color.Magenta);
            bmp3dState = CZGForms.Properties.Resources.ThirdStateMark;
            bmp3dState.MakeTransparent(Color.Magenta);
            
            //Включаем двойную буферезацию грида, для устранения артефактов, видимых при прокрутке
            SetControlDoubleBuffered.SetDoubleBufferedValue(dtGrdVwOffMatrix, true);
        }

        protected override void OnInitalizing()
        {
            base.OnInitalizing();

            // These two components are read by every later view update and handler.
            OffMatrix = CZGConfig.GetComponent<CZGOffMatrix>();
            Matrix = CZGConfig.GetComponent<ICzgMatrix>();
        }

        protected override void OnUninitalizing()
        {
            // Drops all rows and columns so the grid keeps no cells built from the previous
            // config.
            dtGrdVwOffMatrix.RowCount = 0;
            dtGrdVwOffMatrix.ColumnCount = 0;
            base.OnUninitalizing();
        }

        // OffMatrixView2 wires only the base view's events through these, skipping this form's own.
        protected void BaseOnWiringCzgEvents()
        {
            base.OnWiringCzgEvents();
        }

        protected void BaseOnUnwiringCzgEvents()
        {
            base.OnUnwiringCzgEvents();
        }

        /// <summary>
        /// Adds three matrix subscriptions to the base view's events. OnUnwiringCzgEvents removes
        /// the same three before calling the base.
        /// </summary>
        protected override void OnWiringCzgEvents()
        {
            base.OnWiringCzgEvents();
            
            _matrix.BatchChangingComplete += Matrix_BatchChangingComplete;
            _matrix.IMOSCountChanged += Matrix_IMOSCountChanged;
            _matrix.ImosNameChanged += Matrix_ImosNameChanged;
            
        }

        protected override void OnUnwiringCzgEvents()
        {
            CZGMatrix matrix = ((CZGConfig)CZGConfig).Matrix;

            matrix.BatchChangingComplete -= Matrix_BatchChangingComplete;
            matrix.IMOSCountChanged -= Matrix_IMOSCountChanged;
            matrix.ImosNameChanged -= Matrix_ImosNameChanged;

            base.OnUnwiringCzgEvents();
        }
        #region Обработка событий CZG

        private void Matrix_BatchChangingComplete(object sender, CzgEventArgs e)
        {
            UpdateView();
        }

        /// <summary>
        /// Count and name changes that arrive during a batch are skipped.
        /// Matrix_BatchChangingComplete then refreshes once for the whole batch.
        /// </summary>
        private void Matrix_IMOSCountChanged(object sender, CzgEventArgs e)
        {
            if(!_matrix.InBatchChanging)
                UpdateView();
        }

        private void Matrix_ImosNameChanged(object sender, CzgElementEventArgs<CZGIMOS> e)
        {
            if (!_matrix.InBatchChanging)
                UpdateView();
        }
        #endregion

        /// <summary>
        /// Rebuilds the grid from current data in this order: base update, IMOS list refresh, then
        /// either the empty state or sizing, header texts, tooltips, freezing and colours.
        /// </summary>
        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();
            UpdateOffImosList();

            // With no circuits or no IMOS rows, the grid and legend are hidden. Each link label
            // appears only for its own empty list, and only in ExtendedMode.
            if (!OffMatrix.Any() || !_offImosList.Any())
            {
                lnkLblOffCircuitsNotCreated.Visible = !OffMatrix.Any() && ExtendedMode;
                lnkLblImosesNotSelected.Visible     = !_offImosList.Any()     && ExtendedMode;
                tableLayoutPanel1.Visible
                       = dtGrdVwOffMatrix.Visible = false;
            }
            else
            {

                //Задаем количество строк и столбцов 
                dtGrdVwOffMatrix.RowCount    = CountFrozenRows + _offImosList.Count;
                // Two extra columns hold the merged label pair. For example, 4 circuits and 6
                // IMOSes give 3 + 6 = 9 rows and 2 + 4 = 6 columns.
                dtGrdVwOffMatrix.ColumnCount = 2 + OffMatrix.Count;
                //В ячейки 1 строки и 1 столбца нельзя заполнить информацией - выводим туда кнопки для редактирования матрицы отключения
                dtGrdVwOffMatrix.Columns[ColIndex_Imos].DefaultCellStyle.BackColor 
                    = dtGrdVwOffMatrix.Rows[RowIndex_OffCircuitsNames].DefaultCellStyle.BackColor
                    = SystemColors.Control;

                tableLayoutPanel1.Visible
                       = dtGrdVwOffMatrix.Visible = true;

                using (Graphics g = CreateGraphics())
                {
                    // Side of a square data cell: the font line height plus 5 px. It is reused for
                    // data column widths, data row heights, column 1, row 2 and the legend panels.
                    int indent = (int) g.MeasureString("A", this.Font).Height + 5;

                    Font headerCellFont = dtGrdVwOffMatrix[ColIndex_Data, 1].InheritedStyle.Font;
                    // Height of the screen working area under the grid; it caps the name row
                    // below.
                    Int32 heigh = System.Windows.Forms.Screen.GetWorkingArea(dtGrdVwOffMatrix).Height;
                    float indentForNameStr = ((g.MeasureString(":", headerCellFont).Width * 2) - 15);

                    //Вычисляем ширину названия цепи отключения, записанное в 1 строку
                    float maxWidth = OffMatrix.Max(cell => g.MeasureString(cell.Index + cell.ShortName + cell.Name, headerCellFont).Width) + indentForNameStr;

                    //Список списков пар Блок-Подсхема
                    List<List<IGrouping<ICzgBlock, ICzgOutputBlockCircuit>>> blocksAndBlockCirucitsFromOffCircuits
                        = OffMatrix.Select(x =>
                            {
                                // For each off circuit, its block circuits grouped by their owning
                                // block.
                                return x.BlockCircuits.GroupBy(x1 => x1.Block, x1 => x1).ToList();
                            }).ToList();
       
                    //Определяем максимальную высоту первой строки
                    int maxHeigh = (int) blocksAndBlockCirucitsFromOffCircuits.Max(cell => g.MeasureString(String.Join("; ", cell.Select(x1 => x1.Key.Name + ": " + String.Join(", ", x1.Select(v => v.Index))).ToArray()), headerCellFont).Width) + 5;

                    dtGrdVwOffMatrix.Rows[0].Height = maxHeigh;
                    //Вычесляем максимальную ширину колонки с номерами цепи отключения
                    maxWidth = Math.Min(maxWidth, (int)(heigh / 2.0 - maxHeigh));
                    dtGrdVwOffMatrix.Rows[1].Height = (int)maxWidth;

                    //Устанавливаем ширину колонок под цепи
                    for (int i = 0; i < OffMatrix.Count; i++)
                    {
                        int col = ColIndex_Data + i;
                        // Data columns are square: indent plus the divider width.
                        dtGrdVwOffMatrix.Columns[col].Width = indent + dtGrdVwOffMatrix.Columns[col].DividerWidth;
                        //Для каждого номера цепи отключения определяем  имя и его аббревиатуру
                        CZGOffMatrixOutput offCircuit = OffMatrix[i];
                        // Circuit numbers are shown 1-based: circuit i = 0 reads "1: short: name".
                        // The "1: short" form becomes the cell's tooltip.
                        string longName = (i + 1) + ": " + offCircuit.ShortName + ": " + offCircuit.Name;  
                        string shortName = (i + 1) + ": " + offCircuit.ShortName;
                        //Определяем ширину текста
                        float langSrtWidth = g.MeasureString(longName, headerCellFont).Width - 15;

                        // An over-wide name loses its last 5 characters per pass. This repeats
                        // until the measured text is within maxWidth + 15 px or 5 characters or
                        // fewer remain.
                        if (langSrtWidth > maxWidth)
                        {
                            Boolean continueWhile = true;
                            while (continueWhile && (longName.Length > 5))
                            {
                                longName = longName.Substring(0, longName.Length - 5); //удаление последних 5 символов
                                continueWhile = g.MeasureString(longName, headerCellFont).Width > (maxWidth + 15);
                            }
                        }

                        dtGrdVwOffMatrix[col, RowIndex_OffCircuitsNames].Value = longName;
                        dtGrdVwOffMatrix[col, RowIndex_OffCircuitsNames].ToolTipText = shortName;
                    }
                    
                    //Заполняем строки с техническими параметрами
                    var mx = CZGConfig.GetComponent<CZGOffMatrix>();
                    if (mx != null)
                    {
                        for (int i = 0; i < _offImosList.Count; i++)
                        {
                            var row = i+RowIndex_Data;
                            var imos = _offImosList[i];
                            // The label is the list position, then "I" and the 1-based IMOS index.
                            // List position 0 with Index 4 gives "1: I5:  name".
                            dtGrdVwOffMatrix[ColIndex_Imos, row].Value
                                = (i + 1) + ": I" + (imos.Index + 1) + ":  " +  imos.Name;
                            dtGrdVwOffMatrix.Rows[row].Height = indent 
                                + dtGrdVwOffMatrix.Rows[row].DividerHeight;
                            
                            //Цикл по всем цепям
                            for (int j = 0; j < OffMatrix.Count; j++)
                            {
                                var offCirctuit = mx[j];
                                var offMatrixValue = OffMatrixGetValue(imos, offCirctuit);
                                if (offMatrixValue == CZGOffMatrixValue.ToCircuit)
                                    dtGrdVwOffMatrix[j + ColIndex_Data, row].ToolTipText
                                        = String.Format(CultureInfo.CurrentCulture, "{0}: {1}", imos.Index + 1, imos.FSAddress); 
                            }
                        }
                    }
                    

                    // The legend marks are sized like a data cell, so they match the marks in the
                    // grid.
                    panelGalka.Width = panelGalka.Height = indent;
                    panel3dState.Width = panel3dState.Height = indent;

                    for (int i = 0; i < OffMatrix.Count; i++)
                    {
                        int col = ColIndex_Data + i;

                        // Fills row 0 of each data column; ColIndex_Imos is 0 here and is used as
                        // the row index. Block circuit indexes are shown 1-based, for example
                        // "Block A: 1, 3; Block B: 2".
                        IEnumerable<IGrouping<ICzgBlock, ICzgOutputBlockCircuit>> blocksAndBlockCirucitsFromOneOffCircuit
                            = OffMatrix[i].BlockCircuits.GroupBy(x => x.Block, x => x);

                        String blocksAndBlockCirucitsFromOneOffCircuitString
                            = String.Join("; ", blocksAndBlockCirucitsFromOneOffCircuit.Select(x => x.Key.Name + ": "
                                                                                                   + string.Join(", ", x.Select(v => v.Index + 1))));
                        dtGrdVwOffMatrix[col, ColIndex_Imos].Value = blocksAndBlockCirucitsFromOneOffCircuitString;                      
                    }
                    // Column 1 and row 2 are the narrow halves of merged cells, so they are sized
                    // like data cells.
                    dtGrdVwOffMatrix.Columns[1].Width = indent + dtGrdVwOffMatrix.Columns[1].DividerWidth;
                    dtGrdVwOffMatrix.Rows[2].Height = indent + dtGrdVwOffMatrix.Rows[2].DividerHeight;

                    // Only column 0 is fitted to its content.
                    FitColumnsWidthsAndRowsHeights(dtGrdVwOffMatrix);

                    int stringIndent = (int)g.MeasureString(Melrevio.CZGForms.Properties.Resources.CZGMatrixOffForm_MatrixInputs, this.Font).Width;
                    int stringIndent2 = (int)g.MeasureString(Melrevio.CZGForms.Properties.Resources.CZGMatrixOffForm_MatrixOutputs, this.Font).Width;

                    // The outputs caption is drawn rotated across rows 0 and 1. If their combined
                    // height is shorter than the caption width, row 1 is enlarged to hold it.
                    if ((dtGrdVwOffMatrix.Rows[0].Height + dtGrdVwOffMatrix.Rows[1].Height) < stringIndent2)
                        dtGrdVwOffMatrix.Rows[1].Height = stringIndent2 - dtGrdVwOffMatrix.Rows[0].Height + dtGrdVwOffMatrix.Rows[2].Height;
                        
                    if (dtGrdVwOffMatrix.Columns[0].Width < stringIndent)
                        dtGrdVwOffMatrix.Columns[0].Width = stringIndent2;
                }
                // Row 0 and columns 0–1 are frozen here. The resize handler passes CountFrozenRows
                // to the helper for the header rows.
                if (dtGrdVwOffMatrix.Rows.Count > 0)
                    dtGrdVwOffMatrix.Rows[0].Frozen = true;

                if(dtGrdVwOffMatrix.Columns.Count > 0)
                    dtGrdVwOffMatrix.Columns[0].Frozen = true;

                if (dtGrdVwOffMatrix.Columns.Count > 1)
                    dtGrdVwOffMatrix.Columns[1].Frozen = true;
                // The header halves get the control colour, as column 0 and row 1 did earlier.
                dtGrdVwOffMatrix.Columns[1].DefaultCellStyle.BackColor
                = dtGrdVwOffMatrix.Rows[0].DefaultCellStyle.BackColor
                = dtGrdVwOffMatrix.Rows[2].DefaultCellStyle.BackColor
                = SystemColors.Control;
                // Sizes the grid to its preferred size and forces an immediate repaint with the
                // new layout.
                dtGrdVwOffMatrix.Size = dtGrdVwOffMatrix.PreferredSize;
                dtGrdVwOffMatrix.Refresh();
            }
        }

        /// <summary>
        /// Virtual, so a derived view can choose which IMOSes become rows. The list is cleared
        /// first, so rows from a previous update never remain.
        /// </summary>
        protected virtual void UpdateOffImosList()
        {
            _offImosList.Clear();
            _offImosList.AddRange(Matrix.GetImosUsedByOffMatrix());
        }

        /// <summary>
        /// ExtendedMode comes from the generator version flags. ApplicationMode is true for
        /// read-only access or the free RPAInt or BCInt versions; it hides the edit buttons and
        /// menu items and empties the context menu.
        /// </summary>
        protected override void ApplyLicensePermissions()
        {
            ExtendedMode = IsFreeBCGeneratorVersion || IsFreeGeneratorVersion || IsProGeneratorVersion || IsFullGeneratorVersion || IsAllGeneratorVersion || IsNoneGeneratorVersion;
            base.ApplyLicensePermissions();
            bool isFreeVersion = IsFreeRPAIntGeneratorVersion || IsFreeBCIntGeneratorVersion;
            Boolean ApplicationMode = UserAccessMode == CzgViewUserAccessMode.ReadOnly || isFreeVersion == true;
            lnkLblImosesNotSelected.Visible     =
            lnkLblOffCircuitsNotCreated.Visible = ExtendedMode;
            tlStrpMnuItmEditImosList.Visible    =
            tlStrpMnuItmEditOffCircuits.Visible =
            tlStrpBtnOffCircuits.Visible        =
            tlStrpBtnImoses.Visible             = !ApplicationMode;
            if (ApplicationMode == true)
                contextMenuStrip1.Items.Clear();

            // Free versions write the backing fields directly, so the setters' cell invalidation
            // is skipped. The buttons look disabled from the next paint on.
            if (isFreeVersion == true)
                _outputButtonState = _inputsButtonState = System.Windows.Forms.VisualStyles.PushButtonState.Disabled;

            ImosReadOnly = false ;
            tlStrpBtnImoses.Visible = !ImosReadOnly;
            //Кнопка не используется.
            if (CZGConfig is CZGConfig)
                toolStripButtonModeActive.Visible = false;

            
        }

        /// <summary>
        /// Factory hook so a derived view can supply its own IMOS editor.
        /// </summary>
        protected virtual CZGIMOSEditorForm CreateImosEditorForm()
        {
            return new CZGIMOSEditorForm();
        }

        protected void FitColumnsWidthsAndRowsHeights(DataGridView dataGridView)
        {
            DataGridViewHelper.SetColumnWidthByContent(dataGridView, 0);
        }

        private void EditIMOSList(int imosIndex)
        {
            if (imosIndex >= Matrix.ImosCount)
                throw new ArgumentOutOfRangeException("imosIndex", imosIndex, CZGForms.Properties.Resources.IndexIsOutOfRange);

            using (CZGIMOSEditorForm CZGIMOSEditorForm = CreateImosEditorForm())
            {
                CZGIMOSEditorForm.CzgDocument = CzgDocument;
                CZGIMOSEditorForm.UsingImosByOffMatrixVisible = true;
                CZGIMOSEditorForm.ImosAddRemoveEnabled = CZGConfig.CzgVersion < (CZGVersion)"4.1.0.0"
                    && (IsAllGeneratorVersion || IsFullGeneratorVersion || IsProGeneratorVersion);// В 4.1.0.0 ИМОС в DGV
                ICzgImos imos = (imosIndex >= 0) ? Matrix.GetImos(imosIndex) : null;
                CZGIMOSEditorForm.Font = this.Font;
                CZGIMOSEditorForm.Execute(CZGConfig, imos);
            }
            UpdateView();
        }

        protected void EditOffCircuits()
        {
            // Runs the off-circuit editor on the current document with this view's font and user
            // permissions, then rebuilds the view once the editor is disposed.
            using (OffCircuitsEditor OffCircuitEditor = new OffCircuitsEditor(CzgDocument))
            {
                OffCircuitEditor.Font = this.Font;
                
                OffCircuitEditor.ApplyUserPermissions();

                OffCircuitEditor.Execute(CZGConfig);
            }
            UpdateView();
        }

        /// <summary>
        /// Reports whether the IMOS row of the circuit's block has a changed bit at the circuit's
        /// index. The casts to CZGIMOS and CZGOutputBlockCircuit raise InvalidCastException for
        /// other implementations unless a derived class overrides this method.
        /// </summary>
        protected virtual Boolean MatrixValueChanged(ICzgImos imos, ICzgOutputBlockCircuit circuit)
        {
            return ((CZGIMOS)imos).MatrixRow[((CZGOutputBlockCircuit)circuit).Block].IsBitChanged(circuit.Index);
        }

        #region Отрисовка ячеек в соответствии с ДЗ

        /// <summary>
        /// Every cell is painted by hand. First the rectangle is widened or shifted to cover its
        /// merged pair, and c is moved to the cell that owns the pair. Then background, grid lines
        /// and content are drawn from c, so either half of a pair paints the same picture.
        /// </summary>
        protected virtual void dtGrdVwOffMatrix_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            DataGridView d = sender as DataGridView;
            if(d == null)
                return;

            //Workaround, для шести ячеек отрисовка этих ячеек выполняется вручную
            Rectangle r = e.CellBounds;
            DataGridViewCell c = d[e.ColumnIndex,e.RowIndex];

            // Column 0 in data rows stretches right over column 1; the extra 1 px covers the
            // divider.
            if (e.ColumnIndex == ColIndex_Imos && e.RowIndex >= RowIndex_Data && d.Columns.Count > 1)
            {
               r.Width = r.Width + (d[ColIndex_Imos + 1, e.RowIndex].Size.Width + 1);
            }            
            else if (e.ColumnIndex == ColIndex_ImosAdditional && e.RowIndex >= CountFrozenRows)
            {
                c = d[e.ColumnIndex - 1, e.RowIndex];
                r.Width = r.Width + (c.Size.Width + 1);
                r.X = r.X - (c.Size.Width + 1);
            }
            else if ((e.ColumnIndex >= ColIndex_Data && e.RowIndex == RowIndex_OffCircuitsNames)
                || (e.ColumnIndex == ColIndex_Imos && e.RowIndex == RowIndex_OffCircuitsAddress)
                || (e.ColumnIndex == ColIndex_ImosAdditional && e.RowIndex == RowIndex_OffCircuitsAddress))
            {
                r.Height = r.Height + d[e.ColumnIndex, e.RowIndex + 1].Size.Height;
                }
            else if ((e.ColumnIndex >= ColIndex_Data && e.RowIndex == RowIndex_Data - 1)
                || (e.ColumnIndex == ColIndex_Imos && e.RowIndex == RowIndex_OffCircuitsNames)
                || (e.ColumnIndex == ColIndex_ImosAdditional && e.RowIndex == RowIndex_OffCircuitsNames))
            {
                c = d[e.ColumnIndex, e.RowIndex - 1];
                r.Height = r.Height + c.Size.Height;
                r.Y = r.Y - c.Size.Height;
            }
            
            Graphics g = e.Graphics;
            Color backColor = e.CellStyle.BackColor;
            Color foreColor = e.CellStyle.ForeColor;
            Color gridColor = d.GridColor;
            DataGridViewPainter.DrawCell(g, r, backColor, gridColor, true);

            
            // Header text in data columns is drawn rotated: the row 0 block list, and the name
            // spanning rows 1–2. The text of a changed circuit is red.
            if ((c.RowIndex == RowIndex_OffCircuitsNames || c.RowIndex == RowIndex_OffCircuitsAddress) && c.ColumnIndex >= ColIndex_Data)
            {
                //Сохраняем преобразование
                System.Drawing.Drawing2D.Matrix matrix = g.Transform;
                int num = c.ColumnIndex - ColIndex_Data;
                if (num < OffMatrix.Count)
                {
                    CZGOffMatrixOutput circuit = OffMatrix[num];
                    foreColor = circuit.IsChanged ? Color.Red : foreColor;
                }

                try
                {
                    //Перемещение системы координат по заданному вектору
                    g.TranslateTransform(r.Left, r.Bottom);
                    //Вращение на заданный угол
                    g.RotateTransform(-90);
                    DataGridViewPainter.DrawStringInCell((c.Value ?? String.Empty).ToString(), g,
                        new Rectangle(0, 0, r.Height, r.Width), e.CellStyle.Font, foreColor, 3f);
                   
                }
                finally
                {
                    //Возвращаем преобразование 
                    g.Transform = matrix;
                }
            }
            else if (c.ColumnIndex == ColIndex_Imos && c.RowIndex >= RowIndex_Data)
            {
                // Draws the IMOS label across the merged columns 0–1, vertically centred.
                TextRenderer.DrawText(g, (c.Value ?? String.Empty).ToString(), e.CellStyle.Font, r, foreColor, TextFormatFlags.VerticalCenter | TextFormatFlags.LeftAndRightPadding);
            }
            else if(c.ColumnIndex >= ColIndex_Data && c.RowIndex >= RowIndex_Data && _offImosList.Any())
            {
                //Определяем номера строки 
                int rowIndexOffImosList = c.RowIndex - RowIndex_Data;
                int columnIndexOffImosList = c.ColumnIndex - ColIndex_Data;
                if (rowIndexOffImosList >= _offImosList.Count || columnIndexOffImosList >= OffMatrix.Count)
                    return;

                //На основе индексов определяем цепь отключения и ИМОС
                ICzgImos imos = _offImosList[rowIndexOffImosList];
                CZGOffMatrixOutput offCircuit = OffMatrix[columnIndexOffImosList];
                //В зависимости от значения ячейки
                switch (OffMatrixGetValue(imos, offCircuit))
                { 
                    // A NotToCircuit value draws no mark.
                    case CZGOffMatrixValue.ToCircuit:
                        MarkCell(g, r);
                        break;
                    case CZGOffMatrixValue.NotFixation: // "по состоянию"
                        Mark3dStateCell(g, r);
                        break;
                }
                //Если ячейка является выделенной, то рисуем границы
                if (d.CurrentCell != null && c.ColumnIndex == d.CurrentCell.ColumnIndex && c.RowIndex == d.CurrentCell.RowIndex)
                {
                    DrawDataCellSelection(g, r);
                }
            }
            else if (c.ColumnIndex == ColIndex_Imos && c.RowIndex == RowIndex_OffCircuitsNamesAdditional)
            {
                //Кнопка "входная матрица" или в полном варианте - справочник
                bool isCurrent = d.CurrentCell != null && d.CurrentCell.RowIndex <= RowIndex_OffCircuitsNamesAdditional && d.CurrentCell.ColumnIndex == ColIndex_Imos && ExtendedMode;
                ButtonRenderer.DrawButton(g, r, Melrevio.CZGForms.Properties.Resources.CZGMatrixOffForm_MatrixInputs, e.CellStyle.Font,
                    isCurrent, InputsButtonState);
            }
            else if ((c.RowIndex == RowIndex_OffCircuitsAddress || c.RowIndex == RowIndex_OffCircuitsNames) && c.ColumnIndex == ColIndex_ImosAdditional)
            {
                //Кнопка "матрица отключения" или в полном варианте - справочник
                bool isCurrent = d.CurrentCell != null && d.CurrentCell.RowIndex <= RowIndex_OffCircuitsNamesAdditional && d.CurrentCell.ColumnIndex == ColIndex_ImosAdditional && ExtendedMode;
                // Outputs button spanning column 1, rows 0–1. The button is drawn without text so
                // the caption can be drawn rotated, in grey for the free RPAInt and BCInt
                // versions.
                ButtonRenderer.DrawButton(g, r, String.Empty, e.CellStyle.Font, 
                    isCurrent, OutputButtonState);
                //Нарисовать текст, отображаемый на кнопке
                foreColor = (IsFreeRPAIntGeneratorVersion || IsFreeBCIntGeneratorVersion)? Color.Gray : e.CellStyle.ForeColor;
                //Сохраняем преобразование
                System.Drawing.Drawing2D.Matrix matrix = g.Transform;
                try
                {
                    //Перемещение системы координат по заданному вектору
                    g.TranslateTransform(r.Left, r.Bottom);
                    //Вращение на заданный угол
                    g.RotateTransform(-90);
                    string name = Melrevio.CZGForms.Properties.Resources.CZGMatrixOffForm_MatrixOutputs;
                    // The x offset centres the caption along the rotated height, counting each
                    // character as 5 px. Height 200 and a 20-character caption give 100 − 50 = 50.
                    DataGridViewPainter.DrawStringInCell(name, g,
                                                         new Rectangle(r.Height / 2 - (name.Length * 5) / 2, 0, r.Height, r.Width), e.CellStyle.Font, foreColor, 3f);

                }
                finally
                {
                    //Возвращаем преобразование 
                    g.Transform = matrix;
                }
            }
            // Marks every painted cell as handled so the grid skips its default painting.
            e.Handled = true;
        }

        /// <summary>
        /// Read hook for a cell value. Painting, tooltips and ChangeMatrixData all go through it,
        /// so a derived view can read another source.
        /// </summary>
        protected virtual CZGOffMatrixValue OffMatrixGetValue(ICzgImos imos, CZGOffMatrixOutput offCircuit)
        {
            return OffMatrix.GetValue(imos, offCircuit);
        }

        /// <summary>
        /// Write hook used by ChangeMatrixData inside its command.
        /// </summary>
        protected virtual void OffMatrixSetValue(ICzgImos imos, CZGOffMatrixOutput offCircuit, bool newValue)
        {
            OffMatrix.SetValue(imos, offCircuit, newValue);
        }

        protected void MarkCell(Graphics g, Rectangle cellRect)
        {
            // Centres the bitmap by integer halving: a 23 px cell and a 16 px bitmap give a 3 px
            // offset on each axis.
            Rectangle r = new Rectangle(cellRect.Left + (cellRect.Width - bmpGalka.Width) / 2,
                               cellRect.Top + (cellRect.Height - bmpGalka.Height) / 2,
                               bmpGalka.Width, bmpGalka.Height);
            g.DrawImage(bmpGalka, r);
        }

        protected void Mark3dStateCell(Graphics g, Rectangle cellRect)
        {
            Rectangle r = new Rectangle(cellRect.Left + (cellRect.Width - bmp3dState.Width) / 2,
                               cellRect.Top + (cellRect.Height - bmp3dState.Height) / 2,
                               bmp3dState.Width, bmp3dState.Height);
            g.DrawImage(bmp3dState, r);
        }
        #endregion

        protected static void DrawDataCellSelection(Graphics g, Rectangle cellBounds)
        {
            // Dotted 1 px outline, 2 px short on width and height so its right and bottom edges
            // stay inside the cell bounds.
            using (Pen drawPen = new Pen(Color.Black, 1))
            {
                drawPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                g.DrawRectangle(drawPen, cellBounds.Left, cellBounds.Top, cellBounds.Width - 2, cellBounds.Height - 2);
            }
        }

        public override Boolean IsCzgCommandsTemplateRealized
        {
            get
            {
                // Always true for this view.
                return true;
            }
        }
        #region Обработка событий Контрола

        /// <summary>
        /// Изменение бита матрицы 
        /// </summary>
        /// <param name="colIndex">Индекс столбца ячейки</param>
        /// <param name="rowIndex">Индекс строки ячейки</param>
        public void ChangeMatrixData(Int32 colIndex, Int32 rowIndex)
        {
            // Cells outside the data area are ignored, as is any click when the IMOS list is
            // empty.
            if (colIndex < ColIndex_Data || rowIndex < RowIndex_Data || !_offImosList.Any())
                return;

            //Определяем индексы строки списка ИМОС и столбца списка ЦО
            int rowIndexOffImosList = rowIndex - RowIndex_Data;

            ICzgImos imos = _offImosList[rowIndexOffImosList];
            int columnIndexOffImosList = colIndex - ColIndex_Data;
            CZGOffMatrix offMatrix = CZGConfig.GetComponent<CZGOffMatrix>();
            // Null-conditional access gives null when the component is absent, and a null or
            // disallowed circuit stops the toggle.
            CZGOffMatrixOutput offCircuit = offMatrix?[columnIndexOffImosList];

            if(offCircuit == null || !IsCircuitAllowedToChange(offCircuit))
                return;

            //редактирование входной матрице для встроенного ИМОС запрещено
            ICzgImos imosDiagnostic = (Matrix is Melrevio.CZGLib.CZG2.Matrix.CzgMatrix2) ? (Matrix as Melrevio.CZGLib.CZG2.Matrix.CzgMatrix2).GetImosDiagnosticLEDs() : null;
                
            // The diagnostic LED IMOS of a CzgMatrix2 cannot be toggled. SetCellBackColor also
            // hides its marks' foreground.
            if (imosDiagnostic != null && imos == imosDiagnostic)
                return;

            //значение, записываемое в ячейку
            CZGOffMatrixValue offMatrixValue = OffMatrixGetValue(imos, offCircuit);
            // Only NotToCircuit becomes true. ToCircuit and NotFixation both become false, so a
            // NotFixation cell is cleared rather than set.
            Boolean newValue = offMatrixValue == CZGOffMatrixValue.NotToCircuit;

            // The tooltip is set before the write: the 1-based IMOS index with its FSAddress when
            // set, empty when cleared.
            dtGrdVwOffMatrix[colIndex, rowIndex].ToolTipText 
                    = newValue ? String.Format(CultureInfo.CurrentCulture, "{0}: {1}", imos.Index + 1, imos.FSAddress)
                               : String.Empty;

            // The write runs inside ExecuteCommand under the OffMatrixEditing caption.
            ExecuteCommand(Melrevio.CZGForms.Properties.Resources.OffMatrixEditing, () =>
                        {
                            OffMatrixSetValue(imos, offCircuit, newValue);
                        });
            
        }

        /// <summary>
        /// Отслеживаем изменение состояния ячеек
        /// </summary>
        protected virtual void dtGrdVwOffMatrix_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView d = sender as DataGridView;
            if (d == null)
               return;
            
            // Header cells of the current column are highlighted. CellStateChanged invalidates
            // them when the current cell moves.
            if ((e.RowIndex == RowIndex_OffCircuitsNames || e.RowIndex == RowIndex_OffCircuitsNamesAdditional || e.RowIndex == RowIndex_OffCircuitsAddress)
                && e.ColumnIndex >= ColIndex_Data) //Если ячейка относится к названиям ЦО, то подсвечиваем ее
            {
                
                    if (d.CurrentCellAddress.X == e.ColumnIndex)
                    {
                        e.CellStyle.BackColor = System.Drawing.SystemColors.Highlight;
                        e.CellStyle.ForeColor = System.Drawing.SystemColors.HighlightText;
                    }
                
            }
            else if ((e.ColumnIndex == ColIndex_Imos || e.ColumnIndex == ColIndex_ImosAdditional) && e.RowIndex >= CountFrozenRows)  //Если ячейка относится к параметрам ИМОС, то подсвечиваем ее
            {
                
                    if (d.CurrentCellAddress.Y == e.RowIndex)
                    {
                        e.CellStyle.BackColor = System.Drawing.SystemColors.Highlight;
                        e.CellStyle.ForeColor = System.Drawing.SystemColors.HighlightText;
                    }
                
            }

            // Data cells then get their state colours.
            if (e.ColumnIndex >= ColIndex_Data && e.RowIndex >= CountFrozenRows)
                SetCellBackColor(e);
        }

        /// <summary>
        /// Установка цвета фона ячейки при ее форматировании
        /// </summary>
        /// <param name="e"></param>
        protected virtual void SetCellBackColor(DataGridViewCellFormattingEventArgs e)
        {
            // Data cells outside the current lists keep their default colours.
            int rowIndexOffImosList = e.RowIndex - RowIndex_Data;
            int columnIndexOffImosList = e.ColumnIndex - ColIndex_Data;
            if (rowIndexOffImosList >= _offImosList.Count || columnIndexOffImosList >= OffMatrix.Count)
                return;

            ICzgImos imos = _offImosList[rowIndexOffImosList];
            CZGOffMatrixOutput offCircuit = OffMatrix[columnIndexOffImosList];

            // A cell counts as changed when any block circuit of its off circuit has a changed bit
            // for this IMOS. The changed colour is set after the disabled one, so it wins when
            // both apply.
            bool isValueChanged = offCircuit.BlockCircuits.Any(circuit => MatrixValueChanged(imos, circuit));
            bool isCircuitAllowedToChange = IsCircuitAllowedToChange(offCircuit);

            if (!isCircuitAllowedToChange)
            {
                e.CellStyle.BackColor = DisabledCellBackColor;
            }

            if (isValueChanged)
            {
                e.CellStyle.BackColor = ChangedCellBackColor;
            }

            // The diagnostic LED IMOS row gets a Control foreground.
            ICzgImos imosDiagnostic = (Matrix is Melrevio.CZGLib.CZG2.Matrix.CzgMatrix2) ? (Matrix as Melrevio.CZGLib.CZG2.Matrix.CzgMatrix2).GetImosDiagnosticLEDs() : null;

            //Для того что бы нельзя было изменить значение входной матрицы. 
            if (imosDiagnostic != null && imos == imosDiagnostic)
                e.CellStyle.ForeColor = System.Drawing.SystemColors.Control;
        }
        
        protected virtual Boolean IsCircuitAllowedToChange(CZGOffMatrixOutput offCircuit)
        {
            return true;
        }

        /// <summary>
        /// Отслеживание изменений состояния ячейки - для того, чтобы избавится от рисунка пунктиром
        /// вокруг выделенной ячейки после прокрутки матрицы в соответствии с ДЗ.
        /// </summary>
        protected virtual void dtGrdVwOffMatrix_CellStateChanged(object sender, DataGridViewCellStateChangedEventArgs e)
        {
            // Invalidates the changed cell, the label cells (columns 0 and 1) of its row and its
            // three header cells (rows 0–2). Their merged painting, buttons and highlighting
            // depend on the current cell. The count checks keep the indexes inside the grid.
            DataGridView d = (DataGridView)sender;
            if (d.ColumnCount > 0)
                d.InvalidateCell(0, e.Cell.RowIndex);
            if (d.RowCount > 1)
                d.InvalidateCell(e.Cell.ColumnIndex, 1);
            d.InvalidateCell(e.Cell.ColumnIndex, e.Cell.RowIndex);
            if(d.ColumnCount > 1)
                d.InvalidateCell(1, e.Cell.RowIndex);
            if (d.RowCount > 0)
                d.InvalidateCell(e.Cell.ColumnIndex, 0);
            if (d.RowCount > 2)
                d.InvalidateCell(e.Cell.ColumnIndex, 2);
        }

        /// <summary>
        /// Реагирует на событие изменения выделенной ячейки
        /// Выделение, если ячейка является ячейкой для вывода значений, или первой ячейкой в строке, или ячейкой б во второй строке
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtGrdVwOffMatrix_SelectionChanged(object sender, EventArgs e)
        {
            // Moves selection onto the cell that owns a merged area. Rows 0 or 1 move to row 2 of
            // the same column, and column 0 in data rows moves to column 1.
            DataGridView d = sender as DataGridView;
            if (d != null && d.SelectedCells.Count > 0)
                if (d.SelectedCells[0].RowIndex <= RowIndex_OffCircuitsNames)
                    d[d.SelectedCells[0].ColumnIndex, RowIndex_Data - 1].Selected = true;
            if (d != null && d.SelectedCells.Count > 0)
                if (d.SelectedCells[0].ColumnIndex <= ColIndex_Imos && d.SelectedCells[0].RowIndex > CountFrozenRows - 1)
                    d[ColIndex_Data - 1, d.SelectedCells[0].RowIndex].Selected = true;
        }

        protected virtual void dataGridView1_KeyDown(Object sender, KeyEventArgs e)
        {
            DataGridView d = sender as DataGridView;
            if (d == null)
                return;

            //Если  нажата клавиша Tab 
            if (e.KeyCode == Keys.Tab && dtGrdVwOffMatrix.SelectedCells.Count > 0)
            {
                //Если  клавиша Tab была нажата вместе с Shift
                if (e.Modifiers == Keys.Shift)
                {
                    if (dtGrdVwOffMatrix.SelectedCells[0].RowIndex <= CountFrozenRows - 1 && dtGrdVwOffMatrix.SelectedCells[0].ColumnIndex == ColIndex_Imos)
                    {
                        // переходим к элементу, стояшему до таблицы
                        e.Handled = true;
                        SelectNextControl(dtGrdVwOffMatrix, false, true, true, true);
                    }
                    else if (dtGrdVwOffMatrix.SelectedCells[0].RowIndex >= RowIndex_Data && dtGrdVwOffMatrix.SelectedCells[0].ColumnIndex == ColIndex_ImosAdditional)
                    {
                        // переходим на предыдущую строку
                        e.Handled = true;
                        dtGrdVwOffMatrix[dtGrdVwOffMatrix.Columns.Count - 1, dtGrdVwOffMatrix.SelectedCells[0].RowIndex - 1].Selected = true;
                    }
                }
                else if (e.Modifiers == Keys.None)
                {
                    if (dtGrdVwOffMatrix.SelectedCells[0].RowIndex < dtGrdVwOffMatrix.RowCount - 1
                        && dtGrdVwOffMatrix.SelectedCells[0].ColumnIndex == dtGrdVwOffMatrix.ColumnCount - 1)
                    {
                        // если выбрана ячейка на последней ячейке, переходим на первую ячейку следующей строки
                        e.Handled = true;
                        dtGrdVwOffMatrix[ColIndex_ImosAdditional, dtGrdVwOffMatrix.SelectedCells[0].RowIndex + 1].Selected = true;

                    }
                }
            }
            else if (e.KeyCode == Keys.Space && UserAccessMode != CzgViewUserAccessMode.ReadOnly)
            {
                //Если выбрана ячейка с данными матрицы
                if (dtGrdVwOffMatrix.CurrentCellAddress.X >= ColIndex_Data && dtGrdVwOffMatrix.CurrentCellAddress.Y >= RowIndex_Data)
                {
                    ChangeMatrixData(dtGrdVwOffMatrix.CurrentCellAddress.X, dtGrdVwOffMatrix.CurrentCellAddress.Y);
                    dtGrdVwOffMatrix.InvalidateCell(dtGrdVwOffMatrix.CurrentCell);
                }
                    //Иначе могут быть выбраны ячейки : 1)кнопка "входная матрица", или в полном варианте - справочник 
                else if(ExtendedMode)
                {
                    if (dtGrdVwOffMatrix.CurrentCellAddress.X == ColIndex_ImosAdditional && dtGrdVwOffMatrix.CurrentCellAddress.Y < RowIndex_Data) EditOffCircuits();
                    else if (dtGrdVwOffMatrix.CurrentCellAddress.X == ColIndex_Imos && dtGrdVwOffMatrix.CurrentCellAddress.Y == RowIndex_OffCircuitsNamesAdditional) EditIMOSList(ColIndex_Imos);
                }
            }
        }      
        
        /// <summary>
        /// Обработка клика мыши по ячейке
        /// </summary>
        protected virtual void dtGrdVwOffMatrix_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        { 
            // Acts only on the left button, outside view updates, and when access is not
            // read-only.
            if(!IsUpdating && e.Button == MouseButtons.Left && UserAccessMode != CzgViewUserAccessMode.ReadOnly)
            {
                // если курсор был ведён на ячейку
                if (e.ColumnIndex >= ColIndex_Data && e.RowIndex >= RowIndex_Data)
                {
                    // The toggle happens on mouse down, and the cell is repainted at once.
                    ChangeMatrixData(e.ColumnIndex, e.RowIndex);
                    dtGrdVwOffMatrix.InvalidateCell(e.ColumnIndex, e.RowIndex);
                }

                // In ExtendedMode, column 1 rows 0–1 open the off-circuit editor. Column 0 row 2
                // opens the IMOS editor at index 0.
                if (ExtendedMode)
                {
                    //Если клик по второй кнопке
                    if (e.ColumnIndex == ColIndex_ImosAdditional && e.RowIndex < RowIndex_OffCircuitsNamesAdditional) EditOffCircuits();
                    //Если клик по 4 кнопке
                    else if (e.ColumnIndex == ColIndex_Imos && e.RowIndex == RowIndex_OffCircuitsNamesAdditional) EditIMOSList(ColIndex_Imos);
                }
            }
        }

        protected void dtGrdVwOffMatrix_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Ignored during updates and in the free RPAInt and BCInt versions.
            if (IsUpdating || IsFreeRPAIntGeneratorVersion == true || IsFreeBCIntGeneratorVersion == true)
                return;

            if (e.RowIndex >= RowIndex_Data && e.ColumnIndex == ColIndex_Imos)
            {
                if (!ImosReadOnly && UserAccessMode != CzgViewUserAccessMode.ReadOnly)
                    EditIMOSList(_offImosList[e.RowIndex-RowIndex_Data].Index);
            }
            else if (e.RowIndex == RowIndex_OffCircuitsNames && e.ColumnIndex >= ColIndex_Data)
            {
                if (UserAccessMode != CzgViewUserAccessMode.ReadOnly)
                    EditOffCircuits();
            }
            
        }

        protected virtual void dtGrdVwOffMatrix_CellMouseOver(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView d = sender as DataGridView;
            if (d == null || e.RowIndex < 0 || e.ColumnIndex < 0 || e.RowIndex >= d.RowCount || e.ColumnIndex >= d.ColumnCount)
                return;

            // Hovering a button cell in ExtendedMode ORs Hot into its state through the property,
            // which repaints the button.
            if (e.RowIndex == RowIndex_OffCircuitsNamesAdditional && e.ColumnIndex == ColIndex_Imos && ExtendedMode)
                InputsButtonState |= System.Windows.Forms.VisualStyles.PushButtonState.Hot;
            else if ((e.RowIndex == RowIndex_OffCircuitsAddress || e.RowIndex == RowIndex_OffCircuitsNames) && e.ColumnIndex == ColIndex_ImosAdditional && ExtendedMode)
                OutputButtonState |= System.Windows.Forms.VisualStyles.PushButtonState.Hot;

            // Hovering a data cell paints its two label cells and three header cells GreenYellow
            // through per-cell styles. CellMouseLeave resets the same five cells to Control.
            if (e.RowIndex >= RowIndex_Data && e.ColumnIndex >= ColIndex_Data && e.RowIndex < d.RowCount && e.ColumnIndex < d.ColumnCount)
            {                  
                 d[ColIndex_Imos, e.RowIndex].Style.BackColor
                 = d[ColIndex_ImosAdditional, e.RowIndex].Style.BackColor = d[e.ColumnIndex, RowIndex_OffCircuitsNames].Style.BackColor
                 = d[e.ColumnIndex, RowIndex_OffCircuitsAddress].Style.BackColor
                 = d[e.ColumnIndex, CountFrozenRows - 1].Style.BackColor = System.Drawing.Color.GreenYellow;
                
            }
        }

        protected virtual void dtGrdVwOffMatrix_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView d = sender as DataGridView;
            if (d == null || e.RowIndex < 0 || e.ColumnIndex < 0 ||e.RowIndex >= d.RowCount || e.ColumnIndex >= d.ColumnCount)
                return;

            // Leave clears Hot without the ExtendedMode check.
            if (e.RowIndex == RowIndex_OffCircuitsNamesAdditional && e.ColumnIndex == ColIndex_Imos)
                InputsButtonState &= ~System.Windows.Forms.VisualStyles.PushButtonState.Hot;
            else if ((e.RowIndex == RowIndex_OffCircuitsAddress || e.RowIndex == RowIndex_OffCircuitsNames) && e.ColumnIndex == ColIndex_ImosAdditional)
                OutputButtonState &= ~System.Windows.Forms.VisualStyles.PushButtonState.Hot;

            if (e.RowIndex >= RowIndex_Data && e.ColumnIndex >= ColIndex_Data && e.RowIndex < d.RowCount && e.ColumnIndex < d.ColumnCount)
            {
                d[ColIndex_Imos, e.RowIndex].Style.BackColor
                = d[ColIndex_ImosAdditional, e.RowIndex].Style.BackColor = d[e.ColumnIndex, RowIndex_OffCircuitsNames].Style.BackColor
                = d[e.ColumnIndex, RowIndex_OffCircuitsAddress].Style.BackColor
                = d[e.ColumnIndex, CountFrozenRows - 1].Style.BackColor = System.Drawing.SystemColors.Control;
              
            }
        }
        #endregion

        /// <summary>
        /// Обработка клика по кнопке редактирования списка ИМОС
        /// </summary>
        private void tlStrpMnuItmEditImosList_Click(object sender, EventArgs e)
        {
            if (IsUpdating) return;
            // Uses -1, meaning no IMOS, when the current cell is not in a data row of the list.
            // The same handler serves the IMOS tool button and link label.
            int imosIndex = -1;

            if (dtGrdVwOffMatrix.CurrentCellAddress.Y >= RowIndex_Data && dtGrdVwOffMatrix.CurrentCellAddress.Y - RowIndex_Data < _offImosList.Count)
                imosIndex = _offImosList[dtGrdVwOffMatrix.CurrentCellAddress.Y - RowIndex_Data].Index;

            EditIMOSList(imosIndex);
        }   

        /// <summary>
        /// Обработка клика по кнопке редактирования цепей отключения
        /// </summary>
        private void редактироватьЦепиОтключенияToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shared by the menu item, the tool button and the link label. It does nothing during
            // an update.
            if (IsUpdating) return;
            EditOffCircuits();
        }

        protected void dtGrdVwOffMatrix_Resize(object sender, EventArgs e)
        {
            // Re-applies the frozen header rows whenever the grid is resized.
            DataGridViewHelper.SetFrozenRowsOnResizeDataGridView(sender as DataGridView, CountFrozenRows);
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            // The legend panels draw their mark centred in the area being repainted.
            MarkCell(e.Graphics, e.ClipRectangle);
        }

        private void panel3dState_Paint(object sender, PaintEventArgs e)
        {
            Mark3dStateCell(e.Graphics, e.ClipRectangle);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components container before the base cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Метод поддержки конструктора - не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CZGMatrixOffForm));
            this.dtGrdVwOffMatrix = new System.Windows.Forms.DataGridView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tlStrpMnuItmEditImosList = new System.Windows.Forms.ToolStripMenuItem();
            this.tlStrpMnuItmEditOffCircuits = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tlStrpBtnOffCircuits = new System.Windows.Forms.ToolStripButton();
            this.tlStrpBtnImoses = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonModeActive = new System.Windows.Forms.ToolStripButton();
            this.lnkLblOffCircuitsNotCreated = new System.Windows.Forms.LinkLabel();
            this.lnkLblImosesNotSelected = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panelGalka = new System.Windows.Forms.Panel();
            this.panel3dState = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwOffMatrix)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dtGrdVwOffMatrix
            // 
            resources.ApplyResources(this.dtGrdVwOffMatrix, "dtGrdVwOffMatrix");
            this.dtGrdVwOffMatrix.AllowUserToAddRows = false;
            this.dtGrdVwOffMatrix.AllowUserToDeleteRows = false;
            this.dtGrdVwOffMatrix.AllowUserToResizeColumns = false;
            this.dtGrdVwOffMatrix.AllowUserToResizeRows = false;
            this.dtGrdVwOffMatrix.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwOffMatrix.ColumnHeadersVisible = false;
            this.dtGrdVwOffMatrix.ContextMenuStrip = this.contextMenuStrip1;
            this.dtGrdVwOffMatrix.MultiSelect = false;
            this.dtGrdVwOffMatrix.Name = "dtGrdVwOffMatrix";
            this.dtGrdVwOffMatrix.ReadOnly = true;
            this.dtGrdVwOffMatrix.RowHeadersVisible = false;
            this.dtGrdVwOffMatrix.RowTemplate.Height = 18;
            this.dtGrdVwOffMatrix.RowTemplate.ReadOnly = true;
            this.dtGrdVwOffMatrix.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwOffMatrix_CellDoubleClick);
            this.dtGrdVwOffMatrix.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dtGrdVwOffMatrix_CellFormatting);
            this.dtGrdVwOffMatrix.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dtGrdVwOffMatrix_CellMouseDown);
            this.dtGrdVwOffMatrix.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwOffMatrix_CellMouseOver);
            this.dtGrdVwOffMatrix.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwOffMatrix_CellMouseLeave);
            this.dtGrdVwOffMatrix.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dtGrdVwOffMatrix_CellPainting);
            this.dtGrdVwOffMatrix.CellStateChanged += new System.Windows.Forms.DataGridViewCellStateChangedEventHandler(this.dtGrdVwOffMatrix_CellStateChanged);
            this.dtGrdVwOffMatrix.SelectionChanged += new System.EventHandler(this.dtGrdVwOffMatrix_SelectionChanged);
            this.dtGrdVwOffMatrix.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyDown);
            this.dtGrdVwOffMatrix.Resize += new System.EventHandler(this.dtGrdVwOffMatrix_Resize);
            // 
            // contextMenuStrip1
            // 
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlStrpMnuItmEditImosList,
            this.tlStrpMnuItmEditOffCircuits});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            // 
            // tlStrpMnuItmEditImosList
            // 
            resources.ApplyResources(this.tlStrpMnuItmEditImosList, "tlStrpMnuItmEditImosList");
            this.tlStrpMnuItmEditImosList.Name = "tlStrpMnuItmEditImosList";
            this.tlStrpMnuItmEditImosList.Click += new System.EventHandler(this.tlStrpMnuItmEditImosList_Click);
            // 
            // tlStrpMnuItmEditOffCircuits
            // 
            resources.ApplyResources(this.tlStrpMnuItmEditOffCircuits, "tlStrpMnuItmEditOffCircuits");
            this.tlStrpMnuItmEditOffCircuits.Name = "tlStrpMnuItmEditOffCircuits";
            this.tlStrpMnuItmEditOffCircuits.Click += new System.EventHandler(this.редактироватьЦепиОтключенияToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlStrpBtnOffCircuits,
            this.tlStrpBtnImoses,
            this.toolStripButtonModeActive});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // tlStrpBtnOffCircuits
            // 
            resources.ApplyResources(this.tlStrpBtnOffCircuits, "tlStrpBtnOffCircuits");
            this.tlStrpBtnOffCircuits.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrpBtnOffCircuits.Image = global::Melrevio.CZGForms.Properties.Resources.DiagnosticToBlock;
            this.tlStrpBtnOffCircuits.Name = "tlStrpBtnOffCircuits";
            this.tlStrpBtnOffCircuits.Click += new System.EventHandler(this.редактироватьЦепиОтключенияToolStripMenuItem_Click);
            // 
            // tlStrpBtnImoses
            // 
            resources.ApplyResources(this.tlStrpBtnImoses, "tlStrpBtnImoses");
            this.tlStrpBtnImoses.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrpBtnImoses.Image = global::Melrevio.CZGForms.Properties.Resources.IMOSInputEditor;
            this.tlStrpBtnImoses.Name = "tlStrpBtnImoses";
            this.tlStrpBtnImoses.Click += new System.EventHandler(this.tlStrpMnuItmEditImosList_Click);
            // 
            // toolStripButtonModeActive
            // 
            resources.ApplyResources(this.toolStripButtonModeActive, "toolStripButtonModeActive");
            this.toolStripButtonModeActive.BackgroundImage = global::Melrevio.CZGForms.Properties.Resources.Box;
            this.toolStripButtonModeActive.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonModeActive.Name = "toolStripButtonModeActive";
            // 
            // lnkLblOffCircuitsNotCreated
            // 
            resources.ApplyResources(this.lnkLblOffCircuitsNotCreated, "lnkLblOffCircuitsNotCreated");
            this.lnkLblOffCircuitsNotCreated.Name = "lnkLblOffCircuitsNotCreated";
            this.lnkLblOffCircuitsNotCreated.TabStop = true;
            this.lnkLblOffCircuitsNotCreated.Click += new System.EventHandler(this.редактироватьЦепиОтключенияToolStripMenuItem_Click);
            // 
            // lnkLblImosesNotSelected
            // 
            resources.ApplyResources(this.lnkLblImosesNotSelected, "lnkLblImosesNotSelected");
            this.lnkLblImosesNotSelected.Name = "lnkLblImosesNotSelected";
            this.lnkLblImosesNotSelected.TabStop = true;
            this.lnkLblImosesNotSelected.Click += new System.EventHandler(this.tlStrpMnuItmEditImosList_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Controls.Add(this.lnkLblOffCircuitsNotCreated);
            this.flowLayoutPanel1.Controls.Add(this.lnkLblImosesNotSelected);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panelGalka, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel3dState, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panelGalka
            // 
            resources.ApplyResources(this.panelGalka, "panelGalka");
            this.panelGalka.BackColor = System.Drawing.Color.Transparent;
            this.panelGalka.Name = "panelGalka";
            this.panelGalka.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // panel3dState
            // 
            resources.ApplyResources(this.panel3dState, "panel3dState");
            this.panel3dState.BackColor = System.Drawing.Color.Transparent;
            this.panel3dState.Name = "panel3dState";
            this.panel3dState.Paint += new System.Windows.Forms.PaintEventHandler(this.panel3dState_Paint);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.AutoEllipsis = true;
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.AutoEllipsis = true;
            this.label2.Name = "label2";
            // 
            // CZGMatrixOffForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.dtGrdVwOffMatrix);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "CZGMatrixOffForm";
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwOffMatrix)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
