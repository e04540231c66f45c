/*
 * Lets the user edit the list of calculated measurings in a grid bound to
 * CalculatedMeasuringsViewModel items, plus the interval at which they are calculated.
 * OnInitalizing must run before any update: it hands CZGConfig and the command manager to the view
 * model, binds or hides the version-dependent columns, fills the unit combo and prepares the
 * formula grammar. Each OnUpdatingView rebuilds the grid from the view model, then restores the
 * selection, scroll position and current cell that CellValidating and KeyUp recorded. Toolbar
 * actions forward to view model commands. Copy keeps the selected configuration objects in
 * calcMeasurings and paste inserts them through a CzgCommand; with nothing copied, paste puts
 * clipboard text into a few text columns instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGForms.ViewModels;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.LZG2;
using Melrevio.CzgServices.TransactionService;
using Irony;
using Irony.Parsing;
using Melrevio.Common;

namespace Melrevio.CZGForms.Views
{
	public partial class CalculatedMeasuringsView : CzgDocumentView2, ICalculatedMeasuringsView
	{
		/// <summary>
		/// Created in the constructor, but it has no configuration until OnInitalizing sets
		/// CzgConfig, and it loses it again in OnUninitalizing.
		/// </summary>
		private readonly CalculatedMeasuringsViewModel _viewModel;
		/// <summary>
		/// First visible row and column, recorded by CellValidating; OnUpdatingView scrolls back to
		/// them once and then resets them to -1, which means nothing to restore.
		/// </summary>
		private int scrollRowIndex = -1;
		private int scrollColumnIndex = -1;
		/// <summary>
		/// Cell recorded by CellValidating and KeyUp; OnUpdatingView makes it current again only
		/// when no whole row is selected, then resets both values to -1.
		/// </summary>
		private int lastSelectedCellRowIndex = -1;
		private int lastSelectedCellColumnIndex = -1;
		/// <summary>
		/// Created in the constructor, disposed and set to null in OnUninitalizing, and created
		/// again in OnInitalizing when it is null.
		/// </summary>
		private CalculatedMeasurandFormulaGrammar grammar;
		/// <summary>
		/// Upper limit on the number of rows; add stops there, and a buffered paste that would go
		/// past it does nothing.
		/// </summary>
		private const int maxCalcMeas = 512;
		/// <summary>
		/// Buffer filled by the copy menu with configuration objects in ascending row order; only
		/// copy clears it, so repeated pastes insert the same items again.
		/// </summary>
		private List<CalculatedMeasuring> calcMeasurings = new List<CalculatedMeasuring>();

		/// <summary>
		/// Конструктор.
		/// </summary>
		public CalculatedMeasuringsView()
		{
			// Must come first, because the columns whose DataPropertyName is set below are created
			// inside InitializeComponent.
			InitializeComponent();
			grammar = CalculatedMeasurandFormulaGrammar.GetNewInstance();
			// Связываем колонки с ViewModel
			_viewModel = new CalculatedMeasuringsViewModel(this);
			// Property names come from expressions rather than string literals, so each column
			// stays bound to the CalculatedMeasuringItem member it names; the max value and both
			// deadband columns are bound later in OnInitalizing, depending on version.
			clmnNumber.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringsViewModel.CalculatedMeasuringItem>(e => e.Number);
			clmnMeasuringName.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringsViewModel.CalculatedMeasuringItem>(e => e.Name);
			clmnMeasuringFormula.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringsViewModel.CalculatedMeasuringItem>(e => e.Formula);
			clmnMeasuringFormat.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringsViewModel.CalculatedMeasuringItem>(e => e.OutputFormat);
			clmnMeasuringUnit.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringsViewModel.CalculatedMeasuringItem>(e => e.MeasuringUnit);
			// Combo cells hold the LZGUnit object itself as their value and show the unit name, so
			// OnUpdatingView can read a cell value as an LZGUnit.
			clmnMeasuringUnit.ValueMember = StaticReflection.GetMemberName<KeyValuePair<LZGUnit, string>>(e => e.Key);
			clmnMeasuringUnit.DisplayMember = StaticReflection.GetMemberName<KeyValuePair<LZGUnit, string>>(e => e.Value);
			clmnIsNominal.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringsViewModel.CalculatedMeasuringItem>(e => e.IsNominal);
			clmnSmoothCoeff.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringsViewModel.CalculatedMeasuringItem>(e => e.SmoothCoeff);
			clmnFPResult.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringsViewModel.CalculatedMeasuringItem>(e => e.PushToFP);
			clmnOscillography.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringsViewModel.CalculatedMeasuringItem>(e => e.Oscillography);
			// Keeps the grid to the designer columns; without this, binding the item list would
			// add a column for every public property.
			dtGrdVwCalculatedMeasurings.AutoGenerateColumns = false;
			Melrevio.Common.SetControlDoubleBuffered.SetDoubleBufferedValue(dtGrdVwCalculatedMeasurings, true);
		}

		/// <summary>
		/// Инициализация представления: настройка колонок и связь ViewModel с конфигурацией.
		/// </summary>
		protected override void OnInitalizing()
		{
			// DataSource is cleared before columns are rebound or hidden, so the next update binds
			// the item list again from scratch.
			base.OnInitalizing();

			dtGrdVwCalculatedMeasurings.DataSource = null;

			//Установка видимости колонок
			if (CZGConfig.CzgVersion >= "4.4.0.0")
			{
				clmnMaxValue.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringsViewModel.CalculatedMeasuringItem>(e => e.MaxValue);
				clmnDeadBand.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringsViewModel.CalculatedMeasuringItem>(e => e.DeadBandPercent);
				clmnDbAbsolute.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringsViewModel.CalculatedMeasuringItem>(e => e.DeadBandAbsolute);
			}
			else
				clmnMaxValue.Visible = clmnDeadBand.Visible = clmnDbAbsolute.Visible = false;
			clmnFPResult.Visible = CZGConfig.CzgVersion >= "4.5.0.0";
			clmnOscillography.Visible = CZGConfig.CzgVersion >= "4.5.0.2";

			_viewModel.CzgConfig = CZGConfig;
            _viewModel.CommandManager = CzgCommandManager;
			// An empty unit name is shown as a single space in the combo list.
			clmnMeasuringUnit.DataSource = CZGConfig.LZGConfig.UnitList
				.Select(item => new KeyValuePair<LZGUnit, string>(item, item.Name == "" ? " " : item.Name)).ToList();

			// InitParser must run before ValidateFormula or CellValidating call IsFormulaGood.
			if (grammar == null)
				grammar = CalculatedMeasurandFormulaGrammar.GetNewInstance();
			grammar.InitParser();
		}

		/// <summary>
		/// Отвязывает представление от конфигурации.
		/// </summary>
		protected override void OnUninitalizing()
		{
			// After this, handlers that read CZGConfig must not run until OnInitalizing is called
			// again.
			_viewModel.CzgConfig = null;
            _viewModel.CommandManager = null;
			// The grammar is released here and created again in OnInitalizing, so the view
			// can be initialised again after this.
			grammar?.Dispose();
			grammar = null;
			base.OnUninitalizing();
		}

		/// <summary>
		/// Вызывается если модель данных обновилась
		/// </summary>
		protected override void OnUpdatingView()
		{
			// The view model is updated first, and the selection it holds is saved before
			// DataSource is replaced, because rebinding the grid replaces its selected rows.
			base.OnUpdatingView();

			// Обновление ViewModel
			_viewModel.Update();

			// Бэкап текущего выделения полей чтобы восстановить после обновления
			var selectedMeasurungs = _viewModel.SelectedCalculatedMeasurings;

			//Отмена текущего редактирования ячейки
			if (dtGrdVwCalculatedMeasurings.IsCurrentCellInEditMode)
			{
				// CancelEdit throws away the text still being typed, and EndEdit then closes the
				// editor, so the rebinding below does not commit a stale value into a row.
				dtGrdVwCalculatedMeasurings.CancelEdit();
				dtGrdVwCalculatedMeasurings.EndEdit();
			}

			// Обновление данных датагрида
			int prevScrollRowIndex = scrollRowIndex;
			// ToList binds a snapshot, so the grid shows the items as they were at this update.
			dtGrdVwCalculatedMeasurings.DataSource =
				_viewModel.CalculatedMeasuringItems.ToList();
			// The scroll position is applied here as well, straight after rebinding, and again
			// below once the rows have been reconfigured.
			if (prevScrollRowIndex >= 0 && dtGrdVwCalculatedMeasurings.FirstDisplayedScrollingRowIndex != prevScrollRowIndex)
				dtGrdVwCalculatedMeasurings.FirstDisplayedScrollingRowIndex = prevScrollRowIndex;

			for (int i = 0; i < dtGrdVwCalculatedMeasurings.RowCount; i++)
			{
				// Rows whose unit cell does not hold an LZGUnit keep whatever ReadOnly state they
				// had.
				var selectedItem = dtGrdVwCalculatedMeasurings[clmnMeasuringUnit.Index, i].Value;
				LZGUnit unit = selectedItem as LZGUnit;
				if (unit == null)
					continue;
				// The loop starts at the format column, so number, name, nominal, unit and formula
				// (columns 0 to 4 in the designer order) keep their ReadOnly state. For a Hz row,
				// format through deadband are read-only, while FP result and oscillography can be
				// edited; for any other unit it is the reverse, except that oscillography stays
				// editable.
				for (int j = clmnMeasuringFormat.Index; j < dtGrdVwCalculatedMeasurings.ColumnCount; j++)
				{
					//если выбрали напряжение, fp-чек не trueable
					bool setReadonly = true;
					// Frequency rows may set only the FP-result and oscillography flags; every
					// other unit may set only the oscillography flag. Columns left of clmnFPResult
					// are editable only for the other units.
					if (unit.Unit == Unit.Hz)
						setReadonly = j < clmnFPResult.Index;
					else
						setReadonly = !(j < clmnFPResult.Index || j == clmnOscillography.Index);
					dtGrdVwCalculatedMeasurings[j, i].ReadOnly = setReadonly;
				}
			}

			// Восстановление выделения с учётом обновления данных
			_viewModel.SelectedCalculatedMeasurings = selectedMeasurungs;

            // Grid row N is taken to show CalculatedMeasuringList[N]; the row is selected again if
            // it was selected before the update.
            foreach (var calculatedMeasuring in CZGConfig.CalculatedMeasuringList)
            {
                dtGrdVwCalculatedMeasurings.Rows[calculatedMeasuring.Index].Selected = selectedMeasurungs.Contains(calculatedMeasuring);

                // A non-frequency row whose FP result cell is true has that cell reset to false,
                // to match the read-only rule set above.
                if (calculatedMeasuring.MeasuringUnit.Unit != Unit.Hz
                    && (bool)dtGrdVwCalculatedMeasurings.Rows[calculatedMeasuring.Index].Cells[clmnFPResult.Index].Value)
                {
                    dtGrdVwCalculatedMeasurings.Rows[calculatedMeasuring.Index].Cells[clmnFPResult.Index].Value = false;
                }
            }

			// Восстановление предыдущего скроллинга
			if (scrollRowIndex >= 0 && scrollRowIndex < dtGrdVwCalculatedMeasurings.Rows.Cast<DataGridViewRow>().Count(x => x.Visible))
			{
				dtGrdVwCalculatedMeasurings.FirstDisplayedScrollingRowIndex = scrollRowIndex;
				scrollRowIndex = -1;
			}
			// Each saved value is cleared after use, so later updates leave scrolling to the user.
			if (scrollColumnIndex >= 0)
			{
				dtGrdVwCalculatedMeasurings.FirstDisplayedScrollingColumnIndex = scrollColumnIndex;
				scrollColumnIndex = -1;
			}
			//Ставим курсор в правильное положение, после InitialConfiguration. Иначе курсор встает в [0,0], а текущая ячейка селектится [-1,-1].
			if (dtGrdVwCalculatedMeasurings.SelectedRows.Count == 0 && lastSelectedCellRowIndex < dtGrdVwCalculatedMeasurings.Rows.Count
				&& lastSelectedCellRowIndex >= 0 && lastSelectedCellColumnIndex >= 0)
			{
				dtGrdVwCalculatedMeasurings.CurrentCell = dtGrdVwCalculatedMeasurings[lastSelectedCellColumnIndex, lastSelectedCellRowIndex];
				lastSelectedCellRowIndex = -1;
				lastSelectedCellColumnIndex = -1;
			}
			// Обновление интервала
			UpdateCalcMeasuringSettings();
			// Runs after the per-cell ReadOnly loop, so permission rules for whole columns are
			// applied to grid state that is already final.
			ApplyUserPermissions();
			Melrevio.Common.Common.SetCellBackColor(dtGrdVwCalculatedMeasurings);
		}

		public void RequestUpdateCalculatedMeasuringView(int index)
		{
		}

		/// <summary>
		/// Проверяет все формулы. Если с формулой что-то не так, ячейке назначается текст ошибки.
		/// </summary>
		private void ValidateFormula()
		{
			// Checks every row against the current chain count; a null cell is checked as an empty
			// formula, and only the first log message and its column are shown in the error text.
			int formulaIndex = clmnMeasuringFormula.Index;
			for (int i = 0; i < dtGrdVwCalculatedMeasurings.Rows.Count; i++)
			{
				string formula = (string)(dtGrdVwCalculatedMeasurings[formulaIndex, i].Value) ?? string.Empty;
				LogMessageList logList;
				ParseTree tree;
				if (!grammar.IsFormulaGood(formula, out logList, out tree, CZGConfig.ChainList.Count))
					dtGrdVwCalculatedMeasurings[formulaIndex, i].ErrorText =
						string.Format(System.Globalization.CultureInfo.CurrentCulture, Melrevio.CZGForms.Properties.Resources.CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_DataBindingComplete_Ошибка_в_формуле___0__Позиция_в_строке___1_, logList[0].Message, logList[0].Location.Column);
				else
					dtGrdVwCalculatedMeasurings[formulaIndex, i].ErrorText = string.Empty;
			}
		}

		/// <summary>
		/// По нажатию кнопки + добавляет строку.
		/// </summary>
		private void actAddCalculatedMeasuring_Execute(object sender, EventArgs e)
		{
			// Лимит вычисляемых измерений не должен быть больше maxCalcMeas
			if (dtGrdVwCalculatedMeasurings.Rows.Count >= maxCalcMeas)
				return;
			// Добавление строки
			_viewModel.InsertCalculatedMeasuringCommand.Execute();
		}

		/// <summary>
		/// Своя отмена действия, если оно неактивно.
		/// </summary>
		private void action_BeforeExecute(object sender, CancelEventArgs e)
		{
			// Calls the Update handler right before running, so Enabled reflects the current
			// selection, and cancels the run when the action turns out to be disabled; only the
			// remove action uses this.
			Crad.Windows.Forms.Actions.Action Action = (Crad.Windows.Forms.Actions.Action)sender;
			Action.DoUpdate();
			if (!Action.Enabled)
				e.Cancel = true;
		}

		private void actRemoveCalculatedMeasurings_Update(object sender, EventArgs e)
		{
			// Enabled simply mirrors the view model command, and the Update handlers are the only
			// place the toolbar state is refreshed from it.
			Crad.Windows.Forms.Actions.Action Action = (Crad.Windows.Forms.Actions.Action)sender;
			Action.Enabled = _viewModel.RemoveSelectedCalculatedMeasuringsCommand.Enabled;
		}

		private void actRemoveCalculatedMeasurings_Execute(object sender, EventArgs e)
		{
			_viewModel.RemoveSelectedCalculatedMeasuringsCommand.Execute();
		}

		private void dtGrdVwCalculatedMeasurings_SelectionChanged(object sender, EventArgs e)
		{
			if (IsUpdating || (CZGConfig == null || CZGConfig.CalculatedMeasuringList == null))
				return;
            // Each selected row index is used directly as an index into CalculatedMeasuringList.
            // The handler does nothing while the view is updating or has no configuration, so
            // selection changes caused by rebinding do not overwrite the view model's selection.
            _viewModel.SelectedCalculatedMeasurings =
				dtGrdVwCalculatedMeasurings.SelectedRows.Cast<DataGridViewRow>()
				.Select(item => item.Index).Select(item => CZGConfig.CalculatedMeasuringList[item])
				.ToArray();
		}

		private void actMoveMeasuringsUp_Update(object sender, EventArgs e)
		{
			Crad.Windows.Forms.Actions.Action Action = (Crad.Windows.Forms.Actions.Action)sender;
			Action.Enabled = _viewModel.MoveSelectedMeasuringsUp.Enabled;
		}

		private void actMoveMeasuringsUp_Execute(object sender, EventArgs e)
		{
			_viewModel.MoveSelectedMeasuringsUp.Execute();
		}

		private void actMoveMeasuringDown_Update(object sender, EventArgs e)
		{
			Crad.Windows.Forms.Actions.Action Action = (Crad.Windows.Forms.Actions.Action)sender;
			Action.Enabled = _viewModel.MoveSelectedMeasuringsDown.Enabled;
		}

		private void actMoveMeasuringDown_Execute(object sender, EventArgs e)
		{
			_viewModel.MoveSelectedMeasuringsDown.Execute();
		}

		private void buttonHelp_Click(object sender, EventArgs e)
		{
			string ProgramPath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			string fileName = Melrevio.Common.ResourceHelper.GetParameter(Melrevio.Common.CommonParamType.Language).ToString() == "ru"
				? ProgramPath + "\\Help\\Functions in formulas.htm"
				: ProgramPath + "\\Help\\Functions in formulasEn.htm";
			if (System.IO.File.Exists(fileName))
			{
				fileName = "file://" + fileName;
				System.Diagnostics.Process.Start(fileName);
			}
			else
				Melrevio.Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_Main_FileNotFound, new[] { fileName });
		}

		/// <summary>
		/// Валидация ячеек для их разных типов вычисляемых измерений.
		/// </summary>
		private void dtGrdVwCalculatedMeasurings_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			// Values from non-text columns give null here, so the checks that test text != null
			// are skipped for them.
			string text = e.FormattedValue as string;
			if (e.ColumnIndex == clmnMeasuringFormula.Index)
			{
				LogMessageList logList;
				ParseTree tree;
				// A bad formula only gets error text, and the value is still committed; a good
				// formula clears earlier error text.
				if (text != null && !grammar.IsFormulaGood(text, out logList, out tree, CZGConfig.ChainList.Count))
				{
					dtGrdVwCalculatedMeasurings[e.ColumnIndex, e.RowIndex].ErrorText = Melrevio.CZGForms.Properties.Resources.CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_CellValidating_Ошибка_в_формуле__
						+ logList[0].Message + Melrevio.CZGForms.Properties.Resources.CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_CellValidating__Позиция_в_строке__
						+ logList[0].Location.Column;
				}
				else
				{
					dtGrdVwCalculatedMeasurings[e.ColumnIndex, e.RowIndex].ErrorText = string.Empty;
				}
			}
			else if (e.ColumnIndex == clmnSmoothCoeff.Index)
			{
				double dbl;
				// If the smoothing coefficient cannot be parsed or fails CheckSmoothCoef,
				// CancelEdit puts back the previous value instead of blocking the user in the
				// cell.
				if (text != null
					&& (!DataParser.TryParseDouble(text, out dbl)
					|| !CalcMeasCheckers.CheckSmoothCoef(text)))
					dtGrdVwCalculatedMeasurings.CancelEdit();
			}
			else if (e.ColumnIndex == clmnMaxValue.Index)
			{
				// Max value and absolute deadband are checked through FormattedValue.ToString(),
				// so they are checked even when the value is not a string.
				if (!CalcMeasCheckers.CheckMaxValue(e.FormattedValue.ToString()))
					dtGrdVwCalculatedMeasurings.CancelEdit();
			}
			else if(e.ColumnIndex == clmnDeadBand.Index)
			{
				if (text != null && !CalcMeasCheckers.CheckDeadBand(text))
					dtGrdVwCalculatedMeasurings.CancelEdit();
			}
			else if (e.ColumnIndex == clmnDbAbsolute.Index)
			{
				if (!CalcMeasCheckers.CheckDeadBandAbsolute(e.FormattedValue.ToString()))
					dtGrdVwCalculatedMeasurings.CancelEdit();
			}

			// The position is recorded on every validation, including leaving a cell without
			// editing it, so the update that follows a commit returns to this cell and scroll
			// offset.
			lastSelectedCellRowIndex = e.RowIndex;
			lastSelectedCellColumnIndex = e.ColumnIndex;
			scrollRowIndex = dtGrdVwCalculatedMeasurings.FirstDisplayedScrollingRowIndex;
			scrollColumnIndex = dtGrdVwCalculatedMeasurings.FirstDisplayedScrollingColumnIndex;
			CanWriteSettings = !e.Cancel;
		}

		/// <summary>
		/// Обновление представления.
		/// </summary>
		private void dtGrdVwCalculatedMeasurings_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
		{
			// Every rebinding checks all formulas again, so the error marks stay correct after an
			// update or a paste.
			ValidateFormula();
		}

		/// <summary>
		/// Обработка парсинга формул.
		/// </summary>

		private void dtGrdVwCalculatedMeasurings_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
		{
			if (e.ColumnIndex == clmnMeasuringFormula.Index)
			{
				// A formula is stored trimmed, and null is stored as an empty string.
				e.Value = ((string)(e.Value) ?? string.Empty).Trim();
				e.ParsingApplied = true;
			}
			else if (e.ColumnIndex == clmnSmoothCoeff.Index || e.ColumnIndex == clmnDeadBand.Index)
			{
				double dbl;
				// Smoothing and percentage deadband are stored as double; if parsing fails the
				// edit is cancelled, so the old value stays.
				if (DataParser.TryParseDouble((e.Value ?? String.Empty).ToString(), out dbl))
				{
					e.Value = dbl;
					e.ParsingApplied = true;
				}
				else
					dtGrdVwCalculatedMeasurings.CancelEdit();
			}
			else if (e.ColumnIndex == clmnMaxValue.Index || e.ColumnIndex == clmnDbAbsolute.Index)
			{
				float flt;
				// Max value and absolute deadband are stored as float; if parsing fails
				// ParsingApplied stays false, the grid's own conversion runs, and a
				// FormatException from it reaches DataError.
				if (DataParser.TryParseFloat((e.Value ?? String.Empty).ToString(), out flt))
				{
					e.Value = flt;
					e.ParsingApplied = true;
				}
			}
		}

		//Копирует выделение в буфер обмена.
		private void tlStrMenuItemCopy_Click(object sender, EventArgs e)
		{
			// With no whole rows selected, the cell text goes to the clipboard and the buffer
			// stays empty. Otherwise the buffer gets configuration objects sorted by row:
			// selecting row 5 and then row 2 gives [item 2, item 5].
			calcMeasurings.Clear();
			List<int> SelectRow = dtGrdVwCalculatedMeasurings.SelectedRows.OfType<DataGridViewRow>().Select(x => x.Index).ToList();
			if (!SelectRow.Any()) ClipboardToDataGridViewInserter.CopyCellsToClipBoard(dtGrdVwCalculatedMeasurings);
			SelectRow.Sort();
			calcMeasurings = SelectRow.Select(x => CZGConfig.CalculatedMeasuringList[x]).ToList();
		}

		//Вставляет текст из буфера обмена в выделенные ячейки
		private void actPasteCalcMeas_Execute(object sender, EventArgs e)
		{
			// -1 when there is no current cell. Text paste is allowed into column 1, formula,
			// format and smoothing coefficient.
			int ColumnIndex = dtGrdVwCalculatedMeasurings.CurrentCell?.ColumnIndex ?? (-1);
			bool IsPasteColumn = ColumnIndex.In(1, clmnMeasuringFormula.Index, clmnMeasuringFormat.Index, clmnSmoothCoeff.Index);
			if (calcMeasurings?.Any() != true && !IsPasteColumn) return;
			int CurrentMeasurandCount = calcMeasurings?.Count ?? (0);
			// Example: with 510 rows and 3 buffered items, 513 is more than 512, so nothing is
			// pasted.
			if (CurrentMeasurandCount > 0 && CurrentMeasurandCount + CZGConfig.CalculatedMeasuringList.Count > maxCalcMeas) return;
			Cursor = Cursors.WaitCursor;
			// Changes to the list are batched around the command, and the batch is ended before
			// the grid is refreshed below.
			CZGConfig.CalculatedMeasuringList.BeginBatchChanging();
			// Buffered items are inserted after the lowest selected row, capped at the list count.
			// Selected cells in rows 3 and 7 give RowIndex 7 and insertion at 8; with no
			// selection, they are inserted after the end.
			int RowIndex = dtGrdVwCalculatedMeasurings.SelectedCells.Count == 0 ? CZGConfig.CalculatedMeasuringList.Count
				: Math.Min(dtGrdVwCalculatedMeasurings.SelectedCells.OfType<DataGridViewCell>().Select(x => x.RowIndex).Max(), CZGConfig.CalculatedMeasuringList.Count);
			CzgCommand command = new CzgCommand(Melrevio.CZGForms.Properties.Resources.ClipboardToDataGridViewInserter_InsertCellsFromClipBoard_Вставка_значений)
			{
				Action = () =>
				{
					if (calcMeasurings.Any())
					{
						_viewModel.PasteCalcMeasures(calcMeasurings, RowIndex + 1);
					}
					else
					{
						if (ColumnIndex < 0) return;
						// The clipboard helper is given CellEndEdit as a callback for the cells it
						// fills.
						if (IsPasteColumn) ClipboardToDataGridViewInserter.InsertNamesFromClipBoard(dtGrdVwCalculatedMeasurings, dtGrdVwCalculatedMeasurings_CellEndEdit, ColumnIndex, true, true, ColumnIndex != 1, 1, null, null, null);
						// Formulas pasted as text skip CellValidating, so they are checked here.
						if (ColumnIndex == clmnMeasuringFormula.Index) ValidateFormula();
					}
				}
			};
			ExecuteCommand(command);
			CZGConfig.CalculatedMeasuringList.EndBatchChanging();
			Cursor = Cursors.Default;

			dtGrdVwCalculatedMeasurings.EndEdit();
			dtGrdVwCalculatedMeasurings.Refresh();
			// After the refresh, the cell at the current column and the insertion row is selected.
			if (ColumnIndex == -1 || RowIndex == -1) return;
			dtGrdVwCalculatedMeasurings[ColumnIndex, RowIndex].Selected = true;
		}

		//Убирает отрицательные значения в ячейках
		private void dtGrdVwCalculatedMeasurings_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0) return;
			DataGridView dgv = (DataGridView)sender;
			if (e.ColumnIndex != clmnSmoothCoeff.Index) return;
			DataGridViewCell cell = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex];
			// A negative smoothing coefficient becomes 1, for example -0.5 becomes 1. A null value
			// converts to 0, so it is left unchanged.
			if (Convert.ToDouble(cell.Value) < 0) cell.Value = 1;
		}

		//Права пользователя
		protected override void ApplyUserPermissions()
		{
			base.ApplyUserPermissions();
			if (IsInArmOrArmLAPNU)
			{
				if (CZGConfig != null && CZGConfig.CzgVersion >= "4.4.0.0")
				{
					DataGridViewColumn[] ctlLeaveVisible = {clmnNumber, clmnMeasuringName, clmnMaxValue, clmnDeadBand, clmnDbAbsolute};
					clmnMeasuringName.ReadOnly = true;
					toolStrip1.Visible = false;
					buttonHelp.Visible = false;
					for (int i = 0; i < dtGrdVwCalculatedMeasurings.ColumnCount; i++)
					{
						var col = dtGrdVwCalculatedMeasurings.Columns[i];
						col.Visible = col.In(ctlLeaveVisible);
					}
				}
				else
				{
					Visible = false;
				}
			}
			else
			{
				// Without the All, Full or Pro generator version, every column except max value
				// and the two deadband columns becomes read-only, and the unit column is greyed to
				// show it.
				bool CanModify = (IsAllGeneratorVersion || IsFullGeneratorVersion || IsProGeneratorVersion);
				if (!CanModify)
				{
					DataGridViewColumn[] Allow = { clmnMaxValue, clmnDeadBand, clmnDbAbsolute };
					for (int i = 0; i < dtGrdVwCalculatedMeasurings.ColumnCount; i++)
					{
						var col = dtGrdVwCalculatedMeasurings.Columns[i];
						col.ReadOnly = !col.In(Allow);
					}
					clmnMeasuringUnit.ReadOnly = true;
					clmnMeasuringUnit.DefaultCellStyle.BackColor = SystemColors.Control;
				}
			}
			// This last assignment decides whether the toolbar and the paste action are shown and
			// enabled in every branch: they are only for the All or Full generator version.
			toolStrip1.Enabled = actPasteCalcMeas.Visible = actPasteCalcMeas.Enabled = toolStrip1.Visible = IsAllGeneratorVersion || IsFullGeneratorVersion;
		}

		private void dtGrdVwCalculatedMeasurings_KeyUp(object sender, KeyEventArgs e)
		{
			// Space on an editable checkbox cell (FP result or any column after it) flips the
			// value and commits it straight away, recording the cell so the following update
			// returns to it.
			if (dtGrdVwCalculatedMeasurings.CurrentCell != null && dtGrdVwCalculatedMeasurings.CurrentCell.ColumnIndex >= clmnFPResult.Index && e.KeyCode == Keys.Space && !dtGrdVwCalculatedMeasurings.CurrentCell.ReadOnly)
			{
				lastSelectedCellRowIndex = dtGrdVwCalculatedMeasurings.CurrentCell.RowIndex;
				lastSelectedCellColumnIndex = dtGrdVwCalculatedMeasurings.CurrentCell.ColumnIndex;
				dtGrdVwCalculatedMeasurings.CurrentCell.Value = !(bool)dtGrdVwCalculatedMeasurings.CurrentCell.Value;
				dtGrdVwCalculatedMeasurings.EndEdit();
			}
		}

		private void dtGrdVwCalculatedMeasurings_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			// A FormatException in these three columns means the float or double conversion
			// failed; the edit is cancelled and a message explains the allowed values.
			if (e.ColumnIndex == clmnDeadBand.Index && e.Exception is System.FormatException)
			{
				//закрываем ячейку
				dtGrdVwCalculatedMeasurings.CancelEdit();
				Melrevio.Common.Common.ShowError(Melrevio.CZGForms.Properties.Resources.CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_CellValidating_Percentage_Deadband_Value_should_be_non_negative_floating_point_number);
			}
			else if (e.ColumnIndex == clmnMaxValue.Index && e.Exception is System.FormatException)
			{
				dtGrdVwCalculatedMeasurings.CancelEdit();
				Melrevio.Common.Common.ShowError(Melrevio.CZGForms.Properties.Resources.CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_CellValidating_The_maximum_value_should_be_non_negative_floating_point_number);
			}
			else if (e.ColumnIndex == clmnDbAbsolute.Index && e.Exception is System.FormatException)
			{
				dtGrdVwCalculatedMeasurings.CancelEdit();
				Melrevio.Common.Common.ShowError(Melrevio.CZGForms.Properties.Resources.CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_CellValidating_Deadband_Value_must_be_positive_number);
			}
		}

		//Интервал

		//Интервал расчетных измерений. Значение выравнивается по шагу
		private void udCalcMeasuringInterval_ValueChanged(object sender, EventArgs e)
		{
			NumericUpDown numericUpDown = (NumericUpDown)sender;
			// The value is snapped to the step grid that starts at Minimum. With Minimum 100 and
			// step 50, 170 gives round(1.4)=1, so 150. Decimal rounding goes to even: 175 gives
			// 1.5, rounded to 2, so 200, and 125 gives 0.5, rounded to 0, so 100. Setting Value
			// raises this event again with an aligned value, and only that second call writes to
			// the configuration.
			if ((numericUpDown.Value - numericUpDown.Minimum) % numericUpDown.Increment != 0)
			{
				numericUpDown.Value = Math.Round((numericUpDown.Value - numericUpDown.Minimum) / numericUpDown.Increment) * numericUpDown.Increment + (numericUpDown.Minimum);
			}
			else
			{
				ChangeCalcMeasuringInterval((int)numericUpDown.Value);
			}
		}

		private void ChangeCalcMeasuringInterval(int newValue)
		{
			// When the value equals the configuration, no command is created, so the Value set by
			// UpdateCalcMeasuringSettings does not record an edit.
			if (newValue == CZGConfig.Soft.CalcMeasurands) return;
			ExecuteCommand(Melrevio.CZGForms.Properties.Resources.TerminalSettingsView2_CalcMeasurandsEditing).Action(() => { CZGConfig.Soft.CalcMeasurands = newValue; });
		}

		/// <summary>
		/// Затычка от нажатия вручную числа "-".
		/// </summary>
		private void udCalcMeasuringInterval_Validating(object sender, CancelEventArgs e)
		{
			NumericUpDown nud = (NumericUpDown)sender;
			// A minus sign or blank text is replaced with the last accepted Value.
			if (nud.Text.IndexOf('-') >= 0 || String.IsNullOrEmpty(nud.Text.Trim()))
				nud.Text = nud.Value.ToString();
		}

		/// <summary>
		/// Если ввели "-", убираем их тз строки ввода.
		/// </summary>
		private void udCalcMeasuringInterval_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Setting the key to '\0' drops a typed minus sign before it reaches the text box.
			if (e.KeyChar == '-')
				e.KeyChar = '\0';
		}

		/// <summary>
		/// Обновляет настройки интервала.
		/// </summary>
		private void UpdateCalcMeasuringSettings()
		{
			bool Enab = CZGConfig.Versions[CZGVersionType.CZG] >= "4.1.0.0" && CZGConfig.Versions[CZGVersionType.CZG] >= "4.5.0.0"
				&& (IsAllGeneratorVersion || IsFullGeneratorVersion);
			LzgLimitRange limit = CZGConfig.LZGConfig.LimitsList["Soft_CalcMeasurands_0"] as LzgLimitRange;
			if (limit == null) Enab = false;
			udCalcMeasuringInterval.Enabled = Enab;
			if (!Enab) return;
			// Bounds and step come from the limit first, so the configured value can then be
			// assigned; NumericUpDown throws when Value is outside Minimum..Maximum.
			udCalcMeasuringInterval.Minimum = (int)limit.Min;
			udCalcMeasuringInterval.Maximum = (int)limit.Max;
			udCalcMeasuringInterval.Increment = (int)limit.Step;
			udCalcMeasuringInterval.Value = CZGConfig.Soft.CalcMeasurands;
		}

		private void actAddCalculatedMeasuring_Update(object sender, EventArgs e)
		{
			// Reads the configuration list count, while the Execute handler checks the grid row
			// count.
			actAddCalculatedMeasuring.Enabled = CZGConfig.CalculatedMeasuringList.Count < maxCalcMeas;
		}

		private void dtGrdVwCalculatedMeasurings_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
		{
			//[e.RowIndex = -1] - клик по заголовку колонок - меню не показываем.
			//[e.ColumnIndex = -1. RowIndex > -1] - клик по левому заголовку - или понаращиваем форму или снимаем старую селекцию.
			if (dtGrdVwCalculatedMeasurings.ContextMenuStrip == null) dtGrdVwCalculatedMeasurings.ContextMenuStrip = contextMenuCalculatedMeasurings;
			if (e.Button == MouseButtons.Right)
			{
				if (e.RowIndex == -1)
				{
					// A right-click on the column header row shows no menu.
					dtGrdVwCalculatedMeasurings.ContextMenuStrip = null;
				}
				else
				{
					// выделена одна ячейка и одна строка или выделенно две и более строки, то запрешаем копировать по правому клику
					List<int> ColumnSelect = dtGrdVwCalculatedMeasurings.SelectedCells.OfType<DataGridViewCell>().Select(x => x.ColumnIndex).Distinct().ToList();
					// Counts whole selected rows, which differs from selected cells.
					int CountRowSelected = CountSelectedRowDataGridView(dtGrdVwCalculatedMeasurings);
					if (e.ColumnIndex == -1)
					{
						// On the row header, no selected rows clears the current cell and selects
						// the clicked row, and one selected row moves the selection to the clicked
						// row. With two or more, the selection is kept, and the menu is removed
						// when the clicked row is not among them.
						switch (CountRowSelected)
						{
							case 0:
								dtGrdVwCalculatedMeasurings.CurrentCell = null;
								dtGrdVwCalculatedMeasurings.Rows[e.RowIndex].Selected = true;
								break;
							case 1:
								foreach (DataGridViewRow row in dtGrdVwCalculatedMeasurings.Rows) row.Selected = false;
								dtGrdVwCalculatedMeasurings.Rows[e.RowIndex].Selected = true;
								break;
						}
						if (!dtGrdVwCalculatedMeasurings.Rows[e.RowIndex].Selected) dtGrdVwCalculatedMeasurings.ContextMenuStrip = null;
					}
					else
					{
						//выделена одна ячейка и одна строка или выделенно две и более строки
						if (CheckColumnOpenContextMenuStrip(e.ColumnIndex) && CountRowSelected == 0 || ColumnSelect.Count > 1 && CountRowSelected == 0)
							dtGrdVwCalculatedMeasurings.ContextMenuStrip = null;
					}
				}
			}
		}

		/// <summary> Вычисляем кол-во выделенных строк </summary>
		private int CountSelectedRowDataGridView(DataGridView dt)
		{
			// Walks every row rather than SelectedRows and counts those whose Selected flag is
			// set.
			int TotalSelectRow = 0;
			foreach (var row in dt.Rows)
			{
				if (row is DataGridViewRow _row && _row.Selected) TotalSelectRow++;
			}
			return TotalSelectRow;
		}

		/// <summary> Проверяем колонки, с которых контекстное меню запрещено при отсутствии выделенных строк </summary>
		private bool CheckColumnOpenContextMenuStrip(int e)
		{
			// These three columns allow the context menu only when whole rows are selected.
			return e == clmnNumber.Index || e == clmnIsNominal.Index || e == clmnMeasuringUnit.Index;
		}

		/// <summary>
		/// Освобождает все используемые ресурсы.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The grammar is disposed as well, in case the view is disposed while still
				// initialised.
				components?.Dispose();
				grammar?.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
