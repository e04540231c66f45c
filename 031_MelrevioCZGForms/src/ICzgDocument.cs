using System.Windows.Forms;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CzgServices.TransactionService;
using LogicEditor;
using NLog;

namespace Melrevio.CZGForms
{
	/// <summary>
	/// Типы источников данных для технологической сигнализации.
	/// </summary>
	internal enum DataSourceType
	{
		/// <summary>
		/// Стандартный источник.
		/// </summary>
		Default,

		/// <summary>
		/// ТА.
		/// </summary>
		TechAutomation,

		/// <summary>
		/// Опрос СОПТ.
		/// </summary>
		Sopt,
	}

	/// <summary>
	/// Интерфейс CZG-проекта (интерфейс диалога конфигурирования или другого типа окна, работающего с данными CZG-проекта)
	/// </summary>
	public interface ICzgDocument : ICZGOwner
	{
		#region Свойства

		/// <summary>
		/// Конфигурация CZG-данных
		/// </summary>
		ICzgConfig CzgConfig { get; }

		/// <summary>
		/// Логическая схема
		/// </summary>
		MainLogicScheme LogicScheme { get; }

		/// <summary>
		/// Логическая КПС
		/// </summary>
		MainLogicScheme LogicSchemeCP { get; }

		/// <summary>
		/// Имя файла с логической схемой
		/// </summary>
		string LogicFileName { get; }

	    /// <summary>
		/// Имя файла с сохраненными данными
		/// </summary>
		string FileName { get; set; }

		/// <summary>
		/// Путь и имя файла, который подменяет настоящий, но на самом деле это резер.
		/// </summary>
		string BackFileName { get; set; }

		/// <summary>
		/// Признак того, что CZG-интерфейс для окна не указано имя файла
		/// </summary>
		bool IsNoName { get; }

		/// <summary>
		/// Признак того, что документ закрывается
		/// </summary>
		bool IsClosing { get; }

		/// <summary>
		/// Главная (контейнерная) форма приложения
		/// </summary>
		ICzgDocumentHostApplication HostApplication { get; }

		/// <summary>
		/// Менеджер команд для отмены / повтора действий.
		/// </summary>
		CzgCommandManager CzgCommandManager { get; }

		#endregion

		#region Методы

		/// <summary>
		/// Приостановка обработки обратных событий (о изменениях), посылаемых панелями представлений.
		/// Вызвается клиентом интерфейса, когда операции над данными не представлениями (к примеру, извне формочек),
		/// и следует обновить представления
		/// </summary>
		void SuspendCzgEventsObserving();

		/// <summary>
		/// Возобновление обработки оварных событий, посылаемых панелями представлений. 
		/// </summary>
		void ResumeCzgEventsObserving();

		/// <summary>
		/// Обновить все представления
		/// </summary>
		void UpdateView();

		/// <summary>
		/// Сохранить под именем
		/// </summary>
		void SaveAs(string path);

		/// <summary>
		/// Автоматичское сохранение конфигурации под именем path
		/// </summary>
		/// <param name="path">Путь</param>
		/// <param name="visualSaveProgressBar">Прогрессбар, визуализирующий процесс сохранения</param>
		void AutoSaveAs(string path, ToolStripProgressBar visualSaveProgressBar);

		/// <summary>
		/// Закрыть формочку
		/// </summary>
		void Close();

		/// <summary>
		/// Обновить конфигурацию
		/// </summary>
		/// <param name="oldCzgConfig">Старый конфиг</param>
		void UpdateCzgConfig(ICzgConfig oldCzgConfig);

		#endregion
	}
}
