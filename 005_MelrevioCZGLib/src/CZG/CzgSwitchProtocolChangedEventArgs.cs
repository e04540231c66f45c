namespace Melrevio.CZGLib.CZG
{
	using System;

	/// <summary>
	/// Аргументы события изменения протокола коммутации адв.
	/// </summary>
	[Serializable]
	public class CzgSwitchProtocolChangedEventArgs: CzgEventArgs
	{
		#region Поля
		/// <summary>
		/// Инициатор события.
		/// </summary>
		private readonly CZG2.Originator _originator;

		/// <summary>
		/// Старое значение протокола.
		/// </summary>
		private readonly int _oldProtocol;

		/// <summary>
		/// Новое значение протокола.
		/// </summary>
		private readonly int _newProtocol;
		#endregion

		#region Свойства
		/// <summary>
		/// Инициатор события.
		/// </summary>
		public CZG2.Originator Originator
		{
			get { return _originator; }
		}


		/// <summary>
		/// Старое значение протокола.
		/// </summary>
		public int OldProtocol
		{
			get { return _oldProtocol; }
		}

		/// <summary>
		/// Новое значение протокола.
		/// </summary>
		public int NewProtocol
		{
			get { return _newProtocol; }
		}
		#endregion

		#region Конструкторы
		/// <summary>
		/// Конструктор для создания аргументов события изменения протокола коммутации.
		/// </summary>
		/// <param name="originator">Инициатор события.</param>
		/// <param name="oldProtocol">Старое значение протокола.</param>
		/// <param name="newProtocol">Новое значение протокола.</param>
		public CzgSwitchProtocolChangedEventArgs(CZG2.Originator originator, int oldProtocol, int newProtocol)
		{
			// The three values are fixed at construction and exposed read-only, so handlers see
			// the old and new protocol numbers exactly as raised.
			_originator  = originator;
			_oldProtocol = oldProtocol;
			_newProtocol = newProtocol;
		}
		#endregion
	}
}
