namespace Comtrade
{
	/// <summary>
	/// Перечисление, описывающее типы файлов .dat в соответствии с выбранным форматом хранения данных.
	/// </summary>
	public enum FileType : int
	{
		/// <summary>
		/// ASCII-формат хранения данных.
		/// </summary>
		Ascii = 0,

		/// <summary>
		/// 16-битный двоичный формат файла .dat.
		/// </summary>
		Binary = 1,

		/// <summary>
		/// 32-битный двоичный формат файла .dat.
		/// </summary>
		Binary32 = 2,

		/// <summary>
		/// 32-битный формат файла .dat, как определено в IEEE Std 754-1985—IEEE Standard for Binary Floating-Point Arithmetic.
		/// </summary>
		Float32 = 3,
	}
}
