/*
 * Event data that carries the code a configuration wait finished with.
 */
using System;

namespace Melrevio.ARMLib.Terminals.TerminalE3
{
	public class ConfigWaitCompleteEventArgs : EventArgs
	{
		public ConfigWaitCompleteCode Code { get; set; }

		public ConfigWaitCompleteEventArgs(ConfigWaitCompleteCode code)
		{
			Code = code;
		}
	}
}
