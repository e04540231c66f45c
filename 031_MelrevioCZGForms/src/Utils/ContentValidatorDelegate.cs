namespace Melrevio.CZGForms.Utils
{
	#region Делегаты

	/// <summary>
	/// Делегат на метод проверки валидности формулы.
	/// </summary>
	/// <param name="formula">Проверяемая формула.</param>
	/// <returns>
	/// Сообщения об ошибках в проверяемой формуле или пустая строка,
	/// если ошибок нет.
	/// </returns>
	public delegate string ContentValidatorDelegate(string formula); 
	#endregion
}
