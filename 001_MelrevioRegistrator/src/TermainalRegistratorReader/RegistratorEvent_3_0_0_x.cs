using System;
using Melrevio.UUtils;

namespace Melrevio.Registrator.TermainalRegistratorReader
{
	public class RegistratorEvent_3_0_0_x : RegistratorEvent
	{
		public ulong DspDateTime;
		/// <summary>
		/// The time is a raw DSP sample counter, converted only in GetTime.
		/// </summary>
		public override void Load(byte[] buff)
		{
			DspDateTime = BitConverter.ToUInt64(buff, 0);
			GroupType = (EventGroupTypes) BitConverter.ToUInt16(buff, 8);
			DWordOffset = BitConverter.ToUInt16(buff, 10);
			ChangedBitMask = BitConverter.ToUInt32(buff, 12);
			NewState = BitConverter.ToUInt32(buff, 16);
			IsValidData = true;
			ErrorMessage = string.Empty;
		}
		public override DateTime GetTime(uint countPerSec)
		{
			// Needs the file's counts-per-second value; a wrong rate scales every timestamp.
			return DspHelper.SamplesDsp2Time((long)DspDateTime, 0.0F, countPerSec);
		}
	}
}
