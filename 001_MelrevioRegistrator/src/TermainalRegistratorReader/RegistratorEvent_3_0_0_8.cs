using System;

namespace Melrevio.Registrator.TermainalRegistratorReader
{
	public class RegistratorEvent_3_0_0_8 : RegistratorEvent_3_0_0_7
	{
		public override void Load(byte[] buff)
		{
			long ticks = BitConverter.ToInt64(buff, 0);
			DspDateTime = DateTime.FromBinary(ticks);
			TimeQuality = BitConverter.ToUInt16(buff, 8);
			GroupType = (EventGroupTypes)BitConverter.ToUInt16(buff, 10);
			DWordOffset = BitConverter.ToUInt16(buff, 12);
			ChangedBitMask = BitConverter.ToUInt32(buff, 16);
			NewState = BitConverter.ToUInt32(buff, 20);
			IsValidData = true;
			ErrorMessage = string.Empty;
		}
	}
}
