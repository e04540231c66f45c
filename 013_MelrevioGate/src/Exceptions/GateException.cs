/*
 * Gate-level exception whose Message wraps the base message in the GateException_Message resource
 * format.
 */
using System;

using Melrevio.Gate.Properties;

namespace Melrevio.Gate.Exceptions
{
    class GateException : Exception
    {
        public GateException()
        { }

        public GateException(string message)
            : base(message)
        { }

        /// <summary>
        /// The wrapping is redone on every read, using the current culture.
        /// </summary>
        public override string Message
        {
            get
            {
                return String.Format(Resources.GateException_Message, base.Message);
            }
        }
	}
}
