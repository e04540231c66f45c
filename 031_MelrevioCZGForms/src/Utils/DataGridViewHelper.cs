/*
 * Helpers for editing WinForms DataGridView cells: one class reformats text typed into a cell's
 * TextBox as a dotted address or as digits only, the static helper freezes rows and sizes a column
 * or row to its measured text, and the inserter moves cell values between the grid and the text
 * clipboard. The address handlers share one flag: KeyPress records whether the key was a control
 * character, and the TextChanged raised after it reads that flag, so both must be attached to the
 * same TextBox through one instance. The paste routines turn text into cell values with
 * Convert.ChangeType or a supplied parser, and pass the written cells to a caller's handler.
 */
using Melrevio.CZGLib.CZG;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Melrevio.Common;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib;
using Control = System.Windows.Forms.Control;
using DataFormats = System.Windows.Forms.DataFormats;
using DataGridView = System.Windows.Forms.DataGridView;
using Point = System.Drawing.Point;

namespace Melrevio.CZGForms.Utils
{
	internal class DataGridViewIpMaskGateweyCell
	{
		/// <summary>
		/// Set on every KeyPress to whether the key is a control character such as Backspace; the
		/// TextChanged that follows then leaves the text alone, so a deletion is not undone by
		/// reformatting.
		/// </summary>
		private bool _isKeyControlForIpMaskGatewey;

		public void TextBoxIpMaskGatewey_KeyPress(object sender, KeyPressEventArgs e)
		{
			_isKeyControlForIpMaskGatewey = char.IsControl(e.KeyChar);
		}

		public void TextBoxIpMaskGatewey_TextChanged(object sender, EventArgs e)
		{
			if (!(sender is TextBox tb) || _isKeyControlForIpMaskGatewey)
				return;

			var ip = tb.Text;
			bool flag = false;
			// When the text matches the Features pattern, its last typed character is dropped.
			if (Regex.IsMatch(ip, Features.PatternIpMaskGatewey))
			{
				ip = ip.Remove(ip.Length - 1);
				flag = true;
			}

			// The character class matches each '.' or '*', so the count is the number of
			// separators typed so far.
			var rg = new Regex(@"([.*])");
			var matches = rg.Matches(ip);
			// More than three separators means a fifth group was started, so the last character is
			// removed.
			if (matches.Count > 3)
			{
				ip = ip.Remove(ip.Length - 1);
				flag = true;
			}

			// With three separators, a last group longer than three characters loses its newest
			// character; with fewer, a fourth digit is moved into a new group ("1921" becomes
			// "192.1"), and a group that reaches three digits gets a dot appended ("10.192"
			// becomes "10.192.").
			if (matches.Count == 3 && ip.Length > ip.LastIndexOf('.') + 4)
			{
				ip = ip.Remove(ip.Length - 1);
				flag = true;
			}
			else if (ip.Length > ip.LastIndexOf('.') + 4)
			{
				char last = ip[ip.Length - 1];
				ip = ip.Remove(ip.Length - 1);
				ip = $"{ip}.{last}";
				flag = true;
			}
			else if (matches.Count < 3 && ip.Length > ip.LastIndexOf('.') + 3)
			{
				ip += ".";
				flag = true;
			}

			string[] splittedIp = ip.Split('.');

			bool needIpUpdate = false;
			for (int i = 0; i < splittedIp.Length; i++)
			{
				var numStr = splittedIp[i];

				if (numStr.Length > 3)
				{
					numStr = numStr.Substring(0, 3);
					needIpUpdate = true;
				}

				if (int.TryParse(numStr, out var _num))
				{
					if (_num > 255)
					{
						numStr = "255";
						needIpUpdate = true;
					}
				}

				splittedIp[i] = numStr;
			}

			if (needIpUpdate)
			{
				ip = string.Join(".", splittedIp);
				flag = true;
			}

			if (flag)
			{
				// The handler is detached while Text is assigned so the assignment doesn't
				// re-enter it, and the caret goes to the end for further typing.
				tb.TextChanged -= TextBoxIpMaskGatewey_TextChanged;
				tb.Text = ip;
				tb.SelectionStart = ip.Length;
				tb.TextChanged += TextBoxIpMaskGatewey_TextChanged;
			}
		}

