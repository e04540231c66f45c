namespace Comtrade
{
	/// <summary>
	/// Тип аналогового сигнала - напряжение или ток.
	/// </summary>
	public enum PhasorType : byte
	{
		/// <summary>
		/// Сигнал является напряжением.
		/// </summary>
		Voltage = 0,

		/// <summary>
		/// Сигнал является током.
		/// </summary>
		Current = 1
	}
}
