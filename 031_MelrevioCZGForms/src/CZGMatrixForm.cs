/*
 * Shows and edits which outputs each IMOS sets, one output block at a time, along with each
 * output's fix and output-enable flags. The grid has four frozen header rows, and the IMOS rows
 * follow below them. The tabs list the digital blocks that have output circuits, sorted by name,
 * and the selected tab's block is the one every painting and editing path reads. CellPainting
 * draws the matrix and flag cells straight from the configuration rather than from stored cell
 * values. Clicks, Space and Enter go through ChangeMatrixData to the Change* methods, and each of
 * those wraps one edit in a CzgCommand that repaints the affected cells after it runs.
 * Configuration events rebuild the tabs or IMOS rows, and while a batch is running they wait for
 * BatchChangingComplete instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using Melrevio.Common;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG;
using System.Linq;
using Melrevio.CzgServices.CZGImport;
using Melrevio.CzgServices.TransactionService;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Форма для просмотра и редактирования матрицы срабатывания.
    /// </summary>
    public class CZGMatrixForm : CZGDocumentView
    {
        /// <summary>
        /// Row 0 holds the vertical circuit titles of the selected block. It is sized in
        /// ReloadBlocks to the longest title, because the titles are drawn rotated.
        /// </summary>
        private const int BlockBitNameRowIndex = 0;
        /// <summary>
        /// Row 1 shows each output's OutputFix flag. The name cell carries a fixed label set in the
        /// constructor.
        /// </summary>
        private const int OutputFixRowIndex = 1;
        /// <summary>
        /// Row 2 shows each output's OutputEnabled flag. Matrix cells in a column with this flag
        /// off are greyed and cannot be toggled.
        /// </summary>
        private const int OutputEnableRowIndex = 2;
        /// <summary>
        /// Row 3 is a 5-pixel separator. No painting branch handles it, so the grid's default
        /// painting draws it.
        /// </summary>
        private const int MatirxDelimiterRowIndex = 3;
        /// <summary>
        /// IMOS number N sits at grid row N + 4. For example, IMOS index 2 is at row 6, and every
        /// handler subtracts this constant to get back to the matrix index.
        /// </summary>
        private const int FirstIMOSRowIndex = 4;

        /// <summary>
        /// Column 0 holds the IMOS names and the labels of the flag rows. It is frozen by the
        /// designer settings.
        /// </summary>
        private const int IMOSNameColumnIndex = 0;
        /// <summary>
        /// Grid column c maps to circuit index c - 1 of the selected block.
        /// </summary>
        private const int FirstMatrixColumnIndex = 1;

        /// <summary>
        /// The grid always has 32 circuit columns, whatever the selected block's circuit count.
        /// Painting and clicks index block.Circuits directly with column - 1.
        /// </summary>
        private const int BlockOutputCount = 32;
        /// <summary>
        /// Количество строк, закрепленных в левом верхнем углу
        /// </summary>
        private const int CountFrozenRows = 4;

        /// <summary>
        /// Image drawn by MarkCell into every set cell. The constructor loads it and makes its
        /// magenta pixels transparent.
        /// </summary>
        private Bitmap bmpGalka;

        /// <summary>
        /// The selected block is stored as the Tag of the selected tab page. A tab without a
        /// CZGBlock tag yields null.
        /// </summary>
        public CZGBlock SelectedBlock
        {
            get
            {
                return tbCtrlBlocks.SelectedTab != null ? tbCtrlBlocks.SelectedTab.Tag as CZGBlock : null;
            }
            set
            {
                // Tabs are matched by reference equality on Tag, because Tag is typed as object. A
                // block that has been re-created as a new instance will therefore not be found.
                foreach (TabPage tabPage in tbCtrlBlocks.TabPages)
                {
                    if (tabPage.Tag == value)
                    {
                        tbCtrlBlocks.SelectedTab = tabPage;
                        return;
                    }
                }

                // Reached when no tab carries the given block, including when value is null.
                tbCtrlBlocks.SelectedTab = null;
            }
        }

        /// <summary>
        /// Разрешено пользователю добавлять и удалять ИМОСы.
        /// </summary>
        public bool AllowUserToAddRemoveIMOS
        {
            get
            {
                return m_AllowUserToAddRemoveIMOS;
            }

            set
            {
                m_AllowUserToAddRemoveIMOS = value;
            }
        }

        private bool m_AllowUserToAddRemoveIMOS = true;

        /// <summary>
        /// When set, the IMOS editor and IMOS import menu items are hidden and double-clicking an
        /// IMOS name does nothing. The IMOS editor can still open from the toolbar button or the
        /// empty-state link.
        /// </summary>
        public bool IMOSReadOnly
        {
            get
            {
                return m_IMOSReadOnly;
            }

            set
            {
                m_IMOSReadOnly = value;
            }
        }

        private bool m_IMOSReadOnly;

        /// <summary>
        /// When set, the bit-name editor menu item is hidden and double-clicking a circuit title
        /// does nothing.
        /// </summary>
        public bool BlockBitsReadOnly
        {
            get
            {
                return m_BlockBitsReadOnly;
            }

            set
            {
                m_BlockBitsReadOnly = value;
            }
        }

        private bool m_BlockBitsReadOnly;

        /// <summary> 
        /// Обязательная переменная конструктора.
        /// </summary>
        private IContainer components = null;

        public CZGMatrixForm()
        {
            InitializeComponent();
            ViewName = Properties.Resources.CZGMatrixForm_CZGMatrixForm_Матрица_срабатывания;

            pnlMatrix.Dock = DockStyle.Fill;
            // This gives one name column plus 32 circuit columns, 33 in total.
            dtGrdVwMatrix.ColumnCount = FirstMatrixColumnIndex + BlockOutputCount;

            // Подгоним ширину ячеек для выходов под галки
            for (int i = FirstMatrixColumnIndex; i <= BlockOutputCount; ++i)
            {
                dtGrdVwMatrix.Columns[i].Width = 18;
            }

            // Загружаем галку
            bmpGalka = Properties.Resources.Galka;
            bmpGalka.MakeTransparent(Color.Magenta);

            // Выполним еще какие-нибудь настройки
            dtGrdVwMatrix.RowCount = CountFrozenRows;
            for (int rowIndex = 0; rowIndex < CountFrozenRows; rowIndex++)
            {
                dtGrdVwMatrix.Rows[rowIndex].Frozen = true;
            }

            dtGrdVwMatrix.Rows[OutputFixRowIndex].Cells[IMOSNameColumnIndex].Value = Properties.Resources.CZGMatrixForm_CZGMatrixForm_Фиксация;
            dtGrdVwMatrix.Rows[OutputEnableRowIndex].Cells[IMOSNameColumnIndex].Value = Properties.Resources.CZGMatrixForm_CZGMatrixForm_Разрешение_вывода;

            for (int blockBitNameRow = 0; blockBitNameRow < BlockOutputCount; ++blockBitNameRow)
            {
                // The title row and the separator get the control colour under every circuit
                // column, so they read as headers rather than data. The mouse-enter and
                // mouse-leave handlers switch the title cells between this colour and a highlight.
                dtGrdVwMatrix.Rows[BlockBitNameRowIndex].Cells[FirstMatrixColumnIndex + blockBitNameRow].Style.BackColor = dtGrdVwMatrix.Rows[MatirxDelimiterRowIndex].Cells[FirstMatrixColumnIndex + blockBitNameRow].Style.BackColor = SystemColors.Control;
            }

            dtGrdVwMatrix.Rows[MatirxDelimiterRowIndex].Height = 5;

            // Double buffering reduces flicker, because every cell of the grid is painted by hand
            // on each invalidation.
            SetControlDoubleBuffered.SetDoubleBufferedValue(dtGrdVwMatrix, true);
        }

        /// <summary>
        /// Background for flag and matrix cells whose underlying value reports IsChanged.
        /// </summary>
        static readonly Color ChangedCellBackColor = Color.LightPink;

        /// <summary>
        /// Removes the tab pages one at a time before base cleanup runs. This drops the block
        /// references held in their Tag values.
        /// </summary>
        protected override void OnUninitalizing()
        {
            while (tbCtrlBlocks.TabCount != 0) tbCtrlBlocks.TabPages.RemoveAt(0);

            base.OnUninitalizing();
        }

        protected override void OnWiringCzgEvents()
        {
            // Base wiring runs first; the handlers added below react to block list, matrix and
            // save events of the current configuration.
            base.OnWiringCzgEvents();

            CZGConfig.BlockList.BlockAdded += BlockList_Changed;
            CZGConfig.BlockList.BlockRemoved += BlockList_Changed;
            CZGConfig.BlockList.BlockNameChanged += BlockList_BlockNameChanged;
            CZGConfig.BlockList.BlockCircuitNameChanged += BlockList_BlockCircuitNameChanged;
            CZGConfig.BlockList.BatchChangingComplete += BlockList_BatchChangingComplete;
            // Removing the Saved handler before adding it keeps it subscribed only once, even if
            // wiring runs twice without unwiring in between.
            CZGConfig.Saved -= CZGConfig_Saved;
            CZGConfig.Saved += CZGConfig_Saved;

            CZGConfig.Matrix.BatchChangingComplete += Matrix_BatchChangingComplete;
            CZGConfig.Matrix.IMOSCountChanged += Matrix_IMOSCountChanged;
            CZGConfig.Matrix.ImosNameChanged += Matrix_ImosNameChanged;
        }

        /// <summary>
        /// Mirrors OnWiringCzgEvents handler for handler, so that the view stops reacting to the
        /// configuration before base unwiring runs.
        /// </summary>
        protected override void OnUnwiringCzgEvents()
        {
            CZGConfig.BlockList.BlockAdded -= BlockList_Changed;
            CZGConfig.BlockList.BlockRemoved -= BlockList_Changed;
            CZGConfig.BlockList.BlockNameChanged -= BlockList_BlockNameChanged;
            CZGConfig.BlockList.BlockCircuitNameChanged -= BlockList_BlockCircuitNameChanged;
            CZGConfig.BlockList.BatchChangingComplete -= BlockList_BatchChangingComplete;
            CZGConfig.Saved -= CZGConfig_Saved;

            CZGConfig.Matrix.BatchChangingComplete -= Matrix_BatchChangingComplete;
            CZGConfig.Matrix.IMOSCountChanged -= Matrix_IMOSCountChanged;
            CZGConfig.Matrix.ImosNameChanged -= Matrix_ImosNameChanged;

            base.OnUnwiringCzgEvents();
        }

        /// <summary>
        /// Single add or remove events are ignored during a batch change.
        /// BlockList_BatchChangingComplete then rebuilds the tabs once for the whole batch.
        /// </summary>
        private void BlockList_Changed(object sender, CzgEventArgs e)
        {
            if (!CZGConfig.BlockList.InBatchChanging) ReloadBlocks();
        }

        private void BlockList_BatchChangingComplete(object sender, CzgEventArgs e)
        {
            ReloadBlocks();
        }

        private void BlockList_BlockNameChanged(object sender, CzgElementEventArgs<CZGBlock> e)
        {
            if (!CZGConfig.BlockList.InBatchChanging) ReloadBlocks();
        }

        /// <summary>
        /// A circuit rename changes the title widths, so the tabs are rebuilt. That rebuild also
        /// recomputes the height of the title row.
        /// </summary>
        private void BlockList_BlockCircuitNameChanged(object sender, CzgBlockCircuitEventArgs e)
        {
            if (!CZGConfig.BlockList.InBatchChanging) ReloadBlocks();
        }

        /// <summary>
        /// After a save the IsChanged states reset. A full repaint clears the red text and pink
        /// backgrounds.
        /// </summary>
        void CZGConfig_Saved(object sender, CzgEventArgs e)
        {
            UpdateCurrentBlockMatrixView();
        }

        /// <summary>
        /// After a matrix batch the rows are rebuilt once. This covers the count and name events
        /// that were skipped while the batch ran.
        /// </summary>
        void Matrix_BatchChangingComplete(object sender, CzgEventArgs e)
        {
            UpdateIMOSList();
            UpdateCurrentBlockMatrixView();
        }

        void Matrix_IMOSCountChanged(object sender, CzgEventArgs e)
        {
            if (!CZGConfig.Matrix.InBatchChanging)
            {
                UpdateIMOSList();
                UpdateCurrentBlockMatrixView();
            }
        }

        void Matrix_ImosNameChanged(object sender, CzgElementEventArgs<CZGIMOS> e)
        {
            if (!CZGConfig.Matrix.InBatchChanging)
            {
                UpdateIMOSList();
                UpdateCurrentBlockMatrixView();
            }
        }

        /// <summary>
        /// Rebuilds the tabs and IMOS rows. The grid stays hidden unless there is at least one
        /// output block and at least one IMOS, and in that case the hint labels explain which of
        /// the two is missing.
        /// </summary>
        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();

            ReloadBlocks();
            UpdateIMOSList();

            if (tbCtrlBlocks.TabCount == 0 || CZGConfig.Matrix.ImosCount == 0)
            {
                lnkLblNoAnyImos.Visible = CZGConfig.Matrix.ImosCount == 0;
                lblNoAnyOutputBlock.Visible = tbCtrlBlocks.TabCount == 0;
                pnlMatrix.Visible = false;
            }
            else
            {
                pnlMatrix.Visible = true;
            }
        }

        /// <summary>
        /// Keeps the current selection across the rebuild. Clearing the tab pages also removes the
        /// placeholder pages created in InitializeComponent.
        /// </summary>
        private void ReloadBlocks()
        {
            CZGBlock currentSelectBlock = SelectedBlock;

            tbCtrlBlocks.TabPages.Clear();

            foreach (CZGBlock block in CZGConfig.BlockList)
            {
                // Only digital blocks with at least one output circuit get a tab. A block that
                // loses all its output circuits disappears from the view on the next reload.
                if (block.IsDigitalBlock && block.OutputCircuitCount > 0)
                {
                    tbCtrlBlocks.TabPages.Add(block.Name);
                    tbCtrlBlocks.TabPages[tbCtrlBlocks.TabPages.Count - 1].Tag = block;
                }
            }

            SortMatrixTabPages();

            // The previous block is reselected if it still has a tab. Otherwise the first tab is
            // taken, so that painting always has a block when any tab exists.
            SelectedBlock = currentSelectBlock;

            if (tbCtrlBlocks.SelectedTab == null && tbCtrlBlocks.TabCount > 0)
            {
                tbCtrlBlocks.SelectedIndex = 0;
            }

            // The height of the title row equals the widest circuit title over all tabs, not just
            // the selected one, so switching tabs never changes the row height. It is 0 when no
            // tab carries a block.
            dtGrdVwMatrix.Rows[0].Height = GetAllBlockBitsNameWidth();
        }

        private void UpdateIMOSList()
        {
            // The row count is the four header rows plus one row per IMOS. For example, 3 IMOS
            // give 7 rows, and the DataGridView adds or drops rows at the end to match.
            dtGrdVwMatrix.RowCount = CountFrozenRows + CZGConfig.Matrix.ImosCount;

            foreach (CZGIMOS imos in CZGConfig.Matrix)
            {
                // Row position comes from imos.Index, so the matrix indices are expected to be
                // 0..ImosCount-1. The number is left-aligned in three characters: index 4 named X
                // gives "( I 5   ) X".
                dtGrdVwMatrix.Rows[CountFrozenRows + imos.Index].Cells[IMOSNameColumnIndex].Value = string.Format(CultureInfo.CurrentCulture, "( I {0, -3} ) {1}", imos.Index + 1, imos.Name);
            }

            dtGrdVwMatrix.Columns[IMOSNameColumnIndex].Width = GetIMOSNameColumnWidth();
        }

        /// <summary>
        /// Measures every non-empty cell of column 0, including the fix and output-enable labels.
        /// The column is then wide enough for those labels as well as the IMOS names.
        /// </summary>
        private int GetIMOSNameColumnWidth()
        {
            float maxTextWidth = 0;

            using (Graphics graphics = dtGrdVwMatrix.CreateGraphics())
            {
                for (int i = 0; i < dtGrdVwMatrix.Rows.Count; i++)
                {
                    if (dtGrdVwMatrix.Rows[i].Cells[IMOSNameColumnIndex].Value != null)
                    {
                        float width = graphics.MeasureString(dtGrdVwMatrix.Rows[i].Cells[IMOSNameColumnIndex].Value.ToString(), dtGrdVwMatrix.Font).Width;

                        if (width > maxTextWidth)
                            maxTextWidth = width;
                    }
                }
            }

            // The widest text is rounded to whole pixels and given 10 pixels of padding. For
            // example, a widest text of 143.6 gives 144 + 10 = 154.
            return Convert.ToInt32(maxTextWidth) + 10;
        }

        private void UpdateCurrentBlockMatrixView()
        {
            // Nothing is stored in the matrix cells. Invalidating the whole grid makes
            // CellPainting re-read the current block and IMOS data.
            dtGrdVwMatrix.Invalidate();
        }

        private int GetAllBlockBitsNameWidth()
        {
            int width = 0;

            using (Graphics graphics = dtGrdVwMatrix.CreateGraphics())
            {
                foreach (TabPage page in tbCtrlBlocks.TabPages)
                {
                    CZGBlock block = page.Tag as CZGBlock;

                    if (block == null)
                    {
                        continue;
                    }

                    var blckWidth = BlockBitsNameWidth(block, graphics);

                    if (blckWidth > width)
                        width = blckWidth;
                }
            }

            return width;
        }

        /// <summary>
        /// The minimum of 18 matches the width of the circuit columns, so the title row is never
        /// shorter than a circuit column is wide.
        /// </summary>
        private int BlockBitsNameWidth(CZGBlock block, Graphics g)
        {
            float maxWidth = 18;

            foreach (CZGBlockCircuit circuit in block.Circuits)
            {
                float width = g.MeasureString(GetBlockCircuitTitle(circuit), dtGrdVwMatrix.Font).Width;

                if (width > maxWidth)
                    maxWidth = width;
            }

            return Convert.ToInt32(maxWidth);
        }

        /// <summary>
        /// The title is the one-based index with a colon, padded to three characters, then a space
        /// and the circuit name. Index 0 gives "1:  Name" and index 9 gives "10: Name". A null
        /// circuit gives an empty title.
        /// </summary>
        private static string GetBlockCircuitTitle(CZGBlockCircuit circuit)
        {
            if (circuit == null)
                return string.Empty;
            return string.Format(CultureInfo.CurrentCulture, "{0, -3} {1}", (circuit.Index + 1).ToString(CultureInfo.CurrentCulture) + ":", circuit.Name);
        }

        /// <summary>
        /// Очистка всех используемых ресурсов.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Designer layout for the form. It also wires the grid's mouse, key, paint and resize
        /// events and the context menu items to the handlers further down.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CZGMatrixForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tbCtrlBlocks = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.dtGrdVwMatrix = new System.Windows.Forms.DataGridView();
            this.dtGrdVwClmnIMOS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tlStrpMnuItmIMOSEditor = new System.Windows.Forms.ToolStripMenuItem();
            this.tlStrpMnuItmEditMatrixOutputs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemImportImos = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemImportMatrixValues = new System.Windows.Forms.ToolStripMenuItem();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlMatrix = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.lnkLblNoAnyImos = new System.Windows.Forms.LinkLabel();
            this.lblNoAnyOutputBlock = new System.Windows.Forms.Label();
            this.tbCtrlBlocks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwMatrix)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.pnlMatrix.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbCtrlBlocks
            // 
            resources.ApplyResources(this.tbCtrlBlocks, "tbCtrlBlocks");
            this.tbCtrlBlocks.Controls.Add(this.tabPage1);
            this.tbCtrlBlocks.Controls.Add(this.tabPage2);
            this.tbCtrlBlocks.Controls.Add(this.tabPage3);
            this.tbCtrlBlocks.Controls.Add(this.tabPage4);
            this.tbCtrlBlocks.Name = "tbCtrlBlocks";
            this.tbCtrlBlocks.SelectedIndex = 0;
            this.tbCtrlBlocks.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // tabPage4
            // 
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // dtGrdVwMatrix
            // 
            resources.ApplyResources(this.dtGrdVwMatrix, "dtGrdVwMatrix");
            this.dtGrdVwMatrix.AllowUserToAddRows = false;
            this.dtGrdVwMatrix.AllowUserToDeleteRows = false;
            this.dtGrdVwMatrix.AllowUserToResizeColumns = false;
            this.dtGrdVwMatrix.AllowUserToResizeRows = false;
            this.dtGrdVwMatrix.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwMatrix.ColumnHeadersVisible = false;
            this.dtGrdVwMatrix.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dtGrdVwClmnIMOS});
            this.dtGrdVwMatrix.ContextMenuStrip = this.contextMenuStrip1;
            this.dtGrdVwMatrix.MultiSelect = false;
            this.dtGrdVwMatrix.Name = "dtGrdVwMatrix";
            this.dtGrdVwMatrix.ReadOnly = true;
            this.dtGrdVwMatrix.RowHeadersVisible = false;
            this.dtGrdVwMatrix.RowTemplate.Height = 18;
            this.dtGrdVwMatrix.RowTemplate.ReadOnly = true;
            this.dtGrdVwMatrix.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwMatrix_CellDoubleClick);
            this.dtGrdVwMatrix.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseDown);
            this.dtGrdVwMatrix.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwMatrix_CellMouseEnter);
            this.dtGrdVwMatrix.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwMatrix_CellMouseLeave);
            this.dtGrdVwMatrix.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridView1_CellPainting);
            this.dtGrdVwMatrix.CellStateChanged += new System.Windows.Forms.DataGridViewCellStateChangedEventHandler(this.dtGrdVwMatrix_CellStateChanged);
            this.dtGrdVwMatrix.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtGrdVwMatrix_KeyDown);
            this.dtGrdVwMatrix.Resize += new System.EventHandler(this.dtGrdVwMatrix_Resize);
            // 
            // dtGrdVwClmnIMOS
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            this.dtGrdVwClmnIMOS.DefaultCellStyle = dataGridViewCellStyle1;
            this.dtGrdVwClmnIMOS.Frozen = true;
            resources.ApplyResources(this.dtGrdVwClmnIMOS, "dtGrdVwClmnIMOS");
            this.dtGrdVwClmnIMOS.Name = "dtGrdVwClmnIMOS";
            this.dtGrdVwClmnIMOS.ReadOnly = true;
            this.dtGrdVwClmnIMOS.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // contextMenuStrip1
            // 
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlStrpMnuItmIMOSEditor,
            this.tlStrpMnuItmEditMatrixOutputs,
            this.toolStripMenuItemImportImos,
            this.toolStripMenuItemImportMatrixValues});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // tlStrpMnuItmIMOSEditor
            // 
            resources.ApplyResources(this.tlStrpMnuItmIMOSEditor, "tlStrpMnuItmIMOSEditor");
            this.tlStrpMnuItmIMOSEditor.Name = "tlStrpMnuItmIMOSEditor";
            this.tlStrpMnuItmIMOSEditor.Click += new System.EventHandler(this.tlStrpMnuItmIMOSEditor_Click);
            // 
            // tlStrpMnuItmEditMatrixOutputs
            // 
            resources.ApplyResources(this.tlStrpMnuItmEditMatrixOutputs, "tlStrpMnuItmEditMatrixOutputs");
            this.tlStrpMnuItmEditMatrixOutputs.Name = "tlStrpMnuItmEditMatrixOutputs";
            this.tlStrpMnuItmEditMatrixOutputs.Click += new System.EventHandler(this.tlStrpMnuItmEditMatrixOutputs_Click);
            // 
            // toolStripMenuItemImportImos
            // 
            resources.ApplyResources(this.toolStripMenuItemImportImos, "toolStripMenuItemImportImos");
            this.toolStripMenuItemImportImos.Name = "toolStripMenuItemImportImos";
            this.toolStripMenuItemImportImos.Click += new System.EventHandler(this.toolStripMenuItemImportImos_Click);
            // 
            // toolStripMenuItemImportMatrixValues
            // 
            resources.ApplyResources(this.toolStripMenuItemImportMatrixValues, "toolStripMenuItemImportMatrixValues");
            this.toolStripMenuItemImportMatrixValues.Name = "toolStripMenuItemImportMatrixValues";
            this.toolStripMenuItemImportMatrixValues.Click += new System.EventHandler(this.toolStripMenuItemImportMatrixValues_Click);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewTextBoxColumn1.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // pnlMatrix
            // 
            resources.ApplyResources(this.pnlMatrix, "pnlMatrix");
            this.pnlMatrix.Controls.Add(this.dtGrdVwMatrix);
            this.pnlMatrix.Controls.Add(this.tbCtrlBlocks);
            this.pnlMatrix.Name = "pnlMatrix";
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripButton1
            // 
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = Properties.Resources.IMOSInputEditor;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Click += new System.EventHandler(this.tlStrpMnuItmIMOSEditor_Click);
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Controls.Add(this.lnkLblNoAnyImos);
            this.flowLayoutPanel1.Controls.Add(this.lblNoAnyOutputBlock);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lnkLblNoAnyImos
            // 
            resources.ApplyResources(this.lnkLblNoAnyImos, "lnkLblNoAnyImos");
            this.lnkLblNoAnyImos.Name = "lnkLblNoAnyImos";
            this.lnkLblNoAnyImos.TabStop = true;
            this.lnkLblNoAnyImos.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLblImosesAbsent_LinkClicked);
            // 
            // lblNoAnyOutputBlock
            // 
            resources.ApplyResources(this.lblNoAnyOutputBlock, "lblNoAnyOutputBlock");
            this.lblNoAnyOutputBlock.Name = "lblNoAnyOutputBlock";
            // 
            // CZGMatrixForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pnlMatrix);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "CZGMatrixForm";
            this.tbCtrlBlocks.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwMatrix)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.pnlMatrix.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TabControl tbCtrlBlocks;
        /// <summary>
        /// The four designer tab pages only exist until the first ReloadBlocks, which clears all
        /// pages and adds one page per output block.
        /// </summary>
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.DataGridView dtGrdVwMatrix;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dtGrdVwClmnIMOS;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem tlStrpMnuItmIMOSEditor;
        private System.Windows.Forms.ToolStripMenuItem tlStrpMnuItmEditMatrixOutputs;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemImportImos;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemImportMatrixValues;
        private System.Windows.Forms.Panel pnlMatrix;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel lnkLblNoAnyImos;
        private System.Windows.Forms.Label lblNoAnyOutputBlock;

        #endregion

        #region Вспомогательные функции

        /// <summary>
        /// Fills the cell and draws only its bottom and right grid lines. The left and top lines
        /// come from the neighbouring cells' own right and bottom edges. The -1 offsets are needed
        /// because Right and Bottom are exclusive.
        /// </summary>
        private static void DrawCell(Graphics g, Rectangle cellBounds, Color bkColor, Color gridColor)
        {
            using (Brush bkBrush = new SolidBrush(bkColor))
            {
                g.FillRectangle(bkBrush, cellBounds);
            }

            using (Pen gridPen = new Pen(gridColor, 1))
            {
                g.DrawLines(gridPen, new[]
                                         {
                                             new Point(cellBounds.Left, cellBounds.Bottom - 1),
                                             new Point(cellBounds.Right - 1, cellBounds.Bottom - 1),
                                             new Point(cellBounds.Right - 1, cellBounds.Top)
                                         });
            }
        }

        /// <summary>
        /// Dotted focus frame for the current cell. Width and height are reduced by 2 so the frame
        /// stays inside the grid lines that DrawCell draws.
        /// </summary>
        private static void DrawDataCellSelection(Graphics g, Rectangle cellBounds)
        {
            using (var mouseOverPen = new Pen(Color.Black, 1))
            {
                mouseOverPen.DashStyle = DashStyle.Dot;
                g.DrawRectangle(mouseOverPen, cellBounds.Left, cellBounds.Top, cellBounds.Width - 2, cellBounds.Height - 2);
            }
        }

        /// <summary>
        /// Centres the image in the cell with integer division. For example, a 12 by 10 image in an
        /// 18 by 18 cell is drawn at an offset of (3, 4).
        /// </summary>
        private void MarkCell(Graphics g, Rectangle cellRect)
        {
            var box = new Rectangle(cellRect.Left + (cellRect.Width - bmpGalka.Width) / 2, cellRect.Top + (cellRect.Height - bmpGalka.Height) / 2, bmpGalka.Width, bmpGalka.Height);
            g.DrawImage(bmpGalka, box);
        }

        /// <summary>
        /// Проверяет, можно ли разрешить вывод для цепи.
        /// </summary>
        private bool IsCircuitFreeForOutputEnable(CZGBlockCircuit circuit)
        {
            if (circuit == null)
                throw new ArgumentNullException("circuit", @"circuit must be not null.");

            // Only circuits whose direction is Outside can be enabled for output.
            if (circuit.Direction != BlockCircuitDirection.Outside)
                return false;

            // A circuit used as the on/off indication of any protection is reserved, so it is
            // excluded.
            foreach (CZGProtect protect in CZGConfig.ProtectList)
            {
                if (circuit == protect.OnOffIndicationVD)
                    return false;
            }

            // Проверим цепь, она не является блоком, сигнализирующим о исправности МО срабатывания
            if (CZGConfig.Soft.MeasuringOrganBlockEight.Block == circuit.Owner.Owner)
            {
                // The eight-bit group index is shifted left by 3, which multiplies it by 8. For
                // example, EightIndex 2 reserves circuit indices 16 through 23 of that block.
                int startBitIndex = CZGConfig.Soft.MeasuringOrganBlockEight.EightIndex << 3;

                if (circuit.Index >= startBitIndex && circuit.Index < startBitIndex + 8)
                    return false;
            }

            // Проверим цепь, она не является битом неисправности ИО и МО
            if (CZGConfig.Soft.ErrorBit.Block == circuit.Owner.Owner && CZGConfig.Soft.ErrorBit[circuit.Index])
                return false;
            else if (CZGConfig.Soft.SrabBits.Block == circuit.Owner.Owner && CZGConfig.Soft.SrabBits[circuit.Index])
                return false;

            return true;
        }

        /// <summary>
        /// The current selection is restored after re-adding, because clearing the tab pages loses
        /// it.
        /// </summary>
        private void SortMatrixTabPages()
        {
            CZGBlock currentSelectBlock = SelectedBlock;
            var tabPages = new List<TabPage>();
            foreach (TabPage tabPage in tbCtrlBlocks.TabPages)
            {
                tabPages.Add(tabPage);
            }

            tabPages.Sort(m_MatrixTabPageComparer);
            tbCtrlBlocks.TabPages.Clear();
            tbCtrlBlocks.TabPages.AddRange(tabPages.ToArray());
            SelectedBlock = currentSelectBlock;
        }

        /// <summary>
        /// Orders the tabs by their text, which is the block name set in ReloadBlocks, using
        /// BlockNameComparer.
        /// </summary>
        class MatrixTabPageComparer : Comparer<TabPage>
        {
            BlockNameComparer m_BlockNameComparer = new BlockNameComparer();

            public override int Compare(TabPage x, TabPage y)
            {
                return m_BlockNameComparer.Compare(x.Text, y.Text);
            }
        }

        private MatrixTabPageComparer m_MatrixTabPageComparer = new MatrixTabPageComparer();

        #endregion Вспомогательные функции

        /// <summary>
        /// Removes some of the configuration handlers again after base closing. Removing a handler
        /// that is not subscribed has no effect, so running this after OnUnwiringCzgEvents does no
        /// harm.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            CZGConfig.BlockList.BlockAdded -= BlockList_Changed;
            CZGConfig.BlockList.BlockRemoved -= BlockList_Changed;
            CZGConfig.BlockList.BlockNameChanged -= BlockList_BlockNameChanged;
            CZGConfig.Saved -= CZGConfig_Saved;
        }

        #region События внешние для класса формы

        /// <summary>
        /// The static overload opens the editor on the IMOS at index 0.
        /// </summary>
        internal static bool ExecuteImosListEditor(CZGConfig czgConfig)
        {
            return EditImosList(czgConfig, 0);
        }

        /// <summary>
        /// The current grid row is converted to an IMOS index. For example, row 6 gives index 2.
        /// Any header row gives -1, which opens the editor with no IMOS preselected.
        /// </summary>
        internal bool ExecuteImosListEditor()
        {
            int selectedIndex = -1;
            if(dtGrdVwMatrix.CurrentCellAddress.Y >= FirstIMOSRowIndex)
                selectedIndex = dtGrdVwMatrix.CurrentCellAddress.Y - FirstIMOSRowIndex;

            return EditImosList(this.CZGConfig, selectedIndex);
        }

        #endregion События внешние для класса формы

        public override bool IsCzgCommandsTemplateRealized
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Adding and removing IMOS in the editor is allowed only when the host application type is
        /// CzgDesigner or PS. The result is false when the editor's Execute returns false.
        /// </summary>
        private static bool EditImosList(CZGConfig czgConfig, int currentImosIndex)
        {
            HostApplicationType hostAppType = (HostApplicationType)CzgConfigBase.GetHostAppType(czgConfig);

            using (CZGIMOSEditorForm imosEditorForm = new CZGIMOSEditorForm())
            {
                imosEditorForm.ImosAddRemoveEnabled = hostAppType == HostApplicationType.CzgDesigner || hostAppType == HostApplicationType.PS;

                // A negative index means no preselection, and a null IMOS is passed to the editor.
                CZGIMOS imos = currentImosIndex >= 0 ? czgConfig.Matrix[currentImosIndex] : null;

                if (!imosEditorForm.Execute(czgConfig, imos))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The bit-name editor runs inside a CzgCommand, so its changes go through ExecuteCommand
        /// like every other edit. UpdateView then redraws the titles and their row height. bitIndex
        /// is -1 when no circuit column is current.
        /// </summary>
        private void EditBlockBitNames(int bitIndex)
        {
            CZGBlock block = SelectedBlock;

            if (block == null)
                return;

            string commandName = Properties.Resources.CZGMatrixForm_РедактированиеБитовБлока_Редактирование_битов_блока;
            var command = new CzgCommand(commandName);
            command.Action = () =>
            {
                using (BlockBitNamesEditorForm blockBitNamesEditorForm = new BlockBitNamesEditorForm())
                {
                    blockBitNamesEditorForm.Execute(block, bitIndex);
                }
            };
            ExecuteCommand(command);

            UpdateView();
        }

        private void ChangeCurrentBlockCircuitFix(int circuitIndex, bool newValue)
        {
            CZGBlock block = SelectedBlock;

            if (block == null)
                return;

            // The cast yields null for a circuit that is not an output circuit. Such a column has
            // no fix flag to change.
            var circuit = block.Circuits[circuitIndex] as CZGOutputBlockCircuit;

            if (circuit == null)
                return;

            // An unchanged value returns early, so no command is created for it.
            if (circuit.OutputFix == newValue)
                return;

            string commandName = string.Format(CultureInfo.CurrentCulture, Properties.Resources.CZGMatrixForm_ChangeCurrentBlockCircuitFix_Изменение_фиксации_сигнала_цепи__0__блока__1_, circuit.Name, block.Name);
            var command = new CzgCommand(commandName);
            command.Action = () =>
            {
                circuit.OutputFix = newValue;
            };
            // The same cell is repainted after both execute and undo. The lambdas capture
            // circuitIndex, so they keep pointing at the column that was edited.
            command.AfterExecute += (sender, e) =>
            {
                dtGrdVwMatrix.InvalidateCell(FirstMatrixColumnIndex + circuitIndex, OutputFixRowIndex);
            };
            command.AfterUndo += (sender, e) =>
            {
                dtGrdVwMatrix.InvalidateCell(FirstMatrixColumnIndex + circuitIndex, OutputFixRowIndex);
            };
            ExecuteCommand(command);
        }

        private void ChangeCurrentBlockCircuitOutputEnable(int circuitIndex, bool newValue)
        {
            CZGBlock currentBlock = SelectedBlock;

            if (currentBlock == null)
                return;

            var circuit = currentBlock.Circuits[circuitIndex] as CZGOutputBlockCircuit;

            if (circuit == null)
                return;

            if (circuit.OutputEnabled == newValue)
                return;

            string commandName = string.Format(CultureInfo.CurrentCulture, Properties.Resources.CZGMatrixForm_ChangeCurrentBlockCircuitOutputEnable_Изменение_доступности_для_вывода_цепи__0__блока__1_, circuit.Name, currentBlock.Name);
            var command = new CzgCommand(commandName);
            // Turning output off also clears this circuit's bit in every IMOS row. This keeps any
            // set matrix bit from staying behind in a greyed-out column. The clearing reads
            // SelectedBlock at the time the action runs.
            command.Action = () =>
            {
                circuit.OutputEnabled = newValue;
                if (!circuit.OutputEnabled)
                {
                    foreach (var imos in CZGConfig.Matrix)
                    {
                        imos.MatrixRow[SelectedBlock][circuitIndex] = false;
                    }
                }
            };
            command.AfterExecute += (sender, e) =>
            {
                dtGrdVwMatrix.InvalidateCell(FirstMatrixColumnIndex + circuitIndex, OutputEnableRowIndex);
                dtGrdVwMatrix.InvalidateCell(FirstMatrixColumnIndex + circuitIndex, OutputEnableRowIndex);
                // The whole column is repainted because disabling can clear matrix cells in every
                // IMOS row, and the cells also switch between grey and normal.
                dtGrdVwMatrix.InvalidateColumn(FirstMatrixColumnIndex + circuitIndex);
            };
            command.AfterUndo += (sender, e) =>
            {
                dtGrdVwMatrix.InvalidateCell(FirstMatrixColumnIndex + circuitIndex, OutputEnableRowIndex);
                dtGrdVwMatrix.InvalidateCell(FirstMatrixColumnIndex + circuitIndex, OutputEnableRowIndex);
                dtGrdVwMatrix.InvalidateColumn(FirstMatrixColumnIndex + circuitIndex);
            };
            ExecuteCommand(command);
        }

        private void ChangeCurrentBlockMatrixValue(int circuitIndex, int imosIndex, bool newValue)
        {
            CZGBlock block = SelectedBlock;

            if (block == null)
                return;

            var circuit = block.Circuits[circuitIndex] as CZGOutputBlockCircuit;

            // Matrix values can only change for output circuits whose output is enabled. This is
            // the same rule ChangeMatrixData checks and CellPainting shows in grey.
            if (circuit == null || !circuit.OutputEnabled)
                return;

            // The row object is looked up once and then captured by the command action. The action
            // writes into this same row instance when it runs.
            CZGMatrixRowOutputBlock matrixRow = CZGConfig.Matrix[imosIndex].MatrixRow[block];

            if (newValue == matrixRow[circuitIndex])
                return;

            string commandName = Properties.Resources.CZGMatrixForm_ChangeCurrentBlockMatrixValue_Изменение_значения_матрицы_срабатывания;
            var command = new CzgCommand(commandName);
            command.Action = () =>
            {
                matrixRow[circuitIndex] = newValue;
            };
            command.AfterExecute += (sender, e) => dtGrdVwMatrix.InvalidateCell(FirstMatrixColumnIndex + circuitIndex, FirstIMOSRowIndex + imosIndex);
            ExecuteCommand(command);
        }

        private void ImportImosFromShkafInputsTable()
        {
            string commandName = Properties.Resources.CZGMatrixForm_ImportImosFromShkafInputsTable_Импорт_входов_матрицы_из_таблицы_входов_шкафа;
            var command = new CzgCommand(commandName);
            // The options form is created inside the action, so the dialog appears when the
            // command runs. AllowImportImos limits this import to the IMOS part.
            command.Action = () =>
            {
                using (ImportShkafInputTableOptionsForm importShkafInputsOptionForm = new ImportShkafInputTableOptionsForm())
                {
                    importShkafInputsOptionForm.AllowImportImos = true;
                    ImportShkafInputsTable(importShkafInputsOptionForm, CZGConfig);
                }
            };
            // A full view update follows, since an import can change the IMOS count, the names and
            // the matrix bits.
            command.AfterExecute += (_, __) => UpdateView();
            ExecuteCommand(command);
        }

        private void ImportMatrixValuesFromShkafInputsTable()
        {
            string commandName = Properties.Resources.CZGMatrixForm_ImportMatrixValuesFromShkafInputsTable_Импорт_значений_матрицы_из_таблицы_входов_шкафа;
            var command = new CzgCommand(commandName);
            command.Action = () =>
            {
                using (ImportShkafInputTableOptionsForm importShkafInputsOptionForm = new ImportShkafInputTableOptionsForm())
                {
                    importShkafInputsOptionForm.AllowImportMatrixValues = true;
                    ImportShkafInputsTable(importShkafInputsOptionForm, CZGConfig);
                }
            };
            command.AfterExecute += (sender, e) => UpdateView();
            ExecuteCommand(command);
        }
        #region Обработчики событий контролов

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateCurrentBlockMatrixView();
        }

        /// <summary>
        /// Branches are chosen by cell region: the circuit titles, the name column of the flag and
        /// IMOS rows, the matrix cells, the fix row and the output-enable row. Cells that match no
        /// branch, such as the separator row and the corner cell, keep the grid's default painting.
        /// </summary>
        private void dataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            var dgv = (DataGridView)sender;

            if (e.RowIndex == BlockBitNameRowIndex && e.ColumnIndex >= FirstMatrixColumnIndex)
            {
                if (tbCtrlBlocks.SelectedTab != null)
                {
                    Color bkColor = e.CellStyle.BackColor;
                    Color foreColor = e.CellStyle.ForeColor;

                    // The title of the current column uses the selection colours. CellStateChanged
                    // invalidates this cell so the highlight follows the current cell.
                    if (e.ColumnIndex == dgv.CurrentCellAddress.X)
                    {
                        bkColor = e.CellStyle.SelectionBackColor;
                        foreColor = e.CellStyle.SelectionForeColor;
                    }

                    DrawCell(e.Graphics, e.CellBounds, bkColor, dtGrdVwMatrix.GridColor);

                    var block = (CZGBlock)tbCtrlBlocks.SelectedTab.Tag;
                    // Column minus one is the circuit index, the same as subtracting
                    // FirstMatrixColumnIndex.
                    CZGBlockCircuit circuit = block.Circuits[e.ColumnIndex - 1];

                    foreColor = circuit.IsChanged ? Color.Red : foreColor;

                    // The origin moves to the bottom-left corner of the cell and the axes turn -90
                    // degrees, so the text reads upward from the bottom. The text origin (2, 0)
                    // then sits 2 pixels above the bottom edge.
                    e.Graphics.TranslateTransform(e.CellBounds.Left, e.CellBounds.Bottom);
                    e.Graphics.RotateTransform(-90);

                    using (Brush brush = new SolidBrush(foreColor))
                    {
                        e.Graphics.DrawString(GetBlockCircuitTitle(circuit), e.CellStyle.Font, brush, 2, 0);
                    }
                    // The transform is reset because the same Graphics object paints the following
                    // cells.
                    e.Graphics.ResetTransform();

                    // Handled stops the grid from painting its default content over the custom
                    // drawing.
                    e.Handled = true;
                }
            }
            else if ((e.RowIndex >= FirstIMOSRowIndex || e.RowIndex == OutputEnableRowIndex || e.RowIndex == OutputFixRowIndex) && e.ColumnIndex == IMOSNameColumnIndex)
            {
                Color bkColor = e.CellStyle.BackColor;
                Color foreColor = e.CellStyle.ForeColor;

                if (e.RowIndex == dgv.CurrentCellAddress.Y)
                {
                    bkColor = e.CellStyle.SelectionBackColor;
                    foreColor = e.CellStyle.SelectionForeColor;
                }

                if (e.RowIndex >= FirstIMOSRowIndex)
                {
                    CZGMatrix matrix = CZGConfig.Matrix;

                    // IMOS names with unsaved changes are drawn in red. Rows 1 and 2 are fixed
                    // labels and keep their colour.
                    foreColor = matrix[e.RowIndex - FirstIMOSRowIndex].IsChanged ? Color.Red : foreColor;
                }

                DrawCell(e.Graphics, e.CellBounds, bkColor, dtGrdVwMatrix.GridColor);

                using (Brush brush = new SolidBrush(foreColor))
                {
                    e.Graphics.DrawString(e.Value != null ? e.Value.ToString() : string.Empty, e.CellStyle.Font, brush, e.CellBounds.Left + 2, e.CellBounds.Top);
                }

                e.Handled = true;
            }
            else if (e.ColumnIndex >= FirstMatrixColumnIndex && e.RowIndex >= FirstIMOSRowIndex)
            {
                if (tbCtrlBlocks.SelectedTab != null)
                {
                    var block = tbCtrlBlocks.SelectedTab.Tag as CZGBlock;
                    int imosIndex = e.RowIndex - FirstIMOSRowIndex;
                    int circuitIndex = e.ColumnIndex - FirstMatrixColumnIndex;

                    CZGMatrixRowOutputBlock matrixRow = CZGConfig.Matrix[imosIndex].MatrixRow[block];

                    Color bkColor = e.CellStyle.BackColor;

                    // Cells of circuits that are not output circuits, or whose output is disabled,
                    // are painted grey. For enabled outputs, a bit that reports IsChanged gets the
                    // pink background.
                    if (block.Circuits[circuitIndex] is CZGOutputBlockCircuit
                        && ((CZGOutputBlockCircuit)block.Circuits[circuitIndex]).OutputEnabled)
                    {
                        bkColor = e.CellStyle.BackColor;

                        if (matrixRow.IsBitChanged(circuitIndex))
                            bkColor = ChangedCellBackColor;
                    }
                    else
                    {
                        bkColor = SystemColors.GrayText;
                    }

                    DrawCell(e.Graphics, e.CellBounds, bkColor, dtGrdVwMatrix.GridColor);
                    if (matrixRow[circuitIndex])
                        MarkCell(e.Graphics, e.CellBounds);
                    // Only the exact current cell gets the dotted frame. The row and column
                    // highlights are handled by the name and title branches.
                    if (e.ColumnIndex == dgv.CurrentCellAddress.X && e.RowIndex == dgv.CurrentCellAddress.Y)
                        DrawDataCellSelection(e.Graphics, e.CellBounds);

                    e.Handled = true;
                }
            }
            else if (e.ColumnIndex >= FirstMatrixColumnIndex && e.RowIndex == OutputFixRowIndex)
            {
                if (SelectedBlock != null)
                {
                    int circuitIndex = e.ColumnIndex - FirstMatrixColumnIndex;

                    // Only output circuits have a fix flag. Any other circuit column is drawn
                    // grey.
                    if (SelectedBlock.Circuits[circuitIndex] is CZGOutputBlockCircuit)
                    {
                        var circuit = (SelectedBlock.Circuits[circuitIndex] as CZGOutputBlockCircuit);

                        Color backColor = e.CellStyle.BackColor;

                        if (circuit.OutputFix_Param.IsChanged)
                            backColor = ChangedCellBackColor;

                        DrawCell(e.Graphics, e.CellBounds, backColor, dtGrdVwMatrix.GridColor);

                        if (circuit.OutputFix)
                            MarkCell(e.Graphics, e.CellBounds);
                    }
                    else
                    {
                        DrawCell(e.Graphics, e.CellBounds, SystemColors.GrayText, dtGrdVwMatrix.GridColor);
                    }

                    if (e.ColumnIndex == dgv.CurrentCellAddress.X && e.RowIndex == dgv.CurrentCellAddress.Y)
                        DrawDataCellSelection(e.Graphics, e.CellBounds);

                    e.Handled = true;
                }
            }
            else if (e.ColumnIndex > IMOSNameColumnIndex && e.RowIndex == OutputEnableRowIndex)
            {
                int circuitIndex = e.ColumnIndex - FirstMatrixColumnIndex;

                // Unlike the branches above, this one paints even when no block is selected, and
                // the cells are then grey. A circuit that fails IsCircuitFreeForOutputEnable is
                // also grey, so the reserved bits are visibly locked.
                if (SelectedBlock != null && SelectedBlock.Circuits[circuitIndex] is CZGOutputBlockCircuit && IsCircuitFreeForOutputEnable(SelectedBlock.Circuits[circuitIndex]))
                {
                    var circuit = (SelectedBlock.Circuits[circuitIndex] as CZGOutputBlockCircuit);

                    Color backColor = e.CellStyle.BackColor;


                    if (circuit.OutputEnabled_Param.IsChanged)
                        backColor = ChangedCellBackColor;

                    DrawCell(e.Graphics, e.CellBounds, backColor, dtGrdVwMatrix.GridColor);

                    if (circuit.OutputEnabled)
                        MarkCell(e.Graphics, e.CellBounds);
                }
                else
                {
                    DrawCell(e.Graphics, e.CellBounds, SystemColors.GrayText, dtGrdVwMatrix.GridColor);
                }

                if (e.ColumnIndex == dgv.CurrentCellAddress.X && e.RowIndex == dgv.CurrentCellAddress.Y)
                    DrawDataCellSelection(e.Graphics, e.CellBounds);

                e.Handled = true;
            }
        }

        /// <summary>
        /// Edits happen on mouse down with the left button, so a single click toggles the cell
        /// without first selecting it.
        /// </summary>
        private void dataGridView1_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (SelectedBlock != null)
                {
                    ChangeMatrixData(e.ColumnIndex, e.RowIndex);
                }
            }
        }

        /// <summary>
        /// Toggles whatever the cell maps to: a matrix bit, a fix flag or an output-enable flag.
        /// The same rules as painting apply, so greyed cells ignore clicks. Nothing changes when
        /// UserAccessMode is Prohibition.
        /// </summary>
        private void ChangeMatrixData(int colIndex, int rowIndex)
        {
            if (colIndex >= FirstMatrixColumnIndex && rowIndex >= FirstIMOSRowIndex)
            {
                if (UserAccessMode != CzgViewUserAccessMode.Prohibition && SelectedBlock != null)
                {
                    int circuitIndex = colIndex - FirstMatrixColumnIndex;
                    var circuit = SelectedBlock.Circuits[circuitIndex] as CZGOutputBlockCircuit;

                    if (circuit != null && circuit.OutputEnabled)
                    {
                        int imosIndex = rowIndex - FirstIMOSRowIndex;
                        CZGMatrixRowOutputBlock matrixRow = CZGConfig.Matrix[imosIndex].MatrixRow[SelectedBlock];
                        // The new value is the inverse of the stored bit. For example, a set bit
                        // is cleared.
                        ChangeCurrentBlockMatrixValue(circuitIndex, imosIndex, !matrixRow[circuitIndex]);
                    }
                }
            }
            else if (colIndex >= FirstMatrixColumnIndex && rowIndex == OutputFixRowIndex)
            {
                if (UserAccessMode != CzgViewUserAccessMode.Prohibition && SelectedBlock != null)
                {
                    int circuitIndex = colIndex - FirstMatrixColumnIndex;
                    var circuit = SelectedBlock.Circuits[circuitIndex] as CZGOutputBlockCircuit;

                    if (circuit != null)
                    {
                        ChangeCurrentBlockCircuitFix(circuitIndex, !circuit.OutputFix);
                    }
                }
            }
            else if (colIndex >= FirstMatrixColumnIndex && rowIndex == OutputEnableRowIndex)
            {
                if (SelectedBlock != null && UserAccessMode != CzgViewUserAccessMode.Prohibition)
                {
                    int circuitIndex = colIndex - FirstMatrixColumnIndex;
                    var circuit = SelectedBlock.Circuits[circuitIndex] as CZGOutputBlockCircuit;

                    // The reserved-circuit rules are checked again here, so a greyed cell cannot
                    // be enabled through a click or a key press.
                    if (circuit != null && IsCircuitFreeForOutputEnable(circuit))
                    {
                        ChangeCurrentBlockCircuitOutputEnable(circuitIndex, !circuit.OutputEnabled);
                    }
                }
            }
        }

        private void tlStrpMnuItmIMOSEditor_Click(object sender, EventArgs e)
        {
            this.ExecuteImosListEditor();
        }

        /// <summary>
        /// Passes the current circuit column to the bit-name editor, or -1 when the name column is
        /// current.
        /// </summary>
        private void tlStrpMnuItmEditMatrixOutputs_Click(object sender, EventArgs e)
        {
            int blockBitSelectedIndex = -1;
            if (dtGrdVwMatrix.CurrentCellAddress.X >= FirstMatrixColumnIndex)
                blockBitSelectedIndex = dtGrdVwMatrix.CurrentCellAddress.X - FirstMatrixColumnIndex;
            EditBlockBitNames(blockBitSelectedIndex);
        }

        /// <summary>
        /// The name cell of the row and the title cell of the column are repainted together with
        /// the cell itself. CellPainting uses the current address to highlight both of them.
        /// </summary>
        private void dtGrdVwMatrix_CellStateChanged(object sender, DataGridViewCellStateChangedEventArgs e)
        {
            var dg = sender as DataGridView;
            if (dg == null)
                return;
            dg.InvalidateCell(0, e.Cell.RowIndex);
            dg.InvalidateCell(e.Cell.ColumnIndex, 0);
            dg.InvalidateCell(e.Cell.ColumnIndex, e.Cell.RowIndex);
        }

        /// <summary>
        /// Space and Enter toggle the current cell through the same path as a left click.
        /// </summary>
        private void dtGrdVwMatrix_KeyDown(object sender, KeyEventArgs e)
        {
            if (SelectedBlock != null)
            {
                var dataGridView = (DataGridView)sender;

                if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Enter)
                {
                    ChangeMatrixData(dataGridView.CurrentCellAddress.X, dataGridView.CurrentCellAddress.Y);
                }
            }
        }

        /// <summary>
        /// Item visibility is recomputed each time the menu opens, from the read-only flags, the
        /// access mode and the generator version flags. Bit-name editing is also disabled while no
        /// block is selected.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            tlStrpMnuItmEditMatrixOutputs.Enabled = this.SelectedBlock != null;
            tlStrpMnuItmEditMatrixOutputs.Visible = !this.BlockBitsReadOnly && UserAccessMode != CzgViewUserAccessMode.Prohibition;
            tlStrpMnuItmIMOSEditor.Visible = !this.IMOSReadOnly && UserAccessMode != CzgViewUserAccessMode.Prohibition;
            toolStripMenuItemImportImos.Visible = !IMOSReadOnly && UserAccessMode != CzgViewUserAccessMode.Prohibition && (IsAllGeneratorVersion || IsFullGeneratorVersion || IsProGeneratorVersion);
            toolStripMenuItemImportMatrixValues.Visible = UserAccessMode != CzgViewUserAccessMode.Prohibition && (IsAllGeneratorVersion || IsFullGeneratorVersion || IsProGeneratorVersion);
        }

        /// <summary>
        /// Double-clicking an IMOS name opens the IMOS editor on that IMOS, and double-clicking a
        /// circuit title opens the bit-name editor on that circuit. Double-clicks in other cells do
        /// nothing here.
        /// </summary>
        private void dtGrdVwMatrix_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= FirstIMOSRowIndex && e.ColumnIndex == IMOSNameColumnIndex && !IMOSReadOnly && UserAccessMode != CzgViewUserAccessMode.Prohibition)
            {
                EditImosList(CZGConfig, e.RowIndex - FirstIMOSRowIndex);
            }
            else if (e.RowIndex == BlockBitNameRowIndex && e.ColumnIndex >= FirstMatrixColumnIndex && SelectedBlock != null && !BlockBitsReadOnly && UserAccessMode != CzgViewUserAccessMode.Prohibition)
            {
                EditBlockBitNames(e.ColumnIndex - FirstMatrixColumnIndex);
            }
        }

        private void toolStripMenuItemImportImos_Click(object sender, EventArgs e)
        {
            ImportImosFromShkafInputsTable();
        }

        private void toolStripMenuItemImportMatrixValues_Click(object sender, EventArgs e)
        {
            ImportMatrixValuesFromShkafInputsTable();
        }

        private void lnkLblImosesAbsent_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.ExecuteImosListEditor();
        }
        private void dtGrdVwMatrix_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Highlights both the name cell of the hovered row and the title cell of the hovered
            // column. For the title row, CellPainting draws the background from the cell style's
            // BackColor.
            this.dtGrdVwMatrix[IMOSNameColumnIndex, e.RowIndex].Style.BackColor = this.dtGrdVwMatrix[e.ColumnIndex, BlockBitNameRowIndex].Style.BackColor = Color.GreenYellow;
        }

        private void dtGrdVwMatrix_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            // Restores the control colour that the constructor gave to the header cells.
            this.dtGrdVwMatrix[IMOSNameColumnIndex, e.RowIndex].Style.BackColor = this.dtGrdVwMatrix[e.ColumnIndex, BlockBitNameRowIndex].Style.BackColor = SystemColors.Control;
        }

        /// <summary>
        /// Устанавливает рассчитанное свойство FrozenRows при изменении размеров таблицы.
        /// </summary>
        private void dtGrdVwMatrix_Resize(object sender, EventArgs e)
        {
            // Passes the four header rows as the count of rows kept frozen.
            DataGridViewHelper.SetFrozenRowsOnResizeDataGridView((DataGridView)sender, CountFrozenRows);
        }
        #endregion Обработчики событий контролов
    }
}