		/// <summary>
		/// Removes every non-digit, e.g. "12a3" becomes "123", keeping the caret where it was but
		/// no further than the new length; the assignment raises TextChanged again, but the text is
		/// then all digits and nothing changes.
		/// </summary>
		public void TextBoxNumericOnly_TextChanged(object sender, EventArgs e)
		{
			if (!(sender as TextBox is TextBox tb)) return;
			string text = tb.Text;
			var numeric = new string(text.Where(char.IsDigit).ToArray());
			if (text != numeric)
			{
				var index = tb.SelectionStart;
				tb.Text = numeric;
				tb.SelectionStart = Math.Min(index, numeric.Length);
			}
		}
	}

	public static class DataGridViewHelper
	{
		/// <summary>
		/// Применяет заморозку строк при изменении размера таблицы 
		/// </summary>
		/// <param name="grid">Таблица</param>
		/// <param name="countFrozenRows">Количество замораживаемых строк</param>
		public static void SetFrozenRowsOnResizeDataGridView(DataGridView grid, int countFrozenRows)
		{
			// Nothing happens unless at least one row is to be frozen and the grid has at least
			// one more row than that.
			if (grid.Rows.Count < countFrozenRows + 1 || countFrozenRows < 1)
				return;

			int sumHeightRows = 0;
			foreach (DataGridViewRow row in grid.Rows)
				sumHeightRows += row.Height;

			// When all rows fit in the grid's height, row 0 is frozen and the other rows keep
			// their Frozen state.
			if (sumHeightRows < grid.Height)
				grid.Rows[0].Frozen = true;
			else
			{
				// Otherwise the first countFrozenRows rows stay frozen only while the grid is
				// taller than their heights plus the next row's; e.g. two 22 px frozen rows and a
				// 25 px third row sum to 69, so a grid of 69 px or less unfreezes them.
				sumHeightRows = 0;
				for (int i = 0; i <= countFrozenRows; i++)
					sumHeightRows += grid.Rows[i].Height;

				for (int i = 0; i < countFrozenRows; i++)
					grid.Rows[i].Frozen = grid.Height > sumHeightRows;
			}
		}

		/// <summary>
		/// Устанавливает ширину колонки по содержимому
		/// </summary>
		public static void SetColumnWidthByContent(DataGridView dataGridView, int columnIndex)
		{
			if (columnIndex < 0 || dataGridView.ColumnCount <= columnIndex)
				return;

			// Starting at 10 px gives a minimum width of 15.
			float maxWidth = 10f;

			using (var graph = dataGridView.CreateGraphics())
			{
				// Row 0 is skipped, so its content never affects the width.
				for (int i = 1; i < dataGridView.RowCount; i++)
				{
					var cell = dataGridView[columnIndex, i];
					string value = (cell.Value ?? string.Empty).ToString();

					if (string.IsNullOrEmpty(value))
						continue;

					float width = graph.MeasureString(value, cell.InheritedStyle.Font).Width;
					if (width > maxWidth)
						maxWidth = width;
				}
			}

			// The float is truncated before the margin is added: a widest text of 42.7 px gives 42
			// + 5 = 47.
			dataGridView.Columns[columnIndex].Width = (int)maxWidth + 5;
		}

