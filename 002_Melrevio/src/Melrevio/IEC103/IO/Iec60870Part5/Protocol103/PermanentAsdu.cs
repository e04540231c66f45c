/*
 * Base for received data units with a fixed layout. The constructor validates the input list and
 * copies the common header (cause, address, Fun, Inf) into read-only fields. Derived constructors
 * then check their own body. The helpers let subclasses check Fun and Inf, validate a length made
 * of a header plus repeated items, and throw uniform errors.
 */
namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Блок данных прикладного уровня постоянного размера.
	/// </summary>
	public abstract class PermanentAsdu : AsduBase, IAsduSubHeader<CauseOfTransmToMonitor>
	{
		#region Поля

		private readonly byte _address;
		private readonly CauseOfTransmToMonitor _causeOfTransmission;
		private readonly byte _fun;
		private readonly byte _inf;

		#endregion

		protected PermanentAsdu(IList<byte> list)
		{
			if (list == null) 
				throw new ArgumentNullException("Параметр list не может быть равен null.");
			if (list.Count < 6) 
				throw new ArgumentException(
						"Ожидается блок данных, длиной не менее 6 байт." + Environment.NewLine +
						"Параметр: list.");
			// Type is an overridden member read from the base constructor, so it runs before any
			// derived constructor body. A Type of 0 skips this check. UnknownPermanentAsdu's field
			// is still 0 at this point, so its identification is never checked here.
			if (Type != 0 && list[0] != (byte)Type) 
				throw new InvalidAsduException(string.Format(
						"Неверное значение поля IDENTIFICATION TYPE. Ожидается {0}.", (byte)Type));

			// The cause byte is cast without a range check, so a code outside the enum produces an
			// unnamed enum value.
			_causeOfTransmission = (CauseOfTransmToMonitor)list[2];
			_address = list[3];
			_fun = list[4];
			_inf = list[5];
		}

		/// <summary>
		/// Причина передачи.
		/// </summary>
		public CauseOfTransmToMonitor CauseOfTransmission
		{
			get { return _causeOfTransmission; }
		}

		/// <summary>
		/// Адрес набора данных в наборе параллельной информации(COMMON ADDRESS OF ASDU).
		/// </summary>
		public byte Address
		{
			get { return _address; }
		}

		/// <summary>
		/// Код увеличенного диапазона технической информации(Tфi).
		/// </summary>
		public byte Fun
		{
			get { return _fun; }
		}

		/// <summary>
		/// Номер технической информации, который используется также 
		/// в документах пользователей(INFORMATION NUMBER).
		/// </summary>
		public byte Inf
		{
			get { return _inf; }
		}

		/// <summary>
		/// Fun is the high byte. For example, Fun 254 and Inf 244 give 0xFEF4.
		/// </summary>
		public ushort FunInf
		{
			get { return (ushort)((_fun << 8) | _inf); }
		}

		/// <summary>
		/// Passing -1 for either argument skips that comparison.
		/// </summary>
		protected void CheckFunInf(int fun, int inf)
		{
			if (fun != -1 && Fun != fun) ThrowInvalidFieldOfAsdu("FUNCTION TYPE");
			if (inf != -1 && Inf != inf) ThrowInvalidFieldOfAsdu("INFORMATION NUMBER");
		}

		#region Вспомогательные методы

		protected static void CheckLengthOfFloatAsdu(
			IList<byte> list, int headerLength, int itemLength, int minItems, int maxItems)
		{
			if (list == null) 
				throw new ArgumentNullException("Параметр list не может быть null.");
			// For example, header 11, item 3 and 1..25 items accept counts from 14 to 86 where
			// (Count - 11) is divisible by 3.
			if (!(list.Count >= headerLength + itemLength * minItems &&
				  list.Count <= headerLength + itemLength * maxItems &&
				  (list.Count - headerLength) % itemLength == 0))
			{
				ThrowInvalidLengthOfAsdu();
			}
		}


		protected static void ThrowInvalidLengthOfAsdu()
		{
			throw new ArgumentException(
							"Неверная длина блока данных. Ожидается структура, длиной в {0} байт.");
		}

		protected static void ThrowInvalidFieldOfAsdu(string fieldName)
		{
			throw new InvalidAsduException(
				string.Format("Неверное значение поля '{0}'.", fieldName));
		}

		#endregion
	}
}
