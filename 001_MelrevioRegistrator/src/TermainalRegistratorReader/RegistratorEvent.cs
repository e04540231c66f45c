/*
 * Base record for one decoded event. Each version subclass's Load fills these fields from a raw
 * buffer, and the bit helpers map a changed bit to a group bit index and its value.
 */
using System;

namespace Melrevio.Registrator.TermainalRegistratorReader
{
	public class RegistratorEvent
	{
		public EventGroupTypes GroupType;
		public uint DWordOffset; //номер двойного слова битовой компоненты
		public uint ChangedBitMask;
		public uint NewState;
		public ushort TimeQuality;
		public ushort EventQuality;
		public bool IsValidData;
		public string ErrorMessage;
		public int JournalIndex;

		public virtual void Load(byte[] buff)
		{
		}

		public virtual DateTime GetTime(uint countPerSec)
		{
			return new DateTime();
		}

		/// <summary>
		/// Packed index is DWordOffset * 32 + maskIndex, so DWordOffset 2 with maskIndex 5 gives
		/// 69.
		/// </summary>
		public virtual ushort CalculationBitIndex(int maskIndex)
		{
			return (ushort)((this.DWordOffset << 5) + maskIndex);
		}

		public virtual byte CalculationValue(uint mask, int maskIndex)
		{
			return (byte)((NewState & mask & ChangedBitMask) >> maskIndex);
		}

		public virtual bool IsPacked 
		{
			get
			{
				return true;
			}
		}
	}
}