		/// <summary>
		/// Устанавливает высоту строки по содержимому
		/// </summary>
		public static void SetRowHeightByContent(DataGridView dataGridView, int rowIndex)
		{
			if (rowIndex < 0 || dataGridView.RowCount <= rowIndex)
				return;

			// Height is taken from the tallest measured text in the row, plus 5 pixels, with a
			// minimum of 15.
			float maxWidth = 10f;

			using (var graph = dataGridView.CreateGraphics())
			{
				for (int i = 0; i < dataGridView.ColumnCount; i++)
				{
					var cell = dataGridView[i, rowIndex];
					string value = (cell.Value ?? string.Empty).ToString();

					if (string.IsNullOrEmpty(value))
						continue;

					float width = graph.MeasureString(value, cell.InheritedStyle.Font).Height;
					if (width > maxWidth)
						maxWidth = width;
				}
			}

			dataGridView.Rows[rowIndex].Height = (int)maxWidth + 5;
		}
	}

	/// <summary>
	/// Orders cells by column, then by row, so after sorting the cells of the leftmost column come
	/// first, top to bottom.
	/// </summary>
	internal class CellComparer : IComparer<DataGridViewCell>
	{
		public int Compare(DataGridViewCell x, DataGridViewCell y)
		{
			return x.ColumnIndex != y.ColumnIndex ? x.ColumnIndex - y.ColumnIndex : x.RowIndex - y.RowIndex;
		}
	}

