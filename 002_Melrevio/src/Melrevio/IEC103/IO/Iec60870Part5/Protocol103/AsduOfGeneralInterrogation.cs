/*
 * Builds the 7-byte general interrogation frame. The base writes the six header bytes, with Fun
 * fixed at 255 and Inf at 0 by the constructor, and GetBytes appends InfoId as the seventh byte.
 */
namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
	/// <summary>
	/// Блок данных прикладного уровня. 
	/// Представляет общий запрос сигнала.
	/// </summary>
	public class AsduOfGeneralInterrogation : AlterableAsdu
	{
		#region Поля

		private byte _infoId;

		public AsduOfGeneralInterrogation()
		{
			CauseOfTransmission = CauseOfTransmToControl.InitOfGeneralInterrog;
			Fun = 255;
			Inf = 0;
		}

		#endregion

		protected override TypeIdentification Type
		{
			get { return TypeIdentification.GeneralInterrogation; }
		}

		protected override int BytesCount
		{
			get { return 7; }
		}

		public byte InfoId
		{
			get { return _infoId; }
			set { _infoId = value; }
		}

		public override byte[] GetBytes()
		{
			var bytes = base.GetBytes();
			bytes[6] = _infoId;
			return bytes;
		}
	}
}
