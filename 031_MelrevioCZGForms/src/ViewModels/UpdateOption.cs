namespace Melrevio.CZGForms.ViewModels
{
	#region Перечисления

	/// <summary>
	/// Критерий обновления представления.
	/// </summary>
	public enum UpdateOption
	{
		/// <summary>
		/// Обновить только триггеры.
		/// </summary>
		UpdateTriggers,

		/// <summary>
		/// Обновить только измерения.
		/// </summary>
		UpdateMeasurements,

		/// <summary>
		/// Обновить все.
		/// </summary>
		UpdateAll,
	} 
	#endregion
}
