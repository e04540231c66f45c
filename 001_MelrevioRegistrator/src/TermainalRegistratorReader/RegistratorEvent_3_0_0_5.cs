using System;

namespace Melrevio.Registrator.TermainalRegistratorReader
{
	public class RegistratorEvent_3_0_0_5 : RegistratorEvent
	{
		public System.DateTime DspDateTime;

		/// <summary>
		/// Layout: 8-byte binary DateTime, group at 8, word offset at 10, changed mask at 12, state
		/// at 16.
		/// </summary>
		public override void Load(byte[] buff)
		{
			long ticks = BitConverter.ToInt64(buff, 0);
			DspDateTime = DateTime.FromBinary(ticks);
			GroupType = (EventGroupTypes)BitConverter.ToUInt16(buff, 8);
			DWordOffset = BitConverter.ToUInt16(buff, 10);
			ChangedBitMask = BitConverter.ToUInt32(buff, 12);
			NewState = BitConverter.ToUInt32(buff, 16);
			IsValidData = true;
			ErrorMessage = string.Empty;
		}
		public override DateTime GetTime(uint countPerSec)
		{
			return DspDateTime;
		}
	}
}
