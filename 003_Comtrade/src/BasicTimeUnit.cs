namespace Comtrade
{
	///<summary>
	///Перечисление, описывающее методы представления минимального шага времени.
	///</summary>
	public enum BasicTimeUnit : int
	{
		/// <summary>
		/// Шаг времени - микросекунды
		/// </summary>
		Microseconds = 0,

		/// <summary>
		/// Шаг времени - наносекунды
		/// </summary>
		Nanoseconds = 1,
	}
}
