namespace Comtrade
{
	/// <summary>
	/// Stored in one byte; Degrees is the default value 0.
	/// </summary>
	public enum AngleUnit : byte
	{
		/// <summary>
		/// Градусы.
		/// </summary>
		Degrees,

		/// <summary>
		/// Радианы.
		/// </summary>
		Radians
	}
}
