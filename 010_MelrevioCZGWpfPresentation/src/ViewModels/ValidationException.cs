/*
 * Exception type with the standard constructor set: empty, message, message with inner exception,
 * and the protected serialization constructor that [Serializable] deserialization calls.
 */
using System;
using System.Runtime.Serialization;

namespace Melrevio.CZGWpfPresentation.ViewModels
{

    [Serializable]
    public class ValidationException : Exception
    {
        public ValidationException() { }
        public ValidationException(string message) : base(message) { }
        public ValidationException(string message, Exception inner) : base(message, inner) { }
        protected ValidationException(
        SerializationInfo info,
        StreamingContext context)
            : base(info, context) { }
    }
}
