namespace Comtrade
{
	/// <summary>
	/// Перечисление, описывающее возможные состояния указатель високосной секунды.
	/// </summary>
	public enum LeapSecondIndicator : byte
	{
		/// <summary>
		/// Значение по умолчанию, или отсутствие вставленный или вычтенных секунд.
		/// </summary>
		NoLeapSecond = 0x00,

		/// <summary>
		/// Была добавлена високосная секунда.
		/// </summary>
		LeapSecondAdded = 0x01,

		/// <summary>
		/// Была удалена високосная секунда.
		/// </summary>
		LeapSecondSubtracted = 0x02,

		/// <summary>
		/// Отсутствие выполнением високосной секунды.
		/// </summary>
		NoLeapSecondProcessing = 0x03
	}
}
