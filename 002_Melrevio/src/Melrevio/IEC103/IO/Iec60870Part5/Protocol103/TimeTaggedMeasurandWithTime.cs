/*
 * Mutable value holder for one time-tagged measurand with a relative time and a fault number. It
 * performs no validation.
 */
namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
	using System;

	public struct TimeTaggedMeasurandWithTime
	{
		public float Value { get; set; }
		public ushort RelativeTime { get; set; }
		public ushort FaultNumber { get; set; }
		public TimeSpan Time { get; set; }
		public bool TimeIsInvalid { get; set; }
	}
}
