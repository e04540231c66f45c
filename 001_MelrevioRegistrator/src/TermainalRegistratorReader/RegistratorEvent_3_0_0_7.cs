using System;

namespace Melrevio.Registrator.TermainalRegistratorReader
{
	public class RegistratorEvent_3_0_0_7 : RegistratorEvent
	{
		public System.DateTime DspDateTime;
		/// <summary>
		/// Adds a time quality word at 8, moving every later field down by 2 bytes.
		/// </summary>
		public override void Load(byte[] buff)
		{
			long ticks = BitConverter.ToInt64(buff, 0);
			DspDateTime = DateTime.FromBinary(ticks);
			TimeQuality = BitConverter.ToUInt16(buff, 8);
			GroupType = (EventGroupTypes)BitConverter.ToUInt16(buff, 10);
			DWordOffset = BitConverter.ToUInt16(buff, 12);
			ChangedBitMask = BitConverter.ToUInt32(buff, 14);
			NewState = BitConverter.ToUInt32(buff, 18);
			IsValidData = true;
			ErrorMessage = string.Empty;
		}
		public override DateTime GetTime(uint countPerSec)
		{
			return DspDateTime;
		}
	}
}
