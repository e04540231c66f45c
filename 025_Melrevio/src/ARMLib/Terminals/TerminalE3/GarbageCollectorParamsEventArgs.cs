/*
 * Data-free event arguments raised after garbage is added.
 */
using System;

namespace Melrevio.ARMLib.Terminals.TerminalE3
{
	public class GarbageCollectorParamsEventArgs : EventArgs
	{
		public GarbageCollectorParamsEventArgs()
		{
		}
	}
}
