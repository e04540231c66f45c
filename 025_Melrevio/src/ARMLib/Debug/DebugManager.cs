/*
 * Writes diagnostic messages to the NLog logger "Melrevio.DebugARM", each one at Trace level and
 * prefixed with the bracketed description of its DebugLevel. A static constructor fills a table
 * that maps each DebugLevel value to the description EnumHelper reads from its attribute, so each
 * call needs only a dictionary lookup. The exception overloads append the exception text before
 * formatting.
 */
using System;
using System.Collections.Generic;
using NLog;
using Melrevio.Common;

namespace Melrevio.ARMLib.Debug
{
	public class DebugManager
	{
		private static readonly Logger Log;
		private static readonly Dictionary<DebugLevel, string> Desc;

		static DebugManager()
		{
			Log = LogManager.GetLogger("Melrevio.DebugARM");
			
			Desc = new Dictionary<DebugLevel, string>();
			foreach (DebugLevel level in Enum.GetValues(typeof(DebugLevel)))
			{
				string levelDescription = EnumHelper.GetAttributeDescription(level);
				Desc.Add(level, levelDescription);
			}
		}

		public static void AppendDebugMessageWithLevel(string message, DebugLevel level)
		{
			// A level value that the enum does not define has no entry here, so the indexer throws
			// KeyNotFoundException.
			string levelDescription = Desc[level];
			string levelMessage = string.Format("[{0}] {1}", levelDescription, message);
			
			Log.Trace(levelMessage);
		}

		/// <summary>An exception logged without a level goes under ExceptionMessage (the ARM graphs' drawing errors).</summary>
		public static void AppendDebugMessageWithLevel(string message, Exception exc)
		{
			AppendDebugMessageWithLevel(message, exc, DebugLevel.ExceptionMessage);
		}

		public static void AppendDebugMessageWithLevel(string message, Exception exc, DebugLevel level)
		{
			// A null exception logs only the message; otherwise its Message and StackTrace follow
			// on separate lines.
			if (exc != null)
			{
				message += Environment.NewLine + exc.Message;
				message += Environment.NewLine + exc.StackTrace;
			}
			
			string levelDescription = Desc[level];
			string levelMessage = string.Format("[{0}] {1}", levelDescription, message);
			
			Log.Trace(levelMessage);
		}
	}
}
