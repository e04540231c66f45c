using System.Windows.Forms;

namespace Melrevio.CZGForms.Controls
{
	#region Перечисления

	/// <summary>
	/// Вариант отображения текстовой коробки в ячейке грида
	/// </summary>
	public enum DataGridViewTextBoxCellDisplayStyle
	{
		/// <summary>
		/// Отображается только текст.
		/// </summary>
		None,

		/// <summary>
		/// Отображается сокращенный текст.
		/// </summary>
		Ellipsis,
	}
	#endregion
}
