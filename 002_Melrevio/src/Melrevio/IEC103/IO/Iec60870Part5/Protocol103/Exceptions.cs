namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
	using System;

	/// <summary>
	/// Исключение обработки некорректного блока данных.
	/// </summary>
	public class InvalidAsduException : Exception
	{
		/// <summary>
		/// Thrown when a field value is wrong, while a wrong length is raised as ArgumentException.
		/// </summary>
		public InvalidAsduException(string message)
			: base(message) { }
	}

	/// <summary>
	/// Исключение выполнения операций пользователем.
	/// </summary>
	public class OperationException : Exception
	{
		/// <summary>
		/// Used for operations the caller is not allowed to perform, such as growing a raw block
		/// past its limit.
		/// </summary>
		public OperationException() { }
		public OperationException(string message) : base(message) { }
	}
}
