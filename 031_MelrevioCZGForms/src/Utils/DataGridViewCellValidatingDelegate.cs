namespace Melrevio.CZGForms.Utils
{
	/// <summary>
	/// Выполняет валидацию значения в ячейке грида.
	/// </summary>
	/// <param name="column">Номер столбца</param>
	/// <param name="row">Номер строки</param>
	/// <param name="value">Новое значение</param>
	/// <returns>Пустая строка - если валидация прошла нормально. В противном случае - строка ошибки.</returns>
	public delegate string DataGridViewCellValidatingDelegate(int column, int row, object value); 
}
