using System.ComponentModel;
using Melrevio.CzgServices.TransactionService;
using Melrevio.CZGLib.CZG2;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
	/// <summary>
	/// Интерфейс ViewModel для ViewToolbar.
	/// </summary>
	public interface IViewModel : INotifyPropertyChanged
	{
		#region Свойства

		/// <summary>
		/// Конфигурация
		/// </summary>
		CzgConfig2 CzgConfig { get; set; }

		/// <summary>
		/// Менеджер команд.
		/// </summary>
		CzgCommandManager CommandManager { get; set; }

		/// <summary>
		/// Идёт обновление (родитель передаёт его детям).
		/// </summary>
		bool IsUpdating { get; set; }

		#endregion

		#region Методы

		/// <summary>
		/// Обновление состояния.
		/// </summary>
		void Update();

		#endregion
	}
}
