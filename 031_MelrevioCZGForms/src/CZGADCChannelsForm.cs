/*
 * Shows the coefficients of 48 ADC channels in a grid with one column per ADC block, and hides the
 * column of any block the chain list does not report as used. A typed value is checked to lie in
 * −1…1 and parsed to a double when the edit is committed. When the edit ends, the new value
 * becomes a CzgCommand run through ExecuteCommand, as do the right-click actions "set whole block
 * to 1" and "paste from clipboard". Each command rebuilds the grid through UpdateView after
 * execute and after undo. Chain added, removed or ADC-block-changed events, subscribed in
 * OnInitalizing and removed in OnUninitalizing, also rebuild it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGForms.Utils;
using Melrevio.CzgServices.TransactionService;
using Melrevio.Common;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Форма-представление конфигурации коэфициентов каналов АЦП
    /// </summary>
    public class CZGADCChannelsForm : CZGDocumentView
    {
        /// <summary>
        /// Foreground colour that CellFormatting gives a coefficient cell whose channel reports
        /// IsChanged.
        /// </summary>
        private static readonly Color ChangedValueColor = Color.Red;

        /// <summary>
        /// The cell handlers cast a column index straight to CZGADCBlockIndex, so each of these
        /// indexes must equal the enum value of the block its column shows; reordering the columns
        /// would send edits to the wrong block.
        /// </summary>
        private const int FirstADCBlockColumnIndex = 1;
        private const int SecondADCBlockColumnIndex = 2;

        private DataGridView dtGrdVwADCChannels;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripMenuItemSetAllCoeffsOfBlockTo1;
        private ToolStripMenuItem tlStrpMnuItmInsertCoeffsValuesFromClipboard;
        private DataGridViewTextBoxColumn column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        private IContainer components = null;

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public CZGADCChannelsForm()
        {
            InitializeComponent();

            ViewName = Properties.Resources.CZGADCChannelsForm_CZGADCChannelsForm_Каналы_АЦП;
        }

        /// <summary>
        /// Вызывается при инициализации представления
        /// </summary>
        protected override void OnInitalizing()
        {
            base.OnInitalizing();

            //Добавили/удалили модуль ввода-вывода
            CZGConfig.ChainList.ChainAdded += ChainList_ChainAddedOrRemoved;
            // Any change to the chains may change which ADC blocks are in use, so these handlers
            // rebuild the whole grid; they must be removed again in OnUninitalizing.
            CZGConfig.ChainList.ChainRemoved += ChainList_ChainAddedOrRemoved;

            //Изменился АЦП для модуля
            CZGConfig.ChainList.RealChainAdcBlockChanged += ChainList_RealChainAdcBlockChanged;
        }

        /// <summary>
        /// Вызывается при деинициализации представления
        /// </summary>
        protected override void OnUninitalizing()
        {
            // Unsubscribes exactly the handlers added in OnInitalizing so the chain list no longer
            // refreshes this view.
            CZGConfig.ChainList.ChainAdded -= ChainList_ChainAddedOrRemoved;
            CZGConfig.ChainList.ChainRemoved -= ChainList_ChainAddedOrRemoved;
            CZGConfig.ChainList.RealChainAdcBlockChanged -= ChainList_RealChainAdcBlockChanged;
            // Drops all rows, and with them the coefficient values copied into the cells.
            dtGrdVwADCChannels.RowCount = 0;

            base.OnUninitalizing();
        }

        /// <summary>
        /// Вызывается при добавления/удалени модуля ввода-вывода
        /// </summary>
        private void ChainList_ChainAddedOrRemoved(object sender, CzgElementEventArgs<CZGChain> e)
        {
            UpdateView();
        }

        /// <summary>
        /// Вызывается при изменени АЦП для модуля ввода-вывода
        /// </summary>
        private void ChainList_RealChainAdcBlockChanged(object sender, CzgElementEventArgs<CZGChain> e)
        {
            UpdateView();
        }

        /// <summary>
        /// Вызывается при обновлении представления
        /// </summary>
        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();

            CZGConfig.ChainList.GetUsedAdcBlocks();

            // The row count is fixed at 48, the same limit the clipboard paste applies to its
            // lines.
            dtGrdVwADCChannels.RowCount = 48;    // В блоке 48 каналов
            CZGADCBlockChannelList adcBlockChannelList = CZGConfig.ADCBlockChannelList;

            // Column 0 holds the 1-based channel number, so row 0 shows 1 and row 47 shows 48.
            for (int i = 0; i < 48; i++)
            {
                dtGrdVwADCChannels.Rows[i].Cells[0].Value = i + 1;
                // Cells hold the raw Coeff doubles, and the "N4" column style shows them with four
                // decimals, e.g. 0.5 as 0.5000.
                dtGrdVwADCChannels.Rows[i].Cells[FirstADCBlockColumnIndex].Value = adcBlockChannelList.GetADCChannel(CZGADCBlockIndex.First, i).Coeff;
                dtGrdVwADCChannels.Rows[i].Cells[SecondADCBlockColumnIndex].Value = adcBlockChannelList.GetADCChannel(CZGADCBlockIndex.Second, i).Coeff;
            }

            //Показываем только используемые блоки АЦП
            IList<CZGADCBlockIndex> usedAdcBlocks = CZGConfig.ChainList.GetUsedAdcBlocks();
            // This changes only visibility; the values of an unused block are still written into
            // its hidden column.
            dtGrdVwADCChannels.Columns[FirstADCBlockColumnIndex].Visible = usedAdcBlocks.Contains(CZGADCBlockIndex.First);
            dtGrdVwADCChannels.Columns[SecondADCBlockColumnIndex].Visible = usedAdcBlocks.Contains(CZGADCBlockIndex.Second);
        }

        /// <summary>
        /// Применяет разрешения для текущего пользователя
        /// </summary>
        protected override void ApplyUserPermissions()
        {
            base.ApplyUserPermissions();

            // The grid is read-only only when the access mode is None; every other mode allows
            // editing.
            dtGrdVwADCChannels.ReadOnly = UserAccessMode == CzgViewUserAccessMode.None;
        }
        /// <summary>
        /// Определяет, реализован ли данной представление
        /// в качестве шаблонной команды для Czg-объектов
        /// </summary>
        public override bool IsCzgCommandsTemplateRealized
        {
            get { return true; }
        }


        /// <summary>
        /// Изменить коэффициент канала АЦП
        /// </summary>
        private void ChangeAdcChannelCoeff(CZGADCBlockIndex adcBlock, int adcChannelIndex, double newValue)
        {
            CZGADCBlockChannel adcChannel = CZGConfig.ADCBlockChannelList.GetADCChannel(adcBlock, adcChannelIndex);
            // An edit that leaves the value equal makes no command, so no empty undo step appears.
            // CellEndEdit also fires when the user leaves a cell without changing it.
            if (newValue == adcChannel.Coeff)
                return;

            // The channel is shown 1-based and the block by its enum integer, followed by the old
            // and new coefficient.
            string commandTitle = String.Format(CultureInfo.CurrentCulture,
                                                Properties.Resources.CZGADCChannelsForm_ChangeAdcChannelCoeff_Изменение_коэффицента__0__го_канала__1__го_блока_АЦП__с__2__на__3_,
                                                adcChannelIndex + 1,
                                                (int)adcBlock,
                                                adcChannel.Coeff,
                                                newValue);

            CzgCommand command = new CzgCommand(commandTitle)
            {
                Action = () => adcChannel.Coeff = newValue
            };

            // Both handlers rebuild the grid, so the cell values and the red marking match the
            // coefficients after execute and after undo.
            command.AfterExecute += (sender, e) => UpdateView();
            command.AfterUndo += (sender, e) => UpdateView();

            ExecuteCommand(command);
        }

        /// <summary>
        /// Установить значения всех коэффициентов блока в 1
        /// </summary>
        private void SetAllCoeffsOfBlockTo1(CZGADCBlockIndex adcBlockIndex)
        {
            string commandTitle = String.Format(CultureInfo.CurrentCulture,
                                                Properties.Resources.CZGADCChannelsForm_SetAllCoeffsOfBlockTo1_Установка_всех_коэффициентов__0__го_блока_АЦП_в_1,
                                                (int)adcBlockIndex);

            CzgCommand command = new CzgCommand(commandTitle);
            // The channel collection is fetched once while the command is built, and the action
            // walks that same collection each time it runs.
            var adcBlockChannels = CZGConfig.ADCBlockChannelList.GetAdcChannels(adcBlockIndex);
            command.Action = () =>
            {
                foreach (var adcBlockChannel in adcBlockChannels)
                {
                    // Every channel is assigned 1, even one already at 1, so the command is always
                    // executed.
                    adcBlockChannel.Coeff = 1;
                }
            };

            command.AfterExecute += (sender, e) => UpdateView();
            command.AfterUndo += (sender, e) => UpdateView();

            ExecuteCommand(command);
        }

        /// <summary>
        /// Вставить коэффициенты каналов АЦП из буфера обмена
        /// </summary>
        private void InsertAdcChannelsCoeffsValuesFromClipboard()
        {
            // Without text on the clipboard nothing is parsed and no command is created.
            if (!Clipboard.ContainsText())
                return;

            string commandTitle = String.Format(CultureInfo.CurrentCulture,
                                                Properties.Resources.CZGADCChannelsForm_InsertAdcChannelsCoeffsValuesFromClipboard_Вставка_значений_коэффициентов_АЦП_из_буфера_обмена);
            var command = new CzgCommand(commandTitle);
            string clipboardText = Clipboard.GetText();
            // Each line is one channel (row) and each token in it is one block (column). For
            // example, "0.5\t0.25" + NewLine + "0.75" gives channel 1 First = 0.5 and Second =
            // 0.25, and channel 2 First = 0.75. A trailing newline yields an empty last line,
            // which produces an empty array and sets nothing.
            string[] strings = clipboardText.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
            var needToShowMess = false;
            var needToShowMessError = false;
            // Incremented before use, so the counter is the 1-based line number. The trailing
            // ToArray runs the query at once, so the counter, both flags and the channel list are
            // filled before they are checked below.
            var channelNum = 0;
            var channels = new List<string>();

            double[][] adcChannelsCoeffs = strings.Select(strLine =>
                 {
                     channelNum++;

                     return strLine.Split(new[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries)
                                .Select(strCoeff =>
                                {
                                    double doubleCoeff;
                                    var ok = DataParser.TryParseDouble(strCoeff, out doubleCoeff);
                                    if (!ok)
                                    {
                                        needToShowMessError = true;
                                    }
                                    if (doubleCoeff > 1 || doubleCoeff < -1)
                                    {
                                        needToShowMess = true;
                                        if (channelNum <= 48)
                                            channels.Add(channelNum.ToString());
                                    }

                                    // Clamps into −1…1, e.g. 1.7 becomes 1 and −3 becomes −1.
                                    return Math.Min(Math.Max(doubleCoeff, -1), 1);
                                })
                                .ToArray();
                }).ToArray();

            // A single unparsable token anywhere aborts the whole paste: the message is shown and
            // no command is executed.
            if (needToShowMessError)
            {
                Common.Common.ShowInfo(Properties.Resources.ADCCoeffHasErrorFormat);
            }
            else
            {
                if (needToShowMess)
                    Common.Common.ShowInfo(Properties.Resources.ADCCoeffAreChanged + string.Join(",", channels) + ".");

                // Only the first 48 lines are applied; if there are fewer lines, the remaining
                // channels keep their values.
                int adcChannelsCount = Math.Min(adcChannelsCoeffs.Length, 48);
                // A token's position picks the block: the first token goes to First, the second to
                // Second, and any further tokens are ignored through the cap of 2 below.
                var adcBlockIndexes = new[] { CZGADCBlockIndex.First, CZGADCBlockIndex.Second };
                var adcBlockChannelList = CZGConfig.ADCBlockChannelList;
                // The used blocks are captured when the command is built; parsed values for a
                // block not in this list are skipped by the check below.
                IList<CZGADCBlockIndex> usedAdcBlocks = CZGConfig.ChainList.GetUsedAdcBlocks();

                command.Action = () =>
                     {
                         for (int adcChannelIndex = 0; adcChannelIndex < adcChannelsCount; adcChannelIndex++)
                         {
                             var adcChannelCoeffs = adcChannelsCoeffs[adcChannelIndex];
                             int valuesCount = Math.Min(adcChannelCoeffs.Length, 2);
                             for (int strIndex = 0; strIndex < valuesCount; strIndex++)
                             {
                                 CZGADCBlockIndex adcBlock = adcBlockIndexes[strIndex];
                                 if (usedAdcBlocks.Contains(adcBlock))
                                     adcBlockChannelList.GetADCChannel(adcBlock, adcChannelIndex).Coeff = adcChannelCoeffs[strIndex];
                             }
                         }
                     };

                // Both execute and undo refresh the grid here, like the other commands.
                command.AfterExecute += (sender, e) => { UpdateView(); };
                command.AfterUndo += (sender, e) => { UpdateView(); };

                ExecuteCommand(command);
            }
        }

        /// <summary>
        /// Rejects text that does not parse or lies outside −1…1, so "1.5" is refused. e.Cancel
        /// keeps the cell in edit mode until a valid value is entered. RowIndex ≥ 0 excludes the
        /// header row.
        /// </summary>
        private void dtGrdVwADCChannels_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.RowIndex >= 0 && (e.ColumnIndex == FirstADCBlockColumnIndex || e.ColumnIndex == SecondADCBlockColumnIndex))
            {
                string errorMessage = string.Empty;

                double value;
                if (!DataParser.TryParseDouble(e.FormattedValue.ToString(), out value) || ((value < -1) || (value > 1)))
                {
                    errorMessage = Properties.Resources.CZGADCChannelsForm_dtGrdVwADCChannels_CellValidating_Введено_неверное_значение_коэффициента_АЦП__Введите_вещественное_число_в_диапазоне__1___1_;
                }

                if (!string.IsNullOrEmpty(errorMessage))
                {
                    e.Cancel = true;
                    MessageBox.Show(errorMessage, Properties.Resources.CZGADCChannelsForm_dtGrdVwADCChannels_CellValidating_CZG_генератор__Коэффициенты_АЦП_,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Runs once CellValidating has accepted the text. It stores a double as the cell Value,
        /// which CellEndEdit casts back. ParsingApplied stops the grid from applying its own
        /// parsing.
        /// </summary>
        private void dtGrdVwADCChannels_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.RowIndex >= 0 && (e.ColumnIndex == FirstADCBlockColumnIndex || e.ColumnIndex == SecondADCBlockColumnIndex))
            {
                e.Value = DataParser.ParseDouble(e.Value.ToString());
                e.ParsingApplied = true;
            }
        }

        private void dtGrdVwADCChannels_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex >= 0 && (e.ColumnIndex == FirstADCBlockColumnIndex || e.ColumnIndex == SecondADCBlockColumnIndex))
            {
                int channelIndex = e.RowIndex;
                // The row is the channel index and the column, cast as described for the column
                // constants, is the block. A channel that is not changed keeps the column's
                // default colour.
                CZGADCBlockIndex adcBlockIndex = (CZGADCBlockIndex)e.ColumnIndex;
                CZGADCBlockChannel adcBlockChannel = CZGConfig.ADCBlockChannelList.GetADCChannel(adcBlockIndex, channelIndex);
                if (adcBlockChannel.IsChanged)
                {
                    e.CellStyle.ForeColor = ChangedValueColor;
                }
            }
        }

        /// <summary>
        /// Sends the parsed double through ChangeAdcChannelCoeff, which creates a command only when
        /// the value differs from the stored coefficient.
        /// </summary>
        private void dtGrdVwADCChannels_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && (e.ColumnIndex == FirstADCBlockColumnIndex || e.ColumnIndex == SecondADCBlockColumnIndex))
            {
                int adcChannelIndex = e.RowIndex;
                CZGADCBlockIndex adcBlockIndex = (CZGADCBlockIndex)e.ColumnIndex;
                ChangeAdcChannelCoeff(adcBlockIndex, adcChannelIndex, (double)dtGrdVwADCChannels[e.ColumnIndex, e.RowIndex].Value);
            }
        }

        /// <summary>
        /// On a right click, the block under the cursor is stored in the menu item's Tag for the
        /// click handler. The item is hidden over the number column or any other non-coefficient
        /// column. The menu opens at the cursor's screen position, and the enabled state of the
        /// paste item is set in the Opening handler.
        /// </summary>
        private void dtGrdVwADCChannels_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (e.ColumnIndex == FirstADCBlockColumnIndex || e.ColumnIndex == SecondADCBlockColumnIndex)
                {
                    CZGADCBlockIndex adcBlockIndex = (CZGADCBlockIndex)e.ColumnIndex;
                    toolStripMenuItemSetAllCoeffsOfBlockTo1.Tag = adcBlockIndex;
                    toolStripMenuItemSetAllCoeffsOfBlockTo1.Visible = true;
                }
                else
                {
                    toolStripMenuItemSetAllCoeffsOfBlockTo1.Visible = false;
                }

                contextMenuStrip1.Show(MousePosition);
            }
        }

        private void toolStripMenuItemSetAllCoeffsOfBlockTo1_Click(object sender, EventArgs e)
        {
            // Unboxes the block index stored in Tag by CellMouseDown.
            CZGADCBlockIndex adcBlockIndex = (CZGADCBlockIndex)((ToolStripItem)sender).Tag;
            SetAllCoeffsOfBlockTo1(adcBlockIndex);
        }

        private void вставитьЗначенияИзБуфераОбменаToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertAdcChannelsCoeffsValuesFromClipboard();
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // Paste is enabled only while the clipboard holds text, matching the early return in
            // the paste method.
            tlStrpMnuItmInsertCoeffsValuesFromClipboard.Enabled = Clipboard.ContainsText();
        }

        /// <summary>
        /// Disposes the designer container, which owns the context menu, before base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the grid with a frozen read-only number column and two "N4" coefficient columns,
        /// blocks adding, deleting and resizing rows, and wires the grid and menu handlers used
        /// above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CZGADCChannelsForm));
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            this.dtGrdVwADCChannels = new DataGridView();
            this.column1 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.toolStripMenuItemSetAllCoeffsOfBlockTo1 = new ToolStripMenuItem();
            this.tlStrpMnuItmInsertCoeffsValuesFromClipboard = new ToolStripMenuItem();
            ((ISupportInitialize)(this.dtGrdVwADCChannels)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dtGrdVwADCChannels
            // 
            this.dtGrdVwADCChannels.AllowUserToAddRows = false;
            this.dtGrdVwADCChannels.AllowUserToDeleteRows = false;
            this.dtGrdVwADCChannels.AllowUserToResizeRows = false;
            this.dtGrdVwADCChannels.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwADCChannels.Columns.AddRange(new DataGridViewColumn[] {
            this.column1,
            this.Column2,
            this.Column3});
            resources.ApplyResources(this.dtGrdVwADCChannels, "dtGrdVwADCChannels");
            this.dtGrdVwADCChannels.MultiSelect = false;
            this.dtGrdVwADCChannels.Name = "dtGrdVwADCChannels";
            this.dtGrdVwADCChannels.RowHeadersVisible = false;
            this.dtGrdVwADCChannels.RowTemplate.Height = 18;
            this.dtGrdVwADCChannels.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dtGrdVwADCChannels.CellEndEdit += new DataGridViewCellEventHandler(this.dtGrdVwADCChannels_CellEndEdit);
            this.dtGrdVwADCChannels.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dtGrdVwADCChannels_CellFormatting);
            this.dtGrdVwADCChannels.CellMouseDown += new DataGridViewCellMouseEventHandler(this.dtGrdVwADCChannels_CellMouseDown);
            this.dtGrdVwADCChannels.CellParsing += new DataGridViewCellParsingEventHandler(this.dtGrdVwADCChannels_CellParsing);
            this.dtGrdVwADCChannels.CellValidating += new DataGridViewCellValidatingEventHandler(this.dtGrdVwADCChannels_CellValidating);
            // 
            // column1
            // 
            this.column1.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            this.column1.DefaultCellStyle = dataGridViewCellStyle1;
            this.column1.Frozen = true;
            resources.ApplyResources(this.column1, "column1");
            this.column1.Name = "column1";
            this.column1.ReadOnly = true;
            this.column1.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Column2
            // 
            dataGridViewCellStyle2.Format = "N4";
            dataGridViewCellStyle2.NullValue = null;
            this.Column2.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Column3
            // 
            dataGridViewCellStyle3.Format = "N4";
            this.Column3.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.Name = "Column3";
            this.Column3.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripMenuItemSetAllCoeffsOfBlockTo1,
            this.tlStrpMnuItmInsertCoeffsValuesFromClipboard});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Opening += new CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // toolStripMenuItemSetAllCoeffsOfBlockTo1
            // 
            this.toolStripMenuItemSetAllCoeffsOfBlockTo1.Name = "toolStripMenuItemSetAllCoeffsOfBlockTo1";
            resources.ApplyResources(this.toolStripMenuItemSetAllCoeffsOfBlockTo1, "toolStripMenuItemSetAllCoeffsOfBlockTo1");
            this.toolStripMenuItemSetAllCoeffsOfBlockTo1.Click += new EventHandler(this.toolStripMenuItemSetAllCoeffsOfBlockTo1_Click);
            // 
            // tlStrpMnuItmInsertCoeffsValuesFromClipboard
            // 
            this.tlStrpMnuItmInsertCoeffsValuesFromClipboard.Name = "tlStrpMnuItmInsertCoeffsValuesFromClipboard";
            resources.ApplyResources(this.tlStrpMnuItmInsertCoeffsValuesFromClipboard, "tlStrpMnuItmInsertCoeffsValuesFromClipboard");
            this.tlStrpMnuItmInsertCoeffsValuesFromClipboard.Click += new EventHandler(this.вставитьЗначенияИзБуфераОбменаToolStripMenuItem_Click);
            // 
            // CZGADCChannelsForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.dtGrdVwADCChannels);
            this.Name = "CZGADCChannelsForm";
            ((ISupportInitialize)(this.dtGrdVwADCChannels)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
