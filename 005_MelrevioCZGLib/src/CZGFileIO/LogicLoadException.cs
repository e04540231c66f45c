/*
 * Derives directly from CzgException, not from CzgLoadException. Handlers that catch only
 * CzgLoadException therefore miss it. It adds no state.
 */
using System;
using System.Runtime.Serialization;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZGFileIO
{
	[Serializable]
	public class LogicLoadException : CzgException
	{
		public LogicLoadException()
		{ }

		public LogicLoadException(string message)
			: base(message)
		{ }

		public LogicLoadException(string message, Exception inner)
			: base(message, inner)
		{ }

		protected LogicLoadException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }
	}
}
