using System;
using Melrevio.Common;
using NLog;

namespace Melrevio.CZGForms
{
	/// <summary>
	/// Интерфейс контейнерного приложения, с формами которого работает CZG.
	/// </summary>
	public interface ICzgDocumentHostApplication
	{
		#region Свойства

		/// <summary>
		/// Форма библиотеки диалогов
		/// </summary>
		LibraryForm LibraryForm { get; }

		/// <summary>
		/// Форма библиотеки логических схем
		/// </summary>
		LogicLibraryForm LogicLibraryForm { get; }

		/// <summary>
		/// Форма библиотеки FlexLogic.
		/// </summary>
		FlexLogicLibraryForm FlexLogicLibraryForm { get; }

		/// <summary>
		/// Активный документ
		/// </summary>
		ICzgDocument ActiveDocument { get; }

		/// <summary>
		/// Текущее представление активного документа
		/// </summary>
		ICzgDocumentView ActiveDocumentView { get; }

		/// <summary>
		/// Лог
		/// </summary>
		Logger Log { get; }

		/// <summary>
		/// Тип текущего хост-приложения
		/// </summary>
		HostApplicationType HostApplicationType { get; }

		#endregion

		#region События

		/// <summary>
		/// Создание события смены активного представления в хост-приложении
		/// </summary>
		event EventHandler ActiveDocumentViewChanged;
		
		/// <summary>
		/// Создание события смены активного документа в хост-приложении
		/// </summary>
		event EventHandler ActiveDocumentChanged;

		#endregion

		#region Методы

		/// <summary>
		/// Метод для показа форм CZG-документа
		/// </summary>
		/// <param name="documentView">Представление CZG-документа, которое нужно показать</param>
		void ShowDocumentView(ICzgDocumentView documentView);

		/// <summary>
		/// Действия, нужные для запуска операций, занимающих продолжительное время (обработка конфига), и сопровождающихся уведомлением пользователя о прогрессе выполнения действия.
		/// </summary>
		void BeginProcessProgressShowing();

		/// <summary>
		/// Обновление отображения прогресса выполнения действия.
		/// </summary>
		/// <param name="progress">Текущий прогресс. Значение от 0 до 100.</param>
		void UpdateProcessProgressShowing(int progress);

		/// <summary>
		/// Обновление отображения прогресса выполнения действия вместе с отображением описания текущего состояния процесса (при наличии).
		/// </summary>
		/// <param name="progress">Текущий прогресс. Значение от 0 до 100.</param>
		/// <param name="stateDescription">Словесное описание текущей стадии процесса. Для описания ошибок не использовать!</param>
		void UpdateProcessProgressShowing(int progress, string stateDescription);

		/// <summary>
		/// Действия, нужные для окончания операции, занимающей продолжительное время (обработка конфига), и сопровождающихся уведомлением пользователя о прогрессе выполнения действия.
		/// </summary>
		void EndProcessProgressShowing();

		#endregion
	}
}
