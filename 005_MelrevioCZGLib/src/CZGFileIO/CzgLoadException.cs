/*
 * Common base for the loading errors, such as the element and parameter load exceptions. It adds
 * no state to CzgException, and every constructor passes straight through, including the
 * serialization one.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZGFileIO
{
	[Serializable]
	public class CzgLoadException : CzgException
	{
		public CzgLoadException()
			: base()
		{
		}

		public CzgLoadException(string message)
			: base(message)
		{
		}

		public CzgLoadException(string message, Exception inner)
			: base(message, inner)
		{
		}

		protected CzgLoadException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{			
		}
	}


}
