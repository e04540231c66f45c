/*
 * Event arguments carrying an OscillState given at construction.
 */
using System;

namespace Melrevio.ARMLib.Terminals.TerminalE3
{
	public class OscStateEventArgs : EventArgs
	{
		public OscillState State;
		public OscStateEventArgs(OscillState state)
		{
			State = state;
		}
	}
}
