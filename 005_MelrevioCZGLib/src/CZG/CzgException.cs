namespace Melrevio.CZGLib.CZG
{
	using System;
	using System.Runtime.Serialization;

	using CZGLib.Properties;

	/// <summary>
	/// Исключение конфигурации.
	/// </summary>
	[Serializable]
	public class CzgException: Exception
	{
		#region Конструкторы
		/// <summary>
		/// Конструктор для создания исключения конфигурации.
		/// </summary>
		public CzgException()
		{ }

		/// <summary>
		/// Конструктор для создания исключения конфигурации.
		/// </summary>
		/// <param name="message">Сообщение об исключении конфигурации.</param>
		public CzgException(string message) : base(message)
		{ }

		/// <summary>
		/// Конструктор для создания исключения конфигурации.
		/// </summary>
		/// <param name="message">Сообщение об исключении конфигурации.</param>
		/// <param name="inner">Внутреннее исключение.</param>
		public CzgException(string message, Exception inner) : base(message, inner)
		{ }

		/// <summary>
		/// Конструктор для создания исключения конфигурации.
		/// </summary>
		/// <param name="info">Контейнер для хранения сериализованных объектов.</param>
		/// <param name="context">Конекст потока сериализации.</param>
		protected CzgException(SerializationInfo info, StreamingContext context) : base(info, context)
		{ }
		#endregion

		#region Методы
		/// <summary>
		/// Возвращает строковое представление текущего исключения.
		/// </summary>
		/// <returns>Строковое представление текущего исключения.</returns>
		public override string ToString()
		{
			// Every instance, including derived save exceptions, returns the same resource text
			// instead of the message and stack trace, so the real cause must be read from Message
			// and InnerException.
			return Resources.ExecuteOpenDocumentCommand_ConfigurationWasNotOpenedBecauseOfConfigurationFileError;
		}
		#endregion
	}
}
