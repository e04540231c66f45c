namespace Comtrade
{
	/// <summary>
	/// Перечисление обозначений фаз и последовательностей.
	/// </summary>
	public enum PhaseSign : int
	{
		/// <summary>
		/// Фаза A.
		/// </summary>
		A = 0x00,
		/// <summary>
		/// Фаза B.
		/// </summary>
		B = 0x01,
		/// <summary>
		/// Фаза C.
		/// </summary>
		C = 0x02,
		/// <summary>
		/// Последовательность «плюс».
		/// </summary>
		P = 0x03,
		/// <summary>
		/// Последовательность «минус».
		/// </summary>
		N = 0x04,
		/// <summary>
		/// Последовательность «ноль».
		/// </summary>
		Z = 0x05,

		/// <summary>
		/// Неверная или устаревшая запись.
		/// </summary>
		F = 0x06,

		/// <summary>
		/// Неверная или устаревшая запись.
		/// </summary>
		DfDt = 0x07,

		/// <summary>
		/// Неизвестно.
		/// </summary>
		Unknown = 0x08,
	}
}
