/*
 * Shows and edits the names of an indication block's circuits. There is one tab per LED column of
 * the block's LzgBlock, and a grid lists the LEDs of the selected column. Assigning
 * IndicationBlock rebuilds the tabs, selects the first one and fills the grid through
 * UpdateCurrentGroupView. Each grid row is mapped to a circuit index by adding the LedsCount of
 * every column before the selected tab. That offset is computed separately in
 * UpdateCurrentGroupView, CellEndEdit and CellFormatting, so the three must stay in step. Typed
 * names pass through CellParsing, then CellEndEdit, then ChangeCircuitName, which applies them via
 * ExecuteCommand; clipboard paste also goes through CellEndEdit.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGLib.CZG2.Blocks;

using Melrevio.CZGForms.Properties;


namespace Melrevio.CZGForms.Controls
{
    /// <summary>
    /// Панель просмотра битов сигнализации
    /// </summary>
    public partial class IndicationBlockBitsView : ViewPartBase
    {
        /// <summary>
        /// Индекс столбца с указанием имени выделенной команды упраления
        /// </summary>
        private const int NameIndex = 1;

        /// <summary>
        /// Backing field for IndicationBlock; it is null until a block is assigned, and most
        /// handlers return early while it is null.
        /// </summary>
        CzgIndicationBlock _indicationBlock;
        /// <summary>
        /// Блок индикации, битам которого задаются имена
        /// </summary>
        public CzgIndicationBlock IndicationBlock
        {
            get
            {
                return _indicationBlock;
            }
            set
            {
                _indicationBlock = value;
                // Every assignment rebuilds the tabs and rows, even when the same block is
                // assigned again or the value is null.
                UpdateView();
            }
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public IndicationBlockBitsView()
        {
            InitializeComponent();
            // Removes the designer's two placeholder pages, so no tabs exist until a block is
            // assigned.
            tabControlGroups.TabPages.Clear();
        }

        /// <summary>
        /// Обновить отображение
        /// </summary>
        public sealed override void UpdateView()
        {
            base.UpdateView();

            // Without a block, removing all tabs leaves SelectedIndex at -1, so
            // UpdateCurrentGroupView exits without touching rows.
            if (IndicationBlock == null)
            {
                dataGrdVwBlockBits.Visible = false;
                tabControlGroups.TabPages.Clear();
            }
            else
            {
                dataGrdVwBlockBits.Visible = true;

                int columnsCount = IndicationBlock.LzgBlock.ColumnsCount;

                // Clearing first keeps repeated calls from adding duplicate pages; each tab's text
                // comes from GetLedColumnName for that column.
                tabControlGroups.TabPages.Clear();

                foreach (int columnIndex in Enumerable.Range(0, columnsCount))
                {
                    tabControlGroups.TabPages.Add(IndicationBlock.GetLedColumnName(columnIndex));
                }

                // A block with zero columns gets no selected tab, so UpdateCurrentGroupView
                // returns at its index check.
                if (tabControlGroups.TabCount > 0)
                    tabControlGroups.SelectedIndex = 0;

                UpdateCurrentGroupView();

            }
        }

        public void UpdateDataGrdVwBlockBits()
        {
            // Discards any uncommitted text in the cell being edited; CellEndEdit is not what
            // applies it.
            dataGrdVwBlockBits.CancelEdit();
        }

        /// <summary>
        /// Обновить отображение текущей группы (страницы таб-контрола)
        /// </summary>
        public void UpdateCurrentGroupView()
        {
            if (IndicationBlock == null)
                return;

            int groupIndex = tabControlGroups.SelectedIndex;
            if (groupIndex < 0)
                return;


            // Example: columns with LedsCount 8, 8 and 4 and the third tab selected give
            // beginIndex 16, so rows 0 to 3 show circuits 16 to 19.
            int beginIndex = 0;

            for (int i = 0; i < groupIndex; i++)
            {
                beginIndex += IndicationBlock.LzgBlock.Columns[i].LedsCount;
            }

            int ledsCount = IndicationBlock.LzgBlock.Columns[groupIndex].LedsCount;

            // Rows must exist before the indexer below writes to them; the count follows the
            // selected column only.
            dataGrdVwBlockBits.RowCount = ledsCount;

            foreach (int itemIndex in Enumerable.Range(0, ledsCount))
            {
                // The number column is 1-based for display, while row indexes and circuit offsets
                // stay 0-based.
                dataGrdVwBlockBits[columnNumber.Index, itemIndex].Value =
                    itemIndex + 1;
                dataGrdVwBlockBits[columnCircuitName.Index, itemIndex].Value =
                    IndicationBlock.Circuits[beginIndex + itemIndex].Name;
            }

        }

        /// <summary>
        /// Изменить имя цепи
        /// </summary>
        /// <param name="circuit">изменяемая цепь</param>
        /// <param name="newName">новое имя цепи</param>
        private void ChangeCircuitName(
            CzgIndicationBlockCircuit circuit,
            string newName)
        {
            // An ordinal match means nothing changed, so no command is executed.
            if (string.CompareOrdinal(circuit.Name, newName) == 0)
                return;

            // Circuit and name are passed through WithArguments and reach the lambda as
            // parameters, not as captured variables.
            ExecuteCommand(Resources.CzgChainsCommands2_ChangeChainName_CreateCommand_Изменение_имени_цепи)
                .WithArguments(circuit, newName)
                .Action(
                (CzgIndicationBlockCircuit circuitParam, string newNameParam) =>
                {
                    circuitParam.Name = newNameParam;
                });

        }

        /// <summary>
        /// Закончить редактирование ячейки DataGrdVwBlockBits
        /// </summary>
        private void dataGrdVwBlockBits_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (IndicationBlock == null)
                return;

            // A negative row index means the header, which has no circuit.
            if (e.RowIndex < 0)
                return;


            if (e.ColumnIndex == columnCircuitName.Index)
            {
                var dataGridView = (DataGridView)sender;

                int beginIndex = 0;

                for (int i = 0; i < tabControlGroups.SelectedIndex; i++)
                {
                    beginIndex += IndicationBlock.LzgBlock.Columns[i].LedsCount;
                }


                // Uses the same offset rule as UpdateCurrentGroupView, so the edited row resolves
                // to the circuit it was showing.
                int circuitIndex = beginIndex + e.RowIndex;
                var circuit = IndicationBlock.Circuits[circuitIndex];
                // The value arrives here already trimmed by CellParsing when it was typed or
                // pasted with Ctrl+V.
                ChangeCircuitName(circuit, (string)dataGridView[e.ColumnIndex, e.RowIndex].Value);
            }
        }

        /// <summary>
        /// Преобразование текстового представления в значение таблицы
        /// </summary>
        private void dataGrdVwBlockBits_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (IndicationBlock == null)
                return;

            if (e.RowIndex < 0)
                return;

            // Only the name column is parsed. A null value becomes an empty string and is trimmed,
            // so "  K1 " is stored as "K1". ParsingApplied tells the grid to take this value
            // without its own conversion.
            if (e.ColumnIndex == columnCircuitName.Index)
            {
                var stringValue = (e.Value ?? string.Empty).ToString();
                e.Value = stringValue.Trim();
                e.ParsingApplied = true;
            }
        }

        /// <summary>
        /// При клике в таблице проверяется, нажата ли ПКМ
        /// Если да, то устанавливаем CurrentCell + выделяется ячейка)
        /// </summary>
        private void dataGrdVwBlockBits_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (e.RowIndex < 0)
                    return;

                // A right-click on an unselected cell replaces the selection with that cell. A
                // right-click inside an existing selection keeps it, so later actions such as
                // BlocksClear see every selected cell.
                if (!dataGrdVwBlockBits[e.ColumnIndex, e.RowIndex].Selected)
                {
                    dataGrdVwBlockBits.ClearSelection();
                    dataGrdVwBlockBits.CurrentCell = dataGrdVwBlockBits[e.ColumnIndex, e.RowIndex];
                    dataGrdVwBlockBits[e.ColumnIndex, e.RowIndex].Selected = true;
                }
            }
        }

        /// <summary>
        /// Обновить отображение таблицы при изменении выбора
        /// страницы таб-контрола
        /// </summary>
        private void tabControlGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateCurrentGroupView();
        }

        /// <summary>
        /// Вставить имена битов из буфера обмена
        /// </summary>
        internal void InsertNamesFromClipBoard()
        {
            // The menu paste passes no parser, unlike the Ctrl+V path; column index 1 equals
            // NameIndex, and each changed cell is reported through CellEndEdit.
            ClipboardToDataGridViewInserter.InsertNamesFromClipBoard(
                dgv: dataGrdVwBlockBits,
                eventHandler: dataGrdVwBlockBits_CellEndEdit,
                columnNameIndex: 1,
                parser: null);
        }

        /// <summary>
        /// Скопировать имена битов в буфер обмена
        /// </summary>
        internal void CopyNamesToClipBoard()
        {
            ClipboardToDataGridViewInserter.CopyNamesToClipBoard(dataGrdVwBlockBits);
        }

        /// <summary>
        /// Очистить выделенные ячейки
        /// </summary>
        internal void BlocksClear()
        {
            // не обновлять внешний вид в течение выполнения команды
            // внешний вид обновляется при её исполнении и завершении
            _indicationBlock.Owner.BeginBatchChanging();

            // Only row indexes are kept, and Distinct makes two selected cells in one row count
            // once; the query is materialised by ToArray when the arguments are built.
            var selectedBitsIndexes =
                dataGrdVwBlockBits.SelectedCells
                .Cast<DataGridViewCell>()
                .Select(item => item.RowIndex).Distinct();

            // An anonymous object carries the block and the row indexes into the command's action.
            ExecuteCommand(Resources.IndicationBlockBitsView_BlocksClear_Очистка_названий_битов_блока)
                .WithArguments(new
                {
                    block=_indicationBlock,
                    blockBitIndexes=selectedBitsIndexes.ToArray()
                })
                .Action(args =>
                {
                    // Circuits are filtered by the selected tab's text at the moment the action
                    // runs. Each row index is then matched against IndexInTheColumn within that
                    // column.
                    string colName = tabControlGroups.SelectedTab.Text;
                    var circuits = args.block.Circuits.Where<CzgIndicationBlockCircuit>(c => c.ColumnName == colName).ToArray<CzgIndicationBlockCircuit>();
                    int[] blockBitIndexes = args.blockBitIndexes;
                    for (int i = 0; i < blockBitIndexes.Length; i++)
                    {
                        int bitIndex = blockBitIndexes[i];
                        try
                        {
                            int circuitIndex = circuits.First<CzgIndicationBlockCircuit>(a => a.IndexInTheColumn == bitIndex).Index;
                            args.block.Circuits[circuitIndex].Name = string.Empty;
                        }
                        catch (Exception)
                        {
                            // Any failure, including First finding no circuit for a row, surfaces
                            // as an ArgumentException with the resource message.
                            throw new ArgumentException(Properties.Resources.IndicationBlockBitsView_Not_BlocksClear);
                        }
                    }
                });

            // Rows are refilled while batch changing is still on, before EndBatchChanging restores
            // appearance updates.
            UpdateCurrentGroupView();

            // Обновить внешний вид, вышли из режима групповых изменений
            _indicationBlock.Owner.EndBatchChanging();
        }

        /// <summary>
        /// Форматирование значения в ячейке
        /// </summary>
        private void dataGrdVwBlockBits_CellFormatting(
            object sender,
            DataGridViewCellFormattingEventArgs e)
        {
            if (IndicationBlock == null || e.RowIndex < 0)
                return;

            if (e.ColumnIndex == columnCircuitName.Index)
            {
                var dataGridView = (DataGridView)sender;

                // ReadOnly is reset on every format pass, so a row that was locked for one circuit
                // is editable again when it later shows another.
                dataGridView[e.ColumnIndex, e.RowIndex].ReadOnly = false;

                int beginIndex = 0;

                for (int i = 0; i < tabControlGroups.SelectedIndex; i++)
                {
                    beginIndex += IndicationBlock.LzgBlock.Columns[i].LedsCount;
                }

                int circuitIndex = beginIndex + e.RowIndex;
                var circuit = IndicationBlock.Circuits[circuitIndex];

                CzgReceptBlockCircuit2 receptBlockCircuit2 = circuit.GetReceptBlockCircuit;

                // Circuits whose electronic key has a reserved name get a locked, grey cell.
                // Otherwise the background marks whether the name parameter has changed.
                if (receptBlockCircuit2?.GetElectronicKey != null &&
                    receptBlockCircuit2.GetElectronicKey.IsReservedName)
                {
                    dataGridView[e.ColumnIndex,e.RowIndex].ReadOnly = true;
                    e.CellStyle.BackColor = System.Drawing.SystemColors.Control;
                }
                else
                    e.CellStyle.BackColor = circuit.Name_Param.IsChanged
                        ? Melrevio.CZGForms.Properties.Settings.Default.BackColorOfDataGridVeiwCellWithCnangedValue
                        : System.Drawing.Color.White;
            }
        }

        /// <summary>
        /// The designer sets DrawMode to OwnerDrawFixed, so tab headers appear only through this
        /// handler.
        /// </summary>
        private void tabControlGroups_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Отрисовка заголовка
            Common.Common.DrawTabItem(
                sender: sender, e: e, tabControl: tabControlGroups);
        }

        /// <summary>
        /// Обработчик события dataGrdVwBlockBits_KeyDown
        /// </summary>
        private void dataGrdVwBlockBits_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+V passes CellParsing as the parser, unlike InsertNamesFromClipBoard, so pasted
            // names are trimmed the same way as typed ones.
            if (e.Control && e.KeyCode == Keys.V)           // Нажат ctrl+v
            {
                // Дополнительно отформатируем данные из буфера обмена
                ClipboardToDataGridViewInserter.InsertNamesFromClipBoard(
                    dgv: dataGrdVwBlockBits,
                    eventHandler: dataGrdVwBlockBits_CellEndEdit,
                    columnNameIndex: 1,
                    parser: dataGrdVwBlockBits_CellParsing);
            }
        }
    }
}
