/*
 * Turns a SecondaryFunction into its SecondaryFunctionFlags value by using the function's integer
 * value as an index into a fixed table.
 */
using System;

namespace Melrevio.IEC103.IO.Iec60870Part5
{
	static class SecondaryFunctionToFlag
	{
		/// <summary>
		/// An entry's position is its meaning, so the order must not change. The 18 entries cover
		/// indexes 0 to 17: index 9 gives NoDataAsk and 17 gives A2.
		/// </summary>
		static readonly SecondaryFunctionFlags[] convertTable = new[]
		{
			SecondaryFunctionFlags.PositiveAsk,
			SecondaryFunctionFlags.NegativeAsk,

			SecondaryFunctionFlags.Unknown,
			SecondaryFunctionFlags.Unknown,
			SecondaryFunctionFlags.Unknown,

			SecondaryFunctionFlags.Unknown,
			SecondaryFunctionFlags.Reserve6,
			SecondaryFunctionFlags.Reserve7,

			SecondaryFunctionFlags.UserData,
			SecondaryFunctionFlags.NoDataAsk,

			SecondaryFunctionFlags.Unknown,
			SecondaryFunctionFlags.LineStatus,

			SecondaryFunctionFlags.Unknown,
			SecondaryFunctionFlags.Reserve13,

			SecondaryFunctionFlags.Unknown,
			SecondaryFunctionFlags.Unknown,

			SecondaryFunctionFlags.E5,
			SecondaryFunctionFlags.A2
		};

		public static SecondaryFunctionFlags Convert(SecondaryFunction function)
		{
			// A value outside 0 to 17 throws IndexOutOfRangeException.
			return convertTable[(int)function];
		}
	}
}