	internal static class ClipboardToDataGridViewInserter
	{
		internal static void InsertNamesFromClipBoard(DataGridView dgv, DataGridViewCellEventHandler eventHandler,
			int columnNameIndex, bool removeEmptyCells = true, bool ignoreTabs = false, bool ignoreDuplicate = true,
			int maxColumns = 1, DataGridViewCellParsingEventHandler parser = null,
			DataGridViewCellValidatingDelegate validator = null, ContentValidatorDelegate contentValidator = null)
		{
			// Проверяем, доступны ли вставляемые данные - текст.
			if (!Clipboard.ContainsText(TextDataFormat.UnicodeText)) return;

			// Извлекаем вставленные данные.
			string clpBoardData = Clipboard.GetText(TextDataFormat.UnicodeText);
			// The content validator may rewrite the text; a null result keeps the original.
			clpBoardData = contentValidator?.Invoke(clpBoardData) ?? clpBoardData;
			if (string.IsNullOrEmpty(clpBoardData)) return;

			// A single trailing newline is removed so that it doesn't become an empty last line
			// when empty entries are kept.
			if (clpBoardData.LastIndexOf(Environment.NewLine, StringComparison.Ordinal) == clpBoardData.Length - 2 &&
			    clpBoardData.Length >= 2)
				clpBoardData = clpBoardData.Remove(clpBoardData.Length - 2, 2);
			// Разбиваем на строки
			string[] lines = clpBoardData.Split(new[] {Environment.NewLine}, removeEmptyCells
				? StringSplitOptions.RemoveEmptyEntries
				: StringSplitOptions.None);

			// Обработка выделенных ячеек.
			int firstIndex = dgv.SelectedCells.Count > 0
				? dgv.SelectedCells.OfType<DataGridViewCell>().Min(item => item.RowIndex)
				: dgv.CurrentCell?.RowIndex ?? 0;

			// Идем по всем строкам.
			int max = Math.Min(dgv.Rows.Count - firstIndex, lines.Length);
			// Pasting starts at the topmost selected row, else the current row, else row 0, and
			// stops at the grid's last row; the number of columns comes from the first line's
			// tab-separated fields, capped at maxColumns.
			int maxTabCount = Math.Min(lines[0].Split('\t').Length, maxColumns);
			for (int lineIndex = 0; lineIndex < max; lineIndex++)
			{
				object oldValue = null;
				for (int tabNumber = 0; tabNumber < maxTabCount; tabNumber++)
				{
					// Columns run rightward from columnNameIndex; passing the last grid column
					// ends the line and read-only cells are skipped.
					int columnIndex = columnNameIndex + tabNumber;
					if (columnIndex >= dgv.ColumnCount)
					{
						break;
					}

					var cell = dgv
						.Rows[firstIndex + lineIndex]
						.Cells[columnIndex];
					if (cell.ReadOnly)
					{
						continue;
					}

					try
					{
						// With ignoreTabs each column gets its own field and a line with fewer
						// fields stops early; without it, each column gets the whole line.
						var line = lines[lineIndex];
						var splitLine = line.Split('\t');
						if (ignoreTabs && tabNumber >= splitLine.Length)
							break;
						line = ignoreTabs ? splitLine[tabNumber] : line;

						// A value equal to one in another row of this column gets the smallest
						// free numeric suffix: with "Name" and "Name_1" present, pasting "Name"
						// writes "Name_2".
						if (!ignoreDuplicate && (maxTabCount <= 1 || columnIndex <= 1))
						{
							var existingNames = dgv.Rows
								.OfType<DataGridViewRow>()
								.Select(r => r.Cells[columnIndex])
								.OfType<DataGridViewCell>()
								.Where(x => x.RowIndex != firstIndex + lineIndex)
								.Select(c => c.Value).ToList();
							if (existingNames.Any(p => p != null && p.Equals(line)))
								line = line + "_" + Enumerable.Range(1, Int32.MaxValue).FirstOrDefault(x =>
									!existingNames.Contains(
										$"{line}_{x.ToString(System.Globalization.CultureInfo.CurrentCulture)}"));
						}

						// A validator message is shown and ends this line's remaining columns;
						// later lines are still pasted.
						if (validator != null)
						{
							string message = validator.Invoke(cell.ColumnIndex, cell.RowIndex, line);
							if (!string.IsNullOrEmpty(message))
							{
								Common.Common.ShowError(message);
								break;
							}
						}

						// The parser receives the text as a string with the cell's style; without
						// a parser, Convert.ChangeType converts it to the cell's ValueType in the
						// current culture, and its FormatException or InvalidCastException is
						// caught below, shown, and ends the line.
						object newValue = null;
						if (parser != null)
						{
							var e = new DataGridViewCellParsingEventArgs(cell.RowIndex, cell.ColumnIndex, line,
								typeof(string), cell.Style);
							parser.Invoke(dgv, e);
							if (e.ParsingApplied)
								newValue = e.Value;
							else
							{
								Common.Common.ShowError(
									Resources
										.ClipboardToDataGridViewInserter_InsertCellsFromClipBoard_Неверный_формат_данных);
								break;
							}
						}
						else
							newValue = Convert.ChangeType(line, cell.ValueType,
								System.Globalization.CultureInfo.CurrentCulture);

						oldValue = cell.Value;
						cell.Value = newValue;
						dgv.CurrentCell = cell;
						dgv.CurrentCell = null;
					}
					catch (FormatException)
					{
						Common.Common.ShowError(
							Resources
								.ClipboardToDataGridViewInserter_InsertCellsFromClipBoard_Неверный_формат_данных);
						break;
					}
					catch (InvalidCastException)
					{
						Common.Common.ShowError(
							Resources.ClipboardToDataGridViewInserter_InvalidTypeCasting);
						break;
					}

					// If writing the value left an ErrorText on the cell, the previous value is
					// restored and the error cleared.
					if (!string.IsNullOrEmpty(cell.ErrorText))
					{
						cell.Value = oldValue;
						cell.ErrorText = string.Empty;
					}

					// The handler is called for every cell reached here, including one just
					// restored; the current cell then returns to the first pasted row of this
					// column.
					eventHandler?.Invoke(dgv, new DataGridViewCellEventArgs(cell.ColumnIndex, cell.RowIndex));
					dgv.CurrentCell = dgv[columnIndex, firstIndex];
				}
			}
		}

