/*
 * Mutable value holder with the same fields AsduOfTimeTaggedMessageWithTime exposes, but without
 * its validation.
 */
namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
	using System;

	public struct TimeTaggedMessageWithTime
	{
		public bool Value { get; set; }
		public ushort RelativeTime { get; set; }
		public ushort FaultNumber { get; set; }
		public TimeSpan Time { get; set; }
		public bool TimeIsInvalid { get; set; }
		public byte InfoId { get; set; }
	}
}
