/*
 * Signals that XmlINIReader's file constructor could not parse an INI file, carrying the
 * underlying error as the inner exception.
 */
using System;
using Melrevio.Common;

namespace Melrevio.Common
{
    [Serializable]
    public class XmlIniReaderException : Exception
    {
        public XmlIniReaderException() : base("Properties.Resources.Melrevio_Common_IniNotLoad") {}
        public XmlIniReaderException(Exception inner) : base("Properties.Resources.Melrevio_Common_IniNotLoad", inner) {}
    }
}
