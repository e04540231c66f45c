/*
 * Holds one decoded event bit: its sequence index, time, time and event quality, group, bit index,
 * value and validity.
 */
using System;

namespace Melrevio.Registrator.TermainalRegistratorReader
{
	public class EventSlice
	{
		public int EventIndex;
		public DateTime DspDateTime;
		public ushort TimeQuality;
		public ushort EventQuality;
		public ushort BitIndex;
		public EventGroupTypes GroupType;
		public byte Value;
		public bool IsValidData;
		public int JournalIndex = 0; //всегда 0-primary
	}
}
