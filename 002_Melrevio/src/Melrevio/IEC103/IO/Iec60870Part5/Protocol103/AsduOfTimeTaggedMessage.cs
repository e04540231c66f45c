/*
 * Parses a received 12-byte time-tagged message. The base constructor reads the common header.
 * This constructor then checks the structure qualifier and the double-point byte, decodes a
 * four-octet time at offset 7, and takes the info identifier from byte 11. All fields are
 * read-only after construction.
 */
namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Блок данных прикладного уровня. 
	/// Представляет информацию о сообщении с отметкой времени.
	/// </summary>
	/// <remarks>Менее точный вариант.</remarks>
	public class AsduOfTimeTaggedMessage : PermanentAsdu
	{
		#region Поля

		private readonly byte _infoId;
		private readonly TimeSpan _time;
		private readonly bool _timeIsInvalid;
		private readonly bool _value;

		#endregion

		protected override TypeIdentification Type
		{
			get { return TypeIdentification.TimeTaggedMessage; }
		}

		/// <summary>
		/// Инициализирует новый блок данных.
		/// </summary>
		/// <param name="list">Блок данных.</param>
		public AsduOfTimeTaggedMessage(IList<byte> list)
			: base(list)
		{
			if (list.Count != 12) 
				ThrowInvalidLengthOfAsdu();

			if (list[1] != (byte)StructureQualifier.SingleElement) 
				ThrowInvalidFieldOfAsdu("VARIABLE STRUCTURE QUALIFIER");
			// Only the On and Off codes are accepted and any other byte at position 6 throws, so
			// Value false always means Off.
			_value = list[6] == (byte)DoublePointInfoEx.On;
			if (!_value && list[6] != (byte)DoublePointInfoEx.Off) 
				ThrowInvalidFieldOfAsdu("DPI");

			// Any failure inside the time decoder is rethrown as an invalid-field error that names
			// the time field.
			try { _time = IEC103BitConverter.ToTimeSpanFromCP32(list, 7, out _timeIsInvalid); }
			catch { ThrowInvalidFieldOfAsdu("FOUR OCTET BINARY TIME"); }
			
			_infoId = list[11];
		}

		public bool Value 
		{ 
			get { return _value; } 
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
