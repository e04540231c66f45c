namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
	using System;

	/// <summary>
	/// Блок данных прикладного уровня переменного размера.
	/// </summary>
	public abstract class AlterableAsdu : AsduBase, IAsduSubHeader<CauseOfTransmToControl>
	{
		#region Поля

		private CauseOfTransmToControl _causeOfTransmission = CauseOfTransmToControl.Unknown;
		private byte _address;

		protected AlterableAsdu() { }

		#endregion

		/// <summary>
		/// Получает количество байтов в двоичном представлении блока данных.
		/// </summary>
		protected abstract int BytesCount { get; }

		/// <summary>
		/// Получает структуру информационного объекта (блока данных прикладного уровня).
		/// </summary>
		protected virtual StructureQualifier Structure
		{
			get { return StructureQualifier.SingleElement; }
		}

		/// <summary>
		/// Получает или задает причину передачи.
		/// </summary>
		public virtual CauseOfTransmToControl CauseOfTransmission
		{
			get { return _causeOfTransmission; }
			protected set { _causeOfTransmission = value; }
		}

		/// <summary>
		/// Адрес набора данных в наборе параллельной информации(COMMON ADDRESS OF ASDU).
		/// </summary>
		public byte Address
		{
			get { return _address; }
			set { _address = value; }
		}

		/// <summary>
		/// Код увеличенного диапазона технической информации(Tфi).
		/// </summary>
		public virtual byte Fun { get; protected set; }

		/// <summary>
		/// Номер технической информации, который используется также 
		/// в документах пользователей(INFORMATION NUMBER).
		/// </summary>
		public virtual byte Inf { get; protected set; }

		public ushort FunInf
		{
			// FUN is the high byte and INF the low byte; the setter splits a value the same way.
			get { return (ushort)((Fun << 8) | Inf); }
			protected set
			{
				Fun = (byte) (value >> 8);
				Inf = (byte) value;
			}
		}

		/// <summary>
		/// Возвращает двоичное представление блока данных.
		/// </summary>
		/// <returns>Двоичное представление блока данных.</returns>
		public virtual byte[] GetBytes()
		{
			// BytesCount must be at least 6; subclasses fill the bytes from index 6 onward.
			var bytes = new byte[BytesCount];
			bytes[0] = (byte)Type;
			bytes[1] = (byte)Structure;
			bytes[2] = (byte)CauseOfTransmission;
			bytes[3] = _address;
			bytes[4] = Fun;
			bytes[5] = Inf;
			return bytes;
		}
	}
}
