using System;
using System.Linq;

namespace Melrevio.Registrator.TermainalRegistratorReader
{
	public class RegistratorEvent_3_0_2_0 : RegistratorEvent_3_0_0_8
	{
		/// <summary>
		/// These group types hold one signal per record, not a packed 32-bit word.
		/// </summary>
		protected const int GroupGooseInIndex = 7;
		protected const int CpLogicBinaryOutIndex = 8;
		protected const int GroupGooseRawInIndex = 15;

		public override void Load(byte[] buff)
		{
			long ticks = BitConverter.ToInt64(buff, 0);
			DspDateTime = DateTime.FromBinary(ticks);
			TimeQuality = BitConverter.ToUInt16(buff, 8);
			GroupType = (EventGroupTypes)BitConverter.ToUInt16(buff, 10);
			DWordOffset = BitConverter.ToUInt16(buff, 12);
			EventQuality = BitConverter.ToUInt16(buff, 14);//new
			ChangedBitMask = BitConverter.ToUInt32(buff, 16);
			NewState = BitConverter.ToUInt32(buff, 20);
			IsValidData = true;
			ErrorMessage = string.Empty;
		}

		// ReSharper disable once IntroduceOptionalParameters.Global
		public override ushort CalculationBitIndex(int maskIndex)
		{
			// Unpacked records carry the bit index directly in DWordOffset.
			return (ushort) (IsPacked ? (DWordOffset << 5) + maskIndex : DWordOffset);
		}

		// ReSharper disable once IntroduceOptionalParameters.Global
		public override byte CalculationValue(uint mask, int maskIndex)
		{
			// For unpacked groups mask is ignored and the whole changed state is shifted.
			return !IsPacked
				? (byte)((NewState & ChangedBitMask) >> maskIndex)
				: base.CalculationValue(mask, maskIndex);
		}

		public override bool IsPacked
		{
			get
			{
				return !(new [] { GroupGooseInIndex, CpLogicBinaryOutIndex, GroupGooseRawInIndex }).Contains((int) GroupType);
			}
		}
	}
}