		/// <summary>
		/// Copies only the leftmost selected column, top to bottom, joined by CRLF with null values
		/// as empty text; the clipboard is left unchanged when the joined text is empty.
		/// </summary>
		internal static void CopyNamesToClipBoard(DataGridView dataGrdVwBlockBits)
		{
			var cells = dataGrdVwBlockBits.SelectedCells.Cast<DataGridViewCell>().ToList();
			if (cells.Count > 0)
			{
				cells.Sort(new CellComparer());
				int colIndex = cells[0].ColumnIndex;
				var filteredCells = cells.Where(cell => cell.ColumnIndex == colIndex);
				var values = filteredCells.Select(cell => cell.Value == null ? string.Empty : cell.Value.ToString());

				var value = string.Join("\r\n", values);
				if (!string.IsNullOrEmpty(value))
					Clipboard.SetText(value, TextDataFormat.UnicodeText);
			}
		}

		internal static void InsertCellsFromClipBoard(DataGridView dataGrid,
			AnalogInputTerminalsView view, DataGridViewCellEventHandler eventHandler)
		{
			// The paste runs as the action passed to the view's ExecuteCommandWrap, with a caption
			// from the resources.
			view.ExecuteCommandWrap(
				Resources.ClipboardToDataGridViewInserter_InsertCellsFromClipBoard_Вставка_значений,
				() =>
				{
					try
					{
						string clipboardText = Clipboard.GetText();
						// CRLF line endings are turned into '\n' before splitting, so no '\r'
						// stays at the end of the last value of a line.
						string[] lines = clipboardText.Replace("\r\n", "\n").Split('\n');
						int unchangedCount = 0;
						// Starts at the current cell, which must be set; each clipboard line fills
						// one row downward, and an empty line or passing the last row ends the
						// paste.
						int rowIndex = dataGrid.CurrentCell.RowIndex;
						int columnIndex = dataGrid.CurrentCell.ColumnIndex;
						foreach (string text in lines)
						{
							if (rowIndex < dataGrid.RowCount && text.Length > 0)
							{
								string[] values = text.Split('\t');
								// Hidden columns are skipped and the offset carries on through the
								// row: pasting "a\tb" at column 2 with column 3 hidden writes a to
								// column 2 and b to column 4.
								int hiddenOffset = 0;
								for (int k = 0; k < values.GetLength(0); k++)
								{
									int targetColumn = columnIndex + k;
									if (targetColumn + hiddenOffset >= dataGrid.ColumnCount)
									{
										break;
									}

									var currentCell = dataGrid[targetColumn + hiddenOffset, rowIndex];
									while (!currentCell.Visible && targetColumn + hiddenOffset + 1 < dataGrid.ColumnCount)
									{
										hiddenOffset++;
										currentCell = dataGrid[targetColumn + hiddenOffset, rowIndex];
									}

									// Read-only cells use up their value without change; cells
									// whose text already equals the value are not rewritten and
									// not reported to the handler.
									if (!currentCell.ReadOnly)
									{
										if (currentCell.Value == null || currentCell.Value.ToString() != values[k])
										{
											// Convert.ChangeType without a culture argument uses
											// the current culture; only FormatException is caught
											// here, which shows a message and ends the paste.
											currentCell.Value = Convert.ChangeType(values[k], currentCell.ValueType);
											eventHandler(dataGrid,
												new DataGridViewCellEventArgs(currentCell.ColumnIndex,
													currentCell.RowIndex));
										}
										else
											unchangedCount++;
									}
								}

								rowIndex++;
							}
							else
							{
								break;
							}
						}
					}
					catch (FormatException)
					{
						Common.Common.ShowError(
							Resources.ClipboardToDataGridViewInserter_InsertCellsFromClipBoard_Неверный_формат_данных);
					}
				});
		}

		internal static void CopyCellsToClipBoard(DataGridView dataGrid)
		{
			// The grid's copy mode is switched to exclude header text and stays so after the call;
			// null content leaves the clipboard unchanged, and the true flag keeps the data after
			// the application exits.
			dataGrid.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
			var content = dataGrid.GetClipboardContent();
			if (content != null)
				Clipboard.SetDataObject(content, true);
		}
	}
}
