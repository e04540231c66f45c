namespace Melrevio.CZGLib.CZG
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// Исключение сохранения файла конфигурации.
	/// </summary>
	[Serializable]
	public class CzgSaveException : CzgException
	{
		#region Конструкторы
		/// <summary>
		/// Конструктор для создания исключения сохранения файла конфигурации.
		/// </summary>
		public CzgSaveException()
		{ }
		
		/// <summary>
		/// Конструктор для создания исключения сохранения файла конфигурации.
		/// </summary>
		/// <param name="message">Сообщение об исключении конфигурации.</param>
		public CzgSaveException(string message) : base(message)
		{ }

		/// <summary>
		/// Конструктор для создания исключения сохранения файла конфигурации.
		/// </summary>
		/// <param name="message">Сообщение об исключении конфигурации.</param>
		/// <param name="inner">Внутреннее исключение.</param>
		public CzgSaveException(string message, Exception inner) : base(message, inner)
		{ }

		/// <summary>
		/// Конструктор для создания исключения сохранения файла конфигурации.
		/// </summary>
		/// <param name="info">Контейнер для хранения сериализованных объектов.</param>
		/// <param name="context">Конекст потока сериализации.</param>
		protected CzgSaveException(SerializationInfo info, StreamingContext context) : base(info, context)
		{ }
		#endregion
	}
}
