/*
 * Parses a received 16-byte time-tagged message that also carries a relative time and a fault
 * number. After the base header is read, each field comes from a fixed offset. These are the
 * double-point state at 6, relative time at 7–8, fault number at 9–10, four-octet time at 11–14
 * and info identifier at 15.
 */
namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Блок данных прикладного уровня. 
	/// Представляет информацию о сообщении с отметкой времени.
	/// </summary>
	/// <remarks>Более точный вариант.</remarks>
	public class AsduOfTimeTaggedMessageWithTime : PermanentAsdu
	{
		#region Поля

		private readonly ushort _faultNumber;
		private readonly byte _infoId;
		private readonly ushort _relativeTime;
		private readonly TimeSpan _time;
		private readonly bool _timeIsInvalid;
		private readonly bool _value;

		#endregion

		protected override TypeIdentification Type
		{
			get { return TypeIdentification.TimeTaggedMessageWithTime; }
		}


		/// <summary>
		/// Инициализирует новый блок данных.
		/// </summary>
		/// <param name="list">Блок данных.</param>
		public AsduOfTimeTaggedMessageWithTime(IList<byte> list)
			: base(list)
		{
			if (list.Count != 16) ThrowInvalidLengthOfAsdu();

			if (list[1] != (byte)StructureQualifier.SingleElement) ThrowInvalidFieldOfAsdu("VARIABLE STRUCTURE QUALIFIER");
			// Value is true for On. Any byte other than On or Off is rejected on the next line, so
			// false means Off.
			_value = list[6] == (byte)DoublePointInfoEx.On;
			if (!_value && list[6] != (byte)DoublePointInfoEx.Off) ThrowInvalidFieldOfAsdu("DPI");

			// The length was already checked to be exactly 16, so every offset read here is within
			// bounds.
			_relativeTime = IEC103BitConverter.ToUInt16(list, 7);
			_faultNumber = IEC103BitConverter.ToUInt16(list, 9);
			// Any exception from the time decoder is replaced by an invalid-field error naming the
			// time field.
			try { _time = IEC103BitConverter.ToTimeSpanFromCP32(list, 11, out _timeIsInvalid); }
			catch { ThrowInvalidFieldOfAsdu("FOUR OCTET BINARY TIME"); }

			_infoId = list[15];
		}

		public bool Value 
		{ 
			get { return _value; } 
		}

		public ushort RelativeTime 
		{ 
			get { return _relativeTime; }
		}

		public ushort FaultNumber 
		{ 
			get { return _faultNumber; } 
		}

		public TimeSpan Time 
		{ 
			get { return _time; }
		}

		public bool TimeIsInvalid 
		{ 
			get { return _timeIsInvalid; }
		}

		public byte InfoId 
		{ 
			get { return _infoId; }
		}
	}
}
