namespace Melrevio.CZGForms.Views
{
	/// <summary>
	/// Базовый интерфейс для всех представлений.
	/// </summary>
	public interface IView
	{
		#region Методы

		/// <summary>
		/// Позволяет потребовать обновления представления изнутри.
		/// </summary>
		/// <remarks>
		/// Метод ничего не делает, если архитектурой логики данного представления не определено поведение принудительного обновления изнтури.
		/// </remarks>
		void RequestUpdateView();

		#endregion
	}
}
