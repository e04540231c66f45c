namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
	using System;

	/// <summary>
	/// Блок данных прикладного уровня. 
	/// Представляет приказ с требованиями осциллографического преобразователя о передаче файлов.
	/// </summary>
	public class AsduOfOrderForDisturbDataTransm : AlterableAsdu
	{
		#region Поля

		private byte _channelNumber;
		private ushort _faultNumber;
		private TypeOfOrder _orderType = TypeOfOrder.SelectionOfFault;

		#endregion

		/// <summary>
		/// Инициализирует новый блок данных.
		/// </summary>
		/// <remarks>
		/// После вызова этого конструктора, следует задать значения свойствам: Fun; OrderType; FaultNumber; ChannelNumber.<para/>
		/// Значения полей перед добавлением в сигнал: CauseOfTransmToControl.TransmOfDisturbData; Inf = 0.
		/// </remarks>
		public AsduOfOrderForDisturbDataTransm()
		{
			CauseOfTransmission = CauseOfTransmToControl.TransmOfDisturbData;
			Inf = 0;
		}

		protected override TypeIdentification Type
		{
			get { return TypeIdentification.OrderForDisturbDataTransm; }
		}

		protected override int BytesCount
		{
			get { return 11; }
		}
		
		public new byte Fun
		{
			get { return base.Fun; }
			set { base.Fun = value; }
		}

		public new TypeOfOrder OrderType
		{
			get { return _orderType; }
			set
			{
				// Orders are restricted to 1..31.
				if ((byte)value < 1 || (byte)value > 31) 
					throw new ArgumentException("Аргумент задан неверно.");
				_orderType = value;
			}
		}

		public new ushort FaultNumber
		{
			get { return _faultNumber; }
			set { _faultNumber = value; }
		}

		public new byte ChannelNumber
		{
			get { return _channelNumber; }
			set { _channelNumber = value; }
		}

		/// <summary>
		/// Возвращает двоичное представление блока данных.
		/// </summary>
		/// <returns>Двоичное представление блока данных.</returns>
		public override byte[] GetBytes()
		{
			var bytes = base.GetBytes();
			bytes[6] = (byte)_orderType;
			bytes[7] = 0x01;
			// Uses the machine's byte order, which is little-endian on ordinary hosts.
			BitConverter.GetBytes(_faultNumber).CopyTo(bytes, 8);
			bytes[10] = _channelNumber;
			return bytes;
		}
	}
}
