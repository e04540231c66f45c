/*
 * Mutable value holder matching the fields of a decoded time-tagged message, with no checks.
 */
namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
	using System;

	public struct TimeTaggedMessage
	{
		public bool Value { get; set; }
		public TimeSpan Time { get; set; }
		public bool TimeIsInvalid { get; set; }
		public byte InfoId { get; set; }
	}
}
