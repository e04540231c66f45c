using System;

namespace Melrevio.Registrator.TermainalRegistratorReader
{
	public class RegistratorEvent_3_0_2_2 : RegistratorEvent_3_0_2_0
	{
		/// <summary>
		/// Same layout as 3.0.2.0.
		/// </summary>
		public override void Load(byte[] buff)
		{
			var ticks = BitConverter.ToInt64(buff, 0);
			DspDateTime = DateTime.FromBinary(ticks);
			TimeQuality = BitConverter.ToUInt16(buff, 8);
			GroupType = (EventGroupTypes) BitConverter.ToUInt16(buff, 10);
			DWordOffset = BitConverter.ToUInt16(buff, 12);
			EventQuality = BitConverter.ToUInt16(buff, 14);//new
			ChangedBitMask = BitConverter.ToUInt32(buff, 16);
			NewState = BitConverter.ToUInt32(buff, 20);
			IsValidData = true;
			ErrorMessage = string.Empty;
		}
	}
}
