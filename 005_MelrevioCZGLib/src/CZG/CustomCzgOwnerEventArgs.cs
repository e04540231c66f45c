namespace Melrevio.CZGLib.CZG
{
	using System;

	/// <summary>
	/// Аргументы пользовательского события, базирующиеся на ICZGOwner.
	/// </summary>
	/// <typeparam name="T">Тип значения, вызывающего событие.</typeparam>
	/// <typeparam name="TT">Тип переменной аргументов события.</typeparam>
	[Serializable]
	public class CustomCzgOwnerEventArgs<T, TT> : EventArgs where T : ICZGOwner
	{
		#region Свойства
		/// <summary>
		///  Значение, вызывающее событие.
		/// </summary>
		public T Element { get; }

		/// <summary>
		/// Значение аргументов события.
		/// </summary>
		public TT[] Arguments { get; }
		#endregion

		#region Конструкторы
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="element">Значение, вызывающее событие.</param>
		/// <param name="args">Аргументы события.</param>
		public CustomCzgOwnerEventArgs(T element, params TT[] args)
		{
			Element   = element;
			// A null params array, as when a caller passes null explicitly, becomes an empty
			// array, so Arguments is never null.
			Arguments = args ?? new TT[0];
		}
		#endregion
	}
}
