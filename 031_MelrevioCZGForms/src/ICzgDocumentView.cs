using Melrevio.ARMLib.Data;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGForms.Views;
using Melrevio.CzgServices.TransactionService;
using Melrevio.Common;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.CZGForms
{
	/// <summary>
	/// Интерфейс представления CZG-документа.
	/// </summary>
	public interface ICzgDocumentView
	{
		#region Свойства

		/// <summary>
		/// Конфигурация, которой соостветствует проект
		/// </summary>
		ICzgConfig CZGConfig { get; }

		/// <summary>
		/// Документ, к которому относиться данное представление
		/// </summary>
		ICzgDocument CzgDocument { get; }

		/// <summary>
		/// Признак того, что набор команд (и понятно, что и истояний формы) реализован.
		/// </summary>
		bool IsCzgCommandsTemplateRealized { get;}

		/// <summary>
		/// Имя представления
		/// </summary>
		string ViewName { get; }

		/// <summary>
		/// Тип приложения (СДС, DR5000, ....)
		/// </summary>
		HostApplicationType HostApplicationType { get; }

		/// <summary>
		/// Указатель на генератор лицензий
		/// </summary>
		CzgGeneratorLicense License { get; }

		/// <summary>
		/// Доступные поля
		/// </summary>
		FormAllows Allows { get; set; }

		#endregion

		#region Методы

		/// <summary>
		/// Инициализация формы. Формочка инициализируется конфигом
		/// </summary>
		void Initialize(ICzgDocument czgDoc);

		/// <summary>
		/// Инициализация формы без CzgConfig
		/// </summary>
		/// <param name="czgConfig">Конфигурация</param>
		void Initialize(ICzgConfig czgConfig);

		/// <summary>
		/// Инициализация формы. Формочка инициализируется конфигом.
		/// </summary>
		/// <param name="czgConfig">Конфигурация</param>
		/// <param name="commandManager">Менеджер комманд CZG</param>
		void Initialize(ICzgConfig czgConfig, CzgCommandManager commandManager);

		/// <summary>
		/// Показ формы
		/// </summary>
		/// <param name="documentViewContainer">Контейнер для формочки</param>
		void Show(DockPanel documentViewContainer);

		/// <summary>
		/// Закрыть формочку
		/// </summary>
		void Close();

		/// <summary>
		/// Обновить отображение содержимого формочки
		/// </summary>
		void UpdateView();

		/// <summary>
		/// Обеспечивает создание «прослушивателей» для событий UserControl-панельки	
		/// </summary>
		void WireCzgEvents();

		/// <summary>
		/// Освобождает «прослушиватели» для событий UserControl-панельки
		/// </summary>
		void UnwireCzgEvents();

		/// <summary>
		/// Тип представления.
		/// </summary>
		ViewType ViewType { get; } 

		#endregion
	}
}
