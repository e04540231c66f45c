/*
 * Builds the outgoing general-command data unit, an 8-byte frame. The base serializer fills the
 * first six bytes, and this class writes the on/off state at byte 6 and the identifier at byte 7.
 * The two-argument constructor derives Fun, Inf and the state from the protection and command
 * values. The parameterless one sets only the cause and leaves the rest for the caller.
 */
namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
	/// <summary>
	/// Блок данных прикладного уровня. 
	/// Представляет команду общего назначения.
	/// </summary>
	public sealed class AsduOfGeneralCommand : AlterableAsdu
	{
		#region Поля

		private byte _infoId;
		private bool _value = true;


		#endregion


		/// <summary>
		/// Инициализирует новый блок данных. Параметры задаются по умолчанию.
		/// </summary>
		public AsduOfGeneralCommand(Protection protection, GeneralCommand command)
		{
			Fun = (byte)protection;
			Inf = (byte)command;
			// Value is false only for the three commands named ...Off, and true for every other
			// command. For example, ProtectionOff gives false and so byte 6 = 0x01.
			_value = !(command == GeneralCommand.AutoRecloserOff || 
					 command == GeneralCommand.TeleprotectionOff || 
					 command == GeneralCommand.ProtectionOff);
			CauseOfTransmission = CauseOfTransmToControl.GeneralCommand;
		}

		public AsduOfGeneralCommand()
		{
			CauseOfTransmission = CauseOfTransmToControl.GeneralCommand;
		}


		protected override TypeIdentification Type
		{
			get { return TypeIdentification.GeneralCommand; }
		}

		protected override int BytesCount
		{
			get { return 8; }
		}

		/// <summary>
		/// Hides the base property only to make its setter public. The value still lives in the
		/// base and is written at byte 4.
		/// </summary>
		public new byte Fun
		{
			get { return base.Fun; }
			set { base.Fun = value; }
		}

		public new byte Inf
		{
			get { return base.Inf; }
			set { base.Inf = value; }
		}

		/// <value>Значение OFF - имеют команды управления случаями. ON - обратные команды.</value>
		public bool Value
		{
			get { return _value; }
			set { _value = value; }
		}

		public byte InfoId
		{
			get { return _infoId; }
			set { _infoId = value; }
		}

		public override byte[] GetBytes()
		{
			var bytes = base.GetBytes();
			// true is encoded as 0x02 and false as 0x01, so no other value can appear in byte 6.
			bytes[6] = _value ? (byte)0x02 : (byte)0x01;
			bytes[7] = _infoId;
			return bytes;
		}
	}
}
