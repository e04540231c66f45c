/*
 * Signals an unsupported version. It offers only a message constructor and declares no
 * serialization constructor.
 */
using System;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZGFileIO
{
    [Serializable]
    public class CzgVersionNotSupportedException : CzgException
    {
        public CzgVersionNotSupportedException(string message)
			: base(message)
		{ }
    }
}
