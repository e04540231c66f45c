using System;

namespace Melrevio.Registrator.TermainalRegistratorReader
{
	public class RegistratorEvent_3_0_2_4 : RegistratorEvent_3_0_2_2
	{
		/// <summary>
		/// The timestamp occupies the first bytes, and byte 7 is read separately as the time
		/// quality.
		/// </summary>
		public override void Load(byte[] buff)
		{
			DspDateTime = TimeStamp.FromByteArray(buff).ToDateTime();
			TimeQuality = buff[7];
			EventQuality = BitConverter.ToUInt16(buff, 8);
			GroupType = (EventGroupTypes) BitConverter.ToUInt16(buff, 10);
			// Word offset widens to 32 bits here.
			DWordOffset = BitConverter.ToUInt32(buff, 12);
			ChangedBitMask = BitConverter.ToUInt32(buff, 16);
			NewState = BitConverter.ToUInt32(buff, 20);
			// Binary output records always count as changed in bit 0, whatever mask was stored.
			if(GroupType == EventGroupTypes.CpLogicBinaryOut) ChangedBitMask = 1;
			IsValidData = true;
			ErrorMessage = string.Empty;
		}
	}
}
