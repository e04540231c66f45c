/*
 * Event arguments carrying the FileTask whose error is being reported.
 */
using System;
using Melrevio.ARMLib.FileManager;

namespace Melrevio.ARMLib.Terminals.TerminalE3
{
	public class FileErrorHandleEventArgs : EventArgs
	{
		public FileTask FileTask;
		public FileErrorHandleEventArgs(FileTask filetask)
		{
			FileTask = filetask;
		}
	}
}
