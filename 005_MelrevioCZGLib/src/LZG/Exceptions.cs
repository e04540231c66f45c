using System;
using System.Runtime.Serialization;

namespace Melrevio.CZGLib.LZG
{
	/// <summary>
	/// Исключения типа <see cref="LzgException"/> генерируются, если при работе с ЭТАЛ
	/// файлом возникла ошибка, например, из-за нехватки прав на доступ к файлу, или когда обнаружен
	/// некорректный элемент внутри ЭТАЛ файла
	/// </summary>
	[Serializable]
	public class LzgException : Exception
	{
		#region Constructors

		public LzgException()
		{
		}

		public LzgException(string message)
			: base(message)
		{
		}

		public LzgException(string message, Exception inner)
			: base(message, inner)
		{
		}

		protected LzgException(
		SerializationInfo info,
		StreamingContext context)
			: base(info, context)
		{
		}

		#endregion

		#region Public methods

		public override string ToString()
		{
			// The message ignores the exception's own text and inner exception, so ToString always
			// returns the same resource string.
			return Properties.Resources.ExecuteOpenDocumentCommand_ConfigurationWasNotOpenedBecauseOfLzgFileError;
		}

		#endregion
	}

	/// <summary>
	/// Исключения типа <see cref="LzgLoadException"/> генерируются, если при чтении ЭТАЛ файла возникла ошибка
	/// </summary>
	[Serializable]
	public class LzgLoadException : LzgException
	{
		#region Constructors

		public LzgLoadException()
		{
		}

		public LzgLoadException(string message)
			: base(message)
		{
		}

		public LzgLoadException(string message, Exception inner)
			: base(message, inner)
		{
		}

		protected LzgLoadException(
		  SerializationInfo info,
		  StreamingContext context)
			: base(info, context)
		{
		}

		#endregion
	}
}
