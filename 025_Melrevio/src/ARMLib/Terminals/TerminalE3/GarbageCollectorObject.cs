/*
 * Collects terminals handed in for disposal into a public list and raises GarbageCollectorHandler
 * after every successful AddGarbage call.
 */
using System;
using System.Collections.Generic;
using Melrevio.Common;
using Melrevio.Common.Properties;

namespace Melrevio.ARMLib.Terminals.TerminalE3
{
	public class GarbageCollectorObject
	{
		public List<BaseTerminal> Terminals = new List<BaseTerminal>();

		/// <summary>
		/// Додати до GC
		/// </summary>
		public void AddGarbage(GarbageType type, object garbage)
		{

			// Only the Terminal type adds anything; other types still raise the event.
			switch (type)
			{
				case GarbageType.Terminal: 
					{
						BaseTerminal terminal_ = (garbage as BaseTerminal);
						// Garbage that is not a BaseTerminal throws before the event is raised.
						if (terminal_ == null) throw new System.ArgumentException(Resources.Melrevio_ARM_Terminal_WrongTypeAtGC);
						Terminals.Add(terminal_);
						break;
					}
			}
			if (GarbageCollectorHandler != null) GarbageCollectorHandler(this, new GarbageCollectorParamsEventArgs());
		}
		public event GarbageCollectorEventHandler GarbageCollectorHandler      = null;
	}

}
