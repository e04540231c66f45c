/*
 * Parses a packet of tags: an 11-byte header followed by 1 to 25 three-byte entries. Each entry
 * holds Fun, Inf and a double-point state. The fault number is read from bytes 6–7, the tag count
 * from byte 8 and the position from bytes 9–10.
 */
namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;

	/// <summary>
	/// Блок данных прикладного уровня. 
	/// Представляет пакет с результатами дифференциального анализа обработанного аналогового сигнала.
	/// </summary>
	public class AsduOfTransmissionOfTags : PermanentAsdu
	{
		#region Поля

		private readonly ushort _faultNumber;
		private readonly ReadOnlyCollection<DiscreteDataUnit> _items;
		private readonly ushort _position;

		#endregion

		protected override TypeIdentification Type
		{
			get { return TypeIdentification.TransmissionOfTags; }
		}

		/// <summary>
		/// Инициализирует новый блок данных.
		/// </summary>
		/// <param name="list">Блок данных.</param>
		public AsduOfTransmissionOfTags(IList<byte> list) 
			: base(list)
		{
			CheckFunInf(-1, 0);

			// Accepts total lengths from 14 to 86 bytes in steps of 3 from 11.
			CheckLengthOfFloatAsdu(list, 11, 3, 1, 25);

			if (list[1] != (byte)StructureQualifier.SingleElement) 
				ThrowInvalidFieldOfAsdu("VARIABLE STRUCTURE QUALIFIER");

			_faultNumber = IEC103BitConverter.ToUInt16(list, 6);
			_position = IEC103BitConverter.ToUInt16(list, 9);
			// The count byte must match the actual length. For example, a count of 2 demands
			// exactly 17 bytes, even though the range check would accept 20.
			if (list.Count != 11 + list[8] * 3) 
				ThrowInvalidFieldOfAsdu("NOT (NUMBER OF TAGS)");
			
			var items = new DiscreteDataUnit[list[8]];
			var i = 11;
			for (var n = 0; n < items.Length; n++)
			{
				var item = new DiscreteDataUnit
				{
					Fun = list[i], 
					Inf = list[i + 1], 
					Value = list[i + 2] == (byte)DoublePointInfoEx.On
				};
				// Each entry's state must be On or Off, and any other byte aborts the whole parse.
				if (!item.Value && list[i + 2] != (byte)DoublePointInfoEx.Off) 
					ThrowInvalidFieldOfAsdu("DPI");
				items[n] = item;
				i += 3;
			}
			_items = Array.AsReadOnly(items);
		}

		public ushort FaultNumber 
		{ 
			get { return _faultNumber; } 
		}

		public ushort Position 
		{ 
			get { return _position; } 
		}

		public ReadOnlyCollection<DiscreteDataUnit> Items 
		{ 
			get { return _items; } 
		}
	}
}
