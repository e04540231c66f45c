using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

#pragma warning disable 1591

namespace Melrevio.Switch
{
	/// <summary>
	/// One breaker's state pair from the file header; both fields hold raw state codes, not
	/// SwitchState values.
	/// </summary>
	public struct StateInfo
	{
		/// <summary>
		/// Старое состояние (код состояния).
		/// </summary>
		public byte OldState;

		/// <summary>
		/// Новое состояние (код состояния).
		/// </summary>
		public byte NewState;

		public StateInfo(byte oldstate, byte newstate)
		{
			OldState = oldstate;
			NewState = newstate;
		}
	}
}
