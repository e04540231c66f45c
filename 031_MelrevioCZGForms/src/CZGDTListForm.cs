/*
 * Shows the time delays of the CZG configuration in a three-column grid (name, type, value) with a
 * count spinner on the toolbar, and turns user edits into changes of that list. Edits from the
 * grid rows, the Remove action and the spinner go through ExecuteCommand, each with a
 * resource-string description. The configuration list then raises its added, removed and changed
 * events, which this view turns into a full grid reload or a single-row refresh. Grid row i stands
 * for DTList[i], with that delay in the row's Tag, and one trailing blank new-row follows the last
 * delay.
 */
using Crad.Windows.Forms.Actions;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Logic;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGForms.Utils;
using Melrevio.Common;
using Melrevio.Common.Dialogs;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;
using Melrevio.CZGLib.CZG.Program;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Представление списка выдержек времени.
    /// </summary>
    public class CZGDTListForm : CZGDocumentView
    {
        /// <summary>
        /// Range offered to the user for a delay value; the upper bound is enforced in
        /// dtGrdVwDTList_CellValidating and both appear in its error text.
        /// </summary>
        private const int MIN_DT_VALUE = 0;
        private const int MAX_DT_VALUE = 9999;

        #region Поля
        private DataGridView dtGrdVwDTList;
        DataGridViewTextBoxColumn Column1;
        DataGridViewComboBoxColumn Column2;
        DataGridViewTextBoxColumn Column3;
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        DataGridViewTextBoxColumn Column4;
        DataGridViewComboBoxColumn Column5;
        DataGridViewTextBoxColumn Column6;
        ToolStrip toolStrip1;
        ActionList actionList1;
        Crad.Windows.Forms.Actions.Action actAddDt;
        Crad.Windows.Forms.Actions.Action actRemoveDt;
        Crad.Windows.Forms.Actions.Action actInsertDt;
        ToolStripLabel toolStripLabel1;
        /// <summary>
        /// Spinner whose value follows DTList.Count; the constructor moves it onto the toolbar, and
        /// InitializeComponent caps it at 500.
        /// </summary>
        NumericUpDownEx numUpDwnDtCount;
        ContextMenuStrip contextMenuStrip1;
        ToolStripMenuItem toolStripMenuItem2;
        DataGridViewTextBoxColumn clmnName;
        DataGridViewComboBoxColumn clmnDtType;
        DataGridViewTextBoxColumn clmnDtValue;
		
		/// <summary>
		/// Цвет ячеек, значения которых были изменены. 
		/// </summary>
        private readonly Color ChangeColor = Color.Red;

		/// <summary>
		/// Имена типов выдержек времени.
		/// </summary>
		private readonly List<string> dtTypeNames = new List<string>
		{
			Melrevio.CZGForms.Properties.Resources.CZGDTListForm_dtTypeNames_срабатывание,
			Melrevio.CZGForms.Properties.Resources.CZGDTListForm_dtTypeNames_возврат
		};
        private System.ComponentModel.IContainer components = null;
        #endregion Поля

        #region Конструктор

        /// <summary>
        /// Создает объект типа <see cref="CZGDTListForm"/>.
        /// </summary>
        public CZGDTListForm()
        {
            InitializeComponent();

            // Declaring the value column as double lets dtGrdVwDTList_CellParsing store a double
            // and dtGrdVwDTList_CellEndEdit cast the cell value straight back to double.
            this.clmnDtValue.ValueType = typeof(double);

            actRemoveDt.Text = Resources.DeleteTimeDelays;

            // Wraps the spinner in a host item so it sits on the toolbar after the label.
            toolStrip1.Items.Add(new ToolStripControlHost(numUpDwnDtCount));

            // Double buffering reduces flicker, since the grid is repainted on every reload of the
            // list.
            SetControlDoubleBuffered.SetDoubleBufferedValue(dtGrdVwDTList, true);
        }

        #endregion Конструктор

        #region Переопределяемые методы

        protected override void OnInitalizing()
        {
            base.OnInitalizing();
            // Fills the grid from the configuration once the base initialization has run.
            ReloadDTList();
        }

        protected override void OnUninitalizing()
        {
            // Leaves only the new-row, so no grid row keeps a delay in its Tag once the view is
            // torn down.
            dtGrdVwDTList.RowCount = 1;
            base.OnUninitalizing();
        }

        protected override void OnWiringCzgEvents()
        {
            base.OnWiringCzgEvents();

            // Adding or removing a delay renumbers the later rows, so these two handlers reload
            // everything; a property change redraws just one row.
            CZGConfig.DTList.DTAdded += DTList_DTAdded;
            CZGConfig.DTList.DTRemoved += DTList_DTRemoved;
            CZGConfig.DTList.DTPropertiesChanged += DTList_DTPropertiesChanged;
        }

        protected override void OnUnwiringCzgEvents()
        {
            // Mirrors OnWiringCzgEvents, so a detached view no longer reacts to list changes.
            CZGConfig.DTList.DTAdded -= DTList_DTAdded;
            CZGConfig.DTList.DTRemoved -= DTList_DTRemoved;
            CZGConfig.DTList.DTPropertiesChanged -= DTList_DTPropertiesChanged;
			
            base.OnUnwiringCzgEvents();
        }
		
		#endregion Переопределяемые методы
		
		#region Обработчики событий ЦЗГ-конфигурации
		
        private void DTList_DTAdded(object sender, CzgElementEventArgs<CZGDT> e)
        {
            ReloadDTList();
        }

        private void DTList_DTRemoved(object sender, CzgElementRemovedEventArgs<CZGDT> e)
        {
            ReloadDTList();
        }

        private void DTList_DTPropertiesChanged(object sender, CzgElementEventArgs<CZGDT> e)
        {
			CZGDT dt = e.Element;
            // A delay's Index is also its grid row, because rows are filled in list order.
            UpdateDtView(dt.Index);
        }
		
        /// <summary>
        /// Rebuilds the grid from DTList. With 3 delays, RowCount becomes 4: rows 0..2 are bound
        /// and row 3 is the blank new-row.
        /// </summary>
        private void ReloadDTList()
        {
			// Временно отключить событие об изменении значения numUpDwnDtCount.
			numUpDwnDtCount.ValueChanged -= numUpDwnDtCount_ValueChanged;
			// The spinner handler is detached for the whole rebuild, and finally reattaches it
			// even on failure, so setting Value here never inserts or removes delays.
			try
			{			
	            dtGrdVwDTList.RowCount = CZGConfig.DTList.Count + 1;
				numUpDwnDtCount.Value = CZGConfig.DTList.Count;
				for (int i = 0; i < CZGConfig.DTList.Count; i++)
				{
					dtGrdVwDTList.Rows[i].Tag = CZGConfig.DTList[i];
					DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)dtGrdVwDTList[1, i];
					dtGrdVwDTList.Rows[i].Tag = CZGConfig.DTList[i];
					// Items are added only to cells that have none, in Work then Return order.
					// dtGrdVwDTList_CellEndEdit relies on that order to map an item's position
					// back to the type.
					if (cell.Items.Count == 0)
					{
						cell.Items.Add(GetDTTypeName(CZGDTType.Work));
						cell.Items.Add(GetDTTypeName(CZGDTType.Return));
					}
					UpdateDtView(i);
				}
				// Clears the three cells of the new-row so no stale values from a previous row
				// show there.
				dtGrdVwDTList.Rows[dtGrdVwDTList.NewRowIndex].SetValues(new object[3]);
				// In ARM modes the new-row cannot be typed into, so no delay can be added from the
				// grid.
				dtGrdVwDTList.Rows[dtGrdVwDTList.NewRowIndex].ReadOnly = IsInArmOrArmLAPNU;
			}
			finally
			{
				numUpDwnDtCount.ValueChanged += numUpDwnDtCount_ValueChanged;
			}
        }
		
		private string GetDTTypeName(CZGDTType dtType)
		{
			// Looks the name up by the numeric value of the type, so the order of dtTypeNames must
			// follow the enum values.
			return dtTypeNames[(int)dtType];
		}
		
		private void UpdateDtView(int dtIndex)
		{
			// The name column shows a 1-based label: row 0 becomes "DT1".
			dtGrdVwDTList[clmnName.Index, dtIndex].Value = String.Format(CultureInfo.CurrentCulture, "DT{0}", dtIndex + 1);
			dtGrdVwDTList[clmnDtType.Index, dtIndex].Value = GetDTTypeName(CZGConfig.DTList[dtIndex].DTType);
			dtGrdVwDTList[clmnDtValue.Index, dtIndex].Value = CZGConfig.DTList[dtIndex].DTValue;
		}

        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();

            ReloadDTList();
        }

        /// <summary>
        /// Editing the grid depends only on the access mode, while changing the count also requires
        /// one of the three listed generator editions.
        /// </summary>
        protected override void ApplyLicensePermissions()
        {
            base.ApplyLicensePermissions();

            bool allowChange = (IsAllGeneratorVersion || IsFullGeneratorVersion || IsProGeneratorVersion);
            dtGrdVwDTList.ReadOnly = UserAccessMode == CzgViewUserAccessMode.ReadOnly;
            numUpDwnDtCount.Enabled = allowChange && UserAccessMode != CzgViewUserAccessMode.ReadOnly;
        }
		#endregion Обработчики событий ЦЗГ-конфигурации
		
		#region Свойства
		
        public override bool IsCzgCommandsTemplateRealized
        {
            get { return true; }
		}
		
		#endregion Свойства
		
		#region Методы
		
		#region Основные действия

		/// <summary>
		/// Вставляет в список указанное число новых выдержек времени.
		/// </summary>
		/// <param name="index">Индекс, начиная с которого будут добавлены новые выдержки времени.</param>
		/// <param name="count">Число добавляемых выдержек времени.</param>
		private void InsertNewDts(int index, int count)
		{
			// Creates count new delays and inserts them at index as one command. For example,
			// index 3 and count 2 give new items at positions 3 and 4, and the later items shift
			// by two.
			ExecuteCommand(Melrevio.CZGForms.Properties.Resources.CZGDTListForm_InsertNewDts_Добавление_выдержек_времени)
				.WithArguments<CZGDTList, CZGDT[], int>(
					CZGConfig.DTList,
					Enumerable.Range(0, count).Select(i => new CZGDT(null)).ToArray(),
					index)
				.Action((dtList, addingDts, insertIndex) =>
					dtList.InsertRange(insertIndex, addingDts));
			UpdateView();
		}
		
		/// <summary>
		/// Удаляет указанные выдержки времени.
		/// </summary>
		/// <param name="dts">Удаляемые выдержки времени.</param>
		private void RemoveDts(IEnumerable<CZGDT> dts)
		{
			// An empty selection issues no command at all.
			if (dts.Count() == 0)
				return;
			
			// Sorts the delays by ascending index and removes each one by element rather than by
			// position, so index shifts during the loop do not matter.
			ExecuteCommand(Resources.CZGDTListForm_RemoveDts_Удаление_выдержек_времени_)
				.WithArguments<CZGDTList, CZGDT[]>(
					CZGConfig.DTList,
					dts.OrderBy(dt => dt.Index).ToArray())
					.Action((dtList, removingDts) =>
					{
						foreach (CZGDT dt in removingDts)
							dtList.Remove(dt);
					});
			UpdateView();
		}

		/// <summary>
		/// Изменяет тип выдержки времени.
		/// </summary>
		/// <param name="dt">Выдержка времени.</param>
		/// <param name="newValue">Новое значение типа выдержки времени.</param>
		private void ChangeDtType(CZGDT dt, CZGDTType newValue)
		{
			// An unchanged type issues no command.
			if (newValue == dt.DTType)
				return;
			
			// The description carries the 1-based delay number, the same one shown in the name
			// column.
			ExecuteCommand(Melrevio.CZGForms.Properties.Resources.CZGDTListForm_ChangeDtType_Изменение_типа_выдержки_времени_DT_0_, dt.Index+1)
				.Action(() => { dt.DTType = newValue; });
		}

		/// <summary>
		/// Изменяет значение выдержки времени.
		/// </summary>
		/// <param name="dt">Выдержка времени.</param>
		/// <param name="newValue">Новое значение выдержки времени.</param>
		private void ChangeDtValue(CZGDT dt, double newValue)
		{
			// Exact comparison: only a value that differs after rounding in
			// dtGrdVwDTList_CellParsing issues a command.
			if (newValue == dt.DTValue)
				return;
			
			ExecuteCommand(Melrevio.CZGForms.Properties.Resources.CZGDTListForm_ChangeDtValue_Изменение_значения_выдержки_времени_DT_0_, dt.Index+1)
				.Action(() => { dt.DTValue = newValue; });
		}
		
		#endregion Основные действия
		
		#region Обработчики событий

		/// <summary>
		/// Обработчик события &quot;Пользователь добавил новую строку в список выдержек времени&quot; для элемента dtGrdVwDTList.
		/// </summary>
		/// <param name="sender">Отправитель события.</param>
		/// <param name="e">Данные события.</param>
		private void dtGrdVwDTList_UserAddedRow(object sender, DataGridViewRowEventArgs e)
		{
			// Rows the user has just created have no Tag yet. Each such row gets a new delay
			// inserted at its own index, and the reload triggered by the list event then sets the
			// Tags.
			int[] indicies = dtGrdVwDTList.Rows.Cast<DataGridViewRow>()
				.Where(row => (!row.IsNewRow) && (row.Tag == null))
				.Select(row => row.Index).ToArray();
			foreach (int index in indicies)
				InsertNewDts(index, 1);
		}

		/// <summary>
		/// Обработчик события &quot;Пользователь удалил строку выдержки времени&quot; для элемента dtGrdVwDTList.
		/// </summary>
		/// <param name="sender">Отправитель события.</param>
		/// <param name="e">Данные события.</param>
		private void dtGrdVwDTList_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
		{
			// The removed row's Tag is the delay it showed.
			RemoveDts(new[] { (CZGDT)e.Row.Tag });
		}

		private void dtGrdVwDTList_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			DataGridView grid = (DataGridView)sender;
			string errorString = string.Empty;
			// Only the value column of real rows is checked.
			if (e.RowIndex >= 0
				&& !grid.Rows[e.RowIndex].IsNewRow
				&& e.ColumnIndex == 2)
			{
				double parsedValue;
				// "-5" parses but fails the 0..9999 range check, while "abc" fails to parse and
				// gets the non-negative number message.
				if (DataParser.TryParseDouble(e.FormattedValue.ToString(), out parsedValue))
				{
					if (parsedValue < 0.0 || parsedValue > MAX_DT_VALUE)
					{
						errorString = Melrevio.CZGForms.Properties.Resources.CZGDTListForm_dtGrdVwDTList_CellValidating_Неверно_введено_значение_выдержки_времени__Введите_значение_в_диапазоне_
							+ MIN_DT_VALUE + ".." + MAX_DT_VALUE;
					}
				}
				else
				{
					errorString = Melrevio.CZGForms.Properties.Resources.CZGDTListForm_dtGrdVwDTList_CellValidating_Неверно_введено_значение_выдержки_времени__Введите_неотрицательное_число_;
				}
			}
			if (!string.IsNullOrEmpty(errorString))
			{
				// Cancelling the edit reverts the cell to its previous value before the message is
				// shown.
				dtGrdVwDTList.CancelEdit();
				ArmMessageBox.Show(errorString,
					Melrevio.CZGForms.Properties.Resources.CZGDTListForm_dtGrdVwDTList_CellValidating_CZG_генератор__Редактирование_выдержек_времени_,
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);
			}
		}

		private void dtGrdVwDTList_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			DataGridView grid = (DataGridView)sender;
			int rowIndex = e.RowIndex;
			if (e.RowIndex >= 0 && !grid.Rows[e.RowIndex].IsNewRow)
			{
				if (e.ColumnIndex == 1)	// если окончание редактирования ячейки "Тип" id#33 
				{
					DataGridViewComboBoxCell cb = (DataGridViewComboBoxCell)grid[e.ColumnIndex, e.RowIndex];
					// The selected text's position in Items is the enum value, because
					// ReloadDTList added the names in type order.
					CZGDTType newType = (CZGDTType)cb.Items.IndexOf(cb.Value.ToString());
					ChangeDtType(CZGConfig.DTList[rowIndex], newType);
				}
				else if (e.ColumnIndex == 2)	// если окончание редактирования ячейки "Выдержка времени" id#33 
				{
					// The cell already holds a rounded double from dtGrdVwDTList_CellParsing.
					double newValue = (double)grid[e.ColumnIndex, e.RowIndex].Value;
					ChangeDtValue(CZGConfig.DTList[rowIndex], newValue);
				}
			}
		}
		
		/// <summary>
		/// Обработка события &quot;Кнопка &quot;Удалить&quot; панели инструментов обновлена&quot; для элемента actRemoveDt.
		/// </summary>
		/// <param name="sender">Отправитель события.</param>
		/// <param name="e">Данные события.</param>
		private void actRemoveDt_Update(object sender, EventArgs e)
		{
			Crad.Windows.Forms.Actions.Action act = (Crad.Windows.Forms.Actions.Action)sender;
			// In ARM modes removal is never allowed. Otherwise it needs at least one real selected
			// row, and the selection must pass IsSelectedDtsOnlyAtTheEnd.
			if (IsInArmOrArmLAPNU)
			{
				act.Enabled = false;
			}
			else if (dtGrdVwDTList.SelectedRows.Count >= 2
				|| dtGrdVwDTList.SelectedRows.Count == 1 && !dtGrdVwDTList.SelectedRows[0].IsNewRow)
			{
				act.Enabled = IsSelectedDtsOnlyAtTheEnd();
			}
			else
			{
				act.Enabled = false;
			}
		}
	
		/// <summary>
		/// Проверка, все ли выделенные выдержки времени - последние в списке.
		/// </summary>
		/// <returns><c>true</c>, если все выделенные выдержки времени - последние в списке</returns>
		private bool IsSelectedDtsOnlyAtTheEnd()
		{
			// lastIndex starts above any row index and ends as the lowest selected index. With 5
			// delays, selecting rows 3 and 4 gives 4 == 5-1 and 4-3+1 == 2 selected, so the result
			// is true; selecting rows 2 and 4 gives 3 != 2, so the result is false.
			int lastIndex = dtGrdVwDTList.RowCount;
			int maxIndex = 0;
			int selectedCount = 0;
			foreach (DataGridViewRow row in dtGrdVwDTList.SelectedRows)
			{
				if (!row.IsNewRow)
				{
					selectedCount++;
					int index = row.Index;
					if (index < lastIndex)
						lastIndex = index;
					if (index > maxIndex)
						maxIndex = index;
				}
			}
			return maxIndex == (CZGConfig.DTList.Count - 1) && (maxIndex - lastIndex + 1) == selectedCount;
		}

		/// <summary>
		/// Обработка события &quot;Кнопка &quot;Удалить&quot; панели инструментов нажата&quot; для элемента actRemoveDt.
		/// </summary>
		/// <param name="sender">Отправитель события.</param>
		/// <param name="e">Данные события.</param>
		private void actRemoveDt_Execute(object sender, EventArgs e)
		{
			List<DataGridViewRow> rows = new List<DataGridViewRow>();
			// Remembers the lowest selected row so a row near the removed block can be selected
			// again afterwards.
			int minIndexOfRemainingItem = 0;
			if (dtGrdVwDTList.SelectedRows.Count > 0)
				minIndexOfRemainingItem = dtGrdVwDTList.SelectedRows[0].Index;
			foreach (DataGridViewRow row in dtGrdVwDTList.SelectedRows)
			{
				rows.Add(row);
				if (row.Index < minIndexOfRemainingItem)
					minIndexOfRemainingItem = row.Index;
			}
			// The selected delays are removed through RemoveDts as one command, so the removal
			// makes one undo entry.
			rows.Sort((row1, row2) => row2.Index - row1.Index);
			RemoveDts(rows.Where(row => !row.IsNewRow).Select(row => (CZGDT)row.Tag).ToArray());
			dtGrdVwDTList.ClearSelection();
			// After the removal the grid is shorter, so the remembered index is clamped to the
			// last row, which may be the new-row.
			if (minIndexOfRemainingItem >= dtGrdVwDTList.RowCount)
				minIndexOfRemainingItem = dtGrdVwDTList.RowCount - 1;
			dtGrdVwDTList.Rows[minIndexOfRemainingItem].Selected = true;
		}

		private void numUpDwnDtCount_ValueChanged(object sender, EventArgs e)
		{
			int newDtCount = (int)numUpDwnDtCount.Value;
			// With 3 delays, a value of 5 inserts 2 delays at index 3, and a value of 1 removes
			// the delays at indexes 1 and 2. Changes always happen at the tail.
			int diff = newDtCount - CZGConfig.DTList.Count;
			if (diff > 0)
			{
				// Добавить выдержки времени.
				InsertNewDts(CZGConfig.DTList.Count, diff);
			}
			else if (diff < 0)
			{
				// Удалить выдержки времени.
				CZGDT[] dts = Enumerable.Range(newDtCount, -diff)
					.Select(i => CZGConfig.DTList[i]).ToArray();
				RemoveDts(dts);
			}
		}

		private void dtGrdVwDTList_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.RowIndex < 0 || e.ColumnIndex < 0)
				return;
			
			DataGridView grid = (DataGridView)sender;
			if (grid.Rows[e.RowIndex].IsNewRow)
				return;
			
			// Skips rows that are not yet backed by a delay, for example while RowCount is being
			// changed during a reload.
			if (e.RowIndex >= CZGConfig.DTList.Count)
				return;
			
			// A value whose parameter is flagged as changed is drawn in ChangeColor.
			if (e.ColumnIndex == clmnDtValue.Index)
			{
				int rowIndex = e.RowIndex;
				CZGDT dt = CZGConfig.DTList[rowIndex];
				
				// Если значение ячейки содержит "грязный" (изменённый) параметр.				
	            if (dt.DTValue_Param.IsChanged)
                {
	                e.CellStyle.ForeColor = ChangeColor;
                }				
			}			
		}

		private void dtGrdVwDTList_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
		{
			if (e.RowIndex < 0 || e.ColumnIndex < 0)
				return;
			
			DataGridView grid = (DataGridView)sender;
			if (grid.Rows[e.RowIndex].IsNewRow)
				return;
			
			if (e.ColumnIndex == clmnDtValue.Index)
			{
				// Rounds to 4 decimals, away from zero at a midpoint, matching the "N4" display
				// format; for example, 2.71828 becomes 2.7183. Setting ParsingApplied stops the
				// grid's own parsing.
				e.Value = Math.Round(DataParser.ParseDouble(e.Value.ToString()), 4, MidpointRounding.AwayFromZero);
				e.ParsingApplied = true;
			}
		}
        #endregion Обработчики событий
        #endregion Методы

        /// <summary>
        /// Освободить все ресурсы, используемые текущим экземпляром класса.
        /// </summary>
        /// <param name="disposing">
        /// Значение <c>true</c>, если управляемые ресурсы должны быть
        /// освобождены; иначе <c> false</c>.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The container owns the context menu and the action list created in
            // InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the grid's edit, format, parse, validation and row events and the Remove action's
        /// handlers, and adds only clmnName, clmnDtType and clmnDtValue to the grid.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CZGDTListForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dtGrdVwDTList = new System.Windows.Forms.DataGridView();
            this.clmnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnDtType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnDtValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.Column5 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.actionList1 = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actRemoveDt = new Crad.Windows.Forms.Actions.Action();
            this.actAddDt = new Crad.Windows.Forms.Actions.Action();
            this.actInsertDt = new Crad.Windows.Forms.Actions.Action();
            this.numUpDwnDtCount = new Melrevio.Windows.Forms.NumericUpDownEx();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwDTList)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDwnDtCount)).BeginInit();
            this.SuspendLayout();
            // 
            // dtGrdVwDTList
            // 
            this.dtGrdVwDTList.AllowUserToDeleteRows = false;
            this.dtGrdVwDTList.AllowUserToResizeRows = false;
            this.dtGrdVwDTList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwDTList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnName,
            this.clmnDtType,
            this.clmnDtValue});
            this.dtGrdVwDTList.ContextMenuStrip = this.contextMenuStrip1;
            resources.ApplyResources(this.dtGrdVwDTList, "dtGrdVwDTList");
            this.dtGrdVwDTList.Name = "dtGrdVwDTList";
            this.dtGrdVwDTList.RowTemplate.Height = 20;
            this.dtGrdVwDTList.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwDTList_CellEndEdit);
            this.dtGrdVwDTList.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dtGrdVwDTList_CellFormatting);
            this.dtGrdVwDTList.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dtGrdVwDTList_CellParsing);
            this.dtGrdVwDTList.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dtGrdVwDTList_CellValidating);
            this.dtGrdVwDTList.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dtGrdVwDTList_UserAddedRow);
            this.dtGrdVwDTList.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dtGrdVwDTList_UserDeletedRow);
            // 
            // clmnName
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            this.clmnName.DefaultCellStyle = dataGridViewCellStyle1;
            this.clmnName.Frozen = true;
            resources.ApplyResources(this.clmnName, "clmnName");
            this.clmnName.Name = "clmnName";
            this.clmnName.ReadOnly = true;
            this.clmnName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnDtType
            // 
            this.clmnDtType.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.clmnDtType, "clmnDtType");
            this.clmnDtType.Name = "clmnDtType";
            // 
            // clmnDtValue
            // 
            dataGridViewCellStyle2.Format = "N4";
            this.clmnDtValue.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.clmnDtValue, "clmnDtValue");
            this.clmnDtValue.Name = "clmnDtValue";
            this.clmnDtValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // toolStripMenuItem2
            // 
            this.actionList1.SetAction(this.toolStripMenuItem2, this.actRemoveDt);
            this.toolStripMenuItem2.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            // 
            // Column5
            // 
            this.Column5.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            resources.ApplyResources(this.Column5, "Column5");
            this.Column5.Name = "Column5";
            // 
            // Column2
            // 
            this.Column2.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewTextBoxColumn1.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column4
            // 
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            this.Column4.DefaultCellStyle = dataGridViewCellStyle4;
            this.Column4.Frozen = true;
            resources.ApplyResources(this.Column4, "Column4");
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column6
            // 
            resources.ApplyResources(this.Column6, "Column6");
            this.Column6.Name = "Column6";
            this.Column6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column1
            // 
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            this.Column1.DefaultCellStyle = dataGridViewCellStyle5;
            this.Column1.Frozen = true;
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // Column3
            // 
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.Name = "Column3";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            // 
            // actionList1
            // 
            this.actionList1.Actions.Add(this.actAddDt);
            this.actionList1.Actions.Add(this.actRemoveDt);
            this.actionList1.Actions.Add(this.actInsertDt);
            this.actionList1.ContainerControl = this;
            // 
            // actRemoveDt
            // 
            this.actRemoveDt.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            resources.ApplyResources(this.actRemoveDt, "actRemoveDt");
            this.actRemoveDt.Execute += new System.EventHandler(this.actRemoveDt_Execute);
            this.actRemoveDt.Update += new System.EventHandler(this.actRemoveDt_Update);
            // 
            // actAddDt
            // 
            this.actAddDt.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            resources.ApplyResources(this.actAddDt, "actAddDt");
            // 
            // actInsertDt
            // 
            resources.ApplyResources(this.actInsertDt, "actInsertDt");
            // 
            // numUpDwnDtCount
            // 
            this.numUpDwnDtCount.InterceptArrowKeys = false;
            this.numUpDwnDtCount.InterceptMouseWheel = false;
            resources.ApplyResources(this.numUpDwnDtCount, "numUpDwnDtCount");
            this.numUpDwnDtCount.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.numUpDwnDtCount.Name = "numUpDwnDtCount";
            this.numUpDwnDtCount.ValueChanged += new System.EventHandler(this.numUpDwnDtCount_ValueChanged);
            // 
            // CZGDTListForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.dtGrdVwDTList);
            this.Controls.Add(this.numUpDwnDtCount);
            this.Controls.Add(this.toolStrip1);
            this.Name = "CZGDTListForm";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwDTList)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDwnDtCount)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
