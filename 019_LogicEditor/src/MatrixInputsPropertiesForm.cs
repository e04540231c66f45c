/*
 * Shows a dialog that edits the inputs of a matrix logic block in a three-column grid of number,
 * label and name. The MatrixInputs setter fills the grid from the block, sizes the form and
 * columns, and saves the loaded labels and names. Users can then type, insert, delete or re-count
 * rows, and the cell handlers clean up and check the values as they are entered. Only
 * buttonOK_Click writes back to the block. It updates only the rows that changed, adds the new
 * rows and removes the connectors queued in _deletedConnectors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Syrotec.AltFXtension;

using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.Properties;

using Melrevio.Common;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;


namespace LogicEditor
{
	public class MatrixInputsPropertiesForm : Views.LogicElementPropertiesViews.BaseElementLabelsPropertiesForm
	{
		#region fields
		/// <summary>
		/// Column positions in dataGridViewInputs, in the order InitializeComponent adds the
		/// columns: 0 is the number, 1 the label, 2 the name.
		/// </summary>
		private const int OutputNumberIndex = 0;

		private const int OutputLabelIndex = 1;

		private const int OutputNameIndex = 2;

		/// <summary>
		/// Connectors whose rows were removed by the user or by lowering the count; they are
		/// removed from the block only in buttonOK_Click.
		/// </summary>
		private readonly List<BlockConnector> _deletedConnectors = new();

		private MatrixInputs _matrixInputs;

		/// <summary>
		/// True while the setter fills the grid, so the RowsAdded and ValueChanged handlers do not
		/// renumber rows or add and remove them during loading.
		/// </summary>
		private bool _initData;

		private bool _readOnly;

		/// <summary>
		/// Snapshot of labels and names at load time, indexed by row; stays null when the block has
		/// no inputs, and then every row counts as changed on OK.
		/// </summary>
		private List<string> labels;

		private List<string> names;
		#endregion fields

		/// <summary>
		/// Set by the caller; while null, the name-length check and the read-only name formatting
		/// are skipped.
		/// </summary>
		public CzgConfig2 CZGConfig;

		#region constructor
		public MatrixInputsPropertiesForm()
		{
			InitializeComponent();
			// Runs before ReadOnly can be set, so at this point only the application form mode
			// decides what is editable.
			UpdateOperationsEnabled();
			DataGridViewInputs = dataGridViewInputs;
			// Tells CellParsing which column holds labels.
			_labelColumnIndex = 1;
		}
		#endregion constructor

		#region properties
		/// <summary>
		/// Логический блок, который надо редактировать
		/// </summary>
		public MatrixInputs MatrixInputs
		{
			get => _matrixInputs;
			set
			{
				// A second non-null assignment throws, but assigning null keeps the field null and
				// allows a later assignment.
				if (_matrixInputs != null)
					throw new InvalidOperationException("Форма предназначена для единичной инициализации");

				_matrixInputs = value;
				if (_matrixInputs == null) return;

				var isFlexMatrix = _matrixInputs is FlexMatrixInputs;
				_initData = true;

				// заполняем таблицу сигналов
				var numInput = 1;
				foreach (var input in _matrixInputs.Inputs)
				{
					var indxRow = dataGridViewInputs.Rows.Add(
						numInput++,
						((PrimConnector)input).Label,
						input.InOutName);
					// The Tag links each loaded row to its connector; rows the user adds have a
					// null Tag and become new inputs on OK.
					dataGridViewInputs.Rows[indxRow].Tag = input;
				}

				// по высоте DataGridView'a можно определить - надо ли изменить размер формы или нет
				var dataGridHeight = dataGridViewInputs.ClientSize.Height;
				var dataGridHeightTitle = dataGridHeight - dataGridViewInputs.ColumnHeadersHeight;
				// Adds the height needed for one extra row; e.g. client height 200, header 23, row
				// 22: 177 % 22 = 1, so the delta is 22 - (1 - 2) = 23.
				var dataGridHeightDelta = dataGridViewInputs.RowTemplate.Height
										  - (dataGridHeightTitle % dataGridViewInputs.RowTemplate.Height - 2);

				// добавим высоту одной строки
				Height += dataGridHeightDelta;

				// ищем максимальные длины полей и ставим ширины в зависимости от значений
				if (_matrixInputs.Inputs.Any())
				{
					// Measures text in the grid font to size the columns; the Graphics is disposed
					// at the end of the block.
					using var g = CreateGraphics();

					// Name column width is the widest name plus 2, clamped to 167..400; the label
					// column below is clamped to 100..400.
					var delta = NameColumn.Width =
									(int)Math.Min(
										Math.Max(
											_matrixInputs.Inputs.Select(
												item => g.MeasureString(item.InOutName,
																		dataGridViewInputs.Font).Width).Max() + 2,
											167f), 400f);

					delta += ColumnOutLabel.Width =
								 (int)Math.Min(
									 Math.Max(
										 _matrixInputs.Inputs.Select(
											 item => g.MeasureString(((PrimConnector)item).Label,
																	 dataGridViewInputs.Font).Width).Max() + 2,
										 100f), 400f);

					// 267 is the sum of the two minimum widths, so the form grows only by the
					// excess; e.g. widths 252 and 100 give +85.
					Width += delta - 267;

					// Saved so that buttonOK_Click can compare each row with its loaded label and
					// name.
					labels = _matrixInputs.Inputs.Select(x => ((PrimConnector)x).Label).ToList();
					names = _matrixInputs.Inputs.Select(x => x.InOutName).ToList();
				}

				// инициализация строки меток
				textBoxLabelsString.Text = _matrixInputs.Labels;

				// инициализация количества входов
				numericUpDownInputsCount.Value = _matrixInputs.Inputs.Count;

				// если несколько сценариев - кэп!
				if ((int)_matrixInputs.CzgMatrix.As<CzgMatrix2>()
								 .Maybe(x => x.Owner)
								 .Maybe(x => (int)x.ConfigType, 0) >= 5)
				{
					toolStripMenuItemInsertBeforeCurrent.Visible =
						toolStripMenuItemInsertAfterCurrent.Visible = false;

					IEnumerable<CzgImos2> imosList = null;

					// Rows are matched to imoses by position: the n-th imos in the filtered list
					// sets the editability of row n.
					var indxRow = 0;
					if (isFlexMatrix)
					{
						// Flex blocks use flex imoses and plain blocks use non-flex ones; CP
						// signals are excluded in both cases.
						imosList = _matrixInputs.CzgMatrix.Imoses.Cast<CzgImos2>()
												.Where(imos => imos.IsFlex && !imos.IsCPSignal);
					}
					else
					{
						imosList = _matrixInputs.CzgMatrix.Imoses.Cast<CzgImos2>()
												.Where(imos => !imos.IsFlex && !imos.IsCPSignal);
					}

					foreach (var imos in imosList)
					{
						var fsAddCel = dataGridViewInputs[OutputLabelIndex, indxRow];
						var nameCel = dataGridViewInputs[OutputNameIndex, indxRow];

						// The label and name cells are editable only when the imos allows
						// renaming, and the back colour shows which cells are locked.
						nameCel.ReadOnly = !imos.ImosNameCanBeChangedByUser;
						fsAddCel.ReadOnly = !imos.ImosNameCanBeChangedByUser;

						dataGridViewInputs[OutputLabelIndex, indxRow].Style.BackColor =
							dataGridViewInputs[OutputNameIndex, indxRow].Style.BackColor =
								dataGridViewInputs[OutputLabelIndex, indxRow].ReadOnly
									? SystemColors.Control
									: SystemColors.Window;

						// Overrides the lock above for DiscreteOut signals, whose label cell stays
						// editable.
						if (imos.DiscreteSignal?.SignalType == CzgDiscreteSignalType.DiscreteOut)
						{
							// контрольный дискрет разрешить редактировать всегда
							dataGridViewInputs[OutputLabelIndex, indxRow].ReadOnly = false;
							dataGridViewInputs[OutputLabelIndex, indxRow].Style.BackColor = SystemColors.Window;
						}

						indxRow++;
					}
				}
				else
				{
					// запрещаем само поле имени сигнала, ибо это будет имя множества входов (лучше так)
					dataGridViewInputs.Columns[NameColumn.Index].Visible = false;
				}

				// Hands the block to the base form.
				logicalElement = _matrixInputs;
				_initData = false;

				Text = isFlexMatrix ? Resources.FlexMatrixInputsName : Resources.MatrixInputsName;
				textBoxName.Text = isFlexMatrix ? Resources.FlexMatrixInputsElementName : Resources.MatrixInputsName;
			}
		}

		/// <summary>
		/// Признак того, что таблица свойств является только на чтение
		/// </summary>
		public bool ReadOnly
		{
			get => _readOnly;
			set
			{
				_readOnly = value;
				// Re-evaluates the controls; setting this after MatrixInputs makes the insert menu
				// items visible again when not read-only.
				UpdateOperationsEnabled();
			}
		}
		#endregion properties

		#region methods
		/// <summary>
		/// Обновление доступности операций в соответствии с правами на форму
		/// </summary>
		private void UpdateOperationsEnabled()
		{
			// User mode blocks adding and deleting rows and changing the count, but the grid's own
			// ReadOnly below follows only the ReadOnly property.
			var readOnly = ReadOnly || Graph.Commons.AppFormMode == FormRightsMode.User;

			dataGridViewInputs.AllowUserToAddRows = !readOnly;
			dataGridViewInputs.AllowUserToDeleteRows = !readOnly;

			numericUpDownInputsCount.Enabled = !readOnly;
			textBoxName.ReadOnly = readOnly;

			toolStripMenuItemInsertAfterCurrent.Visible =
				toolStripMenuItemInsertBeforeCurrent.Visible = !readOnly;

			dataGridViewInputs.ReadOnly = ReadOnly;
			dataGridViewInputs.Columns[0].DefaultCellStyle.BackColor = SystemColors.Control;
		}

		/// <summary>
		/// Обновление номеров выходов таблицы
		/// </summary>
		private void UpdateInputsNumbers()
		{
			// Count - 1 skips the trailing new-row placeholder; numbers are one-based.
			for (var i = 0; i < dataGridViewInputs.Rows.Count - 1; i++)
				dataGridViewInputs.Rows[i].Cells[0].Value = i + 1;
		}
		#endregion methods

		#region event handlers
		/// <summary>
		/// Добавление строки в таблицу выходов
		/// </summary>
		private void dataGridViewOutputs_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
		{
			if (!_initData)
			{
				// When typing into the placeholder commits a row, a new placeholder is added below
				// it; e.g. a new placeholder at index 4 numbers the committed row 3 as 4.
				if (e.RowIndex > 0)
					dataGridViewInputs.Rows[e.RowIndex - 1].Cells[0].Value = e.RowIndex;
			}
		}

		/// <summary>
		/// Выполняашм применение данных
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			if (_matrixInputs != null)
			{
				// Input count before the edits, used below to scale the block height.
				var endpoints = _matrixInputs.Inputs.Count;

				// применяем введенное имя
				// - при создании новый блок не имеет имени, пытаемся присвоить пользовательское имя
				_matrixInputs.Name = _matrixInputs.Name ?? textBoxName.Text.Trim();

				_matrixInputs.Labels = textBoxLabelsString.Text.Trim();

				var indxRow = 0;
				foreach (DataGridViewRow row in dataGridViewInputs.Rows)
				{
					if (!row.IsNewRow)
					{
						var connector = row.Tag as BlockConnector;

						// Rows without a connector get -1.
						var bitNumber = connector?.InOutNumber ?? -1;
						var sigLabel = row.Cells[OutputLabelIndex].Value?.ToString() ?? string.Empty;
						var sigName = row.Cells[OutputNameIndex].Value?.ToString() ?? string.Empty;

						// A row is written only if it lies beyond the snapshot or its label or
						// name differs from the loaded value.
						if (labels == null || indxRow >= labels.Count ||
							!string.Equals(labels[indxRow], sigLabel) ||
							!string.Equals(names[indxRow], sigName))
						{
							if (row.Tag == null)
							{
								// New row: added to the block with its typed label; the name cell
								// is not passed here.
								_matrixInputs.AddInput(sigLabel, -1, string.Empty, bitNumber);
							}
							else if (connector != null)
							{
								// BUG #12712: 
								// 1. #Имя выхода - дадим пользователю ввести любое имя
								connector.UpdateProperties(sigLabel, connector.BitNumber, sigName,
														   bitNumber,
														   (connector as PrimConnector)?.CzgTag as
															   CzgImos2, true);
								// 2. таки добиваемся корректного отображения имени сигнала к FSAddress
								var czgSignalView = (connector as PrimConnector)?.CzgTag as CzgImos2;
								if (czgSignalView != null)
									czgSignalView.FSAddress = sigLabel;
							}
						}
					}

					indxRow++;
				}

				// Removals run after the adds and updates, using connectors queued by row deletion
				// or count reduction.
				foreach (var deletedConnector in _deletedConnectors)
					_matrixInputs.RemoveInput(deletedConnector, true);

				// Grows the block in proportion to the added inputs; e.g. 4 inputs, bounds height
				// 80, ScaleY 1, now 6 adds 2*80/4 = 40. The height never shrinks, and a zero
				// starting count is skipped.
				if (endpoints > 0 && _matrixInputs.Inputs.Count > endpoints)
					_matrixInputs.Height = _matrixInputs.Size.Height +
										   (int)((_matrixInputs.Inputs.Count - endpoints) *
												 _matrixInputs.Bounds.Height / endpoints / _matrixInputs.ScaleY);

				// Called last, so connectors are placed against the final input count and height.
				_matrixInputs.RelocateConnectors();
			}
		}

		/// <summary>
		/// Удаление строки из таблицы выходов
		/// </summary>
		private void dataGridViewOutputs_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
		{
			var dataGridView = (DataGridView)sender;
			// Shifts the numbers of the following rows down by one; the placeholder, whose value
			// is null, is skipped.
			for (var i = e.Row.Index + 1; i < dataGridView.Rows.Count; i++)
			{
				if (dataGridView.Rows[i].Cells[0].Value != null)
					dataGridView.Rows[i].Cells[0].Value = Convert.ToInt32(dataGridView.Rows[i].Cells[0].Value) - 1;
			}

			// Queues the connector for removal on OK; user-added rows have no connector to remove.
			if (e.Row.Tag != null)
				_deletedConnectors.Add(e.Row.Tag as BlockConnector);
		}

		/// <summary>
		/// Перед отображением меню установка активности пунктов меню
		/// </summary>
		private void contextMenuStripMatrixInputs_Opening(object sender, CancelEventArgs e)
		{
			// Insert commands work only on a real row, not on the placeholder.
			toolStripMenuItemInsertBeforeCurrent.Enabled =
				toolStripMenuItemInsertAfterCurrent.Enabled = dataGridViewInputs.CurrentRow != null &&
															  dataGridViewInputs.CurrentRow.Index > -1 &&
															  !dataGridViewInputs.CurrentRow.IsNewRow;
		}

		/// <summary>
		/// Добавление необходимого количества строк перед текущей строкой
		/// </summary>
		private void toolStripMenuItemInsertBeforeCurrent_Click(object sender, EventArgs e)
		{
			var howForm = new HowForm();
			if (howForm.ShowDialog() == DialogResult.OK)
			{
				// Each insert at the same index pushes the earlier ones down, so all the new rows
				// end up just before the current row; renumbering follows.
				for (var i = 0; i < howForm.HowValue; i++)
					dataGridViewInputs.Rows.Insert(dataGridViewInputs.CurrentRow.Index, "", "");
				UpdateInputsNumbers();
			}
		}

		/// <summary>
		/// Добавление необходимого количества строк после текущей строки
		/// </summary>
		private void toolStripMenuItemInsertAfterCurrent_Click(object sender, EventArgs e)
		{
			var howForm = new HowForm();
			if (howForm.ShowDialog() == DialogResult.OK)
			{
				// Inserting repeatedly at Index + 1 places all the new rows right after the
				// current row.
				for (var i = 0; i < howForm.HowValue; i++)
					dataGridViewInputs.Rows.Insert(dataGridViewInputs.CurrentRow.Index + 1, "", "");
				UpdateInputsNumbers();
			}
		}

		/// <summary>
		/// Выполнение синхронизации количества строк и элемента numericUpDownInputsCount
		/// </summary>
		private void numericUpDownInputsCount_ValueChanged(object sender, EventArgs e)
		{
			if (!_initData)
			{
				// Count - 1 excludes the placeholder from the comparison with the spinner value.
				if (dataGridViewInputs.Rows.Count - 1 != numericUpDownInputsCount.Value)
				{
					if (dataGridViewInputs.Rows.Count - 1 > numericUpDownInputsCount.Value)
					{
						while (dataGridViewInputs.Rows.Count - 1 > numericUpDownInputsCount.Value)
						{
							// Shrinking removes the last real row, at Count - 2, and queues its
							// connector if it has one.
							if (dataGridViewInputs.Rows[dataGridViewInputs.Rows.Count - 2].Tag != null)
								_deletedConnectors.Add(dataGridViewInputs.Rows[dataGridViewInputs.Rows.Count - 2].Tag as
														   BlockConnector);
							dataGridViewInputs.Rows.Remove(dataGridViewInputs.Rows[dataGridViewInputs.Rows.Count - 2]);
						}
					}
					else
					{
						// Growing appends empty rows with null Tags, which become new inputs on
						// OK.
						while (dataGridViewInputs.Rows.Count - 1 < numericUpDownInputsCount.Value)
							dataGridViewInputs.Rows.Add("", "");
					}

					UpdateInputsNumbers();
				}
			}
		}

		/// <summary>
		/// Убираем недопустимые для метки имени символы
		/// </summary>
		protected void dataGridViewInputs_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
		{
			// Label cells are trimmed and their spaces turned into underscores, e.g. " A B "
			// becomes "A_B"; empty values pass unchanged.
			if (e.ColumnIndex == _labelColumnIndex &&
				e.Value != null && e.Value.ToString() != string.Empty)
			{
				e.Value = e.Value.ToString().Trim().Replace(" ", "_");
				e.ParsingApplied = true;
			}
		}

		/// <summary>
		/// Проверка корректности вводимых данных
		/// </summary>
		private void dataGridViewInputs_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			// указыатель на текущую ячейку
			if (dataGridViewInputs.CurrentCell != null
				&& dataGridViewInputs.CurrentCell.Value != null
				&& dataGridViewInputs.CurrentCell.Value.ToString() == e.FormattedValue.ToString().Trim())
				return;

			var value = e.FormattedValue.ToString().Trim();
			if (e.ColumnIndex == OutputLabelIndex &&
				value != string.Empty)
			{
				// A label already used as the FSAddress of another imos, or by another grid row,
				// reverts the edit without a message; validation is not cancelled, so focus can
				// still move.
				if (_matrixInputs.CzgMatrix.Imoses.Any(imos => imos.FSAddress == value &&
															   !(imos.Index == e.RowIndex)))
				{
					dataGridViewInputs.CancelEdit();
				}
				else
				{
					foreach (DataGridViewRow row in dataGridViewInputs.Rows)
					{
						if (row.Cells[1].Value != null &&
							row.Cells[1].Value.ToString() == value && !(row.Index == e.RowIndex))
						{
							dataGridViewInputs.CancelEdit();
						}
					}
				}
			}

			if (e.ColumnIndex == NameColumn.Index)
			{ 
				// длина хардварного имени входа ограничена
				if (CZGConfig != null
					&& e.RowIndex < CZGConfig.Matrix.ImosList.Count()
					&& CZGConfig.Matrix.ImosList[e.RowIndex].OscillographyControlSignalName != string.Empty
					&& value.Length > Features.MaxSignalNameLength)
				{
					dataGridViewInputs.CancelEdit();
					Common.ShowError(string.Format(Melrevio.Common.Properties.Resources.MaxNameLengthExceed,
												   Features.MaxSignalNameLength));
				}
			}
		}

		/// <summary>
		/// Вынужденное отображаемое событие перехватывать для деактивации недоступных полей (сигналов, которых нет в СУЗ)
		/// </summary>
		private void dataGridViewInputs_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			var indexRow = e.RowIndex;
			// Applies only to rows backed by a loaded input.
			if (indexRow >= 0 &&
				indexRow < _matrixInputs.Inputs.Count)
			{
				if (CZGConfig != null)
				{
					if (e.ColumnIndex == NameColumn.Index)
					{
						// The name cell is locked and greyed when the input's imos is a
						// settings-group source signal in Imos mode, or is in the decoder signal
						// list in DecoderSignal mode.
						if (CZGConfig.SettingSuiteList.SwitchGroupSource == CzgSwitchGroupSourceMode.Imos &&
							CZGConfig.SettingSuiteList.Any(setting =>
															   setting.SourceSignalImos ==
															   ((PrimConnector)_matrixInputs.Inputs[indexRow]).CzgTag) ||
							CZGConfig.SettingSuiteList.SwitchGroupSource == CzgSwitchGroupSourceMode.DecoderSignal &&
							CZGConfig.SettingSuiteList.GetDecoderSignalList.Any(signal => signal ==
																						  ((PrimConnector)_matrixInputs
																							  .Inputs[indexRow])
																						  .CzgTag))
						{
							var grid = (DataGridView)sender;
							grid[e.ColumnIndex, indexRow].ReadOnly = true;
							e.CellStyle.BackColor = SystemColors.Control;
						}
					}
				}
			}
		}
		#endregion event handlers

		#region form code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Releases the designer components before base disposal.
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		private ContextMenuStrip contextMenuStripMatrixInputs;
		private ToolStripMenuItem toolStripMenuItemInsertBeforeCurrent;
		private ToolStripMenuItem toolStripMenuItemInsertAfterCurrent;
		private Button buttonOK;
		private Button buttonCancel;
		private Panel panelControl;
		private IContainer components = null;
		private Panel panelData;
		private Label labelName;
		private TextBox textBoxName;
		private NumericUpDown numericUpDownInputsCount;
		private Label labelCountInputs;
		private GroupBox groupBoxInputs;
		private DataGridView dataGridViewInputs;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private DataGridViewTextBoxColumn ColumnOutNumber;
		private DataGridViewTextBoxColumn ColumnOutLabel;
		private DataGridViewTextBoxColumn NameColumn;
		private TextBox textBoxLabelsString;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			var resources =
				new System.ComponentModel.ComponentResourceManager(typeof(MatrixInputsPropertiesForm));
			contextMenuStripMatrixInputs = new System.Windows.Forms.ContextMenuStrip(components);
			toolStripMenuItemInsertBeforeCurrent = new System.Windows.Forms.ToolStripMenuItem();
			toolStripMenuItemInsertAfterCurrent = new System.Windows.Forms.ToolStripMenuItem();
			buttonOK = new System.Windows.Forms.Button();
			buttonCancel = new System.Windows.Forms.Button();
			panelData = new System.Windows.Forms.Panel();
			numericUpDownInputsCount = new System.Windows.Forms.NumericUpDown();
			labelCountInputs = new System.Windows.Forms.Label();
			textBoxLabelsString = new System.Windows.Forms.TextBox();
			groupBoxInputs = new System.Windows.Forms.GroupBox();
			dataGridViewInputs = new System.Windows.Forms.DataGridView();
			ColumnOutNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
			ColumnOutLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
			NameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			textBoxName = new System.Windows.Forms.TextBox();
			labelName = new System.Windows.Forms.Label();
			panelControl = new System.Windows.Forms.Panel();
			dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			contextMenuStripMatrixInputs.SuspendLayout();
			panelData.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)numericUpDownInputsCount).BeginInit();
			groupBoxInputs.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)dataGridViewInputs).BeginInit();
			panelControl.SuspendLayout();
			SuspendLayout();
			//
			// contextMenuStripMatrixInputs
			//
			contextMenuStripMatrixInputs.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
															{
																toolStripMenuItemInsertBeforeCurrent,
																toolStripMenuItemInsertAfterCurrent
															});
			contextMenuStripMatrixInputs.Name = "contextMenuStripMatrixInputs";
			resources.ApplyResources(contextMenuStripMatrixInputs, "contextMenuStripMatrixInputs");
			contextMenuStripMatrixInputs.Opening +=
				new System.ComponentModel.CancelEventHandler(contextMenuStripMatrixInputs_Opening);
			//
			// toolStripMenuItemInsertBeforeCurrent
			//
			toolStripMenuItemInsertBeforeCurrent.Name = "toolStripMenuItemInsertBeforeCurrent";
			resources.ApplyResources(toolStripMenuItemInsertBeforeCurrent, "toolStripMenuItemInsertBeforeCurrent");
			toolStripMenuItemInsertBeforeCurrent.Click +=
				new System.EventHandler(toolStripMenuItemInsertBeforeCurrent_Click);
			//
			// toolStripMenuItemInsertAfterCurrent
			//
			toolStripMenuItemInsertAfterCurrent.Name = "toolStripMenuItemInsertAfterCurrent";
			resources.ApplyResources(toolStripMenuItemInsertAfterCurrent, "toolStripMenuItemInsertAfterCurrent");
			toolStripMenuItemInsertAfterCurrent.Click +=
				new System.EventHandler(toolStripMenuItemInsertAfterCurrent_Click);
			//
			// buttonOK
			//
			resources.ApplyResources(buttonOK, "buttonOK");
			buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			buttonOK.Name = "buttonOK";
			buttonOK.Click += new System.EventHandler(buttonOK_Click);
			//
			// buttonCancel
			//
			resources.ApplyResources(buttonCancel, "buttonCancel");
			buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			buttonCancel.Name = "buttonCancel";
			//
			// panelData
			//
			panelData.Controls.Add(numericUpDownInputsCount);
			panelData.Controls.Add(labelCountInputs);
			panelData.Controls.Add(textBoxLabelsString);
			panelData.Controls.Add(groupBoxInputs);
			panelData.Controls.Add(textBoxName);
			panelData.Controls.Add(labelName);
			resources.ApplyResources(panelData, "panelData");
			panelData.Name = "panelData";
			//
			// numericUpDownInputsCount
			//
			resources.ApplyResources(numericUpDownInputsCount, "numericUpDownInputsCount");
			numericUpDownInputsCount.Maximum = new decimal(new[]
															   {
																   10000,
																   0,
																   0,
																   0
															   });
			numericUpDownInputsCount.Name = "numericUpDownInputsCount";
			numericUpDownInputsCount.ValueChanged +=
				new System.EventHandler(numericUpDownInputsCount_ValueChanged);
			//
			// labelCountInputs
			//
			resources.ApplyResources(labelCountInputs, "labelCountInputs");
			labelCountInputs.Name = "labelCountInputs";
			//
			// textBoxLabelsString
			//
			resources.ApplyResources(textBoxLabelsString, "textBoxLabelsString");
			textBoxLabelsString.Name = "textBoxLabelsString";
			//
			// groupBoxInputs
			//
			resources.ApplyResources(groupBoxInputs, "groupBoxInputs");
			groupBoxInputs.Controls.Add(dataGridViewInputs);
			groupBoxInputs.Name = "groupBoxInputs";
			groupBoxInputs.TabStop = false;
			//
			// dataGridViewInputs
			//
			dataGridViewInputs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[]
													{
														ColumnOutNumber,
														ColumnOutLabel,
														NameColumn
													});
			dataGridViewInputs.ContextMenuStrip = contextMenuStripMatrixInputs;
			resources.ApplyResources(dataGridViewInputs, "dataGridViewInputs");
			dataGridViewInputs.Name = "dataGridViewInputs";
			dataGridViewInputs.CellFormatting +=
				new System.Windows.Forms.DataGridViewCellFormattingEventHandler(dataGridViewInputs_CellFormatting);
			dataGridViewInputs.CellParsing +=
				new System.Windows.Forms.DataGridViewCellParsingEventHandler(dataGridViewInputs_CellParsing);
			dataGridViewInputs.CellValidating +=
				new System.Windows.Forms.DataGridViewCellValidatingEventHandler(dataGridViewInputs_CellValidating);
			dataGridViewInputs.RowsAdded +=
				new System.Windows.Forms.DataGridViewRowsAddedEventHandler(dataGridViewOutputs_RowsAdded);
			dataGridViewInputs.UserDeletingRow +=
				new System.Windows.Forms.DataGridViewRowCancelEventHandler(dataGridViewOutputs_UserDeletingRow);
			//
			// ColumnOutNumber
			//
			ColumnOutNumber.Frozen = true;
			resources.ApplyResources(ColumnOutNumber, "ColumnOutNumber");
			ColumnOutNumber.Name = "ColumnOutNumber";
			ColumnOutNumber.ReadOnly = true;
			//
			// ColumnOutLabel
			//
			resources.ApplyResources(ColumnOutLabel, "ColumnOutLabel");
			ColumnOutLabel.Name = "ColumnOutLabel";
			//
			// NameColumn
			//
			NameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(NameColumn, "NameColumn");
			NameColumn.Name = "NameColumn";
			//
			// textBoxName
			//
			resources.ApplyResources(textBoxName, "textBoxName");
			textBoxName.Name = "textBoxName";
			//
			// labelName
			//
			resources.ApplyResources(labelName, "labelName");
			labelName.Name = "labelName";
			//
			// panelControl
			//
			panelControl.Controls.Add(buttonOK);
			panelControl.Controls.Add(buttonCancel);
			resources.ApplyResources(panelControl, "panelControl");
			panelControl.Name = "panelControl";
			//
			// dataGridViewTextBoxColumn1
			//
			dataGridViewTextBoxColumn1.Frozen = true;
			resources.ApplyResources(dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
			dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			dataGridViewTextBoxColumn1.ReadOnly = true;
			//
			// dataGridViewTextBoxColumn2
			//
			resources.ApplyResources(dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
			dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			//
			// dataGridViewTextBoxColumn3
			//
			dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
			dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
			//
			// MatrixInputsPropertiesForm
			//
			AcceptButton = buttonOK;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = buttonCancel;
			Controls.Add(panelData);
			Controls.Add(panelControl);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "MatrixInputsPropertiesForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			contextMenuStripMatrixInputs.ResumeLayout(false);
			panelData.ResumeLayout(false);
			panelData.PerformLayout();
			((System.ComponentModel.ISupportInitialize)numericUpDownInputsCount).EndInit();
			groupBoxInputs.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)dataGridViewInputs).EndInit();
			panelControl.ResumeLayout(false);
			ResumeLayout(false);
		}
		#endregion form code
	}
}
