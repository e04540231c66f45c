namespace Melrevio.IEC103.IO.AuxClasses
{
	/// <summary>
	/// Состояние пункта меню.
	/// </summary>
	public enum MenuState
	{
		/// <summary>
		/// Скрыт.
		/// </summary>
		Hidden,

		/// <summary>
		/// Запрещен.
		/// </summary>
		Disabled,

		/// <summary>
		/// Разрешен.
		/// </summary>
		Enabled
	}
}
