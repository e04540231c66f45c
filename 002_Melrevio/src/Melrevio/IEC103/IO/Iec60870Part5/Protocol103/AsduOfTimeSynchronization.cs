/*
 * Builds the 13-byte time synchronization command: six header bytes from the base, then the
 * seven-byte CP56 encoding of DateTime at offset 6.
 */
namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
	using System;

	/// <summary>
	/// Блок данных прикладного уровня. 
	/// Представляет команду синхронизации времени.
	/// </summary>
	public class AsduOfTimeSynchronization : AlterableAsdu
	{
		#region Поля

		private DateTime _dateTime = DateTime.Now;

		public AsduOfTimeSynchronization()
		{
			CauseOfTransmission = CauseOfTransmToControl.TimeSynchronization;
			Fun = 255;
			Inf = 0;
		}

		#endregion

		protected override TypeIdentification Type
		{
			get { return TypeIdentification.TimeSynchronization; }
		}

		protected override int BytesCount
		{
			get { return 13; }
		}

		public DateTime DateTime
		{
			get { return _dateTime; }
			set
			{
				// The encoded result is discarded. The call runs so that any exception the encoder
				// raises for this value surfaces here, before the field is updated.
				IEC103BitConverter.GetBytesCP56(value);
				_dateTime = value;
			}
		}

		public override byte[] GetBytes()
		{
			var bytes = base.GetBytes();
			IEC103BitConverter.GetBytesCP56(_dateTime).CopyTo(bytes, 6);
			return bytes;
		}
	}
}
