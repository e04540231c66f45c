namespace Melrevio.CZGLib.CZG
{
	using System;

	/// <summary>
	/// Аргументы пользовательского события.
	/// </summary>
	/// <typeparam name="T">Тип значения события.</typeparam>
	[Serializable]
	public class CustomEventArgs<T>: EventArgs
	{
		#region Поля
		/// <summary>
		/// Значение.
		/// </summary>
		private T m_value;
		#endregion

		#region Конструкторы
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="value">Значение.</param>
		public CustomEventArgs(T value)
		{
			// The value is stored once and never reassigned, so every handler reads the same
			// instance.
			m_value = value;
		}
		#endregion

		#region Свойства
		/// <summary>
		/// Значение.
		/// </summary>
		public T Value
		{
			get { return m_value; }
		}
		#endregion
	}
}
