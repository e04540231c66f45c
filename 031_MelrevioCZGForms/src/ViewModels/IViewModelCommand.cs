namespace Melrevio.CZGForms.ViewModels
{
	/// <summary>
	/// Интерфейс команд для ViewModel.
	/// </summary>
	public interface IViewModelCommand
	{
		#region Свойства

		/// <summary>
		/// Разрешение на выполнение команды.
		/// </summary>
		bool Enabled { get; }

		#endregion

		#region Методы

		/// <summary>
		/// Выполнение команды.
		/// </summary>
		void Execute();

		/// <summary>
		/// Выполнение команды.
		/// </summary>
		/// <param name="param">Дополнительный параметр</param>
		void Execute(object param);

		#endregion
	}
}
