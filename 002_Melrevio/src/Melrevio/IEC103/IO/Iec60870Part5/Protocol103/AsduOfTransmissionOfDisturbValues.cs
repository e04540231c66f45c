/*
 * Parses a packet of disturbance samples: a 14-byte header followed by 1 to 25 two-byte signed
 * values. The constructor checks that Inf is 0, the overall length range, two fixed marker bytes,
 * and that the count byte at 11 matches the length. It then decodes each sample both raw and
 * scaled into read-only collections.
 */
namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;

	/// <summary>
	/// Блок данных прикладного уровня. 
	/// Представляет пакет с мгновенными значениями оцифрованного аналогового сигнала.
	/// </summary>
	public class AsduOfTransmissionOfDisturbValues : PermanentAsdu
	{
		#region Поля

		private readonly byte _channelNumber;
		private readonly ushort _faultNumber;
		private readonly ushort _offset;
		private readonly ReadOnlyCollection<short> _rawValues;
		private readonly ReadOnlyCollection<float> _values;

		#endregion

		protected override TypeIdentification Type
		{
			get { return TypeIdentification.TransmissionOfDisturbValues; }
		}

		/// <summary>
		/// Инициализирует новый блок данных.
		/// </summary>
		/// <param name="list">Блок данных.</param>
		public AsduOfTransmissionOfDisturbValues(IList<byte> list)
			: base(list)
		{
			// Fun is not checked because -1 skips it; only Inf must equal 0.
			CheckFunInf(-1, 0);

			// Accepts total lengths from 16 to 64 bytes in even steps from 14.
			CheckLengthOfFloatAsdu(list, 14, 2, 1, 25);

			if (list[1] != (byte)StructureQualifier.SingleElement) ThrowInvalidFieldOfAsdu("VARIABLE STRUCTURE QUALIFIER");
			if (list[6] != 0x00) ThrowInvalidFieldOfAsdu("БАЙТ 0x00");
			if (list[7] != 0x01) ThrowInvalidFieldOfAsdu("TOV (TYPE OF DISTURBANCE VALUES)");

			_faultNumber = IEC103BitConverter.ToUInt16(list, 8);
			_channelNumber = list[10];
			_offset = IEC103BitConverter.ToUInt16(list, 12);
			// The range check alone accepts any valid size, so the count byte must also agree. For
			// example, a count of 3 requires exactly 20 bytes.
			if (list.Count != 14 + list[11] * 2) ThrowInvalidFieldOfAsdu("NDV (NUMBER OF RELEVANT DISTURBANCE VALUES PER ASDU)");
			var rawValues = new short[list[11]];
			var values = new float[list[11]];
			for (var i = 0; i < values.Length; i++)
			{
				var value = IEC103BitConverter.ToInt16(list, 14 + (i << 1));
				rawValues[i] = value;
				// Dividing by 32768 maps samples into [-1, 1): -32768 becomes -1.0 and 32767
				// becomes about 0.99997.
				values[i] = value / (short.MaxValue + 1f);
			}
			_rawValues = Array.AsReadOnly(rawValues);
			_values = Array.AsReadOnly(values);
		}

		public ushort FaultNumber 
		{ 
			get { return _faultNumber; } 
		}

		public byte ChannelNumber 
		{ 
			get { return _channelNumber; } 
		}

		public ushort Offset 
		{ 
			get { return _offset; } 
		}

		public ReadOnlyCollection<short> RawValues 
		{ 
			get { return _rawValues; } 
		}

		public ReadOnlyCollection<float> Values 
		{ 
			get { return _values; } 
		}
	}
}
