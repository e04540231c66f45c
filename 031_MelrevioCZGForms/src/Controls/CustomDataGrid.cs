using System;
using System.Windows.Forms;
using Syrotec.AltFXtension;

namespace Melrevio.CZGForms.Controls
{
	/// <summary>
	/// DataGridView с обработкой клавиши Enter
	/// </summary>
	public class CustomDataGrid : DataGridView
	{
		/// <summary>
		/// Реакция на нажатие клавиши Enter
		/// </summary>
		/// <param name="keyData">нажатая кнопка</param>
		/// <returns>результат выполнения</returns>
		protected override Boolean ProcessDialogKey(Keys keyData)
		{
			// Enter commits the edit and keeps the same cell current instead of moving down.
			if (keyData == Keys.Return && CurrentCell != null)
			{
				//После EndEdit CurrentCell.RowIndex = -1
				Int32 oldEditRowIndex = CurrentCell.RowIndex;
				Int32 oldEditColumnIndex = CurrentCell.ColumnIndex;

				EndEdit();

				// Restore the position saved before EndEdit.
				CurrentCell = Rows[oldEditRowIndex].Cells[oldEditColumnIndex];
				return true;
			}
			return base.ProcessDialogKey(keyData);
		}
	}
}
